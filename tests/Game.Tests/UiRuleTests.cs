using System.Globalization;
using EvneTec.ForgingFighters.Battle.UI;
using EvneTec.ForgingFighters.Lounge;
using EvneTec.ForgingFighters.Model;
using EvneTec.ForgingFighters.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace EvneTec.ForgingFighters.Tests
{
    /// <summary>
    /// Number and time formats of ValueLabel, TimeLabel, AttributeBar and the battle result popup.
    /// </summary>
    public class UiRuleTests : World
    {
        private readonly GameObject _go = new GameObject("Ui");

        public UiRuleTests()
        {
            // The formats' separators are the invariant ones the game shows.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        }

        private TextMeshProUGUI Text(string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(_go.transform);
            return go.AddComponent<TextMeshProUGUI>();
        }

        [Theory]
        [InlineData(1234567, "1,234,567")]
        [InlineData(0, "0")]
        public void ValueLabelGroupsThousands(int value, string expected)
        {
            var label = Text("Value");
            _go.AddComponent<ValueLabel>().Set("Label", label).Value = value;

            Assert.Equal(expected, label.text);
        }

        [Theory]
        [InlineData(true, 3725, "01:02:05")]
        [InlineData(false, 3725, "62:05")]
        public void TimeLabelDoesNotWrapItsLargestUnit(bool showHours, int seconds, string expected)
        {
            var label = Text("Time");
            var time = _go.AddComponent<TimeLabel>().Set("_label", label);
            time.ShowHours = showHours;
            time.Seconds = seconds;

            Assert.Equal(expected, label.text);
        }

        [Theory]
        [InlineData(100, 250, 0.5f)]
        [InlineData(10, 30, 0f)]
        [InlineData(100, -50, 0.5f)]
        public void AttributeBarFillsWithinItsStep(int step, int value, float fill)
        {
            var label = Text("Value");
            var bar = _go.AddComponent<AttributeBar>().Set("Label", label);
            bar.Fill = _go.AddComponent<Image>();
            bar.Format = "Strength {0:##,##0}";
            bar.Step = step;
            bar.Value = value;

            Assert.Equal(fill, bar.Fill.fillAmount, 5);
            Assert.Equal("Strength " + value, label.text);
        }

        [Theory]
        [InlineData(true, 1500, 0, 25, "You win!", "+1,500", "+0", "+25")]
        [InlineData(false, -250, 1200, 0, "You lose!", "-250", "+1,200", "+0")]
        public void BattleResultSignsItsNumbers(bool win, int reputation, int coins, int xp,
            string title, string reputationText, string coinsText, string xpText)
        {
            var popup = _go.AddComponent<BattleResultPopup>();
            popup.Title = Text("Title");
            popup.ReputationLabel = Text("Reputation");
            popup.CoinsLabel = Text("Coins");
            popup.XPLabel = Text("XP");
            popup.WinTitleColor = new Color(0, 1, 0);
            popup.WinReputationColor = new Color(0, 0, 1);
            popup.LoseTitleColor = new Color(1, 0, 0);
            popup.LoseReputationColor = new Color(1, 1, 0);

            popup.Result = new BattleResultModel { Win = win, EarnedReputation = reputation, EarnedCoins = coins, EarnedXP = xp };

            Assert.Equal(title, popup.Title.text);
            Assert.Equal(reputationText, popup.ReputationLabel.text);
            Assert.Equal(coinsText, popup.CoinsLabel.text);
            Assert.Equal(xpText, popup.XPLabel.text);
            Assert.Equal(win ? popup.WinTitleColor : popup.LoseTitleColor, popup.Title.color);
            Assert.Equal(win ? popup.WinReputationColor : popup.LoseReputationColor, popup.ReputationLabel.color);
        }
    }
}

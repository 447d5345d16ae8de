/*
 * Builds TimeLabel, AttributeBar and BattleResultPopup on one GameObject with TextMeshPro labels,
 * then checks the text and fill each one writes when its value is set.
 */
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
    /// Number and time formats of TimeLabel, AttributeBar and the battle result popup.
    /// </summary>
    public class UiRuleTests : World
    {
        /// <summary>
        /// Holds every component a test adds and, as parent, every label it creates.
        /// </summary>
        private readonly GameObject _go = new GameObject("Ui");

        public UiRuleTests()
        {
            // The formats' separators are the invariant ones the game shows.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        }

        /// <summary>
        /// Creates a named label as a child of the shared object.
        /// </summary>
        private TextMeshProUGUI Text(string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(_go.transform);
            return go.AddComponent<TextMeshProUGUI>();
        }

        [Fact]
        public void TimeLabelDoesNotWrapItsLargestUnit()
        {
            var label = Text("Time");
            // 3725 seconds is 62 minutes and 5 seconds, and the minutes are not carried into
            // hours.
            _go.AddComponent<TimeLabel>().Set("_label", label).Seconds = 3725;

            Assert.Equal("62:05", label.text);
        }

        /// <summary>
        /// The fill is the value's remainder within a step, divided by the step. 250 with step 100
        /// leaves 50, giving 0.5, while 30 is a whole number of 10-steps and fills 0. The label
        /// shows the value through the given format.
        /// </summary>
        [Theory]
        [InlineData(100, 250, 0.5f)]
        [InlineData(10, 30, 0f)]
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

        [Fact]
        public void BattleResultSignsItsNumbers()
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

            // A lost battle uses the lose title and colors. Every number is signed, zero included
            // as +0, and thousands are grouped with commas.
            popup.Result = new BattleResultModel { Win = false, EarnedReputation = -250, EarnedCoins = 1200, EarnedXP = 0 };

            Assert.Equal("You lose!", popup.Title.text);
            Assert.Equal("-250", popup.ReputationLabel.text);
            Assert.Equal("+1,200", popup.CoinsLabel.text);
            Assert.Equal("+0", popup.XPLabel.text);
            Assert.Equal(popup.LoseTitleColor, popup.Title.color);
            Assert.Equal(popup.LoseReputationColor, popup.ReputationLabel.color);
        }
    }
}

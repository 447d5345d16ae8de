/*
 * Fills the end-of-battle popup from a BattleResultModel. The title and reputation line take win
 * or lose text and colours, while coins and XP are always shown with a plus sign.
 */
using EvneTec.ForgingFighters.Model;
using EvneTec.Infra.UI.Popup;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace EvneTec.ForgingFighters.Battle.UI {
    public class BattleResultPopup : Popup {
        public TextMeshProUGUI Title;
        public TextMeshProUGUI CoinsLabel;
        public TextMeshProUGUI XPLabel;
        public TextMeshProUGUI ReputationLabel;
        
        [Header("Win")] 
        public Color WinTitleColor;
        public Color WinReputationColor;
        
        [Header("Lose")]
        public Color LoseTitleColor;
        public Color LoseReputationColor;

        /// <summary>
        /// Write-only; each assignment rewrites every label.
        /// </summary>
        public BattleResultModel Result {
            set {
                if (value.Win) {
                    Title.text = "You win!";
                    Title.color = WinTitleColor;
                    
                    // A win shows reputation with a plus sign, so 1234 becomes "+1,234". The lose
                    // format has no plus, so -15 shows as "-15". Digit grouping follows the
                    // current culture.
                    ReputationLabel.text = value.EarnedReputation.ToString("+#,##0");
                    ReputationLabel.color = WinReputationColor;
                } else {
                    Title.text = "You lose!";
                    Title.color = LoseTitleColor;
                    
                    ReputationLabel.text = value.EarnedReputation.ToString("#,##0");
                    ReputationLabel.color = LoseReputationColor;
                }
                
                CoinsLabel.text = value.EarnedCoins.ToString("+#,##0");
                XPLabel.text = value.EarnedXP.ToString("+#,##0");
            }
        }
    }
}

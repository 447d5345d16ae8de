/*
 * Fills one row of the offline battle list with the challenger's name and a coloured win or lose
 * label. The row's model must be an OfflineBattleItemModel.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using EvneTec.ForgingFighters.Model;
using EvneTec.ForgingFighters.UI;

namespace EvneTec.ForgingFighters.OfflineBattles.UI
{
    public class OfflineBattleListItemUI : BattleListItemUI
    {
        [SerializeField]
        protected TextMeshProUGUI NameLabel;
        [SerializeField]
        protected TextMeshProUGUI ResultLabel;

        public Color WinColor;
        public Color LoseColor;

        private OfflineBattleItemModel _model;
        /// <summary>
        /// Setting the model updates the labels at once; a model of any other type makes the cast
        /// throw.
        /// </summary>
        public override IBattleItemModel Model
        {
            get
            {
                return _model;
            }
            set
            {
                _model = (OfflineBattleItemModel)value;
                NameLabel.text = _model.Challenger.Name;
                // A win shows "Win" in WinColor; anything else shows "Lose" in LoseColor. Both
                // colours are set in the inspector.
                if (_model.Win)
                {
                    ResultLabel.text = "Win";
                    ResultLabel.color = WinColor;
                }
                else
                {
                    ResultLabel.text = "Lose";
                    ResultLabel.color = LoseColor;
                }
            }
        }
    }
}

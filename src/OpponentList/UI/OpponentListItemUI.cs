/*
 * Fills one opponent list row with the fighter's name and rank. The row's model must be an
 * OpponentListItemModel, or the cast throws.
 */
using UnityEngine;
using TMPro;
using EvneTec.ForgingFighters.UI;
using EvneTec.ForgingFighters.Model;
using GameSparks.Core;

namespace EvneTec.ForgingFighters.OpponentList.UI
{
    public class OpponentListItemUI : BattleListItemUI
    {
        [SerializeField]
        protected TextMeshProUGUI NameLabel;
        [SerializeField]
        protected TextMeshProUGUI ReputationLabel;

        private OpponentListItemModel _model;

        public override IBattleItemModel Model
        {
            get
            {
                return _model;
            }
            set
            {
                _model = (OpponentListItemModel)value;
                NameLabel.text = _model.Fighter.Name;
                // ReputationLabel receives the rank. The escaped '#' is a literal character, so
                // rank 1234 reads "#1,234".
                ReputationLabel.text = _model.Fighter.Rank.ToString(@"\##,##0");
            }
        }
    }
}

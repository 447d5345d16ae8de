/*
 * Shows the selected opponent's details panel: name, level, rank, reputation, power, origin,
 * reward texts and attribute group. The panel starts hidden and appears on the first selection.
 * Each later selection plays a sound, and Clear hides the panel again.
 */
using EvneTec.ForgingFighters.Lounge;
using EvneTec.ForgingFighters.Model;
using EvneTec.Infra.Core;
using TMPro;
using UnityEngine;

namespace EvneTec.ForgingFighters.OpponentList.UI
{
    public class OpponentDetailsUI : MonoBehaviour
    {
        [SerializeField]
        protected GameObject Content;
        [SerializeField]
        protected TextMeshProUGUI NameLabel;
        [SerializeField]
        protected TextMeshProUGUI LevelLabel;
        [SerializeField]
        protected TextMeshProUGUI RankLabel;
        [SerializeField]
        protected TextMeshProUGUI ReputationLabel;
        [SerializeField]
        protected TextMeshProUGUI PowerLabel;
        [SerializeField]
        protected TextMeshProUGUI OriginLabel;
        [SerializeField]
        protected TextMeshProUGUI OnVictoryLabel;
        [SerializeField]
        protected TextMeshProUGUI OnDefeatLabel;
        [SerializeField]
        protected AttributeGroupUI Attributes;
        [SerializeField]
        protected AudioClip SelectSound;

        void Awake()
        {
            Content.SetActive(false);
        }

        /// <summary>
        /// The model must be an OpponentListItemModel; any other type makes the cast throw.
        /// </summary>
        public void OnOpponentSelected(IBattleItemModel model)
        {
            var item = (OpponentListItemModel)model;
            var fighter = item.Fighter;
            NameLabel.text = fighter.Name;
            // "#,##0" adds group separators and always shows at least one digit, so 12345 becomes
            // "12,345" and 0 becomes "0"; the separator comes from the current culture.
            LevelLabel.text = fighter.Level.ToString("#,##0");
            // The backslash makes the first '#' a literal character, so rank 1234 shows as
            // "#1,234".
            RankLabel.text = fighter.Rank.ToString(@"\###,##0");
            ReputationLabel.text = fighter.Reputation.ToString("#,##0");
            PowerLabel.text = fighter.Power.ToString("#,##0");
            OriginLabel.text = fighter.Origin.ToString();
            OnVictoryLabel.text = item.OnVictory.ToString();
            OnDefeatLabel.text = item.OnDefeat.ToString();
            Attributes.Model = fighter.Attributes;
            // The sound is skipped when the panel first opens, and plays only when switching
            // between opponents while the panel is visible.
            if (!Content.activeSelf)
            {
                Content.SetActive(true);
            }
            else
            {
                Flipflop.SoundEffects.Play(SelectSound);
            }
        }

        public void Clear()
        {
            Content.SetActive(false);
        }
    }
}

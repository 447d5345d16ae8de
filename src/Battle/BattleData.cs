/*
 * Holds the battle timing delays and the table of FighterAction objects keyed by ActionID. Before
 * each serialization it sets every non-null action's ID to its key, so the read-only ID shown in
 * the inspector matches its entry.
 */
using EvneTec.ForgingFighters.Character;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using UnityEngine;

namespace EvneTec.ForgingFighters.Battle
{
    [CreateAssetMenu(fileName = "Battle Data", menuName = "Forging Fighters/Battle/Battle Data")]
    public class BattleData : SerializedScriptableObject
    {
        public readonly Dictionary<ActionID, FighterAction> Actions = null;

        public float InitialDelay = 1.2f;
        public float FinalStateDelay = 2f;

        protected override void OnBeforeSerialize()
        {
            base.OnBeforeSerialize();

            if (Actions == null) return;

            foreach (var key in Actions.Keys)
            {
                var action = Actions[key];

                if (action != null && action.ID != key)
                {
                    Actions[key].ID = key;
                }
            }
        }
    }
}

/*
 * Drives the offline battle history screen. It fetches the list on Start, remembers the entry the
 * UI selects, and on Replay fetches that battle and hands it to EnterBattleComponent. Clear
 * empties the on-screen list through ListCleared before asking the server to clear it. Server
 * errors go to Game.Instance.ShowError.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using EvneTec.Infra.Core;
using EvneTec.ForgingFighters.Model;
using EvneTec.ForgingFighters.Core;
using EvneTec.ForgingFighters.Events;
using EvneTec.ForgingFighters.Battle;

namespace EvneTec.ForgingFighters.OfflineBattles
{
    public class OfflineBattleListController : MonoBehaviour
    {
        public EnterBattleComponent EnterBattleComponent;

        [Space]
        public ListArriveEvent ListArrived = new ListArriveEvent();
        [Serializable]
        public class ListArriveEvent : UnityEvent<OfflineBattleListModel> { }
        [Space]
        public UnityEvent ListCleared = new UnityEvent();

        void Start()
        {
            Spark.BattleList(OnListArrived);
        }

        /// <summary>
        /// On success, the list goes to the UnityEvent subscribers that fill the list UI.
        /// </summary>
        void OnListArrived(OfflineBattleListModel model)
        {
            if (model.Error == null)
            {
                ListArrived.Invoke(model);
            }
            else
            {
                Game.Instance.ShowError(model.Error);
            }
        }

        /// <summary>
        /// Select sets this from the list UI; Replay needs it, because it throws when nothing has
        /// been selected.
        /// </summary>
        private IBattleItemModel _selectedModel;

        public void Select(IBattleItemModel model)
        {
            _selectedModel = model;
        }

        /// <summary>
        /// Plays the selected battle's replay.
        /// </summary>
        public void Replay()
        {
            // The server wait indicator stays on until OnReplayReady turns it off.
            Game.Instance.WaitingForServer(true);
            Spark.Replay(_selectedModel.ID, OnReplayReady);
        }

        void OnReplayReady(ReplayModel model)
        {
            // Turned off before the error check, so the indicator clears on both outcomes.
            Game.Instance.WaitingForServer(false);
            if (model.Error != null)
            {
                Game.Instance.ShowError(model.Error);
                return;
            }
            EnterBattleComponent.Enter(model.Battle);
        }

        public void Clear()
        {
            // The UI is cleared at once, without waiting for the server; a later error is only
            // reported, not undone.
            ListCleared.Invoke();
            Spark.ClearBattleList(OnClearListDone);
        }

        void OnClearListDone(BaseModel model)
        {
            if (model.Error != null)
            {
                Game.Instance.ShowError(model.Error);
            }
        }
    }
}

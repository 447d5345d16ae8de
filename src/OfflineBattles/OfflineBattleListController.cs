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
        /// A failed load only shows an error; ListArrived never fires.
        /// </summary>
        void OnListArrived(OfflineBattleListModel model)
        {
            if (model.Error == null)
            {
                ListArrived.Invoke(model);
                _listShown = true;
            }
            else
            {
                Game.Instance.ShowError(model.Error);
            }
        }

        private bool _listShown;

        /// <summary>
        /// Plays the selected battle's replay; the entry selected while the list is being shown is
        /// skipped, so opening the list does not start a replay.
        /// </summary>
        public void Select(IBattleItemModel model)
        {
            if (!_listShown)
                return;

            Game.Instance.WaitingForServer(true);
            Spark.Replay(model.ID, OnReplayReady);
        }

        void OnReplayReady(ReplayModel model)
        {
            Game.Instance.WaitingForServer(false);
            if (model.Error != null)
            {
                Game.Instance.ShowError(model.Error);
                return;
            }
            EnterBattleComponent.Enter(model.Battle);
        }

        /// <summary>
        /// ListCleared fires before the server confirms, so the screen empties at once even if the
        /// clear fails.
        /// </summary>
        public void Clear()
        {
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

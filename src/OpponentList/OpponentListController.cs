/*
 * Runs the opponent list screen: it loads or reuses the list, refreshes it either for free or
 * after an ad, records the chosen opponent and starts the battle. The fetched list is cached in a
 * static field shared by all instances. Reopening the screen therefore shows the cached list
 * without a request, until a battle is entered. Waiting, arrival and errors are reported through
 * UnityEvents that the UI binds in the inspector. Game.Instance shows the server wait indicator
 * around each request.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using EvneTec.Infra.Core;
using EvneTec.Infra.Singleton;
using EvneTec.ForgingFighters.Model;
using EvneTec.ForgingFighters.Core;
using EvneTec.ForgingFighters.Events;
using EvneTec.ForgingFighters.Battle;
using EvneTec.ForgingFighters.UI;
using EvneTec.ForgingFighters.Analytics;

namespace EvneTec.ForgingFighters.OpponentList
{
    public class OpponentListController : MonoBehaviour
    {
        /// <summary>
        /// Because the field is static, it outlives this component and any scene reload while the
        /// application runs.
        /// </summary>
        private static OpponentListModel _lastList = null;

        public EnterBattleComponent EnterBattleComponent;

        [Space]
        public UnityEvent WaitingForList = new UnityEvent();
        [Space]
        public ListArriveEvent ListArrived = new ListArriveEvent();
        [Serializable]
        public class ListArriveEvent : UnityEvent<OpponentListModel> { }
        [Space]
        public ErrorEvent OnError = new ErrorEvent();

        [Header("Advertising")]
        public ShowAdPopup ShowAdPopup;
        public string AdPlacementId = "opponentListRefresh";

        void Start()
        {
            // On the first visit, or the first one after a battle, this asks the server for a list
            // without forcing a refresh. Otherwise the cached list goes through the normal arrival
            // path, so the UI fills the same way.
            if (_lastList == null)
            {
                RefreshList(false, false);
            }
            else
            {
                OnOpponentListArrived(_lastList); 
            }

            CustomEvents.ScreenVisit(Context.OpponentList);
        }

        /// <summary>
        /// Needs a list to have arrived already, because it reads NextIsFree from the cache.
        /// </summary>
        public void ForceRefresh()
        {
            if (_lastList.NextIsFree)
            {
                RefreshList(true, false);
            }
            else
            {
                // With no free refreshes left, the refresh runs only if the ad finishes, and it is
                // then marked as paid.
                var popup = Flipflop.Popup.Show<ShowAdPopup>(ShowAdPopup);
                popup.PlacementId = AdPlacementId;
                popup.SetMessage(
                    "No more refreshes today!",
                    "But fear not, my friend! Watch this {0} ad to refresh the list.",
                    true
                );
                popup.AdFinished += () => RefreshList(true, true);
            }
        }

        /// <summary>
        /// refresh is false only for the initial load from Start, and paid is true only after an
        /// ad; both go to the server, and paid also goes to analytics.
        /// </summary>
        private void RefreshList(bool refresh, bool paid)
        {
            WaitingForList.Invoke();
            Game.Instance.WaitingForServer(true);
            CustomEvents.ListRefresh("opponent_list", paid);
            Spark.OpponentList(refresh, paid, OnOpponentListArrived);
        }

        void OnOpponentListArrived(OpponentListModel model)
        {
            Game.Instance.WaitingForServer(false);
            // An error leaves the previous cache as it was.
            if (model.Error != null)
            {
                OnError.Invoke(model.Error);
                return;
            }
            _lastList = model;
            ListArrived.Invoke(model);
        }

        private IBattleItemModel _selectedModel;

        public void Select(IBattleItemModel model)
        {
            _selectedModel = model;
        }

        public void EnterBattle()
        {
            Game.Instance.WaitingForServer(true);
            // Needs a prior Select; OnBattleReady turns the wait indicator off.
            Spark.Battle(_selectedModel.ID, OnBattleReady);

            var fighter = Game.Instance.Fighter;
            // Energy is deducted locally right after the request is sent, without waiting for
            // OnBattleReady. If the fighter has less than the cost, nothing is deducted: 5 energy
            // with a cost of 2 leaves 3, while 1 energy with a cost of 2 stays at 1.
            if (fighter.Model.Energy.Count >= _lastList.EnergyCost)
            {
                var energy = fighter.Model.Energy;
                energy.Count -= _lastList.EnergyCost;
                fighter.Energy = energy;
            }
        }

        void OnBattleReady(BattleModel model)
        {
            Game.Instance.WaitingForServer(false);
            if (model.Error != null)
            {
                OnError.Invoke(model.Error);
                return;
            }
            // The cache is cleared once the battle is entered, so returning from it fetches a
            // fresh list, since the one just used is spent; a failed entry keeps it.
            _lastList = null;
            EnterBattleComponent.Enter(model);
        }
    }
}

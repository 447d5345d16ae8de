/*
 * Entry point of the lounge scene. Awake clears the current fighter model, marks the game as
 * waiting and requests fighter data. The response stores the model, ends the wait, marks the scene
 * ready and opens the popups that the fighter info calls for.
 */
using EvneTec.Infra.Core;
using EvneTec.Infra.Scene;
using EvneTec.Infra.Singleton;
using EvneTec.ForgingFighters.Core;
using EvneTec.ForgingFighters.UI;
using Error = EvneTec.ForgingFighters.ErrorHandling.Error;

namespace EvneTec.ForgingFighters.Lounge
{
    public class LoungeController : SceneController
    {
        public OfflineCoinsPopup OfflineCoinsPopup;
        public BetaAgreementPopup BetaAgreementPopup;
        public BetaRewardPopup BetaRewardPopup;
        public UnfinishedBattlePopup UnfinishedBattlePopup;

        private void Awake()
        {
            Game game = Game.Instance;
            
            game.WaitingForServer(true);
            game.SetFighterModel(null);
            Spark.GetFighterData(OnGetFighterData);
        }

        /// <summary>
        /// On an error the method returns after showing it, so the waiting flag stays set and Ready
        /// is not called.
        /// </summary>
        private void OnGetFighterData(Model.FighterModel model)
        {
            if (model.Error != null)
            {
                Game.Instance.ShowError(model.Error);
                return;
            }

            Game game = Game.Instance;
            game.SetFighterModel(model);
            game.WaitingForServer(false);
            
            Ready();
            ShowPendingPopups(game.Fighter.Info);
        }

        /// <summary>
        /// Opens the popups that the fighter info announces.
        /// </summary>
        private void ShowPendingPopups(Model.FighterInfoModel info)
        {
            // Each check is independent, so several popups can open, in this order.
            if (info.OfflineCoins > 0)
                Flipflop.Popup.Show(OfflineCoinsPopup);
            if (!info.AgreedWithBeta)
                Flipflop.Popup.Show(BetaAgreementPopup);
            // Show returns the popup instance, which then receives the reward data.
            if (info.BetaReward != null)
                Flipflop.Popup.Show(BetaRewardPopup).Model = info.BetaReward;
            if (info.HasUnfinishedBattle)
                Flipflop.Popup.Show(UnfinishedBattlePopup);
        }
    }
}

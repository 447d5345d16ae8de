/*
 * Lets the player resume an unfinished battle. It fetches the battle from the server behind the
 * waiting panel, then enters it and closes.
 */
using EvneTec.Infra.Singleton;
using EvneTec.Infra.UI.Popup;
using EvneTec.ForgingFighters.Battle;
using EvneTec.ForgingFighters.Core;
using EvneTec.ForgingFighters.Model;

namespace EvneTec.ForgingFighters.UI
{
	public class UnfinishedBattlePopup : Popup
	{
		public EnterBattleComponent EnterBattleComponent;

		public void EnterBattle()
		{
			Game.Instance.WaitingForServer(true);
			Spark.GetUnfinishedBattle(this.OnUnfinishedBattleResult);
		}

		private void OnUnfinishedBattleResult(BattleModel model)
		{
			if (model.Error != null)
			{
				SimpleSingleton<GameUI>.Instance.ShowError(model.Error);
				return;
			}

			// The battle is entered before the waiting panel is hidden and the popup closes.
			EnterBattleComponent.Enter(model);
			Game.Instance.WaitingForServer(false);
			Close();
		}
	}
}

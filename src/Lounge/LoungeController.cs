using EvneTec.Infra.Core;
using EvneTec.Infra.Scene;
using EvneTec.Infra.Singleton;
using EvneTec.ForgingFighters.Core;
using Error = EvneTec.ForgingFighters.ErrorHandling.Error;

namespace EvneTec.ForgingFighters.Lounge
{
    public class LoungeController : SceneController
    {
        private void Awake()
        {
            Game game = Game.Instance;
            
            game.WaitingForServer(true);
            game.SetFighterModel(null);
            Spark.GetFighterData(OnSelectFighter);
        }

        private void OnSelectFighter(Model.FighterModel model)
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
        }
    }
}

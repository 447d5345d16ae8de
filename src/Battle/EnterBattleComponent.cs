using EvneTec.ForgingFighters.Core;
using EvneTec.ForgingFighters.Data;
using EvneTec.ForgingFighters.Model;
using EvneTec.Infra.Core;
using EvneTec.Infra.Util;
using UnityEngine;

namespace EvneTec.ForgingFighters.Battle
{
    public class EnterBattleComponent : MonoBehaviour
    {
        public SceneField BattleScene;

        /// <summary>
        /// The model is stored under BattleController.BattleDataKey, where the battle scene reads
        /// it.
        /// </summary>
        public void Enter(BattleModel model)
        {
            SharedData.Set(BattleController.BattleDataKey, model);
            Flipflop.LoadScene(BattleScene, true);

            // Music and effects are faded to half volume on entering the battle scene.
            Flipflop.Music.FadeTo(0.5f, 0);
            Flipflop.SoundEffects.FadeTo(0.5f, 0);
        }
    }
}

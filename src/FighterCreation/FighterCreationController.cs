/*
 * Runs the fighter creation scene: it loads the lounge background, fetches creation data through
 * Spark and hands it to OriginController before marking the scene ready. CreateFighter sends the
 * name, the selected origin, the serialized appearance and a random voice index; on success it
 * stores the fighter, sends the creation analytics and loads NextScene, otherwise it shows the
 * error.
 */
using EvneTec.ForgingFighters.AssetLoading;
using EvneTec.ForgingFighters.Core;
using EvneTec.ForgingFighters.ErrorHandling;
using EvneTec.ForgingFighters.Model;
using EvneTec.Infra.Core;
using EvneTec.Infra.Scene;
using EvneTec.Infra.Singleton;
using EvneTec.Infra.Util;
using UnityEngine;

namespace EvneTec.ForgingFighters.FighterCreation {
    public class FighterCreationController : SceneController {
        private const int MaleVoiceCount = 3;
        private const int FemaleVoiceCount = 3;
        public OriginController OriginController;
        public AppearanceController AppearanceController;
        public SceneField NextScene;
        public FighterCreationAnalytics CreationAnalytics;

        private void Start() {
            AssetLoader.LoadSceneBackground("lounge", 0);
            Spark.GetFighterCreation(OnGetData);
        }

        /// <summary>
        /// Ready runs only when no error came back; on error the origin list is never set.
        /// </summary>
        private void OnGetData(FighterCreationModel model) {
            if (model.Error == null) {
                OriginController.Model = model;
                Ready();
            } else {
                SimpleSingleton<Game>.Instance.ShowError(model.Error);
            }
        }

        public void CreateFighter(string fighterName) {
            Spark.CreateFighter(
                fighterName,
                OriginController.SelectedOriginIndex,
                AppearanceController.Appearance.Serialize(),
                Random.Range(0, AppearanceController.Appearance.Gender == (int)Gender.Male ? MaleVoiceCount : FemaleVoiceCount),
                OnFighterCreated);
        }

        private void OnFighterCreated(FighterInfoModel model) {
            if (model.Error != null) {
                SimpleSingleton<Game>.Instance.ShowError(model.Error);
                // Rejected names are counted so the analytics sent after a later success include
                // them.
                if (model.Error.Code == ErrorCode.INVALID_NAME) {
                    CreationAnalytics.InvalidNames++;
                }
            } else {
                SimpleSingleton<Game>.Instance.SetFighterInfo(model);
                CreationAnalytics.Send(model);
                Flipflop.LoadScene(NextScene, true);
            }
        }
    }
}

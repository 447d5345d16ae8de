/*
 * Central singleton that owns the fighter controller, notification center and game properties, and
 * references the managers set in the inspector. Awake calls Spark.Initialize. Start loads the
 * first scene if one is named, sets screen and frame-rate settings, links the fighter and
 * character manager to each other and applies saved audio options. The remaining methods push
 * player, fighter and property models into these objects or forward waiting and error states to
 * UnityEvents.
 */
using EvneTec.Infra.Core;
using EvneTec.Infra.Singleton;
using EvneTec.ForgingFighters.Character;
using EvneTec.ForgingFighters.Core;
using EvneTec.ForgingFighters.ErrorHandling;
using EvneTec.ForgingFighters.Events;
using EvneTec.ForgingFighters.Model;
using EvneTec.ForgingFighters.Notification;
using EvneTec.ForgingFighters.Shop;
using EvneTec.ForgingFighters.Store;
using EvneTec.ForgingFighters.Tutorial;
using EvneTec.ForgingFighters.TrainingCenter;
using EvneTec.Infra.Util;
using UnityEngine;

namespace EvneTec.ForgingFighters.Core
{
    public class Game : SimpleSingleton<Game>
    {
        public bool RunInBackground;
        public LocalOptions LocalOptions;
        public TutorialManager Tutorial;
        public readonly GameProperties Properties = new GameProperties();
        public readonly FighterController Fighter = new FighterController();
        public readonly NotificationCenter Notification = new NotificationCenter();
        public StoreManager StoreManager;
        public CharacterManager CharacterManager;
        public TrainingCenterManager TrainingCenter;

        protected override void Awake()
        {
            base.Awake();
            
            Spark.Initialize();
        }
        
        void Start()
        {
            if (!string.IsNullOrEmpty(FirstScene.SceneName))
            {
                Flipflop.LoadScene(FirstScene);
            }
            
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            Application.targetFrameRate = 30;
            Application.runInBackground = false;
            // This two-way link must exist before any fighter spawn or equipment change, since
            // both paths call across it.
            Fighter.CharacterManager = CharacterManager;
            CharacterManager.Fighter = Fighter;

            LocalOptions.LoadOptions();
        }

        public void SetGamePropertiesModel(GamePropertiesModel model)
        {
            Properties.SetModel(model, StoreManager);
        }

        public void SetPlayerModel(PlayerAccountModel model)
        {
            // Goods are stored even when the account has no fighter info yet.
            Fighter.VirtualGoods = model.VirtualGoods;
            if (model.FighterInfo != null)
            {
                SetFighterInfo(model.FighterInfo);
            }
        }

        public void SetFighterInfo(FighterInfoModel model)
        {
            Fighter.Info = model;
            Tutorial.State = (uint)model.TutorialState;
        }

        public void SetFighterModel(FighterModel model)
        {
            Fighter.Model = model;
        }

        public void WaitingForServer(bool waiting)
        {
            // The event is created at construction, so invoking it with no listeners does nothing.
            OnWaitingForServer.Invoke(waiting);
        }

        [Space] public BoolEvent OnWaitingForServer = new BoolEvent();
        [Space] public ErrorEvent OnError = new ErrorEvent();

        public void ShowError(Error error)
        {
            OnError.Invoke(error);
        }

        [Space] public SceneField FirstScene;
    }
}

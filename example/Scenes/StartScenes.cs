/*
 * Builds the startup objects and the two login scenes in code. Startup creates Game with its
 * tutorial, character pool, character manager, training centre and achievement child objects, then
 * Flipflop with its popup layer and loading screen, then GameUI. It routes Game's waiting and
 * error events into GameUI, and the firstScene string becomes Game's first scene. Login and
 * DebugLogin both get a LoginController built by one helper, which sets the same "Lounge" and
 * "FighterCreation" targets for both.
 */
using EvneTec.ForgingFighters.Achievements;
using EvneTec.ForgingFighters.Character;
using EvneTec.ForgingFighters.Core;
using EvneTec.ForgingFighters.Login;
using EvneTec.ForgingFighters.Login._debug;
using EvneTec.ForgingFighters.Timer;
using EvneTec.ForgingFighters.TrainingCenter;
using EvneTec.ForgingFighters.Tutorial;
using EvneTec.ForgingFighters.UI;
using EvneTec.Infra.Core;
using EvneTec.Infra.Util;
using FlyingWormConsole3;
using UnityEngine;

namespace EvneTec.ForgingFighters.Example.Scenes
{
    /// <summary>
    /// The startup scene (the kept Game, Flipflop and GameUI objects) and the two login scenes.
    /// </summary>
    internal static class StartScenes
    {
        public static void Startup(string firstScene)
        {
            var game = Ui.Go("Game").AddComponent<Game>();
            game.LocalOptions = Assets.Options;
            game.StoreManager = Assets.Store;
            // The scene name passed in is wrapped as the SceneField that Game loads first.
            game.FirstScene = new SceneField(firstScene);

            game.Tutorial = Ui.Add<TutorialManager>("TutorialManager", game.gameObject);
            // The tutorial manager is given one tutorial, a FirstEquipmentTutorial with Flag 1.
            game.Tutorial.Tutorials = new TutorialController[] { new FirstEquipmentTutorial { Flag = 1 } };

            var pool = Ui.Add<CharacterPool>("CharacterPool", game.gameObject);
            // The pool and the character manager share the same customization data. The pool also
            // gets the character prefabs and a photo camera.
            pool.CustomizationData = Assets.Customization;
            pool.CharacterPrefabs = Assets.Characters;
            pool.PhotoCamera = Ui.Add<CharacterPhotoCamera>("PhotoCamera", pool.gameObject);
            pool.PhotoCamera.Camera = pool.PhotoCamera.gameObject.AddComponent<Camera>();
            // The photo area is a 256 by 256 rect at the origin.
            pool.PhotoCamera.Rect = new Rect(0, 0, 256, 256);

            game.CharacterManager = Ui.Add<CharacterManager>("CharacterManager", game.gameObject);
            game.CharacterManager.CustomizationData = Assets.Customization;
            game.CharacterManager.CharacterPool = pool;

            game.TrainingCenter = Ui.Add<TrainingCenterManager>("TrainingCenter", game.gameObject);
            // The training centre holds a reference back to Game and its own TimerController.
            game.TrainingCenter.Game = game;
            game.TrainingCenter.Timer = game.TrainingCenter.gameObject.AddComponent<TimerController>();

            var flipflop = Ui.Go("Flipflop").AddComponent<Flipflop>();
            // Popups are placed under a "Popups" child of Flipflop, which also holds a
            // "Loading..." loading screen object.
            flipflop.PopupLayer = Ui.Go("Popups", flipflop.gameObject).transform;
            flipflop.InfoPopupPrefab = Assets.InfoPopup;
            flipflop.LoadingScreen = Ui.Go("Loading", flipflop.gameObject, false);
            Ui.Text("Label", flipflop.LoadingScreen, "Loading...");

            var gameUi = Ui.Go("GameUI").AddComponent<GameUI>();
            gameUi.TooltipPrefab = Assets.Tooltip;
            gameUi.ItemTooltipPrefab = Assets.ItemTooltip;
            gameUi.EquipmentTooltipPrefab = Assets.EquipmentTooltip;
            var waiting = Ui.Add<WaitingForServerPanel>("WaitingForServer", gameUi.gameObject, false);
            // The busy icon is given a 0.5 second delay and starts inactive.
            waiting.BusyIconDelay = 0.5f;
            waiting.BusyIcon = Ui.Image("BusyIcon", waiting.gameObject, "icons/busy").gameObject;
            waiting.BusyIcon.SetActive(false);
            gameUi.WaitingForServerPanel = waiting.gameObject;
            // Game's waiting-for-server and error events are both handled by GameUI.
            game.OnWaitingForServer.AddListener(gameUi.WaitingForServer);
            game.OnError.AddListener(gameUi.ShowError);

            // The achievement manager is only added as a child of Game, with no fields set.
            Ui.Add<AchievementManager>("AchievementManager", game.gameObject);
            Ui.Go("ConsoleProRemoteServer").AddComponent<ConsoleProRemoteServer>();
        }

        public static void Login()
        {
            var screen = Ui.Go("Login").AddComponent<LoginScreen>();
            screen.Controller = LoginController(screen.gameObject);
            var canvas = Ui.Go("Canvas");
            Ui.Image("Logo", canvas, "logo");
            // The state label starts with the text "loading".
            screen.StateLabel = Ui.Text("State", canvas, "loading");
        }

        /// <summary>
        /// The debug login: a username and password form, a random bot login and a register form.
        /// </summary>
        public static void DebugLogin()
        {
            var login = Ui.Go("DebugLogin").AddComponent<DebugLogin>();
            login.Controller = LoginController(login.gameObject);
            var canvas = Ui.Go("Canvas");
            // The username and password inputs are grouped in a PlayerLogin object handed to
            // DebugLogin.
            login.Login = new PlayerLogin { UsernameLabel = Ui.Input("Username", canvas), PasswordLabel = Ui.Input("Password", canvas) };
            Ui.Button("Login", canvas, login.StartLogin, "Login");
            Ui.Button("RandomLogin", canvas, login.RandomLogin, "Random bot");
            Ui.Button("Register", canvas, login.ShowPlayerCreation, "Register");
            login.StateLabel = Ui.Text("State", canvas);
            // Registration has its own group object; its Create and Close buttons are children of
            // that group.
            var creation = Ui.Go("Registration", canvas, false);
            login.Creation = new PlayerCreation
            {
                GameObject = creation,
                UsernameLabel = Ui.Input("NewUsername", creation),
                PasswordLabel = Ui.Input("NewPassword", creation),
            };
            Ui.Button("Create", creation, login.CreatePlayer, "Create");
            Ui.Button("Close", creation, login.ClosePlayerCreation, "Close");
        }

        private static LoginController LoginController(GameObject go)
        {
            // Both login scenes get this controller configuration: "Lounge" and "FighterCreation"
            // as the two next-scene targets.
            var controller = go.AddComponent<LoginController>();
            controller.Lounge = new SceneField("Lounge");
            controller.FighterCreation = new SceneField("FighterCreation");
            return controller;
        }
    }
}

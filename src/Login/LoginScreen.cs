/*
 * Entry point of the login scene. It marks the scene ready, waits StartDelay seconds, then waits
 * until Spark reports ready before it wires the controller's events to the state label and the
 * error display and starts the login. An outdated client gets a popup that sends the player to the
 * store and then quits.
 */
using System.Collections;
using EvneTec.Infra.Core;
using EvneTec.ForgingFighters.Core;
using EvneTec.ForgingFighters.ErrorHandling;
using EvneTec.Infra.Scene;
using EvneTec.Infra.UI.Popup;
using UnityEngine;
using TMPro;

namespace EvneTec.ForgingFighters.Login
{
    public class LoginScreen : SceneController
    {
        public LoginController Controller;
        public TextMeshProUGUI StateLabel;
        public float StartDelay = 0.5f;
        
        private IEnumerator Start()
        {
            Ready();
            
            yield return new WaitForSeconds(StartDelay);

            StateLabel.text = string.Empty;
            
            // Polls once per frame, so the login does not start until this becomes true.
            while (!Spark.Ready)
                yield return null;
            
            // The handlers are attached before Login because the controller invokes them without
            // null checks.
            Controller.OnError += Game.Instance.ShowError;
            Controller.OnOldVersionDetected += OnOldVersionDetected;
            
            Controller.OnAuthenticating += () => StateLabel.text = "checking credentials";
            Controller.OnGettingAccountDetails += () => StateLabel.text = "finding your hero";
            Controller.OnGettingGameProperties += () => StateLabel.text = "setting up stuff";
            
            Controller.Login();
        }
        
        private void OnOldVersionDetected(string newVersion)
        {
            InfoPopup popup = Flipflop.Popup.ShowInfo($"A new version is available for download: <b>{newVersion}</b>");
            popup.ButtonText = "Download it";

            // The game exits right after opening the store listing, so the outdated build cannot
            // continue.
            popup.OptionSelected += () =>
            {
                Application.OpenURL("market://details?id=com.example.game");
                Flipflop.Exit();
            };
        }
    }
}

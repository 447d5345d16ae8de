using EvneTec.Infra.Core;
using EvneTec.Infra.UI.Popup;
using EvneTec.ForgingFighters.Core;
using UnityEngine;
using TMPro;
using EvneTec.ForgingFighters.Model;

namespace EvneTec.ForgingFighters.Login._debug
{
    public class DebugLogin : MonoBehaviour
    {
        public LoginController Controller;
        public TextMeshProUGUI StateLabel;
        
        [Space]
        public PlayerLogin Login;
        
        public PlayerCreation Creation;
        
        /// <summary>
        /// Exclusive upper bound for the bot number used by RandomLogin.
        /// </summary>
        public int BotRange = 100;

        private readonly string UsernameKey = "ff.bt.uel";
        private readonly string PasswordKey = "ff.bt.upx";

        private void Start()
        {
            // A missing key yields an empty string, and an empty value leaves the field unchanged.
            string lastUsername = PlayerPrefs.GetString(UsernameKey);
            string lastPassword = PlayerPrefs.GetString(PasswordKey);
            
            if(string.IsNullOrEmpty(lastUsername) == false)
                Login.UsernameLabel.text = lastUsername;
            
            if(string.IsNullOrEmpty(lastPassword) == false)
                Login.PasswordLabel.text = lastPassword;
            
            Controller.OnError += Game.Instance.ShowError;
            Controller.OnOldVersionDetected += OnOldVersionDetected;
            
            Controller.OnAuthenticating += () => StateLabel.text = "checking credentials";
            Controller.OnGettingAccountDetails += () => StateLabel.text = "finding your hero";
            Controller.OnGettingGameProperties += () => StateLabel.text = "setting up stuff";
        }
        
        private void OnOldVersionDetected(string newVersion)
        {
            InfoPopup popup = Flipflop.Popup.ShowInfo($"A new version is available for download: <b>{newVersion}</b>");
            popup.ButtonText = "Download it";

            popup.OptionSelected += () =>
            {
                Application.OpenURL("market://details?id=com.example.game");
                Flipflop.Exit();
            };
        }

        public void StartLogin()
        {
            string username = Login.UsernameLabel.text;
            string password = Login.PasswordLabel.text;
            
            // The values are saved before the empty check, so an empty field is stored as well and
            // is then skipped on the next start.
            PlayerPrefs.SetString(UsernameKey, username);
            PlayerPrefs.SetString(PasswordKey, password);
            
            if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password))
                return;
            
            DoLogin(username, password);
        }
        
        public void RandomLogin()
        {
            // With int arguments, Random.Range excludes the maximum, so a BotRange of 100 gives
            // player1 through player99.
            DoLogin($"player{Random.Range(1, BotRange)}@ff.bot", "123456");
        }

        private void DoLogin(string username, string password)
        {
            Spark.Login(username, password, OnLogin);
        }
        
        private void OnLogin(BaseModel model)
        {
            if (model.Error != null)
            {
                Game.Instance.ShowError(model.Error);
                return;
            }

            // SendMessage calls the controller's private GetAccountDetails by name and skips its
            // authentication step; renaming that method breaks this call without a compile error.
            Controller.SendMessage("GetAccountDetails");
        }
        
        public void ShowPlayerCreation()
        {
            // Prefilled with the same password the random bot logins use.
            Creation.PasswordLabel.text = "123456";
            Creation.GameObject.SetActive(true);
        }
        
        public void ClosePlayerCreation()
        {
            Creation.GameObject.SetActive(false);
        }
        
        public void CreatePlayer()
        {
            Spark.Register(Creation.UsernameLabel.text, Creation.UsernameLabel.text, Creation.PasswordLabel.text, OnCreationComplete);
        }
        
        private void OnCreationComplete(BaseModel model)
        {
            if (model.Error != null)
            {
                Game.Instance.ShowError(model.Error);
                return;
            }

            // Logs in with the same fields that were just used to register.
            DoLogin(Creation.UsernameLabel.text, Creation.PasswordLabel.text);
        }
    }
    
    [System.Serializable]
    public class PlayerLogin
    {
        public TMP_InputField UsernameLabel;
        public TMP_InputField PasswordLabel;
    }
    
    [System.Serializable]
    public class PlayerCreation
    {
        public GameObject GameObject;
        public TMP_InputField UsernameLabel;
        public TMP_InputField PasswordLabel;
    }
}

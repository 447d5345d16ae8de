/*
 * Runs the login sequence as a chain of callbacks. Login applies any cached game properties and
 * then requests authentication, account details and, when needed, fresh game properties, each step
 * starting from the previous step's callback. Every step reports progress or failure through the
 * public Action fields, which are invoked without a null check, so a listener must attach all five
 * before Login is called. A failure or a client version mismatch ends the chain; otherwise it
 * finishes by loading either the lounge scene or the fighter creation scene.
 */
using System;
using EvneTec.ForgingFighters.Authentication;
using EvneTec.ForgingFighters.Core;
using EvneTec.ForgingFighters.ErrorHandling;
using EvneTec.ForgingFighters.Model;
using EvneTec.Infra.Core;
using EvneTec.Infra.Persistance;
using EvneTec.Infra.Util;
using UnityEngine;
using Random = UnityEngine.Random;

namespace EvneTec.ForgingFighters.Login
{
    public class LoginController : MonoBehaviour
    {
        private const string GamePropertiesKey = "game.properties";
        
        [Header("Scenes")]
        public SceneField Lounge;
        public SceneField FighterCreation;
        
        public Action<Error> OnError;
        public Action<string> OnOldVersionDetected;
        public Action OnAuthenticating;
        public Action OnGettingAccountDetails;
        public Action OnGettingGameProperties;

        /// <summary>
        /// Keeps game properties on disk under GamePropertiesKey so that a later login can skip
        /// downloading them.
        /// </summary>
        private Persistance<GamePropertiesModel> _persistance = new Persistance<GamePropertiesModel>();

        public void Login()
        {
            // The cached copy is applied before anything else, but it is kept only if its Version
            // matches the one the account details report.
            GamePropertiesModel cachedGameProperties = _persistance.LoadFile(GamePropertiesKey);

            if (cachedGameProperties != null)
            {
                Game.Instance.SetGamePropertiesModel(cachedGameProperties);
            }

            Authenticate();
        }
        
        private void Authenticate()
        {
            OnAuthenticating.Invoke();
            
            IAuth auth = new GooglePlayAuth();
            auth.Authenticate(OnAuthenticationComplete);
        }
        
        /// <summary>
        /// The error text is not used; any failure is reported as AUTHENTICATION_FAILED.
        /// </summary>
        private void OnAuthenticationComplete(bool success, string error)
        {
            if (!success)
            {
                OnError.Invoke(Error.GetError(ErrorCode.AUTHENTICATION_FAILED));
                return;
            }

            GetAccountDetails();
        }

        private void GetAccountDetails()
        {
            OnGettingAccountDetails.Invoke();
            Spark.GetAccountDetails(OnGetAccountDetails);
        }
        
        private void OnGetAccountDetails(PlayerAccountModel model)
        {
            if (model.Error != null)
            {
                OnError.Invoke(model.Error);
                return;
            }

            // Any difference, older or newer, stops the login here and passes the server's
            // expected client version to the listener.
            if (model.Versions.ClientVersion != Application.version)
            {
                OnOldVersionDetected.Invoke(model.Versions.ClientVersion);
                return;
            }
            
            Game game = Game.Instance;
            game.SetPlayerModel(model);

            GamePropertiesModel properties = game.Properties.Model;

            // Example: a cached Version of 7 with a server version of 7 skips the download, while
            // a cached 6 or no cache at all fetches properties.
            if (properties != null)
            {
                if (properties.Version == model.Versions.Version)
                {
                    LoadNextScene();
                    return;
                }
            }
            
            OnGettingGameProperties.Invoke();
            Spark.GetGameProperties(OnGetGameProperties);
        }
        
        private void OnGetGameProperties(GamePropertiesModel model)
        {
            if (model.Error != null)
            {
                OnError.Invoke(model.Error);
                return;
            }
            
            Game.Instance.SetGamePropertiesModel(model);
            // Saved after being applied, so the next Login starts from this copy.
            _persistance.SaveFile(GamePropertiesKey, model);
            LoadNextScene();
        }

        private void LoadNextScene()
        {
            // A non-null fighter info is taken to mean the account already has a fighter, which
            // leads to the lounge; otherwise the player goes to fighter creation.
            Flipflop.LoadScene(Game.Instance.Fighter.Info != null ? Lounge : FighterCreation, true);
        }
    }
}

using EvneTec.Infra.Scene;
using EvneTec.Infra.Singleton;
using EvneTec.Infra.UI.Popup;
using EvneTec.Infra.Util;
using UnityEngine;

namespace EvneTec.Infra.Core
{
    /// <summary>
    /// The app object kept across scenes: popups, music and sound effects, navigation and scene
    /// loading.
    /// </summary>
    public class Flipflop : SimpleSingleton<Flipflop>
    {
        /// <summary>
        /// Parent of open popups.
        /// </summary>
        public Transform PopupLayer;
        public InfoPopup InfoPopupPrefab;
        /// <summary>
        /// Optional; shown by LoadScene until the new scene's controller is ready.
        /// </summary>
        public GameObject LoadingScreen;
        /// <summary>
        /// Optional; made in Awake when not set.
        /// </summary>
        public AudioSource MusicSource;
        public AudioSource SoundEffectsSource;

        private PopupManager _popup;
        private AudioChannel _music;
        private AudioChannel _soundEffects;
        private readonly NavigationManager _navigation = new NavigationManager();

        public static PopupManager Popup => Instance._popup;
        public static AudioChannel Music => Instance._music;
        public static AudioChannel SoundEffects => Instance._soundEffects;
        public static NavigationManager Navigation => Instance._navigation;

        public SceneManager SceneManager { get; } = new SceneManager();

        protected override void Awake()
        {
            base.Awake();
            _popup = new PopupManager(this);
            if (MusicSource == null)
            {
                MusicSource = gameObject.AddComponent<AudioSource>();
            }
            if (SoundEffectsSource == null)
            {
                SoundEffectsSource = gameObject.AddComponent<AudioSource>();
            }
            _music = new AudioChannel(MusicSource, true);
            _soundEffects = new AudioChannel(SoundEffectsSource, false);
            UnityEngine.SceneManagement.SceneManager.sceneUnloaded += OnSceneUnloaded;
        }

        private void OnDestroy()
        {
            UnityEngine.SceneManagement.SceneManager.sceneUnloaded -= OnSceneUnloaded;
        }

        private void Update()
        {
            _music.Update(Time.unscaledDeltaTime);
            _soundEffects.Update(Time.unscaledDeltaTime);
        }

        private void OnSceneUnloaded(string sceneName)
        {
            SceneManager.SceneUnloaded.Invoke(sceneName);
        }

        /// <summary>
        /// Loads the scene in place of the current one, showing the loading screen when
        /// showLoading is set.
        /// </summary>
        public static void LoadScene(SceneField scene, bool showLoading = true)
        {
            if (showLoading && Instance.LoadingScreen != null)
            {
                Instance.LoadingScreen.SetActive(true);
            }
            UnityEngine.SceneManagement.SceneManager.LoadScene(scene.SceneName);
        }

        internal void SceneReady()
        {
            if (LoadingScreen != null)
            {
                LoadingScreen.SetActive(false);
            }
        }

        public static void Exit()
        {
            Application.Quit();
        }
    }
}

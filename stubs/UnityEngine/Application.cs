// Stand-in for UnityEngine's Application, Screen and SleepTimeout: paths and version from
// settings, frame rate, and Quit/OpenURL as logged requests.
using System;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// The running program. persistentDataPath comes from GAME_DATA_PATH (default "persistent"
    /// beside the program), version from GAME_VERSION (default "1.0.0").
    /// </summary>
    public class Application
    {
        public static string persistentDataPath
        {
            get { return Environment.GetEnvironmentVariable("GAME_DATA_PATH") ?? Path.Combine(AppContext.BaseDirectory, "persistent"); }
        }

        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

        public static string version => Environment.GetEnvironmentVariable("GAME_VERSION") ?? "1.0.0";

        public static int targetFrameRate { get; set; } = -1;

        public static bool runInBackground { get; set; }

        /// <summary>
        /// Set by <see cref="Quit"/>; the host ends when it sees it.
        /// </summary>
        public static bool QuitRequested { get; private set; }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            QuitRequested = true;
        }

        public static void OpenURL(string url) => Debug.Log("Application.OpenURL " + url);

        internal static void Reset()
        {
            targetFrameRate = -1;
            runInBackground = false;
            QuitRequested = false;
        }
    }

    /// <summary>
    /// The device screen; only its sleep setting is kept.
    /// </summary>
    public sealed class Screen
    {
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }
}

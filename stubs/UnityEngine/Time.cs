// Stand-in for UnityEngine's Time: virtual time advanced by EngineHost.Tick.
namespace UnityEngine
{
    /// <summary>
    /// Frame times; scaled values follow <see cref="timeScale"/>.
    /// </summary>
    public class Time
    {
        internal static double _time;
        internal static double _unscaledTime;

        public static float unscaledTime => (float)_unscaledTime;

        public static float deltaTime { get; private set; }

        public static float unscaledDeltaTime { get; private set; }

        public static float timeScale { get; set; } = 1f;

        internal static void Advance(float seconds)
        {
            unscaledDeltaTime = seconds;
            deltaTime = seconds * timeScale;
            _time += deltaTime;
            _unscaledTime += seconds;
        }

        internal static void Reset()
        {
            _time = _unscaledTime = 0;
            deltaTime = unscaledDeltaTime = 0;
            timeScale = 1f;
        }
    }
}

using UnityEngine;

namespace EvneTec.Infra.Singleton
{
    /// <summary>
    /// A component of which the app keeps one: the latest to wake is Instance, and its object
    /// outlives scene loads.
    /// </summary>
    public class SimpleSingleton<T> : MonoBehaviour where T : SimpleSingleton<T>
    {
        public static T Instance { get; private set; }

        protected virtual void Awake()
        {
            Instance = (T)this;
            DontDestroyOnLoad(gameObject);
        }
    }
}

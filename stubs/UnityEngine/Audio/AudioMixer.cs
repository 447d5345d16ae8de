// Stand-in for UnityEngine.Audio's AudioMixer: keeps the exposed parameters set on it.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    /// <summary>
    /// A mixer whose parameters are plain values; a cleared parameter reads as unset.
    /// </summary>
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> _values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            _values[name] = value;
            return true;
        }

        /// <summary>
        /// False when the parameter is not set (never set or cleared).
        /// </summary>
        public bool GetFloat(string name, out float value)
        {
            return _values.TryGetValue(name, out value);
        }

        public bool ClearFloat(string name)
        {
            return _values.Remove(name);
        }
    }
}

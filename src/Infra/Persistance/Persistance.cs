using System.IO;
using UnityEngine;

namespace EvneTec.Infra.Persistance
{
    /// <summary>
    /// Keeps a T as a JSON file, named by its key, in the app's persistent data folder.
    /// </summary>
    public class Persistance<T>
    {
        /// <summary>
        /// The saved T, or default when nothing was saved under the key.
        /// </summary>
        public T LoadFile(string key)
        {
            string path = GetPath(key);
            return File.Exists(path) ? JsonUtility.FromJson<T>(File.ReadAllText(path)) : default;
        }

        public void SaveFile(string key, T data)
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(GetPath(key), JsonUtility.ToJson(data));
        }

        private static string GetPath(string key)
        {
            return Path.Combine(Application.persistentDataPath, key);
        }
    }
}

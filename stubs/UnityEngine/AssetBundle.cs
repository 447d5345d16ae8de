// Stand-in for UnityEngine's AssetBundle: a JSON file { "asset path": { "field": value } } whose
// assets are made and filled on LoadAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    /// <summary>
    /// An opened bundle. LoadAsset makes a new T, names it after the asset's file name and
    /// fills its public and [SerializeField] fields from the JSON; a field of an asset type
    /// (Sprite, AudioClip, Material, textures, ScriptableObjects) given as a string becomes a
    /// placeholder of that name, given as an object a filled one.
    /// </summary>
    public class AssetBundle : Object
    {
        private static readonly List<AssetBundle> _loaded = new List<AssetBundle>();
        private string _path;
        private JObject _assets;
        private readonly Dictionary<string, Object> _cache = new Dictionary<string, Object>();
        private readonly List<Object> _made = new List<Object>();

        /// <summary>
        /// Null with an error logged when the file is missing or already open, as in Unity. The
        /// bundle's name is its path below StreamingAssets ("audio/sfx/battle").
        /// </summary>
        public static AssetBundle LoadFromFile(string path)
        {
            string full = Path.GetFullPath(path);
            if (!File.Exists(full))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            if (_loaded.Exists(b => b._path == full))
            {
                Debug.LogError("The AssetBundle '" + path + "' can't be loaded because another AssetBundle with the same files is already loaded.");
                return null;
            }
            string root = Path.GetFullPath(Application.streamingAssetsPath) + Path.DirectorySeparatorChar;
            var bundle = new AssetBundle { _path = full, _assets = JObject.Parse(File.ReadAllText(full)) };
            bundle.name = (full.StartsWith(root) ? full.Substring(root.Length) : Path.GetFileName(full)).Replace('\\', '/');
            _loaded.Add(bundle);
            return bundle;
        }

        public static IEnumerable<AssetBundle> GetAllLoadedAssetBundles() => _loaded.ToArray();

        /// <summary>
        /// The asset at that path (or with that file name), the same object on every call; null
        /// when the bundle has none.
        /// </summary>
        public T LoadAsset<T>(string name) where T : Object
        {
            JProperty entry = _assets.Property(name, StringComparison.OrdinalIgnoreCase)
                ?? _assets.Properties().FirstOrDefault(p => string.Equals(Path.GetFileNameWithoutExtension(p.Name), name, StringComparison.OrdinalIgnoreCase));
            if (entry == null)
                return null;
            if (_cache.TryGetValue(entry.Name, out Object cached))
                return cached as T;
            var serializer = new JsonSerializer { ContractResolver = UnityFieldsResolver.Instance };
            serializer.Converters.Add(new AssetConverter(_made));
            T asset = (T)AssetConverter.Make(typeof(T), Path.GetFileNameWithoutExtension(entry.Name), _made);
            serializer.Populate(entry.Value.CreateReader(), asset);
            _cache[entry.Name] = asset;
            return asset;
        }

        /// <summary>
        /// Closes the bundle; with true every asset made from it is destroyed (== null).
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
                _made.ForEach(o => o._destroyed = true);
            _made.Clear();
            _cache.Clear();
            _assets = new JObject();
            _loaded.Remove(this);
            _destroyed = true;
        }

        /// <summary>
        /// Reads asset-type fields: a string names a placeholder, an object fills a new one.
        /// </summary>
        private sealed class AssetConverter : JsonConverter
        {
            private readonly List<Object> _made;

            public AssetConverter(List<Object> made) => _made = made;

            public override bool CanWrite => false;

            public override bool CanConvert(Type objectType)
            {
                return typeof(Object).IsAssignableFrom(objectType) && !typeof(Component).IsAssignableFrom(objectType) && objectType != typeof(GameObject);
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                if (reader.TokenType == JsonToken.Null)
                    return null;
                if (reader.TokenType == JsonToken.String)
                    return Make(objectType, (string)reader.Value, _made);
                JObject data = JObject.Load(reader);
                Object asset = Make(objectType, (string)data["name"] ?? "", _made);
                serializer.Populate(data.CreateReader(), asset);
                return asset;
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                throw new NotSupportedException();
            }

            internal static Object Make(Type type, string name, List<Object> made)
            {
                var asset = (Object)Activator.CreateInstance(type, true);
                asset.name = name;
                made.Add(asset);
                return asset;
            }
        }
    }
}

/*
 * Loads asset bundles from StreamingAssets on demand and keeps them in static dictionaries, so
 * repeated requests reuse one loaded bundle. Equipment, voice and named bundles are reference
 * counted through BundleInfo. Each load increments Count, and the bundle is unloaded together with
 * its loaded assets only when matching unload calls bring the count to zero. Equipment icons and
 * sound effects are cached without counts and released by a single unload call. Only one scene
 * background bundle is kept at a time.
 */
using EvneTec.ForgingFighters.Audio;
using EvneTec.ForgingFighters.Character.Equipment;
using EvneTec.ForgingFighters.Data;
using EvneTec.ForgingFighters.Model;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;

namespace EvneTec.ForgingFighters.AssetLoading
{
    public static class AssetLoader
    {
        private const string EquipmentBundlePath = "{0}/equipment/level_{1}";
        private const string EquipmentPath = "Assets/[Game]/Data/Equipment/{0}/Level {1}/Variation {2}/{3}.asset";
        /// <summary>
        /// Keyed by level alone, so every gender and variation at a level shares one counted
        /// bundle.
        /// </summary>
        private static Dictionary<int, BundleInfo> _equipment = new Dictionary<int, BundleInfo>();

        public static EquipmentData LoadEquipment(Gender gender, EquipmentType type, int level, int variation)
        {
            // Each call adds a reference, so every LoadEquipment needs a matching UnloadEquipment
            // before the level bundle is released.
            var info = Load(_equipment, level, string.Format(EquipmentBundlePath, Application.streamingAssetsPath, level));

            return info.Bundle.LoadAsset<EquipmentData>(string.Format(EquipmentPath, gender, level, variation, type));
        }

        public static void UnloadEquipment(Gender gender, int level)
        {
            Unload(_equipment, level);
        }

        private const string EquipmentIconBundlePath = "{0}/icons/equipment/{1}";
        private const string EquipmentPackPath = "Assets/[Game]/Sprite Atlases/Icons/Equipment/{0}/Level {1}/Variation {2}.spriteatlas";
        private static Dictionary<int, SpriteAtlas> _equipmentIconsAtlases = new Dictionary<int, SpriteAtlas>();
        /// <summary>
        /// Opened on the first icon request from the folder named after that request's lowercased
        /// gender, and kept until UnloadEquipmentIcons.
        /// </summary>
        private static AssetBundle _equipmentIconsBundle;

        public static Sprite LoadEquipmentIcon(Gender gender, EquipmentType type, int level, int variation)
        {
            if (_equipmentIconsBundle == null)
            {
                _equipmentIconsBundle = AssetBundle.LoadFromFile(string.Format(EquipmentIconBundlePath, Application.streamingAssetsPath, gender.ToString().ToLower()));
            }

            SpriteAtlas atlas;
            // Packs level and variation into one key, e.g. level 3 and variation 7 give 3007; keys
            // stay distinct while variation is below 1000.
            int key = level * 1000 + variation;
            if (!_equipmentIconsAtlases.TryGetValue(key, out atlas))
            {
                atlas = _equipmentIconsBundle.LoadAsset<SpriteAtlas>(string.Format(EquipmentPackPath, gender, level, variation));
                _equipmentIconsAtlases.Add(key, atlas);
            }

            // The sprite is looked up in the atlas by the lowercased equipment type name.
            return atlas.GetSprite(type.ToString().ToLower());
        }

        public static void UnloadEquipmentIcons()
        {
            if (_equipmentIconsBundle == null) return;

            _equipmentIconsBundle.Unload(true);
            // The cached atlases came from the unloaded bundle, so the cache must be emptied with
            // it.
            _equipmentIconsAtlases.Clear();
        }

        private const string VoiceBundlePath = "{0}/audio/voices/{1}_{2}";
        private const string VoicePath = "{0} {1}.asset";
        private static Dictionary<int, BundleInfo> _voices = new Dictionary<int, BundleInfo>();

        public static CharacterVoiceGroup LoadVoices(Gender gender, int voiceId)
        {
            // Packs gender and voice id into one key, e.g. gender value 1 with voice 5 gives 105;
            // keys stay unique while voiceId is 0 to 99.
            var info = Load(_voices, (int)gender * 100 + voiceId, string.Format(VoiceBundlePath, Application.streamingAssetsPath, gender.ToString().ToLower(), voiceId));
            var voices = info.Bundle.LoadAsset<CharacterVoiceGroup>(string.Format(VoicePath, gender, voiceId));
            // A missing asset is logged with both the bundle path and the asset name, and null is
            // still returned to the caller.
            if (voices == null)
            {
                Debug.LogError("No voices for: " + string.Format(VoiceBundlePath, Application.streamingAssetsPath, gender.ToString().ToLower(), voiceId) + " :: " + string.Format(VoicePath, gender, voiceId));
            }
            return voices;
        }

        public static void UnloadVoices(Gender gender, int voiceId)
        {
            Unload(_voices, (int)gender * 100 + voiceId);
        }
        
        private static string SoundEffectsPath = "{0}/audio/sfx/{1}";
        private static Dictionary<string, AssetBundle> _soundEffects = new Dictionary<string, AssetBundle>();

        public static void LoadSoundEffects(string key)
        {
            // Loading a key that is already cached does nothing. There is no count, so one
            // UnloadSoundEffects call releases the bundle for every user.
            if (_soundEffects.ContainsKey(key)) return;

            var bundle = AssetBundle.LoadFromFile(string.Format(SoundEffectsPath, Application.streamingAssetsPath, key));
            _soundEffects.Add(key, bundle);
        }

        public static void UnloadSoundEffects(string key)
        {
            AssetBundle bundle;
            if (!_soundEffects.TryGetValue(key, out bundle)) return;

            bundle.Unload(true);
            _soundEffects.Remove(key);
        }

        private static string SceneBackgroundKey = "background/{0}";
        private static string SceneBackgroundPath = "{0}/{1}";
        private static string SceneBackgroundAsset = "Background {0}";
        private static AssetBundle _sceneBackground;

        public static SceneBackground LoadSceneBackground(string scope, int index)
        {
            // The loaded bundle's name is compared with this key path, e.g. scope "arena" gives
            // "background/arena". A different scope unloads the old bundle first, while the same
            // scope reuses it for any index.
            var path = string.Format(SceneBackgroundKey, scope);

            // different scene, unload previous
            if (_sceneBackground != null && _sceneBackground.name != path)
            {
                UnloadSceneBackground();
            }

            if (_sceneBackground == null)
            {
                _sceneBackground = AssetBundle.LoadFromFile(string.Format(SceneBackgroundPath, Application.streamingAssetsPath, path));
            }

            return _sceneBackground.LoadAsset<SceneBackground>(string.Format(SceneBackgroundAsset, index));
        }

        /// <summary>
        /// Call only while a background bundle is loaded, because _sceneBackground is used without
        /// a null check.
        /// </summary>
        public static void UnloadSceneBackground()
        {
            _sceneBackground.Unload(true);
            _sceneBackground = null;
        }

        private static string BundlePath = "{0}/{1}";
        private static Dictionary<string, BundleInfo> _bundles = new Dictionary<string, BundleInfo>();

        public static void LoadBundle(string path)
        {
            BundleInfo info;
            if (!_bundles.TryGetValue(path, out info))
            {
                info = new BundleInfo() { Bundle = AssetBundle.LoadFromFile(string.Format(BundlePath, Application.streamingAssetsPath, path))};
                _bundles.Add(path, info);
            }
            // The count rises on every call, including the first, so a new bundle starts at 1.
            info.Count++;
        }

        public static void UnloadBundle(string path)
        {
            BundleInfo info;
            if (!_bundles.TryGetValue(path, out info))
            {
                return;
            }

            info.Count--;
            if (info.Count > 0)
            {
                return;
            }

            // Unload(true) also destroys objects loaded from the bundle, so callers must stop
            // using them after the last release.
            info.Bundle.Unload(true);
            _bundles.Remove(path);
        }

        private static BundleInfo Load(Dictionary<int,  BundleInfo> bundles, int key, string path)
        {
            BundleInfo info;
            if (!bundles.TryGetValue(key, out info))
            {
                info = new BundleInfo() { Bundle = AssetBundle.LoadFromFile(path) };
                bundles.Add(key, info);
            }
            info.Count++;

            return info;
        }

        private static void Unload(Dictionary<int, BundleInfo> bundles, int key)
        {
            BundleInfo info;
            if (!bundles.TryGetValue(key, out info))
            {
                return;
            }

            info.Count--;
            if (info.Count > 0)
            {
                return;
            }

            info.Bundle.Unload(true);
            bundles.Remove(key);
        }

        private class BundleInfo
        {
            public AssetBundle Bundle;
            public int Count;
        }
    }
}

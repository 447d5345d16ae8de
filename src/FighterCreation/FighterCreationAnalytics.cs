/*
 * Counts how the player used the fighter creation screen and, on Send, reports those counts, the
 * time spent and the final choices as two custom Unity Analytics events. Other creation components
 * increment the public counters directly; nothing here resets them, so they cover the whole life
 * of this component.
 */
using System.Collections.Generic;
using EvneTec.ForgingFighters.Model;
using UnityEngine;
using UnityEngine.Analytics;

namespace EvneTec.ForgingFighters.FighterCreation {
    public class FighterCreationAnalytics : MonoBehaviour {
        /// <summary>
        /// NonSerialized keeps the counters out of Unity serialization, so each starts at zero.
        /// </summary>
        [System.NonSerialized] public int ChangedOrigin;
        [System.NonSerialized] public int ChangedGender;
        [System.NonSerialized] public int ChangedHairType;
        [System.NonSerialized] public int ChangedEyesType;
        [System.NonSerialized] public int ChangedMouthType;
        [System.NonSerialized] public int ChangedSkinColor;
        [System.NonSerialized] public int RandomizedAppearance;
        [System.NonSerialized] public int InvalidNames;
        
        private float _startTime;

        /// <summary>
        /// Time.unscaledTime ignores Time.timeScale, so duration is real elapsed time since Start.
        /// </summary>
        private void Start() {
            _startTime = Time.unscaledTime;
        }

        public void Send(FighterInfoModel model) {
            AnalyticsEvent.Custom("customization_ux",  new Dictionary<string, object> {
                { "changed_origin", ChangedOrigin },
                { "changed_gender", ChangedGender },
                { "changed_hair_type", ChangedHairType },
                { "changed_eyes_type", ChangedEyesType },
                { "changed_mouth_type", ChangedMouthType },
                { "changed_skin_color", ChangedSkinColor },
                { "randomized_appearance", RandomizedAppearance },
                { "invalid_names", InvalidNames },
                { "duration", Time.unscaledTime - _startTime }
            });
            // The second event records the final selection, with each value sent as lowercased
            // text.
            var appearance = model.Appearance;
            AnalyticsEvent.Custom("customization_appearance", new Dictionary<string, object> {
                { "origin", model.Origin.ToString().ToLower() },
                { "gender", appearance.Gender.ToString().ToLower() },
                { "hair_type", appearance.Hair.ToString().ToLower() },
                { "eyes_type", appearance.Eyes.ToString().ToLower() },
                { "mouth_type", appearance.Mouth.ToString().ToLower() },
                { "skin_color", appearance.SkinColor.ToString().ToLower() }
            });
        }
    }
}

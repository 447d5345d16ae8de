/*
 * Drives the appearance picker: it keeps one index each for hair, eyes, mouth and skin color,
 * turns each index into the matching catalog entry on Appearance, and reports changes through
 * AppearanceChanged. Hair, eyes and mouth come from the current gender's item group, skin colors
 * from the shared list. The public properties and Previous/Next methods count each user change in
 * CreationAnalytics, while the private Set methods used at startup and on gender change do not.
 * Start must run and find a Game instance before other members are used, since it creates
 * Appearance and loads the catalog.
 */
using EvneTec.ForgingFighters.Core;
using EvneTec.ForgingFighters.Data;
using EvneTec.ForgingFighters.Events;
using EvneTec.ForgingFighters.Model;
using EvneTec.Infra.Singleton;
using UnityEngine;
using UnityEngine.Events;

namespace EvneTec.ForgingFighters.FighterCreation {
    public class AppearanceController : MonoBehaviour {
        private CustomizationData _data;
        public FighterCreationAnalytics CreationAnalytics;
        public Appearance Appearance { get; private set; }

        private int _hairIndex;
        private int _eyesIndex;
        private int _mouthIndex;
        private int _skinColorIndex;

        /// <summary>
        /// Current gender's item group; SetGender replaces it.
        /// </summary>
        private AppearanceItemGroup _items;

        private void Start() {
            if (!SimpleSingleton<Game>.Instance) {
                return;
            }

            _data = SimpleSingleton<Game>.Instance.CharacterManager.CustomizationData;
            Appearance = new Appearance();
            // Random.value lies in [0, 1], so rounding picks gender 0 or 1.
            SetGender(Mathf.RoundToInt(Random.value));
            DoRandomize();
        }

        public int HairIndex {
            get => _hairIndex;
            set {
                SetHairIndex(value);
                CreationAnalytics.ChangedHairType++;
                AppearanceChanged.Invoke(Appearance);
            }
        }

        private void SetHairIndex(int value) {
            _hairIndex = value;
            Appearance.Hair = _items.Hairs[value];
        }

        public int EyesIndex {
            get => _eyesIndex;
            set {
                SetEyesIndex(value);
                CreationAnalytics.ChangedEyesType++;
                AppearanceChanged.Invoke(Appearance);
            }
        }

        private void SetEyesIndex(int index) {
            _eyesIndex = index;
            Appearance.Eyes = _items.Eyes[index];
        }

        public int MouthIndex {
            get => _mouthIndex;
            set {
                SetMouthIndex(value);
                CreationAnalytics.ChangedMouthType++;
                AppearanceChanged.Invoke(Appearance);
            }
        }

        private void SetMouthIndex(int index) {
            _mouthIndex = index;
            Appearance.Mouth = _items.Mouths[index];
        }

        public int SkinColorIndex {
            get => _skinColorIndex;
            set {
                SetSkinColorIndex(value);
                CreationAnalytics.ChangedSkinColor++;
                AppearanceChanged.Invoke(Appearance);
            }
        }

        private void SetSkinColorIndex(int index) {
            _skinColorIndex = index;
            Appearance.SkinColor = _data.SkinColors[index];
        }

        /// <summary>
        /// Keeps the current indices and looks them up again in the new gender's item group, so
        /// those arrays need an entry at each kept index. GenderChanged, raised inside SetGender,
        /// fires before AppearanceChanged, so gender listeners see the switch before the new items.
        /// </summary>
        public int Gender {
            set {
                SetGender(value);
                SetHairIndex(_hairIndex);
                SetEyesIndex(_eyesIndex);
                SetMouthIndex(_mouthIndex);
                SetSkinColorIndex(_skinColorIndex);
                AppearanceChanged.Invoke(Appearance);
                CreationAnalytics.ChangedGender++;
            }
        }

        private void SetGender(int gender) {
            Appearance.Gender = gender;
            _items = _data.AppearanceItems[Appearance.Gender];
            GenderChanged.Invoke(gender);
        }

        public void PreviousHair() {
            // Adding Length before the modulo keeps the result non-negative, since C# % takes the
            // sign of the dividend: with 5 hairs and index 0, (5 + 0 - 1) % 5 = 4 wraps to the
            // last item.
            HairIndex = (_items.Hairs.Length + _hairIndex - 1) % _items.Hairs.Length;
        }

        public void PreviousEyes() {
            EyesIndex = (_items.Eyes.Length + _eyesIndex - 1) % _items.Eyes.Length;
        }

        public void PreviousMouth() {
            MouthIndex = (_items.Mouths.Length + _mouthIndex - 1) % _items.Mouths.Length;
        }

        public void PreviousSkinColor() {
            SkinColorIndex = (_data.SkinColors.Length + _skinColorIndex - 1) % _data.SkinColors.Length;
        }

        public void NextHair() {
            // Wraps past the end: with 5 hairs, index 4 becomes (4 + 1) % 5 = 0.
            HairIndex = (_hairIndex + 1) % _items.Hairs.Length;
        }

        public void NextEyes() {
            EyesIndex = (_eyesIndex + 1) % _items.Eyes.Length;
        }

        public void NextMouth() {
            MouthIndex = (_mouthIndex + 1) % _items.Mouths.Length;
        }

        public void NextSkinColor() {
            SkinColorIndex = (_skinColorIndex + 1) % _data.SkinColors.Length;
        }

        /// <summary>
        /// Integer Random.Range excludes its upper bound, so each pick is a valid index; no
        /// analytics counter is touched here.
        /// </summary>
        private void DoRandomize() {
            SetHairIndex(Random.Range(0, _items.Hairs.Length));
            SetEyesIndex(Random.Range(0, _items.Eyes.Length));
            SetMouthIndex(Random.Range(0, _items.Mouths.Length));
            SetSkinColorIndex(Random.Range(0, _data.SkinColors.Length));
            AppearanceChanged.Invoke(Appearance);
        }

        public void Randomize() {
            DoRandomize();
            CreationAnalytics.RandomizedAppearance++;
        }

        [System.Serializable]
        public class AppearanceChangeEvent : UnityEvent<Appearance> { }

        [System.Serializable]
        public class GenderChangeEvent : UnityEvent<int> { }

        /// <summary>
        /// Raised after every change, always with the same Appearance instance created in Start.
        /// </summary>
        [Space]
        public AppearanceChangeEvent AppearanceChanged = new AppearanceChangeEvent();

        [Space]
        public GenderChangeEvent GenderChanged = new GenderChangeEvent();
    }
}

/*
 * Builds the fighter-creation controllers on one GameObject from hand-made data, with a single
 * FighterCreationAnalytics shared between them. Reflection reaches the part named by each theory
 * case: its index property, the Appearance field that is shown, and its Previous and Next methods.
 * One test body thus covers hair, eyes, mouth and skin colour. Each case steps back from index 0
 * to the last item and forward to 0 again, then checks the index, the shown ID, the analytics
 * counter and the change events.
 */
using System.Collections.Generic;
using System.Linq;
using EvneTec.ForgingFighters.Data;
using EvneTec.ForgingFighters.FighterCreation;
using EvneTec.ForgingFighters.Model;
using UnityEngine;
using Xunit;

namespace EvneTec.ForgingFighters.Tests
{
    /// <summary>
    /// Fighter creation's previous/next choices wrap around at both ends and are counted for analytics.
    /// </summary>
    public class CreationRuleTests : World
    {
        private readonly GameObject _go = new GameObject("Creation");
        private readonly FighterCreationAnalytics _analytics;

        public CreationRuleTests()
        {
            _analytics = _go.AddComponent<FighterCreationAnalytics>();
        }

        /// <summary>
        /// Makes count items with IDs prefix_0 to prefix_(count-1). For example, ("Eyes", 3) gives
        /// Eyes_0, Eyes_1 and Eyes_2.
        /// </summary>
        private static T[] Items<T>(string prefix, int count) where T : CustomizationItemData, new()
        {
            return Enumerable.Range(0, count).Select(i => new T { ID = prefix + "_" + i }).ToArray();
        }

        [Theory]
        [InlineData("Hair", 2, "ChangedHairType")]
        [InlineData("Eyes", 3, "ChangedEyesType")]
        [InlineData("Mouth", 4, "ChangedMouthType")]
        [InlineData("SkinColor", 5, "ChangedSkinColor")]
        public void AppearancePartWrapsAround(string part, int count, string counter)
        {
            // The item counts here equal the InlineData counts, so count - 1 is each part's last
            // index. Skin colours come from data.SkinColors instead.
            var group = new AppearanceItemGroup
            {
                Hairs = Items<HairItemData>("Hair", 2), Eyes = Items<EyesItemData>("Eyes", 3),
                Mouths = Items<MouthItemData>("Mouth", 4),
            };
            var data = ScriptableObject.CreateInstance<CustomizationData>();
            data.AppearanceItems = new[] { group, group };
            data.SkinColors = Items<SkinColorData>("SkinColor", 5);
            // _items is the same group built above, so the controller steps through those lists.
            var controller = _go.AddComponent<AppearanceController>().Set("_data", data).Set("_items", group);
            controller.CreationAnalytics = _analytics;
            // Appearance is set before any Previous or Next call writes a part into it.
            typeof(AppearanceController).GetProperty("Appearance").SetValue(controller, new Appearance());
            var changes = 0;
            controller.AppearanceChanged.AddListener(appearance => changes++);

            int Index() => (int)typeof(AppearanceController).GetProperty(part + "Index").GetValue(controller);
            string Shown() => ((CustomizationItemData)typeof(Appearance).GetField(part).GetValue(controller.Appearance)).ID;
            void Call(string method) => typeof(AppearanceController).GetMethod(method + part).Invoke(controller, null);

            // Previous from 0 wraps to count - 1. For example, Mouth with 4 items goes to index 3
            // and shows Mouth_3, and Next then wraps back to 0 and Mouth_0.
            Call("Previous");
            Assert.Equal(count - 1, Index());
            Assert.Equal(part + "_" + (count - 1), Shown());
            Call("Next");
            Assert.Equal(0, Index());
            Assert.Equal(part + "_0", Shown());
            // Both moves count, so the analytics counter and the number of change events are each
            // 2.
            Assert.Equal(2, (int)typeof(FighterCreationAnalytics).GetField(counter).GetValue(_analytics));
            Assert.Equal(2, changes);
        }

        [Fact]
        public void OriginWrapsAround()
        {
            var origins = _go.AddComponent<OriginController>();
            origins.CreationAnalytics = _analytics;
            origins.SelectedOriginChanged = new OriginController.SelectedOriginChangeEvent();
            var shown = new List<string>();
            origins.SelectedOriginChanged.AddListener(origin => shown.Add(origin.Name));
            origins.Model = new FighterCreationModel
            {
                Origins = new[] { "Street Brawler", "Mountain Monk", "Desert Nomad" }.Select(name => new OriginModel { Name = name }).ToArray()
            };
            // Setting Model already reports the first selected origin, which is why there is one
            // entry before any move.
            Assert.Single(shown);
            // Steps forward to index 0 so the wrap starts from the first origin, whatever index
            // the model selected.
            while (origins.SelectedOriginIndex != 0)
            {
                origins.NextOrigin();
            }
            // The counter is read here because the loop above may already have counted moves.
            var moves = _analytics.ChangedOrigin;

            origins.PreviousOrigin();
            Assert.Equal(2, origins.SelectedOriginIndex);
            origins.NextOrigin();
            Assert.Equal(0, origins.SelectedOriginIndex);
            // Previous from 0 wraps to the third origin, Desert Nomad, and Next returns to Street
            // Brawler. The last two reported names show both moves.
            Assert.Equal(new[] { "Desert Nomad", "Street Brawler" }, shown.Skip(shown.Count - 2));
            Assert.Equal(moves + 2, _analytics.ChangedOrigin);
        }
    }
}

using EvneTec.ForgingFighters.AssetLoading;
using EvneTec.ForgingFighters.Model;
using Xunit;

namespace EvneTec.ForgingFighters.Tests
{
    /// <summary>
    /// AssetLoader's counted caches: the bundle opens on the first load and closes, destroying its
    /// assets, on the unload that matches the last load.
    /// </summary>
    public class AssetRuleTests : World
    {
        [Fact]
        public void CountedBundleClosesOnLastUnload()
        {
            // Voice 2 is not used by the game's data, so nothing else holds this bundle.
            AssetLoader.UnloadVoices(Gender.Female, 2);
            var voices = AssetLoader.LoadVoices(Gender.Female, 2);
            Assert.Same(voices, AssetLoader.LoadVoices(Gender.Female, 2));
            Assert.Equal("Female 2", voices.name);

            AssetLoader.UnloadVoices(Gender.Female, 2);
            Assert.False(voices == null);
            AssetLoader.UnloadVoices(Gender.Female, 2);
            Assert.True(voices == null);

            var reopened = AssetLoader.LoadVoices(Gender.Female, 2);
            Assert.False(reopened == null);
            Assert.NotSame(voices, reopened);
            AssetLoader.UnloadVoices(Gender.Female, 2);
        }
    }
}

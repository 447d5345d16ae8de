/*
 * Drives the Spark request wrappers, the asset loader and the console helpers directly, with no
 * screen involved. All Spark calls are queued first, then one tick delivers every answer. Keys and
 * Sent then show what went out and in which order. The asset test reads the list of loaded bundles
 * after each load and unload.
 */
using System;
using System.IO;
using System.Linq;
using EvneTec.ForgingFighters.AssetLoading;
using EvneTec.ForgingFighters.Core;
using EvneTec.ForgingFighters.Model;
using UnityEngine;
using Xunit;

namespace EvneTec.ForgingFighters.Tests
{
    public class NoScreenTests : JobTests
    {
        [Fact]
        public void SparkCallsNoScreenMakesSendTheirRequestsAndParseTheAnswers()
        {
            ItemListModel inventory = null, market = null;
            TrainingCenterModel training = null;
            AttributePurchasingModel attribute = null;
            HideHeadgearModel headgear = null;
            ConsumeVirtualGoodModel consumed = null;
            ReplayModel replay = null;
            Spark.InventoryItemList(m => inventory = m);
            Spark.MarketItemList(true, false, m => market = m);
            Spark.GetTrainingData(m => training = m);
            Spark.PurchaseAttribute(FighterAttribute.Dexterity, m => attribute = m);
            Spark.HideHeadgear(true, m => headgear = m);
            Spark.ConsumeVirtualGood("ENERGY_DRINK", 0, m => consumed = m);
            Spark.Replay("5c0f0000000000000000e001", m => replay = m);
            Spark.SendTestEvent("ping");
            EngineHost.Tick(0.1f);

            // Keys lists requests in send order, which matches the order of the Spark calls above.
            Assert.Equal(new[] { "INVENTORY_ITEM_LIST", "MARKET_ITEM_LIST", "TRAINING_DATA", "ATTRIBUTE_PURCHASE", "HIDE_HEADGEAR", ".ConsumeVirtualGoodRequest", "BATTLE_REPLAY", "__TEST" }, Keys);
            Assert.Equal("Iron helmet", inventory.Items[0].Name);
            Assert.Equal("Leather cap", inventory.Equipment.Headgear.Name);
            // The market call's two bools are sent as 1 and 0. The Dexterity attribute below is
            // sent as 2.
            Assert.Equal(1, (int)Sent("MARKET_ITEM_LIST")["REFRESH"]);
            Assert.Equal(0, (int)Sent("MARKET_ITEM_LIST")["PAID"]);
            Assert.Equal("Steel boots", market.Items[0].Name);
            Assert.Equal((100, 10, 60), (training.CoinCost, training.EnergyCost, training.Delay));
            Assert.Equal(2, (int)Sent("ATTRIBUTE_PURCHASE")["ATTRIBUTE"]);
            Assert.Equal(13, attribute.Attributes.Strength);
            Assert.Equal(2, attribute.FreeAttributePoints);
            Assert.Equal(1, (int)Sent("HIDE_HEADGEAR")["HIDE"]);
            Assert.True(headgear.Hide);
            Assert.Equal("ENERGY_DRINK", (string)Sent(".ConsumeVirtualGoodRequest")["shortCode"]);
            Assert.Equal(1, (int)Sent(".ConsumeVirtualGoodRequest")["quantity"]);
            Assert.Equal(1, consumed.AmountLeft);
            Assert.Equal(100, consumed.Energy.Count);
            Assert.Equal("5c0f0000000000000000e001", (string)Sent("BATTLE_REPLAY")["ID"]);
            Assert.Equal("vera", replay.Battle.InitialState.Fighters[1].Name);
            Assert.Equal("ping", (string)Sent("__TEST")["VAR"]);
        }

        [Fact]
        public void AssetLoaderOpensBundlesByItsPathsAndUnloadsThem()
        {
            Assert.NotNull(AssetLoader.LoadEquipment(Gender.Female, EquipmentType.Gloves, 1, 2));
            Assert.Contains("equipment/level_1", Bundles());
            Assert.Equal("boots", AssetLoader.LoadEquipmentIcon(Gender.Male, EquipmentType.Boots, 1, 2).name);

            var battle = AssetLoader.LoadSceneBackground("battle", 1);
            Assert.NotNull(battle);
            Assert.NotNull(AssetLoader.LoadSceneBackground("lounge", 0));
            // Loading the lounge background destroys the battle background, so Unity's overloaded
            // == compares it to null and its bundle is unloaded.
            Assert.True(battle == null);
            Assert.DoesNotContain("background/battle", Bundles());

            // Loading the same sound effects twice and unloading once removes the bundle, unlike
            // LoadBundle below.
            AssetLoader.LoadSoundEffects("battle");
            AssetLoader.LoadSoundEffects("battle");
            Assert.Contains("audio/sfx/battle", Bundles());
            AssetLoader.UnloadSoundEffects("battle");
            Assert.DoesNotContain("audio/sfx/battle", Bundles());

            // LoadBundle counts its loads: after two loads, one unload keeps the bundle and the
            // second unload removes it.
            AssetLoader.LoadBundle("audio/voices/male_2");
            AssetLoader.LoadBundle("audio/voices/male_2");
            AssetLoader.UnloadBundle("audio/voices/male_2");
            Assert.Contains("audio/voices/male_2", Bundles());
            AssetLoader.UnloadBundle("audio/voices/male_2");
            Assert.DoesNotContain("audio/voices/male_2", Bundles());
        }

        [Fact]
        public void ConsoleProHelpersWriteTheirTaggedLines()
        {
            TextWriter console = Console.Out;
            var output = new StringWriter();
            // Console output is captured and restored in finally, so a failing call cannot leave
            // later tests writing into this buffer.
            Console.SetOut(output);
            try
            {
                ConsoleProDebug.LogToFilter("hello", "net");
                ConsoleProDebug.Watch("hp", "42");
            }
            finally
            {
                Console.SetOut(console);
            }

            Assert.Contains("hello\nCPAPI:{\"cmd\":\"Filter\" \"name\":\"net\"}", output.ToString());
            Assert.Contains("hp : 42\nCPAPI:{\"cmd\":\"Watch\" \"name\":\"hp\"}", output.ToString());
            // Start returns what the game printed while starting, including the notice that the
            // remote console server is off in release mode.
            Assert.Contains("Console Pro Remote Server is disabled in release mode", Start(false));
        }

        private static string[] Bundles()
        {
            // Names of every asset bundle currently loaded, read fresh on each call.
            return AssetBundle.GetAllLoadedAssetBundles().Select(b => b.name).ToArray();
        }
    }
}

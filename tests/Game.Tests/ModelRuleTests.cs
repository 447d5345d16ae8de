/*
 * Checks the model parsers directly on server-shaped data, with no game running. It covers what
 * fields read as when keys are missing, which item types are rejected with which message, and how
 * two Spark calls convert numbers. Expected results are written as partial JSON and compared
 * against the parsed object serialized back to JSON. Only the properties named in the expected
 * JSON are checked.
 */
using System;
using System.Collections.Generic;
using EvneTec.ForgingFighters.Core;
using EvneTec.ForgingFighters.Model;
using GameSparks;
using GameSparks.Core;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace EvneTec.ForgingFighters.Tests
{
    /// <summary>
    /// The models' parsers: which keys must be there, what an absent one reads as, and the item-type checks.
    /// </summary>
    public class ModelRuleTests : World
    {
        /// <summary>
        /// Maps a short name used in the test data to that model's FromData parser, boxing each
        /// result as object so one Theory can cover every model.
        /// </summary>
        private static readonly Dictionary<string, Func<GSData, object>> Parsers = new Dictionary<string, Func<GSData, object>>
        {
            { "Appearance", AppearanceModel.FromData },
            { "AttributeGroup", AttributeGroupModel.FromData },
            { "BattleResult", BattleResultModel.FromData },
            { "BattleStep", BattleStep.FromData },
            { "BetaReward", BetaRewardModel.FromData },
            { "Energy", EnergyModel.FromData },
            { "Equipment", EquipmentModel.FromData },
            { "EquipmentGroup", EquipmentGroupModel.FromData },
            { "Fighter", FighterModel.FromData },
            { "FighterInfo", FighterInfoModel.FromData },
            { "GameProperties", GamePropertiesModel.FromData },
            { "Item", ItemModel.FromData },
            { "ItemList", ItemListModel.FromData },
            { "OfflineBattleList", OfflineBattleListModel.FromData },
            { "OpponentFighter", OpponentFighterModel.FromData },
            { "OpponentList", OpponentListModel.FromData },
            { "OpponentResult", OpponentListResultModel.FromData },
            { "PurchaseItemResult", PurchaseItemResultModel.FromData },
            { "Replay", ReplayModel.FromData },
            { "SellItemResult", SellItemResultModel.FromData },
            { "TrainingCenter", TrainingCenterModel.FromData },
            { "TrainState", TrainStateModel.FromData },
            { "UseItemResult", UseItemResultModel.FromData },
            { "Wallet", WalletModel.FromData },
        };

        private static object Parse(string model, string json)
        {
            // A null json passes a null GSData to the parser rather than parsing an empty object.
            // Otherwise the JSON is parsed with doubles as numbers, as the SDK does.
            return Parsers[model](json == null ? null : RuleTests.Data(json));
        }

        /// <summary>
        /// Every property of expected is in actual with the same value (arrays element by element).
        /// </summary>
        private static void AssertHas(JToken expected, JToken actual, string path)
        {
            // Any property of actual that expected does not name is ignored, so expected can list
            // only the defaults under test.
            if (expected is JObject obj)
            {
                Assert.True(actual is JObject, path + " is not an object: " + actual);
                foreach (var property in obj)
                {
                    AssertHas(property.Value, actual[property.Key], path + "." + property.Key);
                }
            }
            else if (expected is JArray array)
            {
                // Arrays must match in length and are then compared position by position, so [1,2]
                // never matches [1,2,3].
                Assert.True(actual is JArray a && a.Count == array.Count, path + " differs: " + actual);
                for (int i = 0; i < array.Count; i++)
                {
                    AssertHas(array[i], actual[i], path + "[" + i + "]");
                }
            }
            else
            {
                // Leaf values must be exactly equal as JSON tokens, so a null expected value only
                // matches an actual null.
                Assert.True(JToken.DeepEquals(expected, actual), path + ": expected " + expected + ", got " + actual);
            }
        }

        /// <summary>
        /// Each case gives sparse input and the values the absent keys must take. For example,
        /// Energy from {} gets Max 100 while the count and remaining time are 0. A null element in
        /// BetaReward's goods list stays null. In GameProperties the good tagged noiap is listed
        /// under IAPs, and the other good is listed under Items with its currency1Cost as
        /// SilverPrice 200.
        /// </summary>
        [Theory]
        [InlineData("Energy", "{}", "{RemainingTime:0,Count:0,Max:100}")]
        [InlineData("FighterInfo", "{\"origin\":2}",
            "{Origin:2,Appearance:null,Voice:0,OfflineCoins:0,TutorialState:0,HasUnfinishedBattle:false,AgreedWithBeta:false,BetaReward:null}")]
        [InlineData("Fighter", "{\"reputation\":7,\"rank\":3,\"level\":2,\"lastLevelXP\":0,\"nextLevelXP\":10,\"xp\":4,\"trainingState\":{\"attribute\":1},\"wallet\":{\"coins\":1,\"xCoins\":2}}",
            "{TotalXP:4,FreeAttributePoints:0,HideHeadgear:false,Attributes:null,Equipment:null,Energy:null,TrainingState:{State:0,RemainingTime:0,Attribute:1}}")]
        [InlineData("BattleResult", "{\"win\":false,\"earnedReputation\":-5,\"totalReputation\":90}",
            "{Win:false,EarnedXP:0,TotalXP:0,EarnedLevels:0,EarnedCoins:0,EarnedGoldenCoins:0,Level:0,AttributePoints:0,EarnedReputation:-5,TotalReputation:90}")]
        [InlineData("BattleStep", "{\"action\":5,\"owner\":1}", "{Properties:null,Fighters:null}")]
        [InlineData("BattleStep", "{\"action\":9,\"owner\":1,\"properties\":{}}", "{Properties:{IsCritical:false,Damage:0}}")]
        [InlineData("BetaReward", "{\"coins\":5,\"xcoins\":2,\"virtualGoods\":[{\"shortcode\":\"ENERGY_DRINK\"},null]}",
            "{SilverCoins:5,GoldenCoins:2,VirtualGoods:[{ShortCode:'ENERGY_DRINK',Amount:0},null]}")]
        [InlineData("ItemList", "{}", "{Items:[],Equipment:null,NextIsFree:false}")]
        [InlineData("OfflineBattleList", "{\"battles\":[]}", null)]
        [InlineData("OpponentList", "{}", "{Items:null,EnergyCost:0,NextIsFree:false}")]
        [InlineData("SellItemResult", "{\"inventory\":{},\"wallet\":{\"coins\":1,\"xCoins\":2},\"wasEquipped\":true}", "{WasEquipped:true,Data:null}")]
        [InlineData("SellItemResult", "{\"inventory\":{},\"wallet\":{\"coins\":1,\"xCoins\":2},\"data\":{}}", "{WasEquipped:false,Data:null}")]
        [InlineData("Replay", "{\"time\":621355968000000000,\"battle\":{\"initialState\":{},\"finalState\":{\"winner\":0,\"loser\":1}}}",
            "{Time:'1970-01-01T00:00:00',Battle:{InitialState:{Fighters:null},Steps:null,FinalState:{Winner:0,Loser:1}}}")]
        [InlineData("GameProperties", "{\"inventoryMaxItems\":10,\"marketMaxItems\":5,\"trainingCenter\":{\"coinCost\":1,\"energyCost\":2,\"delay\":60},\"ads\":{\"energyDrink\":{}},\"virtualGoods\":[{\"shortCode\":\"COINS\",\"tags\":\"noiap\"},{\"shortCode\":\"ENERGY_DRINK\",\"currency1Cost\":200}]}",
            "{Version:0,Ads:{Energy:{Amount:0,Limit:0}},VirtualGoods:{IAPs:[{Shortcode:'COINS',SilverPrice:0,GoldPrice:0}],Items:[{Shortcode:'ENERGY_DRINK',SilverPrice:200,GoldPrice:0}]}}")]
        public void AbsentKeysReadAsDefaults(string model, string json, string expected)
        {
            var result = Parse(model, json);

            // A null expectation means the parser itself returns null, as an OfflineBattleList
            // with an empty battle list does.
            if (expected == null)
            {
                Assert.Null(result);
                return;
            }
            // JObject.FromObject serializes the model's public members, which gives the property
            // names used in the expected JSON.
            AssertHas(JToken.Parse(expected), JObject.FromObject(result), model);
        }

        /// <summary>
        /// Shared market, inventory and wallet keys that the purchase result needs before it
        /// reaches its item-type check.
        /// </summary>
        private const string Market = "\"market\":{},\"inventory\":{},\"wallet\":{\"coins\":1,\"xCoins\":2}";

        [Theory]
        [InlineData("Item", "{\"_id\":{\"$oid\":\"i1\"},\"type\":2,\"price\":{\"currency\":1,\"value\":5}}", "Unindentified item type: 2")]
        [InlineData("PurchaseItemResult", "{" + Market + ",\"purchasedItemType\":2}", "Invalid item type: 2")]
        [InlineData("UseItemResult", "{\"inventory\":{},\"usedItemType\":0}", "Invalid item type: 0")]
        public void OnlyEquipmentItemsAreUnderstood(string model, string json, string message)
        {
            // Assert.Throws matches the exact Exception type, not a subclass. The message text
            // must match word for word.
            Assert.Equal(message, Assert.Throws<Exception>(() => Parse(model, json)).Message);
        }

        [Fact]
        public void AccountGoodCountsAreTruncated()
        {
            GameSparksServer.Respond(".AccountDetailsRequest", "{\"virtualGoods\":{\"ENERGY_DRINK\":2.9},\"scriptData\":{\"versions\":{}}}");
            PlayerAccountModel account = null;
            Spark.GetAccountDetails(model => account = model);
            EngineHost.Tick(0.1f);

            // A good count of 2.9 reads as 2. The missing fighterInfo reads as null, and an empty
            // versions object gives Version 0.
            Assert.Equal(2, account.VirtualGoods["ENERGY_DRINK"]);
            Assert.Null(account.FighterInfo);
            Assert.Equal(0, account.Versions.Version);
        }

        [Fact]
        public void BoughtItemWithoutQuantityCountsZero()
        {
            GameSparksServer.Respond(".BuyVirtualGoodsRequest",
                "{\"boughtItems\":[{\"shortCode\":\"ENERGY_DRINK\"}],\"scriptData\":{\"result\":{\"wallet\":{\"coins\":1,\"xCoins\":2}}}}");
            PurchaseVirtualGoodModel bought = null;
            Spark.PurchaseVirtualGood("ENERGY_DRINK", CurrencyType.COINS, 1, model => bought = model);
            EngineHost.Tick(0.1f);

            Assert.Equal("ENERGY_DRINK", bought.BoughtItems[0].Shortcode);
            // A bought item with no quantity key reads as quantity 0. The wallet is still taken
            // from scriptData.result.
            Assert.Equal(0, bought.BoughtItems[0].Quantity);
            Assert.Equal(1, bought.Wallet.Coins);
        }
    }
}

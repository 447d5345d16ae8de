using EvneTec.ForgingFighters.Core;
using Newtonsoft.Json.Linq;
using UnityEngine.Purchasing;
using Xunit;

namespace EvneTec.ForgingFighters.Tests
{
    public class ShopTests : JobTests
    {
        [Fact]
        public void ShopEquipsRemovesSellsAndBuys()
        {
            Start(false);
            string screen = Run("click Shop", "show");

            Assert.Equal("SHOP_ITEM_LIST", Keys[^1]);
            // Nine item slots: 2 in the inventory, 4 equipped (one per icon below) and 3 in the
            // market. The later counts follow from these, with equip taking the inventory to 1 and
            // removing bringing it back to 2.
            Assert.Equal(2 + 4 + 3, screen.Split("Item(Clone)").Length - 1);
            foreach (string icon in new[] { "headgear", "gloves", "boots", "uniform" })
                Assert.Contains("Icon <" + icon + ">", screen);
            Assert.Contains("Gold <icons/gold>", screen);

            screen = Run("click Inventory/Item(Clone)[1]", "show");

            // The tooltip shows each attribute's value followed by this item's bonus in brackets,
            // in one color for a gain and another for zero.
            Assert.Contains("Content \"Strength: 4 <color=#31C6EF>(+2)</color>\\nResistance: 0 <color=#808080>(0)</color>", screen);
            Assert.Contains("SellButton(Clone) [button] \"Sell\"", screen);

            screen = Run("click EquipButton(Clone)", "show");

            Assert.Equal("5c0f00000000000000000b02", (string)Sent("INVENTORY_ITEM_USE")["ITEM_ID"]);
            Assert.Contains("equipment_1_2/glove_right", screen);
            Assert.Single(Game.Instance.Fighter.Inventory.Items);

            screen = Run("click Equipment/Item(Clone)[1]", "click RemoveButton(Clone)", "show");

            Assert.Equal(1, (int)Sent("INVENTORY_EQUIPMENT_REMOVE")["TYPE"]);
            Assert.Contains("equipment_1_1/glove_right", screen);
            Assert.Equal(2, Game.Instance.Fighter.Inventory.Items.Length);

            screen = Run("click Inventory/Item(Clone)[0]", "click SellButton(Clone)", "show");

            Assert.Equal("5c0f00000000000000000b01", (string)Sent("INVENTORY_ITEM_SELL")["ITEM_ID"]);
            Assert.Contains("Amount \"1,575\"", screen);

            screen = Run("click Market/Item(Clone)[0]", "click BuyButton(Clone)", "show");

            Assert.Equal("5c0f00000000000000000c01", (string)Sent("MARKET_ITEM_PURCHASE")["ITEM_ID"]);
            Assert.Equal(1200, Game.Instance.Fighter.Model.Wallet.Coins);
            Assert.Equal(2, Game.Instance.Fighter.Market.Items.Length);
        }

        [Fact]
        public void CoinShopListsProductsAndFailsUnlessPaid()
        {
            Start(false);
            string output = Run("click Gold");
            string screen = Run("show");

            Assert.Contains("Analytics store_opened: {\"type\":\"Premium\",\"context\":\"OpponentList\",\"reason\":\"0\"}", output);
            Assert.Contains("Name \"Pouch of coins\"", screen);
            Assert.Contains("Amount \"500\"", screen);
            Assert.Contains("Price \"$0.99\"", screen);
            Assert.Contains("Name \"Chest of coins\"", screen);
            Assert.Contains("Amount \"2,000\"", screen);
            Assert.Contains("Price \"$1.99\"", screen);

            Run("click Product(Clone)[0]");

            Assert.Contains("Message \"We couldn't complete the purchasing :(\"", Run("show"));
            Assert.DoesNotContain(".GooglePlayBuyGoodsRequest", Keys);

            // The first purchase fails while the fake store leaves it unpaid, and no Google Play
            // request is sent. A paid purchase sends the store's signature and signed data.
            FakeStore.NextPurchasePaid = true;
            Run("click OK", "click Product(Clone)[0]");
            JObject purchase = Sent(".GooglePlayBuyGoodsRequest");

            Assert.Equal("test-signature", (string)purchase["signature"]);
            Assert.Contains("coins_small", (string)purchase["signedData"]);
            Assert.Equal(2000, Game.Instance.Fighter.Model.Wallet.Coins);
            Assert.Contains("Message \"Purchase success!\"", Run("show"));
        }

        [Fact]
        public void VirtualGoodButtonBuysOrOpensTheCoinShop()
        {
            // The answer is a list: the first buy gets the default success answer and the second
            // gets the funds error.
            Start(false, ".BuyVirtualGoodsRequest [" + Answer(".BuyVirtualGoodsRequest") + ",{\"error\":{\"currency1\":\"INSUFFICIENT_FUNDS\"}}]");
            Run("click EnergyDrink/Buy");
            JObject buy = Sent(".BuyVirtualGoodsRequest");

            Assert.Equal("ENERGY_DRINK", (string)buy["shortCode"]);
            // The coin button sends currency type 1 and quantity 1.
            Assert.Equal(1, (int)buy["currencyType"]);
            Assert.Equal(1, (int)buy["quantity"]);
            Assert.Contains("Amount \"1,300\"", Run("show"));
            Assert.Equal(3, Game.Instance.Fighter.VirtualGoods["ENERGY_DRINK"]);

            Run("click EnergyDrink/Buy");

            // When funds are short, the coin shop opens and the wallet keeps its 1,300 coins.
            Assert.Contains("CoinShop(Clone) (popup)", Run("show"));
            Assert.Equal(1300, Game.Instance.Fighter.Model.Wallet.Coins);
        }

        [Fact]
        public void AchievementMessageShowsItsPopup()
        {
            Start(false);
            // push delivers a server message straight to the game, as if the server had sent it
            // unprompted.
            Run("push {\"@class\":\".AchievementEarnedMessage\",\"achievementName\":\"First blood\"}");

            Assert.Contains("Message \"Achievement Earned: First blood\"", Run("show"));
        }
    }
}

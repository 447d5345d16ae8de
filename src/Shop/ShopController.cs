using System.Collections.Generic;
using EvneTec.ForgingFighters.Core;
using EvneTec.ForgingFighters.Model;
using EvneTec.ForgingFighters.UI;
using UnityEngine;

namespace EvneTec.ForgingFighters.Shop
{
    /// <summary>
    /// Loads the shop, shows the inventory, the worn equipment and the market on item icons, and
    /// sends the tooltips' item actions to the server.
    /// </summary>
    public class ShopController : MonoBehaviour
    {
        /// <summary>
        /// Copied once per item under the parent of its list.
        /// </summary>
        public ItemIcon ItemIconPrefab;
        public Transform InventoryContent;
        public Transform EquipmentContent;
        public Transform MarketContent;

        private readonly List<ItemIcon> _inventoryIcons = new List<ItemIcon>();
        private readonly List<ItemIcon> _marketIcons = new List<ItemIcon>();

        private void Start()
        {
            FighterController fighter = Game.Instance.Fighter;
            fighter.InventoryChanged += OnInventoryChanged;
            fighter.MarketChanged += OnMarketChanged;
            Spark.GetShopItems(OnShopItems);
        }

        private void OnDestroy()
        {
            FighterController fighter = Game.Instance.Fighter;
            fighter.InventoryChanged -= OnInventoryChanged;
            fighter.MarketChanged -= OnMarketChanged;
        }

        private void OnShopItems(ShopItemsModel model)
        {
            if (model.Error != null)
            {
                Game.Instance.ShowError(model.Error);
                return;
            }

            Game.Instance.Fighter.Market = model.Market;
            Game.Instance.Fighter.Inventory = model.Inventory;
        }

        public void UseItem(ItemModel item)
        {
            Game.Instance.WaitingForServer(true);
            Spark.UseItem(item.ID, OnItemResult);
        }

        public void RemoveEquipment(EquipmentItemDataModel equipment)
        {
            Game.Instance.WaitingForServer(true);
            Spark.RemoveEquipment(equipment.EquipmentType, OnItemResult);
        }

        public void SellItem(ItemModel item)
        {
            Game.Instance.WaitingForServer(true);
            Spark.SellItem(item.ID, OnItemResult);
        }

        public void PurchaseItem(ItemModel item)
        {
            Game.Instance.WaitingForServer(true);
            Spark.PurchaseItem(item.ID, OnItemResult);
        }

        /// <summary>
        /// Applies any item result: market (purchases only), wallet (sales and purchases), worn
        /// equipment and attributes (when changed) and the inventory.
        /// </summary>
        private void OnItemResult<T>(T result) where T : BaseModel, IUseItemResultModel
        {
            Game game = Game.Instance;
            game.WaitingForServer(false);

            if (result.Error != null)
            {
                game.ShowError(result.Error);
                return;
            }

            FighterController fighter = game.Fighter;
            if (result is PurchaseItemResultModel purchase)
                fighter.Market = purchase.Market;
            if (result is IMarketItemResultModel market)
                fighter.Wallet = market.Wallet;
            if (result.Data is EquipmentResultDataModel data)
                fighter.SetEquipment(data.Equipment, data.Attributes);
            fighter.Inventory = result.Inventory;
        }

        /// <summary>
        /// Inventory items can be equipped; the worn pieces (an empty icon for a free slot) removed.
        /// </summary>
        private void OnInventoryChanged(ItemListModel model)
        {
            Clear(_inventoryIcons);
            ShowIcons(_inventoryIcons, InventoryContent, model.Items, false, true);
            EquipmentItemGroupModel worn = model.Equipment;
            if (worn != null)
                ShowIcons(_inventoryIcons, EquipmentContent, new[] { worn.Headgear, worn.Gloves, worn.Boots, worn.Uniform }, false, false);
        }

        private void OnMarketChanged(ItemListModel model)
        {
            Clear(_marketIcons);
            ShowIcons(_marketIcons, MarketContent, model.Items, true, false);
        }

        private void ShowIcons(List<ItemIcon> icons, Transform parent, ItemModel[] items, bool isMarketItem, bool canUse)
        {
            foreach (ItemModel item in items)
            {
                ItemIcon icon = Instantiate(ItemIconPrefab, parent);
                icon.SetModel(item, isMarketItem, true, canUse);
                icons.Add(icon);
            }
        }

        private static void Clear(List<ItemIcon> icons)
        {
            foreach (ItemIcon icon in icons)
            {
                Destroy(icon.gameObject);
            }

            icons.Clear();
        }
    }
}

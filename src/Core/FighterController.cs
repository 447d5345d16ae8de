/*
 * Holds the player's fighter state and raises a change event whenever a piece of it is replaced,
 * so views can listen instead of polling. Info and Model are whole-object setters; the narrower
 * setters write into the current model and raise only their own event. Equipment changes also
 * rebuild the on-screen character through CharacterManager. Inventory and market are stored
 * statically and shared by every instance. Virtual goods live in a dictionary that must be
 * assigned before amounts are set or added.
 */
using System;
using System.Collections.Generic;
using EvneTec.ForgingFighters.Character;
using EvneTec.ForgingFighters.Model;

namespace EvneTec.ForgingFighters.Core
{
    public class FighterController
    {
        public CharacterManager CharacterManager;

        private FighterInfoModel _info;
        public Action<FighterInfoModel> InfoChanged;
        #region Info properties

        public FighterInfoModel Info
        {
            get { return _info; }
            set
            {
                _info = value;
                Invoke(InfoChanged, value);
            }
        }

        #endregion

        private FighterModel _model;
        public Action<FighterModel> ModelChanged;
        public Action<EquipmentGroupModel, AttributeGroupModel> EquipmentChanged;
        public Action<AttributeGroupModel> AttributeChanged;
        public Action<int> FreeAttributePointsChanged;
        public Action<EnergyModel> EnergyChanged;
        public Action<TrainStateModel> TrainingStateChanged;
        public Action<WalletModel> WalletChanged;
        #region Model properties

        public FighterModel Model
        {
            get { return _model; }
            // A non-null model raises all seven events in this order; null raises only
            // ModelChanged, with null.
            internal set
            {
                _model = value;
                if (value != null)
                {
                    Invoke(ModelChanged, value);
                    EquipmentChanged?.Invoke(value.Equipment, value.Attributes);
                    Invoke(AttributeChanged, value.Attributes);
                    Invoke(FreeAttributePointsChanged, value.FreeAttributePoints);
                    Invoke(EnergyChanged, value.Energy);
                    Invoke(TrainingStateChanged, value.TrainingState);
                    Invoke(WalletChanged, value.Wallet);
                }
                else
                {
                    Invoke<FighterModel>(ModelChanged, null);
                }
            }
        }

        /// <summary>
        /// Static, so every FighterController reads and replaces the same inventory, though each
        /// raises only its own InventoryChanged.
        /// </summary>
        private static ItemListModel _inventoryModel;

        public ItemListModel Inventory
        {
            get { return _inventoryModel; }
            set
            {
                _inventoryModel = value;
                Invoke(InventoryChanged, value);
            }
        }
        public Action<ItemListModel> InventoryChanged;

        private static ItemListModel _marketModel;

        public ItemListModel Market
        {
            get { return _marketModel; }
            set
            {
                _marketModel = value;

                Invoke(MarketChanged, value);
            }
        }
        public Action<ItemListModel> MarketChanged;
        
        /// <summary>
        /// Raises the event only when it has subscribers; with none, nothing happens.
        /// </summary>
        private void Invoke<T>(Action<T> action, T parameter)
        {
            action?.Invoke(parameter);
        }

        #endregion

        /// <summary>
        /// Requires a model. The character is rebuilt before EquipmentChanged and AttributeChanged
        /// are raised here, and CharacterManager.UpdateFighterEquipment also writes the validated
        /// equipment and attributes back through this controller.
        /// </summary>
        public void SetEquipment(EquipmentGroupModel equipment, AttributeGroupModel attributes)
        {
            _model.Equipment = equipment;
            _model.Attributes = attributes;
            CharacterManager.UpdateFighterEquipment(equipment, attributes);
            EquipmentChanged?.Invoke(equipment, attributes);
            Invoke(AttributeChanged, attributes);
        }
        
        public AttributeGroupModel Attributes
        {
            // This and the following setters write into the current model and throw
            // NullReferenceException if no model has been set.
            set
            {
                _model.Attributes = value;
                Invoke(AttributeChanged, value);
            }
        }

        public int FreeAttributePoints
        {
            set
            {
                _model.FreeAttributePoints = value;
                Invoke(FreeAttributePointsChanged, value);
            }
        }

        public EnergyModel Energy
        {
            set
            {
                _model.Energy = value;
                Invoke(EnergyChanged, value);
            }
        }

        public TrainStateModel TrainingState
        {
            set
            {
                _model.TrainingState = value;
                Invoke(TrainingStateChanged, value);
            }
        }

        public WalletModel Wallet
        {
            set
            {
                _model.Wallet = value;
                Invoke(WalletChanged, value);
            }
        }

        public bool HideHeadgear
        {
            set
            {
                _model.HideHeadgear = value;
                // Re-runs the equipment update so the character is rebuilt with or without
                // headgear.
                CharacterManager.UpdateFighterEquipment(_model.Equipment, _model.Attributes);
                EquipmentChanged?.Invoke(_model.Equipment, _model.Attributes);
            }
        }

        public Action<string, int> VirtualGoodAmountChanged;

        public Dictionary<string, int> VirtualGoods;

        /// <summary>
        /// Overwrites the stored amount or adds the entry; VirtualGoods must already be assigned.
        /// </summary>
        public void SetVirtualGoodAmount(string shortcode, int amount)
        {
            Dictionary<string, int> goods = VirtualGoods;
            if (goods.ContainsKey(shortcode)) goods[shortcode] = amount;
            else goods.Add(shortcode, amount);

            VirtualGoodAmountChanged?.Invoke(shortcode, goods[shortcode]);
        }

        /// <summary>
        /// Adds to the stored amount, so a negative amount lowers it; e.g. 5 stored plus 3 raises
        /// the event with 8.
        /// </summary>
        public void AddVirtualGoodAmount(string shortcode, int amount)
        {
            Dictionary<string, int> goods = VirtualGoods;
            if (goods.ContainsKey(shortcode)) goods[shortcode] += amount;
            else goods.Add(shortcode, amount);

            VirtualGoodAmountChanged?.Invoke(shortcode, goods[shortcode]);
        }
    }
}

using GameSparks.Core;
using UnityEngine;

namespace EvneTec.ForgingFighters.Model
{
    /// <summary>
    /// Basic game data.
    /// </summary>
    [System.Serializable]
    public class BaseGamePropertiesModel : BaseModel
    {
        public int Version;
        /// <summary>
        /// Version of the server side.
        /// </summary>
        public string ServerVersion;
        /// <summary>
        /// Version of the client.
        /// </summary>
        public string ClientVersion;

		/// <summary>
		/// Generic so that subclasses get their base fields filled on their own type. version
		/// defaults to 0.
		/// </summary>
		public static T FromData<T>(GSData data) where T : BaseGamePropertiesModel, new()
        {
            T model = new T();
            model.Version = data.GetInt("version") ?? 0;
            model.ServerVersion = data.GetString("serverVersion");
            model.ClientVersion = data.GetString("clientVersion");
            return model;
        }
    }

    /// <summary>
    /// Client-side game data.
    /// </summary>
    [System.Serializable]
    public class GamePropertiesModel : BaseGamePropertiesModel
    {
        /// <summary>
        /// Maximum itens that an inventory can have.
        /// </summary>
        public int InventoryMaxItems;
        /// <summary>
        /// Maximum itens that the market can have.
        /// </summary>
        public int MarketMaxItems;
        public TrainingCenterModel TrainingCenter;
        public AdPropertiesModel Ads;
        public VirtualGoodsListModel VirtualGoods;

        public static GamePropertiesModel FromData(GSData data)
        {
            var model = BaseGamePropertiesModel.FromData<GamePropertiesModel>(data);
            // Both inventory and market limits are required.
            model.InventoryMaxItems = data.GetInt("inventoryMaxItems").Value;
            model.MarketMaxItems = data.GetInt("marketMaxItems").Value;
            model.TrainingCenter = TrainingCenterModel.FromData(data.GetGSData("trainingCenter"));
            model.Ads = AdPropertiesModel.FromData(data.GetGSData("ads"));
            // Built from a list, not an object. The buy buttons search this list by shortcode.
            model.VirtualGoods = VirtualGoodsListModel.FromData(data.GetGSDataList("virtualGoods"));
            return model;
        }
    }

    /// <summary>
    /// Specifies virtual goods that offer ADs.
    /// </summary>
    [System.Serializable]
    public class AdPropertiesModel
    {
        public AdElementModel Energy;

        /// <summary>
        /// Data must not be null. The energy ad element reads the "energyDrink" key.
        /// </summary>
        public static AdPropertiesModel FromData(GSData data)
        {
            return new AdPropertiesModel()
            {
                Energy = AdElementModel.FromData(data.GetGSData("energyDrink"))
            };
        }
    }

    [System.Serializable]
    public class AdElementModel
    {
        /// <summary>
        /// Amount that the virtual good reward offers to the user.
        /// </summary>
        public int Amount;
        /// <summary>
        /// Maximum of daily AD views.
        /// </summary>
        public int Limit;

        /// <summary>
        /// Requires non-null data. Amount and limit default to 0.
        /// </summary>
        public static AdElementModel FromData(GSData data)
        {
            var model = new AdElementModel();
            model.Amount = data.GetInt("amount") ?? 0;         
            model.Limit = data.GetInt("limit") ?? 0;
            return model;
        }
    }
}

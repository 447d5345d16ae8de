/*
 * Keeps the latest game properties model and passes its virtual goods to the store manager, which
 * must not be null, each time a model is set.
 */
using EvneTec.ForgingFighters.Data;
using EvneTec.ForgingFighters.Model;
using EvneTec.ForgingFighters.Shop;
using EvneTec.ForgingFighters.Store;
using EvneTec.Infra.Singleton;

namespace EvneTec.ForgingFighters.Core
{
    public class GameProperties
    {
        public GamePropertiesModel Model;

        internal void SetModel(GamePropertiesModel model, StoreManager storeManager)
        {
            Model = model;
            storeManager.Setup(model.VirtualGoods);
        }
    }
}

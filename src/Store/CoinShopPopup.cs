/*
 * Premium coin shop popup. Start creates one PurchaseButton per catalog product, and each button's
 * click calls StoreManager.PurchaseProduct. Start also hooks StoreManager.PurchaseSuccess to a new
 * StoreToSparks, so results travel from the store to the server grant and then to
 * OnPurchaseComplete, which shows an error or a success popup. Setup must run before Start,
 * because Start passes the stored analytics context and reason to StoreToSparks.
 */
using EvneTec.ForgingFighters.Core;
using EvneTec.ForgingFighters.Model;
using EvneTec.Infra.Core;
using EvneTec.Infra.Singleton;
using EvneTec.Infra.UI.Popup;
using UnityEngine;
using UnityEngine.Events;

namespace EvneTec.ForgingFighters.Store
{
    public class CoinShopPopup : Popup
    {
        public Transform ButtonGroup;
        public PurchaseButton ButtonPrefab;

        private Analytics.Context _context;
        private Analytics.Reason _reason;

        [Space]
        public UnityEvent OnPurchaseSuccess = new UnityEvent();
        
        public void Setup(Analytics.Context context, Analytics.Reason reason)
        {
            _context = context;
            _reason = reason;
            Analytics.CustomEvents.StoreOpened(UnityEngine.Analytics.StoreType.Premium, context, reason);
        }
        
        protected override void Start()
        {
            base.Start();

            var game = SimpleSingleton<Game>.Instance;
            var store = game.StoreManager;

            foreach (var product in store.Catalog.Products)
            {
                var button = Instantiate(ButtonPrefab, ButtonGroup);
                button.Product = product;
                // Each iteration captures its own product, so every button buys the product it
                // displays.
                button.Button.onClick.AddListener(() => store.PurchaseProduct(product.Id));
            }

            var toSparks = new StoreToSparks(_context, _reason);
            store.PurchaseSuccess += toSparks.OnPurchaseSuccess;
            toSparks.PurchaseComplete += OnPurchaseComplete;
        }

        public void OnPurchaseComplete(CurrencyPurchaseModel model)
        {
            // Any error from the server grant is shown as the generic
            // VIRTUAL_GOOD_PURCHASING_FAILED error, not the server's own error.
            if (model.Error != null)
            {
                var game = SimpleSingleton<Game>.Instance;
                game.ShowError(ErrorHandling.Error.GetError(ErrorHandling.ErrorCode.VIRTUAL_GOOD_PURCHASING_FAILED));
            }
            else
            {
                var info = Flipflop.Popup.ShowInfo("Purchase success!", "Thank you!");
                // OnPurchaseSuccess fires only after the player closes the success info popup.
                info.OnClose.AddListener(OnPurchaseSuccess.Invoke);
            }
        }
    }
}

/*
 * Shows a virtual good's price in one chosen currency and buys it through the server. Purchase
 * sends the request using the inherited Shortcode and puts the game into its waiting state. The
 * server's reply arrives in OnPurchaseVirtualGood, which clears the waiting state first. A
 * not-enough-money error goes to its own event, and any other error goes to the game's error
 * display. On success it replaces the fighter's wallet and adds each bought item's quantity, then
 * raises OnPurchase.
 */
using EvneTec.ForgingFighters.Core;
using EvneTec.ForgingFighters.ErrorHandling;
using EvneTec.ForgingFighters.Model;
using EvneTec.ForgingFighters.UI;
using EvneTec.Infra.Singleton;
using UnityEngine;
using UnityEngine.Events;

namespace EvneTec.ForgingFighters.Market.UI
{
    public class PurchaseVirtualGoodButton : VirtualGoodButton
    {
        public PriceButton PriceButton;
        public CurrencyType CurrencyType;
        public int Quantity = 1;

        [Space]
        public UnityEvent OnNotEnoughMoney = new UnityEvent();
        [Space]
        public UnityEvent OnPurchase = new UnityEvent();

        /// <summary>
        /// Fills the labels through the base class, then writes the price. COINS reads SilverPrice,
        /// and every other CurrencyType value reads GoldPrice.
        /// </summary>
        protected override void SetupItem(VirtualGoodModel item)
        {
            base.SetupItem(item);

            // The price is optional; without a PriceButton only the name and description are
            // shown.
            if(PriceButton == null)
                return;

            PriceButton.Price = new PriceModel 
            {
                Currency = CurrencyType,
                Value = (CurrencyType == CurrencyType.COINS) ? item.SilverPrice : item.GoldPrice
            };
        }

        public void Purchase()
        {
            Spark.PurchaseVirtualGood(Shortcode, CurrencyType, Quantity, OnPurchaseVirtualGood);
            SimpleSingleton<Game>.Instance.WaitingForServer(true);
        }

        public void OnPurchaseVirtualGood(PurchaseVirtualGoodModel model)
        {
            var game = SimpleSingleton<Game>.Instance;

            game.WaitingForServer(false);

            if(model.Error != null)
            {
                // If OnNotEnoughMoney is unassigned, a not-enough-money error falls through to the
                // generic error display.
                if(OnNotEnoughMoney != null && model.Error.Code == ErrorCode.NOT_ENOUGH_MONEY)
                    OnNotEnoughMoney.Invoke();
                else
                    game.ShowError(model.Error);

                return;
            }

            // The wallet is replaced by the server's copy rather than adjusted locally by the
            // price.
            game.Fighter.Wallet = model.Wallet;

            // Each bought item is added to the fighter's stock, so a reply listing the same
            // shortcode twice adds both quantities.
            foreach (var item in model.BoughtItems)
            {
                game.Fighter.AddVirtualGoodAmount(item.Shortcode, item.Quantity);
            }

            OnPurchase.Invoke();
        }
    }
}

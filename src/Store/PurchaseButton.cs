/*
 * Row view for one store product. Assigning Product copies its name, localized price, icon and
 * coin amount into the labels; the property has no getter.
 */
using System;
using EvneTec.ForgingFighters.Model;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace EvneTec.ForgingFighters.Store
{
    public class PurchaseButton : MonoBehaviour
    {
        public Button Button;
        public Image Icon;
        public TextMeshProUGUI TitleLabel;
        public TextMeshProUGUI PriceLabel;
        public TextMeshProUGUI AmountLabel;

        public CatalogProduct Product
        {
            set
            {
                TitleLabel.text = value.Name;
                PriceLabel.text = value.Price;
                Icon.sprite = value.Icon;
                Icon.SetNativeSize();
                // "#,##0" adds group separators and no decimals, e.g. 12500 becomes "12,500" under
                // a culture that uses commas.
                AmountLabel.text = value.Amount.ToString("#,##0");
            }
        }
    }
}

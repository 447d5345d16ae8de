/*
 * A slot that shows an item's equipment icon and, for market items priced in XCoins, a currency
 * badge. SetModel stores the model and flags. Select later passes them to GameUI's item tooltip
 * and records a store item click for analytics.
 */
using EvneTec.Infra.Singleton;
using EvneTec.Infra.UI.Tooltip;
using EvneTec.ForgingFighters.Analytics;
using EvneTec.ForgingFighters.AssetLoading;
using EvneTec.ForgingFighters.Core;
using EvneTec.ForgingFighters.Model;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

namespace EvneTec.ForgingFighters.UI
{
	/// <summary>
	/// Represents a slot containing an item
	/// </summary>
	public class ItemIcon : MonoBehaviour
	{
		public GameObject Content;
		
		public Image Icon;

		public Image CurrencyIcon;

		private bool _isMarketItem;

		private bool _hasAction;

		private bool _canUse;

		protected ItemModel _model;
		
		public void SetModel(ItemModel model, bool isMarketItem, bool hasAction, bool canUse)
		{
			// A null model only hides Content; the fields stored by an earlier call are kept.
			bool hasItem = model != null;
			Content.SetActive(hasItem);

			if (!hasItem)
			{
				return;
			}

			_model = model;
			_isMarketItem = isMarketItem;
			_hasAction = hasAction;
			_canUse = canUse;
			
			var equipmentModel = model.Data as EquipmentItemDataModel;
			// The icon is chosen by the fighter's gender and the item's equipment type, level and
			// variation, so Data is expected to be equipment data.
			Icon.sprite = AssetLoader.LoadEquipmentIcon(Game.Instance.Fighter.Info.Appearance.Gender, equipmentModel.EquipmentType, equipmentModel.Level, equipmentModel.Variation);
			
			if (CurrencyIcon != null)
			{
				// CurrencyIcon is optional. It shows only for market items whose price currency is
				// XCOINS.
				CurrencyIcon.gameObject.SetActive(_isMarketItem && model.Price.Currency == CurrencyType.XCOINS);
			}
		}

		public void Select()
		{
			GameUI.ShowItemTooltip(_model, Icon.sprite, _isMarketItem, _hasAction, _canUse, transform.position, TooltipDetailSide.TopLeft);
			CustomEvents.StoreItemClick(StoreType.Soft, _model.ID);
		}
	}
}

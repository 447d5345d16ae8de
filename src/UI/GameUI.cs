/*
 * A scene singleton that centralizes UI feedback. It shows text and item tooltips through the
 * popup manager, formats errors into an error popup, toggles the waiting-for-server panel and
 * turns store purchase failures into an IAP error. The static tooltip methods forward to the
 * instance, so callers need no reference. The purchase-failure handler is attached in Start and
 * removed in OnDestroy.
 */
using EvneTec.Infra.Core;
using EvneTec.Infra.Singleton;
using EvneTec.Infra.UI.Popup;
using EvneTec.Infra.UI.Tooltip;
using EvneTec.ForgingFighters.Core;
using EvneTec.ForgingFighters.ErrorHandling;
using EvneTec.ForgingFighters.Model;
using UnityEngine;
using UnityEngine.Purchasing;

namespace EvneTec.ForgingFighters.UI
{
	public class GameUI : SimpleSingleton<GameUI>
	{
		public Tooltip TooltipPrefab;

		public ItemTooltip ItemTooltipPrefab;

		public EquipmentTooltip EquipmentTooltipPrefab;

		public GameObject WaitingForServerPanel;

		private void Start()
		{
			Game.Instance.StoreManager.PurchaseFail += OnPurchaseFail;
		}

		private void OnDestroy()
		{
			Game.Instance.StoreManager.PurchaseFail -= OnPurchaseFail;
		}

		private void OnPurchaseFail(Product product, PurchaseFailureReason reason)
		{
			// The product and the failure reason are not shown; every failure maps to the same
			// error code.
			ShowError(Error.GetError(ErrorCode.IAP_PURCHASING_FAILED));
		}

		public static Tooltip ShowTooltip(string text, Vector2 position, TooltipDetailSide side)
		{
			return Instance._ShowTooltip(text, position, side);
		}

		private Tooltip _ShowTooltip(string text, Vector2 position, TooltipDetailSide side)
		{
			var tooltip = Flipflop.Popup.Show(TooltipPrefab);
			tooltip.Text = text;
			tooltip.WorldPosition = position;
			tooltip.Side = side;
			
			return tooltip;
		}

		public static ItemTooltip ShowItemTooltip(ItemModel model, Sprite icon, bool isMarketItem, bool hasAction, bool canUse, Vector2 position, TooltipDetailSide side)
		{
			return Instance._ShowItemTooltip(model, icon, isMarketItem, hasAction, canUse, position, side);
		}

		private ItemTooltip _ShowItemTooltip(ItemModel model, Sprite icon, bool isMarketItem, bool hasAction, bool canUse, Vector2 position, TooltipDetailSide side)
		{
			// Equipment items get the equipment tooltip with attribute comparison; every other
			// type gets the plain item tooltip. Position and side are set before SetContent.
			ItemTooltip tooltip = model.Type == ItemType.EQUIPMENT ? Flipflop.Popup.Show(EquipmentTooltipPrefab) : Flipflop.Popup.Show(ItemTooltipPrefab);
			tooltip.WorldPosition = position;
			tooltip.Side = side;
			tooltip.SetContent(model, icon, hasAction, isMarketItem, canUse);
			
			return tooltip;
		}

		public void ShowError(Error error)
		{
			string text = error.Message;
			if (error.ShowCode)
			{
				// The code is cast to int, so the number appears rather than the enum name.
				// Example: a code of value 42 adds the line "ERROR_CODE: 42".
				text += $"\nERROR_CODE: {(int)error.Code}";
			}

			Flipflop.Popup.ShowError(text, "OH, NO!");
		}

		public void WaitingForServer(bool show)
		{
			WaitingForServerPanel.SetActive(show);
		}
	}
}

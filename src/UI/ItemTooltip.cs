/*
 * Base tooltip for items. SetContent stores the model and icon. When actions are allowed, it adds
 * a Purchase button for market items or a Sell button otherwise, each showing the item's price.
 * Clicks go to the scene's ShopController and then close the tooltip. Subclasses can add more
 * buttons and override both actions.
 */
using System;
using EvneTec.Infra.Singleton;
using EvneTec.Infra.UI.Tooltip;
using EvneTec.ForgingFighters.Model;
using EvneTec.ForgingFighters.Shop;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace EvneTec.ForgingFighters.UI
{
	/// <summary>
	/// Tooltip to display information about an item and allow actions if needed
	/// </summary>
	public class ItemTooltip : Tooltip
	{
		public Image Icon;

		public PriceButton PurchaseButtonPrefab;
		
		public PriceButton SellButtonPrefab;
		
		public Transform ButtonGroup;

		protected ItemModel Model;

		protected bool IsMarketItem;

		protected bool CanUse;

		private ShopController _controller;

		/// <summary>
		/// Finds the controller on first use and caches it. If none is found it logs an error and
		/// returns null, and the search runs again on the next access.
		/// </summary>
		protected ShopController ShopController
		{
			get
			{
				if (_controller == null)
				{
					_controller = FindObjectOfType<ShopController>();
					if (_controller == null)
					{
						Debug.LogError("ShopController not found!!");
					}
				}

				return _controller;
			}
		}

		public virtual void SetContent(ItemModel model, Sprite icon, bool hasActions, bool isMarketItem, bool canUse)
		{
			Model = model;
			Icon.sprite = icon;

			// Without actions, IsMarketItem and CanUse keep their previous values and no button is
			// created.
			if (!hasActions)
			{
				return;
			}

			IsMarketItem = isMarketItem;
			CanUse = canUse;
		
			if (isMarketItem)
			{
				var button = Instantiate(PurchaseButtonPrefab, ButtonGroup);
				button.Price = Model.Price;
				button.onClick.AddListener(PurchaseItem);
			}
			else
			{
				var button = Instantiate(SellButtonPrefab, ButtonGroup);
				button.Price = Model.Price;
				button.onClick.AddListener(SellItem);	
			}
		}

		protected virtual void PurchaseItem()
		{
			ShopController.PurchaseItem(Model);
			Close();
		}

		protected virtual void SellItem()
		{
			ShopController.SellItem(Model);
			Close();
		}
	}
}

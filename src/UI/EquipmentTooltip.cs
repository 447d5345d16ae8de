/*
 * Extends the item tooltip for equipment. The content lists strength, resistance, dexterity, luck
 * and power. When the item can be used or is on the market, each value also gets its signed
 * difference from the fighter's equipped piece in the same slot, colored by sign. For owned items
 * with actions, an Equip or a Remove button is added beside the base class's Sell button. Both
 * buttons go through the shop controller and then close the tooltip.
 */
using System.Text;
using EvneTec.Infra.Core;
using EvneTec.Infra.Singleton;
using EvneTec.Infra.UI.Tooltip;
using EvneTec.ForgingFighters.AssetLoading;
using EvneTec.ForgingFighters.Core;
using EvneTec.ForgingFighters.Model;
using UnityEngine;

namespace EvneTec.ForgingFighters.UI
{
	/// <summary>
	/// Tooltip to display attributes of an equipment along its attachment
	/// </summary>
	public class EquipmentTooltip : ItemTooltip
	{
		private static readonly string HigherAttributeColor = "#31C6EF";
		
		private static readonly string LowerAttributeColor = "#D91D47";
		
		private static readonly string EqualsAttributeColor = "#808080";

		public LabelButton EquipButtonPrefab;
		
		public LabelButton RemoveButtonPrefab;
		
		/// <summary>
		/// Arguments are name, value, color, signed difference. Each entry ends with a newline so
		/// the five lines stack.
		/// </summary>
		private const string AttributeFormat = "{0}: {1} <color={2}>({3})</color>\n";
		
		private const string AttributeNoDiffFormat = "{0}: {1}\n";

		public override void SetContent(ItemModel model, Sprite icon, bool hasActions, bool isMarketItem, bool canUse)
		{
			base.SetContent(model, icon, hasActions, isMarketItem, canUse);
			// A market item always gets the comparison, even when it cannot be used. Data is
			// expected to be equipment data.
			Content.text = FormatContent(model.Data as EquipmentItemDataModel, canUse || isMarketItem);
			
			// The base class has already added the Purchase button for market items, and without
			// actions no button is added at all.
			if (isMarketItem || !hasActions)
			{
				return;
			}

			// Either button lands in ButtonGroup next to the Sell button the base class placed
			// there.
			if (canUse)
			{
				LabelButton button = Instantiate(EquipButtonPrefab, ButtonGroup);
				button.onClick.AddListener(EquipItem);
			}
			else
			{
				LabelButton button = Instantiate(RemoveButtonPrefab, ButtonGroup);
				button.onClick.AddListener(RemoveEquipment);
			}
		}

		private void EquipItem()
		{
			ShopController.UseItem(Model);
			Close();
		}

		private void RemoveEquipment()
		{
			ShopController.RemoveEquipment(Model.Data as EquipmentItemDataModel);
			Close();
		}

		private static string GetColor(int value)
		{
			// A positive difference gets HigherAttributeColor, a negative one LowerAttributeColor,
			// and zero EqualsAttributeColor.
			return value > 0 ? HigherAttributeColor : value < 0 ? LowerAttributeColor : EqualsAttributeColor;
		}
		
		private static string FormatContent(EquipmentItemDataModel model, bool hasDiff)
		{
			AttributeGroupModel previousAttributes = FindEquipmentAttributes(model);
			AttributeGroupModel attributes = model.Attributes;

			var sb = new StringBuilder();
			
			if (hasDiff)
			{
				// Example: new Strength 12 against equipped 9 gives 3. The format "+#;-#;0" prints
				// "+3", so the line reads "Strength: 12 (+3)" in the higher color. A difference of
				// -2 prints "-2" and 0 prints "0".
				int strengthDiff = attributes.Strength - previousAttributes.Strength;
				int resistanceDiff = attributes.Resistance - previousAttributes.Resistance;
				int dexterityDiff = attributes.Dexterity - previousAttributes.Dexterity;
				int luckDiff = attributes.Luck - previousAttributes.Luck;
				// The equipped piece's power is recomputed from its attributes with
				// CalculatePower, while the new item's stored Power is used as is.
				int powerDiff = model.Power - AttributeGroupModel.CalculatePower(previousAttributes);
				
				sb.AppendFormat(AttributeFormat, "Strength", attributes.Strength, GetColor(strengthDiff), strengthDiff.ToString("+#;-#;0"));
				sb.AppendFormat(AttributeFormat, "Resistance", attributes.Resistance, GetColor(resistanceDiff), resistanceDiff.ToString("+#;-#;0"));
				sb.AppendFormat(AttributeFormat, "Dexterity", attributes.Dexterity, GetColor(dexterityDiff), dexterityDiff.ToString("+#;-#;0"));
				sb.AppendFormat(AttributeFormat, "Luck", attributes.Luck, GetColor(luckDiff), luckDiff.ToString("+#;-#;0"));
				sb.AppendFormat(AttributeFormat, "Power", model.Power, GetColor(powerDiff), powerDiff.ToString("+#;-#;0"));
			}
			else
			{
				sb.AppendFormat(AttributeNoDiffFormat, "Strength", attributes.Strength);
				sb.AppendFormat(AttributeNoDiffFormat, "Resistance", attributes.Resistance);
				sb.AppendFormat(AttributeNoDiffFormat, "Dexterity", attributes.Dexterity);
				sb.AppendFormat(AttributeNoDiffFormat, "Luck", attributes.Luck);
				sb.AppendFormat(AttributeNoDiffFormat, "Power", model.Power);
			}

			return sb.ToString();
		}
		
		/// <summary>
		/// Reads the attributes of the piece in the matching slot of the fighter's current
		/// equipment. This needs the fighter model to be loaded, and any type other than the four
		/// listed throws.
		/// </summary>
		private static AttributeGroupModel FindEquipmentAttributes(EquipmentItemDataModel model)
		{
			EquipmentGroupModel equipmentGroup = Game.Instance.Fighter.Model.Equipment;
			EquipmentType type = model.EquipmentType;
			
			switch (type)
			{
				case EquipmentType.Headgear:
					return equipmentGroup.Headgear.Attributes;
				case EquipmentType.Boots:
					return equipmentGroup.Boots.Attributes;
				case EquipmentType.Gloves:
					return equipmentGroup.Gloves.Attributes;
				case EquipmentType.Uniform:
					return equipmentGroup.Uniform.Attributes;
				default:
					throw new System.Exception("Wrong equipment type: " + type);
			}
		}
	}
}

/*
 * Asset, created from the editor's create menu, holding an equipment type, its sprite attachments
 * per slot and an array of appearance slots in HiddenSlots.
 */
using EvneTec.ForgingFighters.Character.Appearance;
using EvneTec.ForgingFighters.Model;
using UnityEngine;

namespace EvneTec.ForgingFighters.Character.Equipment
{
	[CreateAssetMenu(fileName = "EquipmentData", menuName = "Forging Fighters/Customization/Equipment Data")]
	public class EquipmentData : ScriptableObject
	{
		public EquipmentType Type;
		[Space] public EquipmentAttachment[] Attachments;
		[Space] public AppearanceSlot[] HiddenSlots;

	}
}

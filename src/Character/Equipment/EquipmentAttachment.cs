/*
 * Serializable pair of a sprite and the equipment slot it belongs to, listed by EquipmentData.
 */
using EvneTec.ForgingFighters.Character.Appearance;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;

namespace EvneTec.ForgingFighters.Character.Equipment
{
	[System.Serializable]
	public class EquipmentAttachment
	{
		public Sprite Sprite;
		public EquipmentSlot Slot;

	}
}

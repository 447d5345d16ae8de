/*
 * Fills some slots of a group by reflection and runs ValidateEquipment on it. It checks that the
 * same group object comes back, that filled slots keep their own pieces, and that empty slots now
 * hold the very objects in CharacterManager.DefaultEquipment.
 */
using System;
using System.Linq;
using EvneTec.ForgingFighters.Core;
using EvneTec.ForgingFighters.Model;
using Xunit;

namespace EvneTec.ForgingFighters.Tests
{
    /// <summary>
    /// CharacterManager.ValidateEquipment fills every empty slot with the shared default pieces.
    /// </summary>
    public class EquipmentRuleTests : World
    {
        private static readonly string[] Slots = { "Headgear", "Gloves", "Boots", "Uniform" };

        private static EquipmentModel Slot(EquipmentGroupModel group, string slot)
        {
            return (EquipmentModel)typeof(EquipmentGroupModel).GetField(slot).GetValue(group);
        }

        [Theory]
        [InlineData("Headgear,Boots")]
        public void EmptySlotsGetTheSharedDefaultsInPlace(string empty)
        {
            var missing = empty.Split(',', StringSplitOptions.RemoveEmptyEntries);
            var group = new EquipmentGroupModel();
            foreach (var slot in Slots.Except(missing))
            {
                typeof(EquipmentGroupModel).GetField(slot).SetValue(group, new EquipmentModel { Level = 1, Variation = 2 });
            }
            // The pieces are captured before the call, so Same can prove the worn ones were not
            // replaced.
            var worn = Slots.Select(slot => Slot(group, slot)).ToArray();

            Assert.Same(group, CharacterManager.ValidateEquipment(group));
            for (int i = 0; i < Slots.Length; i++)
            {
                // For "Headgear,Boots", headgear and boots must be DefaultEquipment's objects,
                // while gloves and uniform must be the pieces set above.
                var expected = missing.Contains(Slots[i]) ? Slot(CharacterManager.DefaultEquipment, Slots[i]) : worn[i];
                Assert.Same(expected, Slot(group, Slots[i]));
            }
        }
    }
}

/*
 * Builds a BattleListUI from a hand-made prefab and plain string ids, records every ID its
 * ItemSelected event reports, then feeds it full lists, a null list and a cleared list. It checks
 * which selections reach that record and how many toggles end up under ListContent.
 */
using System.Collections.Generic;
using System.Linq;
using EvneTec.ForgingFighters.Model;
using EvneTec.ForgingFighters.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace EvneTec.ForgingFighters.Tests
{
    /// <summary>
    /// BattleListUI: one toggle per battle in one group; the first is selected on arrival, a toggle turned on
    /// reports its battle, a toggle turned off reports nothing.
    /// </summary>
    public class BattleListRuleTests : World
    {
        /// <summary>
        /// A bare list entry, so the prefab carries a BattleListItemUI whose Model the list can set
        /// for each battle.
        /// </summary>
        private class Entry : BattleListItemUI
        {
            public override IBattleItemModel Model { get; set; }
        }

        private class Battle : IBattleItemModel
        {
            public string ID { get; set; }
        }

        private class Battles : IBattleListModel
        {
            public IBattleItemModel[] Items { get; set; }
        }

        private static Battles List(params string[] ids)
        {
            return new Battles { Items = ids.Select(id => (IBattleItemModel)new Battle { ID = id }).ToArray() };
        }

        [Fact]
        public void SelectionIsReported()
        {
            // The prefab needs its own Toggle because the local Toggle(i) helper finds each entry
            // through GetChild(i).GetComponent<Toggle>() under the ToggleGroup.
            var prefab = EngineHost.CreatePrefab("Entry").AddComponent<Entry>();
            prefab.Toggle = prefab.gameObject.AddComponent<Toggle>();
            var list = new GameObject("Battles").AddComponent<BattleListUI>();
            list.ListContent = new GameObject("Content").AddComponent<ToggleGroup>();
            list.ElementPrefab = prefab;
            var selected = new List<string>();
            list.ItemSelected.AddListener(battle => selected.Add(battle.ID));
            Toggle Toggle(int i) => list.ListContent.transform.GetChild(i).GetComponent<Toggle>();

            list.OnListArrived(List("a", "b", "c"));
            Toggle(2).isOn = true;
            // Turning on toggle 2 switches toggle 0 off inside the group, and only the toggle
            // turned on reports. The record is therefore "a" (first selected on arrival), then
            // "c". The null list adds no entry to it.
            list.OnListArrived(null);
            Assert.Equal(new[] { "a", "c" }, selected);
            Assert.False(Toggle(0).isOn);

            // A second list is added to the first, whose first entry is selected again.
            list.OnListArrived(List("d"));
            Assert.Equal(4, list.ListContent.transform.childCount);
            Assert.Equal(new[] { "a", "c", "a" }, selected);

            // The tick lets the cleared entries go before "e" arrives. The count of 1 then shows
            // that only the new entry remains.
            list.ClearList();
            EngineHost.Tick(0.1f);
            list.OnListArrived(List("e"));
            Assert.Equal(1, list.ListContent.transform.childCount);
            Assert.Equal("e", selected.Last());
        }
    }
}

/*
 * Builds a toggle-group list of rows from a battle list model and raises ItemSelected with a row's
 * model whenever that row is switched on. The first row is switched on after building. ClearList
 * destroys every row built so far.
 */
using System.Collections.Generic;
using EvneTec.ForgingFighters.Model;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace EvneTec.ForgingFighters.UI
{
    public class BattleListUI : MonoBehaviour
    {
        public ToggleGroup ListContent;
        public BattleListItemUI ElementPrefab;

        [Space]
        public ItemSelectedEvent ItemSelected = new ItemSelectedEvent();

        [System.Serializable]
        public class ItemSelectedEvent : UnityEvent<IBattleItemModel>
        {
        }

        private readonly List<BattleListItemUI> _items = new List<BattleListItemUI>();

        public void OnListArrived(IBattleListModel model)
        {
            if (model == null)
            {
                return;
            }

            foreach (var item in model.Items)
            {
                var itemUI = Instantiate(ElementPrefab, ListContent.transform, false);
                itemUI.Model = item;
                itemUI.Toggle.group = ListContent;
                itemUI.Toggle.onValueChanged.AddListener(delegate(bool selected)
                {
                    // Switching off, as happens to the previously selected row in the group,
                    // passes false and is ignored.
                    if (selected)
                    {
                        OnItemSelected(itemUI.Model);
                    }
                });
                _items.Add(itemUI);
            }

            // _items keeps rows from earlier calls until ClearList, so _items[0] is the oldest row
            // listed. Setting isOn raises ItemSelected only if that toggle was off.
            if (_items.Count > 0)
            {
                _items[0].Toggle.isOn = true;
            }
        }

        protected void OnItemSelected(IBattleItemModel model)
        {
            ItemSelected.Invoke(model);
        }

        public void ClearList()
        {
            if (_items.Count == 0)
            {
                return;
            }

            foreach (var item in _items)
            {
                Destroy(item.gameObject);
            }

            _items.Clear();
        }
    }
}

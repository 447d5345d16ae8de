/*
 * Base for one selectable row in BattleListUI: a Toggle plus the item model it displays.
 */
using EvneTec.ForgingFighters.Model;
using UnityEngine;
using UnityEngine.UI;

namespace EvneTec.ForgingFighters.UI
{
    public abstract class BattleListItemUI : MonoBehaviour
    {
        public Toggle Toggle;
        public abstract IBattleItemModel Model { get; set; }
    }
}

/*
 * At Start, finds the virtual good whose shortcode equals this component's Shortcode in the game's
 * property list. It hands that good to the overridable SetupItem, which fills whichever of the
 * name and description labels are assigned. If no good matches, it logs the shortcode and leaves
 * the labels untouched.
 */
using EvneTec.ForgingFighters.Core;
using EvneTec.ForgingFighters.ErrorHandling;
using EvneTec.ForgingFighters.Model;
using EvneTec.Infra.Singleton;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace EvneTec.ForgingFighters.Market.UI
{
    public class VirtualGoodButton : MonoBehaviour
    {
        public string Shortcode;
        public TextMeshProUGUI NameLabel;
        public TextMeshProUGUI DescriptionLabel;

        void Start()
        {
            var game = SimpleSingleton<Game>.Instance;
            
            var item = Find(game.Properties.Model.VirtualGoods.Items);

            if(item == null)
            {
                Debug.Log("Item not found: "+Shortcode);
                return;
            }

            SetupItem(item);
        }

        /// <summary>
        /// Linear search that returns the first match, so later duplicates are ignored; returns
        /// null when nothing matches.
        /// </summary>
        VirtualGoodModel Find(VirtualGoodModel[] virtualGoods)
        {
            foreach (var item in virtualGoods)
            {
                if(item.Shortcode == Shortcode)
                    return item;
            }
            
            return null;
        }

        /// <summary>
        /// Subclasses override this to show more and call the base first; each label is filled only
        /// when it is assigned.
        /// </summary>
        protected virtual void SetupItem(VirtualGoodModel item)
        {
            if(NameLabel != null)
                NameLabel.text = item.Name;

            if(DescriptionLabel != null)
                DescriptionLabel.text = item.Description;
        }
    }
}

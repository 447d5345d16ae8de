/*
 * Defines an asset, made in the editor, that lists store products and offers a lookup by id. Only
 * Id and Icon are serialized into the asset; the other CatalogProduct fields are filled at runtime
 * and are never saved.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

namespace EvneTec.ForgingFighters.Store
{
    [Serializable]
    public class CatalogProduct
    {
        public string Id;
        public Sprite Icon;
        /// <summary>
        /// These fields are excluded from Unity serialization, so they start at their defaults on
        /// each load and cannot be edited in the inspector.
        /// </summary>
        [NonSerialized]
        public ProductType Type;
        [NonSerialized]
        public string GooglePlayId;
        [NonSerialized]
        public string Name;
        [NonSerialized]
        public string Price;
        [NonSerialized]
        public int Amount;
    }

    [CreateAssetMenu(fileName = "ProductCatalog", menuName = "Forging Fighters/Shop/Product Catalog")]
    public class ProductCatalog : ScriptableObject
    {
        public CatalogProduct[] Products;

        /// <summary>
        /// A linear scan that returns the first product whose id is equal, or null when none
        /// matches.
        /// </summary>
        public CatalogProduct FindById(string id) {
            foreach (var p in Products)
            {
                if (p.Id == id) return p;
            }

            return null;
        }
    }
}

// Stand-in for UnityEngine.U2D's SpriteAtlas: a list of placeholder sprites, filled from an asset bundle's JSON.
namespace UnityEngine.U2D
{
    /// <summary>
    /// Sprites packed together. In a bundle's JSON: <c>{ "Sprites": ["gloves", "boots"] }</c>
    /// (each name becomes a placeholder sprite of the bundle).
    /// </summary>
    public class SpriteAtlas : Object
    {
        public Sprite[] Sprites;

        /// <summary>
        /// The sprite of that name, or null when the atlas has none.
        /// </summary>
        public Sprite GetSprite(string name)
        {
            if (Sprites == null)
                return null;
            foreach (var sprite in Sprites)
            {
                if (sprite != null && sprite.name == name)
                    return sprite;
            }
            return null;
        }
    }
}

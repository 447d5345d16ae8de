// Stand-in for UnityEngine.U2D's SpriteAtlas: a named list of placeholder sprites, filled from an asset bundle's JSON.
using System.Collections.Generic;

namespace UnityEngine.U2D
{
    /// <summary>
    /// Sprites packed together; <see cref="Sprites"/> holds their names (the JSON field).
    /// </summary>
    public class SpriteAtlas : Object
    {
        public string[] Sprites;

        private readonly Dictionary<string, Sprite> _sprites = new Dictionary<string, Sprite>();

        /// <summary>
        /// The sprite of that name, or null when the atlas has none.
        /// </summary>
        public Sprite GetSprite(string name)
        {
            Sprite sprite;
            if (_sprites.TryGetValue(name, out sprite))
                return sprite;
            if (Sprites == null || System.Array.IndexOf(Sprites, name) < 0)
                return null;
            sprite = Sprite.Create(null, new Rect(0, 0, 0, 0), Vector2.zero, 100f);
            sprite.name = name;
            _sprites.Add(name, sprite);
            return sprite;
        }
    }
}

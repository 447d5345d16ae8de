// Stand-in for UnityEngine's art and sound assets (Texture, Texture2D, RenderTexture, Sprite,
// AudioClip, Material): named blank placeholders; nothing is drawn or played.
namespace UnityEngine
{
    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4
    }

    /// <summary>
    /// An image of a size, with no pixels.
    /// </summary>
    public class Texture : Object
    {
        internal int _width;
        internal int _height;

        public virtual int width => _width;

        public virtual int height => _height;
    }

    public sealed class Texture2D : Texture
    {
        private Texture2D()
        {
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            _width = width;
            _height = height;
        }

        /// <summary>
        /// Nothing to copy: textures hold no pixels.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void Apply()
        {
        }
    }

    public class RenderTexture : Texture
    {
        private RenderTexture()
        {
        }

        public RenderTexture(int width, int height, int depth)
        {
            _width = width;
            _height = height;
        }

        public static RenderTexture active { get; set; }
    }

    /// <summary>
    /// A placeholder picture; make one with <c>new Sprite { name = "x" }</c> or Create.
    /// </summary>
    public sealed class Sprite : Object
    {
        /// <summary>
        /// A sprite named after the texture (if any).
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { name = texture != null ? texture.name : "", texture = texture };
        }

        public Texture2D texture { get; private set; }
    }

    /// <summary>
    /// A placeholder sound; make one with <c>new AudioClip { name = "x" }</c>.
    /// </summary>
    public sealed class AudioClip : Object
    {
    }

    /// <summary>
    /// A placeholder material; make one with <c>new Material { name = "x" }</c>.
    /// </summary>
    public class Material : Object
    {
        public Material()
        {
        }

        public Material(Material source) => name = source != null ? source.name : "";
    }
}

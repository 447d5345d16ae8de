// Stand-in for UnityEngine.UI's Graphic, MaskableGraphic and Image: colour, sprite and fill kept as state.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// A drawable UI element; only its colour is kept.
    /// </summary>
    public abstract class Graphic : UIBehaviour
    {
        private Color _color = Color.white;

        public virtual Color color
        {
            get { return _color; }
            set { _color = value; }
        }

        /// <summary>
        /// Nothing is drawn, so there is no size to fit.
        /// </summary>
        public virtual void SetNativeSize()
        {
        }
    }

    /// <summary>
    /// Base of Image and the TextMeshPro texts.
    /// </summary>
    public abstract class MaskableGraphic : Graphic
    {
    }

    /// <summary>
    /// Shows a sprite, filled to <see cref="fillAmount"/> (0..1).
    /// </summary>
    public class Image : MaskableGraphic
    {
        private float _fillAmount = 1f;

        public Sprite sprite { get; set; }

        public float fillAmount
        {
            get { return _fillAmount; }
            set { _fillAmount = Mathf.Clamp01(value); }
        }
    }
}

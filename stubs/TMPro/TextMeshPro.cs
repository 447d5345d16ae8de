// Stand-in for TextMeshPro: UI and world texts and the input field, holding their text.
using UnityEngine.UI;

namespace TMPro
{
    /// <summary>
    /// Base of the TextMeshPro texts; the text is kept as set.
    /// </summary>
    public abstract class TMP_Text : MaskableGraphic
    {
        private string _text = "";

        public virtual string text
        {
            get { return _text; }
            set { _text = value; }
        }
    }

    /// <summary>
    /// A text on a UI canvas.
    /// </summary>
    public class TextMeshProUGUI : TMP_Text
    {
    }

    /// <summary>
    /// A text placed in the world.
    /// </summary>
    public class TextMeshPro : TMP_Text
    {
    }

    /// <summary>
    /// A text box the player types into; the host sets <see cref="text"/>.
    /// </summary>
    public class TMP_InputField : Selectable
    {
        private string _text = "";

        public string text
        {
            get { return _text; }
            set { _text = value ?? ""; }
        }
    }
}

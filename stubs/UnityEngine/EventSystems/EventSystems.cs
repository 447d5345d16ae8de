// Stand-in for UnityEngine.EventSystems: the UI base behaviour and the pointer-down event the game handles.
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Base of the UI components (Graphic, Selectable, ToggleGroup).
    /// </summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
    }

    /// <summary>
    /// A press on an object; the host fills <see cref="position"/> and calls OnPointerDown.
    /// </summary>
    public class PointerEventData
    {
        public Vector2 position { get; set; }
    }

    /// <summary>
    /// Implemented by components that react to a pointer press on their object.
    /// </summary>
    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}

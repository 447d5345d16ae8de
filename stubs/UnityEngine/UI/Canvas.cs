// Stand-in for UnityEngine's Canvas and CanvasGroup (UI module): a UI root and a group's interactable state.
namespace UnityEngine
{
    /// <summary>
    /// Root of a UI tree; nothing is drawn.
    /// </summary>
    public sealed class Canvas : Behaviour
    {
    }

    /// <summary>
    /// Settings shared by the UI below it: a non-interactable group blocks the clicks of every
    /// Selectable under it (see UnityEngine.UI.Selectable.IsInteractable).
    /// </summary>
    public sealed class CanvasGroup : Behaviour
    {
        public bool interactable { get; set; } = true;
    }
}

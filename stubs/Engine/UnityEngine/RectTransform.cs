// Stand-in for UnityEngine.RectTransform of the Unity engine, which can't be had here.
namespace UnityEngine
{
    /// <summary>
    /// The transform of a UI element: its position from its anchor and its size.
    /// </summary>
    public sealed class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get; set; }

        public Vector2 sizeDelta { get; set; }
    }
}

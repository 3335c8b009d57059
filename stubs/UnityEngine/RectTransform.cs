// Stand-in for UnityEngine.RectTransform (Unity's engine is not available here): a UI transform
// with an anchored position.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get; set; }
    }
}

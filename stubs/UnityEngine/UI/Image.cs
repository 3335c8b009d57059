// Stand-in for UnityEngine.UI.Image (Unity's UI is not available here): draws nothing; keeps its
// sprite and colour.
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
}

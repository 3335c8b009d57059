// Stand-in for UnityEngine.UI.Slider (Unity's UI is not available here): keeps its value.
namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        public float value;
    }
}

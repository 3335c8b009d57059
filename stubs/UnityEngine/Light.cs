// Stand-in for UnityEngine.Light (Unity's engine is not available here): its colour.
namespace UnityEngine
{
    public class Light : Behaviour
    {
        public Color color = Color.white;
    }
}

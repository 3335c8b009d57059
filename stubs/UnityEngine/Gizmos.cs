// Stand-in for UnityEngine.Gizmos (Unity's engine is not available here): the editor's drawing;
// draws nothing.
namespace UnityEngine
{
    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }
}

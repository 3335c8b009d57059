// Stand-in for UnityEngine.MeshRenderer (Unity's engine is not available here).
namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
    }
}

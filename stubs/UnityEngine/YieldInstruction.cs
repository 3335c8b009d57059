// Stand-in for UnityEngine.YieldInstruction (Unity's engine is not available here): what a
// coroutine may yield.
namespace UnityEngine
{
    public class YieldInstruction
    {
    }
}

// Stand-in for UnityEngine.Coroutine (Unity's engine is not available here): a running coroutine.
namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal bool done;
    }
}

// Stand-in for UnityEngine.AsyncOperation (Unity's engine is not available here): a finished load.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone => true;
    }
}

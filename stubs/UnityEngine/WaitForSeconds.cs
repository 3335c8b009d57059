// Stand-in for UnityEngine.WaitForSeconds (Unity's engine is not available here): a coroutine waits
// this long in scaled time.
namespace UnityEngine
{
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }
}

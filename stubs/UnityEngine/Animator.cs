// Stand-in for UnityEngine.Animator (Unity's engine is not available here): plays no clips; keeps
// the pending triggers, readable.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public HashSet<string> PendingTriggers { get; } = new HashSet<string>();

        public void SetTrigger(string name)
        {
            PendingTriggers.Add(name);
        }

        public void ResetTrigger(string name)
        {
            PendingTriggers.Remove(name);
        }
    }
}

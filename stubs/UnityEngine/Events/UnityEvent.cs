// Stand-in for UnityEngine.Events.UnityEvent (Unity's engine is not available here): a list of
// calls, scene data's among them, that Invoke makes in order.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        private readonly List<UnityAction> _calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            _calls.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            _calls.Remove(call);
        }

        public void Invoke()
        {
            foreach (var call in _calls.ToArray())
                call();
        }
    }
}

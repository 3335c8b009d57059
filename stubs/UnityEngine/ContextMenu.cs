// Stand-in for UnityEngine.ContextMenu (Unity's engine is not available here): an editor menu entry.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ContextMenu : Attribute
    {
        public ContextMenu(string itemName)
        {
        }
    }
}

// Stand-in for UnityEngine.CreateAssetMenuAttribute (Unity's engine is not available here): an
// editor menu entry.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }
}

// Stand-in for UnityEngine.PropertyAttribute (Unity's engine is not available here): base of the
// inspector's field attributes.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public abstract class PropertyAttribute : Attribute
    {
    }
}

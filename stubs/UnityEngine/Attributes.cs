// Stand-in for UnityEngine's script attributes (Unity's engine is not available here): markers
// that the editor and serializer read; DefaultExecutionOrder and RequireComponent are obeyed.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}

// Stand-in for VContainer's InjectAttribute (the package is not available here): marks members the container fills.
using System;

namespace VContainer
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method | AttributeTargets.Constructor)]
    public sealed class InjectAttribute : Attribute
    {
    }
}

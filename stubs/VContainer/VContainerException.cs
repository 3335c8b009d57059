// Stand-in for VContainer's VContainerException (the package is not available here): a failed resolution.
using System;

namespace VContainer
{
    public class VContainerException : Exception
    {
        public readonly Type InvalidType;

        public VContainerException(Type invalidType, string message) : base(message)
        {
            InvalidType = invalidType;
        }
    }
}

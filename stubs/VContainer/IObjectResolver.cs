// Stand-in for VContainer's IObjectResolver (the package is not available here): resolves and injects registrations.
using System;

namespace VContainer
{
    public interface IObjectResolver
    {
        T Resolve<T>();
        object Resolve(Type type);
        void Inject(object instance);
    }
}

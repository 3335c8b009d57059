// Stand-in for VContainer's IContainerBuilder (the package is not available here): collects registrations.
namespace VContainer
{
    public interface IContainerBuilder
    {
        void RegisterInstance<T>(T instance);
    }
}

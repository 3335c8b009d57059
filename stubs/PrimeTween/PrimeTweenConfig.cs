// Stand-in for PrimeTween's PrimeTweenConfig (the package is not available here): settings with nothing to tune.
namespace PrimeTween
{
    public static class PrimeTweenConfig
    {
        public static void SetTweensCapacity(int capacity)
        {
        }
    }
}

// Stand-in for UnityEngine.Screen (Unity's engine is not available here): a 1920 x 1080 screen.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
    }
}

// Stand-in for UnityEngine.Application (Unity's engine is not available here): Quit raises quitting.
using System;

namespace UnityEngine
{
    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        public static event Action quitting;

        public static void Quit()
        {
            quitting?.Invoke();
        }
    }
}

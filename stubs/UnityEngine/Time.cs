// Stand-in for UnityEngine.Time (Unity's engine is not available here): the engine's frames set it.
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get; internal set; } = Engine.FrameTime;
        public static float timeScale { get; set; } = 1f;
    }
}

// Stand-in for UnityEngine.Cursor (Unity's engine is not available here): the lock state and
// visibility a script last set.
namespace UnityEngine
{
    public enum CursorLockMode
    {
        None,
        Locked,
        Confined
    }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
        public static bool visible { get; set; } = true;
    }
}

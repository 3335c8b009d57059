// Stand-in for UnityEngine.InputSystem.InputActionPhase (the Input System package is not available here).
namespace UnityEngine.InputSystem
{
    public enum InputActionPhase
    {
        Waiting,
        Started,
        Performed,
        Canceled
    }
}

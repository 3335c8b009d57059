using UnityEngine.InputSystem;

/// <summary>
/// The game's input actions, as Unity generates them from the input actions asset: one map per
/// purpose, each action a member.
/// </summary>
public class InputActions_PlayerInput : System.IDisposable
{
    public readonly PlayerMovementActions PlayerMovement = new PlayerMovementActions();
    public readonly PlayerInteractionActions PlayerInteraction = new PlayerInteractionActions();
    public readonly PlayerUIActions PlayerUI = new PlayerUIActions();

    /// <summary>
    /// Releases the actions as destroying the generated asset does: every map is disabled.
    /// </summary>
    public void Dispose()
    {
        PlayerMovement.Disable();
        PlayerInteraction.Disable();
        PlayerUI.Disable();
    }

    public class PlayerMovementActions : InputActionMap
    {
        public readonly InputAction Movement;
        public readonly InputAction Jump;
        public readonly InputAction Sprinting;

        public PlayerMovementActions() : base("PlayerMovement")
        {
            Movement = AddAction("Movement");
            Jump = AddAction("Jump");
            Sprinting = AddAction("Sprinting");
        }
    }

    public class PlayerInteractionActions : InputActionMap
    {
        public readonly InputAction Interact;
        public readonly InputAction NextMask;
        public readonly InputAction PreviousMask;

        public PlayerInteractionActions() : base("PlayerInteraction")
        {
            Interact = AddAction("Interact");
            NextMask = AddAction("NextMask");
            PreviousMask = AddAction("PreviousMask");
        }
    }

    public class PlayerUIActions : InputActionMap
    {
        public readonly InputAction Pause;

        public PlayerUIActions() : base("PlayerUI")
        {
            Pause = AddAction("Pause");
        }
    }
}

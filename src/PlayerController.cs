/*
 * Owns the one input-actions instance that the other player components read, and switches its
 * movement, interaction and UI maps together with the cursor lock and the camera's look.
 * EnableInput and DisableInput toggle only movement and interaction. Start always turns the UI map
 * on, and DisableInputFull is the one path here that turns it off.
 */
using PrimeTween;
using UnityEngine;

/// <summary>
/// The -1 order runs this component's Awake and Start ahead of default-order components, so
/// PlayerInputs exists before their Start reads it through the injected controller.
/// </summary>
[DefaultExecutionOrder(-1)]
public class PlayerController : MonoBehaviour
{
    [SerializeField] private GameObject player;
    [SerializeField] private bool activateOnStart;

    [Header("Player Camera")] [SerializeField]
    private PlayerRotation playerRotation;

    [SerializeField] private Camera playerCamera;

    public InputActions_PlayerInput PlayerInputs { get; private set; }

    private void Awake()
    {
        PlayerInputs = new InputActions_PlayerInput();
        // These are process-wide settings, so every instance of this component writes the same
        // values again.
        Application.targetFrameRate = 120;
        PrimeTweenConfig.SetTweensCapacity(1000);
    }

    private void Start()
    {
        // The UI map is enabled whatever activateOnStart says, so UI actions keep working while
        // movement is off.
        PlayerInputs.PlayerUI.Enable();
        if (activateOnStart)
            EnableInput();
        else
            DisableInput();
    }

    public GameObject GetPlayer()
    {
        return player;
    }

    public Camera GetPlayerCamera()
    {
        return playerCamera;
    }

    private void OnDestroy()
    {
        // After disabling input and disposing the actions, the cursor is left locked and hidden.
        DisableInput();
        PlayerInputs.Dispose();
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }

    public void EnableInput()
    {
        PlayerInputs.PlayerMovement.Enable();
        PlayerInputs.PlayerInteraction.Enable();
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
        // The rotation reference is optional; without it only the action maps and the cursor
        // change.
        if (!playerRotation)
            return;
        playerRotation.EnableCamera();
    }

    public void DisableInput()
    {
        PlayerInputs.PlayerMovement.Disable();
        PlayerInputs.PlayerInteraction.Disable();
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
        if (!playerRotation)
            return;
        playerRotation.DisableCamera();
    }

    public void DisableInputFull()
    {
        PlayerInputs.PlayerMovement.Disable();
        PlayerInputs.PlayerInteraction.Disable();
        // Unlike DisableInput, this also turns off the UI map, and nothing here turns it back on
        // after Start.
        PlayerInputs.PlayerUI.Disable();
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
        if (!playerRotation)
            return;
        playerRotation.DisableCamera();
    }
}

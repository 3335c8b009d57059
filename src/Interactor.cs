/*
 * Each frame casts a ray forward from the camera to find an AbstractInteractable on the
 * interaction layers and sets the cursor icon and text for it. It clears both when nothing, or an
 * inactive target, is hit. The Interact input's started event calls Interact on the current target
 * only while _canInteract is set.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using VContainer;

public class Interactor : MonoBehaviour
{
    [SerializeField] private Transform cameraTransform;
    [SerializeField] private float raycastLength;
    [SerializeField] private LayerMask interactionLayers;
    private bool _canInteract;
    private AbstractInteractable _interactable;
    private RaycastHit _hit;
    private InputAction _interactionInput;

    [Inject] private PlayerController _playerController;
    [Inject] private CursorController _cursorController;

    private void Start()
    {
        _interactionInput = _playerController.PlayerInputs.PlayerInteraction.Interact;
        // Subscribed in Start and removed in OnDestroy, so the handler does not outlive this
        // component.
        _interactionInput.started += InteractionInput;
    }

    private void Update()
    {
        // A miss within raycastLength on these layers counts as looking at nothing.
        if (!Physics.Raycast(cameraTransform.position, cameraTransform.forward, out var detectedHit, raycastLength, interactionLayers))
        {
            Reset();
            return;
        }

        // Still on the same collider while it is active: skip the lookup and cursor update.
        if (_canInteract && detectedHit.collider == _hit.collider && _interactable.Active)
        {
            return;
        }

        _hit = detectedHit;
        _interactable = detectedHit.collider.GetComponent<AbstractInteractable>();
        // An inactive target resets the cursor and target, as looking at nothing does.
        if (!_interactable.Active)
        {
            Reset();
            return;
        }
        _canInteract = true;
        UpdateCursor();
    }

    private void UpdateCursor()
    {
        if (_interactable == null)
        {
            return;
        }

        // A target without a cursor scheme leaves the cursor and its text as they were.
        if (_interactable.InteractionCursor == null)
        {
            return;
        }
        
        _cursorController.ChangeCursor(_interactable.InteractionCursor);
        _cursorController.SetText(_interactable.GetLocalizedString());
    }

    private void OnDestroy()
    {
        if (_interactionInput == null)
        {
            return;
        }
        _interactionInput.started -= InteractionInput;
    }

    public void Reset()
    {
        // Public so other code can clear the target. After a reset the next frame's raycast looks
        // the target up again if the camera is still aimed at it.
        _cursorController.Reset();
        _canInteract = false;
        _interactable = null;
    }

    private void InteractionInput(InputAction.CallbackContext ctx)
    {
        if (!_canInteract)
        {
            return;
        }

        if (_interactable == null)
        {
            return;
        }

        _interactable.Interact();
    }
}

/*
 * Keeps the collected masks and the selected one, cycling through them with the next and previous
 * inputs. AddMask appends a mask, spawns its UI entry and selects it. ChangeMask moves the index
 * with wraparound, then fires OnMaskDeselected on the old mask and OnMaskSelected on the new one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;

public class MaskController : MonoBehaviour
{
    [SerializeField] private PlayerController playerController;
    private InputAction _nextMaskInput, _previousMaskInput;
    private List<MaskOfHumanity> _masks = new List<MaskOfHumanity>();
    private int _currentMaskIndex;
    private MaskOfHumanity _currentMaskOfHumanity;
    
    [Header("UI")]
    [SerializeField] private MaskSelectionUI maskUI; 
    [SerializeField] private Transform uiRoot;

    private void Awake()
    {
        _nextMaskInput = playerController.PlayerInputs.PlayerInteraction.NextMask;
        _nextMaskInput.started += NextMaskInput;
        _previousMaskInput = playerController.PlayerInputs.PlayerInteraction.PreviousMask;
        _previousMaskInput.started += PreviousMaskInput;
    }

    private void OnDestroy()
    {
        if (_nextMaskInput != null) _nextMaskInput.started -= NextMaskInput;
        if (_previousMaskInput != null) _previousMaskInput.started -= PreviousMaskInput;
    }

    public void AddMask(MaskOfHumanity maskOfHumanity)
    {
        _masks.Add(maskOfHumanity);
        Instantiate(maskUI, uiRoot).Configure(maskOfHumanity);
        // Subtracting the new count always drives the index below zero, so the wrap picks the last
        // entry, the new mask; e.g. index 1 with three masks gives -2, which becomes 2.
        ChangeMask(-_masks.Count);
    }

    public void ChangeMask(int direction)
    {
        _currentMaskIndex += direction;
        if (_currentMaskIndex >= _masks.Count) _currentMaskIndex = 0;
        if (_currentMaskIndex < 0) _currentMaskIndex = _masks.Count - 1;

        // An empty list can leave the index at 0 or -1; returning here keeps it from being used.
        if (_masks.Count <= 0)
        {
            return;
        }
        
        // Reselecting the current mask, e.g. pressing next with one mask, fires no events.
        if (_currentMaskOfHumanity == _masks[_currentMaskIndex])
        {
            return;
        }
        
        if (_currentMaskOfHumanity != null)
        {
            _currentMaskOfHumanity?.OnMaskDeselected?.Invoke();
        }

        _currentMaskOfHumanity = _masks[_currentMaskIndex];
        _currentMaskOfHumanity?.OnMaskSelected?.Invoke();
    }

    private void NextMaskInput(InputAction.CallbackContext ctx)
    {
        ChangeMask(1);
    }

    private void PreviousMaskInput(InputAction.CallbackContext ctx)
    {
        ChangeMask(-1);
    }
}

/*
 * Toggles a pause menu from the player's Pause input action. Opening shows the canvas, disables
 * player input and freezes time; closing reverses all three.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using VContainer;

public class PauseInput : MonoBehaviour
{
    [SerializeField] private GameObject pauseCanvas;

    private bool _isOpen = false;

    [Inject] private PlayerController _playerController;
    private InputAction _pauseInput;
    
    private void Awake()
    {
        // This reads the injected PlayerController, so injection must already have happened when
        // Awake runs.
        _pauseInput = _playerController.PlayerInputs.PlayerUI.Pause;
        _pauseInput.started += PauseInputReceived;
        pauseCanvas.SetActive(false);
    }

    private void OnDestroy()
    {
        _pauseInput.started -= PauseInputReceived;
    }

    private void PauseInputReceived(InputAction.CallbackContext ctx)
    {
        if (!_isOpen)
        {
            OpenPauseMenu();
            return;
        }

        ClosePauseMenu();
    }

    public void OpenPauseMenu()
    {
        _isOpen = true;
        _playerController.DisableInput();
        pauseCanvas.SetActive(true);
        // A scale of 0 halts scaled game time until ClosePauseMenu restores it to 1.
        Time.timeScale = 0;
    }

    public void ClosePauseMenu()
    {
        _isOpen = false;
        _playerController.EnableInput();
        pauseCanvas.SetActive(false);
        Time.timeScale = 1;
    }
}

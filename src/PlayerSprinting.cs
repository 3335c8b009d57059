/*
 * Runs a stamina meter that drains while sprint and movement are both held and refills otherwise,
 * and sets PlayerMovement's speed to sprint or base every frame. A slider mirrors stamina.
 * Emptying it starts a cooldown that blocks sprinting until stamina refills to 60%.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using VContainer;

[RequireComponent(typeof(PlayerMovement))]
public class PlayerSprinting : MonoBehaviour
{
    [Header("Sprinting")] 
    [SerializeField] private float maxStamina = 1f;
    [SerializeField] private float depletionRate;
    [SerializeField] private float regainRate;
    [SerializeField] private Slider staminaUI;
    [SerializeField] private Image staminaColor;
    [SerializeField] private Color cooldownColor;
    [SerializeField] private Color normalColor;

    private PlayerMovement _playerMovement;
    private float _baseSpeed;
    private bool _sprinting;
    private bool _cooldown;
    private bool _moving;
    private float _currentStamina;
    [SerializeField] private float speedMultiplier;

    [Inject] private PlayerController _playerController;
    private InputAction _sprintInput;
    private InputAction _moveInput;

    private void Start()
    {
        _playerMovement = GetComponent<PlayerMovement>();
        _currentStamina = maxStamina;
        // The base is read once, so later changes to PlayerMovement's base multiplier are not
        // followed.
        _baseSpeed = _playerMovement.GetBaseMultiplier();
        
        _sprintInput = _playerController.PlayerInputs.PlayerMovement.Sprinting;
        _sprintInput.started += SprintInput;
        _sprintInput.canceled += SprintInput;
        
        _moveInput = _playerController.PlayerInputs.PlayerMovement.Movement;
        _moveInput.started += MoveInput;
        _moveInput.canceled += MoveInput;
    }

    private void Update()
    {
        Sprint();
    }

    private void OnDestroy()
    {
        // Both actions are assigned together in Start, so checking one covers both.
        if (_sprintInput == null)
            return;
        _sprintInput.started -= SprintInput;
        _sprintInput.canceled -= SprintInput;
        _moveInput.started -= MoveInput;
        _moveInput.canceled -= MoveInput;
    }

    private void SprintInput(InputAction.CallbackContext ctx)
    {
        _sprinting = ctx.started;
        if (ctx.started)
            _playerMovement.MultiplySpeed(speedMultiplier);
        else
            _playerMovement.MultiplySpeed(1 / speedMultiplier);
    }

    private void MoveInput(InputAction.CallbackContext ctx)
    {
        // Only started and canceled are subscribed, so this stays true from the first push until
        // the stick or keys are released.
        _moving = ctx.started;
    }

    private void Sprint()
    {
        // Clamping at the start of the frame trims last frame's overshoot past full or below empty
        // before the slider shows it.
        _currentStamina = Mathf.Clamp(_currentStamina, 0, maxStamina);
        staminaUI.value = _currentStamina / maxStamina;
        staminaColor.color = _cooldown ? cooldownColor : normalColor;
        if (!_sprinting || !_moving || _cooldown)
        {
            _currentStamina += Time.deltaTime * regainRate;
            // This runs every idle frame; SetSpeed skips it when the target is already base.
            _playerMovement.SetSpeed(_baseSpeed);
        }

        // For example, with maxStamina 1 and regainRate 0.5, recovery from empty takes 1.2 s.
        if (_cooldown && _currentStamina >= maxStamina * 0.6f)
            _cooldown = false;
        if (_cooldown) return;

        if (!_moving || !_sprinting)
            return;
        if (_currentStamina <= 0)
        {
            // Cooldown begins on the frame stamina is found empty, and refilling begins on the
            // next frame.
            _cooldown = true;
            return;
        }

        // With maxStamina 1 and depletionRate 0.25, a full bar lasts 4 s of sprinting.
        _currentStamina -= Time.deltaTime * depletionRate;
        _playerMovement.SetSpeed(_baseSpeed * speedMultiplier);
    }
}

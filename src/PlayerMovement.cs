/*
 * Pushes a Rigidbody toward a target horizontal velocity built from the Movement action in the
 * player's local frame, limiting the change each physics step. _speedMultiplier holds the
 * requested multiplier, and a half-second tween carries _speedMultiplierDelay toward it. Movement,
 * head bob and field of view read the tweened value. An attached ship's velocity is added, so
 * standing still keeps pace with the ship.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using PrimeTween;
using VContainer;

public class PlayerMovement : MonoBehaviour
{
    public bool canMove;

    [SerializeField] private float movementSpeed;

    [Inject] private PlayerController _playerController;

    private Rigidbody _shipRb;
    private Rigidbody _rb;
    private InputAction _movementInput;
    private Vector2 _moveDirection;
    private float _maxVelocityChange;
    private float _speedMultiplier = 1f;
    private float _speedMultiplierDelay;
    private Tween _speedMultiplierTween;

    private void Start()
    {
        _rb = GetComponent<Rigidbody>();
        _moveDirection = Vector2.zero;
        // This per-axis limit on velocity change per physics step is fixed here, not set in the
        // inspector.
        _maxVelocityChange = 10f;
        // The tweened value starts equal to the target, so no ramp runs on spawn.
        _speedMultiplierDelay = _speedMultiplier;
        
        _movementInput = _playerController.PlayerInputs.PlayerMovement.Movement;
        _movementInput.performed += MoveInput;
        _movementInput.canceled += MoveInput;
    }

    private void FixedUpdate()
    {
        if (!canMove)
            return;
        Move();
    }

    private void Move()
    {
        var targetVelocity = _rb.linearVelocity;
        var movementVector = new Vector3(_moveDirection.x, 0f, _moveDirection.y);
        // Normalizing removes analog magnitude and diagonal boost, so an input of (0.3, 0) still
        // gives full speed. A zero input stays zero.
        movementVector = transform.TransformDirection(movementVector).normalized * (movementSpeed * _speedMultiplierDelay);

        if (_shipRb != null)
            movementVector += _shipRb.linearVelocity;
        
        var velocityChange = movementVector - targetVelocity;
        // With a limit of 10, reaching 20 from rest takes two physics steps.
        velocityChange.x = Mathf.Clamp(velocityChange.x, -_maxVelocityChange, _maxVelocityChange);
        velocityChange.z = Mathf.Clamp(velocityChange.z, -_maxVelocityChange, _maxVelocityChange);
        // Leaving Y out of the change keeps gravity and jumps in control of vertical speed.
        velocityChange.y = 0f;

        _rb.AddForce(velocityChange, ForceMode.VelocityChange);
    }

    public void AttachToShip(Rigidbody shipRb)
    {
        // Passing null detaches, because Move adds the ship's velocity only when this field is
        // set.
        _shipRb = shipRb;
    }

    private void OnDestroy()
    {
        if (_movementInput == null)
            return;
        _movementInput.performed -= MoveInput;
        _movementInput.canceled -= MoveInput;
    }

    private void MoveInput(InputAction.CallbackContext ctx)
    {
        if (ctx.performed)
            _moveDirection = ctx.ReadValue<Vector2>();
        else
            _moveDirection = Vector2.zero;
    }

    public void MultiplySpeed(float mult)
    {
        _speedMultiplier *= mult;
        // Rounding to hundredths stops multiply-then-divide pairs from drifting; for example, 1.5
        // × (1/1.5) ≈ 1.00005 rounds back to 1.00.
        _speedMultiplier = Mathf.Round(_speedMultiplier * 100) / 100;
        var fromVal = _speedMultiplierDelay;
        // Stopping the old tween keeps two tweens from writing the value. The new tween starts
        // from the current tweened value, so the speed never snaps.
        _speedMultiplierTween.Stop();
        _speedMultiplierTween = Tween.Custom(fromVal, _speedMultiplier, 0.5f, val => _speedMultiplierDelay = val);
    }

    public void SetSpeed(float speed)
    {
        // Requests within 0.01 of the current target are ignored, so calling this every frame with
        // the same value does not restart the tween.
        if (Mathf.Abs(_speedMultiplier - speed) <= .01f)
            return;
        _speedMultiplier = speed;
        var fromVal = _speedMultiplierDelay;
        _speedMultiplierTween.Stop();
        _speedMultiplierTween = Tween.Custom(fromVal, _speedMultiplier, 0.5f, val => _speedMultiplierDelay = val);
    }

    public bool IsMoving()
    {
        return _moveDirection != Vector2.zero && canMove;
    }

    public float GetSpeedMultiplier()
    {
        return _speedMultiplierDelay;
    }

    public float GetBaseMultiplier()
    {
        return _speedMultiplier;
    }
}

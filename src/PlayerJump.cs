/*
 * Detects ground with a short raycast every frame and raises events on each ground transition. It
 * also starts jumps from the shared Jump action, but only when grounded. The buffer and coyote
 * components hook these events to call Jump outside that grounded press.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using System;
using VContainer;

public class PlayerJump : MonoBehaviour
{
    public Action Jumped;
    public Action JumpInputCalled;
    public Action OnGrounded;
    public Action OnLeftGround;

    [SerializeField] private float jumpForce;

    [Header("Ground")] [SerializeField] private Transform groundPoint;

    [SerializeField] private LayerMask groundLayer;

    [Inject] private PlayerController _playerController;

    private Rigidbody _rb;
    private InputAction _jumpInput;
    private float _variableJumpHeight;
    private float _currentForce;
    private bool _grounded;
    private int _freeJumpTokens;

    private void Start()
    {
        _rb = GetComponent<Rigidbody>();
        _jumpInput = _playerController.PlayerInputs.PlayerMovement.Jump;
        _jumpInput.started += JumpInput;
        // Cancel is subscribed, but JumpInput acts only on started contexts.
        _jumpInput.canceled += JumpInput;

        // Each landing spends one token. AddJumpToken clamps the count, so it stays 0 or 1.
        OnGrounded += () => { AddJumpToken(-1); };
    }

    private void Update()
    {
        // The 0.5-unit ray hits only groundLayer, and the state is sampled once per Update.
        var isGrounded = Physics.Raycast(groundPoint.position, Vector3.down, 0.5f, groundLayer);
        // The events fire before _grounded is updated, so a handler that calls IsGrounded still
        // sees the previous value.
        if (isGrounded && !_grounded)
            OnGrounded?.Invoke();
        if (!isGrounded && _grounded)
            OnLeftGround?.Invoke();
        _grounded = isGrounded;
    }

    private void OnDestroy()
    {
        if (_jumpInput == null)
            return;
        _jumpInput.started -= JumpInput;
        _jumpInput.canceled -= JumpInput;
    }

    private void JumpInput(InputAction.CallbackContext ctx)
    {
        if (ctx.started)
        {
            // This fires on every press before the grounded check, so listeners also learn of
            // presses made in the air.
            JumpInputCalled?.Invoke();
            if (_grounded)
                Jump();
        }
    }

    public bool IsGrounded()
    {
        return _grounded;
    }

    public void AddJumpToken(int amount)
    {
        _freeJumpTokens += amount;
        _freeJumpTokens = Math.Clamp(_freeJumpTokens, 0, 1);
    }

    public void Jump(float jumpForceMultiplier = 1f)
    {
        Jumped?.Invoke();
        // Zeroing the velocity, horizontal included, makes each jump the same height however fast
        // the body was falling. The impulse equals jumpForce times the multiplier; for example, 5
        // at ×2 gives 10.
        _rb.linearVelocity = Vector3.zero;
        _rb.AddForce(Vector3.up * (jumpForce * jumpForceMultiplier), ForceMode.Impulse);
    }
}

/*
 * Lets a press jump for coyoteTime seconds after walking off a ledge, but not after jumping off
 * it. The _jumped flag is set by a jump or by any press, and only landing clears it. That blocks a
 * second air jump and keeps the window from opening after a real jump.
 */
using UnityEngine;

[RequireComponent(typeof(PlayerJump))]
public class PlayerJumpCoyote : MonoBehaviour
{
    [SerializeField] private float coyoteTime;

    private PlayerJump _playerJump;
    private float _currentTime;
    private bool _jumped;

    private void Start()
    {
        _playerJump = GetComponent<PlayerJump>();
        _playerJump.Jumped += Jumped;
        _playerJump.JumpInputCalled += JumpInput;
        _playerJump.OnLeftGround += LeftGround;
        _playerJump.OnGrounded += Grounded;
    }

    private void Update()
    {
        if (_currentTime <= 0)
            return;
        
        _currentTime -= Time.deltaTime;
        // Landing ends the window early, so a later press cannot use the time left over.
        if (_playerJump.IsGrounded())
            _currentTime = 0;
    }

    private void Jumped()
    {
        _jumped = true;
        _currentTime = 0;
    }

    private void LeftGround()
    {
        // A jump already began this airtime, so no window opens.
        if (_jumped)
            return;
        _currentTime = coyoteTime;
    }

    private void Grounded()
    {
        _jumped = false;
        _currentTime = 0;
    }

    private void JumpInput()
    {
        if (_jumped)
            return;
        // Any press uses up the window, even one that falls outside it. PlayerJump raises this
        // event before its own grounded Jump, and the timer is zero while grounded, so no second
        // jump is added.
        _jumped = true;
        if (_currentTime > 0)
            _playerJump.Jump();
    }
}

/*
 * Remembers a jump press made in the air for bufferTime seconds, and jumps on the first frame in
 * that window when PlayerJump reports the player grounded.
 */
using UnityEngine;

[RequireComponent(typeof(PlayerJump))]
public class PlayerJumpBuffer : MonoBehaviour
{
    [SerializeField] private float bufferTime;

    private PlayerJump _playerJump;
    private float _currentTime;

    private void Start()
    {
        _playerJump = GetComponent<PlayerJump>();
        _playerJump.JumpInputCalled += JumpInput;
    }

    private void Update()
    {
        if (_currentTime <= 0)
            return;
        // The timer drops before the ground check, so a landing on the frame it goes negative
        // still jumps: 0.01 minus 0.016 still fires if grounded.
        _currentTime -= Time.deltaTime;

        if (_playerJump.IsGrounded())
        {
            _currentTime = 0;
            _playerJump.Jump();
        }
    }

    private void JumpInput()
    {
        if (_playerJump.IsGrounded())
            return;
        _currentTime = bufferTime;
    }
}

/*
 * Sways a joint while the player walks on the ground and eases it back to its rest pose when input
 * stops. The bob phase advances with PlayerMovement's smoothed speed multiplier, so the bob
 * quickens as that multiplier rises.
 */
using UnityEngine;

[RequireComponent(typeof(PlayerMovement))]
public class PlayerHeadBob : MonoBehaviour
{
    [SerializeField] private Transform joint;

    [SerializeField] private float bobSpeed = 10f;
    [SerializeField] private Vector3 bobAmount = new Vector3(.15f, .05f, 0f);

    private Vector3 _jointOriginalPos;
    private float _timer;
    private PlayerMovement _playerMovement;
    private PlayerJump _playerJump;

    private void Start()
    {
        _playerMovement = GetComponent<PlayerMovement>();
        _playerJump = GetComponent<PlayerJump>();
        _jointOriginalPos = joint.localPosition;
    }

    private void FixedUpdate()
    {
        // Returning before either branch freezes the joint where it is while movement is locked or
        // the player is airborne.
        if (!_playerMovement.canMove)
            return;
        if (_playerJump != null && !_playerJump.IsGrounded())
            return;
        if (_playerMovement.IsMoving())
        {
            // For example, a 0.02 s step with bobSpeed 10 and multiplier 1.5 advances the phase by
            // 0.3 radians.
            _timer += Time.fixedDeltaTime * bobSpeed * _playerMovement.GetSpeedMultiplier();
            // X follows sin(t). Y uses (sin(2t−π/2)+1)/2, which stays in 0..1 and runs at twice
            // the rate, so the joint dips twice per side-to-side sway and starts at rest height
            // when t is 0.
            joint.localPosition = new Vector3(
                _jointOriginalPos.x + Mathf.Sin(_timer) * bobAmount.x,
                _jointOriginalPos.y + (Mathf.Sin(2f * _timer - Mathf.PI / 2) + 1) / 2 * bobAmount.y,
                _jointOriginalPos.z + Mathf.Sin(_timer) * bobAmount.z
            );
        }
        else
        {
            // Resetting the phase makes the next walk start from the rest pose, not from mid-sway.
            _timer = 0;
            // Inside FixedUpdate, Time.deltaTime returns the fixed step, so each step closes
            // bobSpeed×step of the gap; 10×0.02 closes 20%.
            joint.localPosition = new Vector3(
                Mathf.Lerp(joint.localPosition.x, _jointOriginalPos.x, Time.deltaTime * bobSpeed),
                Mathf.Lerp(joint.localPosition.y, _jointOriginalPos.y, Time.deltaTime * bobSpeed),
                Mathf.Lerp(joint.localPosition.z, _jointOriginalPos.z, Time.deltaTime * bobSpeed)
            );
        }
    }
}

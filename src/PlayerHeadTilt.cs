/*
 * Reads the shared Movement action's horizontal axis as a roll target, and Update eases from the
 * captured angles toward it. The ease timer gains four per second and clamps at one, so each
 * change settles in a quarter second. Each press or release restarts the ease from the current
 * angle.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using VContainer;

/// <summary>
/// Rolls the target around z against sideways input, easing from the angles captured when the press
/// began or ended.
/// </summary>
public class PlayerHeadTilt : MonoBehaviour
{
    [SerializeField] private Transform target;
    [SerializeField] private float sideTiltAmount = 0f;

    private Vector2 _moveDirection;
    private Vector3 _originAngles;

    [Inject] private PlayerController _playerController;
    private InputAction _movementInput;
    private float _smoothTimer;

    private void Start()
    {
        _moveDirection = Vector2.zero;
        _movementInput = _playerController.PlayerInputs.PlayerMovement.Movement;
        _movementInput.started += MoveInput;
        _movementInput.performed += MoveInput;
        _movementInput.canceled += MoveInput;

        // X and Y are written back from these captured angles every frame, so other code that
        // turns the target on those axes is overwritten.
        _originAngles = target.localEulerAngles;
    }

    private void Update()
    {
        _smoothTimer += Time.deltaTime * 4;
        // Once the timer reaches 1, the angle holds at the target until the next callback resets
        // it.
        _smoothTimer = Mathf.Clamp01(_smoothTimer);

        // For example, sideTiltAmount 5 with full right input gives −5 degrees. LerpAngle takes
        // the short way around, so 350 to 10 passes through 0.
        var toAngle = new Vector3(_originAngles.x, _originAngles.y, sideTiltAmount * -_moveDirection.x);
        target.localEulerAngles = new Vector3(_originAngles.x, _originAngles.y, Mathf.LerpAngle(_originAngles.z, toAngle.z, _smoothTimer));
    }

    private void OnDestroy()
    {
        // The action is null if Start never ran, so there is nothing to unsubscribe.
        if (_movementInput == null)
            return;
        _movementInput.started -= MoveInput;
        _movementInput.performed -= MoveInput;
        _movementInput.canceled -= MoveInput;
    }

    private void MoveInput(InputAction.CallbackContext ctx)
    {
        if (ctx.started)
        {
            _smoothTimer = 0;
            _originAngles = target.localEulerAngles;
        }

        // A started callback is not performed, so it also takes the else branch and leaves the
        // direction zero until the performed callback delivers the value.
        if (ctx.performed)
            _moveDirection = ctx.ReadValue<Vector2>();
        else
        {
            _moveDirection = Vector2.zero;
            _smoothTimer = 0;
            _originAngles = target.localEulerAngles;
        }
    }
}

/*
 * Turns the body for yaw and the camera for pitch from legacy mouse axes each frame. It widens the
 * field of view while moving above base speed, and can slerp the body toward a follow target.
 * DisableCamera clears the flag that gates Update, which stops look, FOV and follow together.
 */
using UnityEngine;

public class PlayerRotation : MonoBehaviour
{
    [Header("Stats")] [SerializeField] private float fieldOfView = 75f;

    [SerializeField] private float mouseSensitivity = 2;
    [SerializeField] private float maxLookAngle = 50f;
    /// <summary>
    /// Zero or below turns off the yaw clamp.
    /// </summary>
    public float maxYawAngle = -1f;

    [SerializeField] private bool cameraCanMove = true;

    [Header("References")] [SerializeField]
    private Camera playerCamera;

    [SerializeField] private Transform playerBody;
    [SerializeField] private GameObject crosshairUI;
    [SerializeField] private bool invertCamera;

    [Header("Movement")] [SerializeField] private PlayerMovement playerMovement;

    private Transform _camTransform;
    private float _currentSensitivity;
    private Transform _followTarget;

    private float yaw = 0.0f;
    private float pitch = 0.0f;

    private void Start()
    {
        _camTransform = playerCamera.transform;
        _currentSensitivity = mouseSensitivity;
    }

    private void Update()
    {
        if (!cameraCanMove)
            return;
        CameraFOV();
        RotateCamera();
        FollowTarget();
    }

    private void CameraFOV()
    {
        // The multiplier counts only while moving, so standing still with sprint held keeps the
        // base field of view.
        var speedMul = playerMovement != null && playerMovement.IsMoving() ? playerMovement.GetSpeedMultiplier() : 1;
        var tempFov = fieldOfView;
        if (speedMul > 1f)
            tempFov += Mathf.Pow(speedMul, 5);
        playerCamera.fieldOfView = tempFov;
    }

    public void SetToFollow(Transform target)
    {
        _followTarget = target;
    }

    private void FollowTarget()
    {
        if (_followTarget == null)
            return;

        var targetDir = _followTarget.position - playerBody.position;
        targetDir.Normalize();

        // Each frame turns 2×deltaTime of the remaining angle. RotateCamera runs earlier in the
        // same Update and rewrites the body to (0, yaw, 0), so only the yaw from this turn carries
        // into the next frame.
        playerBody.rotation =
            Quaternion.Slerp(playerBody.rotation, Quaternion.LookRotation(targetDir), 2f * Time.deltaTime);
    }

    private void RotateCamera()
    {
        var ang = playerBody.localEulerAngles.y;
        // Mapping 0..360 to −180..180 makes the yaw clamp work around zero; for example, 350
        // becomes −10.
        ang = ang > 180 ? ang - 360 : ang;

        // Yaw is rebuilt from the body's current angle rather than stored, so turns made by follow
        // or other code persist.
        yaw = ang + Input.GetAxis("Mouse X") * _currentSensitivity;
        if (!invertCamera)
            pitch -= _currentSensitivity * Input.GetAxis("Mouse Y");
        else
            pitch += _currentSensitivity * Input.GetAxis("Mouse Y");

        // Pitch is stored in a field and builds up across frames, kept within ±maxLookAngle.
        pitch = Mathf.Clamp(pitch, -maxLookAngle, maxLookAngle);
        if (maxYawAngle > 0)
            yaw = Mathf.Clamp(yaw, -maxYawAngle, maxYawAngle);

        playerBody.localEulerAngles = new Vector3(0.0f, yaw, 0.0f);
        
        var camAngles = _camTransform.localEulerAngles;
        _camTransform.localEulerAngles = new Vector3(pitch, camAngles.y, camAngles.z);
    }

    public void Reset()
    {
        // Only pitch is stored; yaw comes from the body. Unity's editor also calls a MonoBehaviour
        // method named Reset when the component is reset.
        pitch = 0;
    }

    public void EnableCamera()
    {
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
        cameraCanMove = true;
        // Enabling activates the camera object, but DisableCamera does not deactivate it.
        playerCamera.gameObject.SetActive(true);
        if (crosshairUI != null)
            crosshairUI.SetActive(true);
    }

    public void DisableCamera()
    {
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
        cameraCanMove = false;
        if (crosshairUI != null)
            crosshairUI.SetActive(false);
    }
}

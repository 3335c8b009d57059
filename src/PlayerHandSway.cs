/*
 * Sways this transform and a crosshair with mouse motion. Each frame the mouse axes are scaled and
 * clamped into pitch and yaw offsets from the starting rotation. The rotation and the crosshair
 * position then ease toward their targets.
 */
using UnityEngine;

public class PlayerHandSway : MonoBehaviour
{
    [SerializeField] private RectTransform crosshair;
    private Quaternion initialRotation;
    private Vector3 initialCrosshairPosition;

    private Vector2 sway;
    
    [Header("Sway Settings")]
    [SerializeField] private float smooth;
    [SerializeField] private float swayMultiplier;
    [SerializeField] private float maxSway = 8f;

    void Start()
    {
        initialRotation = transform.localRotation;
        initialCrosshairPosition = crosshair.localPosition;
    }

    void Update()
    {
        var mouseXInput = Input.GetAxis("Mouse X");
        var mouseYInput = Input.GetAxis("Mouse Y");

        // Mouse Y drives negated pitch and Mouse X drives yaw; e.g. a multiplier of 2 and an input
        // of 5 give 10, which is clamped to maxSway 8.
        sway.x = Mathf.Clamp(-mouseYInput * swayMultiplier, -maxSway, maxSway);
        sway.y = Mathf.Clamp(mouseXInput * swayMultiplier, -maxSway, maxSway);

        var rotationX = Quaternion.AngleAxis(sway.x, Vector3.right);
        var rotationY = Quaternion.AngleAxis(sway.y, Vector3.up);
        var targetRotation = initialRotation * rotationX * rotationY;

        transform.localRotation = Quaternion.Slerp(transform.localRotation, targetRotation, Time.deltaTime * smooth);

        // The crosshair offset swaps the pair into screen x and y at ten units per degree, and it
        // eases at half the rotation rate.
        var crosshairSway = new Vector3(sway.y, sway.x, 0) * 10f;
        var targetCrosshairPosition = initialCrosshairPosition + crosshairSway;

        crosshair.localPosition = Vector3.Lerp(crosshair.localPosition,
            targetCrosshairPosition, Time.deltaTime * (smooth * 0.5f));
    }
}

/*
 * Each LateUpdate turns this object toward the main camera, flattening the direction so the target
 * rotation has no tilt. It eases toward that rotation at rotationSpeed times the frame time.
 */
using UnityEngine;

public class SmoothLookAtCamera : MonoBehaviour
{
    [SerializeField] private float rotationSpeed = 2f;
    
    private Transform _camTransform;

    private void Start()
    {
        if (Camera.main != null)
        {
            _camTransform = Camera.main.transform;
        }
    }

    private void LateUpdate()
    {
        var targetDirection = _camTransform.position - transform.position;

        targetDirection.y = 0;
        targetDirection.Normalize();

        transform.rotation = Quaternion.Slerp(
            transform.rotation,
            Quaternion.LookRotation(targetDirection),
            rotationSpeed * Time.deltaTime
        );
    }
}

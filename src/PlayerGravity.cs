/*
 * Adds extra downward motion whenever no ground lies within half a unit below groundPoint. Each
 * frame it moves the rigidbody by gravity.y times fallMultiplier times the frame time.
 */
using UnityEngine;

public class PlayerGravity : MonoBehaviour
{
    [SerializeField] private float fallMultiplier = 2.5f;
    [SerializeField] private Transform groundPoint;
    [SerializeField] private LayerMask groundLayer;
    private Rigidbody _rb;

    private void Start()
    {
        _rb = GetComponent<Rigidbody>();
    }

    private void Update()
    {
        if (Physics.Raycast(groundPoint.position, Vector3.down, 0.5f, groundLayer))
        {
            return;
        }

        _rb.MovePosition(_rb.position + Vector3.up * Physics.gravity.y * fallMultiplier * Time.deltaTime);
    }
}

/*
 * Keeps a bridge's collider and visibility in step with one flag. Awake applies the inspector
 * value, and Toggle flips it.
 */
using UnityEngine;

public class InvisibleBridge : MonoBehaviour
{
    [SerializeField] private bool active;
    [SerializeField] private InvisibleObject invisibleObject;
    [SerializeField] private Collider col;

    private void Awake()
    {
        ShowBridge();
    }

    public void Toggle()
    {
        active = !active;
        ShowBridge();
    }

    private void ShowBridge()
    {
        // The collider follows the flag, so a hidden bridge has no collision.
        col.enabled = active;

        if (active)
        {
            invisibleObject.Show();
        }
        else
        {
            invisibleObject.Hide();
        }
    }
}

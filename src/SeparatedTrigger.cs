using UnityEngine;

/// <summary>
/// This script makes the handling of triggers easier, by separating on and exit
/// </summary>

public class SeparatedTrigger : MonoBehaviour
{
    [SerializeField] private MonoBehaviour handler;

    private ITriggerEnterHandler _enterHandler;
    private ITriggerExitHandler _exitHandler;

    [ReadOnlyField][SerializeField] private bool enterHandling;
    [ReadOnlyField][SerializeField] private bool exitHandling;

    // Initialises the handlers
    private void Awake()
    {
        // Either cast may yield null, because the handler can implement one or both interfaces.
        // The trigger callbacks then skip the missing side.
        _enterHandler = handler as ITriggerEnterHandler;
        _exitHandler = handler as ITriggerExitHandler;
    }

    // Check to see if handler has a method only for enter trigger
    private void OnTriggerEnter(Collider other)
    {
        _enterHandler?.OnTriggerEnter(other);
    }

    // Check to see if handler has a method only for exit trigger
    private void OnTriggerExit(Collider other)
    {
        _exitHandler?.OnTriggerExit(other);
    }

    // This method checks if the current handler has correct methods for the trigger. If not, the handler field
    // becomes empty.
    private void OnValidate()
    {
        bool valid = false;

        // The flags are cleared, then set here to mirror which interfaces the assigned handler
        // supports.
        enterHandling = exitHandling = false;
        if (handler is ITriggerEnterHandler)
        {
            enterHandling = true;
            valid = true;
        }
        if (handler is ITriggerExitHandler)
        {
            exitHandling = true;
            valid = true;
        }

        if (valid) return;

        // A component implementing neither interface is dropped, so only usable handlers stay
        // assigned in the Inspector.
        handler = null;
    }
}

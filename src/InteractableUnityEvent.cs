/*
 * Interaction that invokes a serialized UnityEvent. When oneTimeOnly is set, the flag recorded
 * after the first invocation makes later calls return early.
 */
using UnityEngine;
using UnityEngine.Events;

public class InteractableUnityEvent : AbstractInteractable
{
    [SerializeField] private UnityEvent interactionEvent;
    [SerializeField] private bool oneTimeOnly;
    private bool _interacted;

    public override void DoInteraction()
    {
        if (oneTimeOnly && _interacted)
        {
            return;
        }
        interactionEvent?.Invoke();
        _interacted = true;
    }
}

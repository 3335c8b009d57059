/*
 * Base class for objects the player can use. Interact runs the subclass's DoInteraction only while
 * Active is true. It also exposes a cursor scheme and a localized name for the hover UI.
 */
using UnityEngine;
using UnityEngine.Localization;

public abstract class AbstractInteractable : MonoBehaviour
{
    [Header("Cursor UI")]
    public CursorScheme InteractionCursor;

    [SerializeField] private LocalizedString InteractionName;
    public bool Active { get; private set; } = true;

    public abstract void DoInteraction();
    public void SetActiveState(bool active) => Active = active;
    public void Interact()
    {
        if (!Active)
        {
            return;
        }
        DoInteraction();
    }

    public string GetLocalizedString() => InteractionName.GetLocalizedString();
}

/*
 * Toggles a GameObject with its mask. With activeOnMask set, the object is active only while the
 * mask is selected; otherwise it is active only while the mask is not selected. Awake applies the
 * unselected state.
 */
using UnityEngine;

public class MaskedObjectActivity : MonoBehaviour
{
    [SerializeField] private bool activeOnMask;
    [SerializeField] private MaskOfHumanity maskOfHumanity;
    [SerializeField] private GameObject maskedObject;

    private void Awake()
    {
        maskOfHumanity.OnMaskSelected += Show;
        maskOfHumanity.OnMaskDeselected += Hide;
        Hide();
    }

    private void OnDestroy()
    {
        maskOfHumanity.OnMaskSelected -= Show;
        maskOfHumanity.OnMaskDeselected -= Hide;
    }

    private void Show()
    {
        maskedObject.SetActive(activeOnMask);
    }

    private void Hide()
    {
        maskedObject.SetActive(!activeOnMask);
    }
}

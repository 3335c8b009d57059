/*
 * Adds its mask to the injected MaskController on the first PickUp call only, then plays the
 * pickup sound and the animation trigger.
 */
using UnityEngine;
using VContainer;

public class MaskPickUp : MonoBehaviour
{
    [SerializeField] private MaskOfHumanity maskOfHumanity;
    [SerializeField] private Animator anim;
    [SerializeField] private AudioSource maskPickUpSound;

    private bool _pickedUp;
    [Inject] private MaskController _maskController;

    public void PickUp()
    {
        if (_pickedUp)
        {
            return;
        }
        
        _pickedUp = true;
        _maskController.AddMask(maskOfHumanity);
        maskPickUpSound.Play();
        anim.SetTrigger("PickUp");
    }
}

/*
 * Activating the statue toggles the linked bridge, plays a sound-wave effect and two sounds, and
 * turns the graphic 90 degrees about Y over one second.
 */
using PrimeTween;
using UnityEngine;

public class CroakStatue : MonoBehaviour
{
    [SerializeField] private BridgeManager bridgeManager;
    [SerializeField] private ParticleSystem soundWave;
    [SerializeField] private Transform gfx;

    [SerializeField] private AudioSource woodTurningSound;
    [SerializeField] private AudioSource frogCroakingSound;

    private bool _activating = false;

    public void Activate()
    {
        // Calls made while the turn is running are ignored; the flag clears in the tween's
        // completion callback.
        if (_activating) return;
        _activating = true;

        bridgeManager.Toggle();

        soundWave.Play();
        woodTurningSound.Play();
        frogCroakingSound.Play();

        Vector3 rotationOffset = new Vector3(0f, 90f, 0f);
        Tween.LocalRotation(gfx, Quaternion.Euler(gfx.localEulerAngles + rotationOffset),
            duration: 1f).OnComplete(() => _activating = false);
    }
}

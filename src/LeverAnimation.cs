/*
 * Flips a lever between two poses on each Toggle. It plays the sound and tweens the lever's local
 * rotation over half a second; odd toggles go down and even toggles go up.
 */
using UnityEngine;
using PrimeTween;

public class LeverAnimation : MonoBehaviour
{
    [SerializeField] private Transform lever;
    [SerializeField] private Transform leverUp, leverDown;
    [SerializeField] private AudioSource leverAudio;
    private bool _toggled;

    public void Toggle()
    {
        _toggled = !_toggled;
        leverAudio.Play();
        if (_toggled)
        {
            GoDown();
        }
        else
        {
            GoUp();
        }
    }

    private void GoUp()
    {
        Tween.LocalRotation(lever, leverUp.localRotation, 0.5f);
    }

    private void GoDown()
    {
        Tween.LocalRotation(lever, leverDown.localRotation, 0.5f);
    }
}

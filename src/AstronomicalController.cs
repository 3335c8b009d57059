/*
 * Turns one ring of a dial puzzle a quarter step per call. It tracks the step modulo 4 and tells
 * an AstronomicalMap whether the ring now sits on its required step. The map decides when enough
 * rings match.
 */
using PrimeTween;
using UnityEngine;

public class AstronomicalController : MonoBehaviour
{
    [SerializeField] private int rotationsRequired;
    [SerializeField] private Transform ring;
    [SerializeField] private Transform gear;
    [SerializeField] private AudioSource useSound;
    [SerializeField] private AstronomicalMap map;

    private int _currentRotation;
    private bool _rotating;

    public void Rotate()
    {
        if (map.Activated)
            return;
        
        if (_rotating)
            return;

        _rotating = true;
        useSound.Play();
        
        _currentRotation += 1;
            
        // Steps run from 0 to 3, one for each 90° turn, so rotationsRequired can only match when
        // it is in that range.
        if (_currentRotation >= 4)
        {
            _currentRotation = 0;
        }

        // Example with rotationsRequired at 2: the first press gives step 1 and a removal, the
        // second gives step 2 and an add, and the third removes it again.
        if (_currentRotation == rotationsRequired)
        {
            map.Add(this);
        }
        else
        {
            map.Remove(this);
        }

        var gearToSet = new Vector3(0, 0, 90);
        Tween.LocalRotation(gear, Quaternion.Euler(gear.localEulerAngles + gearToSet), 0.5f);

        var ringToSet = new Vector3(0, 90, 0);
        // Only the ring tween clears the busy flag. Both tweens last 0.5 s, so the next press
        // waits for the full turn and starts from settled angles.
        Tween.LocalRotation(ring, Quaternion.Euler(ring.localEulerAngles + ringToSet), 0.5f)
            .OnComplete(() => _rotating = false);
    }
}

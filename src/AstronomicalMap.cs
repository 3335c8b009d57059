/*
 * Collects the controllers that report being on their target step. The first time the count
 * reaches requiredAmount, it activates the portal, plays effects and fires the "Activate" animator
 * trigger. After that, both Add and Remove are ignored.
 */
using System.Collections.Generic;
using UnityEngine;

public class AstronomicalMap : MonoBehaviour
{
    public bool Activated { get; private set; }
    
    [SerializeField] private int requiredAmount;
    [SerializeField] private Portal portal;
    [SerializeField] private ParticleSystem activationParticles;
    [SerializeField] private AudioSource activationSound;
    [SerializeField] private Animator anim;
    
    private List<AstronomicalController> _currentRings = new List<AstronomicalController>();

    public void Add(AstronomicalController controller)
    {
        if (Activated)
            return;
        
        _currentRings.Add(controller);

        // Activation needs the count to equal requiredAmount exactly; with 3 required, the third
        // matching ring triggers it.
        if (_currentRings.Count != requiredAmount)
            return;

        Activated = true;
        
        portal.Activate();
        activationParticles.Play();
        activationSound.Play();
        anim.SetTrigger("Activate");
    }

    public void Remove(AstronomicalController controller)
    {
        if (Activated)
            return;
        
        // Removing a controller that was never added leaves the list unchanged.
        _currentRings.Remove(controller);
    }
}

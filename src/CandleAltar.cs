/*
 * Sums the values sent by candles. When the running total first equals amountRequired, it plays
 * the optional effects, activates the portal and sets a dialogue variable to true; later calls are
 * ignored.
 */
using Lifty.DialogueSystem;
using UnityEngine;

public class CandleAltar : MonoBehaviour
{
    [SerializeField] private int amountRequired;
    [SerializeField] private Portal portal;
    
    [SerializeField] private ParticleSystem activationParticles;
    [SerializeField] private AudioSource activationSound;
    
    [SerializeField] private string dialogueVariable = "%PF_CANDLE_SOLVED%";

    private int _currentAmount;
    private bool _activated;
    
    public void Add(int amount)
    {
        if (_activated)
            return;
        
        _currentAmount += amount;

        // Only an exact match counts. With 5 required, candles worth 2 and 3 activate it, but
        // lighting another worth 1 gives 6, which waits until the total returns to 5.
        if (_currentAmount != amountRequired)
            return;

        _activated = true;

        if (activationParticles)
            activationParticles.Play();
        
        if (activationSound)
            activationSound.Play();

        portal.Activate();
        DialogueGraphController.Instance.SetVariableValue(dialogueVariable, true);
    }
}

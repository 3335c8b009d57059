/*
 * A toggleable candle. Each switch adds or subtracts its amountGiven on the CandleAltar and starts
 * or stops its fire particles and optional light, playing the same sound both ways.
 */
using System.Collections.Generic;
using UnityEngine;

public class Candle : MonoBehaviour
{
    [SerializeField] private int amountGiven;
    [SerializeField] private CandleAltar altar;
    
    [SerializeField] private AudioSource candleLightSound;

    [SerializeField] private List<ParticleSystem> fireParticles;
    [SerializeField] private GameObject light;

    /// <summary>
    /// The altar total starts at zero and changes only through Toggle, so it does not count candles
    /// serialized as already lit.
    /// </summary>
    [SerializeField] private bool active;

    public void Toggle()
    {
        active = !active;

        if (active)
        {
            altar.Add(amountGiven);
            ShowParticles();
        }
        else
        {
            altar.Add(-amountGiven);
            HideParticles();
        }
    }

    private void ShowParticles()
    {
        foreach (var particle in fireParticles)
        {
            particle.Play();
        }

        if (light)
            light.SetActive(true);
        
        candleLightSound.Play();
    }

    private void HideParticles()
    {
        foreach (var particle in fireParticles)
        {
            particle.Stop();
        }

        if (light)
            light.SetActive(false); 
        
        candleLightSound.Play();
    }
}

/*
 * Holds the spheres that register themselves. When UpdateState finds every sphere active, it
 * activates the portal once, plays a completion sound and freezes all spheres so they no longer
 * toggle.
 */
using System.Collections.Generic;
using UnityEngine;

public class LogicGate : MonoBehaviour
{
    [SerializeField] private Portal portal;
    
    [SerializeField] private AudioSource completionSound;
    
    private List<LogicGateSphere> _spheres = new List<LogicGateSphere>();

    private bool _activated;
    
    public void Add(LogicGateSphere sphere)
    {
        _spheres.Add(sphere);
    }

    public void UpdateState()
    {
        if (_activated)
            return;
        
        // Returns at the first inactive sphere; with no registered spheres the loop is empty and
        // the gate activates.
        foreach (var sphere in _spheres)
        {
            if (!sphere.Active)
                return;
        }

        _activated = true;
        
        portal.Activate();
        
        completionSound.Play();

        foreach (var sphere in _spheres)
        {
            sphere.Freeze();
        }
    }
}

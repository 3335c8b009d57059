/*
 * Records up to four actor buttons in the order their presses finish. When all four slots are
 * filled, it checks that the actor in slot n has turn n. A mismatch empties the order, raises
 * ResetTheatre and plays a failure sound; a full match activates the portal, sets a dialogue
 * variable and fades in the audience.
 */
using System;
using PrimeTween;
using UnityEngine;
using Lifty.DialogueSystem;

public class Theatre : MonoBehaviour
{
    public Action ResetTheatre;
    
    [SerializeField] private Portal portal;
    [SerializeField] private Renderer audience;
    [SerializeField] private AudioSource audienceSound;
    [SerializeField] private AudioSource activatedSound;
    [SerializeField] private AudioSource failedSound;
    
    private static readonly int InvisibleObjectFade = Shader.PropertyToID("_Intensity");
    /// <summary>
    /// Four slots fix the length of the sequence; after a reset the slots are overwritten rather
    /// than cleared.
    /// </summary>
    private TheatreActor[] _actors = new TheatreActor[4];
    private int _currentActorIndex;
    private bool _activated;

    private void Awake()
    {
        audienceSound.volume = 0f;
        audience.sharedMaterial.SetFloat(InvisibleObjectFade, 0f);
    }

    public void AddNextActor(TheatreActor actor)
    {
        if (_activated)
            return;

        if (_currentActorIndex >= _actors.Length)
            return;
        
        _actors[_currentActorIndex] = actor;
        _currentActorIndex++;

        if (_currentActorIndex < _actors.Length)
            return;
        
        CheckTurns();
    }

    private void CheckTurns()
    {
        for (int i = 1; i <= _currentActorIndex; i++)
        {
            // Turns are 1-based, so slot 0 must hold turn 1. Pressing actors with turns 2, 1, 3, 4
            // fails on the first check.
            if (_actors[i - 1].IsRightTurn(i)) continue;
            _currentActorIndex = 0;
            ResetTheatre?.Invoke();
            failedSound.Play();
            return;
        }
        
        Activated();
    }

    private void Activated()
    {
        _activated = true;

        portal.Activate();
        activatedSound.Play();
        audienceSound.Play();
        
        DialogueGraphController.Instance.SetVariableValue("%DM_THEATRE_ACTIVATED%", true);
        
        Tween.Custom(0f, 1f, 2f, value =>
        {
            // sharedMaterial changes the material asset itself, so every renderer using it fades
            // together; the volume peaks at 0.4.
            audience.sharedMaterial.SetFloat(InvisibleObjectFade, value);
            audienceSound.volume = value * 0.4f;
        });
    }
}

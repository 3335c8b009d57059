/*
 * A press button for the theatre puzzle. Pressing moves it down once and, when the half-second
 * tween ends, hands the actor to the Theatre. The theatre's ResetTheatre event raises it again and
 * allows a new press.
 */
using PrimeTween;
using UnityEngine;

public class TheatreActor : MonoBehaviour
{
    [SerializeField] private int actorTurn;
    [SerializeField] private Theatre theatre;
    [SerializeField] private AudioSource buttonSound;
    [SerializeField] private Transform buttonGfx;
    [SerializeField] private Transform buttonUpPos;
    [SerializeField] private Transform buttonDownPos;

    private bool _activated;
    private bool _added;
    private Sequence _sequence;

    private void Awake()
    {
        // The handler stays subscribed for the object's lifetime; OnDestroy removes it so the
        // event no longer reaches this actor.
        theatre.ResetTheatre += ResetActor;
    }

    private void OnDestroy()
    {
        theatre.ResetTheatre -= ResetActor;
    }
    
    public bool IsRightTurn(int turn)
    {
        return actorTurn == turn;
    }

    public void Add()
    {
        if (_activated)
            return;

        _activated = true;

        // A reset's upward tween may still be running; it is stopped so that only one tween moves
        // the button.
        if (_sequence.isAlive)
        {
            _sequence.Stop();
        }
        
        // Registration waits for the tween to complete, so the theatre receives actors in the
        // order their tweens finish, which matches press order since all tweens last 0.5 s.
        _sequence = Sequence.Create(Tween.LocalPosition(buttonGfx, buttonDownPos.localPosition, 0.5f)
            .OnComplete(() => theatre.AddNextActor(this)));
        
        buttonSound.Play();
    }

    private void ResetActor()
    {
        _activated = false;

        if (_sequence.isAlive)
        {
            _sequence.Stop();
        }
        
        _sequence = Sequence.Create(Tween.LocalPosition(buttonGfx, buttonUpPos.localPosition, 0.5f));
    }
}

/*
 * Receives the TransitionController through VContainer method injection and forwards a scene name
 * to its PlayTransitionIn.
 */
using UnityEngine;
using VContainer;

public class TransitionCaller : MonoBehaviour
{
    TransitionController _transitionController;

    [Inject]
    public void Construct(TransitionController transitionController)
    {
        _transitionController = transitionController;   
    }

    public void TransitionScene(string scene)
    {
        _transitionController.PlayTransitionIn(scene);
    }
}

/*
 * Starts a scene transition the first time a collider tagged Player enters this trigger. The flag
 * is set before the call, so later entries return early and cannot request the transition again.
 */
using UnityEngine;

public class ChangeSceneTrigger : MonoBehaviour
{
    [SerializeField] private string sceneName;
    [SerializeField] private TransitionCaller transitionCaller;
    private bool _changedScene;

    private void OnTriggerEnter(Collider other)
    {
        if (_changedScene)
        {
            return;
        }
        
        if (!other.CompareTag("Player"))
        {
            return;
        }

        _changedScene = true;
        transitionCaller.TransitionScene(sceneName);
    }
}

using UnityEngine;

/// <summary>
/// Receives trigger exit contacts handed on by a SeparatedTrigger.
/// </summary>
public interface ITriggerExitHandler
{
    void OnTriggerExit(Collider other);
}

using UnityEngine;

/// <summary>
/// Receives trigger enter contacts handed on by a SeparatedTrigger.
/// </summary>
public interface ITriggerEnterHandler
{
    void OnTriggerEnter(Collider other);
}

/*
 * Flips every InvisibleBridge in its serialized list together, calling each one's Toggle in list
 * order.
 */
using System.Collections.Generic;
using UnityEngine;

public class BridgeManager : MonoBehaviour
{
    [SerializeField] private List<InvisibleBridge> bridges;
    
    public void Toggle()
    {
        foreach (var bridge in bridges)
        {
            bridge.Toggle();
        }
    }
}

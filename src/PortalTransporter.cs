/*
 * Teleports one PortalTraveller at a time through its Portal's linked portal. Trigger entry
 * records the traveller and its offset, and LateUpdate compares which side of the portal plane it
 * is on each frame. A change of side moves the traveller to the mirrored pose at the linked portal
 * and stops tracking it.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Portal))]
public class PortalTransporter : MonoBehaviour, ITriggerEnterHandler, ITriggerExitHandler
{
    private Portal _currentPortal;
    private Portal _linkedPortal;
    private PortalTraveller _currentTraveller;
    
    private void Awake()
    {
        _currentPortal = GetComponent<Portal>();
        // The link is read once here; if it is missing, LateUpdate returns before doing anything.
        _linkedPortal = _currentPortal.GetLinkedPortal();
    }

    private void LateUpdate()
    {
        if (_currentTraveller == null)
            return;
        
        if (_linkedPortal is null)
            return;

        var playerCamTransform = _currentTraveller.transform; 
        var offsetFromPortal = playerCamTransform.position - transform.position;
        var newSide = Math.Sign(Vector3.Dot(offsetFromPortal, transform.forward));
        // Sides are the signs of the offset along this portal's forward; a point exactly on the
        // plane gives 0, which counts as a side of its own.
        var oldSide = Math.Sign(Vector3.Dot(_currentTraveller.previousOffsetFromPortal, transform.forward));
        
        var worldMatrix = _linkedPortal.transform.localToWorldMatrix * transform.worldToLocalMatrix * playerCamTransform.localToWorldMatrix;
        
        var rot = Quaternion.Euler(0f, 180f, 0f) * worldMatrix.rotation;

        if (newSide != oldSide)
        {
            var playerPos = transform.InverseTransformPoint(_currentTraveller.transform.position);
            // The same mapping as Portal.Render in the opposite direction: the local position
            // relative to this portal is half-turned and then placed at the linked portal.
            playerPos = Quaternion.Euler(0f, 180f, 0f) * playerPos;
        
            var pos = _linkedPortal.transform.TransformPoint(playerPos);
            
            _currentTraveller.Teleport(pos, rot);
            // Once dropped, another crossing here needs a new trigger entry.
            _currentTraveller = null;
        }
        else
        {
            _currentTraveller.previousOffsetFromPortal = offsetFromPortal;
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        var traveller = other.GetComponent<PortalTraveller>();
        
        if (traveller == null)
            return;
        
        // While one traveller is tracked, any others entering are ignored.
        if (_currentTraveller != null)
            return;
        
        _currentTraveller = traveller;
        var offsetFromPortal = _currentTraveller.transform.position - transform.position;
        // Seeding the offset on entry gives LateUpdate a starting side to compare against.
        _currentTraveller.previousOffsetFromPortal = offsetFromPortal;
    }

    public void OnTriggerExit(Collider other)
    {
        if (_currentTraveller == null)
            return;
        
        var traveller = other.GetComponent<PortalTraveller>();
        
        if (traveller == null)
            return;
        
        if (_currentTraveller != traveller)
            return;

        _currentTraveller = null;
    }
}

/*
 * Shows the stencil object only while a collider tagged Player is inside this trigger. Awake hides
 * it so the frame starts with it off.
 */
using UnityEngine;

public class DomainPictureFrame : MonoBehaviour
{
    [SerializeField] private GameObject stencil;
    
    private void Awake()
    {
        stencil.SetActive(false);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (!other.CompareTag("Player"))
        {
            return;
        }
        
        stencil.SetActive(true);
    }

    private void OnTriggerExit(Collider other)
    {
        if (!other.CompareTag("Player"))
        {
            return;
        }
        
        stencil.SetActive(false);
    }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays one clip, picked at random from the list, on its AudioSource.
/// </summary>
public class RandomSound : MonoBehaviour
{
    [SerializeField] private AudioSource audioSource;
    [SerializeField] private List<AudioClip> clips;

    public void PlaySound()
    {
        if (clips.Count <= 0)
            return;
        audioSource.clip = clips[Random.Range(0, clips.Count)];
        audioSource.Play();
    }
}

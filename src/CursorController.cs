/*
 * Drives the cursor image and label from CursorScheme assets. A static scheme sets one sprite,
 * while an animated scheme starts a coroutine that steps through its frame list, either looping or
 * stopping. Reset, also run on Start, restores the default scheme with empty text.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CursorController : MonoBehaviour
{
    [SerializeField] private CursorScheme defaultScheme;

    [SerializeField] private Image cursorImage;
    [SerializeField] private TMP_Text cursorText;

    private CursorScheme _currentScheme;

    private void Start()
    {
        Reset();
    }

    public void Reset()
    {
        StopAllCoroutines();
        ChangeCursor(defaultScheme);
        SetText("");
    }

    public void ChangeCursor(CursorScheme newScheme)
    {
        _currentScheme = newScheme;

        // Stopping coroutines here keeps an earlier animation from later overwriting the static
        // sprite.
        if (!_currentScheme.animated)
        {
            StopAllCoroutines();
            cursorImage.sprite = _currentScheme.cursorSprite;
            return;
        }

        Animate();
    }

    public void SetText(string text)
    {
        cursorText.SetText(text);
    }

    // Starts the animation coroutine
    private void Animate()
    {
        StopAllCoroutines();
        StartCoroutine(CursorAnimation());
    }

    // Coroutine for the animation
    private IEnumerator CursorAnimation()
    {
        // An empty frame list leaves the current sprite unchanged.
        if (_currentScheme.cursorAnimation.Count <= 0) yield break;
        
        int index = 0;
        int maxLength = _currentScheme.cursorAnimation.Count;
        WaitForSeconds waitTime = new WaitForSeconds(_currentScheme.animationStepTime);
        while (true)
        {
            // With 3 frames and looping off, frames 0, 1 and 2 show and the coroutine ends after
            // the last wait, leaving frame 2; with looping on, the index wraps back to 0.
            if (index >= maxLength)
            {
                if (!_currentScheme.looping) yield break;
                
                index = 0;
            }

            cursorImage.sprite = _currentScheme.cursorAnimation[index++];
            
            yield return waitTime;
        }
    }
}

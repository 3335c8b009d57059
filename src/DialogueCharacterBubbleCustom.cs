/*
 * Dialogue bubble that plays the Appear and Disappear animator triggers around a typewriter
 * component. With a zero or negative printer delay, Show sets the whole phrase and stores the data
 * and callback. EndPhrase, wired to the typewriter's text-shown event in Awake, then waits
 * PhraseTime and invokes that callback. A positive delay uses the PrintTextData coroutine instead.
 * Hide starts the typewriter's disappearing text.
 */
using System;
using System.Collections;
using Febucci.UI.Core;
using Lifty.DialogueSystem;
using UnityEngine;

public class DialogueCharacterBubbleCustom : DialogueCharacterBubbleBase
{
    [Header("Custom")]
    [SerializeField] private TypewriterCore typewriterCore;
    [SerializeField] private Animator animator;
    private DialogueTextData _savedTextData;
    private Action _savedAction;
    protected bool _active;

    private void Awake()
    {
        typewriterCore.onTextShowed.AddListener(EndPhrase);
    }

    public override void Show(DialogueTextData textData, Action callback)
    {
        // Cancels any pending print or end-of-phrase wait, so a new phrase replaces the old one
        // instead of running alongside it.
        StopAllCoroutines();

        if (!_active)
        {
            _active = true;
            animator.ResetTrigger("Disappear");
            animator.SetTrigger("Appear");
            typewriterCore.StopDisappearingText();
        }

        if (printerDelay <= 0f)
        {
            textUI.SetText(textData.Phrase);
            _savedTextData = textData;
            _savedAction = callback;
            return;
        }
        StartCoroutine(PrintTextData(textData, callback));
    }

    private void EndPhrase()
    {
        StartCoroutine(EndPhraseDelay(_savedTextData, _savedAction));
    }

    private IEnumerator EndPhraseDelay(DialogueTextData textData, Action callback)
    {
        yield return new WaitForSeconds(textData.PhraseTime);
        callback?.Invoke();
    }

    public override void Hide()
    {
        if (_active)
        {
            _active = false;
            animator.SetTrigger("Disappear");
        }
        StopAllCoroutines();
        typewriterCore.StartDisappearingText();
    }
}

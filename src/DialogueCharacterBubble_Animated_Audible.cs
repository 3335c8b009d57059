/*
 * Extends the animated bubble with a printer sound. After the appear animation time it reveals the
 * phrase letter by letter, pausing longer after punctuation. A random sound plays only every few
 * letters. When the phrase is complete it waits PhraseTime and calls back.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text.RegularExpressions;
using RichTextSubstringHelper;
using Lifty.DialogueSystem;
using UnityEngine;

public class DialogueCharacterBubble_Animated_Audible : DialogueCharacterBubble_Animated
{
    [Header("Audio")]
    [SerializeField] private RandomSound printerAudio;
    [SerializeField] private int lettersBeforeSound;
    private int _countingLetters;
    
    protected override void Start()
    {
        base.Start();
        // Starting the counter at the threshold lets the first letter play a sound. The counter is
        // not reset between phrases.
        _countingLetters = lettersBeforeSound;
    }

    protected override IEnumerator PrintTextData(DialogueTextData textData, Action callback)
    {
        yield return new WaitForSeconds(_appearAnimationTime);

        var count = 0;
        var length = textData.Phrase.RichTextLength();
        var str = textData.Phrase;
        var visibleText = Regex.Replace(str, "<[^>]*>", "");
        textUI.text = "";
        while (count < length) {
            count++;
            textUI.text = str.RichTextSubString(count);
            var character = visibleText[count - 1];
            PlayPrinterSound();
            ++_countingLetters;
            yield return new WaitForSeconds(printerDelay);
            if (",-:;".Contains(character)) yield return new WaitForSeconds(printerDelay * 5);
            if ("?.!".Contains(character)) yield return new WaitForSeconds(printerDelay * 10);
        }
        yield return new WaitForSeconds(textData.PhraseTime);
        callback?.Invoke();
    }

    private void PlayPrinterSound()
    {
        if (_countingLetters < lettersBeforeSound)
        {
            return;
        }
        printerAudio?.PlaySound();
        // Setting -1 here, plus the increment after each letter, spaces sounds lettersBeforeSound
        // + 1 letters apart; e.g. a value of 2 plays on letters 1, 4 and 7.
        _countingLetters = -1;
    }
}

using System;
using System.Collections;
using System.Linq;
using RichTextSubstringHelper;
using Lifty.DialogueSystem;
using UnityEngine;

public class DialogueCharacterBubbleBase_RichText : DialogueCharacterBubbleBase
{
    /// <summary>
    /// Reveals one visible character per delay, skipping rich-text tags, then waits PhraseTime
    /// before the callback.
    /// </summary>
    protected override IEnumerator PrintTextData(DialogueTextData textData, Action callback)
    {
        var count = 0;
        var length = textData.Phrase.RichTextLength();
        var str = textData.Phrase;
        var visibleText = System.Text.RegularExpressions.Regex.Replace(str, "<[^>]*>", "");
        textUI.text = "";
        while (count < length) {
            count++;
            textUI.text = str.RichTextSubString(count);
            var cara = visibleText[count - 1];
            yield return new WaitForSeconds(printerDelay);
            // Commas and similar pause five delays extra; sentence ends pause ten.
            if (",-:;".Contains(cara)) yield return new WaitForSeconds(printerDelay * 5);
            if ("?.!".Contains(cara)) yield return new WaitForSeconds(printerDelay * 10);
        }
        yield return new WaitForSeconds(textData.PhraseTime);
        callback?.Invoke();
    }
}

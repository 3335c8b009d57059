/*
 * Reveals a dialogue phrase one visible character at a time, keeping rich text tags intact, with
 * longer pauses after punctuation. When the phrase is complete it waits PhraseTime and then
 * invokes the callback.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text.RegularExpressions;
using RichTextSubstringHelper;
using Lifty.DialogueSystem;
using UnityEngine;

public class DialogueCharacterBubbleBase_RichText : DialogueCharacterBubbleBase
{
    protected override IEnumerator PrintTextData(DialogueTextData textData, Action callback)
    {
        var count = 0;
        var length = textData.Phrase.RichTextLength();
        var str = textData.Phrase;
        var visibleText = Regex.Replace(str, "<[^>]*>", "");
        textUI.text = "";
        while (count < length) {
            count++;
            textUI.text = str.RichTextSubString(count);
            // count - 1 is the index of the character just revealed in the tag-free text, e.g.
            // count 3 reads visibleText[2].
            var character = visibleText[count - 1];
            yield return new WaitForSeconds(printerDelay);
            // A comma, dash, colon or semicolon adds five extra delays and sentence-ending marks
            // add ten; e.g. with a 0.05 delay a period waits 0.05 plus 0.5 seconds.
            if (",-:;".Contains(character)) yield return new WaitForSeconds(printerDelay * 5);
            if ("?.!".Contains(character)) yield return new WaitForSeconds(printerDelay * 10);
        }
        yield return new WaitForSeconds(textData.PhraseTime);
        callback?.Invoke();
    }
}

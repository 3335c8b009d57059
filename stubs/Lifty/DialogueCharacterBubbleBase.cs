// Stand-in for Lifty's DialogueCharacterBubbleBase (package not available here): types a phrase, then calls back.
using System;
using System.Collections;
using TMPro;
using UnityEngine;

namespace Lifty.DialogueSystem
{
    public abstract class DialogueCharacterBubbleBase : MonoBehaviour
    {
        [SerializeField] protected TMP_Text textUI;
        [SerializeField] protected float printerDelay = 0.05f;

        public virtual void Show(DialogueTextData textData, Action callback)
        {
            StopAllCoroutines();
            StartCoroutine(PrintTextData(textData, callback));
        }

        public virtual void Hide()
        {
            StopAllCoroutines();
            textUI.SetText("");
        }

        protected virtual IEnumerator PrintTextData(DialogueTextData textData, Action callback)
        {
            for (var i = 1; i <= textData.Phrase.Length; i++)
            {
                textUI.text = textData.Phrase.Substring(0, i);
                yield return new WaitForSeconds(printerDelay);
            }
            yield return new WaitForSeconds(textData.PhraseTime);
            callback?.Invoke();
        }
    }
}

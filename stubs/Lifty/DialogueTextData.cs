// Stand-in for Lifty's DialogueTextData (package not available here): a phrase and how long it stays.
using System;

namespace Lifty.DialogueSystem
{
    [Serializable]
    public class DialogueTextData
    {
        public string Phrase;
        public float PhraseTime;

        public DialogueTextData()
        {
        }

        public DialogueTextData(string phrase, float phraseTime)
        {
            Phrase = phrase;
            PhraseTime = phraseTime;
        }
    }
}

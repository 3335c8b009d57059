// Stand-in for Lifty's DialogueCharacterBubble_Animated (package not available here): adds an appear time.
using UnityEngine;

namespace Lifty.DialogueSystem
{
    public class DialogueCharacterBubble_Animated : DialogueCharacterBubbleBase
    {
        [SerializeField] protected float _appearAnimationTime = 0.25f;

        protected virtual void Start()
        {
            if (textUI != null)
                textUI.SetText("");
        }
    }
}

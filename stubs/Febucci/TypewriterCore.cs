// Stand-in for Text Animator's TypewriterCore (package not available here): shows and hides its TMP_Text letter by letter.
using RichTextSubstringHelper;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

namespace Febucci.UI.Core
{
    public class TypewriterCore : MonoBehaviour
    {
        public UnityEvent onTextShowed = new UnityEvent();
        [SerializeField] private float waitForNormalChars = 0.03f;
        private string _lastText;
        private bool _showing;
        private int _visible;
        private float _timer;

        public bool isHidingText { get; private set; }

        public void StartDisappearingText()
        {
            _showing = false;
            isHidingText = true;
            _timer = 0f;
        }

        public void StopDisappearingText() => isHidingText = false;

        private void Update()
        {
            var textUI = GetComponent<TMP_Text>();
            if (textUI.text != _lastText)
            {
                _lastText = textUI.text;
                _visible = 0;
                _timer = 0f;
                _showing = !string.IsNullOrEmpty(_lastText);
                isHidingText = false;
                textUI.maxVisibleCharacters = 0;
            }
            if (!_showing && !isHidingText)
                return;
            var target = _showing ? _lastText.RichTextLength() : 0;
            for (_timer += Time.deltaTime; _visible != target && _timer >= waitForNormalChars; _timer -= waitForNormalChars)
                _visible += _showing ? 1 : -1;
            textUI.maxVisibleCharacters = _visible;
            if (_visible != target)
                return;
            isHidingText = false;
            if (_showing)
            {
                _showing = false;
                onTextShowed.Invoke();
            }
        }
    }
}

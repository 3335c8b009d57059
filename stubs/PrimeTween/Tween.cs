// Stand-in for PrimeTween's Tween (the package is not available here): tweens driven by the engine's frames.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace PrimeTween
{
    /// <summary>
    /// Only some of PrimeTween's eases exist here.
    /// </summary>
    public enum Ease
    {
        Default,
        Linear,
        InQuad,
        OutQuad,
        InOutSine,
        InBack,
        OutBack
    }

    public struct Tween
    {
        private readonly TweenState _state;

        private Tween(TweenState state)
        {
            _state = state;
        }

        public bool isAlive => _state != null && _state.IsAlive;

        public void Stop()
        {
            _state?.Kill();
        }

        public Tween OnComplete(Action onComplete)
        {
            _state?.AddOnComplete(onComplete);
            return this;
        }

        public static Tween Custom(float startValue, float endValue, float duration, Action<float> onValueChange, Ease ease = Ease.Default)
        {
            return Start(null, startValue, endValue, duration, ease, Mathf.LerpUnclamped, onValueChange);
        }

        public static Tween Custom<T>(T target, float startValue, float endValue, float duration, Action<T, float> onValueChange, Ease ease = Ease.Default) where T : class
        {
            return Start(target, startValue, endValue, duration, ease, Mathf.LerpUnclamped, value => onValueChange(target, value));
        }

        public static Tween LocalPosition(Transform target, Vector3 endValue, float duration, Ease ease = Ease.Default)
        {
            return Start(target, target.localPosition, endValue, duration, ease, Vector3.LerpUnclamped, v => target.localPosition = v);
        }

        public static Tween LocalRotation(Transform target, Quaternion endValue, float duration, Ease ease = Ease.Default)
        {
            return Start(target, target.localRotation, endValue, duration, ease, Quaternion.SlerpUnclamped, q => target.localRotation = q);
        }

        public static Tween Scale(Transform target, Vector3 endValue, float duration, Ease ease = Ease.Default)
        {
            return Start(target, target.localScale, endValue, duration, ease, Vector3.LerpUnclamped, v => target.localScale = v);
        }

        public static Tween Color(Image target, UnityEngine.Color startValue, UnityEngine.Color endValue, float duration, Ease ease = Ease.Default)
        {
            return Start(target, startValue, endValue, duration, ease, UnityEngine.Color.LerpUnclamped, c => target.color = c);
        }

        public static Tween UIAnchoredPositionY(RectTransform target, float endValue, float duration, Ease ease = Ease.Default)
        {
            return Start(target, target.anchoredPosition.y, endValue, duration, ease, Mathf.LerpUnclamped,
                y => target.anchoredPosition = new Vector2(target.anchoredPosition.x, y));
        }

        public static int StopAll(object onTarget)
        {
            return TweenRunner.StopAll(onTarget);
        }

        private static Tween Start<T>(object target, T startValue, T endValue, float duration, Ease ease, Func<T, T, float, T> lerp, Action<T> setValue)
        {
            var state = new TweenState(target, duration, ease, t => setValue(t == 1f ? endValue : lerp(startValue, endValue, t)));
            TweenRunner.Add(state);
            return new Tween(state);
        }
    }
}

// Stand-in for PrimeTween's tween data (the package is not available here): one tween's progress and callbacks.
using System;
using UnityEngine;

namespace PrimeTween
{
    internal sealed class TweenState
    {
        internal readonly object Target;
        private readonly float _duration;
        private readonly Ease _ease;
        private readonly Action<float> _setValue;
        private Action _onComplete;
        private float _elapsed;

        internal TweenState(object target, float duration, Ease ease, Action<float> setValue)
        {
            Target = target;
            _duration = duration;
            _ease = ease;
            _setValue = setValue;
        }

        internal bool IsAlive { get; private set; } = true;

        internal void AddOnComplete(Action onComplete)
        {
            _onComplete += onComplete;
        }

        internal void Kill()
        {
            IsAlive = false;
        }

        internal void Advance(float deltaTime)
        {
            if (!IsAlive)
                return;
            if (Target is UnityEngine.Object obj && obj == null)
            {
                IsAlive = false;
                return;
            }
            _elapsed += deltaTime;
            var done = _elapsed + 1e-5f >= _duration;
            _setValue(done ? 1f : Evaluate(_ease, _elapsed / _duration));
            if (!done)
                return;
            IsAlive = false;
            _onComplete?.Invoke();
        }

        private static float Evaluate(Ease ease, float t)
        {
            const float back = 1.70158f;
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InQuad:
                    return t * t;
                case Ease.InOutSine:
                    return (1f - Mathf.Cos(Mathf.PI * t)) / 2f;
                case Ease.InBack:
                    return (back + 1f) * t * t * t - back * t * t;
                case Ease.OutBack:
                    t -= 1f;
                    return 1f + (back + 1f) * t * t * t + back * t * t;
                default:
                    return 1f - (1f - t) * (1f - t);
            }
        }
    }
}

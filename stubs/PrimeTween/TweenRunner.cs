// Stand-in for PrimeTween's update loop (the package is not available here): a kept-alive object advancing tweens each frame.
using System.Collections.Generic;
using UnityEngine;

namespace PrimeTween
{
    internal sealed class TweenRunner : MonoBehaviour
    {
        private static readonly List<TweenState> _tweens = new List<TweenState>();
        private static TweenRunner _instance;

        static TweenRunner()
        {
            Engine.Resetting += () =>
            {
                _tweens.Clear();
                _instance = null;
            };
        }

        internal static void Add(TweenState tween)
        {
            if (_instance == null)
            {
                var runner = new GameObject("PrimeTween", typeof(TweenRunner));
                DontDestroyOnLoad(runner);
                _instance = runner.GetComponent<TweenRunner>();
            }
            _tweens.Add(tween);
        }

        internal static int StopAll(object onTarget)
        {
            var count = 0;
            foreach (var tween in _tweens)
            {
                if (tween.IsAlive && (onTarget == null || ReferenceEquals(tween.Target, onTarget)))
                {
                    tween.Kill();
                    count++;
                }
            }
            return count;
        }

        private void Update()
        {
            var deltaTime = Time.deltaTime;
            for (int i = 0, count = _tweens.Count; i < count && i < _tweens.Count; i++)
                _tweens[i].Advance(deltaTime);
            _tweens.RemoveAll(t => !t.IsAlive);
        }
    }
}

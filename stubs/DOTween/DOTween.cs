// Stand-in for DOTween: a Transform X move with delay and completion callback on the default ease curve, stepped by the engine's frames.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Easing curves; only the default (OutQuad) is stood in for, and every ease plays it.
    /// </summary>
    public enum Ease
    {
        Unset,
        OutQuad
    }

    /// <summary>
    /// A running animation of one value. It starts on its own and is dropped when complete.
    /// </summary>
    public abstract class Tween
    {
        internal float delay;
        internal float duration;
        internal TweenCallback onComplete;
        private float _elapsed;
        private bool _started;

        /// <summary>
        /// Advances by one frame; returns true once complete. The start value is taken when the
        /// delay is over.
        /// </summary>
        internal bool Step(float deltaTime)
        {
            if (!IsTargetAlive())
                return true;
            _elapsed += deltaTime;
            if (_elapsed < delay)
                return false;
            if (!_started)
            {
                _started = true;
                Startup();
            }
            var t = duration <= 0 ? 1f : Math.Min(1f, (_elapsed - delay) / duration);
            Apply(1 - (1 - t) * (1 - t));
            if (t < 1f)
                return false;
            onComplete?.Invoke();
            return true;
        }

        internal abstract bool IsTargetAlive();

        internal abstract void Startup();

        internal abstract void Apply(float easedTime);
    }

    /// <summary>
    /// A tween from a start value to an end value.
    /// </summary>
    public abstract class Tweener : Tween
    {
    }

    /// <summary>
    /// Moves a transform's world X.
    /// </summary>
    internal sealed class MoveXTweener : Tweener
    {
        private readonly Transform _target;
        private readonly float _end;
        private float _start;

        public MoveXTweener(Transform target, float end)
        {
            _target = target;
            _end = end;
        }

        internal override bool IsTargetAlive()
        {
            return _target;
        }

        internal override void Startup()
        {
            _start = _target.position.x;
        }

        internal override void Apply(float easedTime)
        {
            var position = _target.position;
            position.x = _start + (_end - _start) * easedTime;
            _target.position = position;
        }
    }

    /// <summary>
    /// Steps every running tween once per frame on scaled time. Made on demand on a hidden object
    /// that survives scene loads; a new one is made after the engine is reset.
    /// </summary>
    internal sealed class TweenRunner : MonoBehaviour
    {
        private static TweenRunner _instance;
        private readonly List<Tween> _tweens = new List<Tween>();

        internal static void Play(Tween tween)
        {
            if (!_instance)
            {
                var host = new GameObject("[DOTween]");
                DontDestroyOnLoad(host);
                _instance = host.AddComponent<TweenRunner>();
            }
            _instance._tweens.Add(tween);
        }

        private void Update()
        {
            foreach (var tween in _tweens.ToArray())
            {
                if (tween.Step(Time.deltaTime))
                    _tweens.Remove(tween);
            }
        }
    }

    /// <summary>
    /// Tweens started from a component.
    /// </summary>
    public static class ShortcutExtensions
    {
        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            var tween = new MoveXTweener(target, endValue) { duration = duration };
            TweenRunner.Play(tween);
            return tween;
        }
    }

    /// <summary>
    /// Chained settings of a tween.
    /// </summary>
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}

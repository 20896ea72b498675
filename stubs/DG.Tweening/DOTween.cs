// Stand-in for DOTween: float tweens advanced each frame by a hidden runner object on the engine loop.
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal TweenCallback onComplete;
        internal Object target;
        public bool active { get; internal set; } = true;
        internal abstract void Step(float dt);
        internal abstract void Finish();
    }

    public class Tweener : Tween
    {
        private readonly DOGetter<float> _get;
        private readonly DOSetter<float> _set;
        private readonly float _end, _duration;
        private float _start, _elapsed;
        private bool _started;

        internal Tweener(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        { _get = getter; _set = setter; _end = endValue; _duration = duration; }

        internal override void Step(float dt)
        {
            if (!_started) { _started = true; _start = _get(); }
            _elapsed += dt;
            if (_elapsed >= _duration) { Finish(); return; }
            // The value moves linearly with elapsed time, unlike DOTween, whose default ease is
            // Ease.OutQuad, so a fade here reaches the same end value at the same time along
            // another curve.
            _set(_start + (_end - _start) * (_elapsed / _duration));
        }

        internal override void Finish()
        {
            active = false;
            _set(_end);
            onComplete?.Invoke();
        }
    }

    public static class DOTween
    {
        private static readonly List<Tween> Tweens = new List<Tween>();
        private static DOTweenRunner _runner;

        /// <summary>
        /// The sequencesCapacity argument is ignored and the list only ever grows, where DOTween
        /// sets the capacity of both tweeners and sequences.
        /// </summary>
        public static void SetTweensCapacity(int tweenersCapacity, int sequencesCapacity) { if (Tweens.Capacity < tweenersCapacity) Tweens.Capacity = tweenersCapacity; }

        internal static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            var t = new Tweener(getter, setter, endValue, duration);
            Tweens.Add(t);
            EnsureRunner();
            return t;
        }

        // The runner is a scene object; a scene reset destroys it, so the next tween made recreates it.
        internal static void EnsureRunner()
        {
            if (_runner != null || Tweens.Count == 0) return;
            var go = new GameObject("[DOTween]");
            Object.DontDestroyOnLoad(go);
            _runner = go.AddComponent<DOTweenRunner>();
        }

        internal static void Update(float dt)
        {
            foreach (var t in Tweens.ToArray())
            {
                if (!t.active) continue;
                // As DOTween's safe mode: a tween whose target was destroyed is killed without completing.
                if ((object)t.target != null && t.target == null) { t.active = false; continue; }
                t.Step(dt);
            }
            Tweens.RemoveAll(t => !t.active);
        }
    }

    internal class DOTweenRunner : MonoBehaviour
    {
        private void Update() => DOTween.Update(Time.deltaTime);
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            var t = DOTween.To(() => target.alpha, v => target.alpha = v, endValue, duration);
            t.target = target;
            return t;
        }
    }
}

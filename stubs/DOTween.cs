// Small working replacement for the tween library DG.Tweening, which no registry serves: the members
// that the scripts call. A tween changes its value evenly over its duration in scaled game time,
// after its delay, driven each step by a runner object that outlives scene loads.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum LogBehaviour { Default }

    public static class DOTween
    {
        // Recycling, safe mode and logging have no part in this replacement.
        public static void Init(bool recycleAllByDefault, bool useSafeMode, LogBehaviour logBehaviour) { }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, () => target.localPosition.x, x => target.localPosition.x = x, endValue, duration, false);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, () => target.localPosition.y, y => target.localPosition.y = y, endValue, duration, false);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return new Tweener(target, () => target.position.y,
                y => target.position = new Vector3(target.position.x, y, target.position.z), endValue, duration, snapping);
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return new Tweener(target, () => target.color.a, a => target.color.a = a, endValue, duration, false);
        }
    }

    public class Tweener
    {
        readonly UnityEngine.Object target;
        readonly Func<float> get;
        readonly Action<float> set;
        readonly float duration;
        readonly bool snapping;
        float start, end, delay, elapsed;
        bool begun;

        internal Tweener(UnityEngine.Object target, Func<float> get, Action<float> set, float end, float duration, bool snapping)
        {
            this.target = target;
            this.get = get;
            this.set = set;
            this.end = end;
            this.duration = duration;
            this.snapping = snapping;
            TweenRunner.Add(this);
        }

        public Tweener SetDelay(float delay)
        {
            this.delay = delay;
            return this;
        }

        // Puts the value at the given end (relative: off by it) at once and tweens it back.
        public Tweener From(bool isRelative)
        {
            float from = isRelative ? get() + end : end;
            end = get();
            start = from;
            begun = true;
            set(start);
            return this;
        }

        // False once the tween is done or its target is destroyed.
        internal bool Advance(float dt)
        {
            if (!target)
                return false;
            delay -= dt;
            if (delay > 0)
                return true;
            if (!begun)
            {
                start = get();
                begun = true;
            }
            elapsed = Math.Min(elapsed - delay, duration);
            delay = 0;
            float value = start + (end - start) * elapsed / duration;
            set(snapping ? (float)Math.Round(value) : value);
            return elapsed < duration;
        }
    }

    class TweenRunner : MonoBehaviour
    {
        static TweenRunner runner;
        static readonly List<Tweener> tweens = new List<Tweener>();

        internal static void Add(Tweener tween)
        {
            if (!runner)
            {
                GameObject go = new GameObject("[DOTween]");
                runner = go.AddComponent<TweenRunner>();
                DontDestroyOnLoad(go);
            }
            tweens.Add(tween);
        }

        void Update()
        {
            tweens.RemoveAll(t => !t.Advance(Time.deltaTime));
        }
    }
}

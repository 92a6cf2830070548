// Stand-in of DOTween: sequences of tweens that move a transform's local y and a graphic's colour over game time.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal float duration, elapsed;

        protected Tween() { Engine.tweens.Add(this); }

        /// <summary>
        /// There are no loops, delays, callbacks or kill controls, unlike DOTween.
        /// </summary>
        internal void Tick(float dt)
        {
            elapsed += dt;
            Apply(elapsed);
            if (elapsed >= duration) Engine.tweens.Remove(this);
        }

        internal abstract void Apply(float at);
    }

    public class Tweener : Tween
    {
        private readonly Func<bool> alive;
        private readonly Action begin;
        private readonly Action<float> set;
        private bool begun;

        internal Tweener(float duration, Func<bool> alive, Action begin, Action<float> set)
        {
            this.duration = duration;
            this.alive = alive;
            this.begin = begin;
            this.set = set;
        }

        /// <summary>
        /// Progress here is linear, unlike DOTween, whose default ease is OutQuad.
        /// </summary>
        internal override void Apply(float at)
        {
            if (!alive()) return;
            if (!begun) { begun = true; begin(); }
            set(duration <= 0 ? 1 : Math.Min(1, at / duration));
        }
    }

    public class Sequence : Tween
    {
        internal readonly List<(Tween tween, float at)> items = new List<(Tween, float)>();
        internal float lastStart;

        internal override void Apply(float at)
        {
            foreach ((Tween tween, float start) in items)
                if (at >= start) tween.Apply(at - start);
        }
    }

    public static class DOTween
    {
        public static Sequence Sequence() { return new Sequence(); }
    }

    public static class TweenExt
    {
        public static Sequence Append(this Sequence s, Tween t)
        {
            Engine.tweens.Remove(t);
            s.lastStart = s.duration;
            s.items.Add((t, s.lastStart));
            s.duration += t.duration;
            return s;
        }

        public static Sequence Join(this Sequence s, Tween t)
        {
            Engine.tweens.Remove(t);
            s.items.Add((t, s.lastStart));
            s.duration = Math.Max(s.duration, s.lastStart + t.duration);
            return s;
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            s.duration += interval;
            return s;
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            float from = 0;
            return new Tweener(duration, () => target != null, () => from = target.localPosition.y, t =>
            {
                Vector3 p = target.localPosition;
                p.y = from + (endValue - from) * t;
                target.localPosition = p;
            });
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            Color from = default(Color);
            return new Tweener(duration, () => target != null, () => from = target.color, t => target.color = Color.Lerp(from, endValue, t));
        }
    }
}

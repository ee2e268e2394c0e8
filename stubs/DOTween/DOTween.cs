// DOTween replacement (small working replacement): the tweens the scripts start, DOMove(...).OnComplete(...)
// and DOPlay(), advanced each frame by the engine's own loop (default ease OutQuad, as DOTween's).
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal Object target;
        internal TweenCallback onComplete;
        internal float duration, elapsed;
        internal bool playing = true, killed;
    }

    public class Tweener : Tween
    {
        internal Vector3 from, to;
        internal bool started;
        internal Transform transform;

        internal bool Step()
        {
            if (killed || transform == null) return false;
            if (!playing) return true;
            if (!started) { started = true; from = transform.position; } // DOTween takes the start value when the tween starts
            elapsed += Time.deltaTime;
            float t = duration <= 0 ? 1 : Mathf.Clamp01(elapsed / duration);
            transform.position = from + (to - from) * (t * (2 - t));
            if (t < 1) return true;
            onComplete?.Invoke();
            return false;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tweener> tweens = new List<Tweener>();
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            var tw = new Tweener { target = target, transform = target, to = endValue, duration = duration };
            DOTween.tweens.Add(tw);
            Engine.tickers.Add(() => { bool more = tw.Step(); if (!more) DOTween.tweens.Remove(tw); return more; });
            return tw;
        }

        /// <summary>Plays the paused tweens of this target; returns how many.</summary>
        public static int DOPlay(this Component target)
        {
            int n = 0;
            foreach (var tw in DOTween.tweens)
                if ((tw.target == target || tw.target == target.transform) && !tw.playing) { tw.playing = true; n++; }
            return n;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}

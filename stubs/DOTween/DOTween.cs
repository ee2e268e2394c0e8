// DOTween replacement (small working replacement): the tweens the scripts start, DOMove(...).OnComplete(...)
// and DOPlay(), advanced each frame by the engine's own loop (default ease OutQuad, as DOTween's).
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal TweenCallback onComplete;
        internal float duration, elapsed;
    }

    public class Tweener : Tween
    {
        internal Vector3 from, to;
        internal bool started;
        internal Transform transform;

        internal bool Step()
        {
            if (transform == null) return false;
            if (!started) { started = true; from = transform.position; } // DOTween takes the start value when the tween starts
            elapsed += Time.deltaTime;
            float t = duration <= 0 ? 1 : Mathf.Clamp01(elapsed / duration);
            transform.position = from + (to - from) * (t * (2 - t));
            if (t < 1) return true;
            onComplete?.Invoke();
            return false;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            var tw = new Tweener { transform = target, to = endValue, duration = duration };
            Engine.tickers.Add(tw.Step);
            return tw;
        }

        /// <summary>Plays the paused tweens of this target; returns how many. No tween is paused here, so none.</summary>
        public static int DOPlay(this Component target)
        {
            return 0;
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

// Stand-in for DOTween (DG.Tweening): the few tweens that the game starts, run on scaled time from a
// hidden object that is kept across scene loads.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum RotateMode { Fast, FastBeyond360 }
    public delegate void TweenCallback();

    public class Tweener
    {
        internal Transform target;
        internal Action<float> apply;
        internal float duration, elapsed, delay;
        int loops = 1;
        bool complete;
        TweenCallback onComplete;

        public Tweener SetLoops(int loops) { this.loops = loops; return this; }
        public Tweener SetDelay(float delay) { this.delay = delay; return this; }
        public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }
        public bool IsPlaying() { return !complete; }

        internal void Tick(float dt)
        {
            if (delay > 0)
            {
                delay -= dt;
                return;
            }
            elapsed += dt;
            if (elapsed < duration)
            {
                apply(elapsed / duration);
                return;
            }
            apply(1);
            if (loops == -1 || --loops > 0)
            {
                elapsed -= duration;
                return;
            }
            complete = true;
            if (onComplete != null) onComplete();
        }
    }

    /// <summary>Ticks every tween each frame; lives on a hidden object kept across scene loads.</summary>
    public class TweenRunner : MonoBehaviour
    {
        internal static List<Tweener> tweens = new List<Tweener>();
        static TweenRunner instance;

        internal static Tweener Add(Transform target, float duration, Action<float> apply)
        {
            if (instance == null || instance.gameObject.destroyed)
            {
                GameObject go = new GameObject("[DOTween]");
                go.hideFlags = HideFlags.HideAndDontSave;
                DontDestroyOnLoad(go);
                instance = go.AddComponent<TweenRunner>();
            }
            Tweener t = new Tweener { target = target, duration = duration, apply = apply };
            tweens.Add(t);
            return t;
        }

        void Update()
        {
            foreach (Tweener t in tweens.ToArray())
            {
                // A tween whose object went with its scene is killed.
                if (!t.target.gameObject.destroyed) t.Tick(Time.deltaTime);
                if (t.target.gameObject.destroyed || !t.IsPlaying()) tweens.Remove(t);
            }
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>Kills the tweens running on the target; returns how many.</summary>
        public static int DOKill(this Transform target)
        {
            return TweenRunner.tweens.RemoveAll(t => t.target == target);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 start = target.eulerAngles;
            return TweenRunner.Add(target, duration, t => target.rotation = Quaternion.Euler(start + (endValue - start) * t));
        }

        /// <summary>Shakes the scale round its start, fading out, and ends back at the start.</summary>
        public static Tweener DOShakeScale(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90)
        {
            Vector3 start = target.localScale;
            return TweenRunner.Add(target, duration, t =>
                target.localScale = start + Vector3.one * (strength * (1 - t) * (float)Math.Sin(t * vibrato * 2 * Math.PI)));
        }

        /// <summary>Punches the scale out by punch and springs back to the start.</summary>
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            Vector3 start = target.localScale;
            return TweenRunner.Add(target, duration, t =>
                target.localScale = start + punch * ((1 - t) * (float)Math.Sin(t * vibrato * Math.PI)));
        }

        /// <summary>Moves along the world points at an even speed.</summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration)
        {
            List<Vector3> points = new List<Vector3> { target.position };
            points.AddRange(path);
            float length = 0;
            for (int i = 1; i < points.Count; i++) length += (points[i] - points[i - 1]).magnitude;
            return TweenRunner.Add(target, duration, t =>
            {
                float left = t * length;
                for (int i = 1; i < points.Count; i++)
                {
                    float step = (points[i] - points[i - 1]).magnitude;
                    if (left <= step || i == points.Count - 1)
                    {
                        target.position = Vector3.MoveTowards(points[i - 1], points[i], left);
                        return;
                    }
                    left -= step;
                }
            });
        }
    }
}

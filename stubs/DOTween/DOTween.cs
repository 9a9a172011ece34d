// Replaces DOTween, which is not served here: a small working tween engine with only the calls that
// the game's scripts make. Tweens run from the value at their start to the end value, in scaled time
// unless SetUpdate(true), and stop when their target is destroyed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum LoopType
    {
        // Each leg counts as one loop, and every second leg runs backwards.
        Yoyo,
    }

    public enum Ease
    {
        OutQuad,
        Linear,
    }

    public class Tween
    {
        private readonly UnityEngine.Object target;
        private readonly float duration;
        private readonly Action<float> apply;
        private int loops = 1;
        private Ease ease = Ease.OutQuad;
        private bool isIndependentUpdate;
        private Action onComplete;
        private float elapsed;

        // apply sets the value at a fraction from the start value (0) to the end value (1).
        internal Tween(UnityEngine.Object target, float duration, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.apply = apply;
        }

        // -1 loops forever.
        public Tween SetLoops(int loops, LoopType loopType) => Set(() => this.loops = loops);
        public Tween SetEase(Ease ease) => Set(() => this.ease = ease);
        public Tween SetUpdate(bool isIndependentUpdate) => Set(() => this.isIndependentUpdate = isIndependentUpdate);
        public Tween OnComplete(Action action) => Set(() => onComplete = action);

        private Tween Set(Action change)
        {
            change();
            return this;
        }

        // Returns true once the tween is over.
        internal bool Update()
        {
            if (target is object && !target)
            {
                return true;
            }
            elapsed += isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime;
            float legs = duration > 0f ? elapsed / duration : float.MaxValue;
            bool complete = loops >= 0 && legs >= loops;
            int leg = complete ? loops - 1 : (int)legs;
            float t = complete ? 1f : legs - leg;
            t = leg % 2 == 1 ? 1f - t : t;
            apply(ease == Ease.Linear ? t : t * (2f - t));
            if (complete)
            {
                onComplete?.Invoke();
            }
            return complete;
        }
    }

    public static class DOTween
    {
        private static TweenRunner runner;

        public static Tween To(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
        {
            Vector3 start = getter();
            return Add(new Tween(null, duration, t => setter(start + (endValue - start) * t)));
        }

        internal static Tween Add(Tween tween)
        {
            // Like DOTween, a hidden object updates the tweens every frame.
            if (!runner)
            {
                runner = new GameObject("[DOTween]").AddComponent<TweenRunner>();
            }
            runner.tweens.Add(tween);
            return tween;
        }
    }

    internal sealed class TweenRunner : MonoBehaviour
    {
        internal readonly List<Tween> tweens = new List<Tween>();

        void Update()
        {
            foreach (var tween in tweens.ToArray())
            {
                if (tween.Update())
                {
                    tweens.Remove(tween);
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOMoveY(this Transform target, float endValue, float duration)
        {
            return Float(target, target.position.y, endValue, duration, y => target.position = new Vector3(target.position.x, y, target.position.z));
        }

        public static Tween DOScaleZ(this Transform target, float endValue, float duration)
        {
            return Float(target, target.localScale.z, endValue, duration, z => target.localScale = new Vector3(target.localScale.x, target.localScale.y, z));
        }

        public static Tween DORotate(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.rotation.eulerAngles;
            // Each angle takes the short way round.
            Vector3 change = new Vector3(Shortest(start.x, endValue.x), Shortest(start.y, endValue.y), Shortest(start.z, endValue.z));
            return DOTween.Add(new Tween(target, duration, t =>
            {
                Vector3 angles = start + change * t;
                target.rotation = Quaternion.Euler(angles.x, angles.y, angles.z);
            }));
        }

        private static Tween Float(Transform target, float start, float end, float duration, Action<float> set)
        {
            return DOTween.Add(new Tween(target, duration, t => set(start + (end - start) * t)));
        }

        private static float Shortest(float from, float to) => ((to - from) % 360f + 540f) % 360f - 180f;
    }
}

// The trap controllers import this namespace, though they use nothing from it.
namespace DG.Tweening.Core.Easing
{
}

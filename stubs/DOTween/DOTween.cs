// Stand-in for DOTween's DG.Tweening.DOTween: the registry of live tweens, advanced each frame by a hidden runner object.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        OutQuad,
        InOutCirc,
        OutElastic
    }

    public static class DOTween
    {
        internal static readonly List<Tweener> tweens = new List<Tweener>();
        private static DOTweenComponent runner;

        public static void KillAll()
        {
            foreach (Tweener t in tweens)
            {
                t.Killed();
            }
            tweens.Clear();
        }

        /// <summary>
        /// Registers a tween from getter's value (taken when it starts) to endValue. The "[DOTween]"
        /// runner is made on first use, and again after a scene reset has destroyed it.
        /// </summary>
        internal static Tweener To<T>(object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            if (runner == null)
            {
                runner = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
            }
            T startValue = default(T);
            Tweener tweener = new Tweener(target, duration, () => startValue = getter(), f => setter(lerp(startValue, endValue, f)));
            tweens.Add(tweener);
            return tweener;
        }

        internal static void Kill(Tweener t)
        {
            t.Killed();
            tweens.Remove(t);
        }

        internal static void ForTarget(object target, Action<Tweener> action)
        {
            foreach (Tweener t in tweens.ToArray())
            {
                if (ReferenceEquals(t.target, target))
                {
                    action(t);
                }
            }
        }

        /// <summary>
        /// Advances every live tween; as in DOTween's safe mode, a tween whose target was destroyed is
        /// killed instead.
        /// </summary>
        internal static void Update(float deltaTime)
        {
            foreach (Tweener t in tweens.ToArray())
            {
                if (t.target is UnityEngine.Object o && o == null)
                {
                    Kill(t);
                }
                else if (!t.killed)
                {
                    t.Update(deltaTime);
                }
            }
        }
    }
}

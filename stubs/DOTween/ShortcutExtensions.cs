// Stand-in for DOTween's shortcut extensions (DOMove, DOScale, DOAnchorPos, DOFade, DOPlay...) on Unity components.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(target, () => target.position, x => target.position = x, endValue, duration, Lerp);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(target, () => target.localScale, x => target.localScale = x, endValue, duration, Lerp);
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            return DOTween.To(target, () => target.anchoredPosition, x => target.anchoredPosition = x, endValue, duration, Lerp);
        }

        public static Tweener DOAnchorPos3D(this RectTransform target, Vector3 endValue, float duration)
        {
            return DOTween.To(target, () => target.anchoredPosition3D, x => target.anchoredPosition3D = x, endValue, duration, Lerp);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return DOTween.To(target, () => target.alpha, x => target.alpha = x, endValue, duration, Lerp);
        }

        /// <summary>
        /// Tweens the alpha of the graphic's color only.
        /// </summary>
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return DOTween.To(target, () => target.color.a, x => target.color = new Color(target.color.r, target.color.g, target.color.b, x), endValue, duration, Lerp);
        }

        /// <summary>
        /// Plays every live tween of target on in its current direction.
        /// </summary>
        public static void DOPlay(this Component target)
        {
            DOTween.ForTarget(target, t => t.Play());
        }

        public static void DOPlayForward(this Component target)
        {
            DOTween.ForTarget(target, t => t.PlayForward());
        }

        public static void DOPlayBackwards(this Component target)
        {
            DOTween.ForTarget(target, t => t.PlayBackwards());
        }

        /// <summary>
        /// Kills every live tween of target where it stands, without completing it.
        /// </summary>
        public static void DOKill(this Component target)
        {
            DOTween.ForTarget(target, DOTween.Kill);
        }

        /// <summary>
        /// Unclamped, so eases that overshoot (OutElastic) go past the end value.
        /// </summary>
        private static float Lerp(float a, float b, float f)
        {
            return a + (b - a) * f;
        }

        private static Vector2 Lerp(Vector2 a, Vector2 b, float f)
        {
            return a + (b - a) * f;
        }

        private static Vector3 Lerp(Vector3 a, Vector3 b, float f)
        {
            return a + (b - a) * f;
        }
    }
}

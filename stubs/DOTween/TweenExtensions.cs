// Stand-in for DOTween (DG.Tweening): the settings (OnComplete, SetEase, SetLoops, SetTarget) and
// the shortcut extension methods the scripts call. Each shortcut takes its start value on its first
// run.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        // The ease is not applied: tweens here are always linear.
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            return t;
        }

        // -1 loops forever.
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.Loops = loops;
            return t;
        }

        public static T SetTarget<T>(this T t, object target) where T : Tween
        {
            t.Target = target;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return Play(target, duration, () =>
            {
                var from = target.alpha;
                return t => target.alpha = Mathf.Lerp(from, endValue, t);
            });
        }

        public static Tweener DOColor(this Text target, Color endValue, float duration)
        {
            return Play(target, duration, () =>
            {
                var from = target.color;
                return t => target.color = Color.Lerp(from, endValue, t);
            });
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return Play(target, duration, () =>
            {
                var from = target.position;
                return t => target.position = Vector3.Lerp(from, endValue, t);
            });
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return Play(target, duration, () =>
            {
                var from = target.position.y;
                return t =>
                {
                    var p = target.position;
                    target.position = new Vector3(p.x, Mathf.Lerp(from, endValue, t), p.z);
                };
            });
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Play(target, duration, () =>
            {
                var from = target.localScale;
                return t => target.localScale = Vector3.Lerp(from, endValue, t);
            });
        }

        // Moves the body's position (physics is not simulated); snapping is not applied.
        public static Tweener DOMove(this Rigidbody2D target, Vector2 endValue, float duration, bool snapping)
        {
            // Each step assigns the body's position directly; DOTween's own Rigidbody2D shortcut
            // instead passes each value to MovePosition, which moves the body on the next physics
            // step.
            return Play(target, duration, () =>
            {
                var from = target.position;
                return t => target.position = Vector3.Lerp(from, endValue, t);
            });
        }

        public static Tweener DOOrthoSize(this Camera target, float endValue, float duration)
        {
            return Play(target, duration, () =>
            {
                var from = target.orthographicSize;
                return t => target.orthographicSize = Mathf.Lerp(from, endValue, t);
            });
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            return Play(target, duration, () =>
            {
                var from = target.anchoredPosition.y;
                return t => target.anchoredPosition = new Vector2(target.anchoredPosition.x, Mathf.Lerp(from, endValue, t));
            });
        }

        private static Tweener Play(Object target, float duration, System.Func<System.Action<float>> start)
        {
            return DOTween.Add(new Tweener(target, duration, start));
        }
    }
}

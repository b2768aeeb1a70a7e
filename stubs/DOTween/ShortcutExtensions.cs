// Stand-in for DOTween (DG.Tweening): only the members this game calls; not DOTween's code.
// The shortcut methods that start a tween on a Transform, RectTransform or UI Graphic.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// snapping is ignored in this stub; in DOTween, true rounds the tweened values to whole
        /// numbers.
        /// </summary>
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 start = Vector3.zero;
            return new Tweener(target, duration,
                delegate () { start = target.localPosition; },
                delegate (float t) { target.localPosition = Vector3.Lerp(start, endValue, t); });
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            return new Tweener(target, duration,
                delegate () { start = target.position; },
                delegate (float t) { target.position = Vector3.Lerp(start, endValue, t); });
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            float start = 0f;
            return new Tweener(target, duration,
                delegate () { start = target.localPosition.x; },
                delegate (float t)
                {
                    Vector3 position = target.localPosition;
                    position.x = start + (endValue - start) * t;
                    target.localPosition = position;
                });
        }

        /// <summary>
        /// Scales uniformly to endValue on every axis.
        /// </summary>
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            Vector3 end = new Vector3(endValue, endValue, endValue);
            return new Tweener(target, duration,
                delegate () { start = target.localScale; },
                delegate (float t) { target.localScale = Vector3.Lerp(start, end, t); });
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return Rotate(target, endValue, duration, () => target.eulerAngles, value => target.eulerAngles = value);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            return Rotate(target, endValue, duration, () => target.localEulerAngles, value => target.localEulerAngles = value);
        }

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration)
        {
            Vector2 start = Vector2.zero;
            return new Tweener(target, duration,
                delegate () { start = target.sizeDelta; },
                delegate (float t) { target.sizeDelta = Vector2.Lerp(start, endValue, t); });
        }

        /// <summary>
        /// Colours a Text or an Image.
        /// </summary>
        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            Color start = Color.white;
            return new Tweener(target, duration,
                delegate () { start = target.color; },
                delegate (float t) { target.color = Color.Lerp(start, endValue, t); });
        }

        /// <summary>
        /// Kills the tweens of this Transform or Graphic; complete sends them to their end first.
        /// </summary>
        public static void DOKill(this Component target, bool complete = false)
        {
            // DOTween's DOKill returns how many tweens it killed; this one returns nothing.
            TweenRunner.Kill(target, complete);
        }

        /// <summary>
        /// Turns the angles the short way round on each axis (within half a circle) and lands on the end value.
        /// </summary>
        private static Tweener Rotate(Transform target, Vector3 endValue, float duration, System.Func<Vector3> get, System.Action<Vector3> set)
        {
            Vector3 start = Vector3.zero;
            Vector3 turn = Vector3.zero;
            return new Tweener(target, duration,
                delegate ()
                {
                    start = get();
                    turn = new Vector3(ShortestTurn(start.x, endValue.x), ShortestTurn(start.y, endValue.y), ShortestTurn(start.z, endValue.z));
                },
                delegate (float t) { set(t >= 1f ? endValue : start + turn * t); });
        }

        private static float ShortestTurn(float from, float to)
        {
            float turn = (to - from) % 360f;
            if (turn > 180f)
            {
                turn -= 360f;
            }
            else if (turn < -180f)
            {
                turn += 360f;
            }
            return turn;
        }
    }
}

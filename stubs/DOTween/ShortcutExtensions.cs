// Stand-in for DOTween (DG.Tweening): only the members this game calls; not DOTween's code.
// The shortcut methods that start a tween on a Transform, RectTransform or UI Graphic.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 start = Vector3.zero;
            return new Tweener(target, duration,
                delegate () { start = target.localPosition; },
                delegate (float t) { target.localPosition = Snap(Vector3.Lerp(start, endValue, t), snapping); });
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 start = Vector3.zero;
            return new Tweener(target, duration,
                delegate () { start = target.position; },
                delegate (float t) { target.position = Snap(Vector3.Lerp(start, endValue, t), snapping); });
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float start = 0f;
            return new Tweener(target, duration,
                delegate () { start = target.localPosition.x; },
                delegate (float t)
                {
                    Vector3 position = target.localPosition;
                    position.x = start + (endValue - start) * t;
                    if (snapping)
                    {
                        position.x = (float)System.Math.Round(position.x);
                    }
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
            Vector3 start = Vector3.zero;
            Vector3 turn = Vector3.zero;
            return new Tweener(target, duration,
                delegate ()
                {
                    start = target.eulerAngles;
                    turn = ShortestTurn(start, endValue);
                },
                delegate (float t) { target.eulerAngles = RotationAt(start, turn, endValue, t); });
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            Vector3 turn = Vector3.zero;
            return new Tweener(target, duration,
                delegate ()
                {
                    start = target.localEulerAngles;
                    turn = ShortestTurn(start, endValue);
                },
                delegate (float t) { target.localEulerAngles = RotationAt(start, turn, endValue, t); });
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

        private static Vector3 Snap(Vector3 value, bool snapping)
        {
            if (!snapping)
            {
                return value;
            }
            return new Vector3((float)System.Math.Round(value.x), (float)System.Math.Round(value.y), (float)System.Math.Round(value.z));
        }

        /// <summary>
        /// The turn on each axis from start to end the short way round (within half a circle).
        /// </summary>
        private static Vector3 ShortestTurn(Vector3 start, Vector3 end)
        {
            return new Vector3(ShortestTurn(start.x, end.x), ShortestTurn(start.y, end.y), ShortestTurn(start.z, end.z));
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

        private static Vector3 RotationAt(Vector3 start, Vector3 turn, Vector3 end, float t)
        {
            if (t >= 1f)
            {
                return end;
            }
            return new Vector3(start.x + turn.x * t, start.y + turn.y * t, start.z + turn.z * t);
        }
    }
}

// Stand-in for uTools (uTweenPosition): only the members this game calls; not uTools' code.
// Moves the transform's localPosition between from and to over duration on the frames.
using UnityEngine;

namespace uTools
{
    public enum PlayDirection
    {
        Reverse = -1,
        Forward = 1
    }

    public class uTweenPosition : MonoBehaviour
    {
        public Vector3 from;
        public Vector3 to;
        public float duration = 1f;

        // 0 at from, 1 at to
        private float factor;
        private PlayDirection direction = PlayDirection.Reverse;
        private bool playing;

        /// <summary>
        /// Forward moves towards to, Reverse back towards from; each from where the tween is now.
        /// </summary>
        public void Play(PlayDirection dir)
        {
            direction = dir;
            playing = true;
            enabled = true;
        }

        void Update()
        {
            if (!playing)
            {
                return;
            }

            float step = duration > 0f ? Time.deltaTime / duration : 1f;
            factor += (int)direction * step;
            if (factor >= 1f - 0.0001f)
            {
                factor = 1f;
                playing = false;
            }
            else if (factor <= 0.0001f)
            {
                factor = 0f;
                playing = false;
            }
            transform.localPosition = Vector3.Lerp(from, to, factor);
        }
    }
}

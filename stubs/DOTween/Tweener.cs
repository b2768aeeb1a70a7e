// Stand-in for DOTween (DG.Tweening): only the members this game calls; not DOTween's code.
// A Tweener moves one value of its target from where it is (when it starts, after its delay) to an
// end value over a duration, on the engine's frames.
using System;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public enum Ease
    {
        Linear,
        OutQuad
    }

    public class Tweener
    {
        /// <summary>
        /// Called once when the tween reaches its very end (never for infinite loops).
        /// </summary>
        public TweenCallback onComplete;

        internal readonly UnityEngine.Object target;
        private readonly Action captureStart;
        private readonly Action<float> apply;
        private readonly float duration;

        private float delay;
        private float delayLeft;
        private int loops = 1;
        private LoopType loopType = LoopType.Restart;
        private Ease ease = Ease.OutQuad;

        private bool started;
        private bool paused;
        private bool killed;
        private bool complete;
        private float loopTime;
        private int completedLoops;

        internal Tweener(UnityEngine.Object target, float duration, Action captureStart, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.captureStart = captureStart;
            this.apply = apply;
            TweenRunner.Add(this);
        }

        internal bool IsAlive
        {
            get { return !killed && !complete; }
        }

        public Tweener OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        /// <summary>
        /// -1 loops for ever.
        /// </summary>
        public Tweener SetLoops(int loops)
        {
            this.loops = loops;
            return this;
        }

        public Tweener SetLoops(int loops, LoopType loopType)
        {
            this.loopType = loopType;
            return SetLoops(loops);
        }

        public Tweener SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        public Tweener SetDelay(float delay)
        {
            this.delay = Math.Max(delay, 0f);
            if (!started)
            {
                delayLeft = this.delay;
            }
            return this;
        }

        public void Pause()
        {
            paused = true;
        }

        public void Play()
        {
            paused = false;
        }

        public bool IsPlaying()
        {
            return !killed && !complete && !paused;
        }

        /// <summary>
        /// Goes back to the start value and plays again from the beginning, after its delay.
        /// </summary>
        public void Restart(bool includeDelay = true, float changeDelayTo = -1)
        {
            if (killed)
            {
                return;
            }
            // includeDelay and changeDelayTo are ignored, so the delay always runs again; in
            // DOTween, false skips it and a value of 0 or more replaces it.
            delayLeft = delay;
            loopTime = 0f;
            completedLoops = 0;
            paused = false;
            if (started)
            {
                apply(0f);
            }
            if (complete)
            {
                complete = false;
                TweenRunner.Add(this);
            }
        }

        /// <summary>
        /// Stops the tween where it is; complete first sends it to its end and calls its onComplete.
        /// </summary>
        public void Kill(bool complete = false)
        {
            if (complete && IsAlive)
            {
                apply(1f);
                Finish();
            }
            killed = true;
        }

        /// <summary>
        /// Advances the tween by one frame's time. Called by the runner.
        /// </summary>
        internal void Advance(float deltaTime)
        {
            if (killed || complete || paused)
            {
                return;
            }
            if (target == null)
            {
                killed = true;
                return;
            }

            if (delayLeft > 0f)
            {
                delayLeft -= deltaTime;
                if (delayLeft > 0f)
                {
                    return;
                }
                deltaTime = -delayLeft;
                delayLeft = 0f;
            }
            if (!started)
            {
                captureStart();
                started = true;
            }

            loopTime += deltaTime;
            // a little leeway, so that float frame steps adding up to the duration end it
            while (loopTime >= duration - 0.0001f)
            {
                if (loops >= 0 && completedLoops + 1 >= loops)
                {
                    apply(1f);
                    Finish();
                    return;
                }
                completedLoops++;
                loopTime = Math.Max(loopTime - duration, 0f);
            }

            float fraction = loopTime / duration;
            if (loopType == LoopType.Yoyo && completedLoops % 2 == 1)
            {
                fraction = 1f - fraction;
            }
            apply(Evaluate(fraction));
        }

        private void Finish()
        {
            complete = true;
            if (onComplete != null)
            {
                onComplete();
            }
        }

        private float Evaluate(float t)
        {
            if (t <= 0f)
            {
                return 0f;
            }
            if (t >= 1f)
            {
                return 1f;
            }
            if (ease == Ease.Linear)
            {
                return t;
            }
            return 1f - (1f - t) * (1f - t);
        }
    }
}

// Stand-in for DOTween (DG.Tweening): only the members this game calls; not DOTween's code.
// The hidden object that advances every live tween on the engine's frames.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    internal class TweenRunner : MonoBehaviour
    {
        private static TweenRunner runner;
        private static readonly List<Tweener> tweens = new List<Tweener>();

        /// <summary>
        /// Registers a tween, creating the runner object "[DOTween]" on first use or if it was destroyed.
        /// Tweens of a destroyed runner are dropped with it.
        /// </summary>
        internal static void Add(Tweener tween)
        {
            if (runner == null)
            {
                foreach (Tweener old in tweens)
                {
                    old.Kill(false);
                }
                tweens.Clear();
                // This object is not kept across scene loads, unlike DOTween's own, so a scene
                // reset drops it and its tweens.
                GameObject go = new GameObject("[DOTween]");
                runner = go.AddComponent<TweenRunner>();
            }
            if (!tweens.Contains(tween))
            {
                tweens.Add(tween);
            }
        }

        /// <summary>
        /// Kills the live tweens of the target.
        /// </summary>
        internal static void Kill(Object target, bool complete)
        {
            foreach (Tweener tween in tweens.FindAll(delegate (Tweener tween) { return tween.IsAlive && tween.target == target; }))
            {
                tween.Kill(complete);
            }
        }

        private void Update()
        {
            if (runner != this)
            {
                return;
            }
            float deltaTime = Time.deltaTime;
            // Tweens made during this pass (e.g. in an onComplete) start on the next frame.
            Tweener[] current = tweens.ToArray();
            foreach (Tweener tween in current)
            {
                tween.Advance(deltaTime);
            }
            tweens.RemoveAll(delegate (Tweener tween) { return !tween.IsAlive; });
        }
    }
}

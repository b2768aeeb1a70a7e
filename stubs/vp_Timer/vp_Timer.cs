// Stand-in for vp_Timer (the UFPS timer): only the members this game calls; not vp_Timer's code.
// Calls a method back after a delay of game time, on the engine's frames.
using System.Collections.Generic;
using UnityEngine;

public class vp_Timer
{
    public delegate void Callback();

    /// <summary>
    /// A pending call; given to In again, it drops its earlier call.
    /// </summary>
    public class Handle
    {
        internal PendingCall call;

        /// <summary>
        /// True while a call is waiting.
        /// </summary>
        public bool Active
        {
            get { return call != null && !call.done; }
        }

        /// <summary>
        /// Drops the waiting call.
        /// </summary>
        public void Cancel()
        {
            if (call != null)
            {
                call.done = true;
                call = null;
            }
        }
    }

    internal class PendingCall
    {
        public Callback callback;
        public Handle handle;
        public float startTime;
        public float dueTime;
        public bool done;
    }

    private vp_Timer()
    {
    }

    /// <summary>
    /// Calls callback after delay seconds of game time (delay 0: on the next frame).
    /// </summary>
    public static void In(float delay, Callback callback, vp_Timer.Handle timerHandle = null)
    {
        if (callback == null)
        {
            return;
        }
        if (timerHandle != null)
        {
            timerHandle.Cancel();
        }
        PendingCall call = new PendingCall();
        call.callback = callback;
        call.handle = timerHandle;
        call.startTime = Time.time;
        call.dueTime = Time.time + System.Math.Max(delay, 0f);
        if (timerHandle != null)
        {
            timerHandle.call = call;
        }
        vp_TimerRunner.Add(call);
    }
}

/// <summary>
/// The hidden object that makes the waiting calls when they are due.
/// </summary>
internal class vp_TimerRunner : MonoBehaviour
{
    private static vp_TimerRunner runner;
    private static readonly List<vp_Timer.PendingCall> calls = new List<vp_Timer.PendingCall>();

    /// <summary>
    /// Registers a call, creating the runner on first use or if it was destroyed.
    /// Calls of a destroyed runner are dropped with it.
    /// </summary>
    internal static void Add(vp_Timer.PendingCall call)
    {
        if (runner == null)
        {
            foreach (vp_Timer.PendingCall old in calls)
            {
                old.done = true;
            }
            calls.Clear();
            GameObject go = new GameObject("[vp_Timer]");
            runner = go.AddComponent<vp_TimerRunner>();
        }
        calls.Add(call);
    }

    private void Update()
    {
        if (runner != this)
        {
            return;
        }
        float now = Time.time;
        vp_Timer.PendingCall[] current = calls.ToArray();
        foreach (vp_Timer.PendingCall call in current)
        {
            // never in the frame it was set up in; a little leeway for the float clock
            if (call.done || now <= call.startTime || now + 0.0001f < call.dueTime)
            {
                continue;
            }
            call.done = true;
            if (call.handle != null && call.handle.call == call)
            {
                call.handle.call = null;
            }
            call.callback();
        }
        calls.RemoveAll(delegate (vp_Timer.PendingCall call) { return call.done; });
    }
}

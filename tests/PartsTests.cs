/*
 * Exercises the reusable pieces directly, without starting a level: act trees built from Leaf
 * stubs and driven by Engine time, the GameObjectPool under PoolManager, the typed events,
 * LevelDataTime and TestBrain's logging. Each act test builds its tree through Begin, which counts
 * finish callbacks in the shared done field. It then advances Engine time and finishes leaves by
 * hand to see which plays and callbacks follow. xUnit builds a new instance per test, so the
 * constructor's Engine.Reset and a zero done start every test fresh.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The shared parts the game does not call: acts, the pool, the typed events, LevelDataTime, TestBrain.
/// </summary>
public class PartsTests
{
    /// <summary>
    /// Leaf plays until a test calls Finish, unless auto is set, in which case it finishes inside
    /// its own Play; plays counts how many times Play ran.
    /// </summary>
    class Leaf : Act
    {
        public int plays;
        public bool auto;

        public override void Play()
        {
            base.Play();
            plays++;
            if (auto)
            {
                Finish();
            }
        }
    }

    /// <summary>
    /// Number of times the list passed to Begin reported finishing; the tests expect it to rise
    /// once per full run of that list.
    /// </summary>
    int done;

    public PartsTests()
    {
        Engine.Reset();
    }

    /// <summary>
    /// Adds the children, hooks the finish count, starts the list and runs 0.05 seconds so children
    /// without a delay have played before the test looks; the list is returned so a test can stop,
    /// release or replay it.
    /// </summary>
    T Begin<T>(T list, params Act[] children) where T : ActList
    {
        list.AddChildAct(new List<Act>(children));
        list.SetFinishCallBack(act => done++);
        list.BeginPlay();
        Engine.Run(0.05f);
        return list;
    }

    static GameObjectPool NewPool(string name)
    {
        // Init comes before the lookup; once PoolManager is released the tests expect UIControler
        // to be null.
        PoolManager.Instance.Init();
        return PoolManager.Instance.UIControler.GetPool(name);
    }

    [Fact]
    public void ActsPlayInTurnOrAllAtOnceAfterTheirDelay()
    {
        Leaf a = new Leaf(), b = new Leaf(), c = new Leaf();
        ActParallel parallel = new ActParallel();
        parallel.AddChildAct(new List<Act> { b, c });
        // a waits one second after the serial reaches it, so the 0.05 seconds run by Begin leave
        // it unplayed and the parallel queued behind it untouched.
        a.SetDely(1f);
        Begin(new ActSerial(), a, parallel);
        Assert.Equal(0, a.plays);
        Engine.Run(1f);
        Assert.Equal(1, a.plays);
        Assert.Equal(0, b.plays);
        // The parallel starts only once a finishes, and then starts b and c together.
        a.Finish();
        Engine.Run(0.05f);
        Assert.Equal(new[] { 1, 1 }, new[] { b.plays, c.plays });
        b.Finish();
        c.Finish();
        // The serial reports once, only after both parallel children have finished.
        Assert.Equal(1, done);
    }

    [Fact]
    public void SerialFinishesOnceAfterItsLastChild()
    {
        // a finishes as soon as it plays, so the serial moves straight on to b.
        Leaf a = new Leaf { auto = true }, b = new Leaf();
        Begin(new ActSerial(), a, b);
        Engine.Run(1f);
        Assert.Equal(new[] { 1, 1 }, new[] { a.plays, b.plays });
        Assert.Equal(0, done);
        b.Finish();
        Assert.Equal(1, done);
    }

    [Fact]
    public void ParallelFinishesAfterAllItsChildren()
    {
        Leaf a = new Leaf(), b = new Leaf();
        ActParallel parallel = Begin(new ActParallel(), a, b);
        Assert.Equal(new[] { 1, 1 }, new[] { a.plays, b.plays });
        a.Finish();
        // A second Finish of an already finished child does not count again toward the parallel.
        a.Finish();
        Assert.Equal(0, done);
        b.Finish();
        Assert.Equal(1, done);
        // played again, it finishes again after all its children
        parallel.BeginPlay();
        Engine.Run(0.05f);
        a.Finish();
        Assert.Equal(1, done);
        b.Finish();
        Assert.Equal(2, done);
    }

    [Fact]
    public void StopDropsTheDelayedPlaysAndReleaseCutsTheCallbacks()
    {
        Leaf a = new Leaf(), b = new Leaf();
        b.SetDely(0.5f);
        ActSerial serial = Begin(new ActSerial(), a, b);
        a.Finish();
        // Stop comes while b still waits out its half-second delay, so the later run never plays
        // it.
        serial.Stop();
        Engine.Run(1f);
        Assert.Equal(0, b.plays);
        // stopped, begun again and stopped again in its delay, it does not play
        b.BeginPlay();
        b.Stop();
        Engine.Run(1f);
        Assert.Equal(0, b.plays);

        Leaf c = new Leaf(), d = new Leaf();
        ActParallel parallel = Begin(new ActParallel(), c, d);
        // Release empties m_childAct and drops the finish callback, so finishing the old children
        // no longer reaches done.
        parallel.Release();
        c.Finish();
        d.Finish();
        Assert.Equal(0, done);
        Assert.Empty(parallel.m_childAct);
    }

    [Fact]
    public void PoolKeepsAndReusesGameObjects()
    {
        GameObjectPool pool = NewPool("Card");
        GameObject card = new GameObject("Card");
        // Recycling deactivates the object and parents it under a chain of holders named
        // PoolManager, UI and the pool name.
        pool.Recycle(card);
        Assert.False(card.activeSelf);
        Assert.Equal("PoolManager/UI/Card", card.transform.parent.parent.parent.name + "/" + card.transform.parent.parent.name + "/" + card.transform.parent.name);
        Assert.Same(pool, PoolManager.Instance.UIControler.GetPool("Card"));
        // Get hands back the same object, active again; with the pool empty it returns null.
        Assert.Same(card, pool.Get());
        Assert.True(card.activeSelf);
        Assert.Null(pool.Get());
    }

    [Fact]
    public void PoolDestroysWhatIsRecycledPastItsSize()
    {
        GameObjectPool pool = NewPool("Card");
        // With room for two, the third recycled card is destroyed; Engine.Step lets the destroy
        // take effect before the check, and Get returns the kept cards in the order they were
        // recycled.
        pool.Size = 2;
        GameObject[] cards = { new GameObject(), new GameObject(), new GameObject() };
        foreach (GameObject card in cards)
        {
            pool.Recycle(card);
        }
        Engine.Step();
        Assert.True(cards[2] == null);
        Assert.Same(cards[0], pool.Get());
        Assert.Same(cards[1], pool.Get());
        Assert.Null(pool.Get());
    }

    [Fact]
    public void ReleaseDestroysThePooledObjects()
    {
        GameObjectPool pool = NewPool("Card");
        GameObject card = new GameObject("Card");
        pool.Recycle(card);
        // Releasing one pool destroys its objects and forgets the pool, so the next GetPool of
        // that name builds a new one; releasing the manager removes the UI holder and clears
        // UIControler.
        PoolManager.Instance.UIControler.ReleasePool("Card");
        Engine.Step();
        Assert.True(card == null);
        Assert.NotSame(pool, PoolManager.Instance.UIControler.GetPool("Card"));
        PoolManager.Instance.Release();
        Engine.Step();
        Assert.True(GameObject.Find("UI") == null);
        Assert.Null(PoolManager.Instance.UIControler);
    }

    [Fact]
    public void TypedEventsCallTheirListeners()
    {
        string log = "";
        Transform t = new GameObject("T").transform, u = new GameObject("U").transform;
        VoidEvent v = new VoidEvent();
        BoolEvent b = new BoolEvent();
        FloatEvent f = new FloatEvent();
        IntEvent i = new IntEvent();
        TransformEvent te = new TransformEvent();
        TransformTransformEvent tt = new TransformTransformEvent();
        // Each listener appends to one log, so the final string shows every event fired once, in
        // call order, with its argument written out, true as True and 2f as 2.
        v.AddListener(() => log += "v ");
        b.AddListener(x => log += x + " ");
        f.AddListener(x => log += x + " ");
        i.AddListener(x => log += x + " ");
        te.AddListener(x => log += x.name + " ");
        tt.AddListener((x, y) => log += x.name + y.name);
        v.Invoke();
        b.Invoke(true);
        f.Invoke(2f);
        i.Invoke(3);
        te.Invoke(t);
        tt.Invoke(t, u);
        Assert.Equal("v True 2 3 T TU", log);
    }

    [Fact]
    public void LevelDataTimeKeepsOnlyPositiveScoresPerId()
    {
        LevelDataTime data = ScriptableObject.CreateInstance<LevelDataTime>();
        // A score of 0 or below is not stored, yet the entry for id 4 is still made by this first
        // call, which is why 4 comes before 7 in dataTime.
        data.AddScore(4, 0);
        data.AddScore(7, 5);
        data.AddScore(4, -3);
        data.AddScore(4, 9);
        Assert.Equal(new[] { 4, 7 }, data.dataTime.ConvertAll(d => d.id));
        Assert.Equal(new[] { 9 }, data.dataTime[0].scoreList);
        Assert.Equal(new[] { 5 }, data.dataTime[1].scoreList);
    }

    [Fact]
    public void TestBrainLogsItsModeAndLevelType()
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        // Console output is captured and restored in finally, so later tests write to the real
        // console even if the component throws.
        Console.SetOut(output);
        try
        {
            TestBrain brain = new GameObject("TestBrain").AddComponent<TestBrain>();
            brain.gameMode = GameMode.Normal;
            brain.levelType = LevelType.LevelSum;
            // One Step starts the component, which writes its lines; the last line ends with a
            // newline, so Split leaves an empty string at the end.
            Engine.Step();
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Equal(new[] { "[Error] 211", "Normal", "LevelSum", "" }, output.ToString().Split('\n'));
    }
}

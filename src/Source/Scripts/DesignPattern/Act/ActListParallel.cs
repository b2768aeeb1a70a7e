/*
 * Runs all child actions at once and finishes when every child has reported completion. Play
 * starts each child through BeginPlay and tracks finished children in a list. A child's finish
 * report adds that child once, and when the list is as long as the child list the node finishes.
 * Stop halts the unfinished children and marks them finished, so later reports from them change
 * nothing.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 并行列表节点
/// </summary>
public class ActParallel : ActList
{
    //已完成的子节点
    private List<Act> m_finishChildAct = new List<Act>();

    //========================================================//

    #region iAct
    public override void Play()
    {
        if (m_playing)
        {
            UnityEngine.Debug.LogError("行为正在播放中");
            return;
        }

        if (m_childAct.Count < 1)
        {
            UnityEngine.Debug.LogError("该行为没有子行为节点");
        }

        base.Play();
        // Cleared before the children start, so completions from an earlier run don't count toward
        // this one.
        m_finishChildAct.Clear();
        for (int i = 0; i < m_childAct.Count; i++)
        {
            if (m_childAct[i] != null)
            {
                m_childAct[i].BeginPlay();
            }
        }
        m_playing = true;
        // Handles an empty child list, which finishes immediately.
        if (IsAllFinish())
        {
            Finish();
        }
    }

    public override void Stop()
    {
        base.Stop();
        for (int i = 0; i < m_childAct.Count; i++)
        {
            if (m_childAct[i] != null && !m_finishChildAct.Contains(m_childAct[i]))
            {
                m_childAct[i].Stop();
                m_finishChildAct.Add(m_childAct[i]);
            }
        }
        m_playing = false;
    }

    public override void Finish()
    {
        base.Finish();
        m_playing = false;
    }

    public override void Release()
    {
        base.Release();
        for (int i = 0; i < m_childAct.Count; i++)
        {
            if (m_childAct[i] != null)
                m_childAct[i].Release();
        }
        m_childAct.Clear();
        m_finishChildAct.Clear();
        m_playing = false;
    }

    #endregion

    //========================================================//

    #region 节点操作



    /// <summary>
    /// 子节点播放完成
    /// </summary>
    public override void OnChildActFinishCallBack(Act act)
    {
        base.OnChildActFinishCallBack(act);
        if (act == null)
        {
            return;
        }
        // The Contains check keeps one child from being counted twice toward the total.
        if (!m_finishChildAct.Contains(act))
        {
            m_finishChildAct.Add(act);

            if (IsAllFinish())
            {
                Finish();
            }
        }

    }

    /// <summary>
    /// 是否所有节点播放完成
    /// </summary>
    private bool IsAllFinish()
    {
        return m_finishChildAct.Count >= m_childAct.Count;
    }
    #endregion

    //========================================================//
}

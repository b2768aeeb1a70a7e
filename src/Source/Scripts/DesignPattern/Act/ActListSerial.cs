/*
 * Runs child actions one after another by index. Play resets the index to 0 and starts the first
 * child. Each child's finish report advances the index and starts the next child, and once the
 * index passes the last child the node finishes. Stop halts the current and remaining children and
 * moves the index to the end.
 */
using UnityEngine;

/// <summary>
/// 串行列表节点
/// </summary>
public class ActSerial : ActList
{
    //当前播放的行为
    private int m_curIndex = 0;

    //========================================================//

    #region iAct
    public override void Play()
    {
        if (m_playing)
        {
            return;
        }

        // Reset before base.Play and PlayNextAct so that a replay starts from the first child.
        m_curIndex = 0;
        base.Play();
        m_playing = true;
        PlayNextAct();
    }

    public override void Stop()
    {
        base.Stop();
        for (int i = 0; i < m_childAct.Count; i++)
        {
            if (i >= m_curIndex && m_childAct[i] != null)
                m_childAct[i].Stop();
        }
        m_curIndex = m_childAct.Count;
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
        m_playing = false;
        for (int i = 0; i < m_childAct.Count; i++)
        {
            if (m_childAct[i] != null)
                m_childAct[i].Release();
        }
        m_childAct.Clear();
    }

    #endregion

    //========================================================//

    #region 节点逻辑
    /// <summary>
    /// 子节点播放完成
    /// </summary>
    public override void OnChildActFinishCallBack(Act act)
    {
        base.OnChildActFinishCallBack(act);
        m_curIndex++;
        PlayNextAct();
    }

    private void PlayNextAct()
    {
        if (m_curIndex < m_childAct.Count && m_childAct[m_curIndex] != null)
        {
            m_childAct[m_curIndex].BeginPlay();
        }

        // With three children, the third report raises the index to 3 and Finish runs; an empty
        // list finishes at once.
        if (IsAllFinish())
        {
            Finish();
        }
    }

    private bool IsAllFinish()
    {
        return m_curIndex >= m_childAct.Count;
    }

    #endregion
    //========================================================//
}

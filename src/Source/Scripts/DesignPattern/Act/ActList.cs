/*
 * Composite act that keeps child acts in a list and registers its OnChildActFinishCallBack as each
 * child's finish callback when adding it. Children can be added or removed only while m_playing is
 * false; otherwise the call logs an error and changes nothing. Subclasses override
 * OnChildActFinishCallBack to react when a child finishes.
 */
using System.Collections.Generic;

/// <summary>
/// 列表节点
/// </summary>
public class ActList : Act
{
    /// <summary>
    /// 子节点
    /// </summary>
    public List<Act> m_childAct = new List<Act>();

    /// <summary>
    /// 正在播放中
    /// </summary>
    public bool m_playing;

    //========================================================//
    #region 节点操作
    /// <summary>
    /// 添加子节点
    /// </summary>
    public void AddChildAct(Act act)
    {
        if (act == null)
        {
            UnityEngine.Debug.LogError("行为节点为空");
            return;
        }

        if (m_playing)
        {
            UnityEngine.Debug.LogError("行为正在播放中，不能新增子节点");
            return;
        }

        // Duplicates are ignored, so this list holds an act and sets its callback at most once.
        if (!m_childAct.Contains(act))
        {
            act.SetFinishCallBack(OnChildActFinishCallBack);
            m_childAct.Add(act);

            UnityEngine.Debug.Log("新增行为节点");
        }
    }

    /// <summary>
    /// 添加子节点列表
    /// </summary>
    public void AddChildAct(List<Act> actList)
    {
        if (actList == null)
        {
            UnityEngine.Debug.LogError("行为节点列表为空");
            return;
        }

        // The whole list is rejected while playing; otherwise each item goes through AddChildAct,
        // which skips null and duplicate entries one by one.
        if (m_playing)
        {
            UnityEngine.Debug.LogError("行为正在播放中，不能新增子节点列表");
            return;
        }

        for (int i = 0; i < actList.Count; i++)
        {
            AddChildAct(actList[i]);
        }
    }

    /// <summary>
    /// 移除子节点
    /// </summary>
    public void RemoveChildAct(Act act)
    {
        if (act == null)
        {
            UnityEngine.Debug.LogError("要移除的子节点为null");
            return;
        }

        if (m_playing)
        {
            UnityEngine.Debug.LogError("行为正在播放，不能移除子节点");
            return;
        }

        if (m_childAct.Contains(act))
        {
            m_childAct.Remove(act);
        }
    }

    /// <summary>
    /// 移除行为列表
    /// </summary>
    public void RemoveChildAct(List<Act> listAct)
    {
        if (listAct == null)
        {
            UnityEngine.Debug.LogError("行为节点列表为空");
            return;
        }

        if (m_playing)
        {
            UnityEngine.Debug.LogError("行为正在播放中，不能移除子节点列表");
            return;
        }

        // Each entry goes through RemoveChildAct, so null entries are logged and skipped, and acts
        // not in the list are left alone.
        for (int i = 0; i < listAct.Count; i++)
        {
            RemoveChildAct(listAct[i]);
        }
    }
    #endregion

    /// <summary>
    /// Registered as every added child's finish callback; the body is empty here, so subclasses
    /// supply the reaction.
    /// </summary>
    public virtual void OnChildActFinishCallBack(Act act)
    {

    }

    //========================================================//
}

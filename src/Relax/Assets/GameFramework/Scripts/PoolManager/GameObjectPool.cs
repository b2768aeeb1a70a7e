/*
 * Keeps inactive GameObjects of one kind for reuse, under a holder transform named after the pool
 * and parented to the transform given at construction. Recycle parks an object in the list until
 * the cap in Size is reached, and destroys any extra object past that cap. Get hands back the
 * earliest parked object, first in first out, and reactivates it. Release destroys every parked
 * object along with the holder.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameObjectPool
{
    private string m_name;

    public string Name
    {
        get { return m_name; }
    }

    /// <summary>
    /// Cap on parked objects, starting at PoolManager.GameObjectPoolSize (10); with 10 already
    /// parked, an eleventh Recycle destroys its object instead of keeping it.
    /// </summary>
    private int m_size = PoolManager.GameObjectPoolSize;
    private GameObjectPoolCtrl m_poolCtrl;
    private List<GameObject> m_GameObjectList = new List<GameObject>();//当前池内的GameObject
    private Transform m_root;
    private Transform m_rootParent;
    private Transform Root
    {
        get
        {
            if (null == m_root)
            {
                // The holder is built on first access rather than in the constructor, so it sits
                // under whatever m_rootParent holds at that moment.
                m_root = new GameObject().GetComponent<Transform>();
                m_root.SetParent(m_rootParent);
                m_root.localPosition = Vector3.zero;
                m_root.name = m_name;
            }
            return m_root;
        }
        set
        {
            m_root = value;
        }
    }

    public int Size
    {
        get
        {
            return m_size;
        }
        set
        {
            m_size = value;
        }
    }

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="name"></param>
    /// <param name="ctrl"></param>
    /// <param name="parent"></param>
    public GameObjectPool(string name, GameObjectPoolCtrl ctrl, Transform parent)
    {
        // A null or empty name leaves every field unset, so a holder created later gets a null
        // name and no parent, which places it at the scene root.
        if (string.IsNullOrEmpty(name))
        {
            return;
        }
        m_name = name;
        m_poolCtrl = ctrl;
        m_rootParent = parent;
    }

    /// <summary>
    /// 回收
    /// </summary>
    /// <param name="gameObject"></param>
    public void Recycle(GameObject gameObject)
    {
        if (null == gameObject)
        {
            return;
        }
        if (m_GameObjectList.Count >= Size)
        {
            Object.Destroy(gameObject);
            return;
        }
        gameObject.SetActive(false);
        // worldPositionStays false keeps the object's local position, rotation and scale relative
        // to the holder instead of preserving its world placement.
        gameObject.transform.SetParent(Root, false);
        m_GameObjectList.Add(gameObject);
    }

    /// <summary>
    /// 取出1个GameObject
    /// </summary>
    /// <returns></returns>
    public GameObject Get()
    {
        if (m_GameObjectList.Count > 0)
        {
            // Index 0 is the earliest recycled entry; an entry destroyed while parked is returned
            // as is, without being activated.
            GameObject go = m_GameObjectList[0];
            m_GameObjectList.RemoveAt(0);
            if (null != go)
            {
                go.SetActive(true);
            }
            return go;
        }
        // An empty pool yields null rather than creating an instance.
        return null;
    }

    /// <summary>
    /// 释放本pool资源
    /// </summary>
    public void Release()
    {
        if (m_GameObjectList != null)
        {
            int count = m_GameObjectList.Count;
            for (int i = 0; i < count; i++)
            {
                Object.Destroy(m_GameObjectList[i]);
            }
            m_GameObjectList.Clear();

            if (null != Root)
            {
                if (null != Root.gameObject)
                {
                    Object.Destroy(Root.gameObject);
                }
                Root = null;
            }
        }
    }
}

/*
 * Groups named GameObjectPools under one holder transform, which the constructor creates, names
 * after the controller and parents to the given transform. GetPool returns the pool registered for
 * a name, or creates and registers one whose holder will sit under this controller's holder.
 * ReleasePool(string) empties a pool and unregisters it, and ReleaseAll does the same for every
 * pool. Destroy calls ReleaseAll before destroying the controller's own holder.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameObjectPoolCtrl
{
    private string m_name;
    private Transform m_root;
    private Dictionary<string, GameObjectPool> m_poolDic = new Dictionary<string, GameObjectPool>();

    /// <summary>
    /// GameObject控制器
    /// </summary>
    /// <param name="name"></param>
    /// <param name="parent"></param>
    public GameObjectPoolCtrl(string name, Transform parent)
    {
        m_name = name;
        if (null == m_root)
        {
            m_root = new GameObject().GetComponent<Transform>();
            m_root.SetParent(parent);
            m_root.localPosition = Vector3.zero;
        }
        m_root.name = m_name;
    }

    /// <summary>
    /// 销毁组件
    /// </summary>
    public void Destroy()
    {
        // Pools are released first, so each pool's holder under m_root is destroyed explicitly
        // before the parent node goes.
        ReleaseAll();
        if (m_root != null)
        {
            Object.DestroyObject(m_root.gameObject);
            m_root = null;
        }
    }

    /// <summary>
    /// 获取一个GameObjectPool
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public GameObjectPool GetPool(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }

        if (m_poolDic.ContainsKey(name))
        {
            if (m_poolDic[name] != null)
            {
                return m_poolDic[name];
            }
            GameObjectPool pool = new GameObjectPool(name, this, m_root);
            m_poolDic.Add(name, pool);
            m_poolDic[name] = pool;
            return pool;
        }

        // On the first request for a name, the new pool receives m_root, so its holder will be
        // created under this controller's node.
        GameObjectPool newPool = new GameObjectPool(name, this, m_root);
        m_poolDic.Add(name, newPool);

        return newPool;
    }

    /// <summary>
    /// 释放一个GameObjectPool
    /// </summary>
    /// <param name="pool"></param>
    public void ReleasePool(GameObjectPool pool)
    {
        // Empties the pool but leaves it registered, so a later GetPool with its name still
        // returns this same, now empty, pool.
        if (pool == null) return;

        pool.Release();
    }

    /// <summary>
    /// 释放一个GameObjectPool
    /// </summary>
    /// <param name="resource"></param>
    public void ReleasePool(string resource)
    {
        if (string.IsNullOrEmpty(resource))
        {
            return;
        }

        if (m_poolDic.ContainsKey(resource))
        {
            if (m_poolDic[resource] == null)
            {
                return;
            }
            m_poolDic[resource].Release();
            // Unlike ReleasePool(GameObjectPool), this drops the dictionary entry, so the next
            // GetPool with this name builds a fresh pool.
            m_poolDic.Remove(resource);
            return;
        }
    }

    /// <summary>
    /// 释放所有的GameObjectPool
    /// </summary>
    public void ReleaseAll()
    {
        foreach (var pool in m_poolDic)
        {
            if (pool.Value != null)
                pool.Value.Release();
        }
        // Clearing after the loop rather than inside it avoids modifying the dictionary while it
        // is being enumerated.
        m_poolDic.Clear();
    }
}

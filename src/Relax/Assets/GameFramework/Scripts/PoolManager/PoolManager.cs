/*
 * Singleton that owns three pool controllers, for models, effects and UI, all parented to a scene
 * object named "PoolManager". Init creates only the controllers that are still null, so calling it
 * again keeps the existing ones.
 */
using UnityEngine;


public class PoolManager:  Singleton<PoolManager>
{
    /// <summary>
    /// Default cap on how many objects each GameObjectPool keeps parked.
    /// </summary>
    public const int GameObjectPoolSize = 10;

    private Transform m_root;

    public GameObjectPoolCtrl ModelControler;
    public GameObjectPoolCtrl EffectControler;
    public GameObjectPoolCtrl UIControler;

    /// <summary>
    /// 对象池组件初始化
    /// </summary>
    public void Init()
    {
        GameObject go = GameObject.Find("PoolManager");
        // If the scene object is missing, the controllers stay as they were, null on a first call.
        if (go == null)
        {
            Debug.LogError("没有找到对象池GameObject");
            return;
        }
        m_root = go.transform;
        if (ModelControler == null)
        {
            ModelControler = new GameObjectPoolCtrl("Model", m_root);
        }

        if (EffectControler == null)
        {
            EffectControler = new GameObjectPoolCtrl("Effect", m_root);
        }

        if (UIControler == null)
        {
            UIControler = new GameObjectPoolCtrl("UI", m_root);
        }
    }

    /// <summary>
    /// 对象池组件销毁
    /// </summary>
    public void Release()
    {
        // Each controller is destroyed and set to null, so a later Init builds fresh ones.
        if (ModelControler != null)
        {
            ModelControler.Destroy();
            ModelControler = null;
        }

        if (EffectControler != null)
        {
            EffectControler.Destroy();
            EffectControler = null;
        }

        if(UIControler != null)
        {
            UIControler.Destroy();
            UIControler = null;
        }
    }
}

/*
 * Lazily supplies one component of type T: Instance returns the cached one, else the first found
 * in the scene, else adds one to a new GameObject named after T.
 */
using UnityEngine;

/// <summary>
/// 单例基类
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
                if (instance == null)
                {
                    GameObject go = new GameObject(typeof(T).Name);
                    instance = go.AddComponent<T>();
                }
            }
            return instance;
        }
    }
}

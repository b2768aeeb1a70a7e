/*
 * Finds a panel of type T under this object by GameObject name, inactive ones included; the first
 * match wins, and none found logs an error and returns null.
 */
using UnityEngine;

/// <summary>
/// 按名字获取面板
/// </summary>
public class UIManager : Singleton<UIManager>
{
    public T GetPanel<T>(string name) where T : BasePanelUI
    {
        T[] panels = GetComponentsInChildren<T>(true);
        for (int i = 0; i < panels.Length; i++)
        {
            if (panels[i].name == name)
            {
                return panels[i];
            }
        }
        Debug.LogError("Panel not found: " + name);
        return null;
    }
}

/*
 * Base for screen panels: Start runs Init then BtnEvent, empty hooks for subclasses to override,
 * and Show and Hide toggle uiRoot, which must be assigned.
 */
using UnityEngine;

/// <summary>
/// 界面面板基类
/// </summary>
public class BasePanelUI : MonoBehaviour
{
    public GameObject uiRoot;

    protected virtual void Start()
    {
        Init();
        BtnEvent();
    }

    public virtual void Init()
    {
    }

    public virtual void BtnEvent()
    {
    }

    public virtual void Show()
    {
        uiRoot.SetActive(true);
    }

    public virtual void Hide()
    {
        uiRoot.SetActive(false);
    }
}

using UnityEngine;

/// <summary>
/// Base of the UI panels: Init and BtnEvent once at start, Show and Hide turn uiRoot on and off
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

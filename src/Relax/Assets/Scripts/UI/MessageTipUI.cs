using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A short message that hides itself after a while
/// </summary>
public class MessageTipUI : BasePanelUI
{
    public Text tipText;

    public void ShowTip(string text, float seconds)
    {
        CancelInvoke();
        tipText.text = text;
        Show();
        Invoke("Hide", seconds);
    }
}

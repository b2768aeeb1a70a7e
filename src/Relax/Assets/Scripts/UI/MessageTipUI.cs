/*
 * Shows a tip, then hides it after the given seconds; a new tip cancels the pending hide.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 消息提示，显示一段时间后隐藏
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

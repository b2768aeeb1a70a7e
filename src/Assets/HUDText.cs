/*
 * Shows a floating "-N Sec" penalty label at a given position. The label starts in the start
 * color, rises 60 units over half a second, then fades to the end color in 0.2 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class HUDText : MonoBehaviour
{
    public RectTransform reduceSecRoot;
    public Text reduceSecText;

    public Color reduceSecStartColor = Color.red;
    public Color reduceSecEndColor = new Color(1, 0, 0, 0);

    public void ShowReduceSec(int sec, Vector3 pos)
    {
        reduceSecRoot.position = pos;
        reduceSecText.text = string.Format("-{0}Sec", sec);
        reduceSecText.color = reduceSecStartColor;
        // Killing the move and color tweens first lets a repeat call restart the animation cleanly
        // instead of running alongside one still in progress.
        reduceSecText.rectTransform.DOKill();
        reduceSecText.DOKill();
        reduceSecText.rectTransform.localPosition = Vector3.zero;
        reduceSecText.rectTransform.DOLocalMove(new Vector3(0, 60), 0.5f).onComplete = delegate ()
        {
            reduceSecText.DOColor(reduceSecEndColor, 0.2f);
        };
    }
}

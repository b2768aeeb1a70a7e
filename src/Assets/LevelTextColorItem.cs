/*
 * A button with two text labels that scroll like a ticker. Every Init after the first slides the
 * current word up and the new one in from below, then swaps the two labels' roles. A press asks
 * the owning LevelTextColor whether the stored color is right; a right answer adds a point and a
 * wrong one costs two seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LevelTextColorItem : MonoBehaviour
{
    public Button btn;
    Text curText;
    Text nextText;
    public Text text1;
    public Text text2;
    UnityEngine.Color curColor;
    UnityEngine.Color showColor;
    LevelTextColor ltc;

    void Start()
    {
        btn.onClick.AddListener(BtnPress);
    }

    void BtnPress()
    {
        if (!ltc.IsRight(curColor))
        {
            LevelManager.Instance.ReduceSec(2, curText.rectTransform.position);
            return;
        }
        ltc.AddScore(1);
    }

    public void Init(UnityEngine.Color _color, string _colorStr, UnityEngine.Color _showColor, LevelTextColor _ltc)
    {
        ltc = _ltc;
        curColor = _color;
        showColor = _showColor;
        // On the first call only, the labels are placed without animation, with the spare label
        // 100 units below.
        if (curText == null)
        {
            text1.rectTransform.localPosition = new Vector3(0, 0);
            text2.rectTransform.localPosition = new Vector3(0, -100);
            curText = text1;
            nextText = text2;
            curText.text = _colorStr;
            curText.color = _showColor;
        }
        else
        {
            // Passing true completes an unfinished slide rather than dropping it, so its swap
            // callback still runs and the labels are settled before they are reused.
            curText.rectTransform.DOKill(true);
            nextText.rectTransform.DOKill(true);
            nextText.text = _colorStr;
            nextText.color = showColor;
            curText.rectTransform.DOLocalMove(new Vector3(0, 100), 0.3f);
            nextText.rectTransform.DOLocalMove(new Vector3(0, 0), 0.3f).onComplete = delegate ()
            {
                // The labels swap roles, and the one that left is reset to the bottom slot for the
                // next Init.
                Text temText = curText;
                curText = nextText;
                nextText = temText;
                nextText.rectTransform.localPosition = new Vector3(0, -100);
            };
        }
    }
}

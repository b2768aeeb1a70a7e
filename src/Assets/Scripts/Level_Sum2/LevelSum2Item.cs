/*
 * Shows one colored tile with a number in the LevelSum2 level and has no click handling. InitItem
 * stores the number and the owner, fades the tile image to the given color, and slides the new
 * number in. The slide uses two Text objects: the first call places the number directly, and later
 * calls animate it up from y -100.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LevelSum2Item : MonoBehaviour
{
    public Text text1;
    public Text text2;

    Text curText;
    Text nextText;
    public int curNumber;
    public Image colorImage;

    private LevelSum2 levelSum2;

    private void Start()
    {

    }

    public void InitItem(Color imageColor, int number, LevelSum2 ls2)
    {
        curNumber = number;
        levelSum2 = ls2;

        // The color fade lasts 0.3 s, the same as the text slide.
        colorImage.DOColor(imageColor, 0.3f);
        if (curText == null)
        {
            text1.rectTransform.localPosition = new Vector3(0, 0);
            text2.rectTransform.localPosition = new Vector3(0, -100);
            curText = text1;
            nextText = text2;
            curText.text = curNumber.ToString();
        }
        else
        {
            // Completing earlier tweens runs their swap, so a fast re-Init does not leave the
            // texts mid-move.
            curText.rectTransform.DOKill(true);
            nextText.rectTransform.DOKill(true);
            nextText.text = curNumber.ToString();
            curText.rectTransform.DOLocalMove(new Vector3(0, 100), 0.3f);
            nextText.rectTransform.DOLocalMove(new Vector3(0, 0), 0.3f).onComplete = delegate
            {
                Text tmpText = curText;
                curText = nextText;
                nextText = tmpText;
                nextText.rectTransform.localPosition = new Vector3(0, -100);
            };
        }
    }
}

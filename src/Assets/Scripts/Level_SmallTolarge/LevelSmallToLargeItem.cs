/*
 * A numbered grid cell that animates to a new number with a vertical slide between two Text
 * objects. curText sits at y 0 and nextText waits at y -110. On a correct tap, the owning level
 * supplies the next number, which slides in from below while the old one leaves upward. A wrong
 * tap costs time instead.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LevelSmallToLargeItem : MonoBehaviour
{
    public Text text1;
    public Text text2;
    public Button itemButton;

    Text curText;
    Text nextText;
    public int curNumber;

    private LevelSmallToLarge lsl;

    // Start is called before the first frame update
    void Start()
    {
        itemButton.onClick.AddListener(ItemButtonPress);
    }

    public void InitItem(int number, LevelSmallToLarge _lsl)
    {
        lsl = _lsl;
        // The text positions and the cur/next roles are reset here, so a redeal starts from the
        // resting layout.
        text1.rectTransform.localPosition = new Vector3(0, 0);
        text2.rectTransform.localPosition = new Vector3(0, -110);
        curText = text1;
        nextText = text2;
        curNumber = number;
        curText.text = number.ToString();
    }

    public void UpdateItem(int number)
    {
        curNumber = number;
        nextText.text = curNumber.ToString();
        // Both texts move over 0.3 s. Once the move completes, the references swap and the old
        // text drops back below, ready for the next update.
        curText.rectTransform.DOLocalMove(new Vector3(0, 110), 0.3f);
        nextText.rectTransform.DOLocalMove(new Vector3(0, 0), 0.3f).onComplete = delegate
        {
            Text tmpText = curText;
            curText = nextText;
            nextText = tmpText;
            nextText.rectTransform.localPosition = new Vector3(0, -110);
        };
    }

    void ItemButtonPress()
    {
        if (!lsl.IsRight(curNumber))
        {
            Singleton<LevelManager>.Instance.ReduceSec(2, transform.position);
            Singleton<SoundManager>.Instance.PlayAudio("Audio_error");
        }
        else
        {
            lsl.AddScore(1);
            UpdateItem(lsl.GetNextNumber());
            Singleton<SoundManager>.Instance.PlayAudio("Audio_btn");
        }
    }
}

/*
 * Drives one answer tile in the addition level. The tile holds a total, shows it as a random split
 * "a+b", and on click asks LevelSum whether that total is the target. A right answer scores and
 * plays a click sound; a wrong one plays an error sound and calls ReduceSec(2, …). Init sets the
 * total and slides the new text up from below. It uses two Text objects that swap roles when the
 * slide ends.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class LevelSumItem : MonoBehaviour
{

    public Text text1;
    public Text text2;
    public Button itemButton;

    Text curText;
    Text nextText;
    private int curSum;

    private LevelSum ls;

    // Start is called before the first frame update
    void Start()
    {
        itemButton.onClick.AddListener(OnButtonPress);
    }

    private void OnButtonPress()
    {
        // A right answer makes IsRight start a new round, which re-Inits this item. The branch was
        // already chosen from the old total.
        if (!ls.IsRight(curSum))
        {
            Singleton<SoundManager>.Instance.PlayAudio("Audio_error");
            Singleton<LevelManager>.Instance.ReduceSec(2, transform.position);
        }
        else 
        {
            Singleton<SoundManager>.Instance.PlayAudio("Audio_btn");
            ls.AddScore(1);
        }
    }

    public void Init(int sum, LevelSum _ls)
    {
        curSum = sum;
        ls = _ls;

        // On the first Init, text1 shows the split at y 0 and text2 waits at y -100.
        if (curText == null)
        {
            text1.rectTransform.localPosition = new Vector3(0, 0);
            text2.rectTransform.localPosition = new Vector3(0, -100);
            curText = text1;
            nextText = text2;
            curText.text = GetTextStr(sum);
        }
        else
        {
            // Finishing any running slide also runs its swap, so the roles are settled before the
            // next slide.
            curText.rectTransform.DOKill(true);
            nextText.rectTransform.DOKill(true);
            nextText.text = GetTextStr(sum);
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

    private string GetTextStr(int sum)
    {
        // The int Range gives 1..sum-1, so both addends are at least 1. For example, sum 12 might
        // show "5+7".
        int addItem1 = Random.Range(1, sum);
        int addItem2 = sum - addItem1;
        return string.Format("{0}+{1}", addItem1, addItem2);
    }


}

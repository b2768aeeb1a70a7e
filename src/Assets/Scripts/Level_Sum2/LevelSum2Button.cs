/*
 * Drives a number button in the LevelSum2 level. Its click listener checks the stored number with
 * LevelSum2.IsRight, then adds a point and plays a click sound, or calls ReduceSec(2, …) and plays
 * an error sound. Init must come first, since the listener relies on the LevelSum2 it stores. Each
 * later Init slides the new number in from y -100 while the old one leaves upward.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LevelSum2Button : MonoBehaviour
{
    public Button btn;
    public Text text1;
    public Text text2;
    private Text curText;
    private Text nextText;

    private int number;
    private LevelSum2 levelSum2;

    // Start is called before the first frame update
    void Start()
    {
        btn.onClick.AddListener(() =>
        {
            if(!levelSum2.IsRight(number))
            {
                Singleton<LevelManager>.Instance.ReduceSec(2, transform.position);
                Singleton<SoundManager>.Instance.PlayAudio("Audio_error");
            }
            else
            {
                levelSum2.AddScore(1);
                Singleton<SoundManager>.Instance.PlayAudio("Audio_btn");
            }
        });
    }

    public void Init(int _number, LevelSum2 ls2)
    {
        number = _number;
        levelSum2 = ls2;

        // The first call just places the texts: text1 is shown at 0 and text2 is hidden at -100.
        if (curText == null)
        {
            text1.rectTransform.localPosition = new Vector3(0, 0);
            text2.rectTransform.localPosition = new Vector3(0, -100);
            curText = text1;
            nextText = text2;
            curText.text = number.ToString();
        }
        else
        {
            // Completing both tweens fires the pending swap, so the roles are correct before the
            // new number is written.
            curText.rectTransform.DOKill(true);
            nextText.rectTransform.DOKill(true);
            nextText.text = number.ToString();
            curText.rectTransform.DOLocalMove(new Vector3(0, 100), 0.3f);
            // When the slide ends, the visible text becomes current and the other is reset to
            // -100.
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

/*
 * One answer button for the clock level. It holds a time, forwards presses to the level's IsRight,
 * and applies the score or penalty. Two stacked Text objects scroll the label: the current one
 * slides up out of view while the next one rises from below, and then the two swap roles. Init
 * must run before UpdateItem or a press, because both read the level reference and the text slots
 * it sets up.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LevelColockItem : MonoBehaviour
{
    public Text text1;
    public Text text2;
    /// <summary>
    /// These two fields swap after every scroll, so either of text1 and text2 can be the visible
    /// label.
    /// </summary>
    private Text curText;
    private Text nextText;

    private int hour;
    private int minute;

    public Button btn;

    private LevelColock lc;

    void Start()
    {
        btn.onClick.AddListener(BtnPress);
    }

    void BtnPress()
    {
        if(lc.IsRight(hour,minute) == false)
        {
            Singleton<LevelManager>.Instance.ReduceSec(2, this.transform.position);
            Singleton<SoundManager>.Instance.PlayAudio("Audio_error", false, 1f);
        }
        else
        {
            lc.AddScore(1);
            Singleton<SoundManager>.Instance.PlayAudio("Audio_btn", false, 1f);
        }
    }

    public void Init(int _hour, int _minute, LevelColock _lc)
    {
        hour = _hour;
        minute = _minute;
        lc = _lc;
        // The visible text sits at 0 and the waiting one at -100, below it.
        text1.rectTransform.localPosition = new Vector3(0, 0);
        text2.rectTransform.localPosition = new Vector3(0, -100);
        curText = text1;
        nextText = text2;
        curText.text = TimeStr(hour, minute);
    }

    public void UpdateItem(int _hour,int _minute)
    {
        hour = _hour;
        minute = _minute;
        // Passing true completes any running move first, which also runs its pending swap, so a
        // quick second update starts from settled positions.
        curText.rectTransform.DOKill(true);
        nextText.rectTransform.DOKill(true);
        nextText.text = TimeStr(hour,minute);
        curText.rectTransform.DOLocalMove(new Vector3(0, 100), 0.3f);
        // Once the move ends, the roles swap and the text now hidden is parked back at -100 for
        // the next scroll.
        nextText.rectTransform.DOLocalMove(new Vector3(0, 0), 0.3f).OnComplete(delegate ()
        {
            Text tempText = curText;
            curText = nextText;
            nextText = tempText;
            nextText.rectTransform.localPosition = new Vector3(0, -100);
        });
    }

    string TimeStr(int _hour, int _minute)
    {
        string hourStr = "";
        string minuteStr = "";
        // The hour and minute are zero-padded to two digits, so 3 and 5 give "03:05".
        if (_hour > 9)
        {
            hourStr = _hour.ToString();
        }
        else
        {
            hourStr = string.Format("0{0}", _hour);
        }
        if (_minute < 10)
        {
            minuteStr = string.Format("0{0}", _minute);
        }
        else
        {
            minuteStr = _minute.ToString();
        }
        return string.Format("{0}:{1}", hourStr, minuteStr);
    }
}

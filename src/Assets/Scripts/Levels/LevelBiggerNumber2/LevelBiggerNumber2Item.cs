/*
 * One pressable item that shows a random number, a sum or a difference, keeps its value in
 * totalNumber, and asks the owning level whether that value is the largest. A wrong press costs
 * time and shows errorObj until the next reroll. A right press scores a point.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelBiggerNumber2Item : MonoBehaviour
{
    public Text numberText;
    public Button btn;
    public GameObject errorObj;
    LevelBiggerNumber2 lbn2;
    public int totalNumber;

    void Start()
    {
        btn.onClick.AddListener(OnBtnPress);
    }

    void OnBtnPress()
    {
        // IsBigger has already rerolled every item when this returns true, so only the wrong
        // branch needs visible feedback here.
        if (lbn2.IsBigger(this) == false)
        {
            Singleton<LevelManager>.Instance.ReduceSec(2, numberText.rectTransform.position);
            errorObj.SetActive(true);
            Singleton<SoundManager>.Instance.PlayAudio("Audio_error", false, 1f);
        }
        else
        {
            lbn2.AddScore(1);
            Singleton<SoundManager>.Instance.PlayAudio("Audio_btn", false, 1f);
        }
    }

    /// <summary>
    /// OnBtnPress reads lbn2, so this must run before the button can be pressed.
    /// </summary>
    public void InitItem(LevelBiggerNumber2 _lbn2)
    {
        lbn2 = _lbn2;
    }

    public void UpdateItem()
    {
        errorObj.SetActive(false);
        int startNum = 0;
        int baseNum = 0;
        int endNum = 0;

        // Each mode gives the ranges [startNum, baseNum) for the small number and [baseNum,
        // endNum) for the big one. In any other mode all three stay 0 and every roll gives 0.
        if (lbn2.gameMode == GameMode.Easy)
        {
            startNum = 1;
            baseNum = 10;
            endNum = 15;
        }
        else if (lbn2.gameMode == GameMode.Normal)
        {
            startNum = 1;
            baseNum = 15;
            endNum = 20;
        }
        else if (lbn2.gameMode == GameMode.Hard)
        {
            startNum = 10;
            baseNum = 20;
            endNum = 25;
        }

        float value = Random.value;
        // About half of the time the item shows a single number below baseNum. The integer
        // Random.Range excludes its upper bound.
        if (value > 0.5f)
        {
            totalNumber = Random.Range(startNum, baseNum);
            numberText.text = totalNumber.ToString();
        }
        else
        {
            int num1 = Random.Range(startNum, baseNum);
            // num2 is always at least baseNum and num1 is always below it, so a difference is
            // never negative. For example, Easy with num2 = 12 and num1 = 7 gives "12 - 7" = 5 or
            // "12 + 7" = 19.
            int num2 = Random.Range(baseNum, endNum);
            if (Random.value > 0.5f)
            {
                totalNumber = num2 + num1;
                numberText.text = string.Format("{0} + {1}", num2, num1);
            }
            else
            {
                totalNumber = num2 - num1;
                numberText.text = string.Format("{0} - {1}", num2, num1);
            }
        }
    }
}

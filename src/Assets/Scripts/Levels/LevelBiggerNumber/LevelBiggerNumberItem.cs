/*
 * Shows one number button for the largest-number minigame. A tap asks the owning level whether
 * this number is the largest. A correct tap adds a point and plays a click. A wrong tap costs
 * time, shows an error marker and plays an error sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelBiggerNumberItem : MonoBehaviour
{
    public Button btn;
    public Text numberText;
    public GameObject errorObj;

    public int number;
    LevelBiggerNumber levelBiggerNumber;

    void Start()
    {
        // Taps before Init has linked the level would dereference a null level.
        btn.onClick.AddListener(OnBtnPress);
    }

    void OnBtnPress()
    {
        // On success IsBigger has already redrawn the numbers, using the score from before this
        // point is added.
        if (levelBiggerNumber.IsBigger(number) == false)
        {
            // Two seconds are taken off, with feedback anchored at this number's text.
            Singleton<LevelManager>.Instance.ReduceSec(2, numberText.rectTransform.position);
            errorObj.SetActive(true);
            Singleton<SoundManager>.Instance.PlayAudio("Audio_error", false, 1f);
        }
        else
        {
            levelBiggerNumber.AddScore(1);
            Singleton<SoundManager>.Instance.PlayAudio("Audio_btn", false, 1f);
        }
    }

    public void Init(LevelBiggerNumber _levelBiggerNumber)
    {
        levelBiggerNumber = _levelBiggerNumber;
    }

    public void UpdateNumber(int _number)
    {
        // The error marker stays visible until the next redraw.
        errorObj.SetActive(false);
        number = _number;
        numberText.text = number.ToString();
    }
}

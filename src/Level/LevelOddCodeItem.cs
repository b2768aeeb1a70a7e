/*
 * Holds one code on the LevelOddCode board and reports presses to it, so Init must run before a
 * press. The odd item scores a point and any other costs two seconds; both then call IsRight,
 * which redraws the board only for the odd one.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelOddCodeItem : MonoBehaviour
{
    public Button itemButton;
    public Text codeText;
    bool isOddItem;
    LevelOddCode levelOddCode;

    void Start()
    {
        itemButton.onClick.AddListener(ItemButtonPress);
    }

    public void Init(bool isOdd, string code, LevelOddCode loc)
    {
        isOddItem = isOdd;
        levelOddCode = loc;
        codeText.text = code;
    }

    void ItemButtonPress()
    {
        if (isOddItem)
        {
            levelOddCode.AddScore(1);
            Singleton<SoundManager>.Instance.PlayAudio("Audio_btn", false, 1.0f);
        }
        else
        {
            Singleton<LevelManager>.Instance.ReduceSec(2, transform.position);
            Singleton<SoundManager>.Instance.PlayAudio("Audio_error", false, 1.0f);
        }
        levelOddCode.IsRight(isOddItem);
    }
}

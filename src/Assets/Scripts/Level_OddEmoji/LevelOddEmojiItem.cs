/*
 * A clickable emoji cell for the odd-one-out level. Init supplies its sprite, whether it is the
 * odd one, and the owning level. The click listener added in Start rewards or penalizes the
 * player, then reports the outcome to that level.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelOddEmojiItem : MonoBehaviour
{
    public Image emojiImage;
    public Button btn;

    private bool isOdd = false;
    private LevelOddEmoji levelOddEmoji;

    // Start is called before the first frame update
    void Start()
    {
        // Init has to run before the first click, because this listener reads levelOddEmoji and
        // isOdd.
        btn.onClick.AddListener(() =>
        {
            if (isOdd)
            {
                levelOddEmoji.AddScore(1);
                Singleton<SoundManager>.Instance.PlayAudio("Audio_btn");
            }
            else
            {
                // A wrong pick takes two seconds off the clock, passing this cell's position to
                // ReduceSec.
                Singleton<LevelManager>.Instance.ReduceSec(2, transform.position);
                Singleton<SoundManager>.Instance.PlayAudio("Audio_error");
            }

            levelOddEmoji.IsRight(isOdd);
        });
    }

    public void Init(Sprite _sprite, bool _isOdd, LevelOddEmoji loe)
    {
        emojiImage.sprite = _sprite;
        isOdd = _isOdd;
        levelOddEmoji = loe;
    }
}

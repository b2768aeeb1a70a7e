/*
 * Runs a queue of randomly coloured man/woman icons, where the player presses the button matching
 * the front icon. A correct press tweens the front icon toward the pressed button and shifts every
 * other icon one slot forward. When the tween completes, the front icon gets a new random sprite
 * and colour and wraps to the last slot at the back of the queue. A wrong press calls ReduceSec
 * with 2 and plays an error sound without advancing the queue. ResetLevel rebuilds the queue from
 * imageItems.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LevelToilet : LevelBase
{
    /// <summary>
    /// Queue order, where index 0 is the icon being judged. It is reordered on each correct answer,
    /// while imageItems keeps its scene order.
    /// </summary>
    List<Image> itemList = new List<Image>();
    public UnityEngine.Color[] colorPalete;
    public Button manBtn;
    public Button womenBtn;
    public Image[] imageItems;
    /// <summary>
    /// Slot positions. A queued item at index i moves to tsfNode[i - 1], and the front wraps to
    /// tsfNode[count - 1], so there must be at least as many nodes as items.
    /// </summary>
    public RectTransform[] tsfNode;
    /// <summary>
    /// Set by IsRight to the pressed button's position just before the queue advances.
    /// </summary>
    Vector3 moveToPos = Vector3.zero;
    public Sprite manSprite;
    public Sprite womenSprite;


    void Start()
    {
        manBtn.onClick.AddListener(() =>
        {
            // Gender codes 1 and 2 are mapped to sprites in GenderBtnPress.
            GenderBtnPress(1, manBtn.image.rectTransform);
        });

        womenBtn.onClick.AddListener(() =>
        {
            GenderBtnPress(2, womenBtn.image.rectTransform);
        });
    }

    public override void InitLevel(GameMode _gameMode)
    {
        base.InitLevel(_gameMode);
        switch (gameMode)
        {
            case GameMode.Normal:
                break;
            case GameMode.Puzzle:
                break;
        }
    }

    public override void ResetLevel()
    {
        InitItemList();
        base.ResetLevel();
    }

    public override void StartLevel()
    {
        base.StartLevel();
        UpdateLevel();
    }

    /// <summary>
    /// 随机性别头像
    /// </summary>
    void UpdateLevel()
    {
        // Outside play this does nothing, so StartLevel only animates when LevelManager reports
        // playing.
        if (LevelManager.Instance.isPlaying)
        {
            // Both buttons stay disabled for the 0.3 s tween, so no second press is judged against
            // a queue whose front has not been recycled yet. They are re-enabled in onComplete.
            manBtn.enabled = false;
            womenBtn.enabled = false;
            int count = itemList.Count;
            for (int i = 0; i < count; i++)
            {
                if (i == 0)
                {
                    itemList[i].rectTransform.DOMove(moveToPos, 0.3f).onComplete = delegate ()
                    {
                        // For example, with 5 items the old front jumps to tsfNode[4], is
                        // re-randomised and moved to the list end, so the item formerly at index 1
                        // becomes the one judged.
                        itemList[0].rectTransform.position = tsfNode[count - 1].position;
                        Image temImage = itemList[0];
                        temImage.color = GetRandomColor();
                        temImage.sprite = GetRandomSprite();
                        temImage.SetNativeSize();
                        itemList.RemoveAt(0);
                        itemList.Add(temImage);
                        manBtn.enabled = true;
                        womenBtn.enabled = true;
                    };
                }
                else
                {
                    itemList[i].rectTransform.DOMove(tsfNode[i - 1].position, 0.3f);
                }
            }
        }
    }

    void InitItemList()
    {
        itemList.Clear();
        int length = imageItems.Length;
        for (int i = 0; i < length; i++)
        {
            // Every item starts at its parent's local origin, not at a tsfNode slot.
            imageItems[i].rectTransform.localPosition = Vector3.zero;
            imageItems[i].sprite = GetRandomSprite();
            imageItems[i].color = GetRandomColor();
            imageItems[i].SetNativeSize();
            itemList.Add(imageItems[i]);
        }
    }

    Sprite GetRandomSprite()
    {
        Sprite sprite = null;
        if (Random.value > 0.5f)
        {
            sprite = manSprite;
        }
        else
        {
            sprite = womenSprite;
        }
        return sprite;
    }

    UnityEngine.Color GetRandomColor()
    {
        // colorPalete must be non-empty for this index to be valid.
        int colorIndex = Random.Range(0, colorPalete.Length);
        return colorPalete[colorIndex];
    }

    void GenderBtnPress(int _gender, RectTransform rectTsf)
    {
        // Only codes 1 and 2 are mapped; any other code compares null.
        Sprite inputSprite = null;
        if (_gender == 1)
        {
            inputSprite = manSprite;
        }
        else if (_gender == 2)
        {
            inputSprite = womenSprite;
        }
        if (IsRight(inputSprite, rectTsf))
        {
            AddScore(1);
            SoundManager.Instance.PlayAudio("Audio_btn");
        }
        else
        {
            LevelManager.Instance.ReduceSec(2, rectTsf.position);
            SoundManager.Instance.PlayAudio("Audio_error");
        }
    }

    bool IsRight(Sprite curSprite, RectTransform rectTsf)
    {
        if (!LevelManager.Instance.isPlaying)
        {
            LevelManager.Instance.UpdateLevelTime();
        }
        bool isRight = false;
        if (curSprite == itemList[0].sprite)
        {
            isRight = true;
        }
        if (isRight)
        {
            // Stored before UpdateLevel so the front icon's tween targets the pressed button.
            moveToPos = rectTsf.position;
            UpdateLevel();
        }
        return isRight;
    }
}

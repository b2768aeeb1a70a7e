/*
 * Runs a find-the-matching-pair minigame. Each round refills the sprite, colour and item pools and
 * draws from them without replacement. Two random items get the same sprite and every other item
 * gets a different one. Each item gets a distinct colour. Items report taps through AddItem, then
 * IsRight checks the pair and starts a new round on success.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelFindRepeat : LevelBase
{
    public Color[] colorPalete;
    public Sprite[] sprites;
    public LevelFindRepeatItem[] items;

    List<Color> colorList = new List<Color>();
    List<Sprite> spriteList = new List<Sprite>();
    List<LevelFindRepeatItem> itemList = new List<LevelFindRepeatItem>();

    Sprite repeatSprite;
    /// <summary>
    /// These hold the player's current picks. UpdateLevel clears them each round.
    /// </summary>
    public LevelFindRepeatItem firstItem;
    public LevelFindRepeatItem secondItem;

    public override void InitLevel(GameMode _gameMode)
    {
        base.InitLevel(_gameMode);
    }

    public override void ResetLevel()
    {
        base.ResetLevel();
    }

    public override void StartLevel()
    {
        base.StartLevel();
        UpdateLevel();
    }

    void UpdateLevel()
    {
        ResetColorList();
        ResetItemList();
        ResetSpriteList();
        firstItem = null;
        secondItem = null;

        // There must be at least as many palette colours as items, and at least items.Length - 1
        // sprites. Otherwise a draw reads from an empty list and throws.
        int itemCount = items.Length;
        // The repeat sprite is removed from the pool, so no other item can get it.
        repeatSprite = GetRandomSprite();
        for (int i = 0; i < itemCount; i++)
        {
            // The first two drawn items share the repeat sprite. Items are drawn at random, so the
            // pair lands in random slots.
            if (i <= 1)
            {
                GetRandomItem().Init(repeatSprite, GetRandomColor(), this);
            }
            else
            {
                GetRandomItem().Init(GetRandomSprite(), GetRandomColor(), this);
            }
        }
    }

    /// <summary>
    /// 添加物体
    /// </summary>
    /// <param name="_item"></param>
    /// <returns>是否可以继续添加</returns>
    public bool AddItem(LevelFindRepeatItem _item)
    {
        bool isAdd = true;
        // A second tap on the first item is ignored, so the pair always holds two different items.
        if (firstItem == null)
        {
            firstItem = _item;
        }
        else
        {
            if (secondItem == null && firstItem != _item)
            {
                secondItem = _item;
            }
        }
        if (firstItem != null && secondItem != null)
        {
            isAdd = false;
        }
        return isAdd;
    }

    /// <summary>
    /// With both picks made, this fails only when their sprites differ. With fewer than two picks
    /// it returns true. Any true result rebuilds the round.
    /// </summary>
    public bool IsRight()
    {
        if (Singleton<LevelManager>.Instance.isPlaying == false)
        {
            Singleton<LevelManager>.Instance.UpdateLevelTime();
        }

        bool isRight = true;
        if (firstItem != null && secondItem != null)
        {
            if (firstItem.curSprite != secondItem.curSprite)
            {
                isRight = false;
            }
        }
        if (isRight == true)
        {
            UpdateLevel();
        }
        return isRight;
    }

    /// <summary>
    /// This draws without replacement: for example, with sprites A, B, C, drawing B leaves A, C.
    /// </summary>
    public Sprite GetRandomSprite()
    {
        int index = Random.Range(0, spriteList.Count);
        Sprite sprite = spriteList[index];
        spriteList.RemoveAt(index);
        return sprite;
    }

    public LevelFindRepeatItem GetRandomItem()
    {
        int index = Random.Range(0, itemList.Count);
        LevelFindRepeatItem item = itemList[index];
        itemList.RemoveAt(index);
        return item;
    }
    
    public Color GetRandomColor()
    {
        int index = Random.Range(0, colorList.Count);
        Color color = colorList[index];
        colorList.RemoveAt(index);
        return color;
    }

    /// <summary>
    /// Pools are refilled from the serialized arrays each round, so the arrays themselves are never
    /// changed.
    /// </summary>
    void ResetColorList()
    {
        colorList.Clear();
        for (int i = 0, count = colorPalete.Length; i < count; i++)
        {
            colorList.Add(colorPalete[i]);
        }
    }

    void ResetSpriteList()
    {
        spriteList.Clear();
        for (int i = 0, count = sprites.Length; i < count; i++)
        {
            spriteList.Add(sprites[i]);
        }
    }

    void ResetItemList()
    {
        itemList.Clear();
        for (int i = 0, count = items.Length; i < count; i++)
        {
            itemList.Add(items[i]);
        }
    }
}

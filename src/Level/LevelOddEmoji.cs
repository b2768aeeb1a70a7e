/*
 * Runs an odd-one-out round of emoji sprites: every item shows one randomly picked sprite except a
 * single item showing a different one. InitLevel picks the grid width and item count by difficulty
 * and activates that many child items. StartLevel fills them, and IsRight redraws the grid after a
 * correct pick.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelOddEmoji : LevelBase
{
    public Sprite[] allSprite;
    private Sprite curSprite;
    public int columnCount = 4;
    /// <summary>
    /// Items on the board; with columnCount 5 and totalCount 25 on Normal, the grid is five rows of
    /// five.
    /// </summary>
    public int totalCount = 12;
    private List<LevelOddEmojiItem> itemList = new List<LevelOddEmojiItem>();
    public GridLayoutGroup grid;
    private LevelOddEmojiItem[] allItems;

    public override void InitLevel(GameMode _gameMode)
    {
        base.InitLevel(_gameMode);
        if (gameMode == GameMode.Easy)
        {
            columnCount = 5;
            totalCount = 20;
        }
        else if (gameMode == GameMode.Normal)
        {
            columnCount = 5;
            totalCount = 25;
        }
        else if (gameMode == GameMode.Hard)
        {
            columnCount = 6;
            totalCount = 30;
        }
        InitItem();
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

    private void UpdateLevel()
    {
        int curSpriteIndex = UnityEngine.Random.Range(0, allSprite.Length);
        curSprite = allSprite[curSpriteIndex];
        // oddIndex runs from 0 to totalCount-1, so exactly one of the filled items gets the odd
        // sprite.
        int oddIndex = UnityEngine.Random.Range(0, totalCount);
        for (int i = 0; i < totalCount; i++)
        {
            if (oddIndex == i)
            {
                itemList[i].Init(GetOddSprite(), true, this);
            }
            else
            {
                itemList[i].Init(curSprite, false, this);
            }
        }
    }

    /// <summary>
    /// Unlike LevelOddCode.IsRight this returns nothing; a true flag redraws the grid.
    /// </summary>
    public void IsRight(bool isOdd)
    {
        if (!Singleton<LevelManager>.Instance.isPlaying)
        {
            Singleton<LevelManager>.Instance.UpdateLevelTime();
        }
        if (isOdd)
        {
            UpdateLevel();
        }
    }

    /// <summary>
    /// Draws random sprites until one differs from curSprite, retrying by recursion on a match.
    /// </summary>
    Sprite GetOddSprite()
    {
        Sprite tempSprite = null;
        int spriteIndex = UnityEngine.Random.Range(0, allSprite.Length);
        if (curSprite == allSprite[spriteIndex])
        {
            tempSprite = GetOddSprite();
        }
        else
        {
            tempSprite = allSprite[spriteIndex];
        }
        return tempSprite;
    }

    void InitItem()
    {
        if (allItems == null)
        {
            allItems = GetComponentsInChildren<LevelOddEmojiItem>(true);
        }
        itemList.Clear();
        // GridLayoutGroup uses this as its fixed column or row count, depending on its constraint
        // setting.
        grid.constraintCount = columnCount;
        int tempCount = allItems.Length;
        for (int i = 0; i < tempCount; i++)
        {
            if (i < totalCount)
            {
                itemList.Add(allItems[i]);
            }
            allItems[i].gameObject.SetActive((i < totalCount));
        }
    }
}

/*
 * Runs an odd-color round: a grid of items all show one palette color except one slightly darker
 * item, which the player must pick. InitLevel sizes the grid by mode and remembers the starting
 * difficultyModifier. Each round shrinks the modifier, narrowing the difference, and ResetLevel
 * restores it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LevelOddColor : LevelBase
{
    public Color[] colorPalette;
    Color curColor;
    Color curOddColor;
    public float difficultyModifier = 0.0f;
    /// <summary>
    /// Takes the inspector value on the first InitLevel, while it is still 0, so that ResetLevel
    /// can restore the starting difficulty.
    /// </summary>
    float maxDifficultyModifier = 0.0f;
    public int columnCount = 4;
    public int totalCount = 12;
    public UnityEngine.UI.GridLayoutGroup grid;
    LevelOddColorItem[] allItems;
    List<LevelOddColorItem> itemList = new List<LevelOddColorItem>();

    public override void InitLevel(GameMode _gameMode)
    {
        base.InitLevel(_gameMode);
        if (gameMode == GameMode.Easy)
        {
            columnCount = 4;
            totalCount = 12;
        }
        else if (gameMode == GameMode.Normal)
        {
            columnCount = 5;
            totalCount = 20;
        }
        else if (gameMode == GameMode.Hard)
        {
            columnCount = 6;
            totalCount = 30;
        }
        if (maxDifficultyModifier == 0.0f)
        {
            maxDifficultyModifier = difficultyModifier;
        }
        InitItem();
    }

    public override void ResetLevel()
    {
        base.ResetLevel();
        difficultyModifier = maxDifficultyModifier;
    }

    public override void StartLevel()
    {
        base.StartLevel();
        UpdateLevel();
    }

    void UpdateLevel()
    {
        // Dividing by 1.02 each round shrinks the gap geometrically: a start of 50 gives 49.02 in
        // the first round and about 48.06 in the second.
        difficultyModifier /= 1.02f;
        curColor = colorPalette[UnityEngine.Random.Range(0, colorPalette.Length)];
        // With a modifier of 49.02 the step is about 0.192, taken off each of r, g and b for the
        // odd item.
        float step = 0.003921569f * difficultyModifier;
        curOddColor = new Color(curColor.r - step, curColor.g - step, curColor.b - step);
        int oddIndex = UnityEngine.Random.Range(0, itemList.Count);
        for (int i = 0; i < itemList.Count; i++)
        {
            if (i == oddIndex)
            {
                itemList[i].Init(curOddColor, this);
            }
            else
            {
                itemList[i].Init(curColor, this);
            }
        }
    }

    public bool IsRight(Color _color)
    {
        if (!Singleton<LevelManager>.Instance.isPlaying)
        {
            Singleton<LevelManager>.Instance.UpdateLevelTime();
        }
        bool isRight = false;
        if (_color == curOddColor)
        {
            isRight = true;
        }
        if (isRight)
        {
            UpdateLevel();
        }
        return isRight;
    }

    void InitItem()
    {
        if (allItems == null)
        {
            allItems = GetComponentsInChildren<LevelOddColorItem>(true);
        }
        itemList.Clear();
        // Easy lays out 4 columns × 12 items (3 rows), Normal 5 × 20 (4 rows) and Hard 6 × 30 (5
        // rows).
        grid.constraintCount = columnCount;
        int tempCount = allItems.Length;
        for (int i = 0; i < tempCount; i++)
        {
            // Only the first totalCount children join the round; the rest are deactivated.
            if (i < totalCount)
            {
                itemList.Add(allItems[i]);
            }
            allItems[i].gameObject.SetActive((i < totalCount));
        }
    }
}

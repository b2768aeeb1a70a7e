/*
 * Runs a sum level. Consecutive numbers fill the active grid cells, hightLightCount distinct cells
 * are tinted, and the player picks the sum of those tinted cells from answer buttons. UpdateLevel
 * picks the cells, computes the sum and deals the buttons. IsRight regenerates the board on a
 * correct answer. InitLevel must run InitItem before StartLevel, because UpdateLevel walks
 * itemList.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelSum2 : LevelBase
{
    public int columnCount = 4;
    public int totalCount = 16;
    public int hightLightCount = 3;

    public GridLayoutGroup grid;

    int sum = 0;
    LevelSum2Item[] allItems;
    List<LevelSum2Item> itemList = new List<LevelSum2Item>();
    List<int> randomIndexList = new List<int>();
    public Color hightLightColor;

    public LevelSum2Button[] buttons;

    public override void InitLevel(GameMode _gameMode)
    {
        base.InitLevel(_gameMode);

        if (gameMode == GameMode.Easy)
        {
            columnCount = 4;
            totalCount = 16;
            hightLightCount = 3;
        }
        else if (gameMode == GameMode.Normal)
        {
            columnCount = 5;
            totalCount = 25;
            hightLightCount = 3;
        }
        else if (gameMode == GameMode.Hard)
        {
            // Hard changes the grid size only; hightLightCount keeps its current value.
            columnCount = 5;
            totalCount = 25;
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

    public void UpdateLevel()
    {
        int itemCount = itemList.Count;
        sum = 0;
        randomIndexList.Clear();
        // SetRandomIndex draws random indices in [0, totalCount), recursing until hightLightCount
        // distinct ones are collected. This requires hightLightCount to be at most totalCount.
        SetRandomIndex();
        // The cells show i + moveBase, with moveBase from 1 to 4. For example, with moveBase 3 and
        // 16 cells, the board reads 3..18, and tinting cells 0, 1 and 5 gives a sum of 3 + 4 + 8 =
        // 15.
        int moveBase = UnityEngine.Random.Range(1, 5);
        for (int i = 0; i < itemCount; i++)
        {
            int number = i + moveBase;
            if (randomIndexList.Contains(i))
            {
                itemList[i].InitItem(hightLightColor, number, this);
                sum += number;
            }
            else
            {
                itemList[i].InitItem(Color.white, number, this);
            }
        }

        UpdateButton();
    }

    public bool IsRight(int _sum)
    {
        if (!Singleton<LevelManager>.Instance.isPlaying)
        {
            Singleton<LevelManager>.Instance.UpdateLevelTime();
        }

        bool right = false;

        // A correct sum immediately builds a new board, so the stored sum changes before this
        // method returns.
        if (sum == _sum)
        {
            right = true;
            UpdateLevel();
        }

        return right;
    }

    private void InitItem()
    {
        if (allItems == null)
        {
            allItems = GetComponentsInChildren<LevelSum2Item>(true);
        }

        itemList.Clear();

        grid.constraintCount = columnCount;
        // Only the first totalCount children stay active and enter itemList; the rest are hidden.
        int count = allItems.Length;
        for (int i = 0; i < count; i++)
        {
            if (i < totalCount)
            {
                itemList.Add(allItems[i]);
            }

            allItems[i].gameObject.SetActive(i < totalCount);
        }
    }

    private void SetRandomIndex()
    {
        int index = UnityEngine.Random.Range(0, totalCount);
        if (!randomIndexList.Contains(index))
        {
            randomIndexList.Add(index);
        }

        if (randomIndexList.Count < hightLightCount)
        {
            SetRandomIndex();
        }
    }

    private void UpdateButton()
    {
        int count = buttons.Length;
        int index = UnityEngine.Random.Range(0, count);
        for (int i = 0; i < count; i++)
        {
            if (index == i)
            {
                buttons[i].Init(sum, this);
            }
            else
            {
                buttons[i].Init(GetWrongSum(), this);
            }
        }
    }

    private int GetWrongSum()
    {
        // The offset runs from -5 to 4. A result that is non-positive or equal to the real sum is
        // redrawn. For example, with sum 6, an offset of -5 gives 1, which is accepted, while an
        // offset of 0 is redrawn.
        int wrongSum = sum + UnityEngine.Random.Range(-5, 5);
        if (wrongSum <= 0 || wrongSum == sum)
        {
            wrongSum = GetWrongSum();
        }

        return wrongSum;
    }
}

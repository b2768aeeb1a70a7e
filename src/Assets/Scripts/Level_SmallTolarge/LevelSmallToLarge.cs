/*
 * Runs a tap-in-order level on a grid of numbered cells. InitItem activates the first totalCount
 * child cells and deals them a shuffled 1..N. The player must tap 1, 2, 3, and so on. IsRight
 * accepts only the number one above curNumber, and each correctly tapped cell is relabelled with
 * the next value from GetNextNumber, so the sequence keeps running past N.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LevelSmallToLarge : LevelBase
{
    public int columnCount = 4;
    public int totalCount = 12;

    public UnityEngine.UI.GridLayoutGroup grid;

    LevelSmallToLargeItem[] allItems;
    List<LevelSmallToLargeItem> itemList = new List<LevelSmallToLargeItem>();
    int curNumber = 0;
    int maxNumber = 0;

    public override void InitLevel(GameMode _gameMode)
    {
        base.InitLevel(_gameMode);

        // 生成题目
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

        // InitItem reads columnCount and totalCount, so it runs after they are set for the mode.
        InitItem();
    }

    public override void ResetLevel()
    {
        // curNumber is cleared so that 1 is again the only accepted tap once the cells are
        // redealt.
        curNumber = 0;
        InitItem();

        base.ResetLevel();
    }

    public override void StartLevel()
    {
        base.StartLevel();

        UpdateLevel();
    }

    private void UpdateLevel()
    {

    }

    public bool IsRight(int _number)
    {
        if (!Singleton<LevelManager>.Instance.isPlaying)
        {
            Singleton<LevelManager>.Instance.UpdateLevelTime();
        }

        bool right = false;

        // Only the next consecutive number is accepted. With curNumber 4, a tap on 5 is correct
        // and advances curNumber, while a tap on 6 leaves it unchanged.
        if (_number == curNumber + 1)
        {
            right = true;
            curNumber = _number;
        }

        return right;
    }

    private void InitItem()
    {
        if (allItems == null)
        {
            allItems = GetComponentsInChildren<LevelSmallToLargeItem>(true);
        }

        itemList.Clear();

        grid.constraintCount = columnCount;

        int count = allItems.Length;
        for (int i = 0; i < count; i++)
        {
            if (i < totalCount)
            {
                itemList.Add(allItems[i]);
            }

            // Cells beyond totalCount are deactivated, so only the first totalCount children take
            // part.
            allItems[i].gameObject.SetActive(i < totalCount);
        }

        count = itemList.Count;
        List<int> candidate = new List<int>();
        // maxNumber starts at the highest dealt number. In Easy with 12 cells, the first
        // GetNextNumber call returns 13, so the cell tapped as 1 becomes 13.
        maxNumber = count;
        for (int i = 0; i < count; i++)
        {
            candidate.Add(i + 1);
        }

        // Drawing without replacement from candidate gives each active cell a distinct number from
        // 1 to count.
        for (int i = 0; i < count; i++)
        {
            int candidateCount = candidate.Count;
            int index = UnityEngine.Random.Range(0, candidateCount);
            itemList[i].InitItem(candidate[index], this);

            candidate.RemoveAt(index);
        }
    }
    /// <summary>
    /// 获取下一个数字，这些是大到小。。。所以应该是渐渐增大
    /// </summary>
    /// <returns></returns>
    public int GetNextNumber()
    {
        maxNumber++;
        return maxNumber;
    }

}

/*
 * Runs the stack-matching puzzle. Each round builds a random stack of sized, coloured layers,
 * shows it on the side item, and fills every top item with a stack; only one of those copies the
 * side stack. Sizes come from fixed patterns in GetRandomSizeList, and colours are distinct
 * indices into hanoiColor. Items read colours and top-view sprites back through GetColor and
 * GetSprite, and they report clicks through IsRight, which starts a new round only after a correct
 * pick. InitLevel must run before StartLevel so that maxCount matches the mode.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelHanoi : LevelBase
{
    public Color[] hanoiColor;
    public Sprite[] topViewSprites;
    public LevelHanoiItem sideItem;
    public LevelHanoiItem[] topItems;

    /// <summary>
    /// Only maxCount changes with the mode; minCount stays 3 in every mode.
    /// </summary>
    private int minCount = 3;
    private int maxCount = 5;

    public override void InitLevel(GameMode _gameMode)
    {
        base.InitLevel(_gameMode);
        switch (gameMode)
        {
            case GameMode.Easy:
                maxCount = 5;
                break;
            case GameMode.Normal:
                maxCount = 6;
                break;
            case GameMode.Hard:
                maxCount = 6;
                break;
        }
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
        // The int overload of Random.Range excludes its upper bound. Easy (maxCount 5) gives 3 or
        // 4 layers, and Normal and Hard (maxCount 6) give 3, 4 or 5.
        int count = UnityEngine.Random.Range(minCount, maxCount);
        List<int> sizeList = GetRandomSizeList(count);
        List<int> colorList = GetRandomColorList(count);
        sideItem.InitItem(sizeList, colorList, this);
        int itemCount = topItems.Length;
        // One top slot, chosen at random, receives the same size and colour lists as the side item
        // and is marked right. Every other slot gets freshly drawn lists.
        int rightIndex = UnityEngine.Random.Range(0, itemCount);
        for (int i = 0; i < itemCount; i++)
        {
            if (i == rightIndex)
            {
                topItems[i].InitItem(sizeList, colorList, this, true);
            }
            else
            {
                topItems[i].InitItem(GetRandomSizeList(count), GetRandomColorList(count), this);
            }
        }
    }

    /// <summary>
    /// Returns the layer sizes in list order, drawn from a few hand-written patterns for each
    /// count. Sizes may repeat, as in 1, 2, 2. A count outside 3 to 6 returns an empty list.
    /// </summary>
    private List<int> GetRandomSizeList(int count)
    {
        List<int> result = new List<int>();
        int i = 0; 
        if (count == 3)
        {
            // Range(1, 5) yields 1 to 4, one value for each case below.
            i = UnityEngine.Random.Range(1, 5);
            switch (i)
            {
                case 1:
                    result.Add(1);
                    result.Add(2);
                    result.Add(3);
                    break;
                case 2:
                    result.Add(1);
                    result.Add(2);
                    result.Add(2);
                    break;
                case 3:
                    result.Add(2);
                    result.Add(2);
                    result.Add(3);
                    break;
                case 4:
                    result.Add(2);
                    result.Add(1);
                    result.Add(3);
                    break;
            }
        }
        else if (count == 4)
        {
            i = UnityEngine.Random.Range(1, 5);
            switch (i)
            {
                case 1:
                    result.Add(1);
                    result.Add(2);
                    result.Add(3);
                    result.Add(4);
                    break;
                case 2:
                    result.Add(1);
                    result.Add(3);
                    result.Add(2);
                    result.Add(4);
                    break;
                case 3:
                    result.Add(1);
                    result.Add(2);
                    result.Add(2);
                    result.Add(3);
                    break;
                case 4:
                    result.Add(1);
                    result.Add(2);
                    result.Add(3);
                    result.Add(3);
                    break;
            }
        }
        else if (count == 5)
        {
            // Range(1, 6) yields 1 to 5, one value for each of the five patterns.
            i = UnityEngine.Random.Range(1, 6);
            switch (i)
            {
                case 1:
                    result.Add(1);
                    result.Add(2);
                    result.Add(2);
                    result.Add(3);
                    result.Add(4);
                    break;
                case 2:
                    result.Add(1);
                    result.Add(2);
                    result.Add(3);
                    result.Add(3);
                    result.Add(4);
                    break;
                case 3:
                    result.Add(1);
                    result.Add(2);
                    result.Add(3);
                    result.Add(4);
                    result.Add(5);
                    break;
                case 4:
                    result.Add(1);
                    result.Add(3);
                    result.Add(3);
                    result.Add(4);
                    result.Add(5);
                    break;
                case 5:
                    result.Add(1);
                    result.Add(3);
                    result.Add(4);
                    result.Add(4);
                    result.Add(5);
                    break;
            }
        }
        else if (count == 6)
        {
            i = UnityEngine.Random.Range(1, 7);

            switch (i)
            {
                case 1:
                    result.Add(1);
                    result.Add(2);
                    result.Add(3);
                    result.Add(4);
                    result.Add(5);
                    result.Add(6);
                    break;
                case 2:
                    result.Add(1);
                    result.Add(2);
                    result.Add(2);
                    result.Add(3);
                    result.Add(4);
                    result.Add(5);
                    break;
                case 3:
                    result.Add(1);
                    result.Add(2);
                    result.Add(3);
                    result.Add(3);
                    result.Add(4);
                    result.Add(5);
                    break;
                case 4:
                    result.Add(1);
                    result.Add(2);
                    result.Add(3);
                    result.Add(4);
                    result.Add(4);
                    result.Add(5);
                    break;
                case 5:
                    result.Add(1);
                    result.Add(2);
                    result.Add(2);
                    result.Add(4);
                    result.Add(5);
                    result.Add(6);
                    break;
            }
        }
        return result;
    }

    /// <summary>
    /// Draws random indices from 0 to 5 until it has collected count distinct ones, so no two
    /// layers share a colour. Count must be at most 6, or the loop cannot finish. For a count of 3,
    /// a result might be 4, 0, 2.
    /// </summary>
    private List<int> GetRandomColorList(int count)
    {
        List<int> result = new List<int>();
        while(result.Count < count)
        {
            int i = UnityEngine.Random.Range(0, 6);
            if (!result.Contains(i))
            {
                result.Add(i);
            }
        }
        return result;
    }

    /// <summary>
    /// Maps a colour index to hanoiColor and falls back to black when the index is at or past the
    /// end of the array, for example index 5 when there are only five colours.
    /// </summary>
    public Color GetColor(int index)
    {
        Color result = Color.black;
        if (index < hanoiColor.Length)
        {
            result = hanoiColor[index];
        }
        return result;
    }

    /// <summary>
    /// Sizes start at 1, so size 1 maps to topViewSprites[0]. The array needs at least as many
    /// sprites as the largest size in use.
    /// </summary>
    public Sprite GetSprite(int size)
    {
        return topViewSprites[size - 1];
    }

    /// <summary>
    /// Called by an item after each click. If the level manager reports that it is not playing,
    /// UpdateLevelTime is called. A correct pick then deals a new round, while a wrong pick keeps
    /// the current one.
    /// </summary>
    public void IsRight(bool isRight)
    {
        if (!Singleton<LevelManager>.Instance.isPlaying)
        {
            Singleton<LevelManager>.Instance.UpdateLevelTime();
        }
        if (isRight)
        {
            UpdateLevel();
        }
    }
}

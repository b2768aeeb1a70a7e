/*
 * Runs a tap-the-largest-number minigame. InitLevel sets how many items show for the mode and
 * links each item back here. StartLevel and every correct tap draw fresh distinct numbers scaled
 * by the score. Items ask IsBigger whether their number beats all the others.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 数字大小比较
/// </summary>
public class LevelBiggerNumber : LevelBase
{
    public LevelBiggerNumberItem[] items;
    public int itemCount = 5;
    List<int> numberList = new List<int>();

    public override void InitLevel(GameMode _gameMode)
    {
        base.InitLevel(_gameMode);
        // Easy shows 5 items and Normal 7. Other modes keep the current itemCount.
        if (_gameMode == GameMode.Easy)
        {
            itemCount = 5;
        }
        else if (_gameMode == GameMode.Normal)
        {
            itemCount = 7;
        }
        for (int i = 0; i < items.Length; i++)
        {
            if (i < itemCount)
            {
                items[i].gameObject.SetActive(true);
            }
            else
            {
                items[i].gameObject.SetActive(false);
            }
            // Hidden items are linked too, so a later mode change can show them without relinking.
            items[i].Init(this);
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

    void UpdateLevel()
    {
        numberList.Clear();
        while (numberList.Count < itemCount)
        {
            // Random.Range with ints excludes the maximum. For score 2 this gives 20–29 plus 1–9,
            // so 21–38. Each range has 18 values, which is enough for 7 distinct numbers, so the
            // loop ends.
            int random = Random.Range(10 * score, 10 * (score + 1)) + Random.Range(1, 10);
            if (numberList.Contains(random) == false)
            {
                numberList.Add(random);
            }
        }
        for (int i = 0; i < itemCount; i++)
        {
            items[i].UpdateNumber(numberList[i]);
        }
    }

    /// <summary>
    /// The first tap starts the timer when the level is not yet playing.
    /// </summary>
    public bool IsBigger(int num)
    {
        if (Singleton<LevelManager>.Instance.isPlaying == false)
        {
            Singleton<LevelManager>.Instance.UpdateLevelTime();
        }

        // Numbers are distinct, so only the maximum passes. A pass redraws the round at once.
        bool isBigger = true;
        for (int i = 0; i < numberList.Count; i++)
        {
            if (numberList[i] > num)
            {
                isBigger = false;
            }
        }
        if (isBigger == true)
        {
            UpdateLevel();
        }
        return isBigger;
    }
}

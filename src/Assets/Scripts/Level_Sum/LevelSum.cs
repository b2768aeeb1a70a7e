/*
 * Runs an addition level. A random target sum is shown, and one randomly picked LevelSumItem gets
 * the exact sum while every other item gets the sum shifted by a nonzero offset. Items call
 * IsRight on click, and a right answer draws a new round at once. InitLevel sets the ranges by
 * difficulty, and StartLevel draws the first round.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LevelSum : LevelBase
{
    public Text targetText;
    public int sum = 0;
    public LevelSumItem[] sumItems;
    /// <summary>
    /// These defaults stay in force for any mode other than Easy or Normal.
    /// </summary>
    private int minSum = 8;
    private int maxSum = 20;
    private int minWrongOffset = 10;
    private int maxWrongOffset = 20;

    public override void InitLevel(GameMode _gameMode)
    {
        base.InitLevel(_gameMode);

        if (gameMode == GameMode.Easy)
        {
            minSum = 8;
            maxSum = 30;
            minWrongOffset = -5;
            maxWrongOffset = 5;
        }
        else if (gameMode == GameMode.Normal)
        {
            minSum = 15;
            maxSum = 50;
            minWrongOffset = -3;
            maxWrongOffset = 3;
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
        // The +1 makes maxSum reachable, so Easy draws from 8 to 30 inclusive.
        sum = UnityEngine.Random.Range(minSum, maxSum + 1);
        targetText.text = sum.ToString();

        int index = UnityEngine.Random.Range(0, sumItems.Length);
        for (int i = 0; i < sumItems.Length; i++)
        {
            if (index == i)
            {
                sumItems[i].Init(sum, this);
            }
            else
            {
                // The int Range excludes its max, so Easy gives -5..4. A drawn 0 is replaced by
                // maxWrongOffset (sum 20 becomes 25), so no wrong item equals the sum. Wrong items
                // may still repeat each other.
                int offset = UnityEngine.Random.Range(minWrongOffset, maxWrongOffset);
                sumItems[i].Init(sum + (offset != 0 ? offset : maxWrongOffset), this);
            }
        }
    }

    public bool IsRight(int _sum)
    {
        // When the level is not yet playing, an answer first calls UpdateLevelTime.
        if (!Singleton<LevelManager>.Instance.isPlaying)
        {
            Singleton<LevelManager>.Instance.UpdateLevelTime();
        }

        bool right = false;

        if (sum == _sum)
        {
            right = true;
        }

        if (right)
        {
            UpdateLevel();
        }

        
        return right;
    }
}

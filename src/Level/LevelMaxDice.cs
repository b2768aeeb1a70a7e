/*
 * Runs a dice round in which several dice items each show a random number of dice, and a pick is
 * right when its sum is at least every item's sum. InitLevel sets the dice-count range by mode.
 * StartLevel deals the first round, and each right answer checked by IsRight deals a new one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class LevelMaxDice : LevelBase
{
    private int minDiceCount = 1;
    private int maxDiceCount = 3;
    public LevelMaxDiceItem[] diceItems;
    public Sprite[] diceSprite;

    /// <summary>
    /// A right pick adds one point; a wrong one takes two seconds off, passing the pressed
    /// transform's position to the level manager.
    /// </summary>
    void BtnPress(int _sum, Transform tsf)
    {
        if (IsRight(_sum))
        {
            AddScore(1);
        }
        else
        {
            Singleton<LevelManager>.Instance.ReduceSec(2, tsf.position);
        }
    }

    public override void InitLevel(GameMode _gameMode)
    {
        base.InitLevel(_gameMode);
        if (gameMode == GameMode.Easy)
        {
            minDiceCount = 1;
            maxDiceCount = 3;
        }
        else if (gameMode == GameMode.Normal)
        {
            minDiceCount = 2;
            maxDiceCount = 4;
        }
        else if (gameMode == GameMode.Hard)
        {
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
        int count = diceItems.Length;
        for (int i = 0; i < count; i++)
        {
            // The upper bound of the int Range is exclusive, hence the +1: Easy gives 1 to 3 dice,
            // Normal 2 to 4.
            int diceCount = UnityEngine.Random.Range(minDiceCount, maxDiceCount + 1);
            List<int> numList = new List<int>();
            for (int j = 0; j < diceCount; j++)
            {
                // Face values run from 1 to 6, which fits the six-step lookup in GetDiceSprite.
                int num = UnityEngine.Random.Range(1, 7);
                numList.Add(num);
                diceItems[i].Init(numList,this);
            }
        }
    }

    public bool IsRight(int _sum)
    {
        if (!Singleton<LevelManager>.Instance.isPlaying)
        {
            Singleton<LevelManager>.Instance.UpdateLevelTime();
        }
        bool isRight = true;
        int tempCount = diceItems.Length;
        for (int i = 0; i < tempCount; i++)
        {
            // Any single item summing above _sum makes the pick wrong, so ties with the largest
            // sum still count as right.
            if (diceItems[i].sum > _sum)
            {
                isRight = false;
            }
        }
        if (isRight)
        {
            UpdateLevel();
        }
        return isRight;
    }

    public Sprite GetDiceSprite(int num)
    {
        // A face value maps to index num - 1, so a 1 reads diceSprite[0].
        return diceSprite[num - 1];
    }
}

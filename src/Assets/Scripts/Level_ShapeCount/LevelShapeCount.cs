/*
 * Runs an arithmetic round. Two groups of random shapes are shown joined by a random + or -, and
 * the player picks the result from several answer buttons. UpdateLevel fills both groups through
 * LevelShapeCountItem, stores the expected result, and deals the buttons. IsRight compares a
 * button's number with that stored result and starts a new round on a match. InitLevel must set
 * the count range before StartLevel triggers the first round.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LevelShapeCount : LevelBase
{
    public Color[] colorPalette;
    public Sprite[] sprites;
    public LevelShapeCountButton[] buttons;
    public LevelShapeCountItem leftItem;
    public LevelShapeCountItem rightItem;
    public Text addSubText;
    public bool isAdd = false;

    private int minCount;
    private int maxCount;
    private int rightResult = 0;

    public bool IsRight(int _number)
    {
        // While the level manager is not yet playing, an answer calls UpdateLevelTime first.
        if (!Singleton<LevelManager>.Instance.isPlaying)
        {
            Singleton<LevelManager>.Instance.UpdateLevelTime();
        }

        bool right = true;

        if (rightResult != _number)
        {
            right = false;
        }

        if (right)
        {
            UpdateLevel();
        }
        
        return right;
    }

    public override void InitLevel(GameMode _gameMode)
    {
        base.InitLevel(_gameMode);

        // Any mode other than Easy or Normal leaves minCount and maxCount unchanged.
        if (gameMode == GameMode.Easy)
        {
            minCount = 3;
            maxCount = 8;
        }
        else if (gameMode == GameMode.Normal)
        {
            minCount = 5;
            maxCount = 10;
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
        if (UnityEngine.Random.value > 0.5f)
        {
            isAdd = true;
        }
        else
        {
            isAdd = false;
        }

        // The integer Random.Range excludes its upper bound, so Easy yields 3 to 7 shapes per
        // side.
        int leftItemCount = UnityEngine.Random.Range(minCount, maxCount);
        int rightItemCount = UnityEngine.Random.Range(minCount, maxCount);
        leftItem.UpdateItem(leftItemCount, this);
        rightItem.UpdateItem(rightItemCount, this);

        if (isAdd)
        {
            rightResult = leftItemCount + rightItemCount;
            addSubText.text = "+";
        }
        else
        {
            // Subtraction can go negative. For example, 3 - 7 gives -4, and the buttons then show
            // negative choices.
            rightResult = leftItemCount - rightItemCount;
            addSubText.text = "-";
        }

        UpdateButtons();
    }

    private void UpdateButtons()
    {
        int index = UnityEngine.Random.Range(0, buttons.Length);
        for (int i = 0; i < buttons.Length; i++)
        {
            if (index == i)
            {
                buttons[i].Init(rightResult, this);
            }
            else
            {
                // The offset runs from -5 to 4. An offset of 0 is bumped to +1, so a wrong value
                // never equals the answer, though two wrong buttons may share a value.
                int wrongNumber = UnityEngine.Random.Range(-5, 5) + rightResult;
                if (wrongNumber == rightResult)
                {
                    wrongNumber += 1;
                }
                buttons[i].Init(wrongNumber, this);
            }
        }
    }

    public Sprite GetRandomSprite()
    {
        int index = UnityEngine.Random.Range(0, sprites.Length);
        return sprites[index];
    }

    public Color GetRandomColor()
    {
        int index = UnityEngine.Random.Range(0, colorPalette.Length);
        return colorPalette[index];
    }

}

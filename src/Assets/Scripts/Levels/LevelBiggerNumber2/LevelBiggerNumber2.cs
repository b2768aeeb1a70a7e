/*
 * Runs a round in which several items each show a number, a sum or a difference, and the player
 * must press the item with the largest value. InitLevel gives every item a back-reference to this
 * level. StartLevel and every correct press reroll all items, and each item calls IsBigger when it
 * is pressed.
 */
using UnityEngine;

public class LevelBiggerNumber2 : LevelBase
{
    public LevelBiggerNumber2Item[] items;

    public override void InitLevel(GameMode _gameMode)
    {
        base.InitLevel(_gameMode);
        for (int i = 0; i < items.Length; i++)
        {
            items[i].InitItem(this);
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
        for (int i = 0; i < items.Length; i++)
        {
            items[i].UpdateItem();
        }
    }

    public bool IsBigger(LevelBiggerNumber2Item item)
    {
        if (Singleton<LevelManager>.Instance.isPlaying == false)
        {
            Singleton<LevelManager>.Instance.UpdateLevelTime();
        }

        bool isBigger = true;
        for (int i = 0; i < items.Length; i++)
        {
            // Only a strictly larger value on another item fails the press, so a tie with the
            // largest value still counts as correct.
            if (items[i].totalNumber > item.totalNumber)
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

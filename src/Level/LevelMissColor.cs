/*
 * Runs a missing-color round: a row of color buttons is shown, and a color item displays all of
 * those colors but one, which the player must pick. Items are grouped by their count field, and
 * each round uses one item whose count equals the drawn color count. Colors come from a per-round
 * copy of colorPalette and are removed as drawn, so every color in a round differs. IsRight
 * compares the pick with missColor and deals a new round on a match.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class LevelMissColor : LevelBase
{
    public Color[] colorPalette;
    private List<Color> allColorList = new List<Color>();
    /// <summary>
    /// Keyed by each item's count, so a round can only use items built for exactly that many
    /// colors.
    /// </summary>
    private Dictionary<int, List<LevelMissColorItem>> itemDic = new Dictionary<int, List<LevelMissColorItem>>();

    private int minColorCount = 2;
    private int maxColorCount = 3;

    private LevelMissColorButton[] colorButtons;
    private LevelMissColorItem curColorItem;
    private Color missColor;

    public override void InitLevel(GameMode _gameMode)
    {
        base.InitLevel(_gameMode);
        InitColorButtons();
        InitColorItemDic();

        if (gameMode == GameMode.Easy)
        {
            minColorCount = 2;
            maxColorCount = 3;
        }
        else if (gameMode == GameMode.Normal)
        {
            minColorCount = 3;
            maxColorCount = 4;
        }
        else if (gameMode == GameMode.Hard)
        {
            minColorCount = 3;
            maxColorCount = 5;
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
        // With the exclusive int upper bound, Easy draws 2 or 3 colors, Normal 3 or 4, and Hard 3
        // to 5.
        int colorCount = UnityEngine.Random.Range(minColorCount, maxColorCount + 1);
        Debug.LogError("randomCount : " + colorCount);
        ResetAllColorList();
        List<LevelMissColorItem> itemList = null;
        missColor = GetRandomColor();
        List<Color> colorList = new List<Color>();
        if (itemDic.TryGetValue(colorCount, out itemList))
        {
            int index = UnityEngine.Random.Range(0, itemList.Count);

            // The previous round's item is hidden before the new one replaces it, so only one item
            // shows at a time.
            if (null != curColorItem)
            {
                curColorItem.Hide();
            }

            curColorItem = itemList[index];
        }
        // Buttons 0 to colorCount are shown, which is colorCount + 1 buttons, and one of them
        // holds missColor. With colorCount 3, buttons 0 to 3 show: one gets the missing color and
        // the other three also go into colorList.
        int missIndex = UnityEngine.Random.Range(0, colorCount + 1);
        for (int i = 0; i < colorButtons.Length; i++)
        {
            if (i <= colorCount)
            {
                if (missIndex == i)
                {
                    colorButtons[i].Show(missColor, this);
                }
                else
                {
                    Color newColor = GetRandomColor();
                    colorButtons[i].Show(newColor, this);
                    colorList.Add(newColor);
                }
            }
            else
            {
                colorButtons[i].Hide();
            }
        }
        // The item gets only the colors other than missColor, so the one button absent from it is
        // the answer.
        curColorItem.Show(colorList);
    }

    public bool IsRight(Color color)
    {
        if (!Singleton<LevelManager>.Instance.isPlaying)
        {
            Singleton<LevelManager>.Instance.UpdateLevelTime();
        }
        bool isRight = false;
        if (color == missColor)
        {
            isRight = true;
        }
        if (isRight)
        {
            UpdateLevel();
        }
        return isRight;
    }

    void InitColorButtons()
    {
        // Looked up once, including inactive children, and reused on later InitLevel calls.
        if (null == colorButtons || colorButtons.Length < 1)
        {
            colorButtons = GetComponentsInChildren<LevelMissColorButton>(true);
        }
    }

    void InitColorItemDic()
    {
        // Built only on the first InitLevel; later calls keep the same grouping.
        if (itemDic.Count < 1)
        {
            LevelMissColorItem[] items = GetComponentsInChildren<LevelMissColorItem>(true);
            if (null != items)
            {
                int itemCount = items.Length;
                for (int i = 0; i < itemCount; i++)
                {
                    if (!itemDic.ContainsKey(items[i].count))
                    {
                        itemDic.Add(items[i].count, new List<LevelMissColorItem>());
                    }
                    itemDic[items[i].count].Add(items[i]);
                }
            }
        }
    }

    void ResetAllColorList()
    {
        // Refilled each round so the whole palette is available again; a round draws colorCount +
        // 1 colors from it.
        allColorList.Clear();
        for (int i = 0; i < colorPalette.Length; i++)
        {
            allColorList.Add(colorPalette[i]);
        }
    }

    Color GetRandomColor()
    {
        // Draws without replacement: removing the chosen entry keeps later draws in the same round
        // from repeating it.
        int randomIndex = UnityEngine.Random.Range(0, allColorList.Count);
        Color color = allColorList[randomIndex];
        allColorList.RemoveAt(randomIndex);
        return color;
    }
}

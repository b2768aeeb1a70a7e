/*
 * Runs a colour-picking round. colorText is tinted with a random target colour (curColor). In
 * Normal mode its word names that colour; in other modes the word is an independent random colour
 * name. Each colorItem gets a distinct colour label, drawn without replacement from the four
 * colours, plus an independent random display colour. IsRight compares a pick with curColor and
 * builds a fresh round on a match.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 点选汉字
/// </summary>
public class LevelTextColor : LevelBase
{
    public UnityEngine.Color colorRed = UnityEngine.Color.red;
    public UnityEngine.Color colorYellow = UnityEngine.Color.yellow;
    public UnityEngine.Color colorBlue = UnityEngine.Color.blue;
    public UnityEngine.Color colorGreen = UnityEngine.Color.green;
    public UnityEngine.UI.Text colorText;
    /// <summary>
    /// The round's target, which is the ink colour of colorText and not necessarily the colour its
    /// word names.
    /// </summary>
    UnityEngine.Color curColor;
    public LevelTextColorItem[] colorItems;
    List<UnityEngine.Color> colorList = new List<UnityEngine.Color>();

    public override void InitLevel(GameMode _gameMode)
    {
        base.InitLevel(_gameMode);
        switch (gameMode)
        {
            case GameMode.Normal:
                break;
            case GameMode.Puzzle:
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

    void UpdateLevel()
    {
        // Refills the four-colour pool before the items draw from it, so every round starts with
        // all four available.
        ResetColorList();
        curColor = GetRandomColor();
        colorText.color = curColor;
        if (gameMode == GameMode.Normal)
        {
            colorText.text = GetColorStr(curColor);
        }
        else
        {
            // The word may not match the ink here. For example, red ink can read "blue", and only
            // the ink (curColor) counts.
            colorText.text = GetColorStr(GetRandomColor());
        }
        for (int i = 0; i < colorItems.Length; i++)
        {
            // Drawing without replacement keeps labels distinct across items. showColor is drawn
            // separately, so an item's label and tint can differ.
            UnityEngine.Color color = GetRandomColorInList();
            UnityEngine.Color showColor = GetRandomColor();
            colorItems[i].Init(color, GetColorStr(color), showColor, this);
        }
    }

    /// <summary>
    /// 颜色对应的文本
    /// </summary>
    string GetColorStr(UnityEngine.Color _color)
    {
        // Stays empty when the colour equals none of the four fields.
        string colorStr = string.Empty;
        if (_color == colorRed)
        {
            colorStr = Localization.Instance.GetString("color_red");
        }
        else if (_color == colorYellow)
        {
            colorStr = Localization.Instance.GetString("color_yellow");
        }
        else if (_color == colorBlue)
        {
            colorStr = Localization.Instance.GetString("color_blue");
        }
        else if (_color == colorGreen)
        {
            colorStr = Localization.Instance.GetString("color_green");
        }
        return colorStr;
    }

    UnityEngine.Color GetRandomColor()
    {
        // The int overload excludes the upper bound, so the index is 0 to 3 and each case is
        // reachable.
        int colorIndex = Random.Range(0, 4);
        UnityEngine.Color color = colorRed;
        switch (colorIndex)
        {
            case 0:
                color = colorRed;
                break;
            case 1:
                color = colorYellow;
                break;
            case 2:
                color = colorGreen;
                break;
            case 3:
                color = colorBlue;
                break;
        }
        return color;
    }

    void ResetColorList()
    {
        colorList.Clear();
        colorList.Add(colorRed);
        colorList.Add(colorYellow);
        colorList.Add(colorBlue);
        colorList.Add(colorGreen);
    }

    UnityEngine.Color GetRandomColorInList()
    {
        // Valid only while the pool is non-empty. Each call shrinks it by one, from 4 down to 0.
        int colorIndex = Random.Range(0, colorList.Count);
        UnityEngine.Color color = colorList[colorIndex];
        colorList.RemoveAt(colorIndex);
        return color;
    }

    /// <summary>
    /// select
    /// </summary>
    public bool IsRight(UnityEngine.Color _color)
    {
        // Runs before the comparison, so it happens on right and wrong picks alike.
        if (!LevelManager.Instance.isPlaying)
        {
            LevelManager.Instance.UpdateLevelTime();
        }
        bool isRight = false;
        if (curColor == _color)
        {
            isRight = true;
        }
        if (isRight)
        {
            // On a match the next round is built before true is returned.
            UpdateLevel();
        }
        return isRight;
    }
}

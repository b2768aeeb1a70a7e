/*
 * Runs an odd-one-out round of four-letter codes: each shown item repeats one letter, except a
 * single item where one position holds a lookalike letter. InitLevel sets the item count by
 * difficulty and picks that many child items, and StartLevel then fills them through UpdateLevel.
 * Each item press reports back through IsRight, and a correct pick redraws the whole board, so the
 * odd item moves every time it is found. The letter codes and lookalike pairs are built here,
 * while scoring and time penalties come from the item and LevelManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelOddCode : LevelBase
{
    /// <summary>
    /// Number of code items shown; InitLevel overwrites it for Easy and Normal.
    /// </summary>
    public int totalCount = 20;
    /// <summary>
    /// The first totalCount children of allItems, in hierarchy order; UpdateLevel fills exactly
    /// these.
    /// </summary>
    private List<LevelOddCodeItem> itemList = new List<LevelOddCodeItem>();
    /// <summary>
    /// Working pool of codes for one UpdateLevel pass; entries are removed as they are used, so no
    /// letter repeats on the board.
    /// </summary>
    private List<string> allCodeList = new List<string>();
    /// <summary>
    /// Cached child items, found once and reused across InitLevel calls.
    /// </summary>
    private LevelOddCodeItem[] allItems;

    public override void InitLevel(GameMode _gameMode)
    {
        base.InitLevel(_gameMode);
        if (gameMode == GameMode.Easy)
        {
            totalCount = 16;
        }
        else if (gameMode == GameMode.Normal)
        {
            totalCount = 20;
        }
        else if (gameMode == GameMode.Hard)
        {
        }
        // For Hard, totalCount keeps its current value, which is the field default of 20 unless it
        // was changed earlier; InitItem then shows that many items.
        InitItem();
    }

    public override void ResetLevel()
    {
        base.ResetLevel();
    }

    public override void StartLevel()
    {
        base.StartLevel();
        // Fills the board for the first round; later rounds are redrawn from IsRight.
        UpdateLevel();
    }

    public void UpdateLevel()
    {
        // A fresh 26-code pool is built each pass, so earlier draws do not shrink later boards.
        allCodeList = GetAllNormalCodeList();
        int itemCount = itemList.Count;
        // Integer Random.Range excludes the upper bound, so oddIndex runs from 0 to itemCount-1;
        // with 20 items, one of slots 0 to 19 becomes odd.
        int oddIndex = UnityEngine.Random.Range(0, itemCount);
        for (int i = 0; i < itemCount; i++)
        {
            // Draws without replacement: each pick removes its code, so with 16 or 20 items out of
            // 26 each item shows a different letter.
            int codeIndex = UnityEngine.Random.Range(0, allCodeList.Count);
            string code = allCodeList[codeIndex];
            allCodeList.RemoveAt(codeIndex);
            if (i == oddIndex)
            {
                // The odd item is built from its own drawn code, so its base letter appears on no
                // other item.
                itemList[i].Init(true, GetOddCodeString(code), this);
            }
            else
            {
                itemList[i].Init(false, code, this);
            }
        }
    }

    /// <summary>
    /// Receives each press result from LevelOddCodeItem and returns it unchanged. A true value
    /// redraws the board at once, so the point the item adds is counted before the new round
    /// appears; a false value leaves the board as it is. UpdateLevelTime is called first whenever
    /// LevelManager is not playing.
    /// </summary>
    public bool IsRight(bool isOdd)
    {
        if (!Singleton<LevelManager>.Instance.isPlaying)
        {
            Singleton<LevelManager>.Instance.UpdateLevelTime();
        }
        if (isOdd)
        {
            UpdateLevel();
        }
        return isOdd;
    }

    void InitItem()
    {
        // Children are collected once with inactive ones included, so items hidden by an earlier
        // call stay in the array.
        if (allItems == null)
        {
            allItems = GetComponentsInChildren<LevelOddCodeItem>(true);
        }
        int tempCount = allItems.Length;
        itemList.Clear();
        for (int i = 0; i < tempCount; i++)
        {
            if (i < totalCount)
            {
                itemList.Add(allItems[i]);
            }
            // Items past totalCount are deactivated; with 20 children on Easy, items 16 to 19 are
            // hidden and left out of itemList.
            allItems[i].gameObject.SetActive((i < totalCount));
        }
    }

    /// <summary>
    /// Builds the 26 base codes, each one letter repeated four times; GetOddCodeString relies on
    /// this length of four.
    /// </summary>
    List<string> GetAllNormalCodeList()
    {
        List<string> codeList = new List<string>();
        codeList.Add("AAAA");
        codeList.Add("BBBB");
        codeList.Add("CCCC");
        codeList.Add("DDDD");
        codeList.Add("EEEE");
        codeList.Add("FFFF");
        codeList.Add("GGGG");
        codeList.Add("HHHH");
        codeList.Add("IIII");
        codeList.Add("JJJJ");
        codeList.Add("KKKK");
        codeList.Add("LLLL");
        codeList.Add("MMMM");
        codeList.Add("NNNN");
        codeList.Add("OOOO");
        codeList.Add("PPPP");
        codeList.Add("QQQQ");
        codeList.Add("RRRR");
        codeList.Add("SSSS");
        codeList.Add("TTTT");
        codeList.Add("UUUU");
        codeList.Add("VVVV");
        codeList.Add("WWWW");
        codeList.Add("XXXX");
        codeList.Add("YYYY");
        codeList.Add("ZZZZ");
        return codeList;
    }

    /// <summary>
    /// Makes the odd variant of a code by swapping one of its four characters for a lookalike of
    /// its first letter. For example, "EEEE" with index 2 and lookalike "F" gives "EEFE".
    /// </summary>
    string GetOddCodeString(string codeStr)
    {
        string tempStr = codeStr.Trim();
        string oddLetter = GetSameLetter(tempStr[0].ToString());
        // Integer Random.Range excludes 4, so index runs from 0 to 3, a valid position in a
        // four-letter code.
        int index = UnityEngine.Random.Range(0, 4);
        // Remove followed by Insert at the same index replaces exactly one character and keeps the
        // length at four.
        tempStr = tempStr.Remove(index, 1);
        tempStr = tempStr.Insert(index, oddLetter);
        return tempStr;
    }

    /// <summary>
    /// Maps a letter to one of two letters that look similar to it, chosen by a coin flip on
    /// Random.value; for example "O" yields "C" or "Q".
    /// </summary>
    string GetSameLetter(string _letter)
    {
        string sameLetter = string.Empty;
        switch (_letter)
        {
            case "A":
                // Random.value lies between 0 and 1, so each branch in this switch is taken about
                // half the time.
                if (UnityEngine.Random.value > 0.5f)
                {
                    sameLetter = "N";
                }
                else
                {
                    sameLetter = "X";
                }
                break;
            case "B":
                if (UnityEngine.Random.value > 0.5f)
                {
                    sameLetter = "D";
                }
                else
                {
                    sameLetter = "E";
                }
                break;
            case "C":
                if (UnityEngine.Random.value > 0.5f)
                {
                    sameLetter = "G";
                }
                else
                {
                    sameLetter = "O";
                }
                break;
            case "D":
                if (UnityEngine.Random.value > 0.5f)
                {
                    sameLetter = "B";
                }
                else
                {
                    sameLetter = "O";
                }
                break;
            case "E":
                if (UnityEngine.Random.value > 0.5f)
                {
                    sameLetter = "B";
                }
                else
                {
                    sameLetter = "F";
                }
                break;
            case "F":
                if (UnityEngine.Random.value > 0.5f)
                {
                    sameLetter = "E";
                }
                else
                {
                    sameLetter = "B";
                }
                break;
            case "G":
                if (UnityEngine.Random.value > 0.5f)
                {
                    sameLetter = "C";
                }
                else
                {
                    sameLetter = "Q";
                }
                break;
            case "H":
                if (UnityEngine.Random.value > 0.5f)
                {
                    sameLetter = "N";
                }
                else
                {
                    sameLetter = "K";
                }
                break;
            case "I":
                if (UnityEngine.Random.value > 0.5f)
                {
                    sameLetter = "L";
                }
                else
                {
                    sameLetter = "J";
                }
                break;
            case "J":
                if (UnityEngine.Random.value > 0.5f)
                {
                    sameLetter = "I";
                }
                else
                {
                    sameLetter = "L";
                }
                break;
            case "K":
                if (UnityEngine.Random.value > 0.5f)
                {
                    sameLetter = "R";
                }
                else
                {
                    sameLetter = "P";
                }
                break;
            case "L":
                if (UnityEngine.Random.value > 0.5f)
                {
                    sameLetter = "J";
                }
                else
                {
                    sameLetter = "I";
                }
                break;
            case "M":
                if (UnityEngine.Random.value > 0.5f)
                {
                    sameLetter = "N";
                }
                else
                {
                    sameLetter = "W";
                }
                break;
            case "N":
                if (UnityEngine.Random.value > 0.5f)
                {
                    sameLetter = "M";
                }
                else
                {
                    sameLetter = "V";
                }
                break;
            case "O":
                if (UnityEngine.Random.value > 0.5f)
                {
                    sameLetter = "C";
                }
                else
                {
                    sameLetter = "Q";
                }
                break;
            case "P":
                if (UnityEngine.Random.value > 0.5f)
                {
                    sameLetter = "R";
                }
                else
                {
                    sameLetter = "B";
                }
                break;
            case "Q":
                if (UnityEngine.Random.value > 0.5f)
                {
                    sameLetter = "O";
                }
                else
                {
                    sameLetter = "R";
                }
                break;
            case "R":
                if (UnityEngine.Random.value > 0.5f)
                {
                    sameLetter = "P";
                }
                else
                {
                    sameLetter = "K";
                }
                break;
            case "S":
                if (UnityEngine.Random.value > 0.5f)
                {
                    sameLetter = "Z";
                }
                else
                {
                    sameLetter = "Z";
                }
                break;
            case "T":
                if (UnityEngine.Random.value > 0.5f)
                {
                    sameLetter = "L";
                }
                else
                {
                    sameLetter = "I";
                }
                break;
            case "U":
                if (UnityEngine.Random.value > 0.5f)
                {
                    sameLetter = "V";
                }
                else
                {
                    sameLetter = "D";
                }
                break;
            case "V":
                if (UnityEngine.Random.value > 0.5f)
                {
                    sameLetter = "U";
                }
                else
                {
                    sameLetter = "Y";
                }
                break;
            case "W":
                if (UnityEngine.Random.value > 0.5f)
                {
                    sameLetter = "M";
                }
                else
                {
                    sameLetter = "V";
                }
                break;
            case "X":
                if (UnityEngine.Random.value > 0.5f)
                {
                    sameLetter = "K";
                }
                else
                {
                    sameLetter = "V";
                }
                break;
            case "Y":
                if (UnityEngine.Random.value > 0.5f)
                {
                    sameLetter = "V";
                }
                else
                {
                    sameLetter = "U";
                }
                break;
            case "Z":
                if (UnityEngine.Random.value > 0.5f)
                {
                    sameLetter = "N";
                }
                else
                {
                    sameLetter = "T";
                }
                break;
        }
        return sameLetter;
    }
}

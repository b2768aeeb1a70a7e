/*
 * Shows a group of dice faces as one answer button and reports the face total when pressed. Init
 * must run before any press, since it stores the LevelMaxDice owner and the sum the click handler
 * checks. A right pick adds a point and a wrong one costs two seconds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class LevelMaxDiceItem : MonoBehaviour
{
    public Button btn;
    public Image[] dices;
    LevelMaxDice lmd;

    /// <summary>
    /// Total of the shown faces; dice showing 3, 5 and 6 give 14.
    /// </summary>
    public int sum;

    void Start()
    {
        btn.onClick.AddListener(BtnPress);
    }

    void BtnPress()
    {
        if (lmd.IsRight(sum))
        {
            Singleton<SoundManager>.Instance.PlayAudio("Audio_btn", false, 1.0f);
            lmd.AddScore(1);
        }
        else
        {
            Singleton<SoundManager>.Instance.PlayAudio("Audio_error", false, 1.0f);
            Singleton<LevelManager>.Instance.ReduceSec(2, transform.position);
        }
    }

    public void Init(List<int> numList, LevelMaxDice _lmd)
    {
        lmd = _lmd;
        sum = 0;
        int count = dices.Length;
        int itemCount = numList.Count;
        for (int i = 0; i < count; i++)
        {
            // Dice slots past the end of numList are hidden, so a list shorter than the image
            // array is accepted.
            if (i < itemCount)
            {
                dices[i].gameObject.SetActive(true);
                sum += numList[i];
                dices[i].sprite = lmd.GetDiceSprite(numList[i]);
            }
            else
            {
                dices[i].gameObject.SetActive(false);
            }
        }
    }
}

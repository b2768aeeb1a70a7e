/*
 * Shows a random time on an analogue dial and lets the player pick the matching label from several
 * items. Exactly one randomly chosen item gets the right time, and the others get different random
 * times. Before play each item is initialized with a back-reference; during play each one animates
 * to its new text. A correct press through IsRight rolls a new question at once.
 */
using UnityEngine;
using DG.Tweening;

public class LevelColock : LevelBase
{
    public RectTransform hourTsf;
    public RectTransform minuteTsf;
    public LevelColockItem[] items;

    private int curHour;
    private int curMinute;

    public override void InitLevel(GameMode _gameMode)
    {
        base.InitLevel(_gameMode);
    }

    public override void ResetLevel()
    {
        base.ResetLevel();
    }

    public override void StartLevel()
    {
        base.StartLevel();
        Singleton<SoundManager>.Instance.PlayAudio("Audio_clock", false, 1f);
        UpdateLevel();
    }

    void UpdateLevel()
    {
        curHour = RandomHour();
        curMinute = RandomMinute();
        SetDial(curHour, curMinute);

        int itemCount = items.Length;
        // The integer Random.Range excludes itemCount, so this is always a valid index.
        int rightIndex = Random.Range(0, itemCount);
        for (int i = 0; i < itemCount; i++)
        {
            if (i == rightIndex)
            {
                // Before play, Init stores the level reference and resets the text positions. Once
                // playing, UpdateItem animates the change.
                if (Singleton<LevelManager>.Instance.isPlaying == false)
                {
                    items[i].Init(curHour, curMinute, this);
                }
                else
                {
                    items[i].UpdateItem(curHour, curMinute);
                }
            }
            else
            {
                int hour = curHour;
                int minute = curMinute;
                // The values are rerolled until they differ from the answer, and the item is set
                // on every pass. Two wrong items can still show the same time.
                do
                {
                    hour = RandomHour();
                    minute = RandomMinute();
                    if (Singleton<LevelManager>.Instance.isPlaying == false)
                    {
                        items[i].Init(hour, minute, this);
                    }
                    else
                    {
                        items[i].UpdateItem(hour, minute);
                    }

                } while (hour == curHour && minute == curMinute);
            }
        }
    }

    public bool IsRight(int hour, int minute)
    {
        if (Singleton<LevelManager>.Instance.isPlaying == false)
        {
            Singleton<LevelManager>.Instance.UpdateLevelTime();
        }

        bool isRight = false;
        if (hour == curHour && minute == curMinute)
        {
            isRight = true;
        }
        if (isRight == true)
        {
            // A new dial and new labels appear only after a correct answer.
            UpdateLevel();
        }
        return isRight;
    }

    void SetDial(int hour, int minute)
    {
        // The hour hand moves 30° per hour plus 0.5° per minute, and the minute hand 6° per
        // minute. For example, 3:30 gives 105° and 180°. The angles are negated so the hands turn
        // clockwise.
        float hourAngle = hour * 30 + minute * 0.5f;
        int minuteAngle = minute * 6;
        hourTsf.DORotate(new Vector3(0, 0, -hourAngle), 0.2f);
        minuteTsf.DORotate(new Vector3(0, 0, -minuteAngle), 0.2f);
    }

    private int RandomHour()
    {
        // The integer range excludes 13, so hours run from 1 to 12.
        return Random.Range(1, 13);
    }

    private int RandomMinute()
    {
        // This gives minutes from 0 to 59.
        return Random.Range(0, 60);
    }
}

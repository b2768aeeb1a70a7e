/*
 * Spawns coloured squares that grow until they vanish. The player presses the colour button that
 * matches the currently largest square. colorList holds the colours not in use, so live squares
 * never share a colour. GetRandomColor takes a colour from it, and RecycleColor puts one back when
 * a square is released or finishes growing. UpdateLevel reschedules itself with Invoke every
 * spawnTime seconds, and ResetLevel stops that loop and rebuilds the buttons and the pool.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// 大小比较。边长大的越快消失
/// </summary>
public class LevelBiggerSquare : LevelBase
{
    public Color[] colorPalette;
    public RectTransform minRectTsf;
    public RectTransform maxRectTsf;
    public RectTransform squarRoot;
    public GameObject itemObject;
    public Button[] colorButtons;

    /// <summary>
    /// Squares remove themselves from this list when their growth ends, so the level and its items
    /// both change it.
    /// </summary>
    public List<LevelBiggerSquareItem> itemList = new List<LevelBiggerSquareItem>();
    List<Color> colorList = new List<Color>();

    int startMinSize = 50;
    int startMaxSize = 150;

    public int endSize = 250;
    public float lifeTime = 3;

    private float spawnTime = 2f;

    public override void InitLevel(GameMode _gameMode)
    {
        base.InitLevel(_gameMode);
        // Smaller lifeTime and spawnTime make squares grow faster and appear more often.
        if (gameMode == GameMode.Easy)
        {
            startMinSize = 50;
            startMaxSize = 150;
            lifeTime = 8;
            spawnTime = 1;
        }
        else if (gameMode == GameMode.Normal)
        {
            startMinSize = 90;
            startMaxSize = 180;
            lifeTime = 2.5f;
            spawnTime = 0.8f;
        }
        else if (gameMode == GameMode.Hard)
        {
            startMinSize = 90;
            startMaxSize = 200;
            lifeTime = 2f;
            spawnTime = 0.6f;
        }
    }

    public override void ResetLevel()
    {
        base.ResetLevel();
        // Release hands each colour back, and InitColorButton then clears and rebuilds the pool
        // anyway.
        for (int i = 0, count = itemList.Count; i < count; i++)
        {
            itemList[i].Release();
        }
        itemList.Clear();
        // This stops the pending UpdateLevel call, which would otherwise keep spawning squares
        // after the reset.
        CancelInvoke();
        InitColorButton();
    }

    public override void StartLevel()
    {
        base.StartLevel();
        // UpdateLevel spawns nothing before play starts, but it does start the timed loop.
        UpdateLevel();

        LevelBiggerSquareItem item_1 = CreateItem();
        LevelBiggerSquareItem item_2 = CreateItem();

        item_1.Init(GetRandomColor(), this, startMinSize);
        // The first square always starts at the minimum size, so the two opening squares rarely
        // start equal.
        item_2.Init(GetRandomColor(), this, Random.Range(startMinSize, startMaxSize));
    }

    void UpdateLevel()
    {
        if (Singleton<LevelManager>.Instance.isPlaying == true && colorList.Count > 0)
        {
            int count = 1;
            if (Singleton<LevelManager>.Instance.curLevelTime < Singleton<LevelManager>.Instance.levelTime * 0.5f)
            {
                if (Random.value > 0.7f)
                {
                    count += 1;
                }
            }
            // Each spawned square takes a colour out of the pool, so count is capped by the number
            // of free colours to keep GetRandomColor from running out.
            if (count > colorList.Count)
            {
                count = colorList.Count;
            }
            // The size cap grows from startMinSize toward startMaxSize as curLevelTime moves away
            // from levelTime. For example, with 50 and 150 and curLevelTime at half of levelTime,
            // maxSize is 100.
            float maxSize = startMinSize + ((startMaxSize - startMinSize) * (Singleton<LevelManager>.Instance.levelTime - Singleton<LevelManager>.Instance.curLevelTime) / Singleton<LevelManager>.Instance.levelTime);
            if (Random.value > 0.5f)
            {
                maxSize = startMaxSize;
            }

            for (int i = 0; i < count; i++)
            {
                CreateItem().Init(GetRandomColor(), this, Random.Range(startMinSize, maxSize));
            }
        }
        // This is scheduled on every call, whether or not anything spawned, so the loop runs until
        // CancelInvoke.
        Invoke("UpdateLevel", spawnTime);
    }

    void InitColorButton()
    {
        colorList.Clear();
        for (int i = 0, count = colorButtons.Length; i < count; i++)
        {
            // Button i gets palette colour i, so colorPalette needs at least as many entries as
            // colorButtons.
            colorButtons[i].image.color = colorPalette[i];
            colorButtons[i].onClick.RemoveAllListeners();
            Image curImage = colorButtons[i].image;
            // curImage is a fresh local on each pass, so each lambda reads its own button's
            // colour. The time penalty pops up 150 units above the button.
            colorButtons[i].onClick.AddListener(() => { IsBigger(curImage.color, curImage.rectTransform.position + new Vector3(0, 150)); });
            colorList.Add(colorPalette[i]);
        }
    }

    bool IsBigger(Color buttonColor, Vector3 imagePos)
    {
        // Squares created before play only resize to their start size, so the first press starts
        // the timer and also starts their growth.
        if (Singleton<LevelManager>.Instance.isPlaying == false)
        {
            Singleton<LevelManager>.Instance.UpdateLevelTime();
            for (int i = 0; i < itemList.Count; i++)
            {
                itemList[i].StartDoSize();
            }
        }
        // With no squares on screen, the press is ignored and carries no penalty.
        if (itemList.Count < 1)
        {
            return false;
        }
        bool isBigger = false;
        int count = itemList.Count;
        float size = 0;
        LevelBiggerSquareItem maxItem = null;
        for (int i = 0; i < count; i++)
        {
            // The width stands in for the size because squares are resized uniformly. On a tie,
            // the first square in the list wins.
            if (itemList[i].rectTsf.sizeDelta.x > size)
            {
                size = itemList[i].rectTsf.sizeDelta.x;
                maxItem = itemList[i];
            }
        }

        // A wrong colour leaves every square in place and costs 2 seconds.
        if (maxItem.curColor == buttonColor)
        {
            isBigger = true;
            itemList.Remove(maxItem);
            maxItem.Release();
        }

        if (isBigger == false)
        {
            Singleton<LevelManager>.Instance.ReduceSec(2, imagePos);
            Singleton<SoundManager>.Instance.PlayAudio("Audio_error", false, 1f);
        }
        else
        {
            AddScore(1);
            Singleton<SoundManager>.Instance.PlayAudio("Audio_btn", false, 1f);
        }
        return isBigger;
    }

    /// <summary>
    /// 获取颜色
    /// </summary>
    Color GetRandomColor()
    {
        int index = Random.Range(0, colorList.Count);
        Color color = colorList[index];
        // The colour leaves the pool until RecycleColor returns it.
        colorList.RemoveAt(index);
        return color;
    }

    /// <summary>
    /// 回收颜色
    /// </summary>
    public void RecycleColor(Color _color)
    {
        colorList.Add(_color);
    }

    public LevelBiggerSquareItem CreateItem()
    {
        LevelBiggerSquareItem item = null;
        GameObject itemObj = Instantiate(itemObject);
        item = itemObj.GetComponent<LevelBiggerSquareItem>();
        itemObj.transform.parent = squarRoot;
        itemObj.transform.localScale = Vector3.one;
        // The square is placed at a random point between the local positions of the two corner
        // markers.
        item.rectTsf.localPosition = new Vector3(Random.Range(minRectTsf.localPosition.x, maxRectTsf.localPosition.x), Random.Range(minRectTsf.localPosition.y, maxRectTsf.localPosition.y));
        itemList.Add(item);
        return item;
    }
}

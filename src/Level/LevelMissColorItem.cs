/*
 * Fills a row of images with a given list of colors, pairing the i-th image with the i-th color.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class LevelMissColorItem : MonoBehaviour
{
    public Image[] colorImages;
    public int count;
    
    public void Show(List<Color> colorList)
    {
        gameObject.SetActive(true);
        InitColorImage();
        count = colorImages.Length;
        if (count != colorList.Count)
        {
            Debug.LogError("颜色和图片数量不一致");
        }
        for (int i = 0; i < count; i++)
        {
            colorImages[i].color = colorList[i];
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    void InitColorImage()
    {
        // When no images are assigned, every Image under this object, inactive ones included, is
        // collected once and reused afterwards.
        if (null == colorImages || colorImages.Length < 1)
        {
            colorImages = GetComponentsInChildren<Image>(true);
        }
    }
}

/*
 * A single shape slot. Init toggles the image and assigns a fresh random sprite and colour from
 * the level, hidden or not, then resizes the image to the sprite's native size. IsShow reports
 * whether the image is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelShapeCountSubItem : MonoBehaviour
{
    public Image shapeImage;

    public void Init(bool show, LevelShapeCount lsc)
    {
        shapeImage.enabled = show;
        
        Sprite randomSprite = lsc.GetRandomSprite();
        Color randomColor = lsc.GetRandomColor();
        shapeImage.sprite = randomSprite;
        shapeImage.SetNativeSize();
        shapeImage.color = randomColor;
    }

    public bool IsShow()
    {
        return shapeImage.enabled;
    }
}

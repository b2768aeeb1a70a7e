/*
 * Holds the references to the game's UI panels and sets the canvas scaling to match the screen's
 * aspect ratio. SetCanvasScaler caches the canvas RectTransform that CanvasWidth and CanvasHeight
 * read, so it must run before they are used.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICtrl : Singleton<UICtrl>
{
    public MainUI mainUI;
    public LevelUI levelUI;
    public PlayUI playUI;
    public ResultUI resultUI;
    public StatisticsUI statisticsUI;
    public TimeAndProgress timeAndProgress;
    public HUDText hudText;

    public RectTransform canvasTransform;
    public CanvasScaler canvasScaler;
    RectTransform canvasRectTransform;

    /// <summary>
    /// 1.778 is close to 16/9, the height-to-width ratio of a 16:9 portrait screen.
    /// </summary>
    float ScreenMiddleRate = 1.778f;

    public float CanvasWidth()
    {
        return canvasRectTransform.sizeDelta.x;
    }

    public float CanvasHeight()
    {
        return canvasRectTransform.sizeDelta.y;
    }

    public void SetCanvasScaler()
    {
        canvasRectTransform = canvasScaler.transform.GetComponent<RectTransform>();
        // On screens shorter than 16:9 relative to their width, the canvas matches height (1). On
        // taller screens it matches width (0).
        if (UnityEngine.Screen.height * 1f / UnityEngine.Screen.width < ScreenMiddleRate)
        {
            canvasScaler.matchWidthOrHeight = 1;
        }
        else
        {
            canvasScaler.matchWidthOrHeight = 0;
        }
    }
}

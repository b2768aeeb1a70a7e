/*
 * Level-select panel. It gathers the LevelItems under it, maps each level id to its game mode and
 * level type, and pages through them sideways, one canvas width per page. Show picks the starting
 * page from the highest open level, slides the star counter in, and refreshes the items, page dots
 * and star total before moving the level strip. The arrow buttons shift the strip one page and
 * stay disabled until the slide ends. Show depends on levelItems filled by Init and on the
 * positions set by InitTweenPos.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LevelUI : BasePanelUI
{
    public Text titleText;
    public GridLayoutGroup gridLayout;
    public Button backBtn;
    public Button leftBtn;
    public Button rightBtn;
    public Text totalStarText;
    /// <summary>
    /// Both maps are keyed by level id; PlayUI reads levelTypeDic to build the current level's
    /// target text.
    /// </summary>
    public Dictionary<int, GameMode> gameModeDic = new Dictionary<int, GameMode>();
    public Dictionary<int, LevelType> levelTypeDic = new Dictionary<int, LevelType>();
    LevelItem[] levelItems;
    public RectTransform levelRootTransform;
    int page = 0;
    public Image[] pageNodes;
    public RectTransform totalStarTsf;
    Vector3 totalStarStartPos;
    Vector3 totalStarEndPos;

    public override void Init()
    {
        base.Init();
        // 在关卡数量增大后, 如果没有分页, 需要计算间距的话在这里修改
        gridLayout.cellSize = new Vector2(UICtrl.Instance.canvasTransform.sizeDelta.x, gridLayout.cellSize.y);
        // 因为关卡ui会关闭, 所以这里要手动查找
        if (levelItems == null || levelItems.Length < 1)
        {
            // Passing true also finds items on inactive objects. The array is filled once and kept
            // for later Init calls.
            levelItems = GetComponentsInChildren<LevelItem>(true);
        }
        gameModeDic.Clear();
        levelTypeDic.Clear();
        string debugStr = string.Empty;
        for (int i = 0; i < levelItems.Length; i++)
        {
            // Dictionary.Add throws if two items share an id, so ids must be unique. Clearing both
            // maps above keeps a repeated Init from hitting this.
            gameModeDic.Add(levelItems[i].id, levelItems[i].gameMode);
            levelTypeDic.Add(levelItems[i].id, levelItems[i].levelType);
            debugStr += string.Format("{0},{1}_{2}\n", levelItems[i].id, levelItems[i].levelType, levelItems[i].gameMode);
        }
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            Debug.Log(debugStr);
        }
    }

    public void InitTweenPos()
    {
        totalStarStartPos = totalStarTsf.localPosition;
        // The star counter slides 200 units to the right of where it sits when this runs, so this
        // must run while the counter is at its resting start.
        totalStarEndPos = totalStarStartPos + new Vector3(200, 0);
    }

    public override void Show()
    {
        base.Show();
        titleText.text = Localization.Instance.GetString("title_level");

        // For example, maxOpenLevel 6 gives 7 / 4 = 1, the second page. Values of 35 or more land
        // on page 9, the last of pages 0–9.
        page = (LevelManager.Instance.maxOpenLevel + 1) / 4;
        if (page > 9)
        {
            page = 9;
        }
        totalStarTsf.localPosition = totalStarStartPos;
        totalStarTsf.DOLocalMove(totalStarEndPos, 0.3f);
        GameCtrl.Instance.gameState = GameState.LevelUI;
        UpdateItems();
        UpdatePageNode();
        UpdateTotalStarCount();
        gridLayout.cellSize = new Vector2(UICtrl.Instance.canvasTransform.sizeDelta.x, gridLayout.cellSize.y);
        // The strip's x is set absolutely to minus page times canvas width. For example, page 2 on
        // an 800-wide canvas moves it to -1600. The arrows are re-enabled once it lands.
        levelRootTransform.DOLocalMoveX(-UICtrl.Instance.canvasTransform.sizeDelta.x * page, 0.3f).onComplete = delegate ()
        {
            EnablePageBtn(true);
        };
    }

    public override void Hide()
    {
        totalStarTsf.DOLocalMove(totalStarStartPos, 0.3f);
        base.Hide();
    }

    public override void BtnEvent()
    {
        base.BtnEvent();
        leftBtn.onClick.AddListener(LeftBtnPress);
        rightBtn.onClick.AddListener(RightBtnPress);
        backBtn.onClick.AddListener(BackBtnPress);
    }

    void UpdateItems()
    {
        int length = levelItems.Length;
        for (int i = 0; i < length; i++)
        {
            levelItems[i].UpdateItem();
        }
    }

    void LeftBtnPress()
    {
        SoundManager.Instance.PlayAudio("Audio_btn");
        EnablePageBtn(false);
        // This move is relative to the current x, so a press during a slide would start from an
        // unfinished position. Disabling the arrows first blocks such presses. The page index
        // changes at once, while the strip is still moving.
        levelRootTransform.DOLocalMoveX(levelRootTransform.localPosition.x + UICtrl.Instance.canvasTransform.sizeDelta.x, 0.3f).onComplete = delegate ()
        {
            EnablePageBtn(true);
        };
        page--;
        UpdatePageNode();
    }

    void RightBtnPress()
    {
        SoundManager.Instance.PlayAudio("Audio_btn");
        EnablePageBtn(false);
        levelRootTransform.DOLocalMoveX(levelRootTransform.localPosition.x - UICtrl.Instance.canvasTransform.sizeDelta.x, 0.3f).onComplete = delegate ()
        {
            EnablePageBtn(true);
        };
        page++;
        UpdatePageNode();
    }

    void BackBtnPress()
    {
        SoundManager.Instance.PlayAudio("Audio_btn");
        UICtrl.Instance.mainUI.Show();
        Hide();
    }

    void UpdateTotalStarCount()
    {
        // The total is shown against a fixed 120.
        totalStarText.text = string.Format("{0}/{1}", LevelManager.Instance.GetTotalStar(), 120);
    }

    void UpdatePageNode()
    {
        for (int i = 0; i < pageNodes.Length; i++)
        {
            if (i == page)
            {
                pageNodes[i].gameObject.SetActive(true);
            }
            else
            {
                pageNodes[i].gameObject.SetActive(false);
            }
        }
        // Hiding the arrows at the ends of pages 0–9 keeps page in range, since the arrows are the
        // only other code that changes it.
        leftBtn.gameObject.SetActive(page != 0);
        rightBtn.gameObject.SetActive(page != 9);
    }

    void EnablePageBtn(bool _enabled)
    {
        // Setting enabled on the Button components leaves the arrows visible but stops them from
        // responding to clicks.
        leftBtn.enabled = _enabled;
        rightBtn.enabled = _enabled;
    }
}

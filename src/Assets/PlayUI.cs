/*
 * In-play panel. Show sets the game state to PlayUI and fills in the target text for the current
 * level's type and a level label counted from 1. ShowTimeUp and HideTimeUp scale a time-up banner
 * in and out, and the main-menu button works only while the state is still PlayUI.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PlayUI : BasePanelUI
{
    public Button mainUIBtn;
    public Text targetText;
    public Text levelText;
    public Text timeText;
    public Text progressText;
    public Image progressImage;
    public GameObject timeUpRoot;
    public Transform timeUpBg;
    public Text timeUpText;

    public override void Show()
    {
        base.Show();
        GameCtrl.Instance.gameState = GameState.PlayUI;
        // The level type is looked up in LevelUI.levelTypeDic, so LevelUI.Init must already have
        // filled it. A missing id throws KeyNotFoundException.
        targetText.text = Localization.Instance.GetString(string.Format("level_target_{0}", UICtrl.Instance.levelUI.levelTypeDic[LevelManager.Instance.curLevel]));
        levelText.text = string.Format("Level {0}", LevelManager.Instance.curLevel + 1);
        timeUpRoot.SetActive(false);
        timeUpText.text = Localization.Instance.GetString("play_timeup");
    }

    public void ShowTimeUp()
    {
        timeUpBg.localScale = Vector3.zero;
        timeUpRoot.SetActive(true);
        timeUpBg.DOScale(1, 0.3f);
    }

    public void HideTimeUp()
    {
        timeUpBg.localScale = Vector3.one;
        // The root is deactivated only after the shrink finishes, so the banner stays visible
        // while it animates.
        timeUpBg.DOScale(0, 0.3f).onComplete = delegate ()
        {
            timeUpRoot.SetActive(false);
        };
    }

    public override void BtnEvent()
    {
        base.BtnEvent();
        mainUIBtn.onClick.AddListener(MainUIBtnPress);
    }

    void MainUIBtnPress()
    {
        if (GameCtrl.Instance.gameState == GameState.PlayUI)
        {
            SoundManager.Instance.PlayAudio("Audio_btn");
            UICtrl.Instance.timeAndProgress.Hide();
            UICtrl.Instance.mainUI.Show();
            Hide();
        }
    }
}

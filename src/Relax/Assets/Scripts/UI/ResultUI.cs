/*
 * Result panel shown after a level ends. Show saves the score, switches between the completed and
 * time-up layouts and decides which buttons appear. The button handlers go back to the main menu,
 * replay the level, advance to the next one or skip the current one. BtnEvent wires these
 * handlers, and the buttons do nothing until it has run. The mode and type of each level come from
 * the level UI's dictionaries, keyed by level index.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class ResultUI : BasePanelUI
{
    public Text resultText;
    public Text scoreText;
    public Text quotesText;
    public Image[] stars;
    public Button mainBtn;
    public Button statictisBtn;
    public Button replayBtn;
    public Button nextBtn;
    public Button skipBtn;
    public GameObject levelCompleteRoot;
    public GameObject timeUpRoot;
    public HKeyGameItem hkeyGameItem;

    /// <summary>
    /// Listeners are added, not replaced, so each call adds another full set of handlers.
    /// </summary>
    public override void BtnEvent()
    {
        base.BtnEvent();
        mainBtn.onClick.AddListener(MainBtnPress);
        replayBtn.onClick.AddListener(ReplayBtnPress);
        nextBtn.onClick.AddListener(NextBtnPress);
        skipBtn.onClick.AddListener(SkipBtnPress);
        statictisBtn.onClick.AddListener(() =>
        {
            Singleton<SoundManager>.Instance.PlayAudio(UConst.Sound_btn1, false);
            Singleton<UICtrl>.Instance.statisticsUI.Show();
            Singleton<UICtrl>.Instance.timeAndProgress.Hide();

            HideNativeAds();
        });
    }

    private void HideNativeAds()
    {
    }

    public override void Hide()
    {
        base.Hide();
        HideNativeAds();
    }

    public void Show(int star, int score)
    {
        int curLevel = Singleton<LevelManager>.Instance.curLevel;
        GameMode gm = Singleton<UICtrl>.Instance.levelUI.gameModeDic[curLevel];
        LevelType lt = Singleton<UICtrl>.Instance.levelUI.levelTypeDic[curLevel];
        // The score is saved before the panel shows, for wins and losses alike.
        Singleton<LevelManager>.Instance.UpdateLevelScoreData(lt, gm, score);
        base.Show();
        Singleton<GameCtrl>.Instance.gameState = GameState.ResultUI;
        levelCompleteRoot.SetActive(star > 0);
        // Next appears only on a win when a later level exists; with Level_Count 40, curLevel 38
        // shows it, and curLevel 39, the last index, hides it.
        nextBtn.gameObject.SetActive(star > 0 && Singleton<LevelManager>.Instance.curLevel + 1 < UConst.Level_Count);
        timeUpRoot.SetActive(star < 1);
        if (star > 0)
        {
            Singleton<SoundManager>.Instance.PlayAudio(UConst.Sound_Win, false);
            // Shows the first star images and hides the rest; for example, star 2 with three
            // images shows indices 0 and 1.
            for (int i = 0; i < stars.Length; i++)
            {
                if (i < star)
                {
                    stars[i].gameObject.SetActive(true);
                }
                else
                {
                    stars[i].gameObject.SetActive(false);
                }
            }
            scoreText.text = Singleton<Localization>.Instance.GetFormatString("result_right_answers", score);
            resultText.text = Singleton<Localization>.Instance.GetString("result_complete");
            Singleton<UmengSDK>.Instance.FinishLevel(curLevel.ToString());
        }
        else
        {
            Singleton<SoundManager>.Instance.PlayAudio(UConst.Sound_Lose, false);
            resultText.text = Singleton<Localization>.Instance.GetString("result_timeup");
            // Integer Random.Range excludes its upper bound, so index is 1, 2 or 3 and picks one
            // of three localized tips.
            int index = Random.Range(1, 4);
            quotesText.text = Singleton<Localization>.Instance.GetString(string.Format("result_timeup_tip_{0}", index));
            Singleton<UmengSDK>.Instance.FailLevel(curLevel.ToString());
        }

        // Skip mirrors Next: it appears only after a loss, and only when a later level exists.
        skipBtn.gameObject.SetActive(star < 1 && curLevel + 1 < UConst.Level_Count);

        // For these three channels the HKeyGameItem is hidden; for any other channel it is filled
        // with random data and shown.
        if (Singleton<Main>.Instance.channelType == EChannelType.Admob
            || Singleton<Main>.Instance.channelType == EChannelType.GooglePlay
            || Singleton<Main>.Instance.channelType == EChannelType.Game4399)
        {
            hkeyGameItem.gameObject.SetActive(false);
        }
        else
        {
            hkeyGameItem.Init(Singleton<Main>.Instance.GetRandomHKeyGameData());
            hkeyGameItem.gameObject.SetActive(true);
        }
    }

    void MainBtnPress()
    {
        Singleton<SoundManager>.Instance.PlayAudio(UConst.Sound_btn1, false);
        Singleton<UICtrl>.Instance.mainUI.Show();
        Hide();
        Singleton<UICtrl>.Instance.timeAndProgress.Hide();
    }

    void ReplayBtnPress()
    {
        Singleton<SoundManager>.Instance.PlayAudio(UConst.Sound_btn1, false);
        int curLevel = Singleton<LevelManager>.Instance.curLevel;
        GameMode gm = Singleton<UICtrl>.Instance.levelUI.gameModeDic[curLevel];
        LevelType lt = Singleton<UICtrl>.Instance.levelUI.levelTypeDic[curLevel];
        Singleton<LevelManager>.Instance.StartLevel(curLevel, gm, lt);
        Hide();
    }

    void NextBtnPress()
    {
        Singleton<SoundManager>.Instance.PlayAudio(UConst.Sound_btn1, false);
        // Targets the level after the current one; Next is shown only while that index stays below
        // Level_Count.
        int curLevel = Singleton<LevelManager>.Instance.curLevel + 1;
        GameMode gm = Singleton<UICtrl>.Instance.levelUI.gameModeDic[curLevel];
        LevelType lt = Singleton<UICtrl>.Instance.levelUI.levelTypeDic[curLevel];
        Singleton<LevelManager>.Instance.StartLevel(curLevel, gm, lt);
        Hide();
    }

    void SkipBtnPress()
    {
        // The skip happens only inside the reward video callback, so the level advances only once
        // that flow invokes it.
        Singleton<GameCtrl>.Instance.ShowRewardVideo(delegate ()
        {
            SkipCurLevel();
        });
    }

    void SkipCurLevel()
    {
        // Records the skipped level with a value of 0 before starting the next one.
        Singleton<LevelManager>.Instance.UpdateLevelData(Singleton<LevelManager>.Instance.curLevel, 0);
        int curLevel = Singleton<LevelManager>.Instance.curLevel + 1;
        GameMode gm = Singleton<UICtrl>.Instance.levelUI.gameModeDic[curLevel];
        LevelType lt = Singleton<UICtrl>.Instance.levelUI.levelTypeDic[curLevel];
        Singleton<LevelManager>.Instance.StartLevel(curLevel, gm, lt);
        Hide();
    }
}

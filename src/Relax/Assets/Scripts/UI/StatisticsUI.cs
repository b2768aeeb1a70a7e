/*
 * Shows a statistics panel for one game mode and level type. It prints the high score and fills a
 * fixed set of score rows with saved scores, dates and each score's share of the high score. Start
 * must run before Show or SelectItem, because it collects the row components, and the back button
 * plays a click sound and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatisticsUI : MonoBehaviour
{
    public GameObject uiRoot;
    private StatisticsItem[] items;
    public StatisticsScoreItem[] scoreItems;
    public Button backBtn;
    public Image selectImage;

    public Text hightScoreText;

    void Start()
    {
        backBtn.onClick.AddListener(() =>
        {
            Singleton<SoundManager>.Instance.PlayAudio(UConst.Sound_btn1, false);
            Hide();
        });
        // The true argument includes inactive children, so rows under a hidden root are still
        // found.
        scoreItems = GetComponentsInChildren<StatisticsScoreItem>(true);

        items = GetComponentsInChildren<StatisticsItem>(true);
    }

    public void SelectItem(GameMode _gm, LevelType _lt)
    {
        int count;
        int hightScore = Singleton<LevelManager>.Instance.GetHightScore(_lt, _gm);
        hightScoreText.text = string.Format("HightScore:{0}", hightScore);
        LevelScore levelScore = Singleton<LevelManager>.Instance.GetLevelScore(_lt, _gm);
        count = scoreItems.Length;
        for (int i = 0; i < count; i++)
        {
            // Every row is reset to its empty state first, so rows from an earlier selection don't
            // keep stale scores when the new list is shorter.
            scoreItems[i].Init(true, 0, 0, 0, 0, 0);
        }
        if (null != levelScore && levelScore.levelScoreDataSocre.Count > 0)
        {
            count = levelScore.levelScoreDataSocre.Count;
            for (int i = 0; i < count; i++)
            {
                if (i < scoreItems.Length)
                {
                    scoreItems[i].Init(false, 
                        levelScore.levelScoreDataSocre[i].score, 
                        levelScore.levelScoreDataSocre[i].year,
                        levelScore.levelScoreDataSocre[i].month,
                        levelScore.levelScoreDataSocre[i].day,
                        1f * levelScore.levelScoreDataSocre[i].score / hightScore);
                }
            }
        }
    }

    public void Show()
    {
        uiRoot.SetActive(true);
        items[0].Select();
    }

    public void Hide()
    {
        uiRoot.SetActive(false);
    }
}

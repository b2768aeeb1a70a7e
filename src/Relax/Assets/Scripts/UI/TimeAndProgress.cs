/*
 * Slides a timer panel and a progress panel in and out with DOTween and updates them during a
 * level. InitTweenPos must be called first: it records each panel's resting position, plus a shown
 * position 180 units right for the timer and 140 units left for the progress panel. Show moves
 * both panels in and refreshes the text and the bar, and Hide moves them back. UpdateProgress
 * turns the score into a bar fill, and when a star threshold is hit exactly it shifts the progress
 * panel further left and plays a sound.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TimeAndProgress : MonoBehaviour
{
    public Image timeBg;
    public Text timeText;
    public Text progressText;
    public Image progressBar;
    public RectTransform timeTsf;
    public RectTransform progressTsf;
    public Vector3 timeStartPos;
    public Vector3 timeEndPos;
    private Vector3 progressStartPos;
    private Vector3 progressEndPos;
    private float timeShowDurationTime = 0.3f;
    private float progressShowDurationTime = 0.3f;

    void Start()
    {

    }

    public void InitTweenPos()
    {
        timeStartPos = timeTsf.localPosition;
        timeEndPos = timeTsf.localPosition + new Vector3(180, 0);
        progressStartPos = progressTsf.localPosition;
        progressEndPos = progressTsf.localPosition + new Vector3(-140, 0);
    }

    public void UpdateTime(float time)
    {
        // Rounds to two decimals, so 12.3456 shows as 12.35.
        timeText.text = System.Math.Round(time, 2).ToString();
    }

    public void UpdateProgress(LevelBase levelBase)
    {
        // halfScore sits below the one-star score by the one-to-two gap; with star scores 100, 150
        // and 200 it is 50.
        int halfScore = levelBase.oneStarScore * 2 - levelBase.twoStarScore;
        float rate = 0;
        // Scores up to halfScore fill the first half of the rate, and scores from there to the
        // three-star score fill the second half. So score 25 gives 0.25, and score 125 gives 0.5 +
        // 0.5 * 75 / 150 = 0.75.
        if (levelBase.score <= halfScore)
        {
            rate = 0.5f * levelBase.score / halfScore;
        }
        else if (levelBase.score <= levelBase.threeStarScore)
        {
            float r = (levelBase.score - halfScore) * 1.0f / (levelBase.threeStarScore - halfScore);
            rate = 0.5f + r * 0.5f;
        }
        else
        {
            rate = 1;
        }
        // The bar fills inversely, so a rate of 1 leaves it empty.
        progressBar.fillAmount = 1 - rate;

        // Offsets are measured from progressEndPos, not added up. Each needs an exact score match,
        // so a score that jumps past a threshold gets no move and no sound.
        if (levelBase.score == halfScore)
        {
            progressTsf.DOLocalMove(progressEndPos + new Vector3(-54, 0), 0.3f);
            Singleton<SoundManager>.Instance.PlayAudio(UConst.Sound_star, false);
        }
        else if (levelBase.score == levelBase.oneStarScore)
        {
            progressTsf.DOLocalMove(progressEndPos + new Vector3(-98, 0), 0.3f);
            Singleton<SoundManager>.Instance.PlayAudio(UConst.Sound_star, false);
        }
        else if (levelBase.score == levelBase.twoStarScore)
        {
            progressTsf.DOLocalMove(progressEndPos + new Vector3(-142, 0), 0.3f);
            Singleton<SoundManager>.Instance.PlayAudio(UConst.Sound_star, false);
        }
    }

    public void Show(float time, LevelBase levelBase)
    {
        progressText.text = Singleton<Localization>.Instance.GetString("progress");
        timeTsf.DOLocalMove(timeEndPos, timeShowDurationTime);
        progressTsf.DOLocalMove(progressEndPos, progressShowDurationTime);
        UpdateTime(time);
        UpdateProgress(levelBase);
    }

    public void Hide()
    {
        timeTsf.DOLocalMove(timeStartPos, timeShowDurationTime);
        progressTsf.DOLocalMove(progressStartPos, progressShowDurationTime);
    }

    public void ShowReduceTime()
    {
        timeBg.color = Color.red;
        timeBg.DOColor(Color.white, 0.5f);
    }
}

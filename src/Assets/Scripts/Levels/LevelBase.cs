/*
 * Holds the state every minigame shares: level type, mode, score and three star thresholds.
 * Subclasses override InitLevel, ResetLevel and StartLevel and should call the base versions.
 * AddScore pushes each change to the progress UI. InitStarCountData fills the thresholds from
 * LevelManager, keyed by type and mode.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class LevelBase : MonoBehaviour
{
    public LevelType levelType;
    public GameMode gameMode;
    public int score;

    [HideInInspector]
    public int oneStarScore;
    [HideInInspector]
    public int twoStarScore;
    [HideInInspector]
    public int threeStarScore;

    public virtual void InitLevel(GameMode _gameMode)
    {
        // InitStarCountData builds its lookup key from this mode, so the mode must be set before
        // that call.
        gameMode = _gameMode;
    }
    /// <summary>
    /// 重置关卡
    /// </summary>
    public virtual void ResetLevel()
    {
        score = 0;
    }
    /// <summary>
    /// 开始关卡
    /// </summary>
    public virtual void StartLevel()
    {

    }

    /// <summary>
    /// Each check is independent, so the highest threshold reached wins. With thresholds 10/20/30,
    /// a score of 25 gives 2 and a score of 5 gives -1. If no data was loaded, all thresholds stay
    /// 0 and any non-negative score gives 3.
    /// </summary>
    public int GetLevelStar()
    {
        int starCount = -1;
        if (score >= oneStarScore)
        {
            starCount = 1;
        }
        if (score >= twoStarScore)
        {
            starCount = 2;
        }
        if (score >= threeStarScore)
        {
            starCount = 3;
        }
        return starCount;
    }

    public void AddScore(int _score)
    {
        score += _score;
        // The progress bar reads the new score from this level.
        Singleton<UICtrl>.Instance.timeAndProgress.UpdateProgress(this);
    }

    public void InitStarCountData()
    {
        List<int> scoreList = null;
        if (Singleton<LevelManager>.Instance.levelStarDataDic.TryGetValue(Singleton<LevelManager>.Instance.GetLevelKey(levelType, gameMode), out scoreList))
        {
            // A list with fewer than three entries leaves the thresholds unchanged.
            if (scoreList.Count < 3)
            {
                return;
            }
            oneStarScore = scoreList[0];
            twoStarScore = scoreList[1];
            threeStarScore = scoreList[2];
        }
    }
}

/*
 * Checks LevelManager score history and star thresholds without a scene, each case starting from a
 * reset engine and empty PlayerPrefs through NewLevelManager.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The level rules that need no scene.
/// </summary>
public class RulesTests
{
    static LevelManager NewLevelManager()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        return new GameObject("LevelManager").AddComponent<LevelManager>();
    }

    [Fact]
    public void ScoreHistoryKeepsTheLastSevenAndTheHighScore()
    {
        LevelManager manager = NewLevelManager();
        manager.InitLevelScoreData();
        int[] scores = { 5, 9, 3, 8, 1, 2, 4, 6, 7 };
        // Nine scores for one level and mode: the history keeps the last seven, dropping 5 and 9,
        // while the high score stays 9; Easy, never scored, reports 0.
        foreach (int score in scores)
        {
            manager.UpdateLevelScoreData(LevelType.LevelSum, GameMode.Normal, score);
        }
        LevelScore history = manager.GetLevelScore(LevelType.LevelSum, GameMode.Normal);
        Assert.Equal(new[] { 3, 8, 1, 2, 4, 6, 7 }, history.levelScoreDataSocre.ConvertAll(s => s.score));
        Assert.Equal(9, manager.GetHightScore(LevelType.LevelSum, GameMode.Normal));
        Assert.Equal(0, manager.GetHightScore(LevelType.LevelSum, GameMode.Easy));
    }

    [Theory]
    [InlineData(14, -1)]
    [InlineData(15, 1)]
    [InlineData(24, 2)]
    [InlineData(25, 3)]
    public void StarsFollowTheLevelThresholds(int score, int stars)
    {
        // For BiggerNumber on Easy, 15 and 25 are the first scores to earn one and three stars;
        // below 15 the result is -1.
        NewLevelManager().InitLevelData();
        LevelBiggerNumber level = new GameObject("Level").AddComponent<LevelBiggerNumber>();
        level.levelType = LevelType.LevelBiggerNumber;
        level.gameMode = GameMode.Easy;
        level.InitStarCountData();
        level.score = score;
        Assert.Equal(stars, level.GetLevelStar());
    }
}

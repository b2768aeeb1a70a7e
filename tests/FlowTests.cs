/*
 * Drives the game through the scene the host loads and checks what the screens, clock, results,
 * statistics, saved progress and ads show or print. Buttons are pressed through GameTest.Click,
 * time passes through Engine.Run, and printed lines are captured by swapping the console writer.
 * Short games come from StartShort, which lowers the shared levelTime to 2 seconds, and from
 * TimeUp, which waits out the clock and the pause before the result screen. Most tests run in one
 * process, but the restart test starts a separate host and reads its screen dump from standard
 * output.
 */
using System;
using System.IO;
using System.Linq;
using System.Diagnostics;
using UnityEngine;
using Xunit;

/// <summary>
/// The screens, the clock, results, statistics, saved progress and ads, through the scene the host loads
/// and the calls its buttons make, then the rules they rest on.
/// </summary>
public class FlowTests : GameTest
{
    /// <summary>
    /// What the game prints (sounds, ads, addresses) while the action runs.
    /// </summary>
    static string Printed(Action action)
    {
        // The current writer is kept so that output can go back to it. Everything printed while
        // the action runs lands in the StringWriter.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    static LevelItem LevelButton(int id)
    {
        // Passing true includes inactive objects, so locked buttons and buttons on the page not
        // shown are found too; First throws if no item has that id.
        return UI.levelUI.GetComponentsInChildren<LevelItem>(true).First(item => item.id == id);
    }

    static StatisticsItem StatisticsButton(LevelType type, GameMode mode)
    {
        // Matches on the type and mode pair, including inactive items; First throws when no
        // statistics button has that pair.
        return UI.statisticsUI.GetComponentsInChildren<StatisticsItem>(true).First(item => item.levelType == type && item.gameMode == mode);
    }

    /// <summary>
    /// A level on a 2-second clock (the scene's levelTime), as its LevelItem starts it.
    /// </summary>
    static T StartShort<T>(int id) where T : LevelBase
    {
        // levelTime is set on the shared LevelManager before the start, so the level picks up the
        // 2-second clock.
        Levels.levelTime = 2f;
        return StartLevel<T>(id);
    }

    /// <summary>
    /// Taps the largest number (right) or the smallest (wrong) on a BiggerNumber level.
    /// </summary>
    static void Answer(LevelBiggerNumber level, int times, bool right = true)
    {
        for (int i = 0; i < times; i++)
        {
            // Only active items are candidates, and they are queried anew for each tap, so every
            // tap uses the numbers on screen at that moment. Ordered by number, Last is the
            // largest and First is the smallest.
            var shown = level.items.Where(item => item.gameObject.activeSelf).OrderBy(item => item.number);
            Click(right ? shown.Last() : shown.First());
        }
    }

    /// <summary>
    /// Starts the clock as a first answer does, lets it run out and waits for the result screen.
    /// </summary>
    static void TimeUp()
    {
        // When no answer has started the clock yet, UpdateLevelTime starts it here.
        if (!Levels.isPlaying)
        {
            Levels.UpdateLevelTime();
        }
        // The extra 1.5 seconds covers the time-up pause, which lasts about a second in the clock
        // test below, before the result screen appears. With the 2-second clock that is 3.5
        // seconds of frames.
        Engine.Run(Levels.levelTime + 1.5f);
    }

    /// <summary>
    /// Starts level id on a 2-second clock, gives rightAnswers right taps and waits until the
    /// result screen shows.
    /// </summary>
    static void Play(int id, int rightAnswers)
    {
        Answer(StartShort<LevelBiggerNumber>(id), rightAnswers);
        TimeUp();
    }

    [Fact]
    public void SoundButtonSwapsTheImagesAndSilencesTheSounds()
    {
        Click(UI.mainUI.soundBtn);
        Assert.False(UI.mainUI.soundOpen.enabled);
        Assert.True(UI.mainUI.soundClose.enabled);
        Assert.DoesNotContain("[Sound]", Printed(() => Click(UI.mainUI.playBtn)));
        Click(UI.levelUI.backBtn);
        Assert.Contains("[Sound] Audio_btn", Printed(() => Click(UI.mainUI.soundBtn)));
        Assert.True(UI.mainUI.soundOpen.enabled);
        Assert.False(UI.mainUI.soundClose.enabled);
    }

    [Fact]
    public void LikeButtonOpensTheStorePageAndIsHiddenOnGame4399()
    {
        Assert.Contains("[OpenURL] market://details?id=com.example.braintraining", Printed(() => Click(UI.mainUI.likeBtn)));
        Scene.Load();
        Main.Instance.channelType = EChannelType.Game4399;
        Engine.Run(0.2f);
        Assert.False(UI.mainUI.likeBtn.gameObject.activeSelf);
    }

    [Fact]
    public void KeysFAndRMoveThePlayButtonForthAndBack()
    {
        Engine.PressKey(KeyCode.F);
        Engine.Run(0.5f);
        Assert.Equal(new Vector3(0, -100), UI.mainUI.playBtn.transform.localPosition);
        Engine.PressKey(KeyCode.R);
        Engine.Run(0.5f);
        Assert.Equal(new Vector3(0, -200), UI.mainUI.playBtn.transform.localPosition);
    }

    [Fact]
    public void LevelSelectShowsLocksStarsAndTotalAndPages()
    {
        int[] stars = { 3, 2, 1, 0, 3 };
        for (int id = 0; id < stars.Length; id++)
        {
            Levels.UpdateLevelData(id, stars[id]);
        }
        Click(UI.mainUI.playBtn);
        Engine.Run(0.5f);
        Assert.Equal("9/120", UI.levelUI.totalStarText.text);
        Assert.True(UI.levelUI.pageNodes[1].gameObject.activeSelf);
        Assert.Equal(-1080f, UI.levelUI.levelRootTransform.localPosition.x, 1);
        Assert.True(LevelButton(0).stars[2].gameObject.activeSelf);
        Assert.False(LevelButton(2).stars[1].gameObject.activeSelf);
        Assert.False(LevelButton(5).lockImage.gameObject.activeSelf);
        Assert.True(LevelButton(6).lockImage.gameObject.activeSelf);
        Click(UI.levelUI.leftBtn);
        Engine.Run(0.5f);
        Assert.True(UI.levelUI.pageNodes[0].gameObject.activeSelf);
        Assert.False(UI.levelUI.leftBtn.gameObject.activeSelf);
        Assert.Equal(0f, UI.levelUI.levelRootTransform.localPosition.x, 1);
        Click(UI.levelUI.rightBtn);
        Engine.Run(0.5f);
        Assert.Equal(-1080f, UI.levelUI.levelRootTransform.localPosition.x, 1);
        Click(UI.levelUI.backBtn);
        Assert.True(UI.mainUI.uiRoot.activeSelf);
        Assert.False(UI.levelUI.uiRoot.activeSelf);
    }

    [Fact]
    public void OpenLevelStartsFromLevelSelectAndLockedOneDoesNot()
    {
        Click(UI.mainUI.playBtn);
        Click(LevelButton(1));
        Assert.Equal(GameState.LevelUI, GameCtrl.Instance.gameState);
        Click(LevelButton(0));
        Engine.Run(0.5f);
        Assert.True(Levels.levelBiggerNumber.gameObject.activeSelf);
        Assert.False(UI.levelUI.uiRoot.activeSelf);
        Assert.Equal("Tap the largest number", UI.playUI.targetText.text);
        Assert.Equal("Level 1", UI.playUI.levelText.text);
        Assert.Equal("60", UI.timeAndProgress.timeText.text);
        Assert.Equal(UI.timeAndProgress.timeEndPos, UI.timeAndProgress.timeTsf.localPosition);
    }

    [Fact]
    public void PlayScreenBackButtonReturnsToTheMainMenuAndStopsTheClock()
    {
        Answer(StartShort<LevelBiggerNumber>(0), 1);
        Click(UI.playUI.mainUIBtn);
        Engine.Run(4f);
        Assert.True(UI.mainUI.uiRoot.activeSelf);
        Assert.False(UI.playUI.uiRoot.activeSelf);
        Assert.False(UI.resultUI.uiRoot.activeSelf);
        Assert.Equal(UI.timeAndProgress.timeStartPos, UI.timeAndProgress.timeTsf.localPosition);
    }

    [Fact]
    public void ClockStartsAtTheFirstAnswerLosesTwoSecondsOnAWrongOneAndEndsInTimeUp()
    {
        LevelBiggerNumber level = StartLevel<LevelBiggerNumber>(0);
        Engine.Run(1f);
        Assert.Equal(60f, Levels.curLevelTime);
        Answer(level, 1);
        Engine.Run(1f);
        Assert.Equal(59f, Levels.curLevelTime, 1);
        Assert.Equal(0.95f, UI.timeAndProgress.progressBar.fillAmount, 3);
        Answer(level, 1, false);
        Assert.Equal(57f, Levels.curLevelTime, 1);
        Assert.Equal("-2Sec", UI.hudText.reduceSecText.text);
        // Runs at 60 frames a second for 7 seconds, expecting 57 - 7 = 50. The finally block
        // restores the 0.01 step so later runs keep the default.
        Engine.FrameStep = 1f / 60f;
        try
        {
            Engine.Run(7f);
        }
        finally
        {
            Engine.FrameStep = 0.01f;
        }
        Assert.Equal(50f, Levels.curLevelTime, 1);
        // After another 50.5 seconds, time-up shows with "0" but no result yet; one more second
        // brings the result screen and hides the play screen.
        Engine.Run(50.5f);
        Assert.True(UI.playUI.timeUpRoot.activeSelf);
        Assert.Equal("0", UI.timeAndProgress.timeText.text);
        Assert.False(UI.resultUI.uiRoot.activeSelf);
        Engine.Run(1f);
        Assert.True(UI.resultUI.uiRoot.activeSelf);
        Assert.False(UI.playUI.uiRoot.activeSelf);
    }

    [Fact]
    public void ResultShowsStarsAndScoreAndSavesThemSoTheNextLevelOpens()
    {
        Answer(StartShort<LevelBiggerNumber>(0), 16);
        Assert.Contains("[Sound] win", Printed(TimeUp));
        Assert.Equal("Level Complete!", UI.resultUI.resultText.text);
        Assert.Equal("Right answers: 16", UI.resultUI.scoreText.text);
        Assert.True(UI.resultUI.stars[0].gameObject.activeSelf);
        Assert.False(UI.resultUI.stars[1].gameObject.activeSelf);
        Assert.True(UI.resultUI.nextBtn.gameObject.activeSelf);
        Assert.False(UI.resultUI.skipBtn.gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("star_level0"));
        Assert.True(Levels.IsLevelOpen(1));
        Assert.Equal(16, Levels.GetHightScore(LevelType.LevelBiggerNumber, GameMode.Easy));
    }

    [Fact]
    public void ResultButtonsGoToNextReplayStatisticsAndMainMenu()
    {
        Play(0, 16);
        Click(UI.resultUI.nextBtn);
        Engine.Run(0.5f);
        Assert.Equal(1, Levels.curLevel);
        Assert.True(Levels.levelBiggerNumber2.gameObject.activeSelf);
        Assert.False(Levels.levelBiggerNumber.gameObject.activeSelf);
        Assert.False(UI.resultUI.uiRoot.activeSelf);
        TimeUp();
        Assert.False(UI.resultUI.nextBtn.gameObject.activeSelf);
        Click(UI.resultUI.replayBtn);
        Assert.Equal(1, Levels.curLevel);
        Assert.Equal(GameState.PlayUI, GameCtrl.Instance.gameState);
        Assert.False(UI.resultUI.uiRoot.activeSelf);
        TimeUp();
        Click(UI.resultUI.statictisBtn);
        Assert.True(UI.statisticsUI.uiRoot.activeSelf);
        Click(UI.statisticsUI.backBtn);
        Assert.False(UI.statisticsUI.uiRoot.activeSelf);
        Click(UI.resultUI.mainBtn);
        Assert.True(UI.mainUI.uiRoot.activeSelf);
        Assert.False(UI.resultUI.uiRoot.activeSelf);
    }

    [Fact]
    public void SkipPlaysTheRewardVideoPassesTheLostLevelAndStartsTheNextButNotAfterTheLast()
    {
        StartShort<LevelBiggerNumber>(0);
        Assert.Contains("[Sound] lose", Printed(TimeUp));
        Assert.Equal("Time's Up!", UI.resultUI.resultText.text);
        Assert.False(Levels.IsLevelOpen(1));
        Assert.Contains("[Admob] reward video shown", Printed(() => Click(UI.resultUI.skipBtn)));
        Assert.Equal(0, Levels.GetLevelStar(0));
        Assert.True(Levels.IsLevelOpen(1));
        Assert.Equal(1, Levels.curLevel);
        Assert.True(UI.playUI.uiRoot.activeSelf);
        Assert.False(UI.resultUI.uiRoot.activeSelf);
        StartShort<LevelOddEmoji>(39);
        TimeUp();
        Assert.False(UI.resultUI.skipBtn.gameObject.activeSelf);
    }

    [Fact]
    public void StatisticsShowTheHighScoreAndTheLastScoresWithDates()
    {
        Play(0, 2);
        Play(0, 4);
        Click(UI.resultUI.mainBtn);
        Click(UI.mainUI.staticticsBtn);
        Assert.True(UI.statisticsUI.uiRoot.activeSelf);
        Assert.Equal("HightScore:4", UI.statisticsUI.hightScoreText.text);
        StatisticsScoreItem[] scores = UI.statisticsUI.scoreItems;
        Assert.Equal("2", scores[0].scoreText.text);
        Assert.Equal(string.Format("{0}\n{1}/{2}", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day), scores[0].dateText.text);
        Assert.Equal(0.5f, scores[0].barImage.fillAmount, 3);
        Assert.Equal("4", scores[1].scoreText.text);
        Assert.Equal("", scores[2].scoreText.text);
        Click(StatisticsButton(LevelType.LevelBiggerNumber, GameMode.Normal));
        Assert.Equal("HightScore:0", UI.statisticsUI.hightScoreText.text);
        Assert.Equal("", scores[0].scoreText.text);
        Click(UI.statisticsUI.backBtn);
        Assert.False(UI.statisticsUI.uiRoot.activeSelf);
    }

    [Fact]
    public void ProgressIsThereAgainAfterARestart()
    {
        Play(0, 16);
        // Save writes the progress to disk, where the new host process reads it.
        PlayerPrefs.Save();
        try
        {
            ProcessStartInfo start = new ProcessStartInfo("dotnet", "Host.dll");
            start.WorkingDirectory = AppContext.BaseDirectory;
            start.RedirectStandardInput = true;
            start.RedirectStandardOutput = true;
            string screen;
            using (Process host = Process.Start(start))
            {
                // The commands go in on standard input, and closing it marks their end. All output
                // is read before WaitForExit, so a full output pipe cannot block the host.
                host.StandardInput.Write("click StatisticsBtn\nshow\nclick BackBtn\nclick PlayBtn\nshow\nquit\n");
                host.StandardInput.Close();
                screen = host.StandardOutput.ReadToEnd();
                host.WaitForExit();
            }
            Assert.Contains("HighScore  \"HightScore:16\"", screen);
            Assert.Contains("Score1/Score  \"16\"", screen);
            Assert.Contains("TotalStar/Text  \"1/120\"", screen);
            Assert.DoesNotContain("Level2/Lock", screen);
            Assert.Contains("Level3/Lock", screen);
        }
        finally
        {
            // Deleting the prefs file in finally keeps this progress out of later host runs, even
            // when an assertion fails.
            File.Delete(Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"));
        }
    }

    /// <summary>
    /// For each game over on that level: + when an interstitial showed before the result, - when none showed.
    /// </summary>
    static string Interstitials(int id, int games)
    {
        // An ad printed after the lose sound, or a missing lose sound (IndexOf gives -1), adds the
        // readable text "after the result", so the test's expected string fails visibly.
        string shown = string.Empty;
        for (int i = 0; i < games; i++)
        {
            // LevelBase finds whichever level is active, and the returned level is not used.
            StartShort<LevelBase>(id);
            string printed = Printed(TimeUp);
            int ad = printed.IndexOf("[Admob] interstitial shown");
            shown += ad < 0 ? "-" : ad < printed.IndexOf("[Sound] lose") ? "+" : "after the result";
        }
        return shown;
    }

    [Fact]
    public void InterstitialCadenceSkipsLevelOneAndDependsOnTheChannel()
    {
        // On the default channel, level 1 shows an interstitial before the first and fourth
        // results of four. The Admob pattern is measured after the twelve games above in this same
        // test.
        Assert.Equal("----", Interstitials(0, 4));
        Assert.Equal("+--+", Interstitials(1, 4));
        Main.Instance.channelType = EChannelType.Admob;
        Assert.Equal("--+----+", Interstitials(1, 8));
    }

    [Fact]
    public void RewardVideoOffGooglePlayGoesThroughGad()
    {
        // On Jinli with Gad set, Skip reports the GDT reward event and still moves on to level 1.
        Main.Instance.channelType = EChannelType.Jinli;
        SDKManager.Instance.Gad = true;
        StartShort<LevelBiggerNumber>(0);
        TimeUp();
        Assert.Contains("[Umeng] event RewardVideo_GDT", Printed(() => Click(UI.resultUI.skipBtn)));
        Assert.Equal(1, Levels.curLevel);
    }

    [Fact]
    public void NormalModeStarsNeedNormalScoresAndTheBestStarIsKept()
    {
        Play(20, 19);
        Assert.False(Levels.IsLevelOpen(21));
        Play(20, 25);
        Assert.Equal(2, Levels.GetLevelStar(20));
        Assert.True(Levels.IsLevelOpen(21));
        Play(20, 20);
        Assert.Equal(2, PlayerPrefs.GetInt("star_level20"));
        Assert.Equal(2, Levels.GetLevelStar(20));
    }

    [Fact]
    public void ProgressBarFillsBySegmentsAndRingsAtThreeMarks()
    {
        LevelBiggerNumber level = StartShort<LevelBiggerNumber>(0);
        string rings = string.Empty;
        float[] fills = new float[27];
        for (int score = 1; score <= 26; score++)
        {
            rings += Printed(() => level.AddScore(1)).Contains("[Sound] Audio_star") ? score + " " : string.Empty;
            fills[score] = UI.timeAndProgress.progressBar.fillAmount;
        }
        Assert.Equal("10 15 20 ", rings);
        Assert.Equal(0.75f, fills[5], 3);
        Assert.Equal(0.5f, fills[10], 3);
        Assert.Equal(1f / 3, fills[15], 3);
        Assert.Equal(0f, fills[25], 3);
        Assert.Equal(0f, fills[26], 3);
        Engine.Run(0.5f);
        // After half a second the progress marker is expected at 630 - 140 - 142 = 348.
        Assert.Equal(630f - 140 - 142, UI.timeAndProgress.progressTsf.localPosition.x, 1);
    }
}

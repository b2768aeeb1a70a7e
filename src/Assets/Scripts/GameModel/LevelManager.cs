/*
 * Keeps, in PlayerPrefs, each mini-game and mode's recent scores, its high score and each numbered
 * level's best star count, and runs one timed level at a time. InitLevelScoreData and
 * InitLevelData load the dictionaries and must run before UpdateLevelData or GetTotalStar, which
 * index levelStarDic directly. StartLevel picks the mini-game component for a LevelType, resets
 * it, refills curLevelTime and shows the play UI. UpdateLevelTime then re-schedules itself every
 * 0.01 s and counts curLevelTime down. At zero it starts GameOver, which saves stars, may show an
 * interstitial ad and opens the result screen. curLevel, curLevelTime, levelBase, isPlaying and
 * lastShowAdLevel carry state between these steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
public class LevelManager : Singleton<LevelManager> {
    /// <summary>
    /// Highest level id with a saved star value of 0 or more. InitLevelData and UpdateLevelData
    /// only ever raise it.
    /// </summary>
    public int maxOpenLevel;
    public int curLevel;
    /// <summary>
    /// Seconds left in the running level. StartLevel sets it to levelTime; UpdateLevelTime and
    /// ReduceSec lower it.
    /// </summary>
    public float curLevelTime;
    /// <summary>
    /// Time.time at the previous timer tick, used to measure the elapsed time for the next one.
    /// </summary>
    private float lastTickTime;
    /// <summary>
    /// Stays false from StartLevel until the first UpdateLevelTime tick, which then takes a fresh
    /// lastTickTime and subtracts nothing.
    /// </summary>
    public bool isPlaying;
    /// <summary>
    /// Keyed by GetLevelKey; each entry holds up to 7 dated results, oldest first.
    /// </summary>
    public Dictionary<string, LevelScore> levelScoreDic = new Dictionary<string, LevelScore>();
    /// <summary>
    /// Three ascending score values per GetLevelKey key, filled by InitLevelStarData.
    /// </summary>
    public Dictionary<string, List<int>> levelStarDataDic = new Dictionary<string, List<int>>();
    /// <summary>
    /// Best score per GetLevelKey key, mirrored in PlayerPrefs under "hstype{type}mode{mode}".
    /// </summary>
    public Dictionary<string, int> hightScoreDic = new Dictionary<string, int>();
    /// <summary>
    /// Level id to best star count, where -1 means the level has no saved result.
    /// </summary>
    private Dictionary<int, int> levelStarDic = new Dictionary<int, int>();
    /// <summary>
    /// Game-overs left before the next interstitial; an ad shows once it is below 0. Starting at 2,
    /// it runs 2→1→0→-1 over three game-overs, so the fourth one on a level above 0 shows an ad.
    /// </summary>
    private int lastShowAdLevel = 2;
    public float levelTime = 60f;
    public LevelDataTime ldt;
    /// <summary>
    /// Each component below is the one StartLevel activates for its matching LevelType.
    /// </summary>
    public LevelBiggerNumber levelBiggerNumber;
    public LevelBiggerNumber2 levelBiggerNumber2;
    public LevelSunShine levelSunshine;
    public LevelHanoi levelHanoi;
    public LevelSmallToLarge levelSmallToLarge;
    public LevelOddColor levelOddColor;
    public LevelBiggerSquare levelBiggerSquare;
    public LevelColock levelColock;
    public LevelMissColor levelMissColor;
    public LevelTextColor levelTextColor;
    public LevelHand levelHand;
    public LevelSum levelSum;
    public LevelMaxDice levelMaxDice;
    public LevelMoveArrow levelMoveArrow;
    public LevelFindRepeat levelFindRepeat;
    public LevelToilet levelToilet;
    public LevelShapeCount levelShapeCount;
    public LevelOddCode levelOddCode;
    public LevelSum2 levelSum2;
    public LevelOddEmoji levelOddEmoji;
    /// <summary>
    /// The mini-game component currently in use; it stays null until the first StartLevel.
    /// </summary>
    private LevelBase levelBase;
    /// <summary>
    /// Returns 0 for a key that was never loaded, because TryGetValue leaves the default.
    /// </summary>
    public int GetHightScore(LevelType _lt, GameMode _gm) {
        int value = 0;
        hightScoreDic.TryGetValue(GetLevelKey(_lt, _gm), out value);
        return value;
    }
    /// <summary>
    /// Returns null when InitLevelScoreData has not loaded this type and mode.
    /// </summary>
    public LevelScore GetLevelScore(LevelType _lt, GameMode _gm) {
        LevelScore value = null;
        levelScoreDic.TryGetValue(GetLevelKey(_lt, _gm), out value);
        return value;
    }
    /// <summary>
    /// Rebuilds the score history and high scores for 20 level types in both Easy and Normal, 40
    /// keys in all. Both dictionaries must be cleared first, because Dictionary.Add throws on a
    /// duplicate key and InitLevelScoreDataItem also adds into hightScoreDic.
    /// </summary>
    public void InitLevelScoreData() {
        levelScoreDic.Clear();
        hightScoreDic.Clear();
        
        levelScoreDic.Add(GetLevelKey(LevelType.LevelBiggerNumber, GameMode.Easy), InitLevelScoreDataItem(LevelType.LevelBiggerNumber, GameMode.Easy));
        levelScoreDic.Add(GetLevelKey(LevelType.LevelBiggerNumber2, GameMode.Easy), InitLevelScoreDataItem(LevelType.LevelBiggerNumber2, GameMode.Easy));
        levelScoreDic.Add(GetLevelKey(LevelType.LevelSunShine, GameMode.Easy), InitLevelScoreDataItem(LevelType.LevelSunShine, GameMode.Easy));
        levelScoreDic.Add(GetLevelKey(LevelType.LevenHanoi, GameMode.Easy), InitLevelScoreDataItem(LevelType.LevenHanoi, GameMode.Easy));
        levelScoreDic.Add(GetLevelKey(LevelType.LevelSmallToLarge, GameMode.Easy), InitLevelScoreDataItem(LevelType.LevelSmallToLarge, GameMode.Easy));
        levelScoreDic.Add(GetLevelKey(LevelType.LevelOddColor, GameMode.Easy), InitLevelScoreDataItem(LevelType.LevelOddColor, GameMode.Easy));
        levelScoreDic.Add(GetLevelKey(LevelType.LevelBiggerSquare, GameMode.Easy), InitLevelScoreDataItem(LevelType.LevelBiggerSquare, GameMode.Easy));
        levelScoreDic.Add(GetLevelKey(LevelType.LevelColock, GameMode.Easy), InitLevelScoreDataItem(LevelType.LevelColock, GameMode.Easy));
        levelScoreDic.Add(GetLevelKey(LevelType.LevelMissColor, GameMode.Easy), InitLevelScoreDataItem(LevelType.LevelMissColor, GameMode.Easy));
        levelScoreDic.Add(GetLevelKey(LevelType.LevelTextColor, GameMode.Easy), InitLevelScoreDataItem(LevelType.LevelTextColor, GameMode.Easy));
        levelScoreDic.Add(GetLevelKey(LevelType.LevelHand, GameMode.Easy), InitLevelScoreDataItem(LevelType.LevelHand, GameMode.Easy));
        levelScoreDic.Add(GetLevelKey(LevelType.LevelSum, GameMode.Easy), InitLevelScoreDataItem(LevelType.LevelSum, GameMode.Easy));
        levelScoreDic.Add(GetLevelKey(LevelType.LevelMaxDice, GameMode.Easy), InitLevelScoreDataItem(LevelType.LevelMaxDice, GameMode.Easy));
        levelScoreDic.Add(GetLevelKey(LevelType.LevelMoveArrow, GameMode.Easy), InitLevelScoreDataItem(LevelType.LevelMoveArrow, GameMode.Easy));
        levelScoreDic.Add(GetLevelKey(LevelType.LevelFindRepeat, GameMode.Easy), InitLevelScoreDataItem(LevelType.LevelFindRepeat, GameMode.Easy));
        levelScoreDic.Add(GetLevelKey(LevelType.LevelToilet, GameMode.Easy), InitLevelScoreDataItem(LevelType.LevelToilet, GameMode.Easy));
        levelScoreDic.Add(GetLevelKey(LevelType.LevelShapeCount, GameMode.Easy), InitLevelScoreDataItem(LevelType.LevelShapeCount, GameMode.Easy));
        levelScoreDic.Add(GetLevelKey(LevelType.LevelOddCode, GameMode.Easy), InitLevelScoreDataItem(LevelType.LevelOddCode, GameMode.Easy));
        levelScoreDic.Add(GetLevelKey(LevelType.LevelSum2, GameMode.Easy), InitLevelScoreDataItem(LevelType.LevelSum2, GameMode.Easy));
        levelScoreDic.Add(GetLevelKey(LevelType.LevelOddEmoji, GameMode.Easy), InitLevelScoreDataItem(LevelType.LevelOddEmoji, GameMode.Easy));
        
        levelScoreDic.Add(GetLevelKey(LevelType.LevelBiggerNumber, GameMode.Normal), InitLevelScoreDataItem(LevelType.LevelBiggerNumber, GameMode.Normal));
        levelScoreDic.Add(GetLevelKey(LevelType.LevelBiggerNumber2, GameMode.Normal), InitLevelScoreDataItem(LevelType.LevelBiggerNumber2, GameMode.Normal));
        levelScoreDic.Add(GetLevelKey(LevelType.LevelSunShine, GameMode.Normal), InitLevelScoreDataItem(LevelType.LevelSunShine, GameMode.Normal));
        levelScoreDic.Add(GetLevelKey(LevelType.LevenHanoi, GameMode.Normal), InitLevelScoreDataItem(LevelType.LevenHanoi, GameMode.Normal));
        levelScoreDic.Add(GetLevelKey(LevelType.LevelSmallToLarge, GameMode.Normal), InitLevelScoreDataItem(LevelType.LevelSmallToLarge, GameMode.Normal));
        levelScoreDic.Add(GetLevelKey(LevelType.LevelOddColor, GameMode.Normal), InitLevelScoreDataItem(LevelType.LevelOddColor, GameMode.Normal));
        levelScoreDic.Add(GetLevelKey(LevelType.LevelBiggerSquare, GameMode.Normal), InitLevelScoreDataItem(LevelType.LevelBiggerSquare, GameMode.Normal));
        levelScoreDic.Add(GetLevelKey(LevelType.LevelColock, GameMode.Normal), InitLevelScoreDataItem(LevelType.LevelColock, GameMode.Normal));
        levelScoreDic.Add(GetLevelKey(LevelType.LevelMissColor, GameMode.Normal), InitLevelScoreDataItem(LevelType.LevelMissColor, GameMode.Normal));
        levelScoreDic.Add(GetLevelKey(LevelType.LevelTextColor, GameMode.Normal), InitLevelScoreDataItem(LevelType.LevelTextColor, GameMode.Normal));
        levelScoreDic.Add(GetLevelKey(LevelType.LevelHand, GameMode.Normal), InitLevelScoreDataItem(LevelType.LevelHand, GameMode.Normal));
        levelScoreDic.Add(GetLevelKey(LevelType.LevelSum, GameMode.Normal), InitLevelScoreDataItem(LevelType.LevelSum, GameMode.Normal));
        levelScoreDic.Add(GetLevelKey(LevelType.LevelMaxDice, GameMode.Normal), InitLevelScoreDataItem(LevelType.LevelMaxDice, GameMode.Normal));
        levelScoreDic.Add(GetLevelKey(LevelType.LevelMoveArrow, GameMode.Normal), InitLevelScoreDataItem(LevelType.LevelMoveArrow, GameMode.Normal));
        levelScoreDic.Add(GetLevelKey(LevelType.LevelFindRepeat, GameMode.Normal), InitLevelScoreDataItem(LevelType.LevelFindRepeat, GameMode.Normal));
        levelScoreDic.Add(GetLevelKey(LevelType.LevelToilet, GameMode.Normal), InitLevelScoreDataItem(LevelType.LevelToilet, GameMode.Normal));
        levelScoreDic.Add(GetLevelKey(LevelType.LevelShapeCount, GameMode.Normal), InitLevelScoreDataItem(LevelType.LevelShapeCount, GameMode.Normal));
        levelScoreDic.Add(GetLevelKey(LevelType.LevelOddCode, GameMode.Normal), InitLevelScoreDataItem(LevelType.LevelOddCode, GameMode.Normal));
        levelScoreDic.Add(GetLevelKey(LevelType.LevelSum2, GameMode.Normal), InitLevelScoreDataItem(LevelType.LevelSum2, GameMode.Normal));
        levelScoreDic.Add(GetLevelKey(LevelType.LevelOddEmoji, GameMode.Normal), InitLevelScoreDataItem(LevelType.LevelOddEmoji, GameMode.Normal));
        
    }

    /// <summary>
    /// Loads one type and mode: it stores the saved high score (0 if none) in hightScoreDic and
    /// returns a LevelScore built from slots 0 to 6. For example, (int)_lt 3 and (int)_gm 1 read
    /// "hstype3mode1" and slots "0type3mode1" through "6type3mode1". Empty slots and slots without
    /// exactly four comma fields are skipped, so the list holds no gaps. int.Parse throws on a
    /// non-numeric field.
    /// </summary>
    private LevelScore InitLevelScoreDataItem(LevelType _lt, GameMode _gm) {
        int hsScore = PlayerPrefs.GetInt(string.Format("hstype{0}mode{1}", (int)_lt, (int)_gm), 0);
        hightScoreDic.Add(GetLevelKey(_lt, _gm), hsScore);

        LevelScore ls = new LevelScore();
        ls.gm = _gm;
        ls.lt = _lt;

        // Seven slots match the cap that UpdateLevelScoreData keeps.
        for(int i = 0;i < 7;i++) {
            string str = string.Format("{0}type{1}mode{2}", i, (int)_lt, (int)_gm);

            if(PlayerPrefs.GetString(str, string.Empty) != string.Empty) {
                string[] strArr = PlayerPrefs.GetString(str).Split(',');
                // Each slot value is saved as "score,year,month,day".
                if (strArr.Length == 4)
                {
                    int score = int.Parse(strArr[0]);
                    int year = int.Parse(strArr[1]);
                    int month = int.Parse(strArr[2]);
                    int day = int.Parse(strArr[3]);

                    ls.levelScoreDataSocre.Add(new levelScoreData(score, year, month, day));
                }
            }
        }

        return ls;
    }

    /// <summary>
    /// Adds a result dated today to the history, dropping the oldest once 7 are held, and then
    /// rewrites every slot from index 0. For example, with 7 entries, index 0 is removed and the
    /// new one is appended. Slots 0 to 6 then shift down by one, so saved order matches list order.
    /// Nothing is recorded for a type and mode that InitLevelScoreData did not load.
    /// </summary>
    public void UpdateLevelScoreData(LevelType _lt, GameMode _gm, int score) {
        if(levelScoreDic.ContainsKey(GetLevelKey(_lt, _gm))) {
            LevelScore ls = levelScoreDic[GetLevelKey(_lt, _gm)];

            if(ls.levelScoreDataSocre.Count == 7) {
                ls.levelScoreDataSocre.RemoveAt(0);
            }

            ls.levelScoreDataSocre.Add(new levelScoreData(score, System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day));
            levelScoreDic[GetLevelKey(_lt, _gm)] = ls;

            int count = ls.levelScoreDataSocre.Count;
            // Only slots up to count-1 are written; since the list only grows up to 7, no older
            // slot beyond that is left out of step.
            for (int i = 0; i < count; i++) {
                PlayerPrefs.SetString(string.Format("{0}type{1}mode{2}", i, (int)_lt, (int)_gm)
                    , string.Format("{0},{1},{2},{3}", ls.levelScoreDataSocre[i].score, ls.levelScoreDataSocre[i].year
                        , ls.levelScoreDataSocre[i].month, ls.levelScoreDataSocre[i].day));
            }
        }

        // The high score changes only for a loaded key and a strictly greater score; an equal
        // score writes nothing.
        if (hightScoreDic.ContainsKey(GetLevelKey(_lt, _gm)) &&
            hightScoreDic[GetLevelKey(_lt, _gm)] < score) {
            hightScoreDic[GetLevelKey(_lt, _gm)] = score;
            PlayerPrefs.SetInt(string.Format("hstype{0}mode{1}", (int)_lt, (int)_gm), score);
        }
    }
    
    /// <summary>
    /// Each list holds three ascending score values per type and mode. It is cleared first so a
    /// second call does not throw on a duplicate key.
    /// </summary>
    private void InitLevelStarData() {
        levelStarDataDic.Clear();
        levelStarDataDic.Add(GetLevelKey(LevelType.LevelBiggerNumber, GameMode.Easy), new List<int>(){15, 20, 25});
        levelStarDataDic.Add(GetLevelKey(LevelType.LevelBiggerNumber2, GameMode.Easy), new List<int>(){20, 25, 30});
        levelStarDataDic.Add(GetLevelKey(LevelType.LevelSunShine, GameMode.Easy), new List<int>(){20, 25, 30});
        
        levelStarDataDic.Add(GetLevelKey(LevelType.LevenHanoi, GameMode.Easy), new List<int>(){25, 30, 35});
        levelStarDataDic.Add(GetLevelKey(LevelType.LevelSmallToLarge, GameMode.Easy), new List<int>(){45, 50, 55});
        levelStarDataDic.Add(GetLevelKey(LevelType.LevelOddColor, GameMode.Easy), new List<int>(){45, 50, 55});
        
        levelStarDataDic.Add(GetLevelKey(LevelType.LevelBiggerSquare, GameMode.Easy), new List<int>(){30, 35, 40});
        levelStarDataDic.Add(GetLevelKey(LevelType.LevelColock, GameMode.Easy), new List<int>(){15, 20, 25});
        
        levelStarDataDic.Add(GetLevelKey(LevelType.LevelMissColor, GameMode.Easy), new List<int>(){25, 30, 35});
        levelStarDataDic.Add(GetLevelKey(LevelType.LevelTextColor, GameMode.Easy), new List<int>(){20, 25, 30});
        
        levelStarDataDic.Add(GetLevelKey(LevelType.LevelHand, GameMode.Easy), new List<int>(){20, 25, 30});
        levelStarDataDic.Add(GetLevelKey(LevelType.LevelSum, GameMode.Easy), new List<int>(){15, 20, 25});
        
        levelStarDataDic.Add(GetLevelKey(LevelType.LevelMaxDice, GameMode.Easy), new List<int>(){15, 20, 25});
        levelStarDataDic.Add(GetLevelKey(LevelType.LevelMoveArrow, GameMode.Easy), new List<int>(){35, 40, 45});
        
        levelStarDataDic.Add(GetLevelKey(LevelType.LevelFindRepeat, GameMode.Easy), new List<int>(){12, 17, 22});
        levelStarDataDic.Add(GetLevelKey(LevelType.LevelToilet, GameMode.Easy), new List<int>(){50, 60, 70});
        
        levelStarDataDic.Add(GetLevelKey(LevelType.LevelShapeCount, GameMode.Easy), new List<int>(){10, 15, 20});
        levelStarDataDic.Add(GetLevelKey(LevelType.LevelOddCode, GameMode.Easy), new List<int>(){8, 10, 13});
        
        levelStarDataDic.Add(GetLevelKey(LevelType.LevelSum2, GameMode.Easy), new List<int>(){15, 20, 25});
        levelStarDataDic.Add(GetLevelKey(LevelType.LevelOddEmoji, GameMode.Easy), new List<int>(){20, 25, 30});
        
        
        levelStarDataDic.Add(GetLevelKey(LevelType.LevelBiggerNumber, GameMode.Normal), new List<int>(){20, 25, 30});
        levelStarDataDic.Add(GetLevelKey(LevelType.LevelBiggerNumber2, GameMode.Normal), new List<int>(){17, 22, 27});
        levelStarDataDic.Add(GetLevelKey(LevelType.LevelSunShine, GameMode.Normal), new List<int>(){22, 27, 32});
        
        levelStarDataDic.Add(GetLevelKey(LevelType.LevenHanoi, GameMode.Normal), new List<int>(){22, 27, 32});
        levelStarDataDic.Add(GetLevelKey(LevelType.LevelSmallToLarge, GameMode.Normal), new List<int>(){35, 40, 45});
        levelStarDataDic.Add(GetLevelKey(LevelType.LevelOddColor, GameMode.Normal), new List<int>(){30, 35, 40});
        
        levelStarDataDic.Add(GetLevelKey(LevelType.LevelBiggerSquare, GameMode.Normal), new List<int>(){30, 35, 40});
        levelStarDataDic.Add(GetLevelKey(LevelType.LevelColock, GameMode.Normal), new List<int>(){17, 22, 27});
        
        levelStarDataDic.Add(GetLevelKey(LevelType.LevelMissColor, GameMode.Normal), new List<int>(){17, 22, 27});
        levelStarDataDic.Add(GetLevelKey(LevelType.LevelTextColor, GameMode.Normal), new List<int>(){17, 22, 27});
        
        levelStarDataDic.Add(GetLevelKey(LevelType.LevelHand, GameMode.Normal), new List<int>(){22, 27, 32});
        levelStarDataDic.Add(GetLevelKey(LevelType.LevelSum, GameMode.Normal), new List<int>(){22, 27, 32});
        
        levelStarDataDic.Add(GetLevelKey(LevelType.LevelMaxDice, GameMode.Normal), new List<int>(){17, 22, 27});
        levelStarDataDic.Add(GetLevelKey(LevelType.LevelMoveArrow, GameMode.Normal), new List<int>(){35, 40, 45});
        
        levelStarDataDic.Add(GetLevelKey(LevelType.LevelFindRepeat, GameMode.Normal), new List<int>(){12, 17, 22});
        levelStarDataDic.Add(GetLevelKey(LevelType.LevelToilet, GameMode.Normal), new List<int>(){55, 65, 70});

        levelStarDataDic.Add(GetLevelKey(LevelType.LevelShapeCount, GameMode.Normal), new List<int>(){10, 15, 20});
        levelStarDataDic.Add(GetLevelKey(LevelType.LevelOddCode, GameMode.Normal), new List<int>(){8, 10, 13});
        
        levelStarDataDic.Add(GetLevelKey(LevelType.LevelSum2, GameMode.Normal), new List<int>(){15, 20, 25});
        levelStarDataDic.Add(GetLevelKey(LevelType.LevelOddEmoji, GameMode.Normal), new List<int>(){20, 25, 30});
    }
    
    /// <summary>
    /// Reads "star_level{id}" for ids 0 to UConst.Level_Count-1, defaulting to -1 when nothing is
    /// saved. The ascending scan leaves maxOpenLevel at the highest id with a record. With no
    /// records, maxOpenLevel keeps its previous value, since it is not reset here.
    /// </summary>
    public void InitLevelData() {
        levelStarDic.Clear();
        InitLevelStarData();
        for (int i = 0; i < UConst.Level_Count; ++i) {
            int id = i;
            int star = PlayerPrefs.GetInt(string.Format("star_level{0}", id), -1);
            if (star > -1)
            {
                maxOpenLevel = id;
            }

            levelStarDic.Add(id, star);
        }
    }

    /// <summary>
    /// Saves the star count only when it beats the stored one. The levelStarDic indexer throws
    /// KeyNotFoundException for an id that InitLevelData did not load. maxOpenLevel is raised for
    /// any finished result, even one that is not a new best.
    /// </summary>
    public void UpdateLevelData(int id, int star) {
        if (levelStarDic[id] < star) {
            PlayerPrefs.SetInt(string.Format("star_level{0}", id), star);
            levelStarDic[id] = star;
        }

        if (star > -1 && maxOpenLevel < id)
        {
            maxOpenLevel = id;
        }
    }

    /// <summary>
    /// Returns 0 for an id not in levelStarDic, and -1 for a loaded level without a result.
    /// </summary>
    public int GetLevelStar(int id) {
        int star = 0;
        levelStarDic.TryGetValue(id, out star);
        return star;
    }

    /// <summary>
    /// Level 0 is always open. Any other positive id is open once the level before it has a result,
    /// even one with 0 stars, and negative ids are closed. Because GetLevelStar gives 0 for unknown
    /// ids, every id reads as open before InitLevelData runs.
    /// </summary>
    public bool IsLevelOpen(int id)
    {
        bool res = false;
        if (id == 0) {
            res = true;
        }
        else if(id > 0 && GetLevelStar(id - 1) > -1) {
            res = true;
        }

        return res;
    }

    /// <summary>
    /// Sums only positive values, so the -1 of levels without a result adds nothing. Needs
    /// InitLevelData first, since the indexer throws on a missing id.
    /// </summary>
    public int GetTotalStar() {
        int count = 0;
        for (int i = 0; i < UConst.Level_Count; ++i) {
            if(levelStarDic[i] > 0) {
                count += levelStarDic[i];
            }
        }

        return count;
    }
    
    /// <summary>
    /// Requests an interstitial, hides the previous component and swaps in the one for _lt. It then
    /// runs that component's setup calls, activates it, resets the timer and score, and shows the
    /// play UI. A LevelType not in the switch leaves levelBase pointing at the previous component.
    /// </summary>
    public void StartLevel(int _id, GameMode _gm, LevelType _lt)
    {
        LoadAds();

        if (null != levelBase && null != levelBase.gameObject) {
            levelBase.gameObject.SetActive(false);
        }
        // Forces the next timer tick to take a fresh lastTickTime, so time spent between levels is
        // not subtracted.
        isPlaying = false;

        switch(_lt) {
            case LevelType.LevelOddEmoji:
                levelBase = levelOddEmoji;
                break;
            case LevelType.LevelSum2:
                levelBase = levelSum2;
                break;
            case LevelType.LevelOddCode:
                levelBase = levelOddCode;
                break;
            case LevelType.LevelBiggerNumber:
                levelBase = levelBiggerNumber;
                break;
            case LevelType.LevelBiggerNumber2:
                levelBase = levelBiggerNumber2;
                break;
            case LevelType.LevenHanoi:
                levelBase = levelHanoi;
                break;
            case LevelType.LevelBiggerSquare:
                levelBase = levelBiggerSquare;
                break;
            case LevelType.LevelColock:
                levelBase = levelColock;
                break;
            case LevelType.LevelFindRepeat:
                levelBase = levelFindRepeat;
                break;
            case LevelType.LevelHand:
                levelBase = levelHand;
                break;
            case LevelType.LevelMaxDice:
                levelBase = levelMaxDice;
                break;
            case LevelType.LevelMissColor:
                levelBase = levelMissColor;
                break;
            case LevelType.LevelMoveArrow:
                levelBase = levelMoveArrow;
                break;
            case LevelType.LevelOddColor:
                levelBase = levelOddColor;
                break;
            case LevelType.LevelSmallToLarge:
                levelBase = levelSmallToLarge;
                break;
            case LevelType.LevelSum:
                levelBase = levelSum;
                break;
            case LevelType.LevelSunShine:
                levelBase = levelSunshine;
                break;
            case LevelType.LevelTextColor:
                levelBase = levelTextColor;
                break;
            case LevelType.LevelToilet:
                levelBase = levelToilet;
                break;
            case LevelType.LevelShapeCount:
                levelBase = levelShapeCount;
                break;
        }

        // The chosen component's setup runs in this order before it is shown.
        levelBase.InitLevel(_gm);
        levelBase.InitStarCountData();
        levelBase.ResetLevel();
        levelBase.StartLevel();

        if (null != levelBase && null != levelBase.gameObject)
        {
            levelBase.gameObject.SetActive(true);
        }
        
        curLevel = _id;
        curLevelTime = levelTime;
        // Set after the component's setup calls, so the level starts at 0 whatever those calls
        // left in score.
        levelBase.score = 0;

        UICtrl.Instance.playUI.Show();
        UICtrl.Instance.timeAndProgress.Show(curLevelTime, levelBase);
        // Reports the level start to the analytics SDK, with the level id as text.
        UmengSDK.Instance.StartLevel(curLevel.ToString());
    }

    /// <summary>
    /// Timer loop: it re-schedules itself through Invoke every 0.01 s, as long as gameState is
    /// PlayUI. Elapsed time comes from Time.time differences, not from the Invoke delay. For
    /// example, lastTickTime 10.00 and Time.time 10.02 take curLevelTime from 60 to 59.98. GameOver
    /// sets gameState to ResultUI before its first yield, so the next scheduled call returns at
    /// once and the loop ends.
    /// </summary>
    public void UpdateLevelTime() {
        if (GameCtrl.Instance.gameState != GameState.PlayUI) {
            return;
        }

        if (!isPlaying) {
            isPlaying = true;
            lastTickTime = Time.time;
        }
        curLevelTime -= Time.time - lastTickTime;
        lastTickTime = Time.time;
        // Clamping turns any overshoot, such as a ReduceSec penalty larger than the time left,
        // into exactly 0 so the check below catches it.
        if(curLevelTime < 0f) {
            curLevelTime = 0f;            
        }

        if(curLevelTime == 0f) {
            StartCoroutine(GameOver());
        }

        UICtrl.Instance.timeAndProgress.UpdateTime(curLevelTime);

        // Invoke finds the method by its name string, so renaming UpdateLevelTime stops the timer.
        Invoke("UpdateLevelTime", 0.01f);
    }

    /// <summary>
    /// Shows the penalty, then subtracts it. The result can go below 0 until the next
    /// UpdateLevelTime tick clamps it and ends the level.
    /// </summary>
    public void ReduceSec(int sec, Vector3 pos) {
        UICtrl.Instance.hudText.ShowReduceSec(sec, pos);
        UICtrl.Instance.timeAndProgress.ShowReduceTime();
        curLevelTime -= sec;
    }

    private void ShowAds() {
        // 调用SDK的ShowAd展示广告
        GameCtrl.Instance.ShowInterstitial();
    }

    /// <summary>
    /// Called at level start, so an interstitial is requested before GameOver may show it.
    /// </summary>
    private void LoadAds() {
        GameCtrl.Instance.LoadInterstitial();
    }

    /// <summary>
    /// Ends a level that ran out of time. It plays the sound, shows the time-up banner and sets
    /// ResultUI, which also stops UpdateLevelTime. It then saves the component's star count and
    /// either shows an ad or counts down to the next one. The result screen opens 1.1 s after
    /// time-up when an ad shows, or 0.6 s after otherwise.
    /// </summary>
    IEnumerator GameOver() {
        Singleton<SoundManager>.Instance.PlayAudio("timeup", false);
        UICtrl.Instance.playUI.ShowTimeUp();
        GameCtrl.Instance.gameState = GameState.ResultUI;

        int star = levelBase.GetLevelStar();
        UpdateLevelData(curLevel, star);

        // Level 0 never shows an ad but still decrements the counter. After an ad, a reset to 3
        // spaces ads five game-overs apart, and a reset to 1 spaces them three apart.
        if (curLevel > 0 && lastShowAdLevel < 0)
        {  
            if (Main.Instance.channelType != EChannelType.STARKBAR && Main.Instance.channelType != EChannelType.GooglePlay)
            {
                lastShowAdLevel = 3;
            }
            else
            {
                lastShowAdLevel = 1;
            }

            Debug.Log("展示广告哟");
            
            yield return new WaitForSeconds(0.5f);
            ShowAds();
        }
        else
        {
            lastShowAdLevel--;
        }
        
        yield return new WaitForSeconds(0.6f);

        UICtrl.Instance.playUI.HideTimeUp();
        UICtrl.Instance.playUI.Hide();
        UICtrl.Instance.resultUI.Show(star, levelBase.score);
    }
    
    /// <summary>
    /// Joins the two enum values with no separator: for example, (int)_lt 12 and (int)_gm 1 give
    /// "121". These keys are used only for the in-memory dictionaries, not for the PlayerPrefs
    /// keys.
    /// </summary>
    public string GetLevelKey(LevelType _lt, GameMode _gm) {
        return string.Format("{0}{1}", (int)_lt, (int)_gm);
    }
}

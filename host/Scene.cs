// Loads the game's one scene in code, as Unity would from the scene file: every object is built under
// an inactive root, each field is set as the inspector would, then the root is activated.
// Art and sound are blank named placeholders.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using uTools;

/// <summary>
/// Static builder for the scene hierarchy. Load is its only public entry point. Every other method
/// adds nodes under a parent it is handed and returns the component that the caller wires into a
/// script field.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Shared with Program's colour-name table, so these exact values print by name.
    /// </summary>
    public static readonly Color Orange = new Color(1f, 0.5f, 0f);
    public static readonly Color Purple = new Color(0.5f, 0f, 0.5f);
    public static readonly Color Cyan = new Color(0f, 1f, 1f);
    public static readonly Color Pink = new Color(1f, 0.6f, 0.8f);
    public static readonly Color Gray = new Color(0.5f, 0.5f, 0.5f);

    /// <summary>
    /// Takes the first count colours in fixed order. For example, Palette(4) gives red, orange,
    /// yellow and green. A count above 8 makes GetRange throw.
    /// </summary>
    static Color[] Palette(int count)
    {
        Color[] all = { Color.red, Orange, Color.yellow, Color.green, Color.blue, Purple, Cyan, Pink };
        return new List<Color>(all).GetRange(0, count).ToArray();
    }

    /// <summary>
    /// A fresh scene, as at the program's start.
    /// </summary>
    public static void Load()
    {
        // Engine state is cleared first, so calling Load again replaces the scene instead of
        // adding a second one.
        Engine.Reset();
        GameObject root = new GameObject("Game");
        root.SetActive(false);

        // The canvas is 1080 by 1920 at the origin. That is the screen area whose bounds
        // Program.Describe tests against.
        RectTransform canvas = (RectTransform)Node(root.transform, "Canvas", 0, 0, 1080, 1920).transform;
        UICtrl ui = canvas.gameObject.AddComponent<UICtrl>();
        ui.canvasTransform = canvas;
        ui.canvasScaler = canvas.gameObject.AddComponent<CanvasScaler>();
        // The levels are built before the panels, so their nodes come first among the canvas
        // children and come first in Show's listing.
        LevelManager levelManager = Add<LevelManager>(root.transform, "LevelManager");
        BuildLevels(canvas, levelManager);
        ui.mainUI = BuildMainUI(canvas);
        ui.levelUI = BuildLevelUI(canvas);
        ui.playUI = BuildPlayUI(canvas);
        ui.resultUI = BuildResultUI(canvas);
        ui.statisticsUI = BuildStatisticsUI(canvas);
        ui.timeAndProgress = BuildTimeAndProgress(canvas);
        ui.hudText = BuildHUDText(canvas);
        UIManager uiManager = Add<UIManager>(canvas, "UIManager");
        // The tip panel hangs under UIManager rather than directly under the canvas. Its text goes
        // into the Root node that Panel created.
        MessageTipUI tip = Panel<MessageTipUI>(uiManager.transform, "MessageTipUI");
        tip.tipText = Label(tip.uiRoot.transform, "Text", 0, 0);

        Add<GameCtrl>(root.transform, "GameCtrl");
        Main main = Add<Main>(root.transform, "Main");
        main.channelType = EChannelType.GooglePlay;
        main.showVersion = "v1.0.0";
        main.bundleId = "com.example.braintraining";
        SoundManager sound = Add<SoundManager>(root.transform, "SoundManager");
        // One blank clip is made for each sound name. The clip order in audioClips follows this
        // array, and each clip carries the name from UConst.
        string[] clips = { UConst.Sound_btn1, UConst.Sound_error, UConst.Sound_clock, UConst.Sound_star, UConst.Sound_Win, UConst.Sound_Lose, UConst.Sound_Timeup };
        sound.audioClips = new AudioClip[clips.Length];
        for (int i = 0; i < clips.Length; i++)
        {
            sound.audioClips[i] = new AudioClip();
            sound.audioClips[i].name = clips[i];
        }
        Add<SDKManager>(root.transform, "SDKManager");

        root.SetActive(true);
    }

    /// <summary>
    /// SetParent with worldPositionStays set to false makes x and y local to the parent. This
    /// relies on every new object's transform being a RectTransform, because the cast throws
    /// otherwise.
    /// </summary>
    static GameObject Node(Transform parent, string name, float x = 0, float y = 0, float w = 100, float h = 100)
    {
        GameObject go = new GameObject(name);
        RectTransform rt = (RectTransform)go.transform;
        rt.SetParent(parent, false);
        rt.localPosition = new Vector3(x, y);
        rt.sizeDelta = new Vector2(w, h);
        return go;
    }

    static T Add<T>(Transform parent, string name, float x = 0, float y = 0, float w = 100, float h = 100) where T : Component
    {
        return Node(parent, name, x, y, w, h).AddComponent<T>();
    }

    /// <summary>
    /// Labels are 300 by 80 and empty by default. Describe skips empty text, so a label shows only
    /// once text is given.
    /// </summary>
    static Text Label(Transform parent, string name, float x = 0, float y = 0, string text = "")
    {
        Text label = Add<Text>(parent, name, x, y, 300, 80);
        label.text = text;
        return label;
    }

    static Image Picture(Transform parent, string name, float x = 0, float y = 0, float w = 100, float h = 100)
    {
        return Add<Image>(parent, name, x, y, w, h);
    }

    /// <summary>
    /// The Image doubles as the button's target graphic. That way the clickable object is also what
    /// Show draws and sizes.
    /// </summary>
    static Button Btn(Transform parent, string name, float x = 0, float y = 0, float w = 200, float h = 100)
    {
        Image image = Picture(parent, name, x, y, w, h);
        Button button = image.gameObject.AddComponent<Button>();
        button.targetGraphic = image;
        return button;
    }

    /// <summary>
    /// A button that carries the item's script.
    /// </summary>
    static T Item<T>(Transform parent, string name, float x, float y, float w = 180, float h = 150) where T : Component
    {
        return Btn(parent, name, x, y, w, h).gameObject.AddComponent<T>();
    }

    /// <summary>
    /// The two texts that items roll between: the shown one at 0, the next one below, clipped by the item.
    /// </summary>
    static void Flip(Transform parent, out Text text1, out Text text2)
    {
        parent.gameObject.AddComponent<RectMask2D>();
        text1 = Label(parent, "Text1", 0, 0);
        text2 = Label(parent, "Text2", 0, -100);
    }

    /// <summary>
    /// A blank sprite that carries only a name and a size. Describe prints this name after "image".
    /// </summary>
    static Sprite Art(string name, float w = 100, float h = 100)
    {
        Sprite sprite = new Sprite();
        sprite.name = name;
        sprite.size = new Vector2(w, h);
        return sprite;
    }

    /// <summary>
    /// Names run from 1 to count. For example, Arts("Dice", 6) gives Dice1 through Dice6.
    /// </summary>
    static Sprite[] Arts(string prefix, int count)
    {
        Sprite[] sprites = new Sprite[count];
        for (int i = 0; i < count; i++)
        {
            sprites[i] = Art(prefix + (i + 1));
        }
        return sprites;
    }

    /// <summary>
    /// Centres the columns on x = 0 and wraps every `columns` items. With 3 columns of 250, i = 0,
    /// 1 and 2 give -250, 0 and 250, and i = 3 starts again at -250. With 2 columns of 400, the
    /// values are -200 and 200.
    /// </summary>
    static float GridX(int i, int columns, float cell)
    {
        return (i % columns - (columns - 1) / 2f) * cell;
    }

    /// <summary>
    /// Rows start at y 300 and go down one cell per full row, using integer division. For example,
    /// i = 4 with 3 columns and a cell of 200 gives 300 - 1×200 = 100.
    /// </summary>
    static float GridY(int i, int columns, float cell)
    {
        return 300 - i / columns * cell;
    }

    /// <summary>
    /// A full-screen panel with a child called "Root", which holds the panel's content. Root starts
    /// inactive, so no panel's widgets are listed or clickable until the game turns Root on. uiRoot
    /// is assigned only when the panel derives from BasePanelUI.
    /// </summary>
    static T Panel<T>(Transform parent, string name) where T : Component
    {
        T panel = Add<T>(parent, name, 0, 0, 1080, 1920);
        GameObject uiRoot = Node(panel.transform, "Root", 0, 0, 1080, 1920);
        BasePanelUI basePanel = panel as BasePanelUI;
        if (basePanel != null)
        {
            basePanel.uiRoot = uiRoot;
        }
        uiRoot.SetActive(false);
        return panel;
    }

    static MainUI BuildMainUI(Transform canvas)
    {
        MainUI main = Panel<MainUI>(canvas, "MainUI");
        Transform r = main.uiRoot.transform;
        main.titleText = Label(r, "Title", 0, 500);
        main.playBtn = Btn(r, "PlayBtn", 0, -200, 400, 150);
        main.playBtnText = Label(main.playBtn.transform, "Text");
        main.playBtnTweenPosition = main.playBtn.gameObject.AddComponent<uTweenPosition>();
        // The tween's start matches the button's built y of -200, and it moves the button 100 up
        // over 0.3 seconds.
        main.playBtnTweenPosition.from = new Vector3(0, -200);
        main.playBtnTweenPosition.to = new Vector3(0, -100);
        main.playBtnTweenPosition.duration = 0.3f;
        main.soundBtn = Btn(r, "SoundBtn", -300, -700, 120, 120);
        // Both sound icons sit under SoundBtn at its centre, each with its own named sprite.
        main.soundOpen = Picture(main.soundBtn.transform, "SoundOpen");
        main.soundOpen.sprite = Art("sound_on");
        main.soundClose = Picture(main.soundBtn.transform, "SoundClose");
        main.soundClose.sprite = Art("sound_off");
        main.staticticsBtn = Btn(r, "StatisticsBtn", 0, -700, 120, 120);
        main.likeBtn = Btn(r, "LikeBtn", 300, -700, 120, 120);
        main.versionText = Label(r, "Version", 0, -900);
        return main;
    }

    static LevelUI BuildLevelUI(Transform canvas)
    {
        LevelUI levelUI = Panel<LevelUI>(canvas, "LevelUI");
        Transform r = levelUI.uiRoot.transform;
        levelUI.titleText = Label(r, "Title", 0, 800);
        levelUI.backBtn = Btn(r, "BackBtn", -400, 800, 120, 120);
        levelUI.leftBtn = Btn(r, "LeftBtn", -450, 0, 120, 120);
        levelUI.rightBtn = Btn(r, "RightBtn", 450, 0, 120, 120);
        levelUI.totalStarTsf = (RectTransform)Node(r, "TotalStar", -200, 650, 300, 80).transform;
        levelUI.totalStarText = Label(levelUI.totalStarTsf, "Text");
        // Ten page dots, 60 apart, running from x -270 to x -270 + 9×60 = 270.
        levelUI.pageNodes = new Image[10];
        for (int p = 0; p < 10; p++)
        {
            levelUI.pageNodes[p] = Picture(r, "Page" + (p + 1), -270 + p * 60, -800, 30, 30);
        }
        levelUI.levelRootTransform = (RectTransform)Node(r, "Levels", 0, 0, 1080, 1200).transform;
        levelUI.gridLayout = levelUI.levelRootTransform.gameObject.AddComponent<GridLayoutGroup>();
        // The cell size equals the size of a page, so each page of levels fills one grid cell.
        levelUI.gridLayout.cellSize = new Vector2(1080, 1200);
        for (int id = 0; id < UConst.Level_Count; id++)
        {
            // A new page node is made on ids 0, 4, 8 and so on. Other ids fetch their page with
            // GetChild(id / 4), which works only while pages are the only children of the root, in
            // creation order. Pages are placed 1080 apart, so from the second page on they lie
            // past x 540 and Show leaves them out.
            Transform page = id % 4 == 0 ? Node(levelUI.levelRootTransform, "Page" + (id / 4 + 1), id / 4 * 1080, 0, 1080, 1200).transform : levelUI.levelRootTransform.GetChild(id / 4);
            // Four levels per page, at y 450, 150, -150 and -450. For example, id 23 goes on Page6
            // at y -450, with level type 3 and Normal mode. Ids from 20 up reuse the twenty types
            // in Normal mode.
            LevelItem item = Item<LevelItem>(page, "Level" + (id + 1), 0, 450 - id % 4 * 300, 600, 250);
            item.id = id;
            item.levelType = (LevelType)(id % 20);
            item.gameMode = id < 20 ? GameMode.Easy : GameMode.Normal;
            item.startButton = item.GetComponent<Button>();
            item.idText = Label(item.transform, "Id", -200, 0);
            item.lockImage = Picture(item.transform, "Lock", 200, 0);
            item.starRoot = Node(item.transform, "Stars", 100, 0);
            item.stars = new Image[3];
            // Three star images at x 0, 60 and 120 inside the Stars node, which sits at x 100 in
            // the item.
            for (int s = 0; s < 3; s++)
            {
                item.stars[s] = Picture(item.starRoot.transform, "Star" + (s + 1), s * 60, 0, 50, 50);
            }
        }
        return levelUI;
    }

    static PlayUI BuildPlayUI(Transform canvas)
    {
        PlayUI play = Panel<PlayUI>(canvas, "PlayUI");
        Transform r = play.uiRoot.transform;
        play.mainUIBtn = Btn(r, "MainUIBtn", -450, 880, 120, 120);
        play.targetText = Label(r, "Target", 0, 650);
        play.levelText = Label(r, "Level", 0, 880);
        play.timeUpRoot = Node(r, "TimeUp", 0, 0, 1080, 400);
        play.timeUpBg = Picture(play.timeUpRoot.transform, "Bg", 0, 0, 1080, 400).transform;
        play.timeUpText = Label(play.timeUpBg, "Text");
        return play;
    }

    static ResultUI BuildResultUI(Transform canvas)
    {
        ResultUI result = Panel<ResultUI>(canvas, "ResultUI");
        Transform r = result.uiRoot.transform;
        result.resultText = Label(r, "Result", 0, 600);
        result.levelCompleteRoot = Node(r, "Complete", 0, 300);
        result.scoreText = Label(result.levelCompleteRoot.transform, "Score", 0, -150);
        result.stars = new Image[3];
        for (int s = 0; s < 3; s++)
        {
            // Result stars sit 150 apart at x -150, 0 and 150.
            result.stars[s] = Picture(result.levelCompleteRoot.transform, "Star" + (s + 1), (s - 1) * 150, 0);
        }
        result.timeUpRoot = Node(r, "TimeUp", 0, 300);
        result.quotesText = Label(result.timeUpRoot.transform, "Quote");
        result.mainBtn = Btn(r, "MainBtn", -300, -400);
        result.statictisBtn = Btn(r, "StatisticsBtn", 300, -400);
        result.replayBtn = Btn(r, "ReplayBtn", 0, -400);
        // NextBtn and SkipBtn are built at the same spot, (0, -200).
        result.nextBtn = Btn(r, "NextBtn", 0, -200);
        result.skipBtn = Btn(r, "SkipBtn", 0, -200);
        result.hkeyGameItem = Add<HKeyGameItem>(r, "HKeyGame", 0, -700);
        result.hkeyGameItem.nameText = Label(result.hkeyGameItem.transform, "Name");
        return result;
    }

    static StatisticsUI BuildStatisticsUI(Transform canvas)
    {
        StatisticsUI stats = Panel<StatisticsUI>(canvas, "StatisticsUI");
        // uiRoot is set from the first child, the Root node that Panel made, directly rather than
        // through Panel's BasePanelUI check.
        stats.uiRoot = stats.transform.GetChild(0).gameObject;
        Transform r = stats.uiRoot.transform;
        stats.backBtn = Btn(r, "BackBtn", -400, 880, 120, 120);
        stats.hightScoreText = Label(r, "HighScore", 0, 250);
        stats.selectImage = Picture(r, "Select");
        Transform items = Node(r, "Items", 0, 600).transform;
        for (int i = 0; i < 40; i++)
        {
            // Two items per level type: even i is Easy and odd i is Normal. There are 10 per row,
            // 100 apart, and rows are 80 apart. For example, i = 15 gives type 7, Normal, x = (5 -
            // 4.5)×100 = 50 and y = -80, because -15 / 10 truncates to -1.
            StatisticsItem item = Item<StatisticsItem>(items, string.Format("{0}_{1}", (LevelType)(i / 2), i % 2 == 0 ? GameMode.Easy : GameMode.Normal), GridX(i, 10, 100), -i / 10 * 80, 90, 70);
            item.levelType = (LevelType)(i / 2);
            item.gameMode = i % 2 == 0 ? GameMode.Easy : GameMode.Normal;
            item.btn = item.GetComponent<Button>();
            item.proImage = Picture(item.transform, "Pro", 30, 30, 30, 30);
        }
        stats.scoreItems = new StatisticsScoreItem[7];
        for (int i = 0; i < 7; i++)
        {
            // Seven bar columns, 140 apart, from x -420 to x 420. Each has its score label above
            // and its date label below.
            StatisticsScoreItem score = Add<StatisticsScoreItem>(r, "Score" + (i + 1), (i - 3) * 140, -200, 120, 400);
            score.scoreText = Label(score.transform, "Score", 0, 250);
            score.dateText = Label(score.transform, "Date", 0, -250);
            score.barImage = Picture(score.transform, "Bar", 0, 0, 60, 400);
            stats.scoreItems[i] = score;
        }
        return stats;
    }

    static TimeAndProgress BuildTimeAndProgress(Transform canvas)
    {
        TimeAndProgress tp = Add<TimeAndProgress>(canvas, "TimeAndProgress");
        // Time sits at x -630 and Progress at x 630. Both are past the ±540 screen edge, so Show
        // omits them at these positions.
        tp.timeTsf = (RectTransform)Node(tp.transform, "Time", -630, 780, 180, 100).transform;
        tp.timeBg = Picture(tp.timeTsf, "Bg", 0, 0, 180, 100);
        tp.timeText = Label(tp.timeTsf, "Text");
        tp.progressTsf = (RectTransform)Node(tp.transform, "Progress", 630, 780, 280, 100).transform;
        tp.progressText = Label(tp.progressTsf, "Text", 0, 40);
        tp.progressBar = Picture(tp.progressTsf, "Bar", 0, 0, 280, 30);
        return tp;
    }

    static HUDText BuildHUDText(Transform canvas)
    {
        HUDText hud = Add<HUDText>(canvas, "HUDText");
        hud.reduceSecRoot = (RectTransform)Node(hud.transform, "ReduceSec").transform;
        hud.reduceSecText = Label(hud.reduceSecRoot, "Text");
        return hud;
    }

    /// <summary>
    /// Each level is a 1080 by 1400 node named after its enum value. It starts inactive, so none
    /// appear until the game turns one on.
    /// </summary>
    static T Level<T>(Transform levels, LevelType type) where T : LevelBase
    {
        T level = Add<T>(levels, type.ToString(), 0, 0, 1080, 1400);
        level.levelType = type;
        level.gameObject.SetActive(false);
        return level;
    }

    static void BuildLevels(Transform canvas, LevelManager lm)
    {
        // The level area sits 100 below the centre. Templates is inactive, so the Square template
        // built under it is never listed or clickable.
        Transform levels = Node(canvas, "Levels", 0, -100, 1080, 1400).transform;
        Transform templates = Node(canvas, "Templates").transform;
        templates.gameObject.SetActive(false);

        lm.levelBiggerNumber = Level<LevelBiggerNumber>(levels, LevelType.LevelBiggerNumber);
        lm.levelBiggerNumber.items = new LevelBiggerNumberItem[7];
        for (int i = 0; i < 7; i++)
        {
            // Seven items in three columns: x = -250, 0 and 250, with rows at y 300, 100 and -100.
            // Item7 lands at (-250, -100). Each item's error image starts inactive.
            LevelBiggerNumberItem item = Item<LevelBiggerNumberItem>(lm.levelBiggerNumber.transform, "Item" + (i + 1), GridX(i, 3, 250), GridY(i, 3, 200));
            item.btn = item.GetComponent<Button>();
            item.numberText = Label(item.transform, "Number");
            item.errorObj = Picture(item.transform, "Error", 0, 0, 150, 150).gameObject;
            item.errorObj.SetActive(false);
            lm.levelBiggerNumber.items[i] = item;
        }

        lm.levelBiggerNumber2 = Level<LevelBiggerNumber2>(levels, LevelType.LevelBiggerNumber2);
        lm.levelBiggerNumber2.items = new LevelBiggerNumber2Item[4];
        for (int i = 0; i < 4; i++)
        {
            // Four items in a 2 by 2 grid, at x ±200 and y 300 or 0.
            LevelBiggerNumber2Item item = Item<LevelBiggerNumber2Item>(lm.levelBiggerNumber2.transform, "Item" + (i + 1), GridX(i, 2, 400), GridY(i, 2, 300), 350, 200);
            item.btn = item.GetComponent<Button>();
            item.numberText = Label(item.transform, "Number");
            item.errorObj = Picture(item.transform, "Error", 0, 0, 150, 150).gameObject;
            item.errorObj.SetActive(false);
            lm.levelBiggerNumber2.items[i] = item;
        }

        LevelSunShine sun = lm.levelSunshine = Level<LevelSunShine>(levels, LevelType.LevelSunShine);
        sun.sunshineBtn = Btn(sun.transform, "SunshineBtn", 0, -300, 400, 150);
        sun.sunshineText = Label(sun.sunshineBtn.transform, "Text");
        Transform bar = Node(sun.transform, "Bar", 0, 100, 536, 188).transform;
        // The three parts are 200 + 136 + 200 = 536 wide, which exactly fills the 536-wide bar
        // when the horizontal layout places them side by side.
        GameObject parts = Node(bar, "Parts", 0, 0, 536, 188);
        parts.AddComponent<HorizontalLayoutGroup>();
        sun.rectTsf1 = Picture(parts.transform, "Shade1", 0, 0, 200, 188).rectTransform;
        sun.rectTsf1.GetComponent<Image>().color = Gray;
        sun.rectTsf2 = Picture(parts.transform, "Sunny", 0, 0, 136, 188).rectTransform;
        sun.rectTsf2.GetComponent<Image>().color = Color.yellow;
        sun.rectTsf3 = Picture(parts.transform, "Shade2", 0, 0, 200, 188).rectTransform;
        sun.rectTsf3.GetComponent<Image>().color = Gray;
        sun.leftLine = Picture(sun.rectTsf2, "LeftLine", 0, 0, 4, 188).rectTransform;
        // The two edge lines are anchored to the left and right middle of the sunny part, so they
        // track its edges.
        sun.leftLine.anchorMin = sun.leftLine.anchorMax = new Vector2(0, 0.5f);
        sun.rightLine = Picture(sun.rectTsf2, "RightLine", 0, 0, 4, 188).rectTransform;
        sun.rightLine.anchorMin = sun.rightLine.anchorMax = new Vector2(1, 0.5f);
        // The red line is 253 right of the bar's centre, just inside its right end at 268.
        sun.redLineTsf = Picture(bar, "RedLine", 253, 0, 6, 220).rectTransform;
        sun.redLineTsf.GetComponent<Image>().color = Color.red;

        LevelHanoi hanoi = lm.levelHanoi = Level<LevelHanoi>(levels, LevelType.LevenHanoi);
        hanoi.hanoiColor = new Color[] { Color.red, Orange, Color.yellow, Color.green, Color.blue, Purple };
        hanoi.topViewSprites = new Sprite[5];
        for (int i = 0; i < 5; i++)
        {
            // Ring sprites grow 60 per step, from 60 by 60 up to 300 by 300.
            hanoi.topViewSprites[i] = Art("Ring" + (i + 1), 60 * (i + 1), 60 * (i + 1));
        }
        hanoi.sideItem = HanoiItem(hanoi.transform, "Side", 0, 300, ViewType.Side);
        hanoi.topItems = new LevelHanoiItem[3];
        for (int i = 0; i < 3; i++)
        {
            // The three top-view stacks sit at x -340, 0 and 340.
            hanoi.topItems[i] = HanoiItem(hanoi.transform, "Top" + (i + 1), (i - 1) * 340, -200, ViewType.Top);
        }

        LevelSmallToLarge small = lm.levelSmallToLarge = Level<LevelSmallToLarge>(levels, LevelType.LevelSmallToLarge);
        small.grid = Add<GridLayoutGroup>(small.transform, "Grid", 0, 0, 1000, 800);
        // With cells of 200 and no spacing set, the 1000 by 800 grid holds 5 by 4 = 20 cells, one
        // for each item built below.
        small.grid.cellSize = new Vector2(200, 200);
        for (int i = 0; i < 20; i++)
        {
            LevelSmallToLargeItem item = Item<LevelSmallToLargeItem>(small.grid.transform, "Item" + (i + 1), 0, 0);
            item.itemButton = item.GetComponent<Button>();
            Flip(item.transform, out item.text1, out item.text2);
        }

        LevelOddColor oddColor = lm.levelOddColor = Level<LevelOddColor>(levels, LevelType.LevelOddColor);
        oddColor.colorPalette = Palette(8);
        oddColor.difficultyModifier = 40f;
        oddColor.grid = Add<GridLayoutGroup>(oddColor.transform, "Grid", 0, 0, 1000, 800);
        oddColor.grid.cellSize = new Vector2(200, 200);
        for (int i = 0; i < 20; i++)
        {
            LevelOddColorItem item = Item<LevelOddColorItem>(oddColor.grid.transform, "Item" + (i + 1), 0, 0);
            item.itemButton = item.GetComponent<Button>();
            // The colour image is the button's own image, so colouring it also changes what the
            // button shows.
            item.colorImage = item.GetComponent<Image>();
        }

        LevelBiggerSquare square = lm.levelBiggerSquare = Level<LevelBiggerSquare>(levels, LevelType.LevelBiggerSquare);
        square.colorPalette = Palette(4);
        square.squarRoot = (RectTransform)Node(square.transform, "Squares", 0, 150, 800, 800).transform;
        square.minRectTsf = (RectTransform)Node(square.squarRoot, "Min", -250, -250).transform;
        square.maxRectTsf = (RectTransform)Node(square.squarRoot, "Max", 250, 250).transform;
        LevelBiggerSquareItem template = Add<LevelBiggerSquareItem>(templates, "Square");
        template.rectTsf = (RectTransform)template.transform;
        template.squareImage = template.gameObject.AddComponent<Image>();
        square.itemObject = template.gameObject;
        square.colorButtons = new Button[4];
        for (int i = 0; i < 4; i++)
        {
            // Four colour buttons, 220 apart, at x -330, -110, 110 and 330.
            square.colorButtons[i] = Btn(square.transform, "Color" + (i + 1), (i - 1.5f) * 220, -500, 180, 150);
        }

        LevelColock clock = lm.levelColock = Level<LevelColock>(levels, LevelType.LevelColock);
        clock.hourTsf = Picture(clock.transform, "Hour", 0, 250, 20, 150).rectTransform;
        clock.minuteTsf = Picture(clock.transform, "Minute", 0, 250, 10, 250).rectTransform;
        clock.items = new LevelColockItem[4];
        for (int i = 0; i < 4; i++)
        {
            // Two columns at x ±200 and two rows at y -250 and -470. The clock hands above share
            // the point (0, 250).
            LevelColockItem item = clock.items[i] = Item<LevelColockItem>(clock.transform, "Item" + (i + 1), GridX(i, 2, 400), -250 - i / 2 * 220, 350, 180);
            item.btn = item.GetComponent<Button>();
            Flip(item.transform, out item.text1, out item.text2);
        }

        LevelMissColor miss = lm.levelMissColor = Level<LevelMissColor>(levels, LevelType.LevelMissColor);
        miss.colorPalette = Palette(7);
        // One colour set each for 2, 3 and 4 colours. All three share one spot and all start
        // inactive. Swatches are 180 apart and centred, so for 4 colours they sit at x -270, -90,
        // 90 and 270.
        for (int count = 2; count <= 4; count++)
        {
            LevelMissColorItem item = Add<LevelMissColorItem>(miss.transform, "Set" + count, 0, 250, 800, 300);
            item.count = count;
            item.colorImages = new Image[count];
            for (int i = 0; i < count; i++)
            {
                item.colorImages[i] = Picture(item.transform, "Color" + (i + 1), GridX(i, count, 180), 0, 150, 150);
            }
            item.gameObject.SetActive(false);
        }
        for (int i = 0; i < 5; i++)
        {
            LevelMissColorButton button = Add<LevelMissColorButton>(miss.transform, "Button" + (i + 1), GridX(i, 5, 200), -400, 180, 180);
            button.rootTsf = (RectTransform)button.transform;
            // Each answer's clickable Button is on its "Image" child, so a click path ends in
            // "ButtonN/Image". The x positions run from -400 to 400 in steps of 200.
            button.btn = Btn(button.transform, "Image", 0, 0, 180, 180);
            button.image = button.btn.image;
        }

        LevelTextColor textColor = lm.levelTextColor = Level<LevelTextColor>(levels, LevelType.LevelTextColor);
        textColor.colorText = Label(textColor.transform, "Word", 0, 350);
        textColor.colorItems = new LevelTextColorItem[4];
        for (int i = 0; i < 4; i++)
        {
            LevelTextColorItem item = textColor.colorItems[i] = Item<LevelTextColorItem>(textColor.transform, "Item" + (i + 1), GridX(i, 2, 400), -100 - i / 2 * 250, 350, 200);
            item.btn = item.GetComponent<Button>();
            Flip(item.transform, out item.text1, out item.text2);
        }

        LevelHand hand = lm.levelHand = Level<LevelHand>(levels, LevelType.LevelHand);
        hand.targetText = Label(hand.transform, "Target", 0, 450);
        hand.targetImage = Picture(hand.transform, "Hand", 0, 200, 250, 250);
        hand.sprite1 = Art("Rock", 250, 250);
        hand.sprite2 = Art("Scissors", 250, 250);
        hand.sprite3 = Art("Paper", 250, 250);
        hand.btn1 = Btn(hand.transform, "Rock", -350, -350, 250, 250);
        hand.btn2 = Btn(hand.transform, "Scissors", 0, -350, 250, 250);
        hand.btn3 = Btn(hand.transform, "Paper", 350, -350, 250, 250);
        // Each answer button shows the same sprite instance that is stored in the level's sprite
        // fields.
        hand.btn1.image.sprite = hand.sprite1;
        hand.btn2.image.sprite = hand.sprite2;
        hand.btn3.image.sprite = hand.sprite3;

        LevelSum sum = lm.levelSum = Level<LevelSum>(levels, LevelType.LevelSum);
        sum.targetText = Label(sum.transform, "Target", 0, 400);
        sum.sumItems = new LevelSumItem[3];
        for (int i = 0; i < 3; i++)
        {
            // Three items stacked at y 100, -150 and -400.
            LevelSumItem item = sum.sumItems[i] = Item<LevelSumItem>(sum.transform, "Item" + (i + 1), 0, 100 - i * 250, 500, 200);
            item.itemButton = item.GetComponent<Button>();
            Flip(item.transform, out item.text1, out item.text2);
        }

        LevelMaxDice dice = lm.levelMaxDice = Level<LevelMaxDice>(levels, LevelType.LevelMaxDice);
        dice.diceSprite = Arts("Dice", 6);
        dice.diceItems = new LevelMaxDiceItem[3];
        for (int i = 0; i < 3; i++)
        {
            LevelMaxDiceItem item = dice.diceItems[i] = Item<LevelMaxDiceItem>(dice.transform, "Group" + (i + 1), 0, 300 - i * 300, 800, 250);
            item.btn = item.GetComponent<Button>();
            item.dices = new Image[4];
            for (int j = 0; j < 4; j++)
            {
                // Each group holds four dice, 180 apart, at x -270, -90, 90 and 270.
                item.dices[j] = Picture(item.transform, "Dice" + (j + 1), (j - 1.5f) * 180, 0, 150, 150);
            }
        }

        LevelMoveArrow arrow = lm.levelMoveArrow = Level<LevelMoveArrow>(levels, LevelType.LevelMoveArrow);
        arrow.arrowTsf1 = ArrowGroup(arrow.transform, "Arrows1");
        // Both arrow groups are built at the same place, (0, 200).
        arrow.arrowTsf2 = ArrowGroup(arrow.transform, "Arrows2");
        arrow.buttonUp = Btn(arrow.transform, "Up", 0, -300, 180, 150);
        arrow.buttonDown = Btn(arrow.transform, "Down", 0, -550, 180, 150);
        // The four buttons form a cross: Up and Down on the centre line, and Left and Right at y
        // -425, between them.
        arrow.buttonLeft = Btn(arrow.transform, "Left", -250, -425, 180, 150);
        arrow.buttonRight = Btn(arrow.transform, "Right", 250, -425, 180, 150);

        LevelFindRepeat repeat = lm.levelFindRepeat = Level<LevelFindRepeat>(levels, LevelType.LevelFindRepeat);
        repeat.colorPalete = Palette(6);
        repeat.sprites = Arts("Shape", 6);
        repeat.items = new LevelFindRepeatItem[6];
        for (int i = 0; i < 6; i++)
        {
            // Six items in 3 columns 300 apart, at x -300, 0 and 300, with rows at y 300 and 0.
            // The Select frame starts disabled, so Show lists it only once it is enabled.
            LevelFindRepeatItem item = repeat.items[i] = Item<LevelFindRepeatItem>(repeat.transform, "Item" + (i + 1), GridX(i, 3, 300), GridY(i, 3, 300), 250, 250);
            item.btn = item.GetComponent<Button>();
            item.selectImage = Picture(item.transform, "Select", 0, 0, 260, 260);
            item.selectImage.enabled = false;
            item.image = Picture(item.transform, "Shape");
        }

        LevelToilet toilet = lm.levelToilet = Level<LevelToilet>(levels, LevelType.LevelToilet);
        toilet.colorPalete = Palette(4);
        toilet.manSprite = Art("Man", 120, 240);
        toilet.womenSprite = Art("Woman", 120, 240);
        toilet.tsfNode = new RectTransform[4];
        toilet.imageItems = new Image[4];
        for (int i = 0; i < 4; i++)
        {
            // Each slot steps 200 right and 50 up, from (-300, 200) to (300, 350). The "Front"
            // label at x -300 lines up with Slot1.
            toilet.tsfNode[i] = (RectTransform)Node(toilet.transform, "Slot" + (i + 1), -300 + i * 200, 200 + i * 50).transform;
            toilet.imageItems[i] = Picture(toilet.tsfNode[i], "Person");
        }
        Label(toilet.transform, "Front", -300, 30, "Front of the queue");
        toilet.manBtn = Btn(toilet.transform, "ManBtn", -250, -400, 300, 200);
        toilet.womenBtn = Btn(toilet.transform, "WomenBtn", 250, -400, 300, 200);

        LevelShapeCount shape = lm.levelShapeCount = Level<LevelShapeCount>(levels, LevelType.LevelShapeCount);
        shape.colorPalette = Palette(4);
        shape.sprites = new Sprite[] { Art("Circle"), Art("Square"), Art("Triangle") };
        shape.leftItem = ShapeSide(shape.transform, "Left", -280);
        shape.rightItem = ShapeSide(shape.transform, "Right", 280);
        shape.addSubText = Label(shape.transform, "Sign", 0, 200);
        shape.buttons = new LevelShapeCountButton[3];
        for (int i = 0; i < 3; i++)
        {
            // Three answer buttons at x -300, 0 and 300.
            LevelShapeCountButton button = shape.buttons[i] = Item<LevelShapeCountButton>(shape.transform, "Button" + (i + 1), (i - 1) * 300, -400, 250, 180);
            button.btn = button.GetComponent<Button>();
            Flip(button.transform, out button.text1, out button.text2);
        }

        LevelOddCode oddCode = lm.levelOddCode = Level<LevelOddCode>(levels, LevelType.LevelOddCode);
        for (int i = 0; i < 20; i++)
        {
            // Four columns 250 apart, at x -375, -125, 125 and 375. There are five rows 150 apart,
            // from y 300 down to -300.
            LevelOddCodeItem item = Item<LevelOddCodeItem>(oddCode.transform, "Item" + (i + 1), GridX(i, 4, 250), GridY(i, 4, 150), 230, 130);
            item.itemButton = item.GetComponent<Button>();
            item.codeText = Label(item.transform, "Code");
        }

        LevelSum2 sum2 = lm.levelSum2 = Level<LevelSum2>(levels, LevelType.LevelSum2);
        sum2.hightLightColor = Color.yellow;
        sum2.grid = Add<GridLayoutGroup>(sum2.transform, "Grid", 0, 0, 900, 1080);
        sum2.grid.cellSize = new Vector2(180, 180);
        // With cells of 180 in a 900-wide grid, the layout fits 5 columns, one per row for each
        // five of the 25 items. These items are added without a Button, so Click cannot target
        // them.
        for (int i = 0; i < 25; i++)
        {
            LevelSum2Item item = Add<LevelSum2Item>(sum2.grid.transform, "Item" + (i + 1), 0, 0, 160, 160);
            item.colorImage = item.gameObject.AddComponent<Image>();
            Flip(item.transform, out item.text1, out item.text2);
        }
        sum2.buttons = new LevelSum2Button[3];
        for (int i = 0; i < 3; i++)
        {
            LevelSum2Button button = sum2.buttons[i] = Item<LevelSum2Button>(sum2.transform, "Button" + (i + 1), (i - 1) * 300, -600, 250, 150);
            button.btn = button.GetComponent<Button>();
            Flip(button.transform, out button.text1, out button.text2);
        }

        LevelOddEmoji emoji = lm.levelOddEmoji = Level<LevelOddEmoji>(levels, LevelType.LevelOddEmoji);
        emoji.allSprite = Arts("Emoji", 6);
        emoji.grid = Add<GridLayoutGroup>(emoji.transform, "Grid", 0, 0, 900, 780);
        emoji.grid.cellSize = new Vector2(180, 180);
        for (int i = 0; i < 25; i++)
        {
            // The emoji image is the button's own image, so the sprite the game sets is what the
            // button shows.
            LevelOddEmojiItem item = Item<LevelOddEmojiItem>(emoji.grid.transform, "Item" + (i + 1), 0, 0, 160, 160);
            item.btn = item.GetComponent<Button>();
            item.emojiImage = item.GetComponent<Image>();
        }
    }

    /// <summary>
    /// Hanoi item images are named "1".."5" under an image named "Item"; "1" is the bottom disc.
    /// </summary>
    static LevelHanoiItem HanoiItem(Transform parent, string name, float x, float y, ViewType viewType)
    {
        LevelHanoiItem item = Add<LevelHanoiItem>(parent, name, x, y, 320, 320);
        item.viewType = viewType;
        Image frame = Picture(item.transform, "Item", 0, 0, 320, 320);
        if (viewType == ViewType.Top)
        {
            // Only the top view gets a Button, on the "Item" frame. The side view cannot be
            // clicked.
            item.itemBtn = frame.gameObject.AddComponent<Button>();
        }
        for (int i = 1; i <= 5; i++)
        {
            // Disc images are built at zero size, so Describe omits them until something gives
            // them a size. In the side view they step 30 apart from y -60 for disc 1 to y 60 for
            // disc 5. In the top view all five share the centre.
            Picture(frame.transform, i.ToString(), 0, viewType == ViewType.Side ? (i - 3) * 30 : 0, 0, 0);
        }
        return item;
    }

    static RectTransform ArrowGroup(Transform parent, string name)
    {
        RectTransform group = (RectTransform)Node(parent, name, 0, 200, 600, 600).transform;
        for (int i = 0; i < 3; i++)
        {
            // Three arrows, 120 apart, at x -120, 0 and 120. Each gets its own ArrowUp sprite
            // instance.
            Picture(group, "Arrow" + (i + 1), (i - 1) * 120, 0, 100, 100).sprite = Art("ArrowUp");
        }
        return group;
    }

    static LevelShapeCountItem ShapeSide(Transform parent, string name, float x)
    {
        LevelShapeCountItem side = Add<LevelShapeCountItem>(parent, name, x, 200, 450, 600);
        for (int i = 0; i < 12; i++)
        {
            // Twelve shape slots in 3 columns at x -140, 0 and 140, with rows at y 200, 60, -80
            // and -220. Each one's Image sits on the slot itself at the default 100 by 100 size.
            LevelShapeCountSubItem sub = Add<LevelShapeCountSubItem>(side.transform, "Shape" + (i + 1), GridX(i, 3, 140), 200 - i / 3 * 140);
            sub.shapeImage = sub.gameObject.AddComponent<Image>();
        }
        return side;
    }
}

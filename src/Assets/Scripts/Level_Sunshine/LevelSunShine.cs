/*
 * Runs a timing level. A red line sweeps back and forth in an endless linear yoyo tween. The
 * player presses the button while the line lies between the leftLine and rightLine markers. Three
 * rects split a 536-wide bar into a left part, a middle sunshine part and a right part.
 * UpdateLevel gives them random widths. InitLevel sets the sweep time and width range by
 * difficulty and rebuilds the tween. After each press, IsSunshine pauses the line and resumes it
 * after a short delay. A hit also redraws the widths.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LevelSunShine : LevelBase
{
    public Button sunshineBtn;
    public Text sunshineText;
    public RectTransform rectTsf1;
    public RectTransform rectTsf2;
    public RectTransform rectTsf3;
    public RectTransform redLineTsf;
    public RectTransform leftLine;
    public RectTransform rightLine;

    private Tweener twr;

    private float updateLeveldurTime = 0.3f;

    private float redLineMoveTime = 1.5f;
    private int sunShineWidthMin = 80;
    private int sunShineWidthMax = 130;

    // Start is called before the first frame update
    void Start()
    {
        sunshineBtn.onClick.AddListener(OnSunShineBtnPress);
    }

    private void OnSunShineBtnPress()
    {
        // Presses are ignored while the line is paused after an answer, so one pause cannot be
        // scored twice.
        if(twr.IsPlaying() == false)
        {
            return;
        }

        if (!IsSunshine())
        {
            Singleton<LevelManager>.Instance.ReduceSec(2, redLineTsf.position); 
            Singleton<SoundManager>.Instance.PlayAudio("Audio_error");
        }
        else
        {
            AddScore(1);
            Singleton<SoundManager>.Instance.PlayAudio("Audio_btn");
        }
    }

    public override void InitLevel(GameMode _gameMode)
    {
        base.InitLevel(_gameMode);

        sunshineText.text = Singleton<Localization>.Instance.GetString("btn_sunshine");
        if (gameMode == GameMode.Easy)
        {
            redLineMoveTime = 1.5f;
            sunShineWidthMin = 80;
            sunShineWidthMax = 130;
        }
        else if (gameMode == GameMode.Normal)
        {
            redLineMoveTime = 1f;
            sunShineWidthMin = 80;
            sunShineWidthMax = 110;
        }
        else if (gameMode == GameMode.Hard)
        {
            redLineMoveTime = 0.8f;
            sunShineWidthMin = 60;
            sunShineWidthMax = 100;
        }

        if (twr != null)
        {
            // Restart rewinds the line to its start before Kill, so the new tween begins from the
            // start point, not where the old one stopped.
            twr.Restart(true, -1);
            twr.Kill();
        }

        // The line travels to local x -253 over redLineMoveTime. With infinite yoyo loops, it
        // bounces between its start and -253.
        twr = redLineTsf.DOLocalMove(new Vector3(-253f, 0), redLineMoveTime, false);
        twr.SetLoops(-1, LoopType.Yoyo);
        twr.SetEase(Ease.Linear);
    }

    public override void ResetLevel()
    {
        base.ResetLevel();
    }

    public override void StartLevel()
    {
        base.StartLevel();

        UpdateLevel();
    }

    private void UpdateLevel()
    {
        // The float Range is inclusive, so Easy widths run from 80 to 130.
        float sunShineWidth = UnityEngine.Random.Range(sunShineWidthMin, sunShineWidthMax);
        // The left part takes 20–80% of what remains. For width 100, the remainder is 436; a
        // factor of 0.5 gives left 218, and the right part gets the other 218.
        float leftWidth = UnityEngine.Random.Range(0.2f, 0.8f) * (536f - sunShineWidth);
        float rightWidth = 536 - leftWidth - sunShineWidth;
        rectTsf1.DOSizeDelta(new Vector2(leftWidth, 188), updateLeveldurTime);
        rectTsf2.DOSizeDelta(new Vector2(sunShineWidth, 188), updateLeveldurTime);
        rectTsf3.DOSizeDelta(new Vector2(rightWidth, 188), updateLeveldurTime);
    }

    private bool IsSunshine()
    {
        if (!Singleton<LevelManager>.Instance.isPlaying)
        {
            Singleton<LevelManager>.Instance.UpdateLevelTime();
        }

        bool right = false;

        // The bounds are strict, so a line exactly on a marker counts as a miss. The check uses
        // world x positions.
        if (redLineTsf.position.x < rightLine.position.x && redLineTsf.position.x > leftLine.position.x)
        {
            right = true;
        }

        PauseRedLine();
        if (right)
        {
            UpdateLevel();
            // On a hit, the line resumes after 0.3 s, when the resize tweens finish. On a miss, it
            // resumes after 0.2 s.
            Invoke("PlayRedLine", updateLeveldurTime);
        }
        else
        {
            Invoke("PlayRedLine", 0.2f);
        }
        return right;
    }

    /// <summary>
    /// This is a no-op when no tween exists yet.
    /// </summary>
    void PauseRedLine()
    {
        if (twr != null)
        {
            twr.Pause();
        }
    }

    void PlayRedLine()
    {
        if (twr != null)
        {
            twr.Play();
        }
    }
}

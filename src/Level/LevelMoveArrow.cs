/*
 * Runs an arrow round in which two arrow images point in one random direction while sliding across
 * the level, and the player presses the matching button. Start wires the four buttons to direction
 * codes 1 up, 2 down, 3 left and 4 right, the same codes SetArrowDisplayDirection draws. Each
 * round rotates the arrows and restarts their looping slide along a separately drawn path, so the
 * movement has no bearing on the answer. A right press scores and starts a new round; a wrong one
 * plays an error sound and costs two seconds.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class LevelMoveArrow : LevelBase
{
    public Button buttonUp;
    public Button buttonDown;
    public Button buttonLeft;
    public Button buttonRight;

    public RectTransform arrowTsf1;
    public RectTransform arrowTsf2;

    private Image[] arrow1Images;
    private Image[] arrow2Images;

    /// <summary>
    /// These hold the running slide tweens so that a new round can stop them.
    /// </summary>
    Tweener tw1;
    Tweener tw2;
    /// <summary>
    /// Start reads these from arrowTsf1's width and arrowTsf2's height. Each slide runs from minus
    /// to plus one of them.
    /// </summary>
    float width;
    float height;
    Vector3 startPos;
    Vector3 endPos;

    /// <summary>
    /// Holds this round's direction code, from 1 to 4, which IsRight compares with the pressed
    /// code.
    /// </summary>
    int curDirection = 0;


    void Start()
    {
        width = arrowTsf1.sizeDelta.x;
        height = arrowTsf2.sizeDelta.y;
        buttonUp.onClick.AddListener(delegate { BtnPress(1, buttonUp.transform); });
        buttonDown.onClick.AddListener(delegate { BtnPress(2, buttonDown.transform); });
        buttonLeft.onClick.AddListener(delegate { BtnPress(3, buttonLeft.transform); });
        buttonRight.onClick.AddListener(delegate { BtnPress(4, buttonRight.transform); });
    }

    void BtnPress(int _direction, Transform tsf)
    {
        if (IsRight(_direction))
        {
            AddScore(1);
            Singleton<SoundManager>.Instance.PlayAudio("Audio_btn", false, 1.0f);
        }
        else
        {
            Singleton<SoundManager>.Instance.PlayAudio("Audio_error", false, 1.0f);
            Singleton<LevelManager>.Instance.ReduceSec(2, tsf.position);
        }
    }

    public override void InitLevel(GameMode _gameMode)
    {
        base.InitLevel(_gameMode);
        if (gameMode == GameMode.Easy)
        {

        }
        else if (gameMode == GameMode.Normal)
        {

        }
        else if (gameMode == GameMode.Hard)
        {

        }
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

    void UpdateLevel()
    {
        SetArrowDisplayDirection();
        MoveArrow();
    }

    bool IsRight(int _direction)
    {
        if (!Singleton<LevelManager>.Instance.isPlaying)
        {
            Singleton<LevelManager>.Instance.UpdateLevelTime();
        }
        bool isRight = false;
        if (_direction == curDirection)
        {
            isRight = true;
        }
        if (isRight)
        {
            UpdateLevel();
        }
        return isRight;
    }

    void SetArrowDisplayDirection()
    {
        curDirection = UnityEngine.Random.Range(1, 5);
        int rot = 0;
        // Sets the z rotation for each code: 0 for up, 180 for down, 90 for left and -90 for
        // right.
        switch (curDirection)
        {
            case 1:
                rot = 0;
                break;
            case 2:
                rot = 180;
                break;
            case 3:
                rot = 90;
                break;
            case 4:
                rot = -90;
                break;
            default:
                break;
        }
        // The image arrays are looked up once, including inactive children, and reused every
        // round.
        if (null == arrow1Images || arrow1Images.Length < 1)
        {
            arrow1Images = arrowTsf1.GetComponentsInChildren<Image>(true);
        }
        if (null == arrow2Images || arrow2Images.Length < 1)
        {
            arrow2Images = arrowTsf2.GetComponentsInChildren<Image>(true);
        }
        int count = this.arrow1Images.Length;
        for (int i = 0; i < count; i++)
        {
            // Each image turns over 0.3 seconds instead of snapping to the new angle.
            this.arrow1Images[i].rectTransform.DORotate(new Vector3(0, 0, rot), 0.3f);
        }
        count = this.arrow2Images.Length;
        for (int j = 0; j < count; j++)
        {
            this.arrow2Images[j].rectTransform.DORotate(new Vector3(0, 0, rot), 0.3f);
        }
    }

    void MoveArrow()
    {
        // The path is drawn apart from curDirection: 1 goes bottom to top, 2 top to bottom, 3 left
        // to right, 4 right to left.
        int randomTransform = UnityEngine.Random.Range(1, 5);
        
        // The old endless tweens are killed first, without completing; otherwise they would go on
        // moving the same transforms alongside the new ones.
        if (null != tw1)
        {
            tw1.Kill(false);
        }
        if (null != tw2)
        {
            tw2.Kill(false);
        }
        switch (randomTransform)
        {
            case 1:
                startPos = new Vector3(0, -height);
                endPos = new Vector3(0, height);
                break;
            case 2:
                startPos = new Vector3(0, height);
                endPos = new Vector3(0, -height);
                break;
            case 3:
                startPos = new Vector3(-width, 0);
                endPos = new Vector3(width, 0);
                break;
            case 4:
                startPos = new Vector3(width, 0);
                endPos = new Vector3(-width, 0);
                break;
            default:
                break;
        }

        arrowTsf2.localPosition = startPos;
        arrowTsf1.localPosition = startPos;
        // Each pass takes 4 seconds at constant speed and restarts from startPos without end,
        // since loops is -1. The second arrow waits 2 seconds, half a pass, so the two arrows
        // trail each other by half the path.
        tw1 = arrowTsf1.DOLocalMove(endPos, 4.0f).SetEase(Ease.Linear).SetLoops(-1);
        tw2 = arrowTsf2.DOLocalMove(endPos, 4.0f).SetEase(Ease.Linear).SetLoops(-1).SetDelay(2.0f);
    }
}

/*
 * Runs a rock-paper-scissors reaction level: each round shows a random hand and asks the player to
 * win, lose or draw against it. StartLevel rolls the first round with UpdateLevel. Each of the
 * three buttons sends its hand to BtnPress. IsRight judges the hand against rightType and curHand,
 * using GetWin or GetLose, and rolls a new round when the answer is correct. BtnPress then plays a
 * sound and either adds score or passes a penalty to LevelManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelHand : LevelBase
{
    public Text targetText;
    public Image targetImage;
    public Sprite sprite1;
    public Sprite sprite2;
    public Sprite sprite3;
    public Button btn1;
    public Button btn2;
    public Button btn3;
    private bool isWin = true;

    private int rightType = 1;  //1-胜；2-负；3-平

    private int curHand = 1;    //1-石头；2-剪刀；3-布

    // Use this for initialization
    void Start()
    {
        // Each button passes its fixed hand code and its own transform, so the handler knows both
        // the choice and where to place the penalty feedback.
        btn1.onClick.AddListener(delegate () {
            BtnPress(1, btn1.gameObject.transform);
        });
        btn2.onClick.AddListener(delegate () {
            BtnPress(2, btn2.gameObject.transform);
        });
        btn3.onClick.AddListener(delegate () {
            BtnPress(3, btn3.gameObject.transform);
        });
    }

    private void BtnPress(int _hand, Transform tsf)
    {
        bool isRight = IsRight(_hand);
        if (isRight)
        {
            Singleton<SoundManager>.Instance.PlayAudio("Audio_btn");
            AddScore(1);
        }
        else
        {
            // A wrong choice keeps the same prompt so the player can try again, and passes 2 to
            // ReduceSec at a point 150 units above the pressed button.
            Singleton<SoundManager>.Instance.PlayAudio("Audio_error");
            Singleton<LevelManager>.Instance.ReduceSec(2, tsf.position + Vector3.up * 150);
        }
    }

    public override void InitLevel(GameMode _gameMode)
    {
        base.InitLevel(_gameMode);
        switch (gameMode)
        {
            case GameMode.Easy:
                break;
            case GameMode.Normal:
                break;
            case GameMode.Hard:
                break;
        }
    }

    public override void ResetLevel()
    {
        base.ResetLevel();
    }

    public override void StartLevel()
    {
        // The first round is rolled only after the base start has run.
        base.StartLevel();
        UpdateLevel();
    }

    private void UpdateLevel()
    {
        // Integer Random.Range excludes its upper bound, so Easy picks only 1 or 2 (win or lose,
        // never draw), while Normal and Hard pick 1 to 3.
        switch (gameMode)
        {
            case GameMode.Easy:
                rightType = UnityEngine.Random.Range(1, 3);
                break;

            case GameMode.Normal:
            case GameMode.Hard:
                rightType = UnityEngine.Random.Range(1, 4);
                break;
        }

        if (rightType == 1)
        {
            targetText.text = Singleton<Localization>.Instance.GetString("win");
        }
        else if (rightType == 2)
        {
            targetText.text = Singleton<Localization>.Instance.GetString("lose");
        }
        else if (rightType == 3)
        {
            targetText.text = Singleton<Localization>.Instance.GetString("draw");
        }
        // The shown hand is rolled independently of rightType, so any hand can pair with any goal.
        curHand = UnityEngine.Random.Range(1, 4);
        switch (curHand)
        {
            case 1:
                targetImage.sprite = sprite1;
                break;
            case 2:
                targetImage.sprite = sprite2;
                break;
            case 3:
                targetImage.sprite = sprite3;
                break;
        }
        // Resizes the image to the size of the sprite that was just set.
        targetImage.SetNativeSize();
    }

    private bool IsRight(int _hand)
    {
        // If LevelManager is not playing yet, UpdateLevelTime is called before the answer is
        // judged.
        if (!Singleton<LevelManager>.Instance.isPlaying)
        {
            Singleton<LevelManager>.Instance.UpdateLevelTime();
        }

        bool result = false;
        if (rightType == 1)
        {
            int win = GetWin(curHand);
            if (win == _hand)
            {
                result = true;
            }
            else
            {
                result = false;
            }
        }
        else if (rightType == 2)
        {
            int lose = GetLose(curHand);
            if (lose == _hand)
            {
                result = true;
            }
            else
            {
                result = false;
            }
        }
        else if (rightType == 3)
        {
            if (curHand == _hand)
            {
                result = true;
            }
            else
            {
                result = false;
            }
        }
        // A correct answer rolls the next round here, before BtnPress adds the score.
        if (result)
        {
            UpdateLevel();
        }
        return result;
    }

    /// <summary>
    /// Returns the hand that beats _hand: rock (1) gives paper (3), scissors (2) gives rock (1),
    /// and paper (3) gives scissors (2). Any other input gives 0, which matches no button.
    /// </summary>
    private int GetWin(int _hand)
    {
        int result = 0;
        switch (_hand)
        {
            case 1:
                result = 3;
                break;
            case 2:
                result = 1;
                break;
            case 3:
                result = 2;
                break;
        }
        return result;
    }

    /// <summary>
    /// Returns the hand that loses to _hand: rock (1) gives scissors (2), scissors (2) gives paper
    /// (3), and paper (3) gives rock (1).
    /// </summary>
    private int GetLose(int _hand)
    {
        int result = 0;
        switch (_hand)
        {
            case 1:
                result = 2;
                break;
            case 2:
                result = 3;
                break;
            case 3:
                result = 1;
                break;
        }
        return result;
    }
}

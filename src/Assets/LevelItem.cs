/*
 * Shows one level-select entry, with its level number, lock icon, decoration and earned stars, all
 * read from LevelManager, and starts that level when its button is pressed. UpdateItem must run
 * first, because it is the only place that sets isOpen, and StartBtnPress does nothing while
 * isOpen is false.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelItem : MonoBehaviour
{
    public int id;
    public GameMode gameMode;
    public LevelType levelType;
    public Text idText;
    public Image lockImage;
    public GameObject decorateObj; // 每个关卡上的装饰物
    public GameObject starRoot;
    public Image[] stars;
    public Button startButton;
    /// <summary>
    /// Stays false until UpdateItem runs, so presses before the first refresh are ignored.
    /// </summary>
    bool isOpen;

    // Use this for initialization
    void Start()
    {
        startButton.onClick.AddListener(StartBtnPress);
    }

    /// <summary>
    /// 开始游戏
    /// </summary>
    void StartBtnPress()
    {
        if (isOpen)
        {
            SoundManager.Instance.PlayAudio("Audio_btn");
            LevelManager.Instance.StartLevel(id, gameMode, levelType);
            UICtrl.Instance.levelUI.Hide();
        }
    }

    public void UpdateItem()
    {
        // The id is zero-based but shown one-based, so id 0 displays "1".
        idText.text = (id + 1).ToString();
        isOpen = LevelManager.Instance.IsLevelOpen(id);
        starRoot.SetActive(isOpen);
        lockImage.gameObject.SetActive(!isOpen);
        if (null != decorateObj)
        {
            decorateObj.gameObject.SetActive(isOpen);
        }
        if (isOpen)
        {
            int star = LevelManager.Instance.GetLevelStar(id);
            // Shows the first `star` images and hides the rest. For example, 2 stars with 3 images
            // shows indices 0 and 1. A locked level leaves the images untouched, but starRoot is
            // hidden.
            for (int i = 0; i < stars.Length; i++)
            {
                if (i < star)
                {
                    stars[i].gameObject.SetActive(true);
                }
                else
                {
                    stars[i].gameObject.SetActive(false);
                }
            }
        }
    }
}

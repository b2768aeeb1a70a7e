/*
 * Slides a colored answer button into view and judges each press against the LevelMissColor owner.
 * Show must come before any press, because it sets the owner; later Show calls while visible only
 * retint the image. A right pick adds a point, and a wrong one takes two seconds off at the
 * button's position.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class LevelMissColorButton : MonoBehaviour
{
    private Vector3 showPos = Vector3.zero;
    private Vector3 hidePos = new Vector3(0, -250, 0);
    public RectTransform rootTsf;
    public Button btn;
    public Image image;
    Color curColor;
    bool isShow;

    LevelMissColor lmc;

    // Use this for initialization
    void Start()
    {
        btn.onClick.AddListener(OnBtnPress);
    }

    void OnBtnPress()
    {
        if (lmc.IsRight(curColor))
        {
            lmc.AddScore(1);
            Singleton<SoundManager>.Instance.PlayAudio("Audio_btn", false, 1.0f);
        }
        else
        {
            Singleton<LevelManager>.Instance.ReduceSec(2, rootTsf.position);
            Singleton<SoundManager>.Instance.PlayAudio("Audio_error", false, 1.0f);
        }
    }

    public void Show(Color color, LevelMissColor _lmc)
    {
        // The slide-in plays only on the first Show after a Hide; isShow stops it from replaying
        // while the button is visible.
        if (!isShow)
        {
            lmc = _lmc;
            image.rectTransform.localPosition = hidePos;
            rootTsf.gameObject.SetActive(true);
            image.rectTransform.DOLocalMove(showPos, 0.3f);
            isShow = true;
        }
        UpdateColor(color);
    }

    public void Hide()
    {
        rootTsf.gameObject.SetActive(false);
        isShow = false;
    }

    public void UpdateColor(Color color)
    {
        curColor = color;
        image.DOColor(curColor, 0.3f);
    }
}

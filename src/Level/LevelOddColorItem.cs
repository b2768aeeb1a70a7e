/*
 * Shows one colored choice for LevelOddColor and checks presses against it. Init sets the owner
 * and fades the image to the new color over 0.3 seconds; a press asks the owner whether that color
 * is right, then adds a point or takes two seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LevelOddColorItem : MonoBehaviour
{
    public Button itemButton;
    public Image colorImage;

    LevelOddColor loc;
    Color curColor;

    // Use this for initialization
    void Start()
    {
        itemButton.onClick.AddListener(ItemButtonPress);
    }

    public void Init(Color _color, LevelOddColor _loc)
    {
        curColor = _color;
        loc = _loc;
        colorImage.DOColor(curColor, 0.3f);
    }

    void ItemButtonPress()
    {
        if (!loc.IsRight(curColor))
        {
            Singleton<LevelManager>.Instance.ReduceSec(2, transform.position);
            Singleton<SoundManager>.Instance.PlayAudio("Audio_error", false, 1.0f);
        }
        else
        {
            loc.AddScore(1);
            Singleton<SoundManager>.Instance.PlayAudio("Audio_btn", false, 1.0f);
        }
    }
}

/*
 * Handles one tile in the find-the-repeat puzzle. Init gives the tile a sprite, a tint and its
 * owning LevelFindRepeat, and a click marks it selected and hands it to that owner. When AddItem
 * returns false, the owner's IsRight judges the pair: a wrong pair costs two seconds and clears
 * both selections, and a right one scores a point.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelFindRepeatItem : MonoBehaviour
{
    public Image selectImage;
    public Button btn;
    public Image image;
    public Sprite curSprite;
    public Color curColor;
    LevelFindRepeat lfr;

    // Use this for initialization
    void Start()
    {
        btn.onClick.AddListener(ButtonPress);
    }

    private void ButtonPress()
    {
        selectImage.enabled = true;
        bool itemIsNull = lfr.AddItem(this);
        if (itemIsNull)
        {
            //选了一个
            Singleton<SoundManager>.Instance.PlayAudio("Audio_btn");
        }
        else
        {
            bool isRight = lfr.IsRight();
            if (!isRight)
            {
                //选错音效
                Singleton<LevelManager>.Instance.ReduceSec(2, transform.position);
                // Both highlights are hidden and both slots emptied, so the next click starts a
                // new pair.
                lfr.firstItem.selectImage.enabled = false;
                lfr.secondItem.selectImage.enabled = false;
                lfr.firstItem = null;
                lfr.secondItem = null;
                Singleton<SoundManager>.Instance.PlayAudio("Audio_error");
            }
            else
            {
                //选对了音效
                lfr.AddScore(1);
                Singleton<SoundManager>.Instance.PlayAudio("Audio_btn");
            }
        }
    }

    public void Init(Sprite _sprite, Color _color, LevelFindRepeat _lfr)
    {
        selectImage.enabled = false;
        curSprite = _sprite;
        curColor = _color;
        image.color = curColor;
        image.sprite = curSprite;
        image.SetNativeSize();
        lfr = _lfr;
    }
}

/*
 * Draws one stack as child images and, for top items, turns clicks into a score or a time penalty.
 * LevelHanoi calls InitItem with size and colour lists. The item shrinks every layer to zero, then
 * sizes and colours one image per list entry, and on a click it reports back through the owner's
 * IsRight.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelHanoiItem : MonoBehaviour
{
    public ViewType viewType = ViewType.Top;
    public Button itemBtn;

    private Dictionary<int, Image> imageDic = new Dictionary<int, Image>();

    private LevelHanoi lh;

    private float topViewSize = 50f;
    private float topViewSizeHeight = 30f;
    private float sideViewSize = 40f;

    private bool isRight = false;

    // Use this for initialization
    void Start()
    {
        if (null != itemBtn)
        {
            itemBtn.onClick.AddListener(ItemBtnPress);
        }
    }

    public void InitItem(List<int> _sizeList, List<int> _colorList, LevelHanoi _lh, bool _isRight = false)
    {
        isRight = _isRight;
        InitImageDic();
        lh = _lh;
        foreach (KeyValuePair<int, Image> i in imageDic)
        {
            i.Value.rectTransform.sizeDelta = Vector2.zero;
        }
        int count = _sizeList.Count;
        for (int i = 0; i < count; i++)
        {
            // Layers fill from the highest key down: with 3 entries, entry 0 goes to image 3 and
            // entry 2 goes to image 1. Images with keys above the count stay zero-sized.
            int index = count - i;
            switch (viewType)
            {
                case ViewType.Side:
                    // Side view sets the width to 50 per size unit, so size 3 gives a 150 by 30
                    // bar.
                    imageDic[index].rectTransform.sizeDelta = new Vector2(topViewSize * _sizeList[i], topViewSizeHeight);
                    break;
                case ViewType.Top:
                    imageDic[index].sprite = lh.GetSprite(_sizeList[i]);
                    imageDic[index].SetNativeSize();
                    break;
            }
            imageDic[index].color = lh.GetColor(_colorList[i]);
        }
    }

    private void InitImageDic()
    {
        if (imageDic.Count < 1)
        {
            // The lookup is built only once and includes inactive children. Every Image except the
            // one named Item must have an integer name, which becomes its layer key.
            Image[] imageArray = GetComponentsInChildren<Image>(true);
            if (null != imageArray)
            {
                for (int i = 0; i < imageArray.Length; i++)
                {
                    if (!imageArray[i].name.Equals("Item"))
                    {
                        int key = int.Parse(imageArray[i].name);
                        imageDic.Add(key, imageArray[i]);
                    }
                }
            }
        }
    }

    private void ItemBtnPress()
    {
        if (!isRight)
        {
            Singleton<LevelManager>.Instance.ReduceSec(2, transform.position);
            Singleton<SoundManager>.Instance.PlayAudio("Audio_error");
        }
        else
        {
            lh.AddScore(1);
            Singleton<SoundManager>.Instance.PlayAudio("Audio_btn");
        }
        lh.IsRight(isRight);
    }
}

/*
 * Button for one game mode and level type on the statistics screen; pressing it plays a click and
 * selects that entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatisticsItem : MonoBehaviour
{
    public GameMode gameMode;
    public LevelType levelType;
    public Image proImage;
    public Button btn;

    void Start()
    {
        btn.onClick.AddListener(BtnPress);
        if (null != proImage)
        {
            // The pro image is shown only for Normal mode.
            proImage.gameObject.SetActive(gameMode == GameMode.Normal);
        }
    }

    void BtnPress()
    {
        Singleton<SoundManager>.Instance.PlayAudio(UConst.Sound_btn1, false);
        Select();
    }

    public void Select()
    {
        // Moves the single shared selection image under this item and makes it the first sibling
        // so it draws behind the item's other children. It is then centred on the item, and the
        // statistics UI is asked to show this mode and type.
        Singleton<UICtrl>.Instance.statisticsUI.selectImage.rectTransform.parent = transform;
        Singleton<UICtrl>.Instance.statisticsUI.selectImage.rectTransform.SetAsFirstSibling();
        Singleton<UICtrl>.Instance.statisticsUI.selectImage.transform.localPosition = Vector3.zero;
        Singleton<UICtrl>.Instance.statisticsUI.SelectItem(gameMode, levelType);
    }
}

/*
 * A square that takes a colour and start size from the level and then grows to the level's
 * endSize. When it finishes growing, it returns its colour, leaves the level's list and destroys
 * itself. Release ends it early.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LevelBiggerSquareItem : MonoBehaviour
{
    public RectTransform rectTsf;
    public Image squareImage;
    public LevelBiggerSquare lbs;
    public Color curColor;
    

    private float startSize;
    private Tweener twr;
    public void Init(Color _color, LevelBiggerSquare _lbs, float _startSize)
    {
        lbs = _lbs;
        curColor = _color;
        squareImage.color = curColor;
        startSize = _startSize;
        // Only the start size is set here. Growth to endSize begins in StartDoSize, 0.3 s later
        // during play, or on the first button press otherwise.
        rectTsf.DOSizeDelta(Vector2.one * startSize, 0.2f);
        rectTsf.DOLocalRotate(new Vector3(0, 0, Random.Range(0, 180)), 0.1f);
        if (Singleton<LevelManager>.Instance.isPlaying == true)
        {
            Invoke("StartDoSize", 0.3f);
        }
    }

    public void StartDoSize()
    {
        // The duration scales with the growth left. For example, endSize 250, startSize 50 and
        // lifeTime 3 give 200 / 250 × 3 = 2.4 s.
        float time = (lbs.endSize - startSize) / lbs.endSize * lbs.lifeTime;
        twr = rectTsf.DOSizeDelta(Vector2.one * lbs.endSize, time).OnComplete(delegate ()
        {
            lbs.RecycleColor(curColor);
            lbs.itemList.Remove(this);
            Destroy(gameObject);
        });
    }

    public void Release()
    {
        lbs.RecycleColor(curColor);
        Destroy(gameObject);
        if (twr != null)
        {
            // Release has already returned the colour, so the completion callback is detached
            // before the tween is killed.
            twr.OnComplete(null);
            twr.Kill();
            twr = null;
        }
    }
}

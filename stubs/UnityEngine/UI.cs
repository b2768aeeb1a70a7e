// Stand-in for Unity UI (UnityEngine.UI, UnityEngine.EventSystems, UnityEngine.SceneManagement):
// only the members this game calls. Written from the game's calls; not Unity's code.
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Named by the game's using directives only; the host loads the one scene.
    /// </summary>
    public static class SceneManager
    {
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform
        {
            get { return (RectTransform)transform; }
        }
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;

        /// <summary>
        /// Takes the sprite's size.
        /// </summary>
        public void SetNativeSize()
        {
            if (sprite != null)
            {
                rectTransform.sizeDelta = sprite.size;
            }
        }
    }

    public class Selectable : UIBehaviour
    {
        public Graphic targetGraphic;

        public Image image
        {
            get { return targetGraphic as Image ?? GetComponent<Image>(); }
        }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class LayoutGroup : UIBehaviour
    {
    }

    /// <summary>
    /// Lays its active children out side by side at the end of each frame (see Engine).
    /// </summary>
    public class HorizontalLayoutGroup : LayoutGroup
    {
    }

    /// <summary>
    /// With a constraintCount, lays its active children out in rows of that many cells at the end of each frame (see Engine).
    /// </summary>
    public class GridLayoutGroup : LayoutGroup
    {
        public Vector2 cellSize = new Vector2(100, 100);
        public int constraintCount;
    }

    /// <summary>
    /// Clips its children to its rect: the host's screen leaves out what lies outside.
    /// </summary>
    public class RectMask2D : UIBehaviour
    {
    }

    /// <summary>
    /// Only holds its values.
    /// </summary>
    public class CanvasScaler : UIBehaviour
    {
        public float matchWidthOrHeight;
    }
}

// Stand-in for the engine's UI components (UnityEngine.UI): they hold their values; UI components sit on a RectTransform.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : MonoBehaviour
    {
        [SerializeField] Color m_Color = Color.white;
        public virtual Color color { get { return m_Color; } set { m_Color = value; } }
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        [SerializeField] string m_Text = "";
        public TextAnchor alignment = TextAnchor.UpperLeft;
        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        [SerializeField] float m_FillAmount = 1;
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }

        public void SetNativeSize()
        {
            if (sprite != null && rectTransform != null) rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Selectable : MonoBehaviour
    {
        [SerializeField] bool m_Interactable = true;
        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
        /// <summary>
        /// Checks only this flag; Unity's Selectable also returns false when a parent CanvasGroup
        /// blocks interaction.
        /// </summary>
        public virtual bool IsInteractable() { return m_Interactable; }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // Ignores eventData, so any pointer button fires the event; Unity's Button reacts only
            // to the left button.
            if (isActiveAndEnabled && IsInteractable()) m_OnClick.Invoke();
        }
    }

    public class InputField : Selectable
    {
        [SerializeField] string m_Text = "";
        public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
    }

    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content;
    }

    [RequireComponent(typeof(RectTransform))]
    public abstract class LayoutGroup : MonoBehaviour { }

    public class GridLayoutGroup : LayoutGroup
    {
        public Vector2 cellSize = new Vector2(100, 100);
    }
}

// Stand-in for UnityEngine.UI.ScrollRect: keeps content, viewport and the normalized positions. Setting a
// position moves the content over the range it exceeds the viewport by and raises onValueChanged (Unity raises it
// in the same frame's LateUpdate). Dragging does nothing; nothing is drawn.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        [SerializeField] private RectTransform m_Content;
        [SerializeField] private RectTransform m_Viewport;
        [SerializeField] private ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();
        private float m_Horizontal = 0.0f;
        private float m_Vertical = 1.0f;

        public RectTransform content { get { return m_Content; } set { m_Content = value; } }

        /// <summary>Falls back to the ScrollRect's own RectTransform, as Unity's view rect does.</summary>
        public RectTransform viewport
        {
            get { return (m_Viewport != null) ? m_Viewport : RequireRectTransform(); }
            set { m_Viewport = value; }
        }

        public ScrollRectEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        /// <summary>0 = left edge, 1 = right edge.</summary>
        public float horizontalNormalizedPosition
        {
            get { return m_Horizontal; }
            set { SetNormalizedPosition(value, 0); }
        }

        /// <summary>1 = top edge, 0 = bottom edge.</summary>
        public float verticalNormalizedPosition
        {
            get { return m_Vertical; }
            set { SetNormalizedPosition(value, 1); }
        }

        private void SetNormalizedPosition(float value, int axis)
        {
            if ((axis == 0 ? m_Horizontal : m_Vertical) == value)
                return;

            if (axis == 0) m_Horizontal = value; else m_Vertical = value;

            if (m_Content != null)
            {
                var view = viewport;
                var position = m_Content.localPosition;
                if (axis == 0)
                {
                    float range = m_Content.sizeDelta.x - (view != null ? view.rect.width : 0.0f);
                    position.x = -value * System.Math.Max(0.0f, range);
                }
                else
                {
                    float range = m_Content.sizeDelta.y - (view != null ? view.rect.height : 0.0f);
                    position.y = (1.0f - value) * System.Math.Max(0.0f, range);
                }
                m_Content.localPosition = position;
            }

            if (isActiveAndEnabled)
                m_OnValueChanged.Invoke(new Vector2(m_Horizontal, m_Vertical));
        }

        public virtual void OnInitializePotentialDrag(PointerEventData eventData) { }
        public virtual void OnBeginDrag(PointerEventData eventData) { }
        public virtual void OnDrag(PointerEventData eventData) { }
        public virtual void OnEndDrag(PointerEventData eventData) { }
        public virtual void OnScroll(PointerEventData data) { }
    }
}

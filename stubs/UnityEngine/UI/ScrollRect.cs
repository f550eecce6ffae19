// Stand-in for UnityEngine.UI.ScrollRect: keeps content and viewport; the normalized positions are read from and
// set on where the content lies in the viewport (its parent), by Unity's rule: 0 puts the content's low edge at the
// viewport's, 1 its high edge at the viewport's; a change of 0.01 or less, or NaN, moves nothing. A move raises
// onValueChanged (Unity raises it in the same frame's LateUpdate). Dragging does nothing; nothing is drawn.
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

        public RectTransform content { get { return m_Content; } set { m_Content = value; } }

        /// <summary>Falls back to the ScrollRect's own RectTransform, as Unity's view rect does.</summary>
        public RectTransform viewport
        {
            get { return (m_Viewport != null) ? m_Viewport : RequireRectTransform(); }
            set { m_Viewport = value; }
        }

        public ScrollRectEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        /// <summary>0 = left edges aligned, 1 = right edges aligned.</summary>
        public float horizontalNormalizedPosition
        {
            get { return GetNormalizedPosition(0); }
            set { SetNormalizedPosition(value, 0); }
        }

        /// <summary>0 = bottom edges aligned, 1 = top edges aligned.</summary>
        public float verticalNormalizedPosition
        {
            get { return GetNormalizedPosition(1); }
            set { SetNormalizedPosition(value, 1); }
        }

        /// <summary>How far the content's low edge lies below the viewport's, and how much longer the content is.</summary>
        private float Offset(int axis, out float hidden)
        {
            Rect c = m_Content.rect, v = viewport.rect;
            hidden = axis == 0 ? c.width - v.width : c.height - v.height;
            return axis == 0 ? v.x - c.x - m_Content.localPosition.x : v.y - c.y - m_Content.localPosition.y;
        }

        private float GetNormalizedPosition(int axis)
        {
            if (m_Content == null)
                return 0.0f;
            float offset = Offset(axis, out float hidden);
            return hidden <= 0.0f ? (offset > 0.0f ? 1.0f : 0.0f) : offset / hidden;
        }

        private void SetNormalizedPosition(float value, int axis)
        {
            if (m_Content == null)
                return;
            if (!(System.Math.Abs(value - GetNormalizedPosition(axis)) > 0.01f))
                return;
            float delta = Offset(axis, out float hidden) - value * hidden;

            var position = m_Content.localPosition;
            if (axis == 0) position.x += delta; else position.y += delta;
            m_Content.localPosition = position;

            if (isActiveAndEnabled)
                m_OnValueChanged.Invoke(new Vector2(GetNormalizedPosition(0), GetNormalizedPosition(1)));
        }

        public virtual void OnInitializePotentialDrag(PointerEventData eventData) { }
        public virtual void OnBeginDrag(PointerEventData eventData) { }
        public virtual void OnDrag(PointerEventData eventData) { }
        public virtual void OnEndDrag(PointerEventData eventData) { }
        public virtual void OnScroll(PointerEventData data) { }
    }
}

// Stand-in for UnityEngine.UI.Selectable, Button and Scrollbar: keep interactable, the click event and the bar
// size; nothing is drawn or navigated.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        [SerializeField] private bool m_Interactable = true;

        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

        /// <summary>As Unity's: a click reaches onClick only while the button is active, enabled and interactable.</summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (isActiveAndEnabled && interactable)
                onClick.Invoke();
        }
    }

    public class Scrollbar : Selectable
    {
        [SerializeField] private float m_Size = 0.2f;

        /// <summary>Clamped to 0..1, as in Unity.</summary>
        public float size { get { return m_Size; } set { m_Size = System.Math.Clamp(value, 0.0f, 1.0f); } }
    }
}

/*
 * Makes a UI tab button that reports its TabNumber to a UI_TabControl when clicked, and redraws
 * itself as selected or unselected. ButtonUpdate picks one of three redraw styles from
 * TabChangeMode: swap images, swap sprites, or swap colors.
 */
using UI_Script;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Form_TabButton : UI_Form
{
    /// <summary>
    /// 탭 버튼 번호
    /// </summary>
    public int TabNumber;
     
    /// <summary>
    /// 탭바 제어 스크립트
    /// </summary>
    public UI_TabControl TabControl { get; set; }

    /// <summary>
    /// 탭 버튼
    /// </summary>
    [SerializeField] private UI_EventListener Btn_Tab;

    /// <summary>
    /// 탭 버튼 변경 방식
    /// </summary>
    [SerializeField] private E_TabChangeMode TabChangeMode;

    /// <summary>
    /// Img_Base is used in every mode: it is hidden while selected in Image mode, gets a new sprite
    /// in Sprite mode, and gets a new tint in Color mode.
    /// </summary>
    [SerializeField] private Image Img_Base;

    [Header("[Image Mode]")]
    [SerializeField] private Image Img_Select;

    [Header("[Sprite Mode]")]
    [SerializeField] private Sprite Sprite_Select;
    [SerializeField] private Sprite Sprite_UnSelect;

    [Header("[Color Mode]")]
    [SerializeField] private Color Col_Select = Color.white;
    [SerializeField] private Color Col_UnSelect = Color.white;

    /// <summary>
    /// 탭 변경 방식
    /// </summary>
    private enum E_TabChangeMode : byte
    {
        None = 0,
        Image = 1,
        Sprite = 2,
        Color = 3
    }

    /// <summary>
    /// 탭 버튼 UI 한번만 초기화 해주는 메소드
    /// </summary>
    protected override void OnFirstSequence()
    {
        // TabControl is read when the click happens, not when the handler is added. It can be
        // assigned after setup, and clicks are ignored while it is null.
        Btn_Tab.AddTriggerEvent(EventTriggerType.PointerClick, (BaseEventData sender) =>
        {
            if (this.TabControl != null)
            {
                this.TabControl.TabWork(TabNumber);
            }
        });
    }

    /// <summary>
    /// 탭 버튼 UI 업데이트
    /// </summary>
    /// <param name="value"></param>
    public void ButtonUpdate(bool value)
    {
        // The None mode falls through every case, so nothing is redrawn.
        switch (TabChangeMode)
        {
            // For value true, Img_Select is shown and Img_Base is hidden. Each image is
            // null-checked on its own, so either one may be left unset.
            case E_TabChangeMode.Image:
                if (Img_Select != null)
                {
                    Img_Select.gameObject.SetActive(value);
                }

                if (Img_Base != null)
                {
                    Img_Base.gameObject.SetActive(!value);
                }
                break;
            case E_TabChangeMode.Sprite:
                if (Img_Base == null)
                {
                    break;
                }
                Img_Base.sprite = value ? Sprite_Select : Sprite_UnSelect;
                break;
            case E_TabChangeMode.Color:
                if (Img_Base == null)
                {
                    break;
                }
                // Both colors default to white, so until they are set in the inspector the tab
                // looks the same in both states.
                Img_Base.color = value ? Col_Select : Col_UnSelect;
                break;
        }
    }
}

/*
 * Gives a popup two close controls, a button and a backdrop, that behave the same way: each plays
 * the fail button sound and hides the page. Their handlers are attached once in OnFirstSequence,
 * and the popup has no other logic.
 */
using UI_Script;
using UnityEngine;

public class Page_PopUnitInfo : UI_Page
{
    // --------------------------------------------------------------------------------
    #region UI Element
    [SerializeField] private UI_EventListener   Btn_GoodsTableClose;
    [SerializeField] private UI_EventListener   Btn_GoodsTableClose_Back;
    #endregion

    // --------------------------------------------------------------------------------
    #region Property
    #endregion

    // --------------------------------------------------------------------------------

    protected override void OnFirstSequence()
    {
        // The backdrop behind the panel closes the popup too, so a tap outside the panel dismisses
        // it.
        Btn_GoodsTableClose_Back.AddTriggerEvent((UnityEngine.EventSystems.EventTriggerType.PointerClick), (sender) =>
        {
            MonoSingleton<SoundManager>.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_fail", 0.0f);
            SetActive(false);
        });

        Btn_GoodsTableClose.AddTriggerEvent((UnityEngine.EventSystems.EventTriggerType.PointerClick), (sender) =>
        {
            MonoSingleton<SoundManager>.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_fail", 0.0f);
            SetActive(false);
        });
    }
}

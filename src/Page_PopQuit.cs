/*
 * Quit confirmation pop-up. Yes plays a sound and quits the application, while No and the
 * background close button play the fail sound and hide the page. Each enable plays the pop-up
 * sound.
 */
using PM_Data;
using UI_Script;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using BriroDex;

public class Page_PopQuit : UI_Page
{
    [SerializeField] private UI_EventListener Btn_Yes = null;
    [SerializeField] private UI_EventListener Btn_No = null;
    [SerializeField] private UI_EventListener Btn_Close_Back = null;
    [SerializeField] private Image Img_Icon = null;

    protected override void OnFirstSequence()
    {
        Btn_Yes.AddTriggerEvent(EventTriggerType.PointerUp, sender =>
        {
            SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_basic", 0.0f);

            // Application.Quit has no effect in the Unity editor, so there the page just stays
            // open.
            Application.Quit();
        });

        Btn_No.AddTriggerEvent(EventTriggerType.PointerUp, sender =>
        {
            SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_fail", 0.0f);

            SetActive(false);
        });

        Btn_Close_Back.AddTriggerEvent(EventTriggerType.PointerUp, sender =>
        {
            SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_fail", 0.0f);

            SetActive(false);
        });

        // Added with += instead of assigned, so it runs alongside any enable handler already set.
        OnEnableEvent += (sender) =>
        {
            SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_popup", 0.0f);
        };
    }
}

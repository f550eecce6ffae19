/*
 * Notice pop-up with two close buttons and a button that opens the notification address in the
 * system browser. No address is opened when the data manager has no entry for it. Each enable
 * reruns the description update, and its finish callback resizes the label's height when the label
 * exists.
 */
using PM_Data;
using UI_Script;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using BriroDex;

public class Page_PopNotification : UI_Page
{
    [SerializeField] private UI_EventListener Btn_CloseBack = null;
    [SerializeField] private UI_EventListener Btn_Close = null;
    [SerializeField] private UI_EventListener Btn_Notification = null;
    [SerializeField] private UI_TextListener Label_Desc = null;

    protected override void OnFirstSequence()
    {
        Btn_CloseBack.AddTriggerEvent(EventTriggerType.PointerUp, sender =>
        {
            SetActive(false);
        });
        Btn_Close.AddTriggerEvent(EventTriggerType.PointerUp, sender =>
        {
            SetActive(false);
        });
        Btn_Notification.AddTriggerEvent(EventTriggerType.PointerUp, sender =>
        {
            SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_basic", 0.0f);
            Data_Url Info = DataManager.instance.Get_Url(E_UrlType.Notification);
            if (Info != null)
            {
                Application.OpenURL(Info.Url);
            }
        });

        Label_Desc.Set_UpdateFinish = () =>
        {
            if (Label_Desc.Label == null)
                return;

            SetAutoSize(Label_Desc.Label, MonoWorker.E_ResizeMode.Height);
        };

        OnEnableEvent = sender =>
        {
            // Runs on every enable, so the text and its height are worked out again each time the
            // page opens.
            Label_Desc.Set_Update();
        };
    }
}

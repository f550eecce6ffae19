/*
 * Start-up choice pop-up. OK starts a new client. The save button requests cloud game data and
 * opens the cloud-save patch page only when the request succeeds with the load code. Each enable
 * checks for a save file, stores the result in SaveFileExists, and shows a disabling panel when no
 * file is found.
 */
using PM_Data;
using UI_Script;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using BriroDex;

public class Page_PopNewClient : UI_Page
{
    [SerializeField] private UI_EventListener Btn_OK = null;
    [SerializeField] private UI_EventListener Btn_Save = null;
    [SerializeField] private Transform Panel_Disable = null;

    private bool SaveFileExists = false;

    protected override void OnFirstSequence()
    {
        Btn_OK.AddTriggerEvent(EventTriggerType.PointerUp, sender =>
        {
            GameManager.instance.NewClient();
        });

        Btn_Save.AddTriggerEvent(EventTriggerType.PointerUp, sender =>
        {
            // Uses the flag from the last enable, so until a save file has been found the button
            // does nothing, not even play its sound.
            if (!SaveFileExists)
                return;

            SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_basic", 0.0f);

            DataManager.instance.Req_GameData((Result, Code) =>
            {
                if (Result == NetworkKit.Result.Success && Code == (int)E_CloudSaveResult.Load)
                {
                    PageManager.instance.SetActive_Page(true, E_PageName.PopCloudSave_Patch);
                }
            });
        });

        OnEnableEvent = (sender) =>
        {
            if (DataManager.instance.SaveFileCheck())
            {
                SaveFileExists = true;
                Panel_Disable.gameObject.SetActive(false);
            }
            else
            {
                SaveFileExists = false;
                Panel_Disable.gameObject.SetActive(true);
            }
        };
    }
}

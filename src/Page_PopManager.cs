/*
 * Manager list pop-up driven by galaxy tabs. The tab control calls Set_OpenMenu with a tab index,
 * and the method remembers the last positive index. It fills the list box with that galaxy's
 * managers, or with the global manager list for index 99 and above. The help button opens help
 * entry 1, and each enable shows the list box again.
 */
using BriroDex;
using PM_Data;
using UI_Script;
using UnityEngine;
using UnityEngine.UI;
using Coffee.UIExtensions;
using System.Collections.Generic;

#pragma warning disable 0108
public class Page_PopManager : UI_Page
{
    [SerializeField] private Form_ListBox ListBox = null;
    [SerializeField] private UI_TabControl TabControl = null;
    [SerializeField] private UI_EventListener Btn_Help = null;

    private int LastNumber = 1;

    protected override void OnInitComplete()
    {
        ListBox.IsSyncFomCreate = true;
        ListBox.SyncCount = 0;

        TabControl.TabAction = Set_OpenMenu;

        Btn_Help.AddTriggerEvent(UnityEngine.EventSystems.EventTriggerType.PointerUp, sender =>
        {
            Page_PopHelp Page = PageManager.instance.Get_Page<Page_PopHelp>(E_PageName.PopHelp);
            Page.SetActive(true);
            Page.Set_HelpActive(1, true);
        });

        OnEnableEvent = (sedner) =>
        {
            ListBox.SetActive(true);
        };
    }

    public void Set_OpenMenu(int IDX)
    {
        SetActive(true);
        SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_basic", 0.0f);

        // An index of zero or less keeps the previous tab (initially 1), so a call with 0 reopens
        // whatever was shown last.
        if (0 < IDX)
        {
            LastNumber = IDX;
        }

        if (LastNumber < 99)
        {
            IList<Data_Manager> itemList = DataManager.ManagerData.Get_GalaxyManagerList(LastNumber);
            if (!this.ICollectionCheck(itemList))
                return;

            // Opens tutorial 3 only on galaxy 1, and only when the first manager is still locked,
            // its planet is unlocked, tutorial 2 is cleared and tutorial 3 is not. The list is
            // moved to the top first.
            if (LastNumber == 1
                && itemList[0].Planet.Unlock
                && !itemList[0].Unlock
                && DataManager.UserData.UserInfo.UserTutorial.Tut02_Clear
                && !DataManager.UserData.UserInfo.UserTutorial.Tut03_Clear)
            {
                ListBox.SetFormTopPosition(0);
                PageManager.instance.SetActive_Page(true, E_PageName.Tutorial_003);
            }

            ListBox.Work<Data_Manager, Manager_Form>(itemList);
        }
        else
        {
            ListBox.Work<Data_GlobalManager, Manager_Form>(DataManager.ManagerData.Get_GlobalManagerList());
        }
    }
}

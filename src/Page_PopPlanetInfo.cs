/*
 * Planet list pop-up driven by galaxy tabs. Set_OpenMenu keeps the last positive tab index, loads
 * that galaxy's planets and binds them to planet info forms. On galaxy 1 it opens tutorial 7 when
 * the first planet is unlocked, tutorial 2 is cleared and tutorial 7 is not. The help button opens
 * help entry 0, and each enable shows the list box again.
 */
using UnityEngine;
using UnityEngine.UI;
using UI_Script;
using PM_Data;
using BriroDex;
using System.Collections.Generic;
using UnityEngine.EventSystems;

#pragma warning disable 0108
public class Page_PopPlanetInfo : UI_Page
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
            Page.Set_HelpActive(0, true);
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

        if (0 < IDX)
        {
            LastNumber = IDX;
        }

        IList<Data_Planet> itemList = DataManager.PlanetData.Get_GalaxyPlanetList(LastNumber);
        // A failed check returns here, before itemList[0] is read and before the list box is
        // filled again.
        if (!this.ICollectionCheck(itemList))
            return;

        if (LastNumber == 1
            && itemList[0].Unlock
            && DataManager.UserData.UserInfo.UserTutorial.Tut02_Clear
            && !DataManager.UserData.UserInfo.UserTutorial.Tut07_Clear)
        {
            ListBox.SetFormTopPosition(0);
            PageManager.instance.SetActive_Page(true, E_PageName.Tutorial_007);
        }

        ListBox.Work<Data_Planet, PlanetInfo_Form>(itemList);
    }
}

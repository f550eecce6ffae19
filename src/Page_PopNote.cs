/*
 * Pop-up showing a manager's notes across four tabs. Set_ManagerNote stores the manager, enables
 * tabs according to its desirability level, shows the page and selects tab 1 through the tab
 * control. Set_NoteMenu is the tab control's action and picks the text key for each tab. Both
 * close buttons hide the page, and each finished text update resizes the label's height to fit.
 */
using UnityEngine;
using BriroDex;
using PM_Data;
using UI_Script;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Page_PopNote : UI_Page
{
    [SerializeField] private UI_EventListener Btn_Close = null;
    [SerializeField] private UI_EventListener Btn_CloseBack = null;
    [SerializeField] private UI_TabControl TabControl = null;
    [SerializeField] private UI_TextListener Label_Note = null;

    private Data_ManagerInfo ManagerData = null;

    protected override void OnFirstSequence()
    {
        Btn_Close.AddTriggerEvent(EventTriggerType.PointerUp, sender =>
        {
            SetActive(false);
        });
        Btn_CloseBack.AddTriggerEvent(EventTriggerType.PointerUp, sender =>
        {
            SetActive(false);
        });

        Label_Note.Set_UpdateFinish = () =>
        {
            SetAutoSize(Label_Note.Label, MonoWorker.E_ResizeMode.Height);
        };

        TabControl.TabAction = Set_NoteMenu;
    }

    private void Set_NoteMenu(int Number)
    {
        // With no manager the key becomes 0, and the check below replaces it with the default note
        // text.
        if (ManagerData == null)
        {
            Label_Note.Label_Number = 0;
        }
        else
        {
            // A tab number outside 1 to 4 leaves Label_Number at its previous value.
            switch (Number)
            {
                case 1:
                    Label_Note.Label_Number = (int)ManagerData.Key_TextNote01;
                    break;
                case 2:
                    Label_Note.Label_Number = (int)ManagerData.Key_TextNote02;
                    break;
                case 3:
                    Label_Note.Label_Number = (int)ManagerData.Key_TextNote03;
                    break;
                case 4:
                    Label_Note.Label_Number = (int)ManagerData.Key_TextNote04;
                    break;
            }
        }

        // Covers both a missing manager and a manager whose note key for this tab is 0.
        if (Label_Note.Label_Number == 0)
        {
            Label_Note.Label_Number = (int)Define.E_TextDefine.Text_110145;
        }
    }

    public void Set_ManagerNote(Data_ManagerInfo ManagerInfo)
    {
        ManagerData = ManagerInfo;

        if (ManagerData == null)
        {
            // With no manager only the first tab is enabled, and Set_NoteMenu fills it with the
            // fallback text.
            TabControl.TabActive(1, true);
            TabControl.TabActive(2, false);
            TabControl.TabActive(3, false);
            TabControl.TabActive(4, false);
        }
        else
        {
            // Checks run from the highest threshold down, so the first match wins: above FineMax
            // gives 4, above LittleGoodMax gives 3, above NormalMax gives 2, otherwise 1.
            byte Lv = 1;
            if (TalkValue.FineMax < ManagerData.DesirabilityLv)
                Lv = 4;
            else if (TalkValue.LittleGoodMax < ManagerData.DesirabilityLv)
                Lv = 3;
            else if (TalkValue.NormalMax < ManagerData.DesirabilityLv)
                Lv = 2;
            else
                Lv = 1;

            // Tab n is enabled exactly when n is at most Lv, so each level opens one more note
            // tab, for example Lv 3 opens tabs 1 to 3.
            switch (Lv)
            {
                case 1:
                    TabControl.TabActive(1, true);
                    TabControl.TabActive(2, false);
                    TabControl.TabActive(3, false);
                    TabControl.TabActive(4, false);
                    break;
                case 2:
                    TabControl.TabActive(1, true);
                    TabControl.TabActive(2, true);
                    TabControl.TabActive(3, false);
                    TabControl.TabActive(4, false);
                    break;
                case 3:
                    TabControl.TabActive(1, true);
                    TabControl.TabActive(2, true);
                    TabControl.TabActive(3, true);
                    TabControl.TabActive(4, false);
                    break;
                case 4:
                    TabControl.TabActive(1, true);
                    TabControl.TabActive(2, true);
                    TabControl.TabActive(3, true);
                    TabControl.TabActive(4, true);
                    break;
            }
        }

        SetActive(true);

        TabControl.TabWork(1);
    }
}

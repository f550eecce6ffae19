/*
 * Shows three cloud save slot buttons with each slot's last save time, and runs a
 * confirm-then-save flow for the chosen slot. A slot button stores its number in SelectSlotNumber
 * and opens the confirm panel, whose text formatter reads that field to name the slot. Confirming
 * sends the save request with the same number, and the request's callback swaps to the result
 * panel and, on success, refreshes the slot labels. Each time the page is enabled, both popup
 * panels are closed and the slot labels are rebuilt from the user's save slot info.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using BriroDex;
using UI_Script;

//==================================================
//클라우드 저장슬롯
//==================================================
public class Page_CloudSave : UI_Page
{
    [SerializeField] private UI_EventListener Btn_CloseBack;
    [SerializeField] private UI_EventListener Btn_Close;
    [SerializeField] private UI_EventListener Btn_Slot01;
    [SerializeField] private UI_EventListener Btn_Slot02;
    [SerializeField] private UI_EventListener Btn_Slot03;
    [SerializeField] private RectTransform Icon_Slot01;
    [SerializeField] private RectTransform Icon_Slot02;
    [SerializeField] private RectTransform Icon_Slot03;
    [SerializeField] private Text Label_Slot01;
    [SerializeField] private Text Label_Slot02;
    [SerializeField] private Text Label_Slot03;

    [SerializeField] [Header("팝업 정보")]
    private Transform Panel_Save;
    [SerializeField] private UI_TextListener Label_SaveInfo;
    [SerializeField] private UI_EventListener Btn_Save;
    [SerializeField] private UI_EventListener Btn_Cancel;

    [SerializeField] private Transform Panel_Success;
    [SerializeField] private UI_EventListener Btn_Success;
    [SerializeField] private UI_TextListener Label_SuccessInfo;

    /// <summary>
    /// These are text IDs for the slot names and result messages; in the formatter below, slot 1 is
    /// named by SlotAuto, slot 2 by Slot01 and slot 3 by Slot02.
    /// </summary>
    [SerializeField] private int SlotAuto = 251083;
    [SerializeField] private int Slot01 = 251084;
    [SerializeField] private int Slot02 = 251085;
    [SerializeField] private int SaveSuccess = 251093;
    [SerializeField] private int SaveFail = 251095;


    //선택한 슬롯번호
    byte SelectSlotNumber = 1;


    protected override void OnFirstSequence()
    {
        //--------------------------------------------------

        Btn_CloseBack.AddTriggerEvent(EventTriggerType.PointerClick, sender => {

            this.SetActive(false);

        });

        Btn_Close.AddTriggerEvent(EventTriggerType.PointerClick, sender => {

            this.SetActive(false);

        });

        // The three buttons map to slot numbers 1 to 3, which are the only values this class ever
        // stores in SelectSlotNumber.
        Btn_Slot01.AddTriggerEvent(EventTriggerType.PointerClick, sender => {

            CloudSave(1);

        });

        Btn_Slot02.AddTriggerEvent(EventTriggerType.PointerClick, sender => {

            CloudSave(2);

        });

        Btn_Slot03.AddTriggerEvent(EventTriggerType.PointerClick, sender => {

            CloudSave(3);

        });


        // Formatter for the confirm text: the selected slot's name fills placeholder {0} of the
        // label's template, so slot 2, for example, looks up Slot01's text. UseLocalText picks the
        // LabelManager table instead of DataManager's. A slot number outside 1 to 3 leaves the
        // name empty.
        Label_SaveInfo.Set_CustomText = (Number, Text) => {

            string slotName = string.Empty;

            if (Label_SaveInfo.UseLocalText)
            {
                switch (SelectSlotNumber)
                {
                    case 1:
                        slotName = MonoSingleton<LabelManager>.instance.Get_LocalText(SlotAuto);
                        break;

                    case 2:
                        slotName = MonoSingleton<LabelManager>.instance.Get_LocalText(Slot01);
                        break;

                    case 3:
                        slotName = MonoSingleton<LabelManager>.instance.Get_LocalText(Slot02);
                        break;
                }
            }
            else
            {
                switch (SelectSlotNumber)
                {
                    case 1:
                        slotName = DataManager.instance.Get_Text(SlotAuto);
                        break;

                    case 2:
                        slotName = DataManager.instance.Get_Text(Slot01);
                        break;

                    case 3:
                        slotName = DataManager.instance.Get_Text(Slot02);
                        break;
                }
            }

            return string.Format(Text, slotName);
        };

        Btn_Save.AddTriggerEvent(EventTriggerType.PointerClick, sender => {

            // Whatever the outcome it reports, the callback hides the confirm panel and shows the
            // result panel, so the user gets a message to dismiss.
            DataManager.UserData.Req_SaveGameData(SelectSlotNumber, (Result, Code) => {

                Panel_Save.gameObject.SetActive(false);
                Panel_Success.gameObject.SetActive(true);


                // Only a successful network result together with code 1 counts as saved; any other
                // combination shows the failure text and leaves the slot labels as they were.
                if (Result == NetworkKit.Result.Success && Code == 1)
                {
                    Label_SuccessInfo.Label_Number = SaveSuccess;
                    UpdateSlotInfo();
                }
                else
                {
                    Label_SuccessInfo.Label_Number = SaveFail;
                }
            });
        });

        Btn_Cancel.AddTriggerEvent(EventTriggerType.PointerClick, sender => {

            Panel_Save.gameObject.SetActive(false);

        });

        // Dismissing the result closes both panels and returns to the slot list.
        Btn_Success.AddTriggerEvent(EventTriggerType.PointerClick, sender => {

            Panel_Save.gameObject.SetActive(false);
            Panel_Success.gameObject.SetActive(false);

        });






        OnEnableEvent = x => {


            // Both popups are reset so that a panel left open when the page was last hidden does
            // not reappear.
            Panel_Save.gameObject.SetActive(false);
            Panel_Success.gameObject.SetActive(false);

            // Opens the tutorial page on top unless this instance is the patch variant of the
            // popup or that tutorial step is already cleared.
            if (IsPageName != E_PageName.PopCloudSave_Patch && !DataManager.UserData.UserInfo.UserTutorial.Tut12_Clear)
            {
                MonoSingleton<PageManager>.instance.SetActive_Page(true, E_PageName.Tutorial_012);
            }

            UpdateSlotInfo();
        };
    }
    //--------------------------------------------------

    private void CloudSave(byte SlotNumber)
    {
        // The number is stored before Set_Update is called, because the formatter assigned in
        // OnFirstSequence reads this field when building the slot name.
        SelectSlotNumber = SlotNumber;

        Panel_Save.gameObject.SetActive(true);
        Panel_Success.gameObject.SetActive(false);

        Label_SaveInfo.Set_Update();
    }



    private void UpdateSlotInfo()
    {
        // When Date2KNullCheck returns true for a slot's time, the slot is shown as empty, with
        // its icon hidden and its label cleared. Otherwise the time is shown on two lines:
        // two-digit year, month and day, then 24-hour hours, minutes and seconds. Slots 2 and 3
        // follow the same pattern.
        if (Date2KNullCheck(DataManager.UserData.SaveSlotInfo.Slot01_Time))
        {
            Icon_Slot01.gameObject.SetActive(false);
            Label_Slot01.text = string.Empty;
        }
        else
        {
            Icon_Slot01.gameObject.SetActive(true);
            Label_Slot01.text = DataManager.UserData.SaveSlotInfo.Slot01_Time.Value.ToString("yyMMdd\nHHmmss");
        }

        if (Date2KNullCheck(DataManager.UserData.SaveSlotInfo.Slot02_Time))
        {
            Icon_Slot02.gameObject.SetActive(false);
            Label_Slot02.text = string.Empty;
        }
        else
        {
            Icon_Slot02.gameObject.SetActive(true);
            Label_Slot02.text = DataManager.UserData.SaveSlotInfo.Slot02_Time.Value.ToString("yyMMdd\nHHmmss");
        }

        if (Date2KNullCheck(DataManager.UserData.SaveSlotInfo.Slot03_Time))
        {
            Icon_Slot03.gameObject.SetActive(false);
            Label_Slot03.text = string.Empty;
        }
        else
        {
            Icon_Slot03.gameObject.SetActive(true);
            Label_Slot03.text = DataManager.UserData.SaveSlotInfo.Slot03_Time.Value.ToString("yyMMdd\nHHmmss");
        }
    }
}

/*
 * Lets the user load game data from one of three cloud save slots. Opening the page locks autosave
 * and labels each slot by its save time. Clicking a slot that Date2KNullCheck does not report
 * empty stores its number and opens a confirmation popup that names the slot. Confirming sends the
 * load request, and the result panel then shows either a success text, after which the application
 * quits, or a failure text. SelectSlotNumber is the state shared by the slot click, the popup text
 * formatter and the load request.
 */
using NetworkKit;
using UI_Script;
using UnityEngine;
using UnityEngine.EventSystems;
using BriroDex;

public class Page_CloudLoad : UI_Page
{
    [SerializeField]
    private UI_EventListener Btn_CloseBack;
    [SerializeField]
    private UI_EventListener Btn_Close;
    [SerializeField]
    private UI_EventListener Btn_Slot01;
    [SerializeField]
    private UI_EventListener Btn_Slot02;
    [SerializeField]
    private UI_EventListener Btn_Slot03;
    [SerializeField]
    private RectTransform Icon_Slot01;
    [SerializeField]
    private RectTransform Icon_Slot02;
    [SerializeField]
    private RectTransform Icon_Slot03;
    [SerializeField]
    private UnityEngine.UI.Text Label_Slot01;
    [SerializeField]
    private UnityEngine.UI.Text Label_Slot02;
    [SerializeField]
    private UnityEngine.UI.Text Label_Slot03;

    [Header("팝업 정보")]
    [SerializeField]
    private Transform Panel_Load;
    [SerializeField]
    private UI_TextListener Label_LoadInfo;
    [SerializeField]
    private UI_EventListener Btn_Load;
    [SerializeField]
    private UI_EventListener Btn_Cancel;
    [SerializeField]
    private Transform Panel_Success;
    [SerializeField]
    private UI_EventListener Btn_Success;
    [SerializeField]
    private UI_TextListener Label_SuccessInfo;

    /// <summary>
    /// Slot to load, 1 to 3. CloudLoad sets it before the confirmation popup opens.
    /// </summary>
    byte SelectSlotNumber = 1;

    protected override void OnFirstSequence()
    {
        Btn_CloseBack.AddTriggerEvent(EventTriggerType.PointerClick, delegate
        {
            SetActive(false);
        });
        Btn_Close.AddTriggerEvent(EventTriggerType.PointerClick, delegate
        {
            SetActive(false);
        });
        Btn_Slot01.AddTriggerEvent(EventTriggerType.PointerClick, delegate
        {
            // A slot shown empty (no save time, or one before 2000) cannot be chosen, so the confirm
            // popup never opens for it.
            if (!Date2KNullCheck(BriroDex.DataManager.UserData.SaveSlotInfo.Slot01_Time))
                CloudLoad(1);
        });
        Btn_Slot02.AddTriggerEvent(EventTriggerType.PointerClick, delegate
        {
            if (!Date2KNullCheck(BriroDex.DataManager.UserData.SaveSlotInfo.Slot02_Time))
                CloudLoad(2);
        });
        Btn_Slot03.AddTriggerEvent(EventTriggerType.PointerClick, delegate
        {
            if (!Date2KNullCheck(BriroDex.DataManager.UserData.SaveSlotInfo.Slot03_Time))
                CloudLoad(3);
        });

        // Fills the {0} in the popup's text with the selected slot's name text; a slot number
        // outside 1 to 3 inserts an empty string.
        Label_LoadInfo.Set_CustomText = delegate (int Number, string Text)
        {
            string Value = string.Empty;
            switch (SelectSlotNumber)
            {
                case 1:
                    Value = MonoSingleton<DataManager>.instance.Get_Text(251083);
                    break;
                case 2:
                    Value = MonoSingleton<DataManager>.instance.Get_Text(251084);
                    break;
                case 3:
                    Value = MonoSingleton<DataManager>.instance.Get_Text(251085);
                    break;
            }
            return string.Format(Text, Value);
        };
        // The callback hides the confirmation and shows the result panel whatever the outcome. It
        // counts as success only when the result is Success and the code is 1.
        Btn_Load.AddTriggerEvent(EventTriggerType.PointerClick, delegate
        {
            BriroDex.DataManager.UserData.Req_LoadGameData(SelectSlotNumber, delegate (Result Result, int Code)
            {
                Panel_Load.gameObject.SetActive(false);
                Panel_Success.gameObject.SetActive(true);
                if (Result == Result.Success && Code == 1)
                {
                    Label_SuccessInfo.Label_Number = 251094;
                    // InGame is cleared before Application.Quit. In the Unity editor, Quit has no
                    // effect, so there the success text stays on screen.
                    MonoSingleton<GameManager>.instance.InGame = false;
                    Application.Quit();
                }
                else
                {
                    Label_SuccessInfo.Label_Number = 251096;
                }
            });
        });
        Btn_Cancel.AddTriggerEvent(EventTriggerType.PointerClick, delegate
        {
            Panel_Load.gameObject.SetActive(false);
        });
        Btn_Success.AddTriggerEvent(EventTriggerType.PointerClick, delegate
        {
            Panel_Load.gameObject.SetActive(false);
            Panel_Success.gameObject.SetActive(false);
        });

        // Assigned with =, so these replace any earlier enable and disable handlers instead of
        // adding to them.
        OnEnableEvent = delegate
        {
            Panel_Load.gameObject.SetActive(false);
            Panel_Success.gameObject.SetActive(false);
            // Autosave stays locked while this page is open, so it cannot overwrite a slot
            // mid-load. It is released when the page itself is closed.
            MonoSingleton<DataManager>.instance.AutoSaveLock = true;
            UpdateSlotInfo();
        };
        OnDisableEvent = delegate
        {
            // activeSelf is checked so that only closing the page's own object releases the lock.
            // Disabling a parent leaves activeSelf true, and the lock stays on.
            if (!gameObject.activeSelf)
                MonoSingleton<DataManager>.instance.AutoSaveLock = false;
        };
    }

    /// <summary>
    /// The slot is stored before Set_Update so the formatter reads the new number and not the
    /// previous one.
    /// </summary>
    private void CloudLoad(byte SlotNumber)
    {
        SelectSlotNumber = SlotNumber;
        Panel_Load.gameObject.SetActive(true);
        Panel_Success.gameObject.SetActive(false);
        Label_LoadInfo.Set_Update();
    }

    /// <summary>
    /// A slot that Date2KNullCheck reports empty gets no icon and an empty label; otherwise the
    /// label shows its time on two lines, two-digit year, month and day over hour, minute and
    /// second. .Value is read only in that branch.
    /// </summary>
    private void UpdateSlotInfo()
    {
        if (Date2KNullCheck(BriroDex.DataManager.UserData.SaveSlotInfo.Slot01_Time) == true)
        {
            Icon_Slot01.gameObject.SetActive(false);
            Label_Slot01.text = string.Empty;
        }
        else
        {
            Icon_Slot01.gameObject.SetActive(true);
            Label_Slot01.text = BriroDex.DataManager.UserData.SaveSlotInfo.Slot01_Time.Value.ToString("yyMMdd\nHHmmss");
        }

        if (Date2KNullCheck(BriroDex.DataManager.UserData.SaveSlotInfo.Slot02_Time) == true)
        {
            Icon_Slot02.gameObject.SetActive(false);
            Label_Slot02.text = string.Empty;
        }
        else
        {
            Icon_Slot02.gameObject.SetActive(true);
            Label_Slot02.text = BriroDex.DataManager.UserData.SaveSlotInfo.Slot02_Time.Value.ToString("yyMMdd\nHHmmss");
        }

        if (Date2KNullCheck(BriroDex.DataManager.UserData.SaveSlotInfo.Slot03_Time) == true)
        {
            Icon_Slot03.gameObject.SetActive(false);
            Label_Slot03.text = string.Empty;
        }
        else
        {
            Icon_Slot03.gameObject.SetActive(true);
            Label_Slot03.text = BriroDex.DataManager.UserData.SaveSlotInfo.Slot03_Time.Value.ToString("yyMMdd\nHHmmss");
        }
    }
}

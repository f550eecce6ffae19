/*
 * Shows one costume slot for a manager and lets the player select or buy it. Set_ManagerInfo reads
 * the manager data and decides whether the slot is undefined, owned or for sale, then switches the
 * image, material, select panel and price panel to match. A click plays a fail sound, reports the
 * slot through SelectEvent, or opens the buy popup. After a successful purchase the slot is marked
 * owned and saved, UpdateEvent fires and Ani_Unlock plays; its animation event then shows the
 * owned look and fires SelectEvent. ScrollInfo must be set before the first sequence runs, because
 * it is handed to the button then.
 */
using PM_Data;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Costume_Form : UI_Script.UI_Form
{
    [SerializeField]
    private UI_Script.UI_EventListener Btn_Costume = null;
    [SerializeField]
    private Image Img_Costume = null;
    [SerializeField]
    private Material Mat_Unlock = null;

    [SerializeField]
    private GameObject Panel_Select = null;

    [SerializeField]
    private GameObject Panel_Point = null;
    [SerializeField]
    private Text Label_Point = null;
    [SerializeField]
    private Image Img_Point = null;

    [SerializeField]
    private UI_SpriteAnimator Ani_Unlock = null;

    //------------------------------------
    private bool IsDefine = false;
    /// <summary>
    /// True when the player owns this costume; slots with IDX 0 and 1 always count as owned once
    /// the manager is unlocked.
    /// </summary>
    private bool IsMyHave = false;
    private Data_ManagerInfo ManagerInfo = null;

    [HideInInspector]
    public ScrollRect ScrollInfo = null;
    [HideInInspector]
    public System.Action<int> SelectEvent = null;
    [HideInInspector]
    public System.Action UpdateEvent = null;
    //------------------------------------

    protected override void OnFirstSequence()
    {
        if(Ani_Unlock != null)
        {
            Ani_Unlock.gameObject.SetActive(false);
            // Runs partway through the unlock animation, so the owned look and the selection
            // appear only after a purchase has been animated.
            Ani_Unlock.AddEvent(5, (AniObj) =>
            {
                Set_Unlock();
                SelectEvent?.Invoke(IDX);
            });
        }
        
        if (Btn_Costume == null)
            return;
        Btn_Costume.AddScrollRectEvent(ScrollInfo);
        Btn_Costume.AddClickEvent((sender) =>
        {
            if (false == IsDefine)
            {
                SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_fail", 0f);
                return;
            }

            if (true == IsMyHave)
            {
                SelectEvent?.Invoke(IDX);
                return;
            }

            var Page = UI_Script.PageManager.instance.Get_Page<Page_PopBuy>(UI_Script.E_PageName.PopBuy);
            if (Page == null)
                return;

            SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_popup", 0f);
            // Reassigned on every click, so the popup reports back to the slot that opened it most
            // recently.
            Page.BuySuccessEvent = () =>
             {
                 BriroDex.DataManager.UserData.Req_AutoSaveGameData((e, i) => { });
                 // Once this is true, a second click selects the costume instead of reopening the
                 // buy popup.
                 IsMyHave = true;
                 UpdateEvent?.Invoke();

                 var Page_Unlock = UI_Script.PageManager.instance.Get_Page<Page_PopManager>(UI_Script.E_PageName.PopManager);
                 if (Ani_Unlock != null) Ani_Unlock.Play();
             };
            Page.Open_Costume(ManagerInfo, (byte)IDX);
        });

        // Stops Ani_Unlock each time the form is enabled again, so an unlock animation does not
        // carry over into a later showing.
        OnEnableEvent = (sender) =>
        {
            if (Ani_Unlock != null) Ani_Unlock.Stop();
        };
    }

    /// <summary>
    /// Selection is stored only as the active flag of Panel_Select; without that panel it reads
    /// false and setting it does nothing.
    /// </summary>
    public bool IsSelect
    {
        get
        {
            if (Panel_Select == null)
                return false;
            return Panel_Select.activeSelf;
        }

        set
        {
            if (Panel_Select != null)
                Panel_Select.SetActive(value);
        }
    }

    //------------------------------------

    public void Set_ManagerInfo(Data_ManagerInfo ManagerData)
    {
        // Null data leaves the slot exactly as it was.
        if (ManagerData == null)
            return;

        ManagerInfo = ManagerData;
        // A locked manager shows the lock sprite with Mat_Unlock and hides both panels, whatever
        // the slot's IDX.
        if (ManagerData.Unlock == false)
        {
            IsDefine = false;
            IsMyHave = false;
            Set_ManagerLock();
            Set_CostumeLock();
        }
        else
        {
            // Clears any Mat_Unlock left over from a locked state before the costume sprite is
            // shown.
            Img_Costume.material = null;
            // IDX is padded to two digits, so IDX 3 looks for the tag followed by _costume03.
            Set_Costume(ManagerInfo.Tag_ResManager + "_costume" + IDX.ToString().PadLeft(2, '0'));
            IsMyHave = Get_CheckCostume(ManagerData.DicCostume);
            if (IsMyHave == true)
                Set_Unlock();
            else
                Set_Lock();
        }
    }

    private DataKit.MaskBool Get_CheckCostume(SortedList<byte, DataKit.MaskBool> DicCostume)
    {
        // The first two slots need no purchase and count as owned whatever the dictionary holds.
        if (IDX < 2)
            return true;

        if (DicCostume == null)
            return false;

        if (DicCostume.ContainsKey((byte)IDX))
            return DicCostume[(byte)IDX];

        return false;
    }

    private bool Set_Costume(string SpriteName)
    {
        // Global managers share one atlas; other managers use an atlas whose name ends with the
        // galaxy key of their planet.
        var AtlasName = ManagerInfo.IsGlobal ? "UI_ManagerCostume_Global" : "UI_ManagerCostume_G0" + (ManagerInfo as Data_Manager).Planet.Key_Galaxy;
        var Sprite = UI_Script.SpritePackManager.instance.Get_Item(AtlasName, SpriteName);
        if (Sprite == null)
            Set_CostumeLock();
        else
            Img_Costume.sprite = Sprite;

        // Also records whether the slot is defined, which gates all click handling.
        return IsDefine = Sprite != null;
    }

    private void Set_CostumeLock()
    {
        Img_Costume.sprite = UI_Script.SpritePackManager.instance.Get_Item("UI_Default", "ui_custume_lock");
    }

    private void Set_ManagerLock()
    {
        Img_Costume.material = Mat_Unlock;
        Panel_Select.SetActive(false);
        Panel_Point.SetActive(false);
    }

    private void Set_Lock()
    {
        Panel_Select.SetActive(false);

        // Slots 0 and 1 are never for sale, so the price panel stays hidden for them.
        if (1 < IDX)
        {
            var Cost = BriroDex.DataManager.StoreData.Get_Store_Costume((int)ManagerInfo.IDX, IDX);
            Panel_Point.SetActive(Cost != null);

            string IconName = string.Empty;
            if (Cost != null)
            {
                switch (Cost.CostType)
                {
                    case E_CostType.Crystal: IconName = "ui_store_crystal"; break;
                    case E_CostType.Gas: IconName = "ui_store_gas"; break;
                    case E_CostType.Cube: IconName = "ui_store_cube2"; break;
                    // Unknown cost types, and a missing store entry below, fall back to the
                    // generic point icon.
                    default: IconName = "ui_store_point"; break;
                }
            }
            else
            {
                IconName = "ui_store_point";
            }

            Img_Point.sprite = UI_Script.SpritePackManager.instance.Get_Item("UI_Default", IconName);
            // Without a store entry there is no price; the panel is already hidden in that case.
            Label_Point.text = Cost == null ? string.Empty : Cost.Cost.ToString();
        }
        else
        {
            Panel_Point.SetActive(false);
        }
    }

    private void Set_Unlock()
    {
        // The select marker appears only on the costume the manager currently wears.
        Panel_Select.SetActive(ManagerInfo.Key_SelectCostume == IDX);
        Panel_Point.SetActive(false);
    }
}

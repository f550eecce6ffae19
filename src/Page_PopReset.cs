/*
 * Reset confirmation pop-up for a store item. Open accepts only remote-type items, stores the
 * item, shows the page, and picks the subject, description and subject colour from the reset type.
 * While the page is enabled, a coroutine refreshes the cost label every 0.25 seconds. Yes buys the
 * stored item and closes the page, and BuySuccessEvent is raised only on a successful result.
 */
using UnityEngine;
using UnityEngine.UI;
using UI_Script;
using PM_Data;
using BriroDex;
using System.Collections;
using System.Collections.Generic;
using NetworkKit;

public class Page_PopReset : UI_Page
{
    [SerializeField] private UI_TextListener Label_Subject = null;
    [SerializeField] private UI_TextListener Label_Desc = null;

    [SerializeField] private Color Col_Reset_Positive = default;
    [SerializeField] private Color Col_Reset_Negative = default;

    [SerializeField] private Text Label_Cost = null;

    [SerializeField] private UI_EventListener Btn_Yes = null;
    [SerializeField] private UI_EventListener Btn_No = null;
    [SerializeField] private UI_EventListener Btn_Close_Back = null;

    private Data_Store StoreInfo = null;

    public System.Action BuySuccessEvent;

    protected override void OnFirstSequence()
    {
        if (Btn_Yes != null)
        {
            Btn_Yes.AddTriggerEvent(UnityEngine.EventSystems.EventTriggerType.PointerUp, sender =>
            {
                // Uses StoreInfo from the last Open. The page closes right away, and BuyEvent
                // handles the outcome.
                BriroDex.DataManager.StoreData.Buy_Item(StoreInfo, BuyEvent);
                SetActive(false);

                SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_basic", 0.0f);
            });
        }

        if (Btn_No != null)
        {
            Btn_No.AddTriggerEvent(UnityEngine.EventSystems.EventTriggerType.PointerUp, sender =>
            {
                SetActive(false);
                SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_fail", 0.0f);
            });
        }
        if (Btn_Close_Back != null)
        {
            Btn_Close_Back.AddTriggerEvent(UnityEngine.EventSystems.EventTriggerType.PointerUp, sender =>
            {
                SetActive(false);
                SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_fail", 0.0f);
            });
        }

        OnEnableEvent = sneder =>
        {
            // Started on each enable and stopped on disable, so the label refreshes only while the
            // page is shown.
            StartCoroutine(ref UPDATE_INFO, CO_UPDATE_INFO(), false);
        };

        OnDisableEvent = sender =>
        {
            StopCoroutine(ref UPDATE_INFO);
        };
    }

    public void Open(Data_Store Store)
    {
        if (Store == null)
            return;

        if ((Define.E_ItemType)Store.ItemType != Define.E_ItemType.Remote)
            return;

        StoreInfo = Store;

        SetActive(true);

        // Key_Target holds the reset type. Any other value leaves the labels and colour from the
        // previous Open.
        switch ((Define.E_ResetType)(int)StoreInfo.Key_Target)
        {
            case Define.E_ResetType.Positive:
                Label_Desc.Label_Number = (int)Define.E_TextDefine.Text_160109;
                Label_Subject.Label_Number = (int)Define.E_TextDefine.Text_160108;
                Label_Subject.Label.color = Col_Reset_Positive;
                break;
            case Define.E_ResetType.Negative:
                Label_Desc.Label_Number = (int)Define.E_TextDefine.Text_160113;
                Label_Subject.Label_Number = (int)Define.E_TextDefine.Text_160112;
                Label_Subject.Label.color = Col_Reset_Negative;
                break;
        }


    }

    /// <summary>
    /// A single wait object shared by every loop pass, so no new one is made each tick.
    /// </summary>
    WaitForSeconds _wfs = new WaitForSeconds(0.25f);
    private IEnumerator UPDATE_INFO;
    private IEnumerator CO_UPDATE_INFO()
    {
        while (true)
        {
            // Reads the collected gas amount again on each tick, so the label follows changes
            // while the page is open.
            Label_Cost.text = G_Common.Get_BigIntText(DataManager.UserData.UserInfo.UserGoods.GasCollect.ToChar(), 1, 1);
            yield return _wfs;
        }
    }


    private void BuyEvent(bool Result)
    {
        // A failed purchase raises nothing, so listeners hear only about success.
        if (Result == false)
            return;

        BuySuccessEvent?.Invoke();
    }
}

/*
 * Shows the store popup as one of four tabs chosen by number. The first three tabs fill the shared
 * list box with store entries filtered by cost type. The fourth tab shows a reset panel with
 * entries of the reset item type and a label with the user's collected gas. The tab control calls
 * Set_OpenMenu with the tab index, and the help button opens the help page with Set_HelpActive(2).
 * While the fourth tab is open, a coroutine rewrites the cost label every quarter second; choosing
 * another tab or disabling the page stops it.
 */
using PM_Data;
using System.Collections;
using UI_Script;
using UnityEngine;
using UnityEngine.UI;

public class Page_PopStore : UI_Page
{
    // --------------------------------------------------------------------------------

    [SerializeField] private Form_ListBox       ListBox;
    [SerializeField] private UI_TabControl      TabControl;
    [SerializeField, Header("안내 패널")]
    private RectTransform Panel_Default;
    [SerializeField] private RectTransform      Panel_Reset;
    [SerializeField] private Text               Label_RestCost;
    [SerializeField] private Image              Img_RestIcon;
    [SerializeField] private UI_EventListener   Btn_Help;

    // --------------------------------------------------------------------------------

    private IEnumerator                             UPDATE_INFO;

    /// <summary>
    /// Last chosen tab, starting at 1. A call with an index of zero or less keeps it, so
    /// Set_OpenMenu(0) reopens whatever tab was last shown, which is the first tab on a fresh page.
    /// </summary>
    private int                                     LastNumber = 1;

    /// <summary>
    /// One cached wait, reused by every pass of CO_UPDATE_INFO, so the refresh loop does not build
    /// a new wait object each quarter second.
    /// </summary>
    private WaitForSeconds                          _wfs = new WaitForSeconds(0.25f);

    // --------------------------------------------------------------------------------

    protected override void OnInitComplete()
    {
        ListBox.IsSyncFomCreate = true;
        ListBox.SyncCount       = 0;
        // Tab clicks go through Set_OpenMenu, the same public entry other code can call to open
        // the store on a given tab.
        TabControl.TabAction    = Set_OpenMenu;
        Btn_Help.AddTriggerEvent((UnityEngine.EventSystems.EventTriggerType.PointerClick), (sender) =>
        {
            Page_PopHelp _help = MonoSingleton<PageManager>.instance.Get_Page<Page_PopHelp>(E_PageName.PopHelp);
            _help.SetActive(true);
            _help.Set_HelpActive(2);
        });

        OnEnableEvent       = (sender) =>
        {
            ListBox.SetActive(true);
        };

        OnDisableEvent      = (sender) =>
        {
            // Stops the gas label refresh so it does not keep running while the page is hidden.
            StopCoroutine(ref UPDATE_INFO);
        };
    }

    #region Get
    #endregion

    #region Set
    public void Set_OpenMenu(int IDX)
    {
        SetActive(true);

        MonoSingleton<SoundManager>.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_basic", 0.0f);

        // Only positive indexes replace the remembered tab; for example, Set_OpenMenu(4) followed
        // by Set_OpenMenu(0) shows tab 4 again.
        if (0 < IDX)
            LastNumber = IDX;

        // Hides the reset and buy popups that may still be open from the previous tab before the
        // list is rebuilt.
        MonoSingleton<PageManager>.instance.SetActive_Page(false, E_PageName.PopReset, E_PageName.PopBuy);

        // An index above 4 is stored but matches no case, so the panels and list stay as they
        // were, and the check below still stops the refresh.
        switch(LastNumber)
        {
            case 1: // 광고 보고 가스
                {
                    Panel_Default.gameObject.SetActive(true);
                    Panel_Reset.gameObject.SetActive(false);
                    ListBox.Work<Data_Store, Store_Form>(BriroDex.DataManager.StoreData.Get_StoreList(E_CostType.Gold));
                }
                break;
            case 2: // 보석
                {
                    Panel_Default.gameObject.SetActive(true);
                    Panel_Reset.gameObject.SetActive(false);
                    ListBox.Work<Data_Store, Store_Form>(BriroDex.DataManager.StoreData.Get_StoreList(E_CostType.Cube));
                }
                break;
            case 3: // 복귀 보상
                {
                    Panel_Default.gameObject.SetActive(true);
                    Panel_Reset.gameObject.SetActive(false);
                    ListBox.Work<Data_Store, Store_Form>(BriroDex.DataManager.StoreData.Get_StoreList(E_CostType.Gas));
                }
                break;
            case 4: // 재환생
                {
                    Panel_Default.gameObject.SetActive(false);
                    Panel_Reset.gameObject.SetActive(true);
                    // Filled here so the label is correct at once, before the coroutine's first
                    // pass.
                    Label_RestCost.text = G_Common.Get_BigIntText(BriroDex.DataManager.UserData.UserInfo.UserGoods.GasCollect.ToChar());
                    ListBox.Work<Data_Store, Store_Form>(BriroDex.DataManager.StoreData.Get_StoreList(E_ItemType.Reset));

                    // If tutorial step 9 is not cleared yet, the list is scrolled to its top form
                    // and the ninth tutorial page is shown over it.
                    if(!BriroDex.DataManager.UserData.UserInfo.UserTutorial.Tut09_Clear)
                    {
                        ListBox.SetFormTopPosition(0);
                        MonoSingleton<PageManager>.instance.SetActive_Page(true, E_PageName.Tutorial_009);
                    }
                }
                break;
        }

        // Only tab 4 shows the gas label, so the refresh runs there and is stopped for every other
        // tab.
        if (LastNumber != 4)
            StopCoroutine(ref UPDATE_INFO);
        else
            StartCoroutine(ref UPDATE_INFO, CO_UPDATE_INFO());
    }
    #endregion

    /// <summary>
    /// Loops until stopped, reformatting the collected gas as big-number text every 0.25 seconds so
    /// the label tracks gas gained while the tab is open.
    /// </summary>
    private IEnumerator CO_UPDATE_INFO()
    {
        while(true)
        {
            Label_RestCost.text = G_Common.Get_BigIntText(BriroDex.DataManager.UserData.UserInfo.UserGoods.GasCollect.ToChar());
            yield return _wfs;
        }
    }
}

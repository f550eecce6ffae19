/*
 * Runs the title screen. On enable it loads the game tables and then the user data through
 * GameManager, and when loading ends, whether it succeeds or fails, it turns the logo off and
 * shows the title panel. A click on the title button enters the game only after loading has marked
 * the page ready; it then starts the game systems and removes this page. The title image is picked
 * from the serialized list by the user's stored country code, with the international sprite as the
 * fallback.
 */
using NetworkKit;
using System;
using System.Collections;
using UI_Script;
using UnityEngine;
using UnityEngine.UI;
using BriroDex;

public class Page_Title : UI_Page
{
    // --------------------------------------------------------------------------------

    [SerializeField] private Image                  Img_Title;
    [SerializeField] private Sprite                 Img_International;
    [SerializeField] private TitleInfo[]            Titles;

    [SerializeField] private RectTransform          Panel_Title;
    [SerializeField] private UI_EventListener       Btn_Title;

    // --------------------------------------------------------------------------------

    private IEnumerator                 ONTITLE;

    /// <summary>
    /// True once loading has finished; reset to false on every enable so a click during loading is
    /// ignored.
    /// </summary>
    private bool                        IsReady;
    /// <summary>
    /// Stops a second click from entering the game twice; nothing resets it, so each instance
    /// accepts one click.
    /// </summary>
    private bool                        OneClick;

    [SerializeField] private int        CautionNumber;
    [SerializeField] private int        LoadingNumber;
    // --------------------------------------------------------------------------------

    protected override void OnInitComplete()
    {

    }

    protected override void OnFirstSequence()
    {
        // Clearing the sprite first lets Set_TitleImage detect, by a null sprite, that no title
        // matched the country.
        if (Img_Title != null)
            Img_Title.sprite = null;

        Set_TitleImage();

        if (Panel_Title != null)
            Panel_Title.gameObject.SetActive(false);

        Btn_Title.AddTriggerEvent((UnityEngine.EventSystems.EventTriggerType.PointerClick), EVENT_CLICK);

        OnDisableEvent  = (value) =>
        {
            StopCoroutine(ref ONTITLE);
        };

        OnEnableEvent   = (value) =>
        {
            GameLoad();
        };
    }

    #region Get

    #endregion

    #region Set
    private void EVENT_CLICK(UnityEngine.EventSystems.BaseEventData value)
    {
        if (!IsReady || OneClick)
            return;

        OneClick        = true;
        SetActive(false);

        MonoSingleton<GameManager>.instance.EnterGame();
        MonoSingleton<DataManager>.instance.Set_StartItems();

        MonoSingleton<DataManager>.instance.StartAutoSave();
        MonoSingleton<TalkManager>.instance.LoadManagerInfo();

        MonoSingleton<GameManager>.instance.InGame = true;

        // The page removes itself last, after game entry, start items, auto save and talk manager
        // loading have run.
        MonoSingleton<PageManager>.instance.Remove_Page(IsPageName);
    }

    private void GameLoad()
    {
        IsReady = false;

        Load_GameTable();
    }
    #endregion

    #region 게임 테이블 로드
    private void Load_GameTable()
    {
        MonoSingleton<GameManager>.instance.GameTableLoad((result, code) =>
        {
            // A failed result or a code other than 1 shows the load failure page; IsReady stays
            // false, so the shown title panel does not respond to clicks.
            if(result != Result.Ok || code != 1)
            {
                Set_Failed();
                MonoSingleton<PageManager>.instance.SetActive_Page(true, E_PageName.FailGameLoad);
                return;
            }

            DataManager.GalaxyData.Init_GalaxyState();

            // If user data loading returns false, the page is still marked ready and the panel
            // shown, so a click still enters the game; only the purchase product setup below is
            // skipped.
            if (!MonoSingleton<GameManager>.instance.UserDataLoad())
            {
                IsReady = true;
                Set_Failed();
                return;
            }

            // Products are registered only after both loads succeed, with the store's purchase
            // list and the data manager's investigation request passed as the second argument.
            MonoSingleton<PurchaseManager>.instance.Set_Product(DataManager.StoreData.Get_Purchase(), MonoSingleton<DataManager>.instance.Req_PurchaseInvestigation);
            IsReady = true;
            Set_ReadyTitle();
        });
    }

    #endregion

    private void Set_TitleImage()
    {
        // When ICollectionCheck returns false, the sprite is left null.
        if (ICollectionCheck(Titles))
        {
            E_CountryCode _country = (E_CountryCode)DataManager.UserData.UserInfo.LocalOptions.CountryCode;

            for(int i = 0; i < Titles.Length; i++)
            {
                TitleInfo _info = Titles[i];

                if (_info == null)
                    continue;

                // The first entry whose code equals the user's country wins; later duplicates are
                // never reached.
                if(_country == _info.Language)
                {
                    Img_Title.sprite = _info.TitleImage;
                    break;
                }
            }

            // With no match, for example a country that has no entry, the international sprite is
            // used.
            if (Img_Title.sprite == null)
                Img_Title.sprite = Img_International;
        }
    }

    private void Set_Failed()
    {
        MonoSingleton<GameManager>.instance.LogoOff();
        Panel_Title.gameObject.SetActive(true);
    }

    private void Set_ReadyTitle()
    {
        MonoSingleton<GameManager>.instance.LogoOff();
        Panel_Title.gameObject.SetActive(true);
    }
}

[Serializable]
public class TitleInfo
{
    [SerializeField] private string Country;
    [SerializeField] private E_CountryCode CountryCode;
    [SerializeField] private Sprite Img_Title;

    /// <summary>
    /// Exposes the country code under the name Language; Set_TitleImage compares it with the user's
    /// country code.
    /// </summary>
    public E_CountryCode Language       => CountryCode;
    public Sprite TitleImage            => Img_Title;
}

/*
 * Runs the in-game HUD icons: a battle kit counter with a charging bar, an expedition button with
 * a countdown, an alert banner, a gift box tied to an ad timer, a notification button and a
 * drop-down list of galaxy shortcuts. OnFirstSequence runs once to hook the data-manager callbacks
 * and button handlers, after which the data layer pushes kit, charge and gift updates into this
 * page. Enabling the page refreshes the displays and starts a half-second expedition poll.
 * Disabling it stops both coroutines and collapses the drop-down, whose open state lives in IsOpen
 * and whose running animation lives in DropBoxAime.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;

using UI_Script;

using NetworkKit;

#region Game
using BriroDex;
using ObviRo;
#endregion

public class Page_Icons : UI_Page
{
    /// <summary>
    /// Step interval in seconds for the drop-down animation. It sets both the per-step wait and the
    /// step count: a 1 s animation gives 1 / 0.02 = 50 steps.
    /// </summary>
    private const float _fps = 0.02f;


    #region Fields
    #region Expedition
    [Header("상단 정보")]
    [Header("원정")]
    [SerializeField] private UI_EventListener Btn_Expedition;
    [SerializeField] private Image Img_Btn;
    [SerializeField] private Transform Obj_Ready;
    [SerializeField] private Transform Obj_Done;
    [SerializeField] private Transform Obj_Done_Effect;
    [SerializeField] private Text Label_Time;
    /// <summary>
    /// Arms a single vibration for the moment an expedition finishes. It is set only while no
    /// expedition is active, so the page vibrates only if it saw the idle state first.
    /// </summary>
    private bool IsReadyVibreate;
    /// <summary>
    /// Cached expedition definition. It is looked up again only when the stored expedition key
    /// changes to a positive value.
    /// </summary>
    private ObviRo.DataClass.Data_Expedition _Expedition;
    private IEnumerator EXPEDITION;
    #endregion

    #region Kit
    [Header("전투")]
    [SerializeField] private Transform Obj_SpaceKit;
    [SerializeField] private Image Img_TimeProgress;
    [SerializeField] private Image Img_KitProgress;
    [SerializeField] private Transform Obj_LabelEffect;
    [SerializeField] private Text Label_KitCount;
    #endregion

    #region Alert
    [SerializeField] private Transform Obj_Alert;
    [SerializeField] private AnimationListener Ani_Alert;
    [SerializeField] private UI_TextListener Label_Alert;
    #endregion
    #endregion

    #region Right Icons
    #region Gift
    [Header("오른쪽 아이콘")]
    [SerializeField] private UI_EventListener Btn_GiftBox;
    [SerializeField] private Image Img_GiftProgress;
    [SerializeField] private Text Label_GiftRemainingTime;
    [SerializeField] private RectTransform Panel_PopMessage;
    [SerializeField] private UI_TextListener Label_PopMessage;

    [SerializeField] private Animator Ani_Gift;
    [SerializeField] private Animator Ani_GiftReady;
    [SerializeField] private AnimationListener AniEvent_Listener;

    [SerializeField] private Color Col_Enable = Color.white;
    [SerializeField] private Color Col_Disable = G_Common.NewColor(0, 80, 159);
    #endregion
    #endregion


    #region Left Icons
    #region Notification
    [Header("왼쪽 아이콘")]
    [SerializeField] private UI_EventListener Btn_Notification;
    #endregion

    #region 우편
    [SerializeField] private UI_EventListener Btn_PostBox;
    #endregion

    #region Galaxy Move
    [SerializeField] private UI_EventListener Btn_MoveGalaxy;
    [SerializeField] private Image Img_MoveGalaxy;
    [SerializeField] private RectTransform Panel_Btns;
    [SerializeField] private GridLayoutGroup Grid_Btns;
    [SerializeField] private List<UI_EventListener> List_Btns;
    /// <summary>
    /// Collapsed height of the drop-down panel. The open height is derived from it.
    /// </summary>
    [SerializeField] private int MinHeight = 110;
    /// <summary>
    /// Drop-down open flag. It is toggled by the galaxy button and reset to closed on disable.
    /// </summary>
    private bool IsOpen;

    /// <summary>
    /// Target duration of the drop-down open and close animation. Combined with _fps it gives the
    /// number of steps.
    /// </summary>
    [SerializeField] private float Anime_Sec = 1f;
    private IEnumerator DropBoxAime;

    #endregion
    #endregion

    #region Tools
    /// <summary>
    /// Reused colour for the charge bar. Only its red and green channels are rewritten per update;
    /// blue and alpha keep their initial values.
    /// </summary>
    private Color Col_TimeProgress =  G_Common.NewColor(255, 83, 83);
    /// <summary>
    /// Waits are cached once so that each coroutine step does not allocate a new one.
    /// </summary>
    private WaitForSeconds _wfs = new WaitForSeconds(_fps);
    private WaitForSeconds _wfse = new WaitForSeconds(0.5f);
    #endregion

    #region Methods
    /// <summary>
    /// Shows the kit count and fills the bar against a capacity of 13. For example, 6 objects give
    /// 6 / 13 ≈ 0.46. Unity clamps fillAmount to 0..1, so counts above 13 show a full bar.
    /// </summary>
    public void UpdateKitProgress()
    {
        Label_KitCount.text = DataManager.SpaceObjectData.BattleInfo.ObjCount.ToString();
        Img_KitProgress.fillAmount = ((float) DataManager.SpaceObjectData.BattleInfo.ObjCount / (float) 13);
    }
    public void UpdateTimeProgress()
    {
        // Fills over 3 seconds of charging and fades from red to green. Below half fill, red stays
        // full and green rises from 83/255 to 255/255. Above half, green stays full and red falls
        // back to 83/255. At fill 0.25, green is (83 + 172 × 0.5) / 255 = 169/255. At 0.75, red is
        // also 169/255.
        Img_TimeProgress.fillAmount
            = DataManager.SpaceObjectData.BattleInfo.ObjCharging_ElapseTimeSec / 3;

        if (Img_TimeProgress.fillAmount < 0.5)
        {
            Col_TimeProgress.r = 1;
            Col_TimeProgress.g = ((83 + (172 * (Img_TimeProgress.fillAmount * 2))) / (float) 255);
        }
        else
        {
            Col_TimeProgress.r = ((83 + (172 * (1 - ((Img_TimeProgress.fillAmount - 0.5f) * 2)))) / (float) 255);
            Col_TimeProgress.g = 1;
        }
        Img_TimeProgress.color = Col_TimeProgress;
    }
    public void Set_KitUseEffect()
    {
        // Turning the effect off before refreshing and back on afterwards re-enables it fresh even
        // if it was already showing.
        Obj_LabelEffect.gameObject.SetActive(false);

        UpdateKitProgress();

        Obj_LabelEffect.gameObject.SetActive(true);
    }

    /// <summary>
    /// 버튼 생성시 사용
    /// </summary>
    protected override void OnFirstSequence()
    {
        Btn_GiftBox.gameObject.SetActive(true);

        #region Event
        // These are plain assignments, so they replace any handler the data objects held before
        // rather than adding to it.
        DataManager.SpaceObjectData.ChargingTime_Event = UpdateTimeProgress;
        DataManager.SpaceObjectData.Charging_Event = UpdateKitProgress;
        DataManager.ADData.Gift_TimerUpdateEvent = Set_GiftTimer;

        // Hides the "gift ready" animation when the listener fires.
        AniEvent_Listener.Set_Add(delegate (float Sec)
        {
            Ani_GiftReady.gameObject.SetActive(false);
        });
        // After each text update the panel height is fitted to the label, then 60 units of padding
        // are added.
        Label_PopMessage.Set_UpdateFinish
            = delegate ()
            {
                SetAutoSize(Panel_PopMessage, Label_PopMessage.Label, E_ResizeMode.Height);
                SetAddSize(Panel_PopMessage, 0, 60);
            };
        Label_PopMessage.Set_Update();
        //선물 터치
        Btn_GiftBox.AddTriggerEvent(EventTriggerType.PointerClick,
        delegate (BaseEventData sender)
        {
            Page_GameInterface _Page = MonoSingleton<PageManager>.instance.Get_Page<Page_GameInterface>(E_PageName.Interface);
            Page_PopGift _PopGift = MonoSingleton<PageManager>.instance.Get_Page<Page_PopGift>(E_PageName.PopGift);
            // Without the interface page there is nothing to return to, so this page hides itself.
            if (_Page == null)
            {
                SetActive(false);
                return;
            }

            _Page.ButtonClean();

            // The popup's visibility is read before PageClean runs, so the choice is made from the
            // state the user saw when tapping. A tap while the popup is already open plays the
            // fail sound instead of reopening it.
            bool _GiftOpen = _PopGift.gameObject.activeSelf;

            MonoSingleton<GameManager>.instance.PageClean();

            if (_GiftOpen == false)
            {
                MonoSingleton<SoundManager>.instance.Set_AudioPlay("SE", "GameAudioPack", "se_popup", 0);
                MonoSingleton<PageManager>.instance.SetActive_Page(true, E_PageName.PopGift);
            }
            else
            {
                MonoSingleton<SoundManager>.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_fail", 0);
            }
        });

        //유저 미션 체크
        Btn_Notification.AddTriggerEvent(EventTriggerType.PointerClick,
        delegate (BaseEventData sender)
        {
            // The mission popup opens only when the request succeeds with code 1. Any other result
            // is ignored silently.
            MonoSingleton<DataManager>.instance.Req_Notify(delegate (Result Result, int Code)
            {
                if (Result == Result.SUCCESS && Code == 1)
                {
                    //미션 리스트 팝업 호출
                    MonoSingleton<PageManager>.instance.SetActive_Page(true, E_PageName.PopNotification);
                }
            });
        });

        Btn_MoveGalaxy.AddTriggerEvent(EventTriggerType.PointerClick,
            delegate (BaseEventData sender)
            {
                // Both branches flip the flag, refresh which shortcut buttons are visible and
                // restart the slide animation with the current open-galaxy count. The animation
                // handle is kept in DropBoxAime.
                if (IsOpen)
                {
                    IsOpen = false;
                    Set_Button();
                    StartCoroutine(ref DropBoxAime, CO_DropBoxAime(IsOpen, MonoSingleton<DataManager>.instance.OpenGalaxy), false);
                }
                else
                {
                    IsOpen = true;
                    Set_Button();
                    StartCoroutine(ref DropBoxAime, CO_DropBoxAime(IsOpen, MonoSingleton<DataManager>.instance.OpenGalaxy), false);
                }
            });

        if (ICollectionCheck(List_Btns))
        {
            // Buttons at indices 0 to 4 jump to galaxies 1 to 5, so the list is indexed up to
            // position 4.
            List_Btns[0].AddTriggerEvent(EventTriggerType.PointerClick,
                delegate (BaseEventData sender)
                {
                    MoveGalaxy(1);
                });
            List_Btns[1].AddTriggerEvent(EventTriggerType.PointerClick,
                delegate (BaseEventData sender)
                {
                    MoveGalaxy(2);
                });
            List_Btns[2].AddTriggerEvent(EventTriggerType.PointerClick,
                delegate (BaseEventData sender)
                {
                    MoveGalaxy(3);
                });
            List_Btns[3].AddTriggerEvent(EventTriggerType.PointerClick,
                delegate (BaseEventData sender)
                {
                    MoveGalaxy(4);
                });
            List_Btns[4].AddTriggerEvent(EventTriggerType.PointerClick,
                delegate (BaseEventData sender)
                {
                    MoveGalaxy(5);
                });
        }
        #endregion
        #region Expedition
        Btn_Expedition.AddTriggerEvent(EventTriggerType.PointerClick,
        delegate (BaseEventData sender)
        {
            // A missing cached expedition or a key of 0 opens the dispatch popup. A finished
            // expedition is cleared and its result shown. An expedition that is still running does
            // nothing on tap.
            if (_Expedition != null)
            {
                //원정대가 없으면 원정대 파견 팝업
                if (MonoSingleton<DataManager>.instance.ExpeditionData.Key_Expedition == 0)
                {
                    MonoSingleton<SoundManager>.instance.Set_AudioPlay("SE", "GameAudioPack", "se_popup", 0);
                    MonoSingleton<PageManager>.instance.SetActive_Page(true, E_PageName.PopExpedition);
                } else if (MonoSingleton<DataManager>.instance.ExpeditionData.StartTime + _Expedition.DelayTicks <= DateTime.Now.Ticks) //원정완료되면 결과창 팝업
                {
                    string _Result = MonoSingleton<DataManager>.instance.Set_ExpeditionClear(_Expedition);
                    Page_PopGiftResult _GiftResult = MonoSingleton<PageManager>.instance.Get_Page<Page_PopGiftResult>(E_PageName.PopGiftResult);
                    if (_GiftResult != null) _GiftResult.Set_ExpeditionView(_Expedition, _Result);
                    // Saves progress after the reward is applied; the save result is ignored.
                    MonoSingleton<DataManager>.instance.Req_AutoSaveGameData((Result Result, int Code) => { });
                }
            }
            else //원정대가 없으면 원정대 파견 팝업
            {
                MonoSingleton<SoundManager>.instance.Set_AudioPlay("SE", "GameAudioPack", "se_popup", 0);
                MonoSingleton<PageManager>.instance.SetActive_Page(true, E_PageName.PopExpedition);
            }
        });
        #endregion
        #region 경고
        // The alert starts hidden and hides itself again when its animation listener fires.
        Obj_Alert.gameObject.SetActive(false);

        Ani_Alert.Set_Add(delegate (float flame)
        {
            Obj_Alert.gameObject.SetActive(false);
        });

        MonoSingleton<DistributionManager>.instance.AlertEvent = delegate (int GNumber)
                {
                    // Stopping the alert sound before playing it restarts the sound instead of
                    // layering a second copy.
                    MonoSingleton<SoundManager>.instance.Set_AudioStop("SE", "se_alert");
                    MonoSingleton<SoundManager>.instance.Set_AudioPlay("SE", "GameAudioPack", "se_alert", 0);
                    MonoSingleton<GameManager>.instance.Vibrate();
                    // The formatter inserts the galaxy number into the localized text's {0}
                    // placeholder.
                    Label_Alert.Set_CustomText
                        = delegate (int Code, string Text)
                        {
                            return string.Format(Text, GNumber);
                        };
                    Label_Alert.Set_Update();
                    // Switching off and then on replays the banner. It is switched on only when
                    // this page is active in the hierarchy, so an alert raised while the HUD is
                    // hidden leaves the banner off.
                    Obj_Alert.gameObject.SetActive(false);
                    if (gameObject.activeInHierarchy) Obj_Alert.gameObject.SetActive(true);
                };
        #endregion

        // On each enable, all displays are refreshed immediately so they do not wait for the next
        // data callback or poll tick.
        OnEnableEvent = delegate (object sender)
        {
            UpdateKitProgress();

            UpdateTimeProgress();

            Set_UpdateExpedition();

            StartCoroutine(ref EXPEDITION, CO_EXPEDITION(), false);
        };
        OnDisableEvent = delegate (object sender)
        {
            StopCoroutine(ref DropBoxAime);
            StopCoroutine(ref EXPEDITION);
            // The sprite is reset only if the sprite pack manager still exists, since a disable
            // can happen during teardown.
            if (SpritePackManager.BeInstanced)
                Img_MoveGalaxy.sprite = SpritePackManager.instance.Get_Item("UI_Default", "ui_minimap");
            Grid_Btns.gameObject.SetActive(false);
            SetSize(Panel_Btns, 0, MinHeight, E_ResizeMode.Height);
            IsOpen = false;

        };
    }

    /// <summary>
    /// Forwards the choice to the main game page. It does nothing if that page is not available.
    /// </summary>
    private void MoveGalaxy(int SelectNumber)
    {
        Page_MainGame _Page = MonoSingleton<PageManager>.instance.Get_Page<Page_MainGame>(E_PageName.Galaxy);
        if (_Page != null) _Page.Set_MoveGalaxy(SelectNumber);
    }
    private void Set_Button()
    {
        // Shows the first OpenGalaxy buttons and hides the rest. With 3 open galaxies, indices 0
        // to 2 are shown and 3 to 4 hidden. Null entries are skipped.
        for (int i = 0, GalaxyNumber = MonoSingleton<DataManager>.instance.OpenGalaxy; i < List_Btns.Count; i++)
        {
            if (List_Btns[i] == null) continue;
            List_Btns[i].gameObject.SetActive(i < GalaxyNumber);
        }
    }

    private IEnumerator CO_DropBoxAime(bool _IsOpen, int OpenGalaxy)
    {
        // With cells 80 high, spacing 10 and 3 galaxies, GridHeight is 270 and OpenHeight is 110 +
        // 270 − 10 = 370.
        int GridHeight = (int)(OpenGalaxy * (Grid_Btns.cellSize.y + Grid_Btns.spacing.y));
        int OpenHeight = MinHeight + GridHeight - 10;

        int _FrameCount = (int)(Anime_Sec / _fps);
        // This is integer division. With 270 over 50 steps it gives a step of 5, not 5.4.
        float _AddSize = GridHeight / _FrameCount;
        float _Point = Panel_Btns.sizeDelta.y;
        if (_IsOpen)
        {
            Img_MoveGalaxy.sprite = SpritePackManager.instance.Get_Item("UI_Default", "ui_minimap_push");
            Grid_Btns.gameObject.SetActive(true);
            if (_Point < MinHeight) SetSize(Panel_Btns, 0, MinHeight, E_ResizeMode.Height);

            if (_Point < OpenHeight)
            {
                // Growing from 110 to 370 in steps of 5 takes 52 steps, 0.02 s apart. If the steps
                // fall short of the target, one extra wait snaps the panel to OpenHeight. Heights
                // are truncated to whole units.
                int _MoveCount = (int)((OpenHeight - _Point) / _AddSize);
                for (int i = 1; i <= _MoveCount; i++)
                {
                    yield return _wfs;
                    SetSize(Panel_Btns, 0, (int)(_Point + (_AddSize * i)), E_ResizeMode.Height);
                }
                if ((_MoveCount * _AddSize) < (OpenHeight - _Point))
                {
                    yield return _wfs;
                    SetSize(Panel_Btns, 0, OpenHeight, E_ResizeMode.Height);
                }
            }
            else
            {
                SetSize(Panel_Btns, 0, OpenHeight, E_ResizeMode.Height);
            }
        }
        else
        {
            // A panel taller than the open height snaps down first. The step count still uses the
            // height read at the start.
            if (OpenHeight < _Point) SetSize(Panel_Btns, 0, OpenHeight, E_ResizeMode.Height);

            if (MinHeight < _Point)
            {
                int _MoveCount = (int)((_Point - MinHeight) / _AddSize);
                for (int i = 1; i <= _MoveCount; i++)
                {
                    yield return _wfs;
                    SetSize(Panel_Btns, 0, (int)(_Point - (_AddSize * i)), E_ResizeMode.Height);
                }
                if ((_MoveCount * _AddSize) < (_Point - MinHeight))
                {
                    yield return _wfs;
                    SetSize(Panel_Btns, 0, MinHeight, E_ResizeMode.Height);
                }
            }
            else
            {
                SetSize(Panel_Btns, 0, MinHeight, E_ResizeMode.Height);
            }
            // The grid is hidden and the closed sprite restored only after the shrink finishes, so
            // the buttons stay visible while the panel slides.
            Grid_Btns.gameObject.SetActive(false);
            Img_MoveGalaxy.sprite = SpritePackManager.instance.Get_Item("UI_Default", "ui_minimap");
        }
    }

    #region Expedition
    private void Set_UpdateExpedition()
    {
        SearchExpedition();
        // There are three display states. Idle (no positive key) shows the ready icon and arms the
        // vibration. Running shows a dimmed button with the remaining HH:MM:SS. Finished shows the
        // done marker and effect, and vibrates once if armed.
        if (_Expedition != null && 0 < MonoSingleton<DataManager>.instance.ExpeditionData.Key_Expedition)
        {
            Obj_Ready.gameObject.SetActive(false);

            if (MonoSingleton<DataManager>.instance.ExpeditionData.StartTime + _Expedition.DelayTicks <= DateTime.Now.Ticks)
            {
                if (IsReadyVibreate)
                {
                    IsReadyVibreate = false;
                    MonoSingleton<GameManager>.instance.Vibrate();
                }
                Img_Btn.color = Col_Enable;
                Obj_Done.gameObject.SetActive(true);
                Obj_Done_Effect.gameObject.SetActive(true);
                Label_Time.gameObject.SetActive(false);
            }
            else
            {
                Img_Btn.color = Col_Disable;
                Obj_Done.gameObject.SetActive(false);
                Obj_Done_Effect.gameObject.SetActive(false);
                Label_Time.gameObject.SetActive(true);
                Label_Time.text = G_Common.TimeSpan_HHMMSS(new TimeSpan(MonoSingleton<DataManager>.instance.ExpeditionData.StartTime + _Expedition.DelayTicks - DateTime.Now.Ticks));
            }
        }
        else
        {
            IsReadyVibreate = true;
            Img_Btn.color = Col_Enable;
            Obj_Ready.gameObject.SetActive(true);
            Obj_Done.gameObject.SetActive(false);
            Obj_Done_Effect.gameObject.SetActive(false);
            Label_Time.gameObject.SetActive(false);
        }
    }

    private void SearchExpedition()
    {
        // The lookup is skipped while the cached expedition matches the stored key. A key of 0 or
        // less leaves the old cache in place, so callers check the key themselves.
        if (_Expedition != null && _Expedition.IDX == MonoSingleton<DataManager>.instance.ExpeditionData.Key_Expedition)
            return;
        if (0 < MonoSingleton<DataManager>.instance.ExpeditionData.Key_Expedition)
            _Expedition = MonoSingleton<DataManager>.instance.Get_Expedition((int)MonoSingleton<DataManager>.instance.ExpeditionData.Key_Expedition);
    }

    private IEnumerator CO_EXPEDITION()
    {
        // Polls every 0.5 s for as long as the page is enabled. It ends only when OnDisableEvent
        // stops it.
        while (true)
        {
            yield return _wfse;
            Set_UpdateExpedition();
        }
    }
    #endregion

    #region Gift
    private void Set_GiftTimer(float Time, float Percent)
    {
        // A remaining time of 0 or less means the gift is ready. If tutorial 8 is not cleared,
        // pages are cleaned and that tutorial opens on each such update.
        if (Time <= 0f)
        {
            Ani_Gift.gameObject.SetActive(true);
            Ani_GiftReady.gameObject.SetActive(true);

            if (DataManager.UserData.UserInfo.UserTutorial.Tut08_Clear == false)
            {
                Page_GameInterface _Page = MonoSingleton<PageManager>.instance.Get_Page<Page_GameInterface>(E_PageName.Interface);
                _Page.ButtonClean();
                MonoSingleton<GameManager>.instance.PageClean();
                
                MonoSingleton<PageManager>.instance.SetActive_Page(true, E_PageName.Tutorial_008);
            }
        }
        else
        {
            Ani_Gift.gameObject.SetActive(false);
            Ani_GiftReady.gameObject.SetActive(false);
        }
        // The progress ring is shown only while an ad is ready; otherwise only the countdown label
        // is shown.
        if (Advertisement.IsReady())
        {
            Img_GiftProgress.gameObject.SetActive(true);
            Img_GiftProgress.fillAmount = Percent;
        }
        else
        {
            Img_GiftProgress.gameObject.SetActive(false);
        }
        Label_GiftRemainingTime.text = G_Common.TimeSpan_MMSS(Time);
    }
    #endregion
    #endregion
}

/*
 * Drives a planet's radial console: level and name labels above the planet, and four controls
 * (time panel, boost button, collect panel, upgrade button) that fan out on an arc around it.
 * Set_ConsoleActionCalc must run first, because it fixes the arc angles, open positions, per-step
 * offsets and frame counts that both animation coroutines read, and it registers the upgrade and
 * boost handlers. ViewButtons and CloseButtons switch between the opening and closing coroutines,
 * which share IsOpenedMenu with the auto-close wait. LastInputTime and IsPressMenu keep the menu
 * open while the player is acting. Upgrades go through PlanetUpgrade, either once per click or
 * repeatedly from CO_UPGRADE while the button is held.
 */
using PM_Data;
using System;
using System.Collections;
using UI_Script;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using BriroDex;


public class PlanetConsole_Form : UI_Form
{
    /// <summary>
    /// Radius of each control's circular footprint. It sets how far the control's centre sits
    /// beyond the layout circle and how wide an arc the control takes up.
    /// </summary>
    private const float Radius_Time = 44;
    private const float Radius_Fast = 56;
    private const float Radius_Collect = 63;
    private const float Radius_Upgrade = 65;

    /// <summary>
    /// True from the start of CO_VIEW_BUTTONS until that routine begins collapsing, or until
    /// CO_CLOSE_BUTTONS or the disable handler clears it.
    /// </summary>
    public bool IsOpenedMenu { get; private set; }
    [HideInInspector]
    public bool IsPressMenu { get; set; }

    [Header("정보/버튼")]
    [SerializeField]
    private UI_TextListener _Label_Name;
    public UI_TextListener Label_Name { get { return _Label_Name; } }
    [SerializeField]
    private UI_TextListener _Label_Lv;
    public UI_TextListener Label_Lv { get { return _Label_Lv; } }

    [SerializeField]
    private Text _Label_Day;
    public Text Label_Day { get { return _Label_Day; } }
    [SerializeField]
    private Text _Label_Hour, _Label_mmss;
    public Text Label_Hour { get { return _Label_Hour; } }
    public Text Label_mmss { get { return _Label_mmss; } }

    [SerializeField]
    private Text _Label_UpgradeCost;
    public Text Label_UpgradeCost { get { return _Label_UpgradeCost; } }
    [SerializeField]
    private Text _Label_CollectCost;
    public Text Label_CollectCost { get { return _Label_CollectCost; } }

    [SerializeField]
    private RectTransform Label_PerSec;

    [SerializeField]
    private RectTransform _Panel_Time;
    public RectTransform Panel_Time { get { return _Panel_Time; } }
    
    [SerializeField]
    private UI_EventListener _Btn_Boost;
    public UI_EventListener Btn_Boost { get { return _Btn_Boost; } }

    [SerializeField]
    private GameObject _Panel_BoostInfo;
    public GameObject Panel_BoostInfo { get { return _Panel_BoostInfo; } }
    [SerializeField]
    private GameObject _Panel_BoostTimer;
    public GameObject Panel_BoostTimer { get { return _Panel_BoostTimer; } }

    [SerializeField]
    private Text _Label_BoostCost;
    public Text Label_BoostCost { get {  return _Label_BoostCost; } }
    [SerializeField]
    private Text _Label_BoostHour, _Label_Boostmmss;
    public Text Label_BoostHour { get { return _Label_BoostHour; } }
    public Text Label_Boostmmss { get { return _Label_Boostmmss; } }

    [SerializeField]
    private RectTransform _Panel_Collect;
    public RectTransform Panel_Collect { get { return _Panel_Collect; } }
    [SerializeField]
    private UI_EventListener _Btn_Upgrade;
    public UI_EventListener Btn_Upgrade { get { return _Btn_Upgrade; } }


    [SerializeField]
    private int Radius_Planet;
    [SerializeField]
    private float PlanetPadding = 10;
    [SerializeField]
    private float Angle_Padding;
    [SerializeField]
    [Range(0, 360)]
    private float StartAngle;

    /// <summary>
    /// Time of the last player input, written by Set_ClickRec. The open menu closes itself once
    /// DelaySec has passed after it.
    /// </summary>
    private float LastInputTime;
    [SerializeField]
    private float ViewSec;
    [SerializeField]
    private float IntervalSec;
    [SerializeField]
    private float DelaySec;
    private bool IsLeftDisplay;
    /// <summary>
    /// Half-width in degrees of the arc each control covers, followed by the centre angle of each
    /// control measured from straight up.
    /// </summary>
    private float Angle_TimeHalf;
    private float Angle_FastHalf;
    private float Angle_CollectHalf;
    private float Angle_UpgradeHalf;
    private float Angle_Time;
    private float Angle_Fast;
    private float Angle_Collect;
    private float Angle_Upgrade;
    /// <summary>
    /// Local position of each control when the menu is fully open.
    /// </summary>
    private Vector3 Pos_Time;
    private Vector3 Pos_Fast;
    private Vector3 Pos_Collect;
    private Vector3 Pos_Upgrade;

    private WaitForSeconds AnimateInterval;
    /// <summary>
    /// Step counts at a fixed 0.02 s step, computed in Set_ConsoleActionCalc.
    /// </summary>
    private int OneCycleFrame;
    private int IntervalFrame;
    private int TotalFrame;
    /// <summary>
    /// Poll period for the auto-close check.
    /// </summary>
    private WaitForSeconds DelayInterval = new WaitForSeconds(0.5f);

    /// <summary>
    /// Offset per animation step. Multiplying it by the step index moves a control along the
    /// straight line from the centre toward its open position.
    /// </summary>
    private Vector3 OneCycleTime;
    private Vector3 OneCycleFast;
    private Vector3 OneCycleCollect;
    private Vector3 OneCycleUpgrade;

    private WaitForSeconds PressDelay;
    private WaitForSeconds UpgradeInterval;
    /// <summary>
    /// Set once a held upgrade has passed PressDelay, so the click raised on release does not add
    /// one extra upgrade.
    /// </summary>
    private bool IsNonClick;

    /// <summary>
    /// Handles of the open and close routines, passed by ref so that each call can stop the other.
    /// </summary>
    private IEnumerator VIEW_BUTTONS;
    private IEnumerator CLOSE_BUTTONS;


    private Data_Planet PlanetData;
    public void Set_PlanetData(Data_Planet PlanetData)
    {
        this.PlanetData = PlanetData;
    }
    /// <summary>
    /// Records an input time, which pushes back the auto-close of the open menu.
    /// </summary>
    public void Set_ClickRec()
    {
        LastInputTime = Time.time;
    }


    /// <summary>
    /// Shows the time left in the collect cycle: the remaining seconds when unlocked, or the full
    /// interval when locked. For example, 3725 s shows hour 1 and 02:05, 100000 s is 1 day and
    /// shows 1d, and 400 days shows 1Y because 400 / 365 is 1 by integer division.
    /// </summary>
    public void Set_TimeText()
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        // An interval of one second or less shows an ellipsis and clears the collect timer
        // callback instead of counting down.
        if (PlanetData.CollectTimeInterval <= 1)
        {
            Label_Day.gameObject.SetActive(true);
            Label_Hour.gameObject.SetActive(false);
            Label_mmss.gameObject.SetActive(false);
            Label_Day.text = "…";
            PlanetData.OnCollectTimer = null;
            return;
        }

        var Time = TimeSpan.FromSeconds(PlanetData.Unlock ? PlanetData.CollectTimeInterval - PlanetData.PT_ElapseSec : PlanetData.CollectTimeInterval);
        // Elapsed time past the interval would give a negative span, so it is clamped and the
        // labels read zero.
        if (Time < TimeSpan.Zero)
        {
            Time = TimeSpan.Zero;
        }

        if (0 < Time.Days)
        {
            Label_Day.gameObject.SetActive(true);
            Label_Hour.gameObject.SetActive(false);
            Label_mmss.gameObject.SetActive(false);
            Label_Day.text = 0 < Time.Days / 365 ? Time.Days / 365 + "Y" : Time.Days + "d";
        }
        else
        {
            Label_Day.gameObject.SetActive(false);
            Label_Hour.gameObject.SetActive(true);
            Label_mmss.gameObject.SetActive(true);
            Label_Hour.text = Time.Hours.ToString();
            Label_mmss.text = string.Format("{0:00}:{1:00}", Time.Minutes, Time.Seconds);
        }
    }

    /// <summary>
    /// When no boost is running or the boost has run out, shows the boost info and refreshes the
    /// labels. Otherwise shows the boost animator and the remaining boost time.
    /// </summary>
    public void Set_BoostTimeText(UI_SpriteAnimator UI_BoostAni)
    {
        if (PlanetData.IsStore_PlanetBoost == false
            || PlanetData.BoostSec <= PlanetData.BoostElapseSec)
        {
            UI_BoostAni.gameObject.SetActive(false);
            Panel_BoostInfo.gameObject.SetActive(true);
            Panel_BoostTimer.gameObject.SetActive(false);
            PlanetInfoUpdate();
        }
        else
        {
            UI_BoostAni.gameObject.SetActive(true);
            Panel_BoostInfo.gameObject.SetActive(false);
            Panel_BoostTimer.gameObject.SetActive(true);

            var Time = TimeSpan.FromSeconds(PlanetData.BoostSec - PlanetData.BoostElapseSec);
            if (Time < TimeSpan.Zero)
            {
                Time = TimeSpan.Zero;
            }

            Label_BoostHour.text = Time.Hours.ToString();
            Label_Boostmmss.text = string.Format("{0:00}:{1:00}", Time.Minutes, Time.Seconds);
        }
    }

    /// <summary>
    /// Refreshes the level, the costs and the per-second label from PlanetData. It does nothing
    /// until Set_PlanetData has supplied data.
    /// </summary>
    public void PlanetInfoUpdate()
    {
        if (PlanetData == null)
        {
            return;
        }

        Label_Lv.gameObject.SetActive(true);
        if (PlanetData.Unlock)
        {
            // The label number is cleared before the level text is written directly.
            Label_Lv.Label_Number = 0;
            Label_Lv.text = "Lv." + PlanetData.PlanetLevel;
            
            Label_CollectCost.text = G_Common.Get_BigIntText(PlanetData.CollectCrystal.ToChar(), 1, 1);
            Label_BoostCost.text = PlanetData.BoostCube.ToString();
            // A MaxUpgradCount of zero or less means there is no cap, so the cost keeps showing.
            // With a cap of 100 and level 100, the label reads Max.
            if (0 < PlanetData.MaxUpgradCount && PlanetData.MaxUpgradCount <= PlanetData.PlanetLevel)
            {
                Label_UpgradeCost.text = "Max";
            }
            else
            {
                Label_UpgradeCost.text = G_Common.Get_BigIntText(PlanetData.UpgradeCost.ToChar(), 1, 1);
            }
            
            // The per-second label appears only when a manager exists, is unlocked and reports
            // IsMinTimeCollect.
            if (PlanetData.Manager != null)
            {
                if (PlanetData.Manager.Unlock)
                {
                    Label_PerSec.gameObject.SetActive(PlanetData.Manager.IsMinTimeCollect);
                }
                else
                {
                    Label_PerSec.gameObject.SetActive(false);
                }
            }
            else
            {
                Label_PerSec.gameObject.SetActive(false);
            }
        }
        else
        {
            // Locked planets set a fixed label number and refresh the label instead of writing a
            // level.
            Label_Lv.Label_Number = 130113;
            Label_Lv.Set_Update();
        }
    }

    /// <summary>
    /// Does nothing unless the menu is open. CO_VIEW_BUTTONS clears IsOpenedMenu before its own
    /// collapse, so a call made during that collapse is ignored.
    /// </summary>
    public void CloseButtons()
    {
        if (IsOpenedMenu == false) { return; }

        // Stopping the opening routine first keeps two routines from moving the same transforms at
        // once.
        StopCoroutine(ref VIEW_BUTTONS);
        StartCoroutine(ref CLOSE_BUTTONS, CO_CLOSE_BUTTONS(), false);
    }

    /// <summary>
    /// Cancels any collapse in progress and restarts the opening animation. Set_ConsoleActionCalc
    /// must already have run so that the frame counts and offsets are set.
    /// </summary>
    public void ViewButtons()
    {
        StopCoroutine(ref CLOSE_BUTTONS);
        StartCoroutine(ref VIEW_BUTTONS, CO_VIEW_BUTTONS(), false);
    }

    /// <summary>
    /// Rotates the up vector about the z axis. With IsLeft false, a positive angle turns toward
    /// negative x; for example, 90 gives (-1, 0, 0). IsLeft mirrors the result to (1, 0, 0).
    /// </summary>
    private Vector3 Get_ButtonVector(float Angle, bool IsLeft)
    {
        return Quaternion.AngleAxis(IsLeft ? -Angle : Angle, Vector3.forward) * Vector3.up;
    }

    /// <summary>
    /// Stores the layout and timing settings, then places the labels and computes each control's
    /// angle and open position. It also converts the timings into step counts and registers the
    /// upgrade and boost handlers.
    /// </summary>
    public void Set_ConsoleActionCalc(bool IsLeftDisplay, int Radius_Planet, float Angle_Padding, float StartAngle, float ViewSec, float IntervalSec, float DelaySec)
    {
        this.IsLeftDisplay = IsLeftDisplay;
        this.Radius_Planet = Radius_Planet;
        this.Angle_Padding = Angle_Padding;
        this.StartAngle = StartAngle;
        this.ViewSec = ViewSec;
        this.IntervalSec = IntervalSec;
        this.DelaySec = DelaySec;
        // StartAngle is clamped to the range 0 to 360 before it seeds the first control's angle.
        if (this.StartAngle < 0)
        {
            this.StartAngle = 0f;
        }
        else if (360 < this.StartAngle)
        {
            this.StartAngle = 360f;
        }
        Set_ButtonsVisible(false);

        // The layout radius is the planet radius plus padding. The level label sits straight above
        // the centre at that radius, and the name sits 32 units higher.
        var Radius = Radius_Planet + PlanetPadding;
        var Pos = Label_Lv.transform.localPosition;
        Pos.x = 0;
        Pos.y = Radius;
        Label_Lv.transform.localPosition = Pos;
        Pos = Label_Name.transform.localPosition;
        Pos.y = Radius + 32;
        Label_Name.transform.localPosition = Pos;

        if (Panel_Time != null)
        {
            Panel_Time.transform.localPosition = Vector3.zero;
            Btn_Boost.transform.localPosition = Vector3.zero;
            Panel_Collect.transform.localPosition = Vector3.zero;
            Btn_Upgrade.transform.localPosition = Vector3.zero;
            Set_ButtonsVisible(false);
        }

        // This scales the padding argument, not the field, so that the gap keeps the arc length it
        // has at radius 100. At radius 200, the angle is halved.
        Angle_Padding *= 100 / Radius;
        if (Panel_Time != null)
        {
            // Asin(r / (R + r)) is the half-angle of a circle of radius r whose centre lies R + r
            // away, which is a control just touching the layout circle. With Radius 100 and
            // Radius_Time 44, this is asin(44 / 144), about 17.8 degrees.
            Angle_TimeHalf = Mathf.Asin(Radius_Time / (Radius + Radius_Time)) * Mathf.Rad2Deg;
            Angle_FastHalf = Mathf.Asin(Radius_Fast / (Radius + Radius_Fast)) * Mathf.Rad2Deg;
            Angle_CollectHalf = Mathf.Asin(Radius_Collect / (Radius + Radius_Collect)) * Mathf.Rad2Deg;
            Angle_UpgradeHalf = Mathf.Asin(Radius_Upgrade / (Radius + Radius_Upgrade)) * Mathf.Rad2Deg;

            // Each control starts where the previous control's half-width plus the padding ends,
            // so neighbours do not overlap along the arc.
            Angle_Time = this.StartAngle;
            Angle_Fast = Angle_Time + Angle_TimeHalf + Angle_Padding + Angle_FastHalf;
            Angle_Collect = Angle_Fast + Angle_FastHalf + Angle_Padding + Angle_CollectHalf;
            Angle_Upgrade = Angle_Collect + Angle_CollectHalf + Angle_Padding + Angle_UpgradeHalf;

            // Each control's centre sits at a distance of Radius plus its own radius, along its
            // angle.
            Pos_Time = Get_ButtonVector(Angle_Time, IsLeftDisplay) * (Radius + Radius_Time);
            Pos_Fast = Get_ButtonVector(Angle_Fast, IsLeftDisplay) * (Radius + Radius_Fast);
            Pos_Collect = Get_ButtonVector(Angle_Collect, IsLeftDisplay) * (Radius + Radius_Collect);
            Pos_Upgrade = Get_ButtonVector(Angle_Upgrade, IsLeftDisplay) * (Radius + Radius_Upgrade);
        }

        // Animation step length in seconds. For example, ViewSec 0.2 and IntervalSec 0.06 give
        // OneCycleFrame 10, IntervalFrame 3 and TotalFrame (0.2 + 0.18) / 0.02 = 19.
        var SplitSec = 0.02f;

        OneCycleFrame = (int)Mathf.Round(ViewSec / SplitSec);
        IntervalFrame = (int)Mathf.Round(IntervalSec / SplitSec);
        TotalFrame = (int)Mathf.Round((ViewSec + IntervalSec * 3) / SplitSec);

        // Dividing by OneCycleFrame gives the offset per step, so OneCycleFrame steps from the
        // centre reach the open position.
        OneCycleTime = Pos_Time / OneCycleFrame;
        OneCycleFast = Pos_Fast / OneCycleFrame;
        OneCycleCollect = Pos_Collect / OneCycleFrame;
        OneCycleUpgrade = Pos_Upgrade / OneCycleFrame;

        AnimateInterval = new WaitForSeconds(SplitSec);

        // Without config data, a hold waits 1 s before repeating and then repeats every 0.05 s.
        if (MonoSingleton<DataManager>.instance.ConfigData == null)
        {
            PressDelay = new WaitForSeconds(1);
            UpgradeInterval = new WaitForSeconds(0.05f);
        }
        else
        {
            PressDelay = new WaitForSeconds(MonoSingleton<DataManager>.instance.ConfigData.BtnDelaySec);
            UpgradeInterval = new WaitForSeconds(MonoSingleton<DataManager>.instance.ConfigData.BtnIntervalSec);
        }

        if (Btn_Upgrade != null)
        {
            // Pressing sets CO_UPGRADE as the button's press work and holds the menu open.
            // Releasing stops the loop sound and saves if a loop upgrade is pending.
            Btn_Upgrade.AddPressEvent((_) =>
            {
                Btn_Upgrade.PressWork = CO_UPGRADE();
                IsPressMenu = true;
                Set_ClickRec();
            },
            (_) =>
            {
                MonoSingleton<SoundManager>.instance.Set_AudioPlayLoopOff("SE", "se_button_continue");
                Set_ClickRec();
                // IsLoopSave is true only after a loop upgrade succeeded and before the hold saved,
                // on the loop's own failure or here. Because of this, the save happens exactly once
                // per hold.
                if (IsLoopSave)
                {
                    MonoSingleton<TalkManager>.instance.Set_DesirabilityLv(false);
                    MonoSingleton<SoundManager>.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_basic");
                    DataManager.PlanetData.Set_LevelUpPlanet_Save();
                    IsLoopSave = false;
                }
                IsPressMenu = false;
            });
            // A plain click upgrades once, unless a hold has already got past PressDelay.
            Btn_Upgrade.AddTriggerEvent(EventTriggerType.PointerClick, (sender) =>
            {
                if (IsNonClick)
                {
                    return;
                }
                if (PlanetUpgrade())
                {
                    MonoSingleton<TalkManager>.instance.Set_DesirabilityLv(false);
                    MonoSingleton<SoundManager>.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_basic");
                }
                Set_ClickRec();
            });
        }
        if (Btn_Boost != null)
        {
            Btn_Boost.AddTriggerEvent(EventTriggerType.PointerClick, (sender) =>
            {
                // A boost that is already running cannot be bought again, and only a fail sound
                // plays.
                if (PlanetData.IsStore_PlanetBoost)
                {
                    MonoSingleton<SoundManager>.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_fail");
                    return;
                }
                // When the player cannot afford it, the shortage popup is shown with the cube
                // cost name in place of the purchase popup.
                if (DataManager.StoreData.Get_BoostCostCheck(PlanetData) == false)
                {
                    var Page = MonoSingleton<PageManager>.instance.Get_Page<Page_PopMessageResult>(E_PageName.PopNoGoodsResult);
                    Page.Label_Message.Set_CustomText = (Number, Text) =>
                    {
                        return string.Format(Text, DataManager.TextData.Get_CostText(PM_Data.E_CostType.Cube));
                    };
                    Page.SetReActive();
                    return;
                }
                MonoSingleton<SoundManager>.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_basic");

                // After a purchase, the labels are refreshed so that the boost state shows at
                // once.
                var Pop_Boost = MonoSingleton<PageManager>.instance.Get_Page<Page_PopBuy>(E_PageName.PopBuy);
                Pop_Boost.BuySuccessEvent = () =>
                {
                    MonoSingleton<SoundManager>.instance.Set_AudioPlay("SE", "GameAudioPack", "se_buy_boost");
                    PlanetInfoUpdate();
                };
                Pop_Boost.Open_Boost(PlanetData);
            });
        }
    }

    protected override void OnFirstSequence()
    {
        // Disabling the form stops both animations and snaps the controls back to the centre,
        // hidden, so the next open starts collapsed.
        OnDisableEvent = (_) =>
        {
            StopCoroutine(ref VIEW_BUTTONS);
            StopCoroutine(ref CLOSE_BUTTONS);

            Set_ButtonsVisible(false);
            Panel_Time.transform.localPosition = Vector3.zero;
            Btn_Boost.transform.localPosition = Vector3.zero;
            Panel_Collect.transform.localPosition = Vector3.zero;
            Btn_Upgrade.transform.localPosition = Vector3.zero;
            IsOpenedMenu = false;
        };
    }

    private void Set_ButtonsVisible(bool Value)
    {
        Panel_Time.gameObject.SetActive(Value);
        Btn_Boost.gameObject.SetActive(Value);
        Panel_Collect.gameObject.SetActive(Value);
        Btn_Upgrade.gameObject.SetActive(Value);
    }

    /// <summary>
    /// Opens, waits, then collapses by itself. Each control moves for OneCycleFrame minus one
    /// steps, starting IntervalFrame steps after the previous control.
    /// </summary>
    private IEnumerator CO_VIEW_BUTTONS()
    {
        IsOpenedMenu = true;
        Set_ButtonsVisible(true);

        // Traced with TotalFrame 19 and IntervalFrame 3: time moves on steps 1 to 9, boost on 4 to
        // 12, collect on 7 to 15 and upgrade on 10 to 18. Each uses step offsets 1 to 9, and then
        // all controls snap to their open positions.
        var FastFrameStart = IntervalFrame;
        var CollectFrameStart = IntervalFrame * 2;
        var UpgradeFrameStart = IntervalFrame * 3;

        var TimeFrameEnd = TotalFrame - IntervalFrame * 3;
        var FastFrameEnd = TotalFrame - IntervalFrame * 2;
        var CollectFrameEnd = TotalFrame - IntervalFrame;

        for (var i = 1; i < TotalFrame; i++)
        {
            if (i < TimeFrameEnd)
            {
                Panel_Time.transform.localPosition = OneCycleTime * i;
            }

            if (FastFrameStart < i && i < FastFrameEnd)
            {
                Btn_Boost.transform.localPosition = OneCycleFast * (i - FastFrameStart);
            }

            if (CollectFrameStart < i && i < CollectFrameEnd)
            {
                Panel_Collect.transform.localPosition = OneCycleCollect * (i - CollectFrameStart);
            }

            if (UpgradeFrameStart < i)
            {
                Btn_Upgrade.transform.localPosition = OneCycleUpgrade * (i - UpgradeFrameStart);
            }

            yield return AnimateInterval;
        }

        // The loop stops one step short, so the final positions are set exactly here.
        Panel_Time.transform.localPosition = Pos_Time;
        Btn_Boost.transform.localPosition = Pos_Fast;
        Panel_Collect.transform.localPosition = Pos_Collect;
        Btn_Upgrade.transform.localPosition = Pos_Upgrade;

        // Checked every 0.5 s, the menu stays open until DelaySec has passed since the last input
        // and no hold is in progress. CloseButtons ends the wait by stopping this routine instead.
        while (IsOpenedMenu)
        {
            if (LastInputTime + DelaySec < Time.time && IsPressMenu == false)
            {
                break;
            }
            yield return DelayInterval;
        }
        // Cleared before collapsing, so CloseButtons ignores any call from here on.
        IsOpenedMenu = false;

        // Runs the same step schedule backwards, so the last control to open is the first to
        // close.
        for (var i = TotalFrame - 1; 0 < i; i--)
        {
            if (i < TimeFrameEnd)
            {
                Panel_Time.transform.localPosition = OneCycleTime * i;
            }

            if (FastFrameStart < i && i < FastFrameEnd)
            {
                Btn_Boost.transform.localPosition = OneCycleFast * (i - FastFrameStart);
            }

            if (CollectFrameStart < i && i < CollectFrameEnd)
            {
                Panel_Collect.transform.localPosition = OneCycleCollect * (i - CollectFrameStart);
            }

            if (UpgradeFrameStart < i)
            {
                Btn_Upgrade.transform.localPosition = OneCycleUpgrade * (i - UpgradeFrameStart);
            }

            yield return AnimateInterval;
        }
        Panel_Time.transform.localPosition = Vector3.zero;
        Btn_Boost.transform.localPosition = Vector3.zero;
        Panel_Collect.transform.localPosition = Vector3.zero;
        Btn_Upgrade.transform.localPosition = Vector3.zero;

        Set_ButtonsVisible(false);
        // Clears the collect timer callback once the controls are hidden.
        PlanetData.OnCollectTimer = null;
    }

    /// <summary>
    /// Collapses using the same schedule as the closing half of CO_VIEW_BUTTONS. At each step, a
    /// control outside its window stays where it is. On a half-open menu, each control therefore
    /// jumps to its scheduled position when its window begins.
    /// </summary>
    private IEnumerator CO_CLOSE_BUTTONS()
    {
        IsOpenedMenu = false;
        var FastFrameStart = IntervalFrame;
        var CollectFrameStart = IntervalFrame * 2;
        var UpgradeFrameStart = IntervalFrame * 3;

        var TimeFrameEnd = TotalFrame - IntervalFrame * 3;
        var FastFrameEnd = TotalFrame - IntervalFrame * 2;
        var CollectFrameEnd = TotalFrame - IntervalFrame;
        for (var i = TotalFrame - 1; 0 < i; i--)
        {
            if (i < TimeFrameEnd)
            {
                Panel_Time.transform.localPosition = OneCycleTime * i;
            }

            if (FastFrameStart < i && i < FastFrameEnd)
            {
                Btn_Boost.transform.localPosition = OneCycleFast * (i - FastFrameStart);
            }

            if (CollectFrameStart < i && i < CollectFrameEnd)
            {
                Panel_Collect.transform.localPosition = OneCycleCollect * (i - CollectFrameStart);
            }

            if (UpgradeFrameStart < i)
            {
                Btn_Upgrade.transform.localPosition = OneCycleUpgrade * (i - UpgradeFrameStart);
            }

            yield return AnimateInterval;
        }
        Panel_Time.transform.localPosition = Vector3.zero;
        Btn_Boost.transform.localPosition = Vector3.zero;
        Panel_Collect.transform.localPosition = Vector3.zero;
        Btn_Upgrade.transform.localPosition = Vector3.zero;
        Set_ButtonsVisible(false);
        PlanetData.OnCollectTimer = null;
    }

    private bool IsLoopSave;
    /// <summary>
    /// Held-upgrade loop: waits PressDelay, tries one upgrade, then keeps upgrading every
    /// UpgradeInterval until an upgrade fails.
    /// </summary>
    private IEnumerator CO_UPGRADE()
    {
        IsNonClick = false;
        yield return PressDelay;
        IsNonClick = true;
        IsLoopSave = false;

        bool Result = PlanetUpgrade(true);
        // A failure on the first try leaves IsLoopSave false, because nothing has changed that
        // needs saving.
        if (Result == false)
        {
            MonoSingleton<SoundManager>.instance.Set_AudioPlay("SE", "GameAudioPack", "se_notmoney");
            yield break;
        }

        IsLoopSave = true;
        MonoSingleton<SoundManager>.instance.Set_AudioPlayLoop("SE", "GameAudioPack", "se_button_continue");
        while (true)
        {
            yield return UpgradeInterval;
            Result = PlanetUpgrade(true);
            if (Result == false)
            {
                MonoSingleton<SoundManager>.instance.Set_AudioPlayLoopOff("SE", "se_button_continue");
                MonoSingleton<SoundManager>.instance.Set_AudioPlay("SE", "GameAudioPack", "se_notmoney");
                DataManager.PlanetData.Set_LevelUpPlanet_Save();
                IsLoopSave = false;
                yield break;
            }
        }
    }

    /// <summary>
    /// Tries one level-up for this planet. On success it refreshes the labels and may open the
    /// milestone popup; otherwise it opens a popup for the failure reason. Returns true only on
    /// Success.
    /// </summary>
    private bool PlanetUpgrade(bool IsLoop = false)
    {
        if (PlanetData == null)
        {
            return false;
        }

        var Result = IsLoop ? DataManager.PlanetData.Set_LevelUpPlanet_Loop((int)PlanetData.IDX)
                    : DataManager.PlanetData.Set_LevelUpPlanet((int)PlanetData.IDX);

        if (Result == E_PlanetLevelUpResult.Success)
        {
            PlanetInfoUpdate();
            // The level-up popup opens at level 50 and at every multiple of 100 (100, 200 and so
            // on), but not at 150. The positive check keeps level 0 from matching, since 0 % 100
            // is 0.
            if (0 < PlanetData.PlanetLevel)
            {
                if (PlanetData.PlanetLevel == 50 || ((PlanetData.PlanetLevel % 100) == 0))
                {
                    var UI_LvUpResult = MonoSingleton<PageManager>.instance.Get_Page<Page_PopPlanetQuest>(E_PageName.PopPlanetLvUpResult);
                    UI_LvUpResult.SetActive(true);
                    UI_LvUpResult.Set_PlanetInfo(PlanetData);
                }
            }
        }
        else
        {
            var UI_LvUpResult = MonoSingleton<PageManager>.instance.Get_Page<Page_PopPlanetQuest>(E_PageName.PopPlanetLvUpResult);
            // No failure popup is raised while the level-up popup is showing, so a milestone popup
            // opened during a held upgrade stays uncovered.
            if (UI_LvUpResult.gameObject.activeSelf == false)
            {
                switch (Result)
                {
                    case E_PlanetLevelUpResult.LockManager:
                        MonoSingleton<PageManager>.instance.SetReActive_Page(E_PageName.PopNoManagerUnlockResult);
                        break;
                    case E_PlanetLevelUpResult.OutOfManagerLv:
                        MonoSingleton<PageManager>.instance.SetReActive_Page(E_PageName.PopNotManagerLevelResult);
                        break;
                    case E_PlanetLevelUpResult.MaxLevel:
                        MonoSingleton<PageManager>.instance.SetReActive_Page(E_PageName.PopMaxLevelResult);
                        break;
                    // Any other failure reason is treated as a crystal shortage.
                    default:
                        var Page = MonoSingleton<PageManager>.instance.Get_Page<Page_PopMessageResult>(E_PageName.PopNoGoodsResult);
                        Page.Label_Message.Set_CustomText = (Number, Text) =>
                        {
                            return string.Format(Text, DataManager.TextData.Get_CostText(PM_Data.E_CostType.Crystal));
                        };
                        Page.Label_Message.Set_Update();
                        Page.SetReActive();
                        break;
                }
            }
        }
        return (Result == E_PlanetLevelUpResult.Success);
    }
}

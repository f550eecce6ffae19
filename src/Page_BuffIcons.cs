/*
 * Shows six timed buff icons: two for store high-mineral timers and four for the wormholes of
 * galaxies 2 to 5. Each icon has a remaining-time label and a popup. OnFirstSequence hides every
 * icon and popup, sizes each popup to its text, wires the button callbacks and then hooks the data
 * layer's timer callbacks. After that the data layer drives the page: each timer tick reaches a
 * small per-icon forwarder, which hands its button and label to one of two shared routines. Those
 * routines show or hide the icon by the remaining time and refresh its label, and the wormhole
 * routine also toggles the matching wormhole object in the scene.
 */
using PM_Data;
using UI_Script;
using UnityEngine;
using UnityEngine.UI;
using BriroDex;

//--------------------------------------------------------
public class Page_BuffIcons : UI_Page {

    #region UNITY_Objs
    //----------------------------------------------------
    [SerializeField]    private UI_EventListener            Btn_Gift_Highmineral;
    [SerializeField]    private Text                        Label_Gift_HighmineralRemainingTime;
    [SerializeField]    private RectTransform               Panel_Pop_Gift_Highmineral;
    [SerializeField]    private UI_TextListener             Label_Pop_Gift_Highmineral;

    [SerializeField]    private UI_EventListener            Btn_Highmineral;
    [SerializeField]    private Text                        Label_HighmineralRemainingTime;
    [SerializeField]    private RectTransform               Panel_Pop_Highmineral;
    [SerializeField]    private UI_TextListener             Label_Pop_Highmineral;

    [SerializeField]    private UI_EventListener            Btn_WormHole02;
    [SerializeField]    private Text                        Label_WormHole02RemainingTime;
    [SerializeField]    private RectTransform               Panel_Pop_WormHole02;
    [SerializeField]    private UI_TextListener             Label_Pop_WormHole02;

    [SerializeField]    private UI_EventListener            Btn_WormHole03;
    [SerializeField]    private Text                        Label_WormHole03RemainingTime;
    [SerializeField]    private RectTransform               Panel_Pop_WormHole03;
    [SerializeField]    private UI_TextListener             Label_Pop_WormHole03;

    [SerializeField]    private UI_EventListener            Btn_WormHole04;
    [SerializeField]    private Text                        Label_WormHole04RemainingTime;
    [SerializeField]    private RectTransform               Panel_Pop_WormHole04;
    [SerializeField]    private UI_TextListener             Label_Pop_WormHole04;

    [SerializeField]    private UI_EventListener            Btn_WormHole05;
    [SerializeField]    private Text                        Label_WormHole05RemainingTime;
    [SerializeField]    private RectTransform               Panel_Pop_WormHole05;
    [SerializeField]    private UI_TextListener             Label_Pop_WormHole05;
    //----------------------------------------------------
    #endregion UNITY_Objs

    #region Inherited Event
    //----------------------------------------------------
    protected override void OnFirstSequence() {

        // Every icon starts hidden and appears only once its timer callback reports at least one
        // second left.
        Btn_Gift_Highmineral.gameObject.SetActive(false);
        Btn_Highmineral.gameObject.SetActive(false);
        Btn_WormHole02.gameObject.SetActive(false);
        Btn_WormHole03.gameObject.SetActive(false);
        Btn_WormHole04.gameObject.SetActive(false);
        Btn_WormHole05.gameObject.SetActive(false);

        // When the label finishes updating, its popup panel is fitted to the label's height and
        // then enlarged with SetAddSize(0, 60), so the panel is always sized from the current
        // text.
        Label_Pop_Gift_Highmineral.Set_UpdateFinish = () => {
            SetAutoSize(Panel_Pop_Gift_Highmineral, Label_Pop_Gift_Highmineral.Label, E_ResizeMode.Height);
            SetAddSize(Panel_Pop_Gift_Highmineral, 0, 60);
        };
        // Set_Update is called only after Set_UpdateFinish is assigned, so the resize callback is
        // already in place for this update.
        Label_Pop_Gift_Highmineral.Set_Update();


        // The same fit-then-enlarge pattern is repeated for each of the other popups.
        Label_Pop_Highmineral.Set_UpdateFinish = () => {
            SetAutoSize(Panel_Pop_Highmineral, Label_Pop_Highmineral.Label, E_ResizeMode.Height);
            SetAddSize(Panel_Pop_Highmineral, 0, 60);
        };
        Label_Pop_Highmineral.Set_Update();


        Label_Pop_WormHole02.Set_UpdateFinish = () => {
            SetAutoSize(Panel_Pop_WormHole02, Label_Pop_WormHole02.Label, E_ResizeMode.Height);
            SetAddSize(Panel_Pop_WormHole02, 0, 60);
        };
        Label_Pop_WormHole02.Set_Update();


        Label_Pop_WormHole03.Set_UpdateFinish = () => {
            SetAutoSize(Panel_Pop_WormHole03, Label_Pop_WormHole03.Label, E_ResizeMode.Height);
            SetAddSize(Panel_Pop_WormHole03, 0, 60);
        };
        Label_Pop_WormHole03.Set_Update();


        Label_Pop_WormHole04.Set_UpdateFinish = () => {
            SetAutoSize(Panel_Pop_WormHole04, Label_Pop_WormHole04.Label, E_ResizeMode.Height);
            SetAddSize(Panel_Pop_WormHole04, 0, 60);
        };
        Label_Pop_WormHole04.Set_Update();


        Label_Pop_WormHole05.Set_UpdateFinish = () => {
            SetAutoSize(Panel_Pop_WormHole05, Label_Pop_WormHole05.Label, E_ResizeMode.Height);
            SetAddSize(Panel_Pop_WormHole05, 0, 60);
        };
        Label_Pop_WormHole05.Set_Update();

        //--------------

        Panel_Pop_Gift_Highmineral.gameObject.SetActive(false);
        Panel_Pop_Highmineral.gameObject.SetActive(false);
        Panel_Pop_WormHole02.gameObject.SetActive(false);
        Panel_Pop_WormHole03.gameObject.SetActive(false);
        Panel_Pop_WormHole04.gameObject.SetActive(false);
        Panel_Pop_WormHole05.gameObject.SetActive(false);

        //--------------

        Btn_Gift_Highmineral.AddPressEvent(sender => {
            // The first callback shows the popup and the second hides it, so each popup is visible
            // only between these two events of its own button.
            Panel_Pop_Gift_Highmineral.gameObject.SetActive(true);
        }, sender => {
            Panel_Pop_Gift_Highmineral.gameObject.SetActive(false);
        });

        Btn_Highmineral.AddPressEvent(sender => {
            Panel_Pop_Highmineral.gameObject.SetActive(true);
        }, sender => {
            Panel_Pop_Highmineral.gameObject.SetActive(false);
        });

        Btn_WormHole02.AddPressEvent(sender => {
            Panel_Pop_WormHole02.gameObject.SetActive(true);
        }, sender => {
            Panel_Pop_WormHole02.gameObject.SetActive(false);
        });

        Btn_WormHole03.AddPressEvent(sender => {
            Panel_Pop_WormHole03.gameObject.SetActive(true);
        }, sender => {
            Panel_Pop_WormHole03.gameObject.SetActive(false);
        });

        Btn_WormHole04.AddPressEvent(sender => {
            Panel_Pop_WormHole04.gameObject.SetActive(true);
        }, sender => {
            Panel_Pop_WormHole04.gameObject.SetActive(false);
        });

        Btn_WormHole05.AddPressEvent(sender => {
            Panel_Pop_WormHole05.gameObject.SetActive(true);
        }, sender => {
            Panel_Pop_WormHole05.gameObject.SetActive(false);
        });

        //--------------

        BriroDex.DataManager.StoreData.Gift_HighmineralUpdateEvent = Set_Gift_HighmineralTime;
        // These handlers and the galaxy handlers below are assigned with '=', so each one replaces
        // any handler registered before instead of adding to it.
        BriroDex.DataManager.StoreData.HighmineralUpdateEvent = Set_HighmineralTime;
        // Galaxies 2 to 5 map to WormHole02 to WormHole05. If Get_Galaxy returns null for one,
        // that button never receives a timer call and stays hidden from the start of this method.
        Data_Galaxy Data_Galaxy_02 = BriroDex.DataManager.GalaxyData.Get_Galaxy(2);
        if(Data_Galaxy_02 != null) Data_Galaxy_02.OnWormHoleTimer = Set_WormHole02Time;
        Data_Galaxy Data_Galaxy_03 = BriroDex.DataManager.GalaxyData.Get_Galaxy(3);
        if(Data_Galaxy_03 != null) Data_Galaxy_03.OnWormHoleTimer = Set_WormHole03Time;
        Data_Galaxy Data_Galaxy_04 = BriroDex.DataManager.GalaxyData.Get_Galaxy(4);
        if(Data_Galaxy_04 != null) Data_Galaxy_04.OnWormHoleTimer = Set_WormHole04Time;
        Data_Galaxy Data_Galaxy_05 = BriroDex.DataManager.GalaxyData.Get_Galaxy(5);
        if(Data_Galaxy_05 != null) Data_Galaxy_05.OnWormHoleTimer = Set_WormHole05Time;
    }
    //----------------------------------------------------
    #endregion Inherited Event

    #region Method
    //----------------------------------------------------
    private void Set_Gift_HighmineralTime(float Time) {
        // Both high-mineral timers share one show/hide routine and differ only in the button and
        // label they update.
        Set_HighmineralTime(Time, Btn_Gift_Highmineral, Label_Gift_HighmineralRemainingTime);
    }
    //----------------------------------------------------
    private void Set_HighmineralTime(float Time) {
        Set_HighmineralTime(Time, Btn_Highmineral, Label_HighmineralRemainingTime);
    }
    //----------------------------------------------------
    private void Set_WormHole02Time(float Time) {
        // The galaxy number is passed along so the shared routine can find the matching wormhole
        // object in the scene.
        Set_WormHoleTime(Time, 2, Btn_WormHole02, Label_WormHole02RemainingTime);
    }
    //----------------------------------------------------
    private void Set_WormHole03Time(float Time) {
        Set_WormHoleTime(Time, 3, Btn_WormHole03, Label_WormHole03RemainingTime);
    }
    //----------------------------------------------------
    private void Set_WormHole04Time(float Time) {
        Set_WormHoleTime(Time, 4, Btn_WormHole04, Label_WormHole04RemainingTime);
    }
    //----------------------------------------------------
    private void Set_WormHole05Time(float Time) {
        Set_WormHoleTime(Time, 5, Btn_WormHole05, Label_WormHole05RemainingTime);
    }
    //----------------------------------------------------
    private void Set_HighmineralTime(float Time, UI_EventListener Btn_WormHole, Text Label_WormHole) {
        // Anything below one second counts as expired: Time 0.6 hides the icon, while Time 1.0 or
        // more shows it. SetActive(true) is called only when the button is not already active.
        if (Time < 1.0f) {
            Btn_WormHole.gameObject.SetActive(false);
        } else if(Btn_WormHole.gameObject.activeSelf == false){
            Btn_WormHole.gameObject.SetActive(true);
        }

        // activeInHierarchy is false when the button or any parent, such as this page, is
        // inactive. In that case the label is left as it was, and a hidden icon keeps its last
        // text.
        if (Btn_WormHole.gameObject.activeInHierarchy == false) return;
        
        Label_WormHole.text = G_Common.TimeSpan_HHMMSS(Time);
    }
    //----------------------------------------------------
    private void Set_WormHoleTime(float Time, int IDX, UI_EventListener Btn_WormHole, Text Label_WormHole) {
        // The wormhole object is looked up by galaxy number on every tick. It may be null, and
        // then only the icon is handled.
        GameObject _O_WormHole = MonoSingleton<DistributionManager>.instance.Get_WormHole(IDX);
        // The hide branch runs on every tick below one second, so the wormhole object is switched
        // off each time. The show branch runs only when the button was inactive, so the object is
        // switched on only at that transition and is not re-activated while the icon stays
        // visible.
        if (Time < 1.0f) {
            Btn_WormHole.gameObject.SetActive(false);
            if (_O_WormHole != null) {
                _O_WormHole.SetActive(false);
            }
        } else if (Btn_WormHole.gameObject.activeSelf == false) {
            Btn_WormHole.gameObject.SetActive(true);
            if (_O_WormHole != null) {
                _O_WormHole.SetActive(true);
            }
        }

        if (Btn_WormHole.gameObject.activeInHierarchy == false) return;

        Label_WormHole.text = G_Common.TimeSpan_HHMMSS(Time);
    }
    //----------------------------------------------------
    #endregion Method
}
//--------------------------------------------------------

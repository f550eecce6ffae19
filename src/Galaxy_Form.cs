/*
 * Drives one galaxy panel: its planets, the button that unlocks the next galaxy, and the travel
 * objects it registers under its galaxy index. OnFirstSequence reads the galaxy data for
 * OpenGalaxyNumber, fills the cost label and sets up each planet. It then wires the unlock button
 * to show either a not-enough-goods message or the unlock popup, which receives this form.
 * GalacticExploration opens the galaxy, tells the main galaxy page to show it, and plays
 * Ani_Unlock, whose animation event hides the button. Set_Reset restores the button and resets
 * every planet.
 */
using PM_Data;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Galaxy_Form : UI_Script.UI_Form
{
    [Header("은하정보")]
    [SerializeField]
    private int _OpenGalaxyNumber = 0;
    [SerializeField]
    private Button UIBtn_NextGalaxy = null;
    [SerializeField]
    private UI_Script.UI_TextListener Label_NextGalaxy = null;
    [SerializeField]
    private Text Label_GalacticExplorationCost = null;
    [SerializeField]
    private UI_SpriteAnimator Ani_Unlock = null;



    [SerializeField]
    [Header("항해")]
    private RectTransform StarWay;
    [SerializeField]
    private RectTransform Portal;
    [SerializeField]
    private RectTransform Default_Effect;
    [SerializeField]
    private GameObject WormHole = null;

    private GalaxyList_Form GalaxyList = null;

    [Header("행성목록")]
    [SerializeField]
    private List<Planet_Form> PlanetList = new List<Planet_Form>();

    public int OpenGalaxyNumber { get { return _OpenGalaxyNumber; } private set { _OpenGalaxyNumber = value; } }
    public Data_Galaxy GalaxyData { get; private set; }

    private Page_PopUnlock PagePopUnlock { get { return UI_Script.PageManager.instance.Get_Page<Page_PopUnlock>(UI_Script.E_PageName.PopUnlock); } }

    public bool GalacticExploration()
    {
        // Everything below runs only when Set_GalaxyOpen reports success; otherwise the method
        // returns false and changes nothing on screen.
        if (BriroDex.DataManager.GalaxyData.Set_GalaxyOpen(OpenGalaxyNumber))
        {
            UI_Script.PageManager.instance.SetActive_Page(true , UI_Script.E_PageName.PopGalaxyUnlockResult);

            var Page = UI_Script.PageManager.instance.Get_Page<Page_MainGame>(UI_Script.E_PageName.Galaxy);
            if(Page != null)
                Page.OpenGalaxy(OpenGalaxyNumber);

            // The button is disabled here and only hidden later by the animation event, so it
            // cannot be pressed again while the animation plays.
            if(UIBtn_NextGalaxy != null)
            UIBtn_NextGalaxy.interactable = false;
            if(Ani_Unlock != null)
            Ani_Unlock.Play();

            MonoSingleton<GameManager>.instance.Vibrate();
            return true;
        }
        return false;
    }

    public void RegisterForm(int IDX)
    {
        // The travel objects are keyed by the 1-based index passed from the galaxy list.
        MonoSingleton<DistributionManager>.instance.RegisterStarWay(IDX, StarWay);
        MonoSingleton<DistributionManager>.instance.RegisterPortal(IDX, Portal);
        MonoSingleton<DistributionManager>.instance.RegisterWormHole(IDX, WormHole);

        // With OpenGalaxy at 3, panels registered as 1 and 2 hide their next-galaxy button.
        if (IDX < BriroDex.DataManager.GalaxyData.OpenGalaxy)
        {
            HideBtn();
        }
    }

    public void CloseButtons()
    {
        for (int i = 0; i < PlanetList.Count; ++i)
        {
            if (PlanetList[i] == null)
                continue;

            PlanetList[i].CloseButtons();
        }
    }

    public void Set_Reset()
    {
        if(UIBtn_NextGalaxy != null)
        {
            // Visibility and interactability are both restored, since unlocking and registration
            // change them separately.
            UIBtn_NextGalaxy.gameObject.SetActive(true);
            UIBtn_NextGalaxy.interactable = true;
        }

        for (int i = 0; i < PlanetList.Count; ++i)
        {
            var Planet = PlanetList[i];
            if (Planet == null)
                continue;

            Planet.Set_Reset();
        }
    }

    private void HideBtn()
    {
        if(UIBtn_NextGalaxy != null)
        {
            UIBtn_NextGalaxy.gameObject.SetActive(false);
        }
    }

    protected override void OnFirstSequence()
    {
        GalaxyList = this.GetClass<GalaxyList_Form>(IsParent);

        GalaxyData = BriroDex.DataManager.GalaxyData.Get_Galaxy(OpenGalaxyNumber);
        if(GalaxyData != null)
        {
            Label_NextGalaxy.Label_Number = (int)GalaxyData.Key_TextDesc;
            Label_GalacticExplorationCost.text = G_Common.Get_BigIntText(GalaxyData.UnlockCost.ToChar(), 1, 1);

            // Widens the cost label to its preferred width so the formatted number is not cut off.
            var Size = Label_GalacticExplorationCost.rectTransform.sizeDelta;
            Size.x = Label_GalacticExplorationCost.preferredWidth;
            Label_GalacticExplorationCost.rectTransform.sizeDelta = Size;
        }
        

        for (int i=0; i < PlanetList.Count; ++i)
        {
            var Planet = PlanetList[i];
            if (Planet == null)
                continue;

            // Planets get the galaxy list, not this panel, as their parent.
            Planet.IsParent = GalaxyList;
            Planet.SetActive(true);
            Planet.Set_Name();
            Planet.PlanetInfoUpdate();
        }

        if (UIBtn_NextGalaxy != null)
        {
            UIBtn_NextGalaxy.onClick.AddListener(() =>
            {
                // A failed cost check shows the no-goods popup with the crystal cost text and
                // stops before the unlock popup.
                if (BriroDex.DataManager.GalaxyData.Get_GalaxyCostCheck(OpenGalaxyNumber) == false)
                {
                    var Page = UI_Script.PageManager.instance.Get_Page<Page_PopMessageResult>(UI_Script.E_PageName.PopNoGoodsResult);
                    Page.Label_Message.Set_CustomText = (Number, Text) =>
                    {
                        return string.Format(Text, BriroDex.DataManager.TextData.Get_CostText(E_CostType.Crystal));
                    };
                    Page.SetReActive();

                    return;
                }

                SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_basic", 0f);
                PagePopUnlock.SetActive(true);
                PagePopUnlock.WorkGalaxyForm(this);
            });
        }

        // Hides the button partway through the unlock animation.
        if(Ani_Unlock != null)
        Ani_Unlock.AddEvent(5, (sender) =>
        {
            HideBtn();
        });

        OnEnableEvent = (sender) =>
        {
            if(Ani_Unlock != null)
            Ani_Unlock.Stop();
        };
    }

    private void Awake()
    {
        // A panel that has not run its first sequence yet starts inactive; the list's OpenGalaxy
        // activates it when the galaxy is added.
        if (IsFirstSequenced == false)
        {
            this.gameObject.SetActive(false);
        }
    }
}

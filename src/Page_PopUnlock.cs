/*
 * Asks the player to confirm unlocking either a planet or a galaxy. A caller first passes the form
 * through WorkPlanetForm or WorkGalaxyForm, which stores it, looks up its display name and
 * refreshes the label. The Yes handler then checks the cost, runs the purchase or exploration on
 * that form and plays a sound for the outcome. Whichever Work call ran last decides the branch Yes
 * takes.
 */
using BriroDex;
using UI_Script;
using UnityEngine;
using UnityEngine.UI;

public class Page_PopUnlock : UI_Page
{
    // --------------------------------------------------------------------------------
    [SerializeField] private UI_EventListener   Btn_Yes;
    [SerializeField] private UI_EventListener   Btn_No;

    [SerializeField] private UI_TextListener    Label_Unlock;
    [SerializeField] private Image              Img_Icon;

    // --------------------------------------------------------------------------------

    private Planet_Form                 PlanetForm;
    private Galaxy_Form                 GalaxyForm;

    /// <summary>
    /// Set by whichever Work method ran last; the form field of the other kind keeps its earlier
    /// value and is ignored.
    /// </summary>
    private bool                        IsPlanetWork;

    /// <summary>
    /// Localized name of the item being unlocked, inserted into the label by the custom text
    /// handler set in OnFirstSequence.
    /// </summary>
    private string                      UnlockName;

    // --------------------------------------------------------------------------------

    public void WorkPlanetForm(Planet_Form Form)
    {
        PlanetForm      = Form;
        UnlockName      = DataManager.TextData.Get_Text((int)PlanetForm.PlanetData.Key_TextName);
        // UnlockName is assigned before the refresh so the label's format handler sees the new
        // name.
        Label_Unlock.Set_Update();
        IsPlanetWork    = true;
    }

    public void WorkGalaxyForm(Galaxy_Form Form)
    {
        this.GalaxyForm = Form;
        UnlockName      = DataManager.TextData.Get_Text((int)GalaxyForm.GalaxyData.Key_TextName);
        Label_Unlock.Set_Update();
        IsPlanetWork    = false;
    }

    protected override void OnFirstSequence()
    {
        Btn_Yes.AddTriggerEvent((UnityEngine.EventSystems.EventTriggerType.PointerClick), (value) =>
        {
            // The popup hides before the outcome is known, so the no-goods page or the sound
            // follows after it closes.
            SetActive(false);

            if (IsPlanetWork)
            {
                if (PlanetForm == null)
                    return;

                // If the cost check fails, the no-goods result page is shown and PlanetBuy is
                // never called; if the check passes but PlanetBuy still returns false, only the
                // not-money sound plays.
                if (!DataManager.PlanetData.Get_PlanetCostCheck((int)PlanetForm.PlanetData.IDX))
                {
                    MonoSingleton<PageManager>.instance.SetActive_Page(true, E_PageName.PopNoGoodsResult);
                    return;
                }

                if (!PlanetForm.PlanetBuy())
                    MonoSingleton<SoundManager>.instance.Set_AudioPlay("SE", "GameAudioPack", "se_notmoney", 0.0f);
                else
                    MonoSingleton<SoundManager>.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_basic", 0.0f);
            }
            else
            {
                if (GalaxyForm == null)
                    return;

                if(!DataManager.GalaxyData.Get_GalaxyCostCheck((int)GalaxyForm.GalaxyData.IDX))
                {
                    MonoSingleton<PageManager>.instance.SetActive_Page(true, E_PageName.PopNoGoodsResult);
                    return;
                }


                if (!GalaxyForm.GalacticExploration())
                    MonoSingleton<SoundManager>.instance.Set_AudioPlay("SE", "GameAudioPack", "se_notmoney", 0.0f);
                else
                    MonoSingleton<SoundManager>.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_basic", 0.0f);
            }
        });

        Btn_No.AddTriggerEvent((UnityEngine.EventSystems.EventTriggerType.PointerClick), (value) =>
        {
            SetActive(false);
            MonoSingleton<SoundManager>.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_fail", 0.0f);
        });

        // The label's text is used as a format string, so a value such as "Unlock {0}?" shows with
        // UnlockName in place of {0}.
        Label_Unlock.Set_CustomText = (key, value) => string.Format(value, UnlockName);
    }
}

/*
 * Planet upgrade pop-up. Set_PlanetInfo plays sounds unless sound effects are muted, shows the
 * planet's sprite and level, restarts the effect animation and flashes the quest marker on the
 * game interface. The animation listener's callback then hides the effect and the page.
 */
using PM_Data;
using UI_Script;
using UnityEngine;
using UnityEngine.UI;
using BriroDex;

public class Page_PopPlanetQuest : UI_Page
{
    [SerializeField] private Image Img_Planet = null;
    [SerializeField] private Text Label_Level = null;
    [SerializeField] private Animator Anime_Effect = null;
    [SerializeField] private AnimationListener AniEvent_Listener = null;

    protected override void OnFirstSequence()
    {
        AniEvent_Listener.Set_Add((time) =>
        {
            Anime_Effect.gameObject.SetActive(false);
            SetActive(false);
        });
    }

    public void Set_PlanetInfo(Data_Planet PlanetData)
    {
        if (PlanetData == null)
            return;

        if (!DataManager.UserData.Mute_SE)
        {
            SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_quest_clear", 0.0f);
            SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_planet_unlock", 0.0f);
        }

        Img_Planet.sprite = SpritePackManager.instance.Get_Item("UI_PlanetUpgrade_G0" + PlanetData.Key_Galaxy, PlanetData.Tag_ResPlanet);

        // A level of 0 or less leaves the label text from the previous call.
        if (0 < PlanetData.PlanetLevel)
        {
            // Level 50 is shown as is. Any other level is rounded down to a hundred by integer
            // division, so 250 shows 200 and 75 shows 0.
            Label_Level.text = PlanetData.PlanetLevel == 50 ? "50" : (PlanetData.PlanetLevel / 100 * 100).ToString();
        }

        Anime_Effect.StopPlayback();
        Anime_Effect.gameObject.SetActive(false);
        Anime_Effect.gameObject.SetActive(true);

        Page_GameInterface PlayPage = PageManager.instance.Get_Page<Page_GameInterface>(E_PageName.Interface);
        if (PlayPage != null)
        {
            PlayPage.Set_OnQuestFlash();
        }
    }
}

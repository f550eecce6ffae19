/*
 * Manager unlock pop-up for a planet. Set_PlanetInfo ignores planets without a manager and plays
 * sounds unless sound effects are muted. It then loads the manager's unlock face from the galaxy's
 * sprite pack at native size, formats the description with the manager's name, restarts the effect
 * and flashes the manager marker. The animation callback hides the effect and the page.
 */
using PM_Data;
using UI_Script;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using BriroDex;

public class Page_PopPlanetUnlock : UI_Page
{
    [SerializeField] private Image Img_Face = null;
    [SerializeField] private UI_TextListener Label_Desc = null;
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

        if (PlanetData.Manager == null)
            return;

        if (!DataManager.UserData.Mute_SE)
        {
            SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_quest_clear", 0.0f);
            SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_planet_unlock", 0.0f);
        }

        Img_Face.sprite = SpritePackManager.instance.Get_Item("UI_ManagerFace_Unlock_G0" + PlanetData.Key_Galaxy.ToString(), PlanetData.Manager.Tag_ResManager + "_unlock");
        Img_Face.SetNativeSize();

        // The description text is used as a format string, and the manager name fills its
        // placeholder. The lambda captures PlanetData, so later text updates use this planet until
        // the next call replaces it.
        Label_Desc.Set_CustomText = (Key, Text) => { return string.Format(Text, DataManager.TextData.Get_Text((int)PlanetData.Manager.Key_TextName)); };

        Anime_Effect.StopPlayback();
        Anime_Effect.gameObject.SetActive(false);
        Anime_Effect.gameObject.SetActive(true);

        Page_GameInterface PlayPage = PageManager.instance.Get_Page<Page_GameInterface>(E_PageName.Interface);
        if(PlayPage != null)
        {
            PlayPage.Set_OnManagerFlash();
        }
    }
}

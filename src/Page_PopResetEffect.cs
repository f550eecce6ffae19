/*
 * Reset effect pop-up. Each enable restarts the effect animation and plays the reset sound, and
 * the animation listener's callback hides the effect and the page.
 */
using UnityEngine;
using BriroDex;
using PM_Data;
using UI_Script;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Page_PopResetEffect : UI_Page
{
    [SerializeField] private Animator Anime_Effect = null;
    [SerializeField] private AnimationListener AniEvent_Listener = null;

    protected override void OnFirstSequence()
    {
        OnEnableEvent = (sender) =>
        {
            Anime_Effect.StopPlayback();
            // The end callback turned this object off, so activating it again here replays the
            // animation from the start.
            Anime_Effect.gameObject.SetActive(true);
            SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_reset", 0.0f);
        };

        AniEvent_Listener.Set_Add((time) =>
        {
            Anime_Effect.gameObject.SetActive(false);
            SetActive(false);
        });
    }
}

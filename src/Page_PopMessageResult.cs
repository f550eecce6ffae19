/*
 * Short message pop-up. Each enable plays a sound and restarts the message animation by turning
 * its object off and on, and the animation listener's callback hides the animation and closes the
 * page.
 */
using UI_Script;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Page_PopMessageResult : UI_Page
{
    [SerializeField] private Animator Ani_Message = null;
    [SerializeField] private AnimationListener AniEvent_Listener = null;
    [SerializeField] private UI_TextListener _Label_Message = null;

    public UI_TextListener Label_Message
    {
        get => _Label_Message;
        private set => _Label_Message = value;
    }

    protected override void OnFirstSequence()
    {
        OnEnableEvent = (sender) =>
        {
            SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_notmoney", 0.0f);
            Ani_Message.StopPlayback();
            // Turning the object off and back on resets the Animator, so the animation restarts
            // even if the previous run was still playing.
            Ani_Message.gameObject.SetActive(false);
            Ani_Message.gameObject.SetActive(true);
        };

        AniEvent_Listener.Set_Add((time) =>
        {
            Ani_Message.gameObject.SetActive(false);
            SetActive(false);
        });
    }
}

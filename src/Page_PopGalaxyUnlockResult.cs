/*
 * A galaxy-unlock result popup that plays two sounds unless sound effects are muted, restarts its
 * effect animation on every enable, and closes itself when the animation listener fires.
 */
using UnityEngine;
using UI_Script;

public class Page_PopGalaxyUnlockResult : UI_Script.UI_Page
{
	[SerializeField]
	private Animator Anime_Effect;

	[SerializeField]
	private AnimationListener AniEvent_Listener;

	[SerializeField]
	private Animator Anime_BGEffect;

	#region MonoSingleton

	protected override void OnFirstSequence()
	{
		OnEnableEvent = (object sender) =>
		{
			if (BriroDex.DataManager.UserData.Mute_SE == false) 
			{
				SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_quest_clear");
				SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_planet_unlock");
			}

			// Turning the object off and on again restarts the animation from its first frame.
			Anime_Effect.StopPlayback();
			Anime_Effect.gameObject.SetActive(false);

			Anime_Effect.gameObject.SetActive(true);
		};

		// The animation event is the only close path shown here, so the page stays open until it
		// fires.
		AniEvent_Listener.Set_Add((float time) =>
		{
			Anime_Effect.gameObject.SetActive(false);
			SetActive(false);
		});
	}

    #endregion MonoSingleton
}

/*
 * A popup close button that, when the game interface page exists, plays the fail sound and tells
 * the interface to clear its buttons and the game manager to clear open pages; otherwise it only
 * hides itself.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UI_Script;

public class Page_PopClose : UI_Script.UI_Page
{
	[SerializeField]
	private UI_EventListener Btn_Close;

	private Page_GameInterface GameInterface;

	#region MonoSingleton

	protected override void OnFirstSequence()
	{
		GameInterface = MonoSingleton<PageManager>.instance.Get_Page<Page_GameInterface>(E_PageName.Interface);

		Btn_Close.AddTriggerEvent(UnityEngine.EventSystems.EventTriggerType.PointerClick,EVENT_CLOSE);
	}

	private void EVENT_CLOSE(BaseEventData Data)
    {
		// The interface page is looked up once in OnFirstSequence, so it is null here only if that
		// lookup failed.
		if(GameInterface == null)
        {
			SetActive(false);
			return;
        }
		SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_fail");
		GameInterface.ButtonClean();
		GameManager.instance.PageClean();
	}

	#endregion MonoSingleton
}

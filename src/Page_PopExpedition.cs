/*
 * An expedition list popup whose list box is refilled from the data manager's expedition list each
 * time the page is enabled. Both close buttons play the fail sound and hide the page.
 */
using UnityEngine;
using UnityEngine.UI;
using UI_Script;
using ObviRo.DataClass;

public class Page_PopExpedition : UI_Script.UI_Page
{
	[SerializeField]
	private UI_EventListener Btn_Close;

	[SerializeField]
	private UI_EventListener Btn_CloseBack;

	[SerializeField]
	private Form_ListBox ListBox;

	private bool IsFirst = true;

    #region MonoSingleton

    protected override void OnFirstSequence()
    {
		// These list box settings are applied once, before any enable event calls Work.
		ListBox.IsSyncFomCreate = true;
		ListBox.SyncCount = 0;
		Btn_Close.AddTriggerEvent(UnityEngine.EventSystems.EventTriggerType.PointerClick, (UnityEngine.EventSystems.BaseEventData sender) =>
		{
			MonoSingleton<SoundManager>.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_fail");
			SetActive(false);
		});

		Btn_CloseBack.AddTriggerEvent(UnityEngine.EventSystems.EventTriggerType.PointerClick, (UnityEngine.EventSystems.BaseEventData sender) =>
		{
			MonoSingleton<SoundManager>.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_fail");
			SetActive(false);
		});

		// Rebuilds the list on every enable, so reopening shows current expedition data.
		OnEnableEvent = (object sedner) =>
		{
			ListBox.SetActive(true);
			ListBox.Work<Data_Expedition, Expedition_Form>(MonoSingleton<BriroDex.DataManager>.instance.Get_ExpeditionList());
		};
	}

	#endregion MonoSingleton

	#region Etc
	#endregion Etc
}

/*
 * A help popup with tab buttons that each show the content panel at the same index and hide the
 * rest. Tab 0 is shown silently when the page is first set up. Both close buttons play the fail
 * sound and hide the page.
 */
using System.Collections.Generic;
using UnityEngine;
using UI_Script;

public class Page_PopHelp : UI_Script.UI_Page
{
	[SerializeField]
	private UI_EventListener Btn_Close;

	[SerializeField]
	private UI_EventListener Btn_Close_Back;
	
	[SerializeField]
	private List<UI_EventListener> Btns = new List<UI_EventListener>();

	[SerializeField]
	private List<RectTransform> Contents = new List<RectTransform>();

    #region MonoSingleton

    protected override void OnFirstSequence()
    {
		Btn_Close_Back.AddTriggerEvent(UnityEngine.EventSystems.EventTriggerType.PointerClick, (UnityEngine.EventSystems.BaseEventData sender) =>
		{
			MonoSingleton<SoundManager>.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_fail");
			SetActive(false);
		});

		Btn_Close.AddTriggerEvent(UnityEngine.EventSystems.EventTriggerType.PointerClick, (UnityEngine.EventSystems.BaseEventData sender) =>
		{
			MonoSingleton<SoundManager>.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_fail");
			SetActive(false);
		});

		// Btns must hold at least five entries, or indexing throws during setup. Button i selects
		// Contents[i] for i from 0 to 4.
		Btns[0].AddTriggerEvent(UnityEngine.EventSystems.EventTriggerType.PointerClick, (UnityEngine.EventSystems.BaseEventData sender) =>
		{
			Set_HelpActive(0);
		});
		Btns[1].AddTriggerEvent(UnityEngine.EventSystems.EventTriggerType.PointerClick, (UnityEngine.EventSystems.BaseEventData sender) =>
		{
			Set_HelpActive(1);
		});
		Btns[2].AddTriggerEvent(UnityEngine.EventSystems.EventTriggerType.PointerClick, (UnityEngine.EventSystems.BaseEventData sender) =>
		{
			Set_HelpActive(2);
		});
		Btns[3].AddTriggerEvent(UnityEngine.EventSystems.EventTriggerType.PointerClick, (UnityEngine.EventSystems.BaseEventData sender) =>
		{
			Set_HelpActive(3);
		});
		Btns[4].AddTriggerEvent(UnityEngine.EventSystems.EventTriggerType.PointerClick, (UnityEngine.EventSystems.BaseEventData sender) =>
		{
			Set_HelpActive(4);
		});
		// The initial tab is chosen with SE false, so no click sound plays while the page is set
		// up.
		Set_HelpActive(0, false);
	}

    #endregion MonoSingleton

    #region Etc
    /// <summary>
    /// Shows only the panel at IDX. An IDX outside the list hides every panel, and null entries are
    /// skipped. The sound plays before the collection check, even when the check returns early.
    /// </summary>
    public void Set_HelpActive(int IDX, bool SE = true)
    {
		if (SE)
		{
			SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_basic");
		}

		if (ICollectionCheck(Contents) == false) { return; }

        for (int i = 0; i < Contents.Count; i++)
        {
            if (Contents[i] == null) { continue; }
            Contents[i].gameObject.SetActive(IDX == i);
        }
    }
    #endregion Etc
}

/*
 * A language picker. Each language entry is bound to Set_Language, and entries with no loaded
 * language data are hidden and removed from the array. Picking a language applies it, refreshes
 * the options page icon, saves it to local options and closes the popup.
 */
using UnityEngine;
using UI_Script;

public class Page_PopLanguage : UI_Script.UI_Page
{
	[SerializeField]
	private UI_EventListener Btn_Close;

	[SerializeField]
	private LanguageInfo[] Languages;

	#region MonoSingleton

	protected override void OnFirstSequence()
	{
		if (ICollectionCheck(Languages))
		{
			for (int i = 0; i < Languages.Length; i++)
			{
				// Checking for null lets empty array slots be skipped.
				if (Languages[i] != null)
				{
					Languages[i].ClickEvent = Set_Language;
					Languages[i].Set_Btn();
				}
			}
		}

		if (Btn_Close != null)
		{
			Btn_Close.AddTriggerEvent(UnityEngine.EventSystems.EventTriggerType.PointerClick, (UnityEngine.EventSystems.BaseEventData sender) =>
			{
				MonoSingleton<SoundManager>.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_fail");
				SetActive(false);
			});
		}

		if (ICollectionCheck(Languages))
		{
			for (int i = 0; i < Languages.Length; i++)
			{
				if(Languages[i] == null) { continue; }
				// Setting the slot to null makes every later loop skip this language.
				if (BriroDex.DataManager.TextData.Get_LanguageData(Languages[i].Language) == null)
				{
					Languages[i].Set_Active(false);
					Languages[i] = null;
				}
			}
		}

		OnEnableEvent = (object sender) =>
		{
			if (ICollectionCheck(Languages)) 
			{
				for (int i = 0; i < Languages.Length; i++)
				{
					if (Languages[i] == null) { continue; }
					// Only marks the current language as selected; Set_Off clears selections
					// before a new language is applied.
					if(Languages[i].Language == LabelManager.instance.CountryCode) { Languages[i].Set_Select(true); }
				}
			}
		};
	}

    #endregion MonoSingleton

    #region Etc
    private void Set_Off()
    {
		if(ICollectionCheck(Languages))
        {
            for (int i = 0; i < Languages.Length; i++)
            {
                if(Languages[i] != null) { Languages[i].Set_Select(false); }
            }
        }
    }
	/// <summary>
	/// The order is: clear selections, apply the country code, refresh the options icon, save
	/// locally, then close. The new selection is marked the next time the page is enabled.
	/// </summary>
	private void Set_Language(E_CountryCode CountryCode) 
	{
		SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_basic");

		Set_Off();

		LabelManager.instance.CountryCode = CountryCode;

		var Page = MonoSingleton<PageManager>.instance.Get_Page<Page_Option>(E_PageName.PopOption);
		if(Page != null)
        {
			Page.Set_LanguageIcon();
        }

		BriroDex.DataManager.UserData.UserInfo.LocalOptions.CountryCode = (int)CountryCode;
		BriroDex.DataManager.UserData.Save_LocalOptions();
		SetActive(false);
    }
	#endregion Etc
}

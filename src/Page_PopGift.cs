/*
 * A rewarded-ad gift popup. On enable it sets the buttons and subject text from ad readiness, gift
 * readiness and network state. It also starts a one-second polling coroutine that keeps refreshing
 * this until the gift can be taken, and updates the view-count label. Yes shows an ad, and
 * HandleShowResult grants the gift, opens the result page and requests an autosave. The close and
 * No buttons share PopClean.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UI_Script;
using PM_Data;

public class Page_PopGift : UI_Script.UI_Page
{
	[SerializeField]
	private Text Label_ADCount;

	[SerializeField]
	private UI_TextListener Label_ADClear;

	[SerializeField]
	private UI_TextListener Label_Subject;

	[SerializeField]
	private Animator Ani_Borwser;

	[SerializeField]
	private Animator Ani_Wifi;

	[SerializeField]
	private UI_EventListener Btn_Close;

	[SerializeField]
	private UI_EventListener Btn_Close_Back;

	[SerializeField]
	private UI_EventListener Btn_Yes;

	[SerializeField]
	private UI_EventListener Btn_No;

	private Page_GameInterface GameInterface;

	private WaitForSeconds _wfs = new WaitForSeconds(1f);
	private IEnumerator ViewBtn;

	#region MonoSingleton
	protected override void OnFirstSequence()
	{
		GameInterface = MonoSingleton<PageManager>.instance.Get_Page<Page_GameInterface>(E_PageName.Interface);

		// Advertisements are initialized with a game id chosen by platform: one value for macOS
		// and iOS players, another for all other platforms.
		switch (Application.platform)
		{
			case RuntimePlatform.OSXPlayer:
			case RuntimePlatform.OSXDashboardPlayer:
			case RuntimePlatform.IPhonePlayer:
				Advertisement.Initialize("UNITY_ADS_GAME_ID_IOS");
				break;
			default:
				Advertisement.Initialize("UNITY_ADS_GAME_ID_ANDROID");
				break;
		}

		OnEnableEvent = (object sender) =>
		{
			Set_Btn();
			// The coroutine handle is kept in ViewBtn so OnDisableEvent can stop it when the page
			// hides.
			StartCoroutine(ref ViewBtn, CO_ViewBtn(), false);
			// An ADMaxCount below 1 hides both counter labels and skips the count text.
			if (MonoSingleton<BriroDex.DataManager>.instance.ConfigData.ADMaxCount < 1)
            {
				Label_ADCount.gameObject.SetActive(false);
				Label_ADClear.Label.gameObject.SetActive(false);
				return;
            }
			Label_ADCount.gameObject.SetActive(true);
			Label_ADClear.Label.gameObject.SetActive(true);

			// Shows views used over the maximum, for example "3/10".
			Label_ADCount.text = BriroDex.DataManager.UserData.UserInfo.UserStore.ADViewCount + "/" + MonoSingleton<BriroDex.DataManager>.instance.ConfigData.ADMaxCount;
			SetAutoSize(Label_ADCount, MonoWorker.E_ResizeMode.Width);
		};
		OnDisableEvent = (object sender) =>
		{
			StopCoroutine(ref ViewBtn);
        };

		Btn_Close_Back.AddTriggerEvent(UnityEngine.EventSystems.EventTriggerType.PointerClick, (UnityEngine.EventSystems.BaseEventData value) =>
		{
			PopClean();
		});

		Btn_Close.AddTriggerEvent(UnityEngine.EventSystems.EventTriggerType.PointerClick, (UnityEngine.EventSystems.BaseEventData value) =>
		{
			PopClean();
		});

		Btn_Yes.AddTriggerEvent(UnityEngine.EventSystems.EventTriggerType.PointerClick, (UnityEngine.EventSystems.BaseEventData value) =>
		{
			MonoSingleton<SoundManager>.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_basic");
			// If no ad is ready, the page closes without showing an ad.
			if (UnityEngine.Advertisements.Advertisement.IsReady())
			{				
				var options = new ShowOptions { resultCallback = HandleShowResult };
				Advertisement.Show(null, options);
			}
			else 
			{
				SetActive(false);
			}
		});

		Btn_No.AddTriggerEvent(UnityEngine.EventSystems.EventTriggerType.PointerClick, (UnityEngine.EventSystems.BaseEventData value) =>
		{
			PopClean();
		});
	}

	/// <summary>
	/// Only a finished ad grants a gift. A skipped ad does nothing, and a failed ad only logs an
	/// error; in both cases the popup stays open.
	/// </summary>
	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
			case ShowResult.Finished:
				bool IsNew;
				bool IsShow = false;
				Data_AD New_AD;
				// Get_Gift returns the reward's display text and, through out parameters, the
				// granted ad entry and the IsNew flag that Set_View receives.
				string Value = BriroDex.DataManager.ADData.Get_Gift(out New_AD, out IsNew);
				if (New_AD != null)
				{
					// A Cube reward sets IsShow, which plays the cube effect on the interface.
					if(New_AD.GoodsType == E_GoodsType.Cube) { IsShow = true; }
					var Result = MonoSingleton<PageManager>.instance.Get_Page<Page_PopGiftResult>(E_PageName.PopGiftResult);
					if (Result != null) 
					{
						// IsNew is passed to Page_PopGiftResult as its ADClear flag, which decides
						// whether its second animation plays.
						Result.Set_View(New_AD, Value, IsNew);
					}
					if(New_AD.GoodsType == E_GoodsType.Cube) { IsShow = true; }
				}
				if (GameInterface != null && IsShow)
				{
					GameInterface.Play_CubeEffect();
				}
				SetActive(false);
				// The autosave callback ignores its result.
				MonoSingleton<BriroDex.DataManager>.instance.Req_AutoSaveGameData((NetworkKit.Result Result, int Code) =>
				{
					return;
				});
				
				break;
			case ShowResult.Skipped:
				break;
			case ShowResult.Failed:
				Debug.LogError("The ad failed to be shown.");
				break;
		}
	}

	private void PopClean()
    {
		if (GameInterface == null)
		{
			SetActive(false);
			return;
		}
		SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_fail");
		GameInterface.ButtonClean();
		GameManager.instance.PageClean();
	}

	/// <summary>
	/// Returns true only when an ad is ready and the gift is available; then both buttons show and
	/// the subject uses text 170101. Otherwise the subject is 170117 when offline, 170116 when the
	/// gift is ready, or 170115 with a countdown.
	/// </summary>
	private bool Set_Btn()
    {
		if (Advertisement.IsReady() && BriroDex.DataManager.UserData.UserInfo.UserStore.IsGiftReady)
		{
			Btn_Yes.gameObject.SetActive(true);
			Btn_No.gameObject.SetActive(true);
			Ani_Borwser.gameObject.SetActive(true);

			Ani_Wifi.StopPlayback();
			Ani_Wifi.gameObject.SetActive(false);

			Label_Subject.Label_Number = 170101;
			return true;
		}
		else
		{
			Btn_Yes.gameObject.SetActive(false);
			Btn_No.gameObject.SetActive(false);

			Ani_Borwser.StopPlayback();
			Ani_Borwser.gameObject.SetActive(false);

			if (!GameManager.instance.NetworkAble)
			{
				Ani_Wifi.gameObject.SetActive(true);
			}
			else 
			{
				Ani_Wifi.StopPlayback();
				Ani_Wifi.gameObject.SetActive(false);
			}
		}

		// Reached only when buttons are hidden: an online user with the gift ready but no ad
		// loaded gets 170116.
		if (!GameManager.instance.NetworkAble)
		{
			Label_Subject.Label_Number = 170117;
		}
		else
		if (BriroDex.DataManager.UserData.UserInfo.UserStore.IsGiftReady)
		{
			Label_Subject.Label_Number = 170116;       
		}
		else 
		{
			Label_Subject.Label_Number = 170115;
		}
		if (Label_Subject.Label_Number == 170115)
		{
			Label_Subject.Set_CustomText = (int Number, string Text) =>
			{
				// Remaining seconds are the interval minus the elapsed time; an interval of 300
				// with 120 elapsed gives 180. Nothing clamps it, so elapsed time past the interval
				// gives a negative value.
				float Value = MonoSingleton<BriroDex.DataManager>.instance.ConfigData.ADIntervalSec - MonoSingleton<BriroDex.DataManager>.instance.UserInfo.UserStore.Gift_ElapseSec;
				return string.Format(Text, G_Common.TimeSpan_MMSS(Value));
			};
			Label_Subject.Set_Update();
		}
		return false;
	}

	/// <summary>
	/// Calls Set_Btn every second until it returns true, so the buttons appear once both the ad and
	/// the gift are ready.
	/// </summary>
	private IEnumerator CO_ViewBtn()
    {
		while(Set_Btn() == false)
        {
			yield return _wfs;
        }
		yield break;
    }

	#endregion MonoSingleton
}

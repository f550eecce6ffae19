/*
 * Shows the message panel whenever the intro is enabled, then after IntroInfoSec seconds loads the
 * local options and applies the country code, frame rate and sound settings. It then swaps to the
 * logo panel and plays the logo music. When the logo animation listener fires, Event_LogoEnd marks
 * the logo as ready on GameManager and calls its ready check.
 */
using System.Collections;
using UI_Script;
using UnityEngine;
using UnityEngine.UI;
using BriroDex;
using Mono.Math;
public class Intro : MonoWorker
{
	[SerializeField] RectTransform Panel_Message = null;
	[SerializeField] RectTransform Panel_Logo = null;

	[SerializeField] AnimationListener Ani_LogoListener = null;

	[SerializeField] float IntroInfoSec = 3.0f;

	/// <summary>
	/// Handle of the running logo coroutine, passed by ref so OnDisable stops the same routine that
	/// OnEnable started.
	/// </summary>
	private IEnumerator ONLOGO = null;

	private void Set_Sound()
	{
		SoundManager.instance.Set_ChannelWalkOut("BGM", DataManager.UserData.Mute_BGM);
		SoundManager.instance.Set_ChannelWalkOut("SE", DataManager.UserData.Mute_SE);
		SoundManager.instance.Set_ChannelValue(SoundManager.E_AudioWorkType.Volume, "BGM", DataManager.UserData.Volume_BGM);
		SoundManager.instance.Set_ChannelValue(SoundManager.E_AudioWorkType.Volume, "SE", DataManager.UserData.Volume_SE);
	}
	private void Awake()
	{
		// Awake runs once per component, so the handler is registered once even if the intro is
		// enabled several times.
		if (Ani_LogoListener != null)
		{
			Ani_LogoListener.Set_Add(Event_LogoEnd);
		}
	}
	private void OnEnable()
	{
		if (Panel_Message != null)
		{
			Panel_Message.gameObject.SetActive(true);
		}
		if (Panel_Logo != null)
		{
			Panel_Logo.gameObject.SetActive(false);
		}
		StartCoroutine(ref ONLOGO, CO_ONLOGO());
	}
	private void OnDisable()
	{
		StopCoroutine(ref ONLOGO);
	}
	IEnumerator CO_ONLOGO()
	{
		yield return new WaitForSeconds(IntroInfoSec);
		// Options must be loaded before the country code, frame rate and Set_Sound read them from
		// UserData.
		DataManager.instance.Load_LocalOptions();
		LabelManager.instance.CountryCode = (E_CountryCode)(DataManager.UserData.UserInfo.LocalOptions.CountryCode);
		// Screen saving caps the frame rate at 24; otherwise the FPS_Max constant is used.
		Application.targetFrameRate = DataManager.UserData.UserInfo.LocalOptions.IsScreenSaving ? 24 : PM_Data.G_ConstValue.FPS_Max;

		Set_Sound();
		if (Panel_Message != null)
		{
			Panel_Message.gameObject.SetActive(false);
		}
		if (Panel_Logo != null)
		{
			Panel_Logo.gameObject.SetActive(true);
		}
		SoundManager.instance.Set_ChannelStop("BGM");

		SoundManager.instance.Set_AudioPlay("BGM", "GameAudioPack", "bgm_logo", 0f);
	}
	private void Event_LogoEnd(float Sec)
	{
		// LogoReady is set before CheckReady, so the check already sees the logo as finished.
		GameManager.instance.LogoReady = true;
		GameManager.instance.CheckReady();
	}
}

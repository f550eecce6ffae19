/*
 * Drives the options page. On setup it caches the user data and the interface page, wires each
 * button to a handler, and sets the two circular volume gauges from the stored volumes. Dragging
 * or tapping a gauge turns the touch position into an angle measured clockwise from straight below
 * the gauge centre. That angle becomes both the stored volume (0 to 1 over 0–347 degrees) and the
 * image fill (angle over 360). Showing the page refreshes the toggle overlays, language icon and
 * ID label, and hiding it saves the local options.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UI_Script;
using PM_Data;

public class Page_Option : UI_Script.UI_Page
{
	private const float MinAngle = 0f;
	/// <summary>
	/// End of the usable arc: touches past 347 degrees are ignored, so the last 13 degrees of the
	/// ring act as a gap between full and empty.
	/// </summary>
	private const float MaxAngle = 347f;
	/// <summary>
	/// Equals MaxAngle / 360 (347 / 360 ≈ 0.9638889), so a stored volume of 1 fills the image to
	/// the same point a 347-degree drag does.
	/// </summary>
	private float FloatAngle = 0.9638889f;

	[SerializeField] private Text Label_Version;
	[SerializeField] private Text Label_ID;
	[SerializeField] private UI_EventListener Btn_Close;
	
	[Header("볼륨버튼"), SerializeField] private Image Img_BGM_Guage;
	[SerializeField] private Image Img_BGM_Mute;
	[SerializeField] private UI_EventListener Btn_BGM;
	[SerializeField] private UI_EventListener Btn_BGM_Mute;
	[SerializeField] private Image Img_SE_Guage;
	[SerializeField] private Image Img_SE_Mute;
	[SerializeField] private UI_EventListener Btn_SE;
	[SerializeField] private UI_EventListener Btn_SE_Mute;
	
	[Header("소셜버튼"), SerializeField] private UI_EventListener Btn_Review;
	[SerializeField] private UI_EventListener Btn_Twitter;
	[SerializeField] private UI_EventListener Btn_Facebook;
	[SerializeField] private UI_EventListener Btn_Cafe;
	[SerializeField] private UI_EventListener Btn_LeaderBoard;
	[SerializeField] private UI_EventListener Btn_Achievement;
	
	[Header("클라우드버튼"), SerializeField] private UI_EventListener Btn_CloudSave;
	[SerializeField] private UI_EventListener Btn_CloudLoad;
	
	[Header("기타버튼"), SerializeField] private UI_EventListener Btn_ScreenSaver;
	[SerializeField] private UI_EventListener Btn_Vibrate;
	[SerializeField] private UI_EventListener Btn_Info;
	[SerializeField] private UI_EventListener Btn_Language;
	[SerializeField] private Image IMG_UnActiveScreenSaver;
	[SerializeField] private Image IMG_UnActiveVibrate;
	[SerializeField] private Image Img_LangIcon;
	[SerializeField] private UI_TextListener Label_Language;
	
	private Page_GameInterface GameInterface;
	private User_Info UserData;
	
	/// <summary>
	/// Reference direction for gauge angles: straight down from the gauge centre in screen space,
	/// so zero volume sits at the bottom of the ring.
	/// </summary>
	private Vector2 ZeroPoint = new Vector2(0, -1);	
	
	/// <summary>
	/// Calls to this are dropped unless the USE_TEST symbol is defined. It adds a large fixed
	/// amount of crystal and gas plus 1000 cubes and points, then plays the interface effects. It
	/// reads UserData, so it needs OnFirstSequence to have run.
	/// </summary>
	[System.Diagnostics.Conditional("USE_TEST")]
	private void TCmd_AddGoods()
    {
        UserData.UserGoods.Crystal += Mono.Math.BigInteger.Parse("100000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000");
        UserData.UserGoods.Gas += Mono.Math.BigInteger.Parse("100000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000");
        UserData.UserGoods.Set_AddCube(1000);
        UserData.UserGoods.Set_AddPoint(1000);
		
		Page_GameInterface InterfacePage = MonoSingleton<UI_Script.PageManager>.instance.Get_Page<Page_GameInterface>(UI_Script.E_PageName.Interface);			
		InterfacePage.Play_CubeEffect();
		InterfacePage.Play_GasEffect();		
	}

	/// <summary>
	/// Also compiled into calls only under USE_TEST; zeroes all four goods without playing any
	/// effect.
	/// </summary>
	[System.Diagnostics.Conditional("USE_TEST")]
	private void TCmd_RemoveGoods()
    {
        UserData.UserGoods.Crystal = (Mono.Math.BigInteger)0;
        UserData.UserGoods.Gas = (Mono.Math.BigInteger)0;
        UserData.UserGoods.Cube = 0;
        UserData.UserGoods.Point = 0;
    }
	
	
	/// <summary>
	/// Caches the interface page and user info that every handler and test command reads, then
	/// registers all callbacks, so these fields must be set before anything else here runs.
	/// </summary>
	protected override void OnFirstSequence()
	{
		GameInterface = UI_Script.PageManager.instance.Get_Page<Page_GameInterface>(UI_Script.E_PageName.Interface);	
		UserData = BriroDex.DataManager.instance.UserInfo;		
		
		Label_Version.text = "Ver : " + Application.version;
			
		// Runs on each enable, so the overlays, language icon and ID reflect current data rather
		// than the state at setup; the tutorial popup opens on top while tutorial 11 is not
		// cleared.
		this.OnEnableEvent = new ElementHandler((sender) => {			
			if(BriroDex.DataManager.UserData.UserInfo.UserTutorial.Tut11_Clear == false)
			{
				UI_Script.PageManager.instance.SetActive_Page(true, E_PageName.Tutorial_011);
			}
			SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_basic");
			
			// The "unactive" overlays are shown when the feature is switched off.
			IMG_UnActiveScreenSaver.gameObject.SetActive(UserData.LocalOptions.IsScreenSaving == false);
			IMG_UnActiveVibrate.gameObject.SetActive(UserData.LocalOptions.IsVibrate == false);
			Set_LanguageIcon();
			Set_ID();
		});
		
		// Changes made on this page are written out once, when it is hidden, rather than on each
		// change.
		this.OnDisableEvent = new ElementHandler((sender) => {
			BriroDex.DataManager.UserData.Save_LocalOptions();
		});
		
		// set volume & mute
		Img_BGM_Mute.gameObject.SetActive(UserData.LocalOptions.IsBGM_Mute);
		Img_SE_Mute.gameObject.SetActive(UserData.LocalOptions.IsSE_Mute);
		// Stored volumes go through the percent-to-fill mapping, e.g. volume 0.5 gives fill ≈
		// 0.482, matching where a drag would have left the gauge.
		Img_BGM_Guage.fillAmount = Get_PercentToFillValue(BriroDex.DataManager.UserData.Volume_BGM);
		Img_SE_Guage.fillAmount= Get_PercentToFillValue(BriroDex.DataManager.UserData.Volume_SE);
		
		// Cleanup runs only if the interface page was found at setup; otherwise the click just
		// plays the sound.
		Btn_Close.AddTriggerEvent(EventTriggerType.PointerClick, (EventData) => {
			SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_fail");
			
			if(GameInterface != null)
			{
				GameInterface.ButtonClean();
				GameManager.instance.PageClean();
			}
		});
		
		// 환경설정
		Btn_BGM.AddDragEvent((EventData) => { Event_BGM(EventData); }, (EventData) => { Event_BGM(EventData); }, (EventData) => { Event_BGM(EventData); });
		// A plain tap goes through the same angle logic as a drag, so tapping a point on the ring
		// jumps the volume there.
		Btn_BGM.AddClickEvent((EventData) => { Event_BGM_Click(EventData); });
		Btn_BGM_Mute.AddTriggerEvent(EventTriggerType.PointerClick, (EventData) => { Event_BGM_Mute(EventData); });
		Btn_SE.AddDragEvent((EventData) => { Event_SE(EventData); }, (EventData) => { Event_SE(EventData); }, (EventData) => { Event_SE(EventData); });
		Btn_SE.AddClickEvent((EventData) => { Event_SE_Click(EventData); });
		Btn_SE_Mute.AddTriggerEvent(EventTriggerType.PointerClick, (EventData) => { Event_SE_Mute(EventData); });
		
		Btn_Review.AddTriggerEvent(EventTriggerType.PointerClick, (EventData) => {
			SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_basic");
			
			Data_Url data;
			// macOS and iPhone players take the GameCenter entry and every other platform the
			// GooglePlay entry; if the entry is missing, nothing opens.
			switch(Application.platform)
			{
			case RuntimePlatform.OSXPlayer:
			case RuntimePlatform.OSXDashboardPlayer:
			case RuntimePlatform.IPhonePlayer:
				data = BriroDex.DataManager.instance.Get_Url(E_UrlType.GameCenter);
				break;
			default:
				data = BriroDex.DataManager.instance.Get_Url(E_UrlType.GooglePlay);
				break;
			}			
			if(data != null)			
				Application.OpenURL(data.Url);
		});
		
		Btn_Twitter.AddTriggerEvent(EventTriggerType.PointerClick, (EventData) => {
			SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_basic");
				Data_Url data = BriroDex.DataManager.instance.Get_Url(E_UrlType.Twitter);			
				if(data != null)
				Application.OpenURL(data.Url);
		});
		
		Btn_Facebook.AddTriggerEvent(EventTriggerType.PointerClick, (EventData) => {
			SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_basic");
			Data_Url data = BriroDex.DataManager.instance.Get_Url(E_UrlType.Facebook);			
			if(data != null)
				Application.OpenURL(data.Url);
		});
		
		Btn_Cafe.AddTriggerEvent(EventTriggerType.PointerClick, (EventData) => {
			SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_basic");
			Data_Url data = BriroDex.DataManager.instance.Get_Url(E_UrlType.Cafe);			
			if(data != null)
				Application.OpenURL(data.Url);
		});
		
		Btn_LeaderBoard.AddTriggerEvent(EventTriggerType.PointerClick, (EventData) => {
			SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_basic");
			
			// The leaderboard is shown only from the callback passed to PlatformLogin.
			GameManager.instance.PlatformLogin(() => {
				PlatformManager.Platform.ShowLeaderBoard();
			});
		});
		
		Btn_Achievement.AddTriggerEvent(EventTriggerType.PointerClick, (EventData) => {
			SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_basic");
			
			GameManager.instance.PlatformLogin(() => {
				PlatformManager.Platform.ShowAchievement();
			});
		});
		
		// The cloud buttons may be left unassigned; when present they are forced active before
		// wiring.
		if(Btn_CloudSave != null)
		{
			Btn_CloudSave.gameObject.SetActive(true);
			Btn_CloudSave.AddTriggerEvent(EventTriggerType.PointerClick, (sender) => {
				SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_basic");
				// The save popup opens only on a successful request that returns code 1; any other
				// result or code leaves the page as it is, with no message.
				BriroDex.DataManager.instance.Req_GameData((Result, Code) => {
					if(Result == NetworkKit.Result.Success)
					{
						if(Code == 1)
						{
							UI_Script.PageManager.instance.SetActive_Page(true, E_PageName.PopCloudSave);
						}
					}
				});
			});
		}
		
		if(Btn_CloudLoad != null)
		{
			Btn_CloudLoad.gameObject.SetActive(true);
			Btn_CloudLoad.AddTriggerEvent(EventTriggerType.PointerClick, (sender) => {
				SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_basic");
				// Same gate as cloud save: success and code 1 open the load popup, anything else
				// does nothing.
				BriroDex.DataManager.instance.Req_GameData((Result, Code) => {
					if(Result == NetworkKit.Result.Success)
					{
						if(Code == 1)
						{
							UI_Script.PageManager.instance.SetActive_Page(true, E_PageName.PopCloudLoad);
						}
					}		
				});		
			});
		}
		
		Btn_ScreenSaver.AddTriggerEvent(EventTriggerType.PointerClick, (sender) => {
			SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_basic");
			
			// Uses the flag returned by ScreenSaving(): when true, the frame rate drops to FPS_Min
			// and the off overlay hides; when false, FPS_Max is set and the overlay shows.
			bool value = BriroDex.DataManager.UserData.ScreenSaving();
			IMG_UnActiveScreenSaver.gameObject.SetActive(value == false);
			Application.targetFrameRate = value ? G_ConstValue.FPS_Min : G_ConstValue.FPS_Max;
		});
		
		Btn_Vibrate.AddTriggerEvent(EventTriggerType.PointerClick, (sender) => {
			SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_basic");
			
			// The overlay tracks the flag returned by Vibrate(), shown when it is false.
			bool value = BriroDex.DataManager.UserData.Vibrate();
			IMG_UnActiveVibrate.gameObject.SetActive(value == false);
		});
		
		Btn_Info.AddTriggerEvent(EventTriggerType.PointerClick, (sender) => {
			SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_basic");
			
			UI_Script.PageManager.instance.SetActive_Page(true, E_PageName.PopHelp);
		});
		
		Btn_Language.AddTriggerEvent(EventTriggerType.PointerClick, (sender) => {
			SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_basic");
			
			UI_Script.PageManager.instance.SetActive_Page(true, E_PageName.PopLanguage);
		});
	}
	
	void Set_ID()
	{
		if(Label_ID == null) return;
		
		// Visibility follows the platform login flag, but the text is rewritten only when the
		// stored user info reports a login; otherwise the label keeps its earlier text.
		Label_ID.gameObject.SetActive(PlatformManager.Platform.IsLogined);
		if(BriroDex.DataManager.UserData.UserInfo.IsLogined)
		{
			Label_ID.text = "ID : " + BriroDex.DataManager.UserData.UserInfo.UserCode;
		}
	}
	
	/// <summary>
	/// Looks up the entry for the current country code and applies its text key and its sprite from
	/// the UI_PopUp pack. With no entry, the label and icon keep their previous values.
	/// </summary>
	public void Set_LanguageIcon()
	{
		Data_Language data = BriroDex.DataManager.TextData.Get_LanguageData(LabelManager.instance.CountryCode);
		if(data == null) return;
		
		if(Label_Language != null) Label_Language.Label_Number = (int)data.Key_TextLang;
		if(Img_LangIcon != null) Img_LangIcon.sprite = SpritePackManager.instance.Get_Item("UI_PopUp", data.Tag_ResLang);
	}
	
	/// <summary>
	/// Projects the target to screen space with the event's enter camera and returns the touch
	/// direction's angle from ZeroPoint in 0–360, clockwise on screen. Vector2.Angle gives only
	/// 0–180, so directions with positive x are mirrored to 360 minus that. For example, a touch
	/// left of centre gives 90, above gives 180, and right gives 90 → 270.
	/// </summary>
	float Get_TouchAngle(PointerEventData EventData, Vector3 TargetWorldPoint)
	{		
		Vector2 TargetScreenPoint = (EventData.position - (Vector2)RectTransformUtility.WorldToScreenPoint(EventData.enterEventCamera, TargetWorldPoint)).normalized;
		
		float _result;		
		
		_result = Vector2.Angle(ZeroPoint, TargetScreenPoint);
		
		// 겹치는 구간. 
		if(0 < TargetScreenPoint.x)
		{
			_result = 360 - _result;
		}
			
		return _result;
	}
	
	/// <summary>
	/// Rejects only angles above MaxAngle, so anything from 0 to 347 passes.
	/// </summary>
	bool InGuage(float _Angle)
	{
		if(MaxAngle < _Angle)
		{
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Fill covers the full circle: 173.5 degrees → ≈ 0.482, 347 → ≈ 0.964.
	/// </summary>
	float Get_FillValue(float _Angle)
	{
		return _Angle / 360;
	}
	
	/// <summary>
	/// Maps the usable arc to a 0–1 volume: 173.5 → 0.5, 347 → 1.
	/// </summary>
	float Get_AngleToPercent(float _Angle)
	{
		return _Angle / MaxAngle;
	}
	
	/// <summary>
	/// Inverse path for stored volumes: 0.5 × 0.9638889 ≈ 0.482, the same fill Get_FillValue gives
	/// for 173.5 degrees.
	/// </summary>
	float Get_PercentToFillValue(float _Percent)
	{
		return _Percent * FloatAngle;
	}	
	
	/// <summary>
	/// Angle is taken around the BGM button. Out-of-range touches return before anything changes,
	/// so dragging into the gap keeps the last value. Otherwise the volume is stored, pushed to the
	/// BGM channel and the fill redrawn, in that order.
	/// </summary>
	void Event_BGM(BaseEventData EventData)
	{
		float Angle = Get_TouchAngle(EventData as PointerEventData, Btn_BGM.transform.position);
		
		// 조작은 임계점 영역 내로 제한
		if(InGuage(Angle) == false) return;				
		
		// 사운드 볼륨
		BriroDex.DataManager.UserData.Volume_BGM = Get_AngleToPercent(Angle);
		SoundManager.instance.Set_ChannelValue(SoundManager.E_AudioWorkType.Volume, "BGM", BriroDex.DataManager.UserData.Volume_BGM);
		Img_BGM_Guage.fillAmount = Get_FillValue(Angle);
	}

	private void Event_BGM_Click(BaseEventData EventData)
	{
		Event_BGM(EventData);
	}
	
	/// <summary>
	/// Same steps as Event_BGM, using the SE button, channel and gauge.
	/// </summary>
	void Event_SE(BaseEventData EventData)
	{
		float Angle = Get_TouchAngle(EventData as PointerEventData, Btn_SE.transform.position);
		
		// 조작은 임계점 영역 내로 제한
		if(InGuage(Angle) == false) return;				
		
		// 사운드 볼륨
		BriroDex.DataManager.UserData.Volume_SE = Get_AngleToPercent(Angle);
		SoundManager.instance.Set_ChannelValue(SoundManager.E_AudioWorkType.Volume, "SE", BriroDex.DataManager.UserData.Volume_SE);
		Img_SE_Guage.fillAmount = Get_FillValue(Angle);
	}

	private void Event_SE_Click(BaseEventData EventData)
	{
		Event_SE(EventData);
	}

	/// <summary>
	/// Flips the stored BGM mute flag, applies it to the BGM channel, starts the looping track and
	/// shows the mute overlay while muted.
	/// </summary>
	void Event_BGM_Mute(BaseEventData EventData)
	{
		BriroDex.DataManager.UserData.Mute_BGM = !BriroDex.DataManager.UserData.Mute_BGM;
		SoundManager.instance.Set_ChannelWalkOut("BGM", BriroDex.DataManager.UserData.Mute_BGM);
		SoundManager.instance.Set_AudioPlayLoop("BGM", "GameAudioPack", "bgm_track01");
		Img_BGM_Mute.gameObject.SetActive(BriroDex.DataManager.UserData.Mute_BGM);
	}

	/// <summary>
	/// Flips the stored SE mute flag, applies it to the SE channel, plays the click sound and shows
	/// the mute overlay while muted.
	/// </summary>
	void Event_SE_Mute(BaseEventData EventData)
	{
		BriroDex.DataManager.UserData.Mute_SE = !BriroDex.DataManager.UserData.Mute_SE;
		SoundManager.instance.Set_ChannelWalkOut("SE", BriroDex.DataManager.UserData.Mute_SE);
		SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_basic");
		Img_SE_Mute.gameObject.SetActive(BriroDex.DataManager.UserData.Mute_SE);
	}
}

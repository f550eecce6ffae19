/*
 * A reward result popup shown either after an ad gift (Set_View) or after an expedition
 * (Set_ExpeditionView). It sets the icon and the description, whose placeholder is filled from
 * GetValue, then restarts the gift animation. When that animation ends, the page closes or, if
 * ADClear is set, first plays an ad-clear animation and then closes.
 */
using UnityEngine;
using UnityEngine.UI;
using UI_Script;
using PM_Data;
using ObviRo.DataClass;

public class Page_PopGiftResult : UI_Script.UI_Page
{
	[SerializeField]
	private Image Img_GiftResult;

	[SerializeField]
	private UI_TextListener Label_GiftResult;

	[SerializeField]
	private Animator Ani_Gift;

	[SerializeField]
	private AnimationListener AniEvent_Gift;

	[SerializeField]
	private Animator Ani_ADClear;

	[SerializeField]
	private AnimationListener AniEvent_AdClear;

	private string GetValue = null;
	private bool ADClear = false;

	#region MonoSingleton

	protected override void OnFirstSequence()
	{
		OnEnableEvent = (object sender) =>
		{
			SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_quest_clear");
		};

		// This animation event chains the two animations; closing waits for the second one when
		// ADClear is true.
		AniEvent_Gift.Set_Add((float time) =>
		{
			Ani_Gift.gameObject.SetActive(false);
			if (ADClear)
			{
				Ani_ADClear.gameObject.SetActive(true);
			}
			else 
			{ 
				SetActive(false); 
			}
		});

		AniEvent_AdClear.Set_Add((float time) => 
		{
			Ani_ADClear.gameObject.SetActive(false);
			ADClear = false;
			SetActive(false);
		});


		// The formatter reads the GetValue field each time the label renders, which is why
		// Set_View assigns it before calling Set_Update.
		Label_GiftResult.Set_CustomText = (int Number, string Text) =>
		{
			return string.Format(Text, GetValue);
		};
	}

	#endregion MonoSingleton

	#region Etc

	public void Set_View(Data_AD ADData, string GetValue, bool ADClear)
	{
		if (ADData == null) { return; }
		this.ADClear = ADClear;
		Img_GiftResult.sprite = MonoSingleton<SpritePackManager>.instance.Get_Item("UI_Store", ADData.Tag_Res);
		this.GetValue = GetValue;
		Label_GiftResult.Label_Number = (int)ADData.Key_Desc;
		Label_GiftResult.Set_Update();
		// Turning the object off and on again restarts the gift animation.
		Ani_Gift.StopPlayback();
		Ani_Gift.gameObject.SetActive(false);
		Ani_Gift.gameObject.SetActive(true);
		SetActive(true);
	}

	/// <summary>
	/// Leaves ADClear unchanged, so whether the ad-clear animation follows depends on its current
	/// value.
	/// </summary>
	public void Set_ExpeditionView(Data_Expedition ExpeditionData, string GetValue)
    {
		if (ExpeditionData == null) { return; }
		Img_GiftResult.sprite = MonoSingleton<SpritePackManager>.instance.Get_Item("UI_Store", ExpeditionData.Tag_Res);
		this.GetValue = GetValue;
		Label_GiftResult.Label_Number = (int)ExpeditionData.Key_ResultDesc;
		Label_GiftResult.Set_Update();
		Ani_Gift.StopPlayback();
		Ani_Gift.gameObject.SetActive(false);
		Ani_Gift.gameObject.SetActive(true);
		SetActive(true);
	}

    #endregion Etc
}

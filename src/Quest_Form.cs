/*
 * Drives one row of a scrolling planet list. Work stores a Data_Planet and redraws the row through
 * Set_UpdateInfo, which works out the max state, the lock visuals, the level labels, the reward
 * text and SelectEvent.interactable. The click handler, wired once in OnFirstSequence, reads that
 * interactable flag to tell the max case apart. It sends locked or maxed planets to a failure
 * popup, and otherwise asks the shared planet data to raise the advantage level, redrawing the row
 * on success. Set_UpdateBtnEffect reads PlanetData without a null check, so Work must run before
 * it is called.
 */
using UnityEngine;

using PM_Data;
using UI_Script;
using UnityEngine.UI;

/// <summary>
/// One list row that raises a planet's management level and shows the reward percent.
/// </summary>
public class Quest_Form : UI_Form {

	[SerializeField]
	UI_TextListener Label_Name;
	[SerializeField]
	Image Img_Planet;

	[SerializeField]
	Material Mat_PlanetLock;
	[SerializeField]
	GameObject Panel_Lv;
	[SerializeField]
	Text Label_Lv;
	[SerializeField]
	Text Label_LvTitle;
	[SerializeField]
	UI_TextListener Label_LvMent;
	[SerializeField]
	UI_TextListener Label_Desc;
	[SerializeField]
	RectTransform Obj_Percent;
	[SerializeField]
	UI_SpriteAnimator Ani_LevelUp;
	[SerializeField]
	Animator Ani_LevelUpBtn;

	[SerializeField]
	UI_EventListener Btn_Quest;
	[SerializeField]
	Image Img_Quest;

	[Header( "Button Selection 처리" )]
	[SerializeField]
	Selectable SelectEvent;
	[SerializeField]
	Image Img_Disable;

	Data_Planet PlanetData;
	Form_ListBox _ListBox;
	/// <summary>
	/// Looks up the parent Form_ListBox on first read and caches it; the setter replaces the cached
	/// instance.
	/// </summary>
	Form_ListBox ListBox {
		get {
			if( null == _ListBox ) _ListBox = GetClass<Form_ListBox>( IsParent );
			return _ListBox;
		}
		set {
			_ListBox = value;
		}
	}

	/// <summary>
	/// Touches ListBox.ScrollView, so a parent Form_ListBox has to be found here or the call fails.
	/// </summary>
	protected override void OnFirstSequence() {
		if( null != Btn_Quest ) {
			Btn_Quest.AddScrollRectEvent( ListBox.ScrollView );
			Btn_Quest.AddClickEvent( ( x ) => {
				if( null == PlanetData ) return;
				// The lock check must come first, because a locked row is also left
				// non-interactable and would otherwise get the max popup.
				if( !PlanetData.Unlock ) {
					MonoSingleton<SoundManager>.instance.Set_AudioPlay( "SE", "GameAudioPack", "se_button_fail", 0 );
					MonoSingleton<UI_Script.PageManager>.instance.SetReActive_Page( E_PageName.PopOpendPlanetResult );
					return;
				}
				else if( !SelectEvent.interactable ) {
					MonoSingleton<SoundManager>.instance.Set_AudioPlay( "SE", "GameAudioPack", "se_button_fail", 0 );
					MonoSingleton<UI_Script.PageManager>.instance.SetReActive_Page( E_PageName.PopMaxLevelResult );
					return;
				}

				// A refused level-up opens a popup; on success the full redraw makes the labels,
				// the max state and the button effect follow the new level.
				if( BriroDex.DataManager.PlanetData.Set_AdvantageLevelUpPlanet( (int)PlanetData.IDX ) ) {
					if( !BriroDex.DataManager.UserData.Mute_SE ) {
						MonoSingleton<SoundManager>.instance.Set_AudioPlay( "SE", "GameAudioPack", "se_quest_clear", 0 );
						MonoSingleton<SoundManager>.instance.Set_AudioPlay( "SE", "GameAudioPack", "se_button_basic", 0 );
					}
					if( Ani_LevelUp != null ) Ani_LevelUp.Play();
					Set_UpdateInfo();
				}
				else {
					MonoSingleton<SoundManager>.instance.Set_AudioPlay( "SE", "GameAudioPack", "se_button_fail", 0 );
					MonoSingleton<UI_Script.PageManager>.instance.SetReActive_Page( E_PageName.PopMorePlanetLevelUpResult );
				}
			} );
		}
	}

	public override void Work( object sender ) {
		// A sender of any other type is ignored, leaving the previous PlanetData and display
		// unchanged.
		if( !TypeCheck<Data_Planet>( sender ) ) return;
		Data_Planet Planet = sender as Data_Planet;
		if( null == Planet ) return;
		PlanetData = Planet;
		Set_UpdateInfo();
	}

	public void Set_UpdateBtnEffect() {
		if( null == Ani_LevelUpBtn ) return;
		// The effect is hidden first and turned on again only when a level-up is possible.
		Ani_LevelUpBtn.StopPlayback();
		Ani_LevelUpBtn.gameObject.SetActive( false );
		if( PlanetData.Get_AdvantageLevelUpAble() ) Ani_LevelUpBtn.gameObject.SetActive( true );
	}

	void Set_UpdateInfo() {
		Label_Name.Label_Number = (int)PlanetData.Key_TextName;
		// The sprite name joins the prefix with the galaxy IDX; for example, IDX 3 gives
		// UI_PlanetUpgrade_G03.
		Img_Planet.sprite = MonoSingleton<SpritePackManager>.instance.Get_Item( "UI_PlanetUpgrade_G0" + PlanetData.Galaxy.IDX, PlanetData.Tag_ResPlanet );

		bool IsMax = false;

		// The button effect depends only on Get_AdvantageLevelUpAble, so it can refresh before the
		// max state is known.
		Set_UpdateBtnEffect();

		if( PlanetData.Unlock ) {
			SelectEvent.interactable = true;
			// Max rule by MaxUpgradCount: under 0 never max; 0 to 49 always; 50 to 99 once
			// AdvantageLevel is 1; else AdvantageLevel must reach count/100+1, e.g. 250 needs 3.
			if( PlanetData.MaxUpgradCount < 0 ) IsMax = false;
			else if( PlanetData.MaxUpgradCount < 50 ) IsMax = true;
			else if( PlanetData.MaxUpgradCount < 100 ) IsMax = 0 < PlanetData.AdvantageLevel;
			else IsMax = PlanetData.AdvantageLevel >= ( PlanetData.MaxUpgradCount / 100 ) + 1;

			Img_Planet.material = null;
			Panel_Lv.SetActive( true );

			Label_Desc.Label_Number = 190105;
			Obj_Percent.gameObject.SetActive( true );
			// The formatter closes over IsMax and PlanetData, so any later Set_Update reads the
			// current level. At max, level 10 is counted as 9, which gives 200 instead of 300.
			Label_Desc.Set_CustomText = ( Key, Text ) => {
				// Reward percent uses integer division: (2 + level/10) * 100, with one level taken
				// off at max. E.g. level 12, not max, gives 300.
				if( IsMax && PlanetData.AdvantageLevel < 1 ) return string.Format( Text, 0 );
				else return string.Format( Text, ( 2 + ( ( PlanetData.AdvantageLevel + ( IsMax ? -1 : 0 ) ) / 10 ) ) * 100 );
			};
			Label_Desc.Set_Update();
		}
		else {
			// IsMax stays false for locked rows, so they always take the non-max branch below.
			Img_Planet.material = Mat_PlanetLock;
			Panel_Lv.SetActive( false );
			Label_Desc.Label_Number = 210211;
			Obj_Percent.gameObject.SetActive( false );
		}

		if( IsMax ) {  //Advantage max
			SelectEvent.interactable = false;
			Img_Disable.gameObject.SetActive( true );
			// The shown level threshold is 50 for the first step, then 100 per step:
			// AdvantageLevel 3 at max shows 200.
			if( PlanetData.AdvantageLevel < 1 ) Label_Lv.text = "0";
			else if( PlanetData.AdvantageLevel < 2 ) Label_Lv.text = "50";
			else Label_Lv.text = ( ( PlanetData.AdvantageLevel - 1 ) * 100 ).ToString();
			Label_LvMent.Label_Number = 190108;
			Label_LvMent.Set_Update();
		}
		else {
			// On this path, a locked row ends up non-interactable and shows the disable overlay.
			SelectEvent.interactable = PlanetData.Unlock;
			Img_Disable.gameObject.SetActive( !PlanetData.Unlock );
			int value = 0;
			// This shows the next target: 50 before any level, then level times 100; for example,
			// level 2 shows 200.
			if( PlanetData.AdvantageLevel < 1 ) value = 50;
			else value = PlanetData.AdvantageLevel * 100;

			Label_Lv.text = value.ToString();
			Label_LvMent.Label_Number = 190103;
			Label_LvMent.Set_Update();
		}

		// The title copies whatever was just written to the level label.
		Label_LvTitle.text = Label_Lv.text;
	}
}

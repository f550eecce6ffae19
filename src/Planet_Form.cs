/*
 * Drives one planet shown in the galaxy list and binds it to its Data_Planet, found by PlanetID.
 * OnFirstSequence clones the planet console from a prefab, registers the form with the planet data
 * manager and the DistributionManager, and points the data's collect, boost, gauge and
 * distribution callbacks at this form. It then shows the open or locked look and wires the planet
 * button. Clicking a locked planet checks its cost and opens either a message or the unlock popup.
 * PlanetBuy plays the unlock effect, whose animation event opens the planet. Clicking an unlocked
 * planet may start a manual crystal collection and shows the console's buttons and timer.
 */
using System;
using UnityEngine;

using PM_Data;
using UI_Script;
using UnityEngine.UI;

/// <summary>
/// 실제 보여지는 행성들
/// </summary>
public class Planet_Form : UI_Form {

	[Header( "행성" )]
	[SerializeField]
	Image IMG_Planet;			// 행성 이미지
	[SerializeField]
	Material Mat_Press;			// 클릭 시에 처리할 머터리얼
	[SerializeField]
	Image IMG_Guage;			// 크리스탈 수집 라인 이미지

	[Header( "잠금" )]
	[SerializeField]
	GameObject LockPanel;		// 잠겼으면 켜줄 게임 오브젝트
	[SerializeField]
	Text Label_Cost;			// 행성 가격 ( 처리 방식이 달라서 따로 만듬. )
	[SerializeField]
	Material Mat_Lock;			// 잠겼을때 처리해줄 머터리얼

	[Header( "효과" )]
	[SerializeField]
	UI_SpriteAnimator UI_UnlockAni;		// 행성 해금 시 이펙트

	[SerializeField]
	UI_SpriteAnimator UI_BoostAni;

	[Header( "정보/버튼" )]
	public int PlanetID;		// 행성 ID

	[SerializeField]
	UI_EventListener Btn_Planet;		// 행성 버튼

	Page_PopUnlock PagePopUnlock {
		get {
			return MonoSingleton<PageManager>.instance.Get_Page<Page_PopUnlock>( E_PageName.PopUnlock );
		}
	}

	public Data_Planet PlanetData { get; private set; }

	[SerializeField]
	PlanetConsole_Form Form_PlanetConsoleOrigin;
	/// <summary>
	/// A per-planet clone of Form_PlanetConsoleOrigin. It is created only once, and the wrapper
	/// methods below do nothing while it is null.
	/// </summary>
	PlanetConsole_Form Form_PlanetConsole;
	GalaxyList_Form GalaxyList;

	[SerializeField]
	int Radius_Planet;
	[SerializeField]
	float Angle_Padding;
	[Range( 0, 360.0f )]
	[SerializeField]
	float StartAngle;
	[SerializeField]
	float ViewSec;
	[SerializeField]
	float IntervalSec;
	[SerializeField]
	float DelaySec;

	[SerializeField]
	int DisplayCount = 10;

	WaitForSeconds _wfs = new WaitForSeconds( 0.025f );

	/// <summary>
	/// Set when a click starts a manual collection and cleared when OnCollectWork reports the end.
	/// This stops repeated taps from starting more collections.
	/// </summary>
	bool ClickLock;
	/// <summary>
	/// Time of the last cargo take-off. Zero or less means none has happened yet.
	/// </summary>
	float LastDeparture;


	/// <summary>
	/// Gauge colours: Col_Active while the manager's IsMinTimeCollect is on, Col_Normal otherwise.
	/// </summary>
	Color Col_Normal = G_Common.NewColor( 0, 144, 203 );
	Color Col_Active = G_Common.NewColor( 214, 111, 0 );

	/// <summary>
	/// 행성을 구매하여 초기화 하는 부분
	/// </summary>
	public bool PlanetBuy() {
		// With an unlock effect, Set_PlanetOpen is not called here: it runs from the animation
		// event added in OnFirstSequence, so the open look appears in step with the effect.
		if( BriroDex.DataManager.PlanetData.Set_BuyPlanet( PlanetID ) ) {
			if( null != UI_UnlockAni ) {
				UI_UnlockAni.Play();
				var p = MonoSingleton<PageManager>.instance.Get_Page<Page_PopPlanetUnlock>( E_PageName.PopPlanetUnlockResult );
				p.SetActive( true );
				p.Set_PlanetInfo( PlanetData );
				return true;
			}
			else {	// 없으면 이펙트 없이 함수 호출해주자.
				Set_PlanetOpen();
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// 크리스탈 수집을 시작할때 호출하는 함수
	/// </summary>
	public void StartCollectCrystal() {
		BriroDex.DataManager.PlanetData.Set_CollectCrystal( PlanetData );
	}

	public void Set_Name() {
		if( null != Form_PlanetConsole && null != PlanetData ) Form_PlanetConsole.Label_Name.Label_Number = (int)PlanetData.Key_TextName;
	}

	/// <summary>
	/// Planet Console 에서 Update 를 호출해주는 함수
	/// </summary>
	public void PlanetInfoUpdate() {
		if( null != Form_PlanetConsole ) Form_PlanetConsole.PlanetInfoUpdate();
	}

	public void Set_BoostTimeText() {
		if( null != Form_PlanetConsole ) Form_PlanetConsole.Set_BoostTimeText( UI_BoostAni );
	}

	/// <summary>
	/// Returns the form to its locked look, hides and empties the gauge, and clears ClickLock so a
	/// later click can start collecting again.
	/// </summary>
	public void Set_Reset() {
		if( null != LockPanel ) LockPanel.gameObject.SetActive( true );
		IMG_Guage.fillAmount = 0;
		IMG_Guage.gameObject.SetActive( false );
		IMG_Planet.material = Mat_Lock;
		// Set_PlanetClose also refreshes the cost label when PlanetData exists.
		Set_PlanetClose();
		PlanetInfoUpdate();
		ClickLock = false;
	}

	public void CloseButtons() {
		if( null != Form_PlanetConsole ) Form_PlanetConsole.CloseButtons();
	}

	/// <summary>
	/// 해금 되었을때 처리하는 함수
	/// </summary>
	void Set_PlanetOpen() {
		if( null != LockPanel ) LockPanel.gameObject.SetActive( false );
		IMG_Planet.material = null;
		PlanetInfoUpdate();


		//본체(가젯)가 생성되었으니 튜토리얼 호출
		if(PlanetData != null && PlanetID == 1 &&
			BriroDex.DataManager.UserData.UserInfo.UserTutorial.Tut01_Clear == true &&
			BriroDex.DataManager.UserData.UserInfo.UserTutorial.Tut10_Clear == false)
		{
			MonoSingleton<PageManager>.instance.SetActive_Page( true, E_PageName.Tutorial_010 );
		}
	}

	/// <summary>
	/// 잠겨있을때 처리하는 함수
	/// </summary>
	void Set_PlanetClose() {
		if( null != LockPanel ) LockPanel.gameObject.SetActive( true );
		IMG_Planet.material = Mat_Lock;
		if( null != PlanetData ) {
			Label_Cost.text = G_Common.Get_BigIntText( PlanetData.UnlockCost.ToChar(), 1, 1 );
			// The cost text length varies with the number's size, so the label is resized to its
			// width.
			SetAutoSize( Label_Cost, MonoWorker.E_ResizeMode.Width );
		}
	}

	/// <summary>
	/// 버튼 이벤트 처리 함수
	/// </summary>
	void EVENT_PLANETCLICK( UnityEngine.EventSystems.BaseEventData value ) {
		// 잠겨있는 상황이면 처리하지 않음.
		if( !PlanetData.Unlock ) {
			// If the player cannot afford the planet, the unlock popup is skipped and a no-goods
			// message is shown instead.
			if( !BriroDex.DataManager.PlanetData.Get_PlanetCostCheck( (int)PlanetData.IDX ) ) {
				var p = MonoSingleton<PageManager>.instance.Get_Page<Page_PopMessageResult>( E_PageName.PopNoGoodsResult );
				// The message template's placeholder is filled with the crystal cost name.
				p.Label_Message.Set_CustomText = ( Number, Text ) => {
					return string.Format( Text, BriroDex.DataManager.TextData.Get_CostText( PM_Data.E_CostType.Crystal ) );
				};
				p.Label_Message.Set_Update();
				p.SetReActive();
				return;
			}

			MonoSingleton<SoundManager>.instance.Set_AudioPlay( "SE", "GameAudioPack", "se_popup", 0 );

			PagePopUnlock.SetActive( true );
			// The popup is given this form so it can act on this planet.
			PagePopUnlock.WorkPlanetForm( this );
			return;
		}

		MonoSingleton<SoundManager>.instance.Set_AudioPlay( "SE", "GameAudioPack", "se_touch_planet", 0 );


		// A manual collection starts only while the planet's manager is locked and no
		// click-started collection is already running.
		if( !PlanetData.Manager.Unlock && !ClickLock ) {
			ClickLock = true;
			BriroDex.DataManager.PlanetData.Set_CollectCrystal( PlanetData );
		}

		PlanetInfoUpdate();
		Form_PlanetConsole.Set_ClickRec();

		// If the console menu is already open, only the refresh above happens, and the timer and
		// buttons are not re-shown.
		if( Form_PlanetConsole.IsOpenedMenu ) return;

		Form_PlanetConsole.Set_TimeText();
		// Assigning replaces any earlier collect-timer callback with the console's, so the console
		// keeps the timer text up to date.
		PlanetData.OnCollectTimer = Form_PlanetConsole.Set_TimeText;

		Form_PlanetConsole.ViewButtons();

		// 행성 버튼 튜토리얼 진행
		if( PlanetData != null && PlanetID == 1 && BriroDex.DataManager.UserData.UserInfo.UserTutorial.Tut02_Clear == false )
		{
			MonoSingleton<PageManager>.instance.SetActive_Page( true, E_PageName.Tutorial_002 );
			GalaxyList.ScrollView.enabled = true;
		}

	}

	protected override void OnFirstSequence() {
		// Cloned under this transform only once, even if this sequence runs again.
		if( null == Form_PlanetConsole && null != Form_PlanetConsoleOrigin ) Form_PlanetConsole = InstantiateComponent<PlanetConsole_Form>( Form_PlanetConsoleOrigin, transform, null );

		PlanetData = BriroDex.DataManager.PlanetData.Get_Planet( PlanetID );
		// The form is deactivated when no data exists for PlanetID. The steps before the null
		// check further down still run.
		if( null == PlanetData ) SetActive( false );

		GalaxyList = GetClass<GalaxyList_Form>( IsParent );
		BriroDex.DataManager.PlanetData.Set_AddPlanetForm( this );

		// 행성 블록 인부 선택하는 Console 작업
		if( null != Form_PlanetConsole ) {
			// Making the console the first sibling draws it behind the planet image.
			Form_PlanetConsole.transform.SetAsFirstSibling();
			Form_PlanetConsole.transform.localPosition = Vector3.zero;
			// The first argument says whether the planet sits left of its parent's origin, which
			// lets the console lay out its menu on that side.
			Form_PlanetConsole.Set_ConsoleActionCalc( transform.localPosition.x < 0, Radius_Planet, Angle_Padding, StartAngle, ViewSec, IntervalSec, DelaySec );
			Form_PlanetConsole.SetActive( true );
			Form_PlanetConsole.IDX = PlanetID;
			Form_PlanetConsole.Set_PlanetData( PlanetData );
			// This forwards drags on console buttons to the galaxy scroll view, so a drag that
			// starts on a button still scrolls.
			Form_PlanetConsole.Btn_Upgrade.AddScrollRectEvent( GalaxyList.ScrollView );		// 따로 드레그로 OnEndDrag 처리가 있어서 의도하지 않은 동작을 안하게 할려면 따로 처리해줘야함.
			Form_PlanetConsole.Btn_Boost.AddScrollRectEvent( GalaxyList.ScrollView );		// 따로 드레그로 OnEndDrag 처리가 있어서 의도하지 않은 동작을 안하게 할려면 따로 처리해줘야함.
		}

		// 수집 라인 처리
		IMG_Guage.gameObject.SetActive( false );

		if( null != PlanetData ) {
			PlanetData.OnCollectWorkEvent = OnCollectWork;
			PlanetData.OnBoostTimer = Set_BoostTimeText;
			PlanetData.OnGuageUpdateEvent = OnGuageUpdate;
			PlanetData.OnDistributionEvent = OnDistribution;
			// Registered by the planet's IDX so the distribution manager can reach this form.
			MonoSingleton<DistributionManager>.instance.RegisterPlanet( (int)PlanetData.IDX, this );

			Set_BoostTimeText();
			// Collection resumes straight away if the manager is unlocked or time has already
			// elapsed on this planet.
			if( PlanetData.Manager.Unlock || 0 < PlanetData.PT_ElapseSec ) StartCollectCrystal();
		}

		// 정확한 위치를 잡기위해 만든 처리
		if( null != UI_UnlockAni ) {
			// Set_PlanetOpen is tied to event point 5 of the unlock animation, which is the only
			// way PlanetBuy opens the planet when the effect exists.
			UI_UnlockAni.AddEvent( 5, x => {
				Set_PlanetOpen();
			} );
		}

		// Everything below needs PlanetData, so a missing planet keeps its button unwired.
		if( null == PlanetData ) return;

		// 잠겨있으면 잠금 상태로 만들어주자.
		if( PlanetData.Unlock ) Set_PlanetOpen();
		else Set_PlanetClose();

		// 버튼 이벤트 등록.
		if( null != Btn_Planet ) {
			Btn_Planet.gameObject.SetActive( true );
			Btn_Planet.AddScrollRectEvent( GalaxyList.ScrollView );
			Btn_Planet.AddClickEvent( EVENT_PLANETCLICK );
			Btn_Planet.AddTriggerEvent( UnityEngine.EventSystems.EventTriggerType.PointerDown, ( sender ) => {
				// The press material is swapped only on unlocked planets, so a locked planet keeps
				// its lock material.
				if( PlanetData.Unlock ) IMG_Planet.material = Mat_Press;
				Form_PlanetConsole.IsPressMenu = true;
				Form_PlanetConsole.Set_ClickRec();
			} );
			Btn_Planet.AddTriggerEvent( UnityEngine.EventSystems.EventTriggerType.PointerUp, ( sender ) => {
				if( PlanetData.Unlock ) IMG_Planet.material = null;
				Form_PlanetConsole.Set_ClickRec();
				// IsPressMenu stays true until Set_ClickRec has run on release.
				Form_PlanetConsole.IsPressMenu = false;
			} );
		}

		OnEnableEvent = ( semder ) => {
			if( null == PlanetData ) SetActive( false );
		};

		OnDisableEvent = ( sender ) => {
			// Stops any running coroutines and clears whichever collect-timer callback is set,
			// including the console's.
			StopAllCoroutines();
			PlanetData.OnCollectTimer = null;	// 시간 갱신 텍스트 설정 제거
		};
	}

	void OnCollectWork( bool IsStart ) {
		if( IsStart ) IMG_Guage.gameObject.SetActive( true );
		else {
			IMG_Guage.gameObject.SetActive( false );
			// The end of a collection also ends the click lock, so the next tap can start a new
			// collection.
			ClickLock = false;
		}
	}

	void OnGuageUpdate( float value ) {
		// With no manager, the gauge always uses the normal colour.
		if( null != PlanetData.Manager ) IMG_Guage.color = PlanetData.Manager.IsMinTimeCollect ? Col_Active : Col_Normal;
		else IMG_Guage.color = Col_Normal;
		IMG_Guage.fillAmount = value;
	}

	/// <summary>
	/// Does nothing while the form is inactive in the hierarchy.
	/// </summary>
	void OnDistribution( bool value ) {
		if( !gameObject.activeInHierarchy ) return;
		var rt = UnityEngine.Random.Range( 3.0f, 7.0f );
		// A new random 3–7 second gap is drawn on every call. For example, with LastDeparture 10
		// and a gap of 5, cargo leaves only once Time.time passes 15. LastDeparture is passed by
		// ref so the manager can write the new departure time.
		if( LastDeparture + rt < Time.time || LastDeparture <= 0 ) MonoSingleton<DistributionManager>.instance.Set_TakeOff_Cargo( PlanetData, 1, ref LastDeparture );
	}
}

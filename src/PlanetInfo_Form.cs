/*
 * Fills a planet detail panel from a Data_Planet passed to Work: name, planet sprite, level,
 * upgrade-cost discount, collect multiplier, upgrade and collect costs, and the time left until
 * collection. An unlocked planet shows real values, while a locked one gets the lock material, a
 * hidden level panel and "-" in every field. Set_TimeText reads the same stored PlanetData, so
 * Work must run before it, and hiding the form removes Set_TimeText from the planet's
 * collect-timer callback.
 */
using System;

using UnityEngine;

using PM_Data;
using UI_Script;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/// <summary>
/// 행성이 레벨업 할때 해금 정보를 보여주는 곳
/// </summary>
public class PlanetInfo_Form : UI_Form {
	[Header( "현상황" )]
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

	[Header( "정보" )]
	[SerializeField]
	Text Label_Time;
	[SerializeField]
	Text Label_UpgradeCost;
	[SerializeField]
	Text Label_CollectCost;
	[SerializeField]
	Text Label_UpgradeCostDown;
	[SerializeField]
	Text Label_CollectMultiply;

	/// <summary>
	/// Set by Work and read later by Set_TimeText and the disable handler, so those assume Work has
	/// already run.
	/// </summary>
	Data_Planet PlanetData;

	/// <summary>
	/// 초기화 작업
	/// </summary>
	protected override void OnFirstSequence() {
		OnEnableEvent = ( semder ) => {

		};

		OnDisableEvent = ( sender ) => {
			// Only this form's own timer callback is dropped on hide; the planet's console keeps
			// the one it set.
			PlanetData.OnCollectTimer -= Set_TimeText;	// 시간 갱신 텍스트 설정 제거
		};
	}

	public override void Work( object sender ) {
		// Input that is not a Data_Planet leaves the panel showing its previous planet.
		if( !TypeCheck<Data_Planet>( sender ) ) return;
		Data_Planet dp = sender as Data_Planet;
		if( null == dp ) return;

		PlanetData = dp;

		Label_Name.Label_Number			= (int)PlanetData.Key_TextName;
		// The sprite-pack key is built from the galaxy index, so galaxy 3 looks in
		// "UI_PlanetUpgrade_G03".
		Img_Planet.sprite				= MonoSingleton<SpritePackManager>.instance.Get_Item( "UI_PlanetUpgrade_G0" + PlanetData.Galaxy.IDX, PlanetData.Tag_ResPlanet );

		if( PlanetData.Unlock ) {
			Img_Planet.material				= null;
			Panel_Lv.gameObject.SetActive( true );
			Label_Lv.text					= PlanetData.PlanetLevel.ToString();
			Label_UpgradeCostDown.text		= PlanetData.CostDownPercent.ToString();
			// The bonus terms are summed and scaled by 100, then rounded. For example, 1 + 1 - 1 +
			// 0 with no store or gift flags gives 100, and each set flag adds its 3, 6 or 9 before
			// scaling.
			Label_CollectMultiply.text		= Mathf.Round( ( PlanetData.AchieveAdvantage + PlanetData.Manager.CollectCrystalPercent - 1 + PlanetData.Global.CollectCrystal +
								( PlanetData.Global.IsStore_50001 ? 3 : 0 ) + ( PlanetData.Global.IsStore_50002 ? 6 : 0 ) + ( PlanetData.Global.IsStore_50003 ? 9 : 0 ) +
								( PlanetData.Global.IsStore_20001 ? 3 : 0 ) + ( PlanetData.Global.IsGiftPR ? 3 : 0 ) ) * 100 ).ToString();
			Label_UpgradeCost.text			= G_Common.Get_BigIntText( PlanetData.UpgradeCost.ToChar(), 1, 1 );
			Label_CollectCost.text			= G_Common.Get_BigIntText( PlanetData.CollectCrystal.ToChar(), 1, 1 );
		}
		else {
			Img_Planet.material				= Mat_PlanetLock;
			Panel_Lv.gameObject.SetActive( false );
			Label_Lv.text					= "-";
			Label_UpgradeCostDown.text		= "-";
			Label_CollectMultiply.text		= "-";
			Label_UpgradeCost.text			= "-";
			Label_CollectCost.text			= "-";
		}
		// Runs for both locked and unlocked planets, so the time label is always refreshed along
		// with the other fields.
		Set_TimeText();
	}

	/// <summary>
	/// 수확까지 남은 시간을 텍스트로 보여주는 처리 함수
	/// </summary>
	void Set_TimeText() {
		// A locked planet shows no timer, and its collect-timer callback is cleared.
		if( !PlanetData.Unlock ) {
			Label_Time.text = "-";
			PlanetData.OnCollectTimer = null;
			return;
		}

		// The 1-second threshold is tested on CollectTimeInterval, but the displayed time comes
		// from CollectTimeInterval_Origin.
		if( PlanetData.CollectTimeInterval <= 1.0f ) {
			Label_Time.text = "…";
			PlanetData.OnCollectTimer = null;
		}
		else {
			TimeSpan ts = TimeSpan.FromSeconds( (float)PlanetData.CollectTimeInterval_Origin );
			if( ts < TimeSpan.Zero ) ts = TimeSpan.Zero;
			if( 0 < ts.Days ) {
				// Long spans are shortened: 400 days gives 400 / 365 = 1, shown as "1Y", while 30
				// days gives "30d". Anything under a day goes through the HH:MM:SS formatter.
				Label_Time.text = ( 0 < ts.Days / 365 ) ? ts.Days / 365 + "Y" : ts.Days + "d";
			}
			else {
				Label_Time.text = G_Common.TimeSpan_HHMMSS( ts );
			}
		}
	}
}

/*
 * Runs the main game's bottom tab bar and resource counters. Each tab button toggles its popup: a
 * per-tab flag records whether it is open, ButtonClean clears all the flags and highlight images,
 * and GameManager.PageClean runs before a new popup is opened over BG01. Resource labels refresh
 * through callbacks the page installs on the user goods data in OnFirstSequence and removes when
 * destroyed. Two extra buttons open the store on other menus and share the store flags with the
 * Store tab.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using BriroDex;

using UI_Script;


//=====================================
//우주배경화면 대화 팝업
//=====================================
public class Page_GameInterface : UI_Page
{

	//--------------------------------------

	[SerializeField] [Header("하단버튼")]
	UnityEngine.UI.Button UIBtn_Manager;
	[SerializeField]
	UnityEngine.UI.Button UIBtn_Planet;
	[SerializeField]
	UnityEngine.UI.Button UIBtn_Store;
	[SerializeField]
	UnityEngine.UI.Button UIBtn_Quest;
	[SerializeField]
	UnityEngine.UI.Button UIBtn_Option;

	[SerializeField] [Header("하단버튼 - Select")]
	UnityEngine.UI.Image IMG_Manager;
	[SerializeField]
	UnityEngine.UI.Image IMG_Planet;
	[SerializeField]
	UnityEngine.UI.Image IMG_Store;
	[SerializeField]
	UnityEngine.UI.Image IMG_Quest;
	[SerializeField]
	UnityEngine.UI.Image IMG_Option;

	[SerializeField] [Header("플래쉬")]
	RectTransform Obj_ManagerFlash;
	[SerializeField]
	RectTransform Obj_QuestFlash;

	/// <summary>
	/// These are the open-state flags, one per tab, plus IsStoreOpen_Reset for the store opened
	/// from the gas reset button; the handlers read them to decide between opening and closing.
	/// </summary>
	bool IsManagerOpen;
	bool IsPlanetOpen;
	bool IsStoreOpen;
	bool IsStoreOpen_Reset;
	bool IsQuestOpen;
	bool IsOptionOpen;

	//-----------------------------
	//자원라벨
	//-----------------------------
	[SerializeField] [Header("자원라벨")]
	Text Label_Crystal;
	[SerializeField]
	Text Label_Gas;
	[SerializeField]
	Text Label_Point;
	[SerializeField]
	Text Label_Cube;
	//-----------------------------
	//가스 이펙트
	//-----------------------------	
	[SerializeField] UI_SpriteAnimator Ani_Flash_Gas;
	[SerializeField] UI_SpriteAnimator Ani_Flash_Cube;


	[SerializeField] UI_EventListener Btn_UnitTable;
	[SerializeField] UI_EventListener Btn_GasReset;
	[SerializeField] UI_EventListener Btn_CubeStore;





	/// <summary>
	/// Cached in OnFirstSequence; every opener calls its CloseButtons before showing a popup.
	/// </summary>
	Page_MainGame GalaxyPage;

	

    protected override void OnFirstSequence()
    {
		GalaxyPage = MonoSingleton<PageManager>.instance.Get_Page<Page_MainGame>(E_PageName.Galaxy);

		// Installs this page's refresh methods as the user goods callbacks for gas, cube and
		// point; the social data's cube hook plays the cube flash.
		DataManager.UserData.UserInfo.UserGoods.GasUpdate = UpdateGas;
		DataManager.UserData.UserInfo.UserGoods.CubeUpdate = UpdateCube;
		DataManager.UserData.UserInfo.UserGoods.PointUpdate = UpdatePoint;
		DataManager.SocialData.AddCubeAction = () => { Play_CubeEffect(); };
		//-----------------------------

		UIBtn_Manager.onClick.AddListener(EVENT_MANAGER);
		UIBtn_Planet.onClick.AddListener(EVENT_PLANET);
		UIBtn_Store.onClick.AddListener(EVENT_STORE);
		UIBtn_Quest.onClick.AddListener(EVENT_QUEST);
		UIBtn_Option.onClick.AddListener(EVENT_OPTION);

		// Starts with every tab flag cleared and every highlight hidden, then lets GameManager
		// clean up its pages.
		ButtonClean();

		MonoSingleton<GameManager>.instance.PageClean();


		//----------------------------------------
		//가스
		//----------------------------------------
		Ani_Flash_Gas.gameObject.SetActive(false);
		Ani_Flash_Cube.gameObject.SetActive(false);



		Obj_ManagerFlash.gameObject.SetActive(false);
		Obj_QuestFlash.gameObject.SetActive(false);

		//----------------------------------------

		OnEnableEvent = x => {

			// On each enable, any running flash animation is stopped and the three counters that
			// have update callbacks are redrawn; crystal is not refreshed here.
			Ani_Flash_Gas.Stop();
			Ani_Flash_Cube.Stop();

			UpdateGas();
			UpdatePoint();
			UpdateCube();
		};

		// A reset hides both notification flashes and clears the tab state.
		OnResetEvent = x => {
			Obj_ManagerFlash.gameObject.SetActive(false);
			Obj_QuestFlash.gameObject.SetActive(false);

			ButtonClean();
		};

		// The hooks set above are dropped with the page. SocialData and UserData are touched only
		// while DataManager still exists. This avoids creating or accessing it during teardown.
		OnDestroyEvent = x => {

			if (DataManager.BeInstanced == true)
			{
				BriroDex.DataManager.SocialData.AddCubeAction = null;
				DataManager.UserData.UserInfo.UserGoods.GasUpdate = null;
				DataManager.UserData.UserInfo.UserGoods.CubeUpdate = null;
				DataManager.UserData.UserInfo.UserGoods.PointUpdate = null;
			}

		};

		Btn_UnitTable.AddTriggerEvent(EventTriggerType.PointerClick, sender => {

			// Unit info toggles: a tap while the popup is active closes it with the fail sound,
			// and otherwise opens it with the popup sound.
			if (MonoSingleton<PageManager>.instance.GetActive_Page(E_PageName.PopUnitInfo) == true)
			{
				SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_fail");
				MonoSingleton<PageManager>.instance.SetActive_Page(false, E_PageName.PopUnitInfo);
			}
			else
			{
				SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_popup");
				MonoSingleton<PageManager>.instance.SetActive_Page(true, E_PageName.PopUnitInfo);
			}
		});

		//리셋 연료 구매
		Btn_CubeStore.AddTriggerEvent(EventTriggerType.PointerClick, sender => {

			// The flag is read before any cleanup, because ButtonClean sets it to false.
			bool ActiveCheck = !IsStoreOpen;

			// If the gas reset store is open, the store page stays up and only its menu switches
			// to 1; otherwise all tabs and pages are cleared first. Because IsStoreOpen is shared
			// with the Store tab, a tap while that tab's store is open only closes it and plays
			// the fail sound.
			if (IsStoreOpen_Reset == false)
			{
				ButtonClean();
				MonoSingleton<GameManager>.instance.PageClean();
			}

			IsStoreOpen_Reset = false;

			if (ActiveCheck == true)
			{
				IMG_Store.gameObject.SetActive(true);

				IsStoreOpen = ActiveCheck;

				GalaxyPage.CloseButtons();

				var popmenu2 = MonoSingleton<PageManager>.instance.Get_Page<Page_PopStore>(E_PageName.PopStore);
				MonoSingleton<PageManager>.instance.SetActive_Page(true, E_PageName.BG01, E_PageName.PopClose);
				popmenu2.Set_OpenMenu(1);
			}
			else
			{
				SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_fail");
			}
		});

		//구매
		Btn_GasReset.AddTriggerEvent(EventTriggerType.PointerClick, sender => {

			// Mirrors the cube store handler with the two flags swapped: it opens store menu 4,
			// and when the store is open through IsStoreOpen it switches menus without any
			// cleanup.
			bool ActiveCheck = !IsStoreOpen_Reset;

			if (IsStoreOpen == false)
			{
				ButtonClean();
				MonoSingleton<GameManager>.instance.PageClean();
			}

			IsStoreOpen = false;

			if (ActiveCheck == true)
			{
				IMG_Store.gameObject.SetActive(true);

				IsStoreOpen_Reset = ActiveCheck;

				GalaxyPage.CloseButtons();

				var popmenu2 = MonoSingleton<PageManager>.instance.Get_Page<Page_PopStore>(E_PageName.PopStore);
				MonoSingleton<PageManager>.instance.SetActive_Page(true, E_PageName.BG01, E_PageName.PopClose);
				popmenu2.Set_OpenMenu(4);
			}
			else
			{
				SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_fail");
			}
		});



	}

	//--------------------------------------

	public void Play_GasEffect()
	{
		// Plays the resource gain sound along with the gas flash; OnEnableEvent stops the flash
		// again.
		SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_get_resources");
		Ani_Flash_Gas.Play();
	}

	/// <summary>
	/// Called through SocialData.AddCubeAction for as long as this page's hook is installed.
	/// </summary>
	public void Play_CubeEffect()
	{
		SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_get_resources");
		Ani_Flash_Cube.Play();
	}

	/// <summary>
	/// Clears every open flag and hides all five highlight images; it closes no popup page, which
	/// callers do separately through GameManager.PageClean.
	/// </summary>
	public void ButtonClean()
	{
		IsManagerOpen = false;
		IsPlanetOpen = false;
		IsStoreOpen = false;
		IsStoreOpen_Reset = false;
		IsQuestOpen = false;
		IsOptionOpen = false;

		IMG_Manager.gameObject.SetActive(false);
		IMG_Planet.gameObject.SetActive(false);
		IMG_Store.gameObject.SetActive(false);
		IMG_Quest.gameObject.SetActive(false);
		IMG_Option.gameObject.SetActive(false);
	}


	public void UpdateCrystal()
	{
		// Crystal and gas are big numbers converted to text by G_Common.Get_BigIntText; point and
		// cube are cast to int and comma-grouped.
		Label_Crystal.text = G_Common.Get_BigIntText(DataManager.UserData.UserInfo.UserGoods.Crystal.ToChar(), 1, 3);
	}

	public void UpdateGas()
	{
		Label_Gas.text = G_Common.Get_BigIntText(DataManager.UserData.UserInfo.UserGoods.Gas.ToChar(), 1, 3);
	}

	public void UpdatePoint()
	{
		Label_Point.text = G_Common.IntComma((int)DataManager.UserData.UserInfo.UserGoods.Point);
	}

	public void UpdateCube()
	{
		Label_Cube.text = G_Common.IntComma((int)DataManager.UserData.UserInfo.UserGoods.Cube);
	}

	/// <summary>
	/// The flash stays on until its tab is opened or the page's reset event fires.
	/// </summary>
	public void Set_OnManagerFlash()
	{
		Obj_ManagerFlash.gameObject.SetActive(true);
	}

	public void Set_OnQuestFlash()
	{
		Obj_QuestFlash.gameObject.SetActive(true);
	}


	//--------------------------------------

	void EVENT_MANAGER()
	{
		// The toggle is read before ButtonClean, since reading it afterwards would make it always
		// true and reopen the tab on every tap. For example, with Manager closed, a tap clears the
		// flags, calls PageClean, sets the flag, closes the galaxy buttons, shows BG01 and
		// PopClose, opens manager menu 0, turns the highlight on and the flash off. A second tap
		// clears everything and plays only the fail sound, which closes the tab.
		bool ActiveCheck = !IsManagerOpen;

		ButtonClean();

		MonoSingleton<GameManager>.instance.PageClean();

		if (ActiveCheck == true)
		{
			IsManagerOpen = ActiveCheck;

			GalaxyPage.CloseButtons();

			MonoSingleton<PageManager>.instance.SetActive_Page(true, E_PageName.BG01, E_PageName.PopClose);
			var popmenu2 = MonoSingleton<PageManager>.instance.Get_Page<Page_PopManager>(E_PageName.PopManager);

			popmenu2.Set_OpenMenu(0);

			IMG_Manager.gameObject.SetActive(true);

			Obj_ManagerFlash.gameObject.SetActive(false);
		}
		else
		{
			SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_fail");
		}
	}//EVENT_MANAGER

	void EVENT_PLANET()
	{
		// Uses the same toggle as the manager tab, opening the planet info popup at menu 0.
		bool ActiveCheck = !IsPlanetOpen;

		ButtonClean();

		MonoSingleton<GameManager>.instance.PageClean();

		if (ActiveCheck == true)
		{
            IsPlanetOpen = ActiveCheck;

            GalaxyPage.CloseButtons();

            MonoSingleton<PageManager>.instance.SetActive_Page(true, E_PageName.BG01, E_PageName.PopClose);
            var popmenu2 = MonoSingleton<PageManager>.instance.Get_Page<Page_PopPlanetInfo>(E_PageName.PopPlanetInfo);

			popmenu2.Set_OpenMenu(0);

			IMG_Planet.gameObject.SetActive(true);
		}
		else
		{
			SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_fail");
		}
	}//EVENT_PLANET

	void EVENT_STORE()
	{
		// Uses the same toggle with store menu 0; the cube store and gas reset buttons read and
		// write the same IsStoreOpen flag.
		bool ActiveCheck = !IsStoreOpen;

		ButtonClean();

		MonoSingleton<GameManager>.instance.PageClean();

		if (ActiveCheck == true)
		{
			IsStoreOpen = ActiveCheck;

			GalaxyPage.CloseButtons();

			MonoSingleton<PageManager>.instance.SetActive_Page(true, E_PageName.BG01, E_PageName.PopClose);
			var popmenu2 = MonoSingleton<PageManager>.instance.Get_Page<Page_PopStore>(E_PageName.PopStore);
			popmenu2.Set_OpenMenu(0);

			IMG_Store.gameObject.SetActive(true);
		}
		else
		{
			SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_fail");
		}
	}//EVENT_STORE

	void EVENT_QUEST()
	{
		// Uses the same toggle for quests, and opening the tab also turns off the quest flash.
		bool ActiveCheck = !IsQuestOpen;

		ButtonClean();

		MonoSingleton<GameManager>.instance.PageClean();

		if (ActiveCheck == true)
		{
			IsQuestOpen = ActiveCheck;

			GalaxyPage.CloseButtons();

			MonoSingleton<PageManager>.instance.SetActive_Page(true, E_PageName.BG01, E_PageName.PopClose);
			var popmenu2 = MonoSingleton<PageManager>.instance.Get_Page<Page_PopQuestInfo>(E_PageName.PopQuestInfo);

			popmenu2.Set_OpenMenu(0);

			IMG_Quest.gameObject.SetActive(true);

			Obj_QuestFlash.gameObject.SetActive(false);
		}
		else
		{
			SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_fail");
		}
	}//EVENT_QUEST

	void EVENT_OPTION()
	{
		// Uses the same toggle, except that the option popup takes PopClose's place and gets no
		// menu call.
		bool ActiveCheck = !IsOptionOpen;

		ButtonClean();

		MonoSingleton<GameManager>.instance.PageClean();

		if (ActiveCheck == true)
		{
			IsOptionOpen = ActiveCheck;

			GalaxyPage.CloseButtons();

			MonoSingleton<PageManager>.instance.SetActive_Page(true, E_PageName.BG01, E_PageName.PopOption);

			IMG_Option.gameObject.SetActive(true);
		}
		else
		{
			SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_fail");
		}
	}//EVENT_OPTION
}

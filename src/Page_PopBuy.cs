/*
 * A confirmation popup for three kinds of purchase: a store item, a planet booster or a manager
 * costume. Each Open method fills the description label with a text template and the target's
 * localized name, keeps that one target while clearing the other two, and shows the page. The Yes
 * handler, wired once in OnFirstSequence, sends the purchase for whichever target is set and
 * passes BuyEvent as the result callback. BuyEvent shows a shortage message on failure, or plays a
 * sound and raises BuySuccessEvent on success.
 */
using UnityEngine;
using UnityEngine.UI;
using UI_Script;
using PM_Data;

public class Page_PopBuy : UI_Script.UI_Page
{
	[SerializeField]
	private UI_TextListener Label_Desc;

	[SerializeField]
	private UI_EventListener Btn_Yes;

	[SerializeField]
	private UI_EventListener Btn_No;

	[SerializeField]
	private UI_EventListener Btn_Close_Back;

	[SerializeField]
	private Transform Panel_Border;

	[SerializeField]
	private Image Img_Icon;

	/// <summary>
	/// 상점에 등록 되어 있는 아이템 정보 입니다.
	/// </summary>
	private Data_Store StoreInfo = null;

	/// <summary>
	/// 부스터 구매 정보 입니다.
	/// </summary>
	private Data_Planet PlanetInfo = null;

	/// <summary>
	/// 코스튬에 사용되는 매니저의 정보 입니다.
	/// </summary>
	private Data_ManagerInfo ManagerInfo = null;

	/// <summary>
	/// 코스튬 매니저의 IDX를 받을 변수 입니다.
	/// </summary>
	private byte CostumeIDX = 0;

	/// <summary>
	/// 구매 성공시 발생할 이벤트 입니다.
	/// </summary>
	public System.Action BuySuccessEvent = null;

	/// <summary>
	/// 팝업을 오픈 합니다.
	/// </summary>
	/// <param name="Store">상점에 등록 되어있는 아이템 정보</param>
	public void Open(Data_Store Store)
    {
		//데이터가 없을경우 리턴 합니다.
		if (Store == null) { return; }

		// Hides the costume preview frame; only Set_Costume, called from Open_Costume, turns it
		// back on.
		Panel_Border.gameObject.SetActive(false);

		Label_Desc.Label_Number = 160102;
		// The formatter puts the item's localized name into the template's placeholder each time
		// the label renders; the lambda captures this Store argument.
		Label_Desc.Set_CustomText = (int Key, string Text) => 
		{
			return string.Format(Text, BriroDex.DataManager.TextData.Get_Text((int)Store.Key_TextName));
		};

		//상점 정보를 갱신합니다.
		StoreInfo = Store;
		// The Yes handler tests StoreInfo, then PlanetInfo, then ManagerInfo, so the other targets
		// must be cleared or a stale one could win.
		PlanetInfo = null;
		ManagerInfo = null;
		CostumeIDX = 0;

		SetActive(true);
    }

	/// <summary>
	/// 부스터 구매 정보 입니다.
	/// </summary>
	public void Open_Boost(Data_Planet Planet)
    {
		if(Planet == null) { return; }

		Panel_Border.gameObject.SetActive(false);

		Label_Desc.Label_Number = 210205;
		Label_Desc.Set_CustomText = (int Key, string Text) =>
		{
			return string.Format(Text, BriroDex.DataManager.TextData.Get_Text((int)Planet.Key_TextName));
		};

		//상점 정보를 갱신합니다.
		StoreInfo = null;
		PlanetInfo = Planet;
		ManagerInfo = null;
		CostumeIDX = 0;

		SetActive(true);
	}

	/// <summary>
	/// Does not hide Panel_Border itself; Set_Costume shows or hides it depending on whether the
	/// sprite is found.
	/// </summary>
	public void Open_Costume(Data_ManagerInfo Manager, byte IDX)
    {
		if(Manager == null) { return; }

		Label_Desc.Label_Number = 160114;
		Label_Desc.Set_CustomText = (int Key, string Text) =>
		{
			return string.Format(Text, BriroDex.DataManager.TextData.Get_Text((int)Manager.Key_TextName));
		};

		//상점 정보를 갱신합니다.
		StoreInfo = null;
		PlanetInfo = null;
		ManagerInfo = Manager;
		CostumeIDX = IDX;

		// The sprite name is the manager tag, "_costume" and the index padded to two digits: tag X
		// with IDX 3 gives "X_costume03", and IDX 12 gives "X_costume12".
		Set_Costume(ManagerInfo.Tag_ResManager + "_costume" + IDX.ToString().PadLeft(2, '0'));

		SetActive(true);
	}

    #region MonoSingleton

    protected override void OnFirstSequence()
    {
		// Only the first non-null target is bought. If none is set, the popup just closes.
		Btn_Yes.AddTriggerEvent(UnityEngine.EventSystems.EventTriggerType.PointerClick, (UnityEngine.EventSystems.BaseEventData sender) =>
		{
			if(StoreInfo != null) { BriroDex.DataManager.StoreData.Buy_Item(StoreInfo, BuyEvent); }
			else
			if(PlanetInfo != null) { BriroDex.DataManager.StoreData.Buy_Boost(PlanetInfo, BuyEvent); }
			else
			if(ManagerInfo != null) 
			{
				// When the cost check fails, the shortage message names Cube and the handler
				// returns before SetActive(false), so this popup stays open.
				if (BriroDex.DataManager.StoreData.Get_CostumeCostCheck(ManagerInfo, CostumeIDX) == false)
				{
					Page_PopMessageResult m_Result = MonoSingleton<PageManager>.instance.Get_Page<Page_PopMessageResult>(E_PageName.PopNoGoodsResult);
					m_Result.Label_Message.Set_CustomText = (int Number, string Text) =>
					{
						return string.Format(Text, BriroDex.DataManager.TextData.Get_CostText(E_CostType.Cube));
					};
					m_Result.SetReActive();
					return;
				}
				BriroDex.DataManager.StoreData.Buy_Costume(ManagerInfo, CostumeIDX, BuyEvent);
			}
			// The popup closes once the purchase call returns; BuyEvent reports the outcome
			// separately.
			SetActive(false);
		});
		Btn_No.AddTriggerEvent(UnityEngine.EventSystems.EventTriggerType.PointerClick, (UnityEngine.EventSystems.BaseEventData sender) =>
		{
			SetActive(false);
			MonoSingleton<SoundManager>.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_fail");
		});
		Btn_Close_Back.AddTriggerEvent(UnityEngine.EventSystems.EventTriggerType.PointerClick, (UnityEngine.EventSystems.BaseEventData sender) =>
		{
			SetActive(false);
			MonoSingleton<SoundManager>.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_fail");
		});
	}

	/// <summary>
	/// Global managers use one shared sprite pack. Others are cast to Data_Manager to reach their
	/// planet's galaxy, so Key_Galaxy 2 gives "UI_ManagerCostume_G02".
	/// </summary>
	private void Set_Costume(string SpriteName)
    {
		Img_Icon.material = null;
		string Key = "UI_ManagerCostume_Global";

		if(ManagerInfo.IsGlobal == false) 
		{
			var Manager = ManagerInfo as Data_Manager;
			Key = $"UI_ManagerCostume_G0{Manager.Planet.Key_Galaxy}";
		}
		

		var Sprite = MonoSingleton<SpritePackManager>.instance.Get_Item(Key, SpriteName);
		// The frame is shown only when the sprite exists, so a missing costume image leaves no
		// empty frame.
		if (Sprite != null)
        {
			Img_Icon.sprite = Sprite;
			Panel_Border.gameObject.SetActive(true);
        }
        else 
        {
			Panel_Border.gameObject.SetActive(false);
        }
	}

	/// <summary>
	/// Store items name their own cost type in the shortage message, while booster and costume
	/// failures always name Cube.
	/// </summary>
	private void BuyEvent(bool Result)
    {
		if (Result == false)
        {
			var Message = MonoSingleton<PageManager>.instance.Get_Page<Page_PopMessageResult>(E_PageName.PopNoGoodsResult);
            if (StoreInfo != null)
            {
				// A failed Gold purchase shows no message here.
				if (StoreInfo.CostType == E_CostType.Gold) { return; }
				// The lambda reads the StoreInfo field when the message renders, not when it is
				// assigned.
				Message.Label_Message.Set_CustomText = (int Number, string Text) =>
				{
					return string.Format(Text, BriroDex.DataManager.TextData.Get_CostText(StoreInfo.CostType));
				};
			}
            else if(PlanetInfo != null)
            {
				Message.Label_Message.Set_CustomText = (int Number, string Text) =>
				{
					return string.Format(Text, BriroDex.DataManager.TextData.Get_CostText(E_CostType.Cube));
				};
			}
			else if(ManagerInfo != null)
            {
				Message.Label_Message.Set_CustomText = (int Number, string Text) =>
				{
					return string.Format(Text, BriroDex.DataManager.TextData.Get_CostText(E_CostType.Cube));
				};
			}

			else { return; }
			Message.SetReActive();
			return;
		}

		MonoSingleton<SoundManager>.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_basic");

        // Runs only on success and only if a listener is attached.
        if(BuySuccessEvent != null) { BuySuccessEvent(); }
	}

    #endregion MonoSingleton
}

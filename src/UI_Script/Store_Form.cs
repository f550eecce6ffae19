/*
 * Displays one entry of a store list. Work receives a Data_Store, refreshes the images, texts and
 * cost icon, and sets the buy button's state from StoreData.Get_StoreReady. A click runs
 * EVENT_STORE, which checks the reset lock and affordability. It then buys cubes directly, or
 * opens the PopBuy or PopReset page with a success callback. BuySuccess requests an auto-save, and
 * for several item types it disables the button. Set_BtnEnable keeps IsEnable, the selectable and
 * the disabled overlay in step.
 */
using PM_Data;
using UI_Script;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using BriroDex;
namespace UI_Script
{
	public class Store_Form : UI_Form
	{
		[SerializeField] Image StoreImage = null;
		[SerializeField] Image DCImage = null;
		[SerializeField] UI_TextListener Label_Name = null;
		[SerializeField] UI_TextListener Label_Explain = null;
		[SerializeField] Image Cost_Goods = null;
		[SerializeField] Text Label_BtnCost = null;
		[SerializeField] GameObject Panel_Normal = null;
		[SerializeField] GameObject Panel_Reset = null;
		[SerializeField] UI_EventListener Btn_Contract = null;
		[SerializeField] Image Img_Contract = null;

		[Header("Button Selection 처리")]
		[SerializeField] Selectable SelectEvent = null;
		[SerializeField] Image Img_Enable = null;
		
		/// <summary>
		/// The entry last shown, compared by reference so the images reload only when the row
		/// receives a different entry.
		/// </summary>
		private Data_Store Store = null; 
		private string CallPath = null;
		private bool IsEnable = false;
		private Form_ListBox ListBox = null;
		private static readonly Vector2 StoreImageSize = new Vector2(170, 170);
		static System.Action<NetworkKit.Result, int> ws = null; 
		static System.Action<NetworkKit.Result, int> wt = null; 

		protected override void OnFirstSequence()
		{
			// The parent list box is fetched once; its ScrollView is handed to the buy button.
			ListBox = GetClass<Form_ListBox>(IsParent);
			if (Btn_Contract != null)
			{
				Btn_Contract.AddScrollRectEvent(ListBox.ScrollView);
				Btn_Contract.AddClickEvent(EVENT_STORE);
			}
		}
		public override void Work(object sender)
        {
			// Senders that are not a Data_Store are ignored.
			if (TypeCheck<Data_Store>(sender) == false)
			{
				return;
			}
			Data_Store CheckStore = sender as Data_Store;
			if (Store != CheckStore)
            {
				Store = CheckStore;
				StoreImage.sprite = SpritePackManager.instance.Get_Item("UI_Store", Store.Tag_ResStore);
				// The store image is forced to 170x170 whatever the sprite's size, while the
				// discount badge uses its native size.
				StoreImage.rectTransform.sizeDelta = StoreImageSize;

				DCImage.sprite = SpritePackManager.instance.Get_Item("UI_Store", Store.Tag_ResDC);
				DCImage.gameObject.SetActive((bool)Store.IsDC);
				DCImage.SetNativeSize();
			}

			// The button state is recomputed on every call, even for the same entry, so readiness
			// changes are picked up.
			Set_BtnEnable(DataManager.StoreData.Get_StoreReady(CheckStore));

			Label_Name.Label_Number = (int)Store.Key_TextName;
			Label_Explain.Label_Number = (int)Store.Key_TextItemDesc;

			// The entry with IDX 1000001 uses the reset panel and skips the cost setup.
			if (CheckStore.IDX == 1000001)
			{
				Panel_Normal.gameObject.SetActive(false);
				Panel_Reset.gameObject.SetActive(true);
			}
			else
			{
				Panel_Normal.gameObject.SetActive(true);
				Panel_Reset.gameObject.SetActive(false);

				switch (Store.CostType)
				{
					case E_CostType.Crystal: Set_CostImage("ui_store_crystal"); break;
					case E_CostType.Cube: Set_CostImage("ui_store_cube"); break;
					case E_CostType.Gold: Set_CostImage("ui_store_gold"); break;
					case E_CostType.Gas: Set_CostImage("ui_store_gas"); break;
					// For other cost types, only reset items costing at least 1 show the cube
					// icon; every other item hides the cost icon.
					default:
					{
						switch (Store.ItemType)
						{
							case E_ItemType.Reset:
							{
								if(Store.Cost < (Mono.Math.BigInteger)1)
								{
									Cost_Goods.gameObject.SetActive(false);
								}
								else
                                {
									Set_CostImage("ui_store_cube");
								}
								break;
							}
							default: Cost_Goods.gameObject.SetActive(false); break;
						}
					}
					break;
				}
				// Gold shows the raw _Cost string; every other type formats Cost through
				// Get_BigIntText.
				Label_BtnCost.text = Store.CostType == E_CostType.Gold ? Store._Cost : G_Common.Get_BigIntText(Store.Cost.ToChar());
			}
		}
		private void Set_CostImage(string CostType)
        {
			Cost_Goods.gameObject.SetActive(true);
			Cost_Goods.sprite = SpritePackManager.instance.Get_Item("UI_Default", CostType);
			Cost_Goods.SetNativeSize();
		}
		private void EVENT_STORE(BaseEventData Data)
		{
			if (IsEnable)
			{
				// Store 잠금
				if (Store.ItemType == E_ItemType.Reset && DataManager.instance.OpenGalaxy < 2)
				{
					PageManager.instance.SetActive_Page(true, E_PageName.PopNoReset);
					return;
				}

				if (DataManager.StoreData.Get_ItemCostCheck(Store) == false)
				{
					var NoGoodsMessage= PageManager.instance.Get_Page<Page_PopMessageResult>(E_PageName.PopNoGoodsResult);
					// The formatter fills the message's placeholder with the name of this entry's
					// cost type.
					NoGoodsMessage.Label_Message.Set_CustomText = (int Number, string Text) =>
					{
						return string.Format(Text, DataManager.TextData.Get_CostText(Store.CostType));
					};
					NoGoodsMessage.Label_Message.Set_Update();
					NoGoodsMessage.SetReActive();
					return;
				}
				// The click sound plays only after both checks pass.
				SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_basic", 0f);
				switch (Store.ItemType)
				{
					case E_ItemType.Cube:
					{
						// Cubes are bought without a popup; BuySuccess runs only when the purchase
						// result is true.
						DataManager.StoreData.Buy_Item(Store, (result) =>
						{
							if (result == false)
							{
								return;
							}
							BuySuccess();
						});
						break;
					}
					case E_ItemType.PremiumResource:
					case E_ItemType.TimeWarp:
					case E_ItemType.WormHole:
					case E_ItemType.PlanetFarm:
					case E_ItemType.GasMining:
					case E_ItemType.CargoReform:
					{
						// These types go through the confirmation popup, which calls BuySuccess on
						// success.
						Page_PopBuy PopBuy = PageManager.instance.Get_Page<Page_PopBuy>(E_PageName.PopBuy);
						PopBuy.BuySuccessEvent = BuySuccess;
						PopBuy.Open(Store);
						break;
					}
					case E_ItemType.Reset:
					{
						Page_PopReset PopReset = PageManager.instance.Get_Page<Page_PopReset>(E_PageName.PopReset);
						// Resets use their own success handler instead of BuySuccess, so the
						// button is not disabled afterwards.
						PopReset.BuySuccessEvent = () =>
						{
							switch(Store.Key_Target)
                            {
								// The Positive target resets the game and saves the game, galaxy,
								// store and goods data. Any other target plays the gas effect and
								// saves only the goods data.
								case (int)Define.E_ResetType.Positive:
								{
									GameManager.instance.ResetGame();
									DataManager.UserData.Save_GameData();
									DataManager.UserData.Save_GalaxyData();
									DataManager.UserData.Save_StoreData();
									DataManager.UserData.Save_GoodsData();
									break;
								}
								default:
								{
									Page_GameInterface GameInterface = PageManager.instance.Get_Page<Page_GameInterface>(E_PageName.Interface);
									if (GameInterface != null)
									{
										GameInterface.Play_GasEffect();
									}
									DataManager.UserData.Save_GoodsData();
									break;
								}
							}
							// The auto-save result is ignored.
							DataManager.instance.Req_AutoSaveGameData((Result, Code) => { });
						};
						PopReset.Open(Store);
						break;
					}
				}
			}
			else // 구입 불가능
			{
				// A disabled entry plays the fail sound and shows the purchased-item page.
				SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_fail", 0f);
				PageManager.instance.SetReActive_Page(E_PageName.PopPurchasedItemResult);
			}
		}
		/// <summary>
		/// Called after a successful purchase; every offer but the cube pack and the time warp stays
		/// bought until its timer or flag is cleared, so the button is disabled.
		/// </summary>
		private void BuySuccess()
		{
            DataManager.instance.Req_AutoSaveGameData((Result, Code) => { });
			switch (Store.ItemType)
			{
				case E_ItemType.Cube:
				{
					Page_GameInterface GameInterface = PageManager.instance.Get_Page<Page_GameInterface>(E_PageName.Interface);
					if (GameInterface != null)
					{
						GameInterface.Play_CubeEffect();
					}
					break;
				}
				// A time warp does nothing further, so its button stays enabled.
				case E_ItemType.TimeWarp: break;
				case E_ItemType.PremiumResource:
				case E_ItemType.WormHole:
				case E_ItemType.PlanetFarm:
				case E_ItemType.GasMining:
				case E_ItemType.CargoReform:
				{
					Set_BtnEnable(false);
					break;
				}
			}
		}
		private void Set_BtnEnable(bool Enable)
		{
			IsEnable = Enable;
			SelectEvent.interactable = Enable;
			// The overlay is shown while the button is disabled.
			Img_Enable.gameObject.SetActive(Enable == false);
		}
	}
}

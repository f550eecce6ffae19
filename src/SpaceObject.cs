/*
 * Drives one tappable object. Set_Init wires the delete, icon and touch callbacks, Set_ObjectInfo
 * loads HP, speed and scale from a Data_SpaceObject or from defaults, and Set_Ready resets the
 * visuals and plays the appear animation. Each accepted tap spends one ObjCount from the shared
 * battle info and lowers HP by one. In delete mode a tap also halves the speed, and CO_Default
 * restores it after half a second. At zero HP the reward text pops, and the object either plays
 * its delete animation and raises EndObject or, outside delete mode, keeps flying at four times
 * its speed.
 */
using PM_Data;
using UI_Script;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using BriroDex;
using System.Collections;
public class SpaceObject : MonoWorker
{
	[SerializeField] int _ModelNumber = 0;
	public int ModelNumber => _ModelNumber;
	[SerializeField] Transform _Panel_Obj = null;
	public Transform Panel_Obj => _Panel_Obj;
	[SerializeField] Transform Obj_Tail = null;
	[SerializeField] UI_EventListener Btn_Touch = null;
	[SerializeField] Transform Effect_Touch = null;
	[SerializeField] AnimationListener Ani_Icon = null;
	[SerializeField] UI_SpriteAnimator Ani_Appear = null;
	[SerializeField] UI_SpriteAnimator Ani_Delete = null;
	[SerializeField] UI_TextListener Label_Name = null;
	/// <summary>
	/// True: taps slow the object and the last tap deletes it. False: there is no slowdown, and the
	/// last tap quadruples the speed while the object stays.
	/// </summary>
	[SerializeField] bool DeleteMode = true;

	[SerializeField] RectTransform HPPanel = null;
	[SerializeField] RectTransform HPBar = null;

	public bool IsAlive
	{
		get;
		private set;
	}
	/// <summary>
	/// When true, the touch handler ignores every tap.
	/// </summary>
	public bool IsImmortal;

	[HideInInspector] public int HP
	{
		get;
		private set;
	}
	[HideInInspector] public int Speed
	{
		get;
		private set;
	}
	public Data_SpaceObject SpaceObjInfo
	{
		get;
		private set;
	}
	public Vector3 Pos_Start;
	public Vector3 Pos_End;
	public float DepartureTime;
	public float NowTime;

	[Header("팝텍스트")]
	[SerializeField] Transform Obj_Label = null;
	[SerializeField] AnimationListener Ani_Event = null;
	[SerializeField] Text Label_Text = null;
	[SerializeField] Image Img_Icon = null;

	private void OnEnable()
    {
		if (Ani_Appear != null)
		{
			Ani_Appear.Stop();
		}
		if (Ani_Delete != null)
		{
			Ani_Delete.Stop();
		}
	}
	private void OnDisable()
    {
		StopCoroutine(ref Default);
	}
	/// <summary>
	/// Raised after the object is marked dead and deactivated, either from the delete animation's
	/// last frame or directly from Delete.
	/// </summary>
	public System.Action EndObject;
	/// <summary>
	/// The touch handler reads SpaceObjInfo and HP at tap time, so Set_ObjectInfo may run after
	/// this.
	/// </summary>
	public void Set_Init()
	{
		if (Obj_Tail != null)
		{
			Obj_Tail.gameObject.SetActive(true);
		}
		if (Obj_Label != null)
		{
			Obj_Label.gameObject.SetActive(false);
		}
		if (Effect_Touch != null)
		{
			Effect_Touch.gameObject.SetActive(false);
		}
		if (Ani_Delete != null)
		{
			Ani_Delete.Stop();
			Ani_Delete.AddEvent(Ani_Delete.LastFrameNumber, 
				(sender) => 
				{
					// IsAlive is cleared before EndObject fires, so listeners already see the
					// object as dead.
					IsAlive = false;
					this.gameObject.SetActive(false);
					EndObject?.Invoke();
				});
		}
		if (Ani_Icon != null)
		{
			Ani_Icon.Set_Add((Sec) =>
			{
				// When the icon animation ends, the touch effect is hidden so the next tap can
				// show it again.
				Effect_Touch.gameObject.SetActive(false);
			});
		}
		if (Btn_Touch != null)
		{
			Btn_Touch.AddTriggerEvent(EventTriggerType.PointerDown, (sender) =>
			{
				// Once HP reaches 0, further taps do nothing.
				if (IsImmortal == false && 0 < HP)
				{
					// With no count left, the tap is ignored and HP is unchanged; otherwise
					// exactly one count is spent per accepted tap.
					if (DataManager.SpaceObjectData.BattleInfo.ObjCount < 1)
					{
						return;
					}

					SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", SpaceObjInfo.Tag_Touch, 0f);
					--DataManager.SpaceObjectData.BattleInfo.ObjCount;

					var KitIcon = PageManager.instance.Get_Page<Page_Icons>(E_PageName.Icons);
					if (KitIcon != null)
                    {
						KitIcon.Set_KitUseEffect();
                    }
					if (DeleteMode)
                    {
						SlowSpeed();
					}

					// Pre-decrement: HP 3 becomes 2 and the object survives; HP 1 becomes 0 and
					// the object ends.
					if (--HP < 1)
					{
						SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", SpaceObjInfo.Tag_End, 0f);
						if (DeleteMode)
						{
							Delete();
                        }
                        else
                        {
							BoostSpeed();
						}
						string ObjectGoods = DataManager.SpaceObjectData.Get_ObjectGoods(SpaceObjInfo);
						PopResultText(SpaceObjInfo.GoodsType, ObjectGoods);

						if (SpaceObjInfo.GoodsType == E_GoodsType.Cube)
						{
							var GameInterface = PageManager.instance.Get_Page<Page_GameInterface>(E_PageName.Interface);
							if (GameInterface != null)
							{
								GameInterface.Play_CubeEffect();
							}
						}
					}
					if (HPBar != null && HPPanel != null)
					{
						// Bar width is proportional to the remaining HP and truncated to an int.
						// For example, a panel 200 wide with 2 of 5 HP gives 200 * 0.4 = 80.
						SetSize(HPBar, (int)(HPPanel.sizeDelta.x * ((float)HP / (float)SpaceObjInfo.HP)), 0, E_ResizeMode.Width);
					}
					if (Effect_Touch != null)
					{
						// The effect is turned off and on so it is re-enabled on every tap, even
						// while it is still active from the previous one.
						Effect_Touch.gameObject.SetActive(false);
						Effect_Touch.gameObject.SetActive(true);
					}
				}
			});
		}
	}
	public void Set_ObjectInfo(Data_SpaceObject SpaceObjectInfo)
	{
		// IsAlive is set to true even when the info is null.
		IsAlive = true;

		SpaceObjInfo = SpaceObjectInfo;
		if (Label_Name != null && SpaceObjInfo != null)
		{
			Label_Name.Label_Number = (int)SpaceObjInfo.Key_Subject;
		}

		if (HPBar != null && HPPanel != null)
		{
			// A fresh object starts with a full-width HP bar.
			SetSize(HPBar, (int)HPPanel.sizeDelta.x, 0, E_ResizeMode.Width);
		}
		if (SpaceObjectInfo != null)
		{
			transform.localScale = Vector3.one * (float)SpaceObjectInfo.Scale;
			HP = (short)SpaceObjectInfo.HP;
			Speed = (int)SpaceObjectInfo.Speed;
		}
		else
		{
			transform.localScale = Vector3.one;
			// Without info the object uses scale 1, one HP (so a single tap ends it) and the cargo
			// speed from ConfigData.
			HP = 1;
			Speed = (int)(float)DataManager.instance.ConfigData.CargoSpeed;
		}
	}
	public void Set_Ready()
	{
		this.gameObject.SetActive(true);
		if (Panel_Obj != null)
		{
			Panel_Obj.transform.localPosition = Vector3.one;
		}
		if (Obj_Tail != null)
		{
			Obj_Tail.gameObject.SetActive(true);
		}
		if (Obj_Label != null)
		{
			Obj_Label.gameObject.SetActive(false);
		}
		if (Ani_Appear != null)
		{
			Ani_Appear.Play();
		}
		if (Effect_Touch != null)
		{
			Effect_Touch.gameObject.SetActive(false);
		}
		if (Ani_Delete != null)
		{
			Ani_Delete.Stop();
		}
	}
	private void BoostSpeed()
    {
		// The speed comes from the base value, not the current one. For example, a base of 10
		// gives 40.
		Speed = ((SpaceObjInfo != null) ? (int)SpaceObjInfo.Speed : (int)(float)DataManager.instance.ConfigData.CargoSpeed) * 4;
	}
	private void SlowSpeed()
    {
		// Integer division: a base of 10 gives 5, and a base of 3 gives 1. The handle is kept in
		// Default so Delete and OnDisable can cancel the restore.
		Speed = ((SpaceObjInfo != null) ? (int)SpaceObjInfo.Speed : (int)(float)DataManager.instance.ConfigData.CargoSpeed) / 2;
		StartCoroutine(ref Default, CO_Default());
	}
	private void DefaultSpeed()
	{
		Speed = (SpaceObjInfo != null) ? (int)SpaceObjInfo.Speed : (int)(float)DataManager.instance.ConfigData.CargoSpeed;
	}
	/// <summary>
	/// A single cached wait, reused by every slowdown.
	/// </summary>
	WaitForSeconds _wfs = new WaitForSeconds(0.5f);
	IEnumerator Default = null;
	IEnumerator CO_Default()
    {
		yield return _wfs;
		DefaultSpeed();
	}
	private void PopResultText(E_GoodsType GoodsType, string GoodsValue)
	{
		if (Img_Icon != null)
		{
			switch (GoodsType)
			{
				// Goods types without a case keep the previous icon sprite.
				case E_GoodsType.CollectBoost: 
					Img_Icon.sprite = SpritePackManager.instance.Get_Item("UI_Store", "store_gift_highmineral");
					// Boost rewards are shown with a "Sec" suffix.
					GoodsValue += "Sec";
					break;
				case E_GoodsType.Cristal:
					Img_Icon.sprite = SpritePackManager.instance.Get_Item("UI_Default", "ui_store_crystal");
					break;
				case E_GoodsType.Cube:
					Img_Icon.sprite = SpritePackManager.instance.Get_Item("UI_Default", "ui_store_cube");
					break;
			}
		}
		if (Label_Text != null)
		{
			Label_Text.text = GoodsValue;

			// The label width is resized to fit the new text.
			SetAutoSize(Label_Text, E_ResizeMode.Width);
		}
		if (Obj_Label != null)
		{
			Obj_Label.gameObject.SetActive(false);
			Obj_Label.gameObject.SetActive(true);
		}
	}
	private void Delete()
	{
		// The pending speed restore is stopped first, so it cannot set the speed back after it has
		// been zeroed.
		StopCoroutine(ref Default);
		Speed = 0;

		if (Obj_Tail != null)
		{
			Obj_Tail.gameObject.SetActive(false);
		}
		if (Ani_Delete != null)
		{
			Ani_Delete.Play();
		}
		else
		{
			// With no delete animator, the object ends at once, using the same steps as the
			// animation's last-frame callback.
			IsAlive = false;
			this.gameObject.SetActive(false);
			EndObject?.Invoke();
		}
	}
}

/*
 * Shows one manager card inside a scrolling list box: portrait, name, level, bonus text, affection
 * hearts, costume choices and a single hire/level-up button with its cost icon. Work takes a
 * manager data object, keeps it as ManagerInfo and calls UpdateInfo, which fills the labels and
 * then redraws the hearts, the desirability gauge, the costume forms and the button glow. Button
 * clicks ask the shared manager data to hire or level up the manager and then redraw through
 * UpdateInfo. Choosing a costume or tapping the portrait hands the manager to the talk manager and
 * moves the selection mark between sibling cards in the same list box. While the card is enabled,
 * a coroutine re-checks the level-up glow once per second.
 */
using PM_Data;
using System.Collections;
using System.Collections.Generic;
using UI_Script;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// ManagerInfo holds either a planet-bound Data_Manager or a Data_GlobalManager, and most branches
/// test IsGlobal before casting to the matching type.
/// </summary>
public class Manager_Form : UI_Form
{
    [Header("인장")]
    [SerializeField] Image CharImage;
    /// <summary>
    /// Applied to the portrait while the manager is still locked. UpdateInfo clears it once the
    /// manager is unlocked.
    /// </summary>
    [SerializeField] Material Mat_Unlock;
    /// <summary>
    /// Played after a successful hire or level-up. Its event at index 5 redraws the card through
    /// UpdateInfo.
    /// </summary>
    [SerializeField] UI_SpriteAnimator Ani_Unlock;
    /// <summary>
    /// Shown only while Set_UpdateBtnEffect finds that a level-up is ready or affordable.
    /// </summary>
    [SerializeField] Animator Ani_LevelUpBtn;
    /// <summary>
    /// Mark that shows this manager is the one currently selected for talk. Set_CharSelect toggles
    /// it.
    /// </summary>
    [SerializeField] Image IMG_CharSelect = null;
    [SerializeField] UI_EventListener Btn_CharSelect = null;
    /// <summary>코스튬 폼 리스트</summary> 
    [SerializeField]
    [Header("코스튬")]
    List<Costume_Form> Form_Costume = null;

    [Header("정보")]
    /// <summary>인장 이름 라벨</summary> 
    [SerializeField] UI_TextListener Label_Name;
    /// <summary>레벨 라벨</summary> 
    [SerializeField] Text Label_Lv;

    /// <summary>
    /// The four stage sprites are swapped between filled and empty versions by Set_Desirability
    /// according to the desirability level.
    /// </summary>
    [SerializeField] Image IMG_Heart01;
    [SerializeField] Image IMG_Heart02;
    [SerializeField] Image IMG_Heart03;
    [SerializeField] Image IMG_Heart04;
    [SerializeField] Image IMG_HeartMax;
    /// <summary>호감도 게이지</summary>
    [SerializeField] Image IMG_Guage = null;

    [Header("정보 - 능력")]
    [SerializeField] Transform Panel_Desc;
    /// <summary>보너스 설명 라벨</summary> 
    [SerializeField] UI_TextListener Label_Desc;

    [Header("정보 - 호감도")]
    [SerializeField] Transform Panel_Heart;
    /// <summary>
    /// These three images are fill bars for the planet-level, manager-level and time conditions.
    /// The matching Obj_ transforms are shown only when a bar is full.
    /// </summary>
    [SerializeField] Image Img_PlanetLvHeart;
    [SerializeField] Image Img_ManagerLvHeart;
    [SerializeField] Image Img_TimeHeart;
    [SerializeField] Transform Obj_PlanetLvHeart;
    [SerializeField] Transform Obj_ManagerLvHeart;
    [SerializeField] Transform Obj_TimeHeart;

    [Header("버튼")]
    [SerializeField] UI_EventListener Btn_Heart;
    [SerializeField] UI_EventListener Btn_Note;
    /// <summary>OpenCost 이미지</summary>
    [SerializeField] Image Cost_Goods = null;
    /// <summary>고용 이벤트 라벨</summary> 
    [SerializeField] UI_TextListener Label_Btn;
    /// <summary>고용 비용 라벨</summary> 
    [SerializeField] Text Label_BtnCost;
    /// <summary>
    /// One button serves both hiring and levelling up. Its enabled state follows
    /// ManagerInfo.Unlock.
    /// </summary>
    [SerializeField] UI_EventListener Btn_Contract;
    [SerializeField] Image Img_Contract;


    [Header("Button Selection 처리")]
    [SerializeField] Selectable SelectEvent = null;
    [SerializeField] Image Img_Disable = null;

    /// <summary>
    /// Cached in OnFirstSequence. EVENT_FACE reads it to compare the saved selection key.
    /// </summary>
    User_Info UserInfo = null;

    Data_ManagerInfo ManagerInfo = null;

    /// <summary>
    /// Set by Work when no portrait sprite could be found. EVENT_MANAGER ignores clicks while it is
    /// true.
    /// </summary>
    bool UnknownManager = false;

    Form_ListBox _ListBox = null;
    /// <summary>
    /// Looked up from the parent on first access and then cached, so every button and costume form
    /// shares one list box.
    /// </summary>
    Form_ListBox ListBox { get { if (_ListBox == null) { _ListBox = GetClass<Form_ListBox>(IsParent); } return _ListBox; } set { _ListBox = value; } }

    #region -- BUTTON_CHECKER : 버튼 효과 체크 --
    /// <summary>
    /// One WaitForSeconds instance is reused on every tick, so the loop does not allocate each
    /// second.
    /// </summary>
    WaitForSeconds _wfs = new WaitForSeconds(1.0f);
    IEnumerator BUTTON_CHECKER = null;
    /// <summary>
    /// Runs until OnDestroyEvent stops it through the BUTTON_CHECKER handle, refreshing the glow
    /// every second.
    /// </summary>
    IEnumerator CO_BUTTON_CHECKER()
    {
        while (true)
        {
            Set_UpdateBtnEffect();
            yield return _wfs;
        }
    }
    #endregion

    #region -- ActiveEvent : 폼의 현재 작동 상태에 대해 이벤트 발생 --   

    /// <summary>
    /// Runs before any data arrives. It caches user data, hides the select mark and the unlock
    /// animation, and wires each button to the list's scroll view and to its click handler.
    /// </summary>
    protected override void OnFirstSequence()
    {
        UserInfo = BriroDex.DataManager.UserData.UserInfo;

        if(ManagerInfo == null)
        {
            IMG_CharSelect.gameObject.SetActive(false);
        }

        Ani_Unlock.gameObject.SetActive(false);

        if (Btn_Contract != null)
        {
            Btn_Contract.AddScrollRectEvent(ListBox.ScrollView);
            Btn_Contract.AddClickEvent(EVENT_MANAGER);
        }

        if (Btn_CharSelect != null)
        {
            Btn_CharSelect.AddScrollRectEvent(ListBox.ScrollView);
            Btn_CharSelect.AddClickEvent(EVENT_FACE);
        }

        if (Btn_Heart != null)
        {
            Btn_Heart.AddScrollRectEvent(ListBox.ScrollView);
            Btn_Heart.AddClickEvent((sender) => {
                Btn_Heart.gameObject.SetActive(false);
                Btn_Heart.gameObject.SetActive(true);
                // Swaps between the heart panel and the description panel, so exactly one of the
                // two is visible after each click.
                bool IsActive = Panel_Heart.gameObject.activeSelf;
                Panel_Heart.gameObject.SetActive(!IsActive);
                Panel_Desc.gameObject.SetActive(IsActive);
            });
        }

        if (Btn_Note != null)
        {
            Btn_Note.AddScrollRectEvent(ListBox.ScrollView);
            Btn_Note.AddClickEvent((sender) => {
                Btn_Note.gameObject.SetActive(false);
                Btn_Note.gameObject.SetActive(true);

                // The note popup opens only for unlocked managers.
                if (ManagerInfo.Unlock == false) return;

                var ManagerNote = PageManager.instance.Get_Page<Page_PopNote>(E_PageName.PopNote);

                if (ManagerNote == null) return;
                // Moved to the last sibling so the popup draws above the other pages.
                ManagerNote.UITransform.SetAsLastSibling();
                ManagerNote.Set_ManagerNote(ManagerInfo);
            });
        }

        if (Ani_Unlock != null)
        {
            Ani_Unlock.AddEvent(5, (AniObj) =>
            {
                UpdateInfo();
            });
        }


        // The handle is stored in BUTTON_CHECKER so that OnDestroyEvent can stop the same
        // coroutine.
        OnEnableEvent = ((sender) =>
        {
            StartCoroutine(ref BUTTON_CHECKER, CO_BUTTON_CHECKER(), false);
        });

        OnDestroyEvent = ((sender) =>
        {
            StopCoroutine(ref BUTTON_CHECKER);
        });
    }

    /// <summary>
    /// Every call resets the card to the description panel. The portrait is reloaded only when a
    /// different info object arrives, so repeated calls with the same manager keep the current
    /// sprite and material.
    /// </summary>
    public override void Work(object sender)
    {
        UnknownManager = false;
        Panel_Desc.gameObject.SetActive(true);
        Panel_Heart.gameObject.SetActive(false);

        if (TypeCheck<Data_Manager>(sender))
        {
            Ani_Unlock.gameObject.SetActive(false);

            var _info = sender as Data_ManagerInfo;

            if (ManagerInfo != _info)
            {
                ManagerInfo = _info;
                // The sprite pack name is built from the planet's galaxy key. For example, key 3
                // gives "UI_ManagerFace_G03", and the sprite is named Tag_ResManager plus
                // "_upgrade".
                CharImage.sprite = SpritePackManager.instance.Get_Item($"UI_ManagerFace_G0{(sender as Data_Manager).Planet.Key_Galaxy}", ManagerInfo.Tag_ResManager + "_upgrade");
            }

            UpdateInfo();

        }
        else if (TypeCheck<Data_GlobalManager>(sender))
        {
            Ani_Unlock.gameObject.SetActive(false);

            var _global = sender as Data_ManagerInfo;

            if (ManagerInfo != _global)
            {
                ManagerInfo = _global;
                CharImage.sprite = SpritePackManager.instance.Get_Item($"UI_ManagerFace_Global", ManagerInfo.Tag_ResManager + "_upgrade");
            }

            UpdateInfo();
        }

        // Also reached when the sender is neither manager type and the portrait has no sprite yet.
        // The card then shows the unknown portrait, the button is disabled and UnknownManager
        // blocks clicks.
        if (CharImage.sprite == null)
        {
            CharImage.sprite = SpritePackManager.instance.Get_Item($"UI_ManagerFace_Global", $"unknown_upgrade");
            CharImage.material = null;
            Btn_Contract.enabled = false;
            UnknownManager = true;
        }
    }

    // 버튼 표시기 업데이트
    public void Set_UpdateBtnEffect()
    {
        // The glow shows if either check in the shared manager data passes: a level-up is ready,
        // or the cost can be paid.
        if (Ani_LevelUpBtn == null) return;
        if(BriroDex.DataManager.ManagerData.Get_ReadyLevelUp((int)ManagerInfo.IDX, ManagerInfo.IsGlobal) || BriroDex.DataManager.ManagerData.Get_ManagerCostCheck((int)ManagerInfo.IDX, ManagerInfo.IsGlobal))
        {
            Ani_LevelUpBtn.gameObject.SetActive(true);
        }
        else
        {
            // Playback is stopped before the glow is hidden.
            Ani_LevelUpBtn.StopPlayback();
            Ani_LevelUpBtn.gameObject.SetActive(false);
        }
    }

    // 인장 정보 업데이트
    public void UpdateInfo()
    {
        // Locked managers get the locked material unless there is no sprite to tint.
        if (ManagerInfo.Unlock == true || ((CharImage.sprite) == null)) { CharImage.material = null; }
        else 
        { 
            CharImage.material = Mat_Unlock; 
        }

        Btn_Contract.enabled = ManagerInfo.Unlock;

        Label_Name.Label_Number = (int)ManagerInfo.Key_TextName;

        /*레벨업 정보 */
        if (ManagerInfo.IsGlobal == false)
        {
            var _manager = ManagerInfo as Data_Manager;

            if (_manager.Unlock == true)
            {
                // The icon follows the level-up cost type. Any other type hides the icon entirely.
                switch (_manager.LevelUpCostType)
                {
                    case E_CostType.Crystal: Set_CostImage("ui_store_crystal"); break;
                    case E_CostType.Cube: Set_CostImage("ui_store_cube"); break;
                    case E_CostType.Gold: Set_CostImage("ui_store_gold"); break;
                    case E_CostType.Gas: Set_CostImage("ui_store_gas"); break;
                    default:
                        Cost_Goods.gameObject.SetActive(false);
                        break;
                }

                // Shows "-" at max level. Otherwise it shows the level-up cost formatted as a
                // big-number string.
                Label_BtnCost.text = _manager.MaxLevel <= _manager.ManagerLevel ? "-" : G_Common.Get_BigIntText(_manager.LevelUpCost.ToChar(), 1, 1);

                var Desc = string.Empty;

                // Description key by level: level 1 or below uses Desc01, 2 to 5 uses Desc02, 6 to
                // 10 uses Desc06, and 11 and above uses Desc11.
                if (_manager.ManagerLevel <= 1)
                {
                    Desc = BriroDex.DataManager.TextData.Get_Text((int)_manager.Key_TextDesc01);
                }
                else if (_manager.ManagerLevel < 6)
                {
                    Desc = BriroDex.DataManager.TextData.Get_Text((int)_manager.Key_TextDesc02);
                }
                else if (_manager.ManagerLevel < 11)
                {
                    Desc = BriroDex.DataManager.TextData.Get_Text((int)_manager.Key_TextDesc06);
                }
                else if (10 < _manager.ManagerLevel)
                {
                    Desc = BriroDex.DataManager.TextData.Get_Text((int)_manager.Key_TextDesc11);
                }

                // CollectCrystalPercent is a multiplier. For example, 1.25 gives (1.25 - 1) * 100
                // = 25, which is inserted into the text.
                Label_Desc.text = string.Format(Desc, (int)Mathf.Round((_manager.CollectCrystalPercent - 1) * 100.0f));
            }

            if (_manager.Planet != null)
            {
                // The button is disabled while the planet is locked or the manager is at max
                // level.
                if ((_manager.Planet.Unlock == false) || (_manager.MaxLevel <= _manager.ManagerLevel))
                {
                    SelectEvent.interactable = false;
                    Img_Disable.gameObject.SetActive(true);
                }
                else
                {
                    SelectEvent.interactable = true;
                    Img_Disable.gameObject.SetActive(false);
                }
            } 
            
        }
        else
        {
            var _manager = ManagerInfo as Data_GlobalManager;

            // Global managers always show the cube icon here. The locked branch below may replace
            // it with the hire cost icon.
            Set_CostImage("ui_store_cube");

            if (_manager.Unlock == true)
            {
                Label_BtnCost.text = _manager.MaxLevel <= _manager.ManagerLevel ? "-" : G_Common.Get_BigIntText(_manager.LevelUpCost.ToChar(), 1, 1);

                // SkillPercent is a fraction. For example, 0.15 is shown as 15.
                Label_Desc.text = string.Format(BriroDex.DataManager.TextData.Get_Text((int)_manager.Key_TextDesc), (int)Mathf.Round(_manager.SkillPercent * 100));
            }

            if (_manager.MaxLevel <= _manager.ManagerLevel)
            {
                SelectEvent.interactable = false;
                Img_Disable.gameObject.SetActive(true);
            }
            else
            {
                SelectEvent.interactable = true;
                Img_Disable.gameObject.SetActive(false);
            }
        }

        if (ManagerInfo.Unlock == true)
        {
            // The mark is shown only when the saved selection key equals this manager's IDX.
            Set_CharSelect(BriroDex.DataManager.UserData.UserInfo.LocalOptions.SelectManagerKey == ManagerInfo.IDX);

            Label_Btn.Label_Number = ManagerInfo.MaxLevel <= ManagerInfo.ManagerLevel
                                    ? 231003 // 최대 레벨 달성
                                    : 231002; // 인장 해금
            Label_Btn.Set_Update();

            if (ManagerInfo.ManagerLevel < ManagerInfo.MaxLevel )
            {
                Label_Lv.text = $"{ManagerInfo.ManagerLevel} Lv";
            }
            else
            {
                Label_Lv.text = $"Max Lv";
            }
        }
        else
        {
            Set_CharSelect(false);

            // A locked manager shows its hire cost instead: the icon comes from CostType, the
            // amount from UnlockCost, and the level label is empty.
            switch (ManagerInfo.CostType)
            {
                case E_CostType.Crystal: Set_CostImage("ui_store_crystal"); break;
                case E_CostType.Cube: Set_CostImage("ui_store_cube"); break;
                case E_CostType.Gold: Set_CostImage("ui_store_gold"); break;
                case E_CostType.Gas: Set_CostImage("ui_store_gas"); break;
                default:
                    Cost_Goods.gameObject.SetActive(false);
                    break;
            }

            Label_Lv.text = string.Empty;
            Label_Btn.Label_Number = 231001; // 인장 고용

            Label_Btn.Set_Update();
            Label_BtnCost.text = G_Common.Get_BigIntText(ManagerInfo.UnlockCost.ToChar(), 1, 1);


            if (ManagerInfo.IsGlobal == true)
            {
                Label_Desc.text = BriroDex.DataManager.TextData.Get_Text(231101);
                // The first text is a format string that receives the manager's name.
                Label_Desc.text = string.Format(Label_Desc.text, BriroDex.DataManager.TextData.Get_Text((int)ManagerInfo.Key_TextName));
            }
            else
            {
                var _manager = (ManagerInfo as Data_Manager);

                // A planet-bound manager names itself when its planet is unlocked, and otherwise
                // names the planet that must be opened first.
                Label_Desc.text = ((_manager.Planet.Unlock == true)
                                        ? string.Format(BriroDex.DataManager.TextData.Get_Text(231101), BriroDex.DataManager.TextData.Get_Text((int)_manager.Key_TextName)) // 행성 해금 상태일 때
                                        : string.Format(BriroDex.DataManager.TextData.Get_Text(231100), BriroDex.DataManager.TextData.Get_Text((int)_manager.Planet.Key_TextName))); // 행성 해금이 필요할 때   
            }
            

            
        }

        // Runs after the labels are set: hearts, desirability, costume forms, then the stored
        // costume highlight, then the glow.
        UpdateHeart();
        Set_Desirability();
        Set_CostuemForms();
        // Set_Costume returns early when the key already matches, so this call only refreshes the
        // forms' IsSelect flags and does not save.
        SelectSwitch((int)ManagerInfo.Key_SelectCostume);

        Set_UpdateBtnEffect();
    }

    /// <summary>
    /// Fills three condition bars, each capped at 1. For example, a planet-bound manager with
    /// TotalDisplayTime 32400 gets 32400/64800 = 0.5 on the time bar. Each matching object appears
    /// only at a full bar.
    /// </summary>
    public void UpdateHeart()
    {
        if(ManagerInfo.Unlock == false)
        {
            if (ManagerInfo.IsGlobal == true)
            {
                // A locked global manager shows the planet bar full and visible, the level bar
                // empty, and time measured against 86400.
                Img_PlanetLvHeart.fillAmount = 1.0f;
                Img_ManagerLvHeart.fillAmount = 0f;
                Img_TimeHeart.fillAmount = (ManagerInfo.TotalDisplayTime < 86400) ? ManagerInfo.TotalDisplayTime / (float)86400 : 1.0f;
                Obj_PlanetLvHeart.gameObject.SetActive(true);
                Obj_ManagerLvHeart.gameObject.SetActive(false);
                Obj_TimeHeart.gameObject.SetActive(1.0f <= Img_TimeHeart.fillAmount);
            }
            else
            {
                Img_PlanetLvHeart.fillAmount = 0f;
                Img_ManagerLvHeart.fillAmount = 0f;
                Img_TimeHeart.fillAmount = ManagerInfo.TotalDisplayTime < 64800 ? ManagerInfo.TotalDisplayTime / (float)64800 : 1.0f;
                Obj_PlanetLvHeart.gameObject.SetActive(false);
                Obj_ManagerLvHeart.gameObject.SetActive(false);
                Obj_TimeHeart.gameObject.SetActive(1.0f <= Img_TimeHeart.fillAmount);
            }

            return;
        }

        if (ManagerInfo.IsGlobal == true)
        {
            Img_PlanetLvHeart.fillAmount = 1.0f;
            // An unlocked global manager's level bar counts toward 20. For example, level 5 gives
            // 0.25.
            Img_ManagerLvHeart.fillAmount = ManagerInfo.ManagerLevel < 20 ? ManagerInfo.ManagerLevel / (float)20 : 1.0f;
            Img_TimeHeart.fillAmount = ManagerInfo.TotalDisplayTime < 86400 ? ManagerInfo.TotalDisplayTime / (float)86400 : 1.0f;
            Obj_PlanetLvHeart.gameObject.SetActive(true);
            Obj_ManagerLvHeart.gameObject.SetActive(1.0f <= Img_ManagerLvHeart.fillAmount);
            Obj_TimeHeart.gameObject.SetActive(1.0f <= Img_TimeHeart.fillAmount);
        }
        else
        {
            var manager = ManagerInfo as Data_Manager;

            // A planet-bound manager's bars count planet level toward 1000, manager level toward
            // 15 and time toward 64800. For example, planet level 250 gives 0.25.
            Img_PlanetLvHeart.fillAmount = manager.Planet.PlanetLevel < 1000 ? manager.Planet.PlanetLevel / (float)1000 : 1.0f;
            Img_ManagerLvHeart.fillAmount = ManagerInfo.ManagerLevel < 15 ? ManagerInfo.ManagerLevel / 15.0f : 1.0f;
            Img_TimeHeart.fillAmount = ManagerInfo.TotalDisplayTime < 64800 ? ManagerInfo.TotalDisplayTime / (float)64800 : 1.0f;
            Obj_PlanetLvHeart.gameObject.SetActive(1.0f <= Img_PlanetLvHeart.fillAmount);
            Obj_ManagerLvHeart.gameObject.SetActive(1.0f <= Img_ManagerLvHeart.fillAmount);
            Obj_TimeHeart.gameObject.SetActive(1.0f <= Img_TimeHeart.fillAmount);
        }
    }

    public override void Clear()
    {

    }
    #endregion

    #region -- 카테고리 설정 --

    /// <summary>
    /// Plays the unlock effect and then the basic button sound, after a successful hire or
    /// level-up.
    /// </summary>
    void BtnSound()
    {
        SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_manager_unlock");
        SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_basic");
    }

    /// <summary>
    /// For an unlocked manager, the first heart is always filled. Each further heart fills once the
    /// level exceeds its TalkValue threshold, and the gauge shows lv/100 (for example, 40 gives
    /// 0.4). A locked manager shows all hearts empty and hides the gauge.
    /// </summary>
    void Set_Desirability() // 호감도 설정
    {
        if (ManagerInfo.Unlock == true)
        {
            var lv = ManagerInfo.DesirabilityLv;
            IMG_Heart01.sprite = SpritePackManager.instance.Get_Item("UI_PopUp", "ui_Gauge_Heart01");
            IMG_Heart02.sprite = SpritePackManager.instance.Get_Item("UI_PopUp", TalkValue.NormalMax < lv ? "ui_Gauge_Heart02" : "ui_Gauge_Empty02");
            IMG_Heart03.sprite = SpritePackManager.instance.Get_Item("UI_PopUp", TalkValue.LittleGoodMax < lv ? "ui_Gauge_Heart03" : "ui_Gauge_Empty03");
            IMG_Heart04.sprite = SpritePackManager.instance.Get_Item("UI_PopUp", TalkValue.FineMax < lv ? "ui_Gauge_Heart04" : "ui_Gauge_Empty04");

            IMG_Guage.gameObject.SetActive(true);
            IMG_Guage.fillAmount = lv / 100.0f;
        }
        else
        {
            IMG_Heart01.sprite = SpritePackManager.instance.Get_Item("UI_PopUp", "ui_Gauge_Empty01");
            IMG_Heart02.sprite = SpritePackManager.instance.Get_Item("UI_PopUp", "ui_Gauge_Empty02");
            IMG_Heart03.sprite = SpritePackManager.instance.Get_Item("UI_PopUp", "ui_Gauge_Empty03");
            IMG_Heart04.sprite = SpritePackManager.instance.Get_Item("UI_PopUp", "ui_Gauge_Empty04");
            IMG_Guage.gameObject.SetActive(false);
        }
    }

    // 코스트 시트 이미지 설정
    void Set_CostImage(string CostType)
    {
        Cost_Goods.gameObject.SetActive(true);
        Cost_Goods.sprite = SpritePackManager.instance.Get_Item("UI_Default", CostType);
        // Resizes the image to the new sprite, because cost icons can differ in size.
        Cost_Goods.SetNativeSize();
    }

    // 인장 코스튬 폼 설정 호출
    void Set_CostuemForms()
    {
        if (Form_Costume == null) return;

        for (int i = 0; i < Form_Costume.Count; i++)
        {
            Costume_Form _form = Form_Costume[i];
            
            if (_form == null) continue;

            _form.SelectEvent = SelectSwitch;
            _form.UpdateEvent = Set_Desirability;
            _form.ScrollInfo = ListBox.ScrollView;
            _form.Set_ManagerInfo(ManagerInfo);
            _form.SetActive(true);
        }
    }

    // 인장 코스튬 설정
    void Set_Costume(int SelectNumber)
    {
        if (ManagerInfo.Unlock == false) return;
        if (ManagerInfo.Key_SelectCostume == SelectNumber) return;

        // 폴더가 존재하지 않으면 리턴
        if (!MonoSingleton<GameManager>.instance.CharacterPackage.Exists(ManagerInfo.Tag_ResCostume + "_" + SelectNumber.ToString().PadLeft(2, '0')))
            return;

        ManagerInfo.Key_SelectCostume = (DataKit.MaskInt)SelectNumber;
        BriroDex.DataManager.UserData.Save_GameData(); // 세이브 데이터 저장
        SetCharacter(); //대화에 캐릭터 설정
    }

    // 코스튬 선택 토글
    void SelectSwitch(int SelectNumber)
    {
        if (ManagerInfo.Unlock == false) return;
        if (Form_Costume == null) return;

        for (int i = 0; i < Form_Costume.Count; i++)
        {
            Costume_Form _form = Form_Costume[i];

            if (_form == null) continue;

            if (_form.IDX != SelectNumber) _form.IsSelect = false;
            else
            {
                _form.IsSelect = true;
                Set_Costume(SelectNumber);
            }
        }
    }

    void Set_CharSelect(bool value)
    {
        if(IMG_CharSelect != null)
        {
            IMG_CharSelect.gameObject.SetActive(value);
        }
    }

    /// <summary>
    /// Clears the select mark on every Manager_Form in the list box, this one included, then sets
    /// it here. The saved key is written inside the talk manager's callback, and is 0 if
    /// ManagerInfo is null at that time.
    /// </summary>
    void SetCharacter()
    {
        SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_basic");

        var forms = ListBox.GetFormList;
        if(forms != null)
        {
            for(int i=0; i<forms.Count; i++)
            {
                var Page = GetClass<Manager_Form>(forms[i]);
                if (Page == null) continue;

                Page.Set_CharSelect(false);
            }
        }

        MonoSingleton<TalkManager>.instance.SelectManager(ManagerInfo, false, IsSelect => {
            BriroDex.DataManager.UserData.UserInfo.LocalOptions.SelectManagerKey = (ManagerInfo == null) ? 0 : (int)ManagerInfo.IDX;
        });


        Set_CharSelect(true);
    }

    #endregion

    #region -- BUTTON EVENT : 버튼 이벤트 --
    /// <summary>
    /// An unlocked manager tries to level up, and a locked one tries to be hired. After a success,
    /// the card redraws and the unlock animation plays, which redraws the card again at its event.
    /// After a failure, a popup matching the cause is shown.
    /// </summary>
    void EVENT_MANAGER(BaseEventData Data)
    {
        if (UnknownManager == true) return;
        if (ManagerInfo == null) return;

        if (ManagerInfo.Unlock == true) // 매니저 레벨업
        {
            if (BriroDex.DataManager.ManagerData.Set_LavelUpManager((int)ManagerInfo.IDX, ManagerInfo.IsGlobal) == true) // 레벨업 완료
            {
                MonoSingleton<TalkManager>.instance.Set_DesirabilityLv(false);
                UpdateInfo();

                if (Ani_Unlock != null)
                {
                    Ani_Unlock.Play();
                }

                BtnSound();
            }
            else // 최대 레벨 달성
            {
                // A failed level-up below max level is treated as missing goods. At max level, the
                // max-level popup opens instead.
                if(ManagerInfo.ManagerLevel < ManagerInfo.MaxLevel)
                {
                    LevelUpMessagePop();
                    return;
                }

                PageManager.instance.SetReActive_Page(E_PageName.PopMaxLevelResult);
            }
        }
        else // 매니저 고용
        {
            if (BriroDex.DataManager.ManagerData.Set_EmployManager((int)ManagerInfo.IDX, ManagerInfo.IsGlobal) == true)
            {
                // The planet form is looked up by the manager's IDX, and crystal collection starts
                // there once the manager is hired.
                Planet_Form planetForm = BriroDex.DataManager.PlanetData.Get_PlanetForm((int)ManagerInfo.IDX);

                if(planetForm != null)
                {
                    planetForm.StartCollectCrystal();
                }

                if(Ani_Unlock != null)
                {
                    Ani_Unlock.Play();
                }

                UpdateInfo();

                BtnSound();

                // 튜토리얼 체크
                if (BriroDex.DataManager.UserData.UserInfo.UserTutorial.Tut04_Clear == false)
                {
                    // The list scrolls to the top before the tutorial page opens.
                    ListBox.SetFormTopPosition(0);
                    PageManager.instance.SetActive_Page(true, E_PageName.Tutorial_004);
                }
            }
            else // 테스트 리소스
            {
                // The unknown portrait and the unopened-galaxy cases both call handlers with empty
                // bodies, so those clicks show nothing.
                if(CharImage.sprite.name == "unknown_upgrade")
                {
                    UnknownManagerPop();
                }
                else if (ManagerInfo.IsGlobal == true)
                {
                    var manager = ManagerInfo as Data_GlobalManager;

                    if(BriroDex.DataManager.GalaxyData.OpenGalaxy < manager.Key_OpenGalaxy)
                    {
                        OpenGalaxyMessagePop();
                    }
                    else
                    {
                        OpenMessagePop();
                    }
                }
                else if (ManagerInfo is Data_Manager)
                {
                    var manager = ManagerInfo as Data_Manager;

                    // A planet-bound hire that fails on an unlocked planet is treated as missing
                    // goods. If the planet is locked, the planet popup opens.
                    if (manager.Planet.Unlock == true)
                    {
                        OpenMessagePop();
                    }
                    else
                    {
                        PageManager.instance.SetReActive_Page(E_PageName.PopOpendPlanetResult);
                    }
                }
                
            }
        }
    }

    /// <summary>
    /// Reuses the no-goods popup page and installs a formatter that inserts the hire cost's name
    /// into its text. Set_Update re-renders the text with it before the page is shown.
    /// </summary>
    void OpenMessagePop()
    {
        var OpenMessage = PageManager.instance.Get_Page<Page_PopMessageResult>(E_PageName.PopNoGoodsResult);
        OpenMessage.Label_Message.Set_CustomText = (Number, Text) =>
        {
            return string.Format(Text, BriroDex.DataManager.TextData.Get_CostText(ManagerInfo.CostType));
        };
        OpenMessage.Label_Message.Set_Update();
        OpenMessage.SetReActive();
    }

    /// <summary>
    /// Same as OpenMessagePop, but the name comes from the level-up cost type.
    /// </summary>
    void LevelUpMessagePop()
    {
        var OpenMessage = PageManager.instance.Get_Page<Page_PopMessageResult>(E_PageName.PopNoGoodsResult);
        OpenMessage.Label_Message.Set_CustomText = (Number, Text) =>
        {
            return string.Format(Text, BriroDex.DataManager.TextData.Get_CostText(ManagerInfo.LevelUpCostType));
        };
        OpenMessage.Label_Message.Set_Update();
        OpenMessage.SetReActive();
    }

    void UnknownManagerPop()
    {
        // 팝업 무시
    }

    void OpenGalaxyMessagePop()
    {
        // 팝업 무시
    }

    /// <summary>
    /// Tapping the portrait of an unlocked manager toggles talk selection. If it is already
    /// selected, the selection is cleared, the key is set to 0 and the fail sound plays. Otherwise
    /// SetCharacter selects it.
    /// </summary>
    void EVENT_FACE(BaseEventData Data)
    {
        if (ManagerInfo == null) return;
        if (ManagerInfo.Unlock == false) return;

        if (ManagerInfo.IDX == UserInfo.LocalOptions.SelectManagerKey)
        {
            SoundManager.instance.Set_AudioPlay("SE", "GameAudioPack", "se_button_fail");
            Set_CharSelect(false);
            MonoSingleton<TalkManager>.instance.SelectManager(null, false);
            BriroDex.DataManager.UserData.UserInfo.LocalOptions.SelectManagerKey = 0;
        }
        else
        {
            SetCharacter();
        }
    }

    #endregion
}

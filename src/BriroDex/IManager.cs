using Mono.Math;
using PM_Data;
using ObviRo.DataClass;
using System;
using System.Collections;
using System.Collections.Generic;
using UI_Script;
using UnityEngine.UI;

namespace BriroDex
{
    #region Enum
    /// <summary>
    /// 행성 Lv 변경 결과값
    /// </summary>
    public enum E_PlanetLevelUpResult : byte
    {
        /// <summary>
        /// None is 0, so a default value of this type means no result has been set.
        /// </summary>
        None = 0,
        /// <summary> 성공 </summary>
        Success,
        /// <summary> 행성이 존재하지 않음. </summary>
        NotExistPlanet,
        /// <summary> 행성 해금 안함. </summary>
        LockPlanet,
        /// <summary> 매니저 해금 안함. </summary>
        LockManager,
        /// <summary> 행성 Lv 최대치 도달 </summary>
        MaxLevel,

        // 강화에 필요한 매니저의 Lv이 부족합니다.
        OutOfManagerLv,

        /// <summary> 강화에 필요한  크리스탈이   부족합니다. </summary>
        OutOfCrystal,

        /// <summary> 기타 </summary>
        Others
    }
    #endregion

    #region Interface
    /// <summary>
    /// Get_Gift returns a string and also hands back the ad data and a cleared flag through out
    /// parameters.
    /// </summary>
    public interface IAD
    {
        string Get_Gift(out Data_AD ADData, out bool ADClear);

        /// <summary>
        /// Takes two float arguments. Their meaning is set by the implementation.
        /// </summary>
        Action<float, float> Gift_TimerUpdateEvent { get; set; }
    }

    /// <summary>
    /// Callers check Get_GalaxyCostCheck before Set_GalaxyOpen. Both report success with a bool.
    /// </summary>
    public interface IGalaxy
    {
        void Init_GalaxyState();
        /// <summary>
        /// Exposed with a getter only, so callers cannot set it.
        /// </summary>
        int OpenGalaxy { get; }

        //  해당 성단의 정보를 반환해줌.
        Data_Galaxy Get_Galaxy(int IDX);
        //  해당 성단의 개방 가격을 충족하는가?
        bool Get_GalaxyCostCheck(int IDX);
        //  해당 성단을 개방함.
        bool Set_GalaxyOpen(int IDX);
        //  성단을 초기화함.  
        bool Set_GalaxyReset();
    }

    /// <summary>
    /// Members with IsGlobal choose between the per-galaxy managers and the shared (global) manager
    /// list. It defaults to false, the per-galaxy list.
    /// </summary>
    public interface IManager
    {
        //  매니저 요청
        Data_Manager Get_Manager(int IDX);
        /// <summary>
        /// Global managers have their own data type, Data_GlobalManager, separate from
        /// Data_Manager.
        /// </summary>
        Data_GlobalManager Get_GlobalManager(int IDX);
        /// <summary>
        /// Returns a List, while the galaxy and global queries below return IList.
        /// </summary>
        List<Data_Manager> Get_OpenManagerList();
        //  해당 성단의 매니저 목록을 반환
        IList<Data_Manager> Get_GalaxyManagerList(int IDX);
        //  공용 매니저 목록을 반환
        IList<Data_GlobalManager> Get_GlobalManagerList();
        //  매니저 업무배치 비용 확인
        bool Get_ManagerCostCheck(int IDX, bool IsGlobal = false);
        //  매니저 업무배치
        bool Set_EmployManager(int IDX, bool IsGlobal = false);
        //  매니저 레벨업이 가능한가?
        bool Get_ReadyLevelUp(int IDX, bool IsGlobal = false);
        //  매니저 레벨업
        bool Set_LavelUpManager(int IDX, bool IsGlobal = false);
        /// <summary>
        /// Returns whether the reset succeeded.
        /// </summary>
        bool Set_ManagerReset();
        /// <summary>
        /// These four calls take no arguments. Each names the body part that was touched.
        /// </summary>
        void Set_BodyTouch();
        void Set_BreastTouch();
        void Set_FaceTouch();
        void Set_HeadTouch();
    }


    /// <summary>
    /// Planet data is looked up by IDX. The level-up methods report why they failed through
    /// E_PlanetLevelUpResult, not a bool.
    /// </summary>
    public interface IPlanet
    {
        /// <summary> 행성 데이터를 IDX로 반환합니다. </summary>
        Data_Planet Get_Planet(int IDX);
        /// <summary> 행성 데이터의 연결 리스트를 반환합니다. </summary>
        IList<Data_Planet> Get_PlanetList();
        /// <summary> 해금된 행성 리스트를 반환함. </summary>
        List<Data_Planet> Get_OpenPlanetList();
        /// <summary> 행성의 스텟을 전달해서 복제해옴. </summary>
        IList<Data_Planet> Get_GalaxyPlanetList(int IDX);
        /// <summary> 해금 all in one </summary>
        bool Get_PlanetCostCheck(int IDX);

        /// <summary> 행성 해금 </summary>
        bool Set_BuyPlanet(int IDX);
        /// <summary> 행성 Lv Up </summary>
        E_PlanetLevelUpResult Set_LevelUpPlanet(int IDX);
        /// <summary> 행성 Lv Up Loop </summary>
        E_PlanetLevelUpResult Set_LevelUpPlanet_Loop(int IDX);
        /// <summary> 행성 Lv Up Save </summary>
        void Set_LevelUpPlanet_Save();
        /// <summary> 행성 Boise </summary>
        bool Set_AdvantageLevelUpPlanet(int IDX);

        /// <summary>광산 채굴 연출을 위한 폼 등록</summary>
        void Set_AddPlanetForm(Planet_Form PlanetForm);
        /// <summary>광산 채굴 연출을 위한 폼 반환</summary>
        Planet_Form Get_PlanetForm(int IDX);
        /// <summary> 행성에 데이터에 존재하는 크리스탈을 전역 골드로 변경함 </summary>
        void Set_CollectCrystal(Data_Planet PlanetData);
        /// <summary> 모든 행성에 쌓인 크리스탈을 계산함. </summary>
        void Set_CollectCrystal_MinSec();

        /// <summary> 행성 초기화 </summary>
        bool Set_PlanetReset();
    }


    /// <summary>
    /// Expedition (quest) access. ExpeditionData holds the player's expedition state.
    /// </summary>
    public interface IQuest
    {
        User_Expedition ExpeditionData { get; }
        // 의뢰
        Data_Expedition Get_Expedition(int IDX);
        /// <summary>
        /// Returns every expedition, while Get_Expedition returns one by IDX.
        /// </summary>
        IList<Data_Expedition> Get_ExpeditionList();

        /// <summary>
        /// Resets the expedition state.
        /// </summary>
        void Set_ExpeditionReset();
    }

    /// <summary>
    /// Achievements are keyed by type plus target, not by a single IDX.
    /// </summary>
    public interface ISocial
    {
        #region 업적
        /// <summary>
        /// Returns whether the clear succeeded.
        /// </summary>
        bool Clear_Achieve();
        /// <summary> 업적 정보를 Idx로 반환합니다. </summary>
        Data_Achieve Get_Achieve(E_AchieveType AchieveType, int Key_Target);
        #endregion

        #region 업적 LeaderBoard
        /// <summary> 리더 보드의 정보를 Idx로 반환합니다. </summary>
        void Set_LeaderBoardRecord(E_BoardType BoardType, int Key_Target, long Score);
        #endregion

        /// <summary>
        /// Event that subscribers can hook.
        /// </summary>
        Action AddCubeAction { get; set; }
    }

    /// <summary>
    /// Random space objects and charging. The charging events fire for subscribers.
    /// </summary>
    public interface ISpaceObject
    {
        //  우주개체를 랜덤하게 반환함
        Data_SpaceObject Get_RandSpaceObject(int ModelNo);
        //  우주개체가 가진 부분을 제거해서 반환해줌.
        string Get_ObjectGoods(Data_SpaceObject SpaceObject);
        //  차징 시작을 눌렀을 떄
        void Set_StartCharging();

        /// <summary>
        /// 차징 타임이 시작되었을 때의 이벤트 함수입니다.
        /// </summary>
        Action ChargingTime_Event { get; set; }

        /// <summary>
        /// 대형 우주개체를 차징으로 입수하였을 때 나타나는 이벤트 입니다.
        /// </summary>
        Action Charging_Event { get; set; }


        /// <summary>
        /// UserInfo의 BattleInfo를 가져오기 위한 함수입니다.
        /// </summary>
        User_Battle BattleInfo { get; }
    }

    /// <summary>
    /// Purchases report their result through an Action&lt;bool&gt; callback, so the result can
    /// arrive after the call returns.
    /// </summary>
    public interface IStore
    {
        /// <summary>
        /// Takes a code string and reports the result through a callback.
        /// </summary>
        void Req_PurchaseInvestigation(string Code, Action<bool> ReqResult);
        /// <summary>
        /// Returns the list of purchase tags. Get_TagPurchase returns the tag for one IDX.
        /// </summary>
        IList<PurchaseTag> Get_Purchase();
        string Get_TagPurchase(int IDX);

        /// <summary>
        /// Get_Store is overloaded on cost type and item type, so an IDX is read within the chosen
        /// category.
        /// </summary>
        Data_Store Get_Store(int IDX, E_CostType StoreType);
        Data_Store Get_Store(int IDX, E_ItemType ItemType);
        /// <summary> 매니저의 코스튬 상품을 반환 </summary>
        Data_Store Get_Store_Costume(int ManagerIDX, int CostumeIDX);
        /// <summary>
        /// List form of Get_Store, using the same cost-type and item-type split.
        /// </summary>
        IList<Data_Store> Get_StoreList(E_CostType StoreType);
        IList<Data_Store> Get_StoreList(E_ItemType ItemType);

        /// <summary> Store 스탯이 0인 상태로 지급함. Enter </summary>
        bool Get_StoreReady(Data_Store StoreInfo);
        /// <summary> Store_UserInfo를 스탯에 동일하게 넣어줌. Enter </summary>
        void Set_StartItems();

        /// <summary> 해당 상품이 비용이 충족하는가 확인한다. </summary>
        bool Get_ItemCostCheck(Data_Store StoreInfo);
        /// <summary> 해당 상품을 구매한다. </summary>
        void Buy_Item(Data_Store StoreInfo, Action<bool> ResultAction);

        /// <summary> Boost를 구매 (CostType.Speedup) </summary>
        bool Get_BoostCostCheck(Data_Planet PlanetInfo);
        /// <summary>
        /// Check with Get_BoostCostCheck first. The result arrives through the callback.
        /// </summary>
        void Buy_Boost(Data_Planet PlanetInfo, Action<bool> ResultAction);

        /// <summary> Costume 구매 (CostType.Costume) </summary>
        bool Get_CostumeCostCheck(Data_ManagerInfo ManagerInfo, byte IDX);
        /// <summary>
        /// IDX is a byte costume index for the given manager. Check with Get_CostumeCostCheck
        /// first.
        /// </summary>
        void Buy_Costume(Data_ManagerInfo ManagerInfo, byte IDX, Action<bool> ResultAction);

        /// <summary>
        /// Returns whether the reset succeeded.
        /// </summary>
        bool Set_StoreReset();

        /// <summary>광산 채굴 연출을 위한 하이라이트용 미네랄 이벤트 함수입니다. float[0~100]</summary>
        Action<float> HighmineralUpdateEvent { get; set; }

        /// <summary>선물 이벤트에 하이라이트 미네랄을 위한 이벤트함수입니다. float[0~100]</summary>
        Action<float> Gift_HighmineralUpdateEvent { get; set; }
    }


    /// <summary>
    /// Talk lines are picked at random by type and level.
    /// </summary>
    public interface ITalk
    {
        /// <summary> 폰 목록 </summary>
        Data_Talk Get_TalkRandom(E_TalkType TalkType, F_TalkLevel TalkLevel);
        /// <summary>
        /// Takes IDX and a costume type.
        /// </summary>
        void Set_TalkInfo(int IDX, F_CostumeType CostumeType);
    }

    /// <summary>
    /// Localized text lookup. Get_Text without a country code uses a language chosen by the
    /// implementation.
    /// </summary>
    public interface IText
    {
        /// <summary>
        /// The int passed to the callback comes with the NetworkKit result.
        /// </summary>
        void Req_Notify(Action<NetworkKit.Result, int> ReqResult);

        /// <summary>
        /// Label text is read separately from general text.
        /// </summary>
        string Get_LabelText(int IDX, E_CountryCode CountryCode);
        string Get_Text(int IDX, E_CountryCode CountryCode);
        string Get_Text(int IDX);

        /// <summary>
        /// Gives the text key for a cost type. Get_CostText returns the resolved text.
        /// </summary>
        int Get_CostKey(E_CostType CostType);
        string Get_CostText(E_CostType CostType);

        /// <summary> 국가별 기본정보 반환 </summary>
        Data_Language Get_LanguageData(E_CountryCode CountryCode);
    }

    /// <summary>
    /// Player data access. The Save_/Load_ pairs return bool for success. The Req_ calls report a
    /// NetworkKit.Result plus an int through a callback.
    /// </summary>
    public interface IUser
    {
        #region Info
        #region Save
        /// <summary> UserInfo 정보를 반환 </summary>
        User_Info UserInfo { get; }
        /// <summary> SaveSlot_Save 정보를 반환 </summary>
        User_SaveSlot SaveSlotInfo { get; }
        #endregion

        #region local
        /// <summary>(로컬)명도, 볼륨, 튜토리얼 불러오기 </summary>
        bool Load_LocalOptions();
        /// <summary>(로컬)명도, 볼륨, 튜토리얼 저장 </summary>
        bool Save_LocalOptions();
        /// <summary>(로컬)튜토리얼 재생상태 저장 </summary>
        bool Save_Tutorial();
        /// <summary>(로컬)튜토리얼 재생상태 불러오기 </summary>
        bool Load_Tutorial();
        #endregion

        #region Data
        /// <summary> 캐릭터 Save </summary>
        bool Save_Character();
        /// <summary> 캐릭터 Load </summary>
        bool Load_Character();
        /// <summary> 업적 Save </summary>
        bool Save_Achieve();
        /// <summary> 업적 Load </summary>
        bool Load_Achieve();
        /// <summary> 의뢰 Save </summary>
        bool Save_Quest();
        /// <summary> 의뢰 Load </summary>
        bool Load_Quest();
        /// <summary> 재화 Load </summary>
        bool Load_GoodsData();
        /// <summary> 재화 Save </summary>
        bool Save_GoodsData();
        /// <summary> 상점 Load </summary>
        bool Load_StoreData();
        /// <summary> 상점 Save </summary>
        bool Save_StoreData();
        /// <summary> 게임 Load </summary>
        bool Load_GameData();
        /// <summary> 게임 Save </summary>
        bool Save_GameData();
        /// <summary> 성단 Load </summary>
        bool Load_GalaxyData();
        /// <summary> 성단 Save </summary>
        bool Save_GalaxyData();
        #endregion

        #region NetManager (0) //  Info (2/5)
        /// <summary>(Info) NetManager : 초기화 함수 입니다. </summary>
        void Req_Login(Action<NetworkKit.Result, int> ResultAction);
        /// <summary>(Info) NetManager : 초기화 함수 입니다. </summary>
        void Req_UserState(Action<NetworkKit.Result, int> ResultAction);

        /// <summary>(Info) NetManager : 게임 불러오기 입니다. </summary>
        void Req_GameData(Action<NetworkKit.Result, int> ResultAction);

        /// <summary>(Info) NetManager : 게임 자동저장 입니다. </summary>
        void Req_AutoSaveGameData(Action<NetworkKit.Result, int> ResultAction);
        /// <summary>(Info) NetManager : 게임 저장하기 입니다. </summary>
        void Req_SaveGameData(byte SlotNumber, Action<NetworkKit.Result, int> ResultAction);
        /// <summary>(Info) NetManager : 게임 불러오기 입니다. </summary>
        void Req_LoadGameData(byte SlotNumber, Action<NetworkKit.Result, int> ResultAction);
        #endregion

        #endregion
        #region SaveData

        #region 크리스탈 획득량 저장공간
        /// <summary>
        /// Takes a BigInteger, so crystal amounts are not limited to the range of long.
        /// </summary>
        void CollectCrystal(BigInteger AddCrystal);
        #endregion

        #region Options
        /// <summary>브금 볼륨</summary>
        float Volume_BGM { get; set; }
        /// <summary>이펙트 음 볼륨</summary>
        float Volume_SE { get; set; }
        /// <summary>브금 음소거</summary>
        bool Mute_BGM { get; set; }
        /// <summary>이펙트 음 음소거</summary>
        bool Mute_SE { get; set; }

        /// <summary>게임 대기화면 활성화</summary>
        bool ScreenSaving();
        /// <summary>게임 진동효과 활성화</summary>
        bool Vibrate();
        #endregion
        #region Goods
        /// <summary>
        /// Returns whether the goods reset succeeded.
        /// </summary>
        bool Set_GoodsReset();
        #endregion
        /// <summary>
        /// Returns whether the user data was cleared.
        /// </summary>
        bool Clear_UserData();
        /// <summary>
        /// Checks for a save file and returns a bool.
        /// </summary>
        bool SaveFileCheck();
        #endregion
    }
    #endregion
}

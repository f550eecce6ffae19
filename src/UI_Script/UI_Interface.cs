using UnityEngine;
using UnityEngine.EventSystems;

namespace UI_Script
{
    /// <summary>
    /// Members without an explicit value number on from the one before them, so adding or moving an
    /// entry above PopNote shifts every later value up to 27. The gaps 28–39 and 44–49 are unused.
    /// </summary>
    public enum E_PageName : int
    {
        None = 0,
        Interface,          // 인터페이스
        PopUnlock,          // 행성 구매
        PopUpgrade,         // 행성 업그레이드
        PopManager,         // 관리자 동료
        PopStore,           // 상점
        PopPlanetInfo,      // 행성 정보
        Characters,         // 캐릭터 정보
        Galaxy,             // 갤럭시 행성 이름
        PopClose,           // 방치 상점 문 열림
        Title,              // 타이틀
        PopOption,          // 옵션
        PopGift,            // 선물 결과
        PopNotification,    // 알람 목록
        PopPostBox,         // 우편 수령
        PopBuy,             // 상품 선택
        PopReset,           // 게임 초기화
        PopResetEffect,     // 초기화 연출
        PopUnitInfo,        // 능력치 상세 정보
        PopHelp,
        Icons,              // 매니저 정보
        BuffIcons,          // 노바 스킬 UI
        PopQuestInfo,       // 의뢰 정보창
        PopCloudSave,       // 클라우드 저장
        PopCloudLoad,       // 클라우드 불러오기
        PopLanguage,        // 언어 설정
        PopExpedition,      // 원정 정보
        PopNote,            // 우편
        /// <summary>
        /// Result popups are fixed at 40–43 and 50–59, so they keep their values however the
        /// members above them change.
        /// </summary>
        PopGalaxyUnlockResult = 40,     // 갤럭시 해금 실패 팝업
        PopPlanetUnlockResult = 41,     // 행성   해금 실패 팝업
        PopPlanetLvUpResult = 42,       // 행성   강화 실패 팝업
        PopGiftResult = 43,             // 구매   결과 팝업
        PopNoGoodsResult = 50,          // 재화   부족
        PopPurchasedItemResult = 51,    // 구매   해금   결과
        PopOpendPlanetResult = 52,      // 행성   해금   결과
        PopMaxLevelResult = 53,         // 최대   레벨   결과
        PopNotLevelResult = 54,         // 구매   불가   결과
        PopNotManagerLevelResult = 55,  // 매니저 레벨   결과
        PopNoManagerUnlockResult = 56,  // 매니저 고용   결과
        PopMaxAdvantageLevelResult = 57,// 최대   보유   횟수
        PopMorePlanetLevelUpResult = 58,// 행성   강화   결과
        PopNoReset = 59,                // 지금   초기화 불가 팝업

        /// <summary>
        /// Fixed values 100 and up stay clear of the auto-numbered pages.
        /// </summary>
        BG01 = 100,         // 1은행      배경
        /// <summary>
        /// Tutorial values run in unbroken steps of one from 700, so step n maps to 700 + n
        /// (Tutorial_012 = 712).
        /// </summary>
        Tutorial_000 = 700, // 튜토리얼 000
        Tutorial_001 = 701, // 튜토리얼 001
        Tutorial_002 = 702, // 튜토리얼 002
        Tutorial_003 = 703, // 튜토리얼 003
        Tutorial_004 = 704, // 튜토리얼 004
        Tutorial_005 = 705, // 튜토리얼 005
        Tutorial_006 = 706, // 튜토리얼 006
        Tutorial_007 = 707, // 튜토리얼 007
        Tutorial_008 = 708, // 튜토리얼 008
        Tutorial_009 = 709, // 튜토리얼 009
        Tutorial_010 = 710, // 튜토리얼 010
        Tutorial_011 = 711, // 튜토리얼 011
        Tutorial_012 = 712, // 튜토리얼 012

        /// <summary>
        /// The 990–1000 range is given explicit values so these pages keep their numbers when other
        /// members are added.
        /// </summary>
        NewClient = 990,        // NetworkClient용 배경
        PopCloudSave_Patch = 991,   // 정비 중 팝업
        FailGameLoad = 995,     // 게임 불러오기 실패
        TouchLock = 996,        // 기타 배경
        ScreenSaver = 997,      // 화면 보호기
        PopQuit = 998,          // 종료 팝업
        Loading = 999,          // 로딩 UI
        Debug = 1000,           // 디버그
    }
    /// <summary>
    /// None is 0, the default value of the enum. The real positions are numbered 1 to 9.
    /// </summary>
    public enum E_Position : int
    {
        None = 0,
        LeftTop,    // 상단 좌
        Left,       // 중단 좌
        LeftBottom, // 하단 좌
        RightTop,   // 상단 우
        Right,      // 중단 우
        RightBottom,// 하단 우
        Top,        // 상단 중
        Bottom,     // 하단 중
        Center,     // 중단 중 
    }

    /// <summary>
    /// Takes a list and returns a list, so a handler may return the input reordered or a new list.
    /// </summary>
    public delegate System.Collections.Generic.IList<T> SortHandler<T>(System.Collections.Generic.IList<T> FormList);


    /// <summary>
    /// Contract shared by every UI element. The handlers below let other code react to enable,
    /// disable, reset and destroy.
    /// </summary>
    public interface IElement
    {
        void SetActive(bool value);
        void SetReset();
        void Destroy();

        RectTransform UITransform { get; }

        /// <summary>
        /// Page this element is registered under. GetRootPage has no setter, so it is exposed as
        /// read-only.
        /// </summary>
        E_PageName IsPageName { get; set; }
        UI_Element IsParent { get; set; }
        E_PageName GetRootPage { get; }

        #region Event Functions
        ElementHandler OnEnableEvent { get; set; }
        ElementHandler OnDisableEvent { get; set; }
        ElementHandler OnResetEvent { get; set; }
        ElementHandler OnDestroyEvent { get; set; }
        #endregion
    }
    /// <summary>
    /// A form is an element that takes data. Init receives a sender, and Work receives data to
    /// display.
    /// </summary>
    public interface IForm : IElement
    {
        void Init(object sender);
        void Init<Type>(Type sender);
        void Work(object sender);
        /// <summary>
        /// Form is constrained to a Component, so a component of that type can be used for each
        /// item in the list.
        /// </summary>
        void Work<Type, Form>(System.Collections.Generic.IList<Type> sender)
            where Form : UnityEngine.Component;
        /// <summary>
        /// Clear is declared separately from IElement.SetReset.
        /// </summary>
        void Clear();
    }

    /// <summary>
    /// Registry that maps each E_PageName to one UI_Page and controls its visibility and sibling
    /// order.
    /// </summary>
    public interface IPageManager
    {
        // 자식의 파레트 변경
        UI_ParentRegister RegParent { get; set; }

        // 부모 정보가 등록 완료됐을 때 이벤트
        System.Action Set_ParentInfoReady { get; set; }

        // 풀 폼일 때 기준이 되는 트랜스폼
        RectTransform DefaultParent { get; }

        // Page를 활성화 상태 설정
        void SetReady_Page(E_PageName PageName);
        /// <summary>
        /// Overload for several pages in one call. Because of params, it also accepts an empty
        /// array.
        /// </summary>
        void SetReady_Page(params E_PageName[] PageName);

        // Page 목록에 추가
        void Add_Page(E_PageName PageName, UI_Page Page);
        /// <summary>
        /// Declared apart from Add_Page, for a page name that may already be registered.
        /// </summary>
        void AddChange_Page(E_PageName PageName, UI_Page Page);

        // Page 목록에서 삭제
        void Remove_Page(E_PageName PageName);
        /// <summary>
        /// Overload for several pages in one call. Remove_All clears every registered page.
        /// </summary>
        void Remove_Page(params E_PageName[] PageName);
        void Remove_All();

        // Page를 반환
        UI_Page Get_Page(E_PageName PageName);

        // Page를 지정해서 반환
        TValue Get_Page<TValue>(E_PageName PageName)
        where TValue : UI_Page;

        // 활성화된 항목 중 가장 뒤로 배치
        void Set_PageSibling(E_PageName PageName, bool IsLast = true);

        // 특정 순번 배치
        void Set_PageSibling(E_PageName PageName, int Index);

        // 해당 Page를 활성화 상태로 변경
        void SetActive_Page(bool IsActive, E_PageName PageName);
        // 해당 Page를 활성화 상태로 변경
        void SetActive_Page(bool isActive, params E_PageName[] PageName);
        /// <summary>
        /// Declared next to SetActive_Page. Its name suggests pages not listed are turned off.
        /// </summary>
        void SetActive_PageOtherOff(params E_PageName[] PageName);

        // 해당 Page의 활성화를 반환
        bool GetActive_Page(E_PageName PageName);

        // 현재 활성화된 Page를 비활성화함과 동시에 목록을 반환
        System.Collections.Generic.List<E_PageName> Set_UnActiveAll();
    }

}

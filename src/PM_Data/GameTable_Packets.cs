using System;
using System.Collections.Generic;

namespace PM_Data
{
	// 트랜젝션(갱신)이 필요 없는 읽기 전용 데이터이기 때문에 패킷 명칭은 Data로 함
	#region :: 올인원 데이터 ::
	// 구조: SendUserPacket_RecvPM_Data(Login) call => 올인원 데이터를 1회로 로딩하여 순차적으로 통보 함! 
	// 참고: 각각의 클래스는 내부에서 추가 Packet_Header를 정의하지 않음! (현재의 구조는 통짜 스트림을 각 클래스별로 분할하여 구조화 하는 방식)
	[System.Serializable]
	public class Ack_GameTable : SR_Packet.Packet_Header
	{
		/// <summary>
		/// The whole game table arrives in one stream and is split into these fields; there is no
		/// per-class header, so a field left null means that table was not sent.
		/// </summary>
		public Packet_Config					ConfigInfo = null;			// 환경 정보  (수량 1개)
		public List<Packet_Url>					UrlInfo = null;				// URL 목록  (수량 n개)
		public List<Packet_Galaxy>				GalaxyInfo = null;			// 갤럭시 목록  (수량 n개)
		public List<Packet_Manager>				ManagerInfo = null;			// 매니저 목록  (수량 n개)
		public List<Packet_Planet>				PlanetInfo = null;			// 행성 목록  (수량 n개)
		public List<Packet_Achieve>				AchieveInfo = null;			// 업적 목록  (수량 n개)
		public List<Packet_SpaceObject>			SpaceObjectInfo = null;		// 태양 목록  (수량 n개)
		public List<Packet_Expedition>			ExpeditionInfo = null;		// 탐색 목록  (수량 n개)
		public List<Packet_LeaderBoard>			LeaderBoardInfo = null;		// 리더보드 목록  (수량 n개)
		public List<Packet_Store>				StoreInfo = null;			// 스토어 목록  (수량 n개)		
		public List<Packet_Purchase>			PurchaseInfo = null;		// 구매 목록  (수량 n개)
		public List<Packet_AD>					ADInfo = null;				// 광고 정보  (수량 n개)
		public List<Packet_Talk>				TalkInfo = null;			// 대사 목록  (수량 n개)
		public List<Packet_Language>			LanguageInfo = null;		// 언어 목록  (수량 n개)
		public List<Packet_Text>				TextInfo = null;			// 텍스트 목록  (수량 n개)
	}
	
	#endregion
	
	#region :: 공지사항 ::
	[System.Serializable]
	public class Ack_Notify : SR_Packet.Packet_Header
	{
		public List<PM_Data.Packet_Text>	NotifyInfo = null;		// 공지사항  (수량 1개 이상)
	}
	#endregion
	
	#region :: 업적 ::
	[System.Serializable]
	public class Packet_Achieve // C->S (유저가 클리어한 업적을 전달 함)
	{
		/// <summary>
		/// IDX ranges keep client-side and server-side rows apart: client rows use five digits,
		/// server rows six.
		/// </summary>
		public int						IDX = 0;			// CLIENT(30001~39999), SERVER(300001~399999)
		public PM_Data.E_AchieveType	AchieveType;		// 업적 종류
		public int						Key_Target;			// 달성 타입에 대한 키
		public byte						CubeCount = 0;		// 해당 큐브 개수
		public string					Tag_GooglePlay;		// 구글 플레이 상 테그
		public string					Tag_GameCenter;		// iOS Game Center 상 테그
	}
	#endregion
	
	#region :: 리더보드 ::

	[System.Serializable]
	public class Packet_LeaderBoard // C->S (패킷없음, AOD 로딩 후 보드를 추가 후 갱신 처리함)
	{
		/// <summary>
		/// Client boards are 20001~29999 and server boards 200001~299999, so a key's digit count
		/// tells its origin.
		/// </summary>
		public int						IDX = 0;		// CLIENT(20001~29999), SERVER(200001~299999)
		public PM_Data.E_BoardType		BoardType;		// 리더보드 타입
		public int						Key_Target;		// 리더보드 타입에 대한 키 (ex: 포탈 키)
		public string					Tag_GooglePlay;	// 구글 플레이 상 테그
		public string					Tag_GameCenter;	// iOS Game Center 상 테그
	}
	#endregion
	
	
	
	#region :: 우주 오브젝트 ::
	[System.Serializable]
	public class Packet_SpaceObject // 갤럭시와 1:N 구조 (Multi-Key), 우주 오브젝트(운석, 혜성)의 세부 데이터
	{
		public int						Key_Model;			// 키값 모델(운석, 혜성)
		public byte						Key_Galaxy;			// 갤럭시 키
		/// <summary>
		/// Duplicates are allowed, so ordering by ObjLevel alone is not unique.
		/// </summary>
		public byte						ObjLevel;			// 표시 순서(중복 허용, 갤럭시에 설정하지 않으면 기본 레벨 1)
		public int						Key_Subject;		// 주제 텍스트(갤럭시와 대동소이, 운석이나 혜성을 표시함)
		public int						Key_Desc;			// 설명 텍스트(갤럭시와 대동소이
		public string					Tag_Touch;			// 터치 시 확장(연출) 이펙트
		public string					Tag_End;			// 마지막 인터랙션(완료 or 패배) 시 연출 이펙트 
		// Scale 일 경우 잔존의 경우에도 동비율 심사 필요 (가로 혹은 세로로 맵을 벗어나지 않이 심사 필요 함)
		public float					Scale = 0.0f;		// 개체 표시 비율 (모델 특성 추가)
		/// <summary>
		/// HP must exceed the number of passes across the screen, because a clear needs at least
		/// one touch per appearance.
		/// </summary>
		public short					HP;					// 최대 체력 (체력>등장횟수(입구~출구) 이어야 함. 클리어 하려면 등장 시 마다 최소 1회 이상 터치를 해야 하기 때문임)
		/// <summary>
		/// Pixels per second before the 1/200 scale-down, so Speed 200 moves about one displayed
		/// pixel per second.
		/// </summary>
		public int						Speed;				// 이동 속도(초당, 값이 1이면 1초에 1픽셀 이동 독톡한 숫자 하지만 갤럭시가 첩첩 웹처럼 작게 표시하는 특성상 1/200로 축소 됨)
		public PM_Data.E_GoodsType		GoodsType;			// 지급 재화 타입
		public int						GoodsValue;			// 획득 값
		public float					StartSec;			// 최소 등장 시간(사건 이벤트 중 몇 초부터!)
		public float					EndSec;				// 최대 등장 시간(사건 이벤트 중 몇 초까지!)
		/// <summary>
		/// StartPercent and EndPercent form a 0~100 band that a random roll is tested against.
		/// </summary>
		public float					StartPercent;		// 시작 퍼센트(0~100, 확률 심사)
		public float					EndPercent;			// 종료 퍼센트(0~100, 확률 심사)
		/// <summary>
		/// Rolled only inside the StartSec~EndSec window; outside it the object never appears.
		/// </summary>
		public float					AppearPercent;		// 등장 퍼센트(StartSec~EndSec 범위 내에서 등장 심사 0~100 : 난수)
		
	}
	#endregion
	
	#region :: 탐색 ::
	[System.Serializable]
	public class Packet_Expedition // 사용자의 탐색 자료
	{
		public int						IDX = 0;		// CLIENT(40001~49999), SERVER(400001~499999)
		public int						Key_Subject;	// 제목
		public int						Key_Desc;		// 설명
		public int						Key_ResultDesc;	// 성공 설명
		public string					Tag_Res;		// 연출 이펙트
		public int						DelaySec;		// 딜레이 시간(초)
		public PM_Data.E_CostType		CostType;		// 비용 타입
		public int						StartValue;		// 시작 값(비용)
		public int						EndValue;		// 종료 값(결과)
	}
	#endregion
	
	#region :: 스토어 ::
	[System.Serializable]
	public class Packet_Store // CLIENT와 SERVER가 별람 함([19999:CLIENT_MAX],[200001:SERVER_MIN])
	{
		/// <summary>
		/// Client rows stop at 19999 and server rows start at 200001, leaving a gap that marks the
		/// split.
		/// </summary>
		public int						IDX = 0;		// CLIENT(10001~19999), SERVER(200001~299999)
		public int						Key_TextName;	// 아이템 명칭
		public int						Key_TextItemDesc;// 아이템 설명
		public int						Key_Purchase;	// 구매 연결 키
		public string					Tag_ResStore;	// 버튼 연출 이펙트
		public string					Tag_ResDC;		// 버튼 연출 할인 이펙트
		public bool						IsDC;			// 할인 여부
		public PM_Data.E_CostType		CostType;		// 비용 종류
		/// <summary>
		/// Cost is a string and holds the undiscounted base price; any discount from IsDC is
		/// applied on the client.
		/// </summary>
		public string					Cost;			// 기준 비용(할인 적용은 클라이언트에서 처리)
		public PM_Data.E_ItemType		ItemType;		// 구매 상품 종류
		public int						Key_Target;		// 대상 값 (갤럭시 키, 매니저 키, 게이지 종류 등)
		public int						ItemCount;		// 수량
	}
	#endregion
	
	#region :: 구매 ::
	[System.Serializable]
	public class Packet_Purchase // CLIENT와 SERVER가 별람 함([19999:CLIENT_MAX],[200001:SERVER_MIN])
	{
		/// <summary>
		/// Purchase IDX ranges are one digit wider than Store ones: client 200001~299999, server
		/// 2000001~2999999.
		/// </summary>
		public int						IDX = 0;		// CLIENT(200001~299999), SERVER(2000001~2999999)
		/// <summary>
		/// This must match the product ID registered with the store, or the purchase is not
		/// recognised.
		/// </summary>
		public string					Tag_Purchase;	// 구매 인식 자료(구글 & IOS)(UnityIAP PurchaseID = 구매 인식 자료)
		public string					Tag_Window;		// WINDOWS 테그
		public string					Tag_Android;	// Play Store 테그
		public string					Tag_IOS;		// App Store 테그
		public string					Tag_Mac;		// Mac OSX 테그
		// 참고: 구글 테그 명칭은 인터팯 상의 추가한 명칭과 같아야 인식이 됨
	}
	#endregion
	
	#region :: 광고 ::	
	[System.Serializable]
	public class Packet_AD // CLIENT와 SERVER 가 별람 함([19999:CLIENT_MAX],[200001:SERVER_MIN])
	{
		public int							IDX = 0;			// CLIENT(60001~69999), SERVER(600001~609999)
		/// <summary>
		/// Selects which galaxies this ad reward can show up in.
		/// </summary>
		public int							Key_Galaxy;			// 광고 갤럭시 등장 범위(어느 갤럭시에 등장 할 것인지를 선별하는 범위!)
		public PM_Data.E_GoodsType			GoodsType;			// 결과 타입
		public string						Tag_Res;			// 리소스 테그
		public int							Key_Desc;			// 보상 텍스트
		/// <summary>
		/// The reward is drawn between GoodsValueMin and GoodsValueMax, so Min should not exceed
		/// Max.
		/// </summary>
		public int							GoodsValueMin;		// 보상(최소값)
		public int							GoodsValueMax;		// 보상(최대값)
		public float						StartPercent;		// 시작 퍼센트(0~100, 확률 심사)
		public float						EndPercent;			// 종료 퍼센트(0~100, 확률 심사)
	}
	#endregion
	
	#region :: 대사 ::
	[System.Serializable]
	public class Packet_Talk // 매니저의 대사 자료 구조
	{
		public int							IDX = 0;			// CLIENT(50001~59999), SERVER(500001~599999)
		// 대상
		public int							Key_Manager;		// 등장 매니저 키
		// 타입
		public PM_Data.E_TalkType			TalkType;			// 대사 출력 타입
		public PM_Data.E_TalkCondition		TalkCondition;		// 조건 타입
		public PM_Data.F_TalkLevel			TalkLevel;			// 들떠있는 정도 타입
		public PM_Data.F_CostumeType		CostumeType;		// 의상 타입
		public PM_Data.E_ActionType			ActionType;			// 연출
		// 텍스트
		public int							Key_TextTalkDesc;	// 대사 Local 텍스트 연결 키
		/// <summary>
		/// Refers to another Packet_Talk IDX, so talks form a chain.
		/// </summary>
		public int							Key_NextTalk;		// 대사가 끝난 후 또는 이 대사가 출력되도록 만들어지는 시기가 끝난 후 연결 할 수 있는 대사 키(pm_talk >> IDX)
	}
	#endregion
	
	
	#region :: 언어 ::
	[System.Serializable]
	public class Packet_Language	// CLIENT와 SERVER가 별람 함([19999:CLIENT_MAX],[200001:SERVER_MIN])
	{
		public E_CountryCode				CountryCode;		// 표시코드 원화(KRW) >> 보류
		public int							Key_TextLang;		// 언어 텍스트 키
		public string						Tag_ResLang;		// 사용할 폰트 Res Tag
	}
	#endregion
	#region :: 텍스트 ::
	[System.Serializable]
	public class Packet_Text // CLIENT와 SERVER가 별람 함([19999:CLIENT_MAX],[200001:SERVER_MIN])
	{
		/// <summary>
		/// Client range starts at 70000 here, unlike the x0001 start used by the other tables.
		/// </summary>
		public int						IDX = 0;			// CLIENT(70000~79999), SERVER(700001~799999)
		/// <summary>
		/// The number of groups follows how many KR-prefixed columns the server table has.
		/// </summary>
		public int						KeyGroup_Text;		// 텍스트 그룹 키(시스템 작업 유관: KR(korean)로 시작하는 필드명의 수량을 조회하여 그룹 수 조정 후 클라이언트로 제공함)
		public E_CountryCode			CountryCode;		// 표시코드 원화(KRW)
		public string					LabelText;			// 번역 텍스트
	}
	#endregion
}

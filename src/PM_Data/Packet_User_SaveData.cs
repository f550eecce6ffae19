using System;
using DataKit;

namespace PM_Data
{
	#region !! Save && Load 수신 단계 데이터 정리 !!

	// 유저 재화 자료(유저당 1개)
	// 크리스탈
	// 유저 가스 마일리지 자료
	// 유저 가스 수거 자료
	[System.Serializable]
	public class Packet_User_Goods
	{
		/// <summary>
		/// Big amounts are sent as decimal strings because they exceed fixed-width integers; they
		/// must not be null when loaded.
		/// </summary>
		public string				Crystal						= null;   // 크리스탈 (유저 보유량)
		public string				GasMileage					= null;   // 가스 마일리지 (유저 보유량)
		public string				GasCollect					= null;   // 가스 수거활동 레벨 (유저 보유량)
		public string				Gas							= null;   // 가스 (유저 보유량)
		/// <summary>
		/// Cube and Point fit in int, since the client caps them at 99999.
		/// </summary>
		public int					Cube						= 0;      // 큐브 (유저 보유량)
		public int					Point						= 0;      // 포인트 (유저 보유량)
	}
	// 유저 튜토리얼 수행 과정 서버에서 저장 함(각 자료에 대한 설명은 튜트 09/10 공용 아님!^^)
	[System.Serializable]
	public class Packet_User_Tutorial
	{
		public bool					Tut00_Clear				= false;  // 튜토리얼00 클리어 여부
		public bool					Tut01_Clear				= false;  // 튜토리얼01 클리어 여부
		public bool					Tut02_Clear				= false;  // 튜토리얼02 클리어 여부
		public bool					Tut03_Clear				= false;  // 튜토리얼03 클리어 여부
		public bool					Tut04_Clear				= false;  // 튜토리얼04 클리어 여부
		public bool					Tut05_Clear				= false;  // 튜토리얼05 클리어 여부
		public bool					Tut06_Clear				= false;  // 튜토리얼06 클리어 여부
		public bool					Tut07_Clear				= false;  // 튜토리얼07 클리어 여부
		public bool					Tut08_Clear				= false;  // 튜토리얼08 클리어 여부
		public bool					Tut09_Clear				= false;  // 튜토리얼09 클리어 여부
		public bool					Tut10_Clear				= false;  // 튜토리얼10 클리어 여부
		public bool					Tut11_Clear				= false;  // 튜토리얼11 클리어 여부
		public bool					Tut12_Clear				= false;  // 튜토리얼12 클리어 여부
	}
	// 유저 캐릭터 터치 횟수(연출을 위해 레벨 업시 참조함)
	[System.Serializable]
	public class Packet_User_Character
	{
		public int					Touch_Head				= 0;      // 머리 터치 횟수
		public int					Touch_Face              = 0;      // 얼굴 터치 횟수
		public int					Touch_Breast			= 0;      // 가슴 터치 횟수
		public int					Touch_Body				= 0;      // 몸 터치 횟수
	}
	#endregion

	#region :: 퀘스트 패킷 ::
	// 업적 데이터(Client에서 점검하여 조건이 달성된 경우 서버에 정보를 반영하여 달성한 것을 표시함) <<< 탐색 과 구조를 같이 함.
	[System.Serializable]
	public class Packet_User_Achieve
	{
		public int							Key_Achieve				= 0;		// 업적 키
		public bool							IsClear					= false;	// 업적 클리어 여부
		/// <summary>
		/// IsClear is set on the client; AckedClear records that the server has accepted the clear.
		/// </summary>
		public bool							AckedClear				= false;	// 업적 클리어 인정 여부
	}
	#endregion
} 

using System;

namespace PM_Data
{
	#region :: AOS/IOS ::
	//-----------------------------------------
	// AOS/iOS 서버 검증인식용 테그 관리용 Enum
	public enum E_AchieveType : byte // 1 Byte
	{
		/// <summary>
		/// The enum is stored in one byte, so values must stay within 0~255; value 20 leaves a gap
		/// after 09.
		/// </summary>
		None					= 0,		// 해당사항 없음
		MasterOfPlanet			= 01,		// 행성 마스터
		MasterOfManager			= 02,		// 매니저 마스터	
		PlanetLv999				= 03,		// 행성 레벨 999 달성
		ManagerLv15				= 04,		// 매니저 레벨 15 달성
		SpaceReset				= 05,		// 우주 대폭발 달성
		HeadTouch				= 06,		// 매니저 머리 터치 25000회 달성
		FaceTouch				= 07,		// 매니저 얼굴 터치 25000회 달성
		BreastTouch				= 08,		// 매니저 안마 25000회 달성
		BodyTouch				= 09,		// 매니저 몸 터치 25000회 달성
		ManagerHeartFull		= 20,		// 매니저 호감도 만땅
	}
	#endregion
}

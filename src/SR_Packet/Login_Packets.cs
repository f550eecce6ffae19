using System;

namespace SR_Packet
{
	#region :: 기본 판 패킷 ::

	// 유저 계정 정보
	[System.Serializable]
	public class Packet_UserData
	{
		public string	Key_Account;
		public string	Key_Device;
	}
	
	// 버전 패킷 (S->C)
	[System.Serializable]
	public class Ack_Version	: Packet_Header
	{
		/// <summary>
		/// Used by the client to check the update download size.
		/// </summary>
		public string	Url_Client;			// 클라이언트 콘텐츠 서버 (업데이트 용량 체크용)
	}

	// 로그인 인터페이스(C->S)
	[System.Serializable]
	public class Req_Login : Packet_Header
	{
		public Packet_UserData			UserInfo;				// 유저 정보
	}
	
	// 로그인 인터페이스(S->C)
	[System.Serializable]
	public class Ack_Login : Packet_Header
	{
		public string					Key_User			= "";	// 로그인 후 부여 키(Unity에서 StreamAssets에 secure.pref 파일 로딩 시)
		/// <summary>
		/// A positive value is what marks a real login; see User_Info.IsLogined.
		/// </summary>
		public long						LoginValue			= 0;	// 로그인 상태 값(이 값이 진짜 로그인 인지를 판단함)
		public string					UserCode			= "";	// 유저 일련번호(유저에게 부여하는 코드, 문의 시나 CS시 출력)	
		public bool						IsBlock				= false;// 사용자 차단
	}

	#endregion
}

using System;
using System.Collections.Generic;

namespace PM_Data
{
	/// <summary>
	/// Holds the logged-in user's identity and per-user state; session values are kept masked in
	/// memory.
	/// </summary>
	public class User_Info
    {
		// 식별자
		public string				Key_User				= null;
		/// <summary>
		/// Masked copy of Ack_Login.LoginValue; it must stay above 0 for IsLogined.
		/// </summary>
		public DataKit.MaskLong			LoginValues;
		public string				UserCode				= null;
		public DataKit.MaskBool			IsBlock;
		/// <summary>
		/// Account is copied into every outgoing UserWork by Get_UserWork.
		/// </summary>
		public SR_Packet.Packet_UserData Account				= null;
		// 로컬 옵션(서버 접근불가) (탈옥 핵 차단 기능으로 서버에서 자료 삭제 되었음)
		public Local_Options		LocalOptions			= null;
		// UserWork (작업용)
		public User_Goods	UserGoods				= null;
		public User_Store			UserStore				= null;
		public User_Tutorial		UserTutorial			= null;
		public User_Character		User_Character			= null;
		public SR_Packet.Req_UserWork UserWork				= null;
		public bool IsLogined
        {
			get
            {
				// Both the login value and a non-empty user key are needed; either alone still
				// counts as logged out.
				return LoginValues > 0 && !string.IsNullOrEmpty(Key_User);
			}
        }

		public void Set_Packet(SR_Packet.Ack_Login Packet)
        {
			// A null packet leaves the earlier login state untouched instead of clearing it.
			if (Packet == null)
				return;
			this.Key_User			= Packet.Key_User;
			this.LoginValues		= Packet.LoginValue;
			this.UserCode			= Packet.UserCode;
			this.IsBlock			= Packet.IsBlock;
		}
		public void Set_Packet(SR_Packet.Ack_UserState Packet)
		{
			if (Packet == null)
				return;
			// A state update only refreshes the block flag; the login keys stay as they are.
			this.IsBlock			= Packet.IsBlock;
		}
		/// <summary>
		/// Stamps the shared UserWork with the current credentials and returns that same instance,
		/// so every caller gets one reused object.
		/// </summary>
		public SR_Packet.Req_UserWork Get_UserWork()
        {
			// Returns null until UserWork has been assigned, so callers must check before sending.
			if (UserWork == null)
				return null;
			UserWork.Key_User		= Key_User;
			UserWork.LoginValue		= LoginValues;
			UserWork.Account		= Account;
			return UserWork;
        }
	}

	// 튜토리얼 완료(서버 측에서는 확인을 사후에 할 수 없음. 평가 항목만 제공되기 때문! 클리어 하였는지만 확인만 할 수 있음!)
	public class User_Tutorial
	{
		public DataKit.MaskBool		Tut00_Clear;	// 튜토리얼00 클리어 여부
		public DataKit.MaskBool		Tut01_Clear;	// 튜토리얼01 클리어 여부
		public DataKit.MaskBool		Tut02_Clear;	// 튜토리얼02 클리어 여부
		public DataKit.MaskBool		Tut03_Clear;	// 튜토리얼03 클리어 여부
		public DataKit.MaskBool		Tut04_Clear;	// 튜토리얼04 클리어 여부
		public DataKit.MaskBool		Tut05_Clear;	// 튜토리얼05 클리어 여부
		public DataKit.MaskBool		Tut06_Clear;	// 튜토리얼06 클리어 여부
		public DataKit.MaskBool		Tut07_Clear;	// 튜토리얼07 클리어 여부
		public DataKit.MaskBool		Tut08_Clear;	// 튜토리얼08 클리어 여부
		public DataKit.MaskBool		Tut09_Clear;	// 튜토리얼09 클리어 여부
		public DataKit.MaskBool		Tut10_Clear;	// 튜토리얼10 클리어 여부
		public DataKit.MaskBool		Tut11_Clear;	// 튜토리얼11 클리어 여부
		public DataKit.MaskBool		Tut12_Clear;	// 튜토리얼12 클리어 여부
		/// <summary>
		/// Packet must not be null; unlike User_Info, this method does not check for it.
		/// </summary>
		public void Set_Packet(PM_Data.Packet_User_Tutorial Packet)
		{
			this.Tut00_Clear = Packet.Tut00_Clear;
			this.Tut01_Clear = Packet.Tut01_Clear;
			this.Tut02_Clear = Packet.Tut02_Clear;
			this.Tut03_Clear = Packet.Tut03_Clear;
			this.Tut04_Clear = Packet.Tut04_Clear;
			this.Tut05_Clear = Packet.Tut05_Clear;
			this.Tut06_Clear = Packet.Tut06_Clear;
			this.Tut07_Clear = Packet.Tut07_Clear;
			this.Tut08_Clear = Packet.Tut08_Clear;
			this.Tut09_Clear = Packet.Tut09_Clear;
			this.Tut10_Clear = Packet.Tut10_Clear;
			this.Tut11_Clear = Packet.Tut11_Clear;
			this.Tut12_Clear = Packet.Tut12_Clear;
		}
		public Packet_User_Tutorial Get_Packet()
		{
			Packet_User_Tutorial Packet	= new Packet_User_Tutorial();
			Packet.Tut00_Clear			= this.Tut00_Clear;
			Packet.Tut01_Clear			= this.Tut01_Clear;
			Packet.Tut02_Clear			= this.Tut02_Clear;
			Packet.Tut03_Clear			= this.Tut03_Clear;
			Packet.Tut04_Clear			= this.Tut04_Clear;
			Packet.Tut05_Clear			= this.Tut05_Clear;
			Packet.Tut06_Clear			= this.Tut06_Clear;
			Packet.Tut07_Clear			= this.Tut07_Clear;
			Packet.Tut08_Clear			= this.Tut08_Clear;
			Packet.Tut09_Clear			= this.Tut09_Clear;
			Packet.Tut10_Clear			= this.Tut10_Clear;
			Packet.Tut11_Clear			= this.Tut11_Clear;
			Packet.Tut12_Clear			= this.Tut12_Clear;
			return Packet;
		}
	}



	// 세이브 슬롯 기록 시간
	public class User_SaveSlot
	{
		/// <summary>
		/// Null means the slot holds no save.
		/// </summary>
		public DateTime?			Slot01_Time				= null;
		public DateTime?			Slot02_Time				= null;
		public DateTime?			Slot03_Time				= null;
	}
	// 로컬 옵션(서버 접근불가) (탈옥 핵 차단 기능으로 서버에서 자료 삭제 되었음)
    [Serializable]
	public class Local_Options
	{
		/// <summary>
		/// Local options stay on the device only; volumes run from 0 to 1.
		/// </summary>
		public float				BGM_Volume = 1.0f;							// 게임-배경음 볼륨(0~1)
		public float				SE_Volume = 1.0f;							// 게임-효과음 볼륨(0~1)
		public bool				IsBGM_Mute = false;							// 게임-배경음 음소거
		public bool				IsSE_Mute = false;							// 게임-효과음 음소거
		public bool				IsScreenSaving = false;						// 화면보호
		public bool				IsVibrate  = false;							// 진동
		public int					SelectManagerKey = 0;						// 현재 선택한 매니저
		public bool					IsManagerSD = false;						// 매니저 SD 표시 on/off
		public int				CountryCode	= 0;							// 언어(국가코드)
	}
	public class User_Goods
    {
		/// <summary>
		/// Cube and point values are clamped to these caps by Set_AddCube and Set_AddPoint.
		/// </summary>
		public DataKit.MaskInt			MaxCube					= G_ConstValue.MaxCube;
		public DataKit.MaskInt			MaxPoint				= 99999;
		/// <summary>
		/// BigInteger values travel as decimal strings; the underscore fields keep the last
		/// received text.
		/// </summary>
		public Mono.Math.BigInteger Crystal					= 0;				// 크리스탈 << 표시 자계 연산 불가능하여 String 표시하여 막음..^^
		public string				_Crystal				= null;
		public Mono.Math.BigInteger GasMileage				= 0;				// 가스 마일리지 <<
		public string				_GasMileage				= null;
		public Mono.Math.BigInteger GasCollect				= 0;				// 가스 수거 량 <<
		public string				_GasCollect				= null;
		/// <summary>
		/// Gas is private so that every change goes through the property and raises GasUpdate.
		/// </summary>
		private Mono.Math.BigInteger	m_Gas					= 0;				// 가스 보유량 <<
		public string				_Gas					= null;
		private DataKit.MaskInt		m_Cube;										// 큐브 보유량 <<
		private DataKit.MaskInt		m_Point;									// 포인트 보유량 <<


		public Mono.Math.BigInteger			Gas
		{
			get
            {
				return m_Gas;
            }
			set
            {
				// The value is stored before the callback runs, so a listener reads the new
				// amount.
				m_Gas = value;
				if (GasUpdate != null)
					GasUpdate();
            }
		}
		public DataKit.MaskInt			Cube
		{
			get
			{
				return m_Cube;
			}
			set
			{
				m_Cube = value;
				if (CubeUpdate != null)
					CubeUpdate();
			}
		}
		public DataKit.MaskInt			Point
		{
			get
			{
				return m_Point;
			}
			set
			{
				m_Point = value;
				if (PointUpdate != null)
					PointUpdate();
			}
		}
		public Action				GasUpdate				= null;
		public Action				CubeUpdate				= null;
		public Action				PointUpdate				= null;

		// 큐브 증감
		public void Set_AddCube(int Value)
		{
			// Summing into a long avoids int overflow before clamping, e.g. 99990 + 50 = 100040
			// becomes 99999.
			long Val = this.Cube + Value;
			if (Val > MaxCube)
			{
				this.Cube = this.MaxCube;		// 최대 증가 값 처리
				return;
			}
			// A negative delta larger than the balance floors at 0 instead of going negative.
			if (Val < 0)
			{
				this.Cube = 0;					// 최소 증가 값 처리
				return;
			}
			else
			{
				this.Cube = (int)Val;			// 증가 값
				return;
			}
		}
		// 포인트 증감
		public void Set_AddPoint(int Value)
        {
			// Same clamping as cubes: the result stays within 0..MaxPoint.
			long Val = this.Point + Value;
			if (Val > MaxPoint)
			{
				this.Point = this.MaxPoint;		// 최대 증가 값 처리
				return;
			}
			if (Val < 0)
			{
				this.Point = 0;					// 최소 증가 값 처리
				return;
			}
			else
			{
				this.Point = (int)Val;			// 증가 값
				return;
			}
		}

		/// <summary>
		/// Packet must not be null. Cube and Point fire their update events here, while Gas fires
		/// only after the parse below.
		/// </summary>
		public void Set_Packet(Packet_User_Goods Packet)
		{
			this._Crystal		= Packet.Crystal;			// 크리스탈 <<
			this._GasMileage	= Packet.GasMileage;		// 가스 마일리지 <<
			this._GasCollect	= Packet.GasCollect;		// 가스 수거 량 <<
			this._Gas			= Packet.Gas;				// 가스 보유량 <<
			this.Cube			= Packet.Cube;				// 큐브 보유량 <<
			this.Point			= Packet.Point;				// 포인트 보유량 <<
			// Each currency string must be present and numeric, or the parse throws and later
			// fields stay unset.
			this.Crystal		= Mono.Math.BigInteger.Parse(this._Crystal);
			this.GasMileage		= Mono.Math.BigInteger.Parse(this._GasMileage);
			this.GasCollect		= Mono.Math.BigInteger.Parse(this._GasCollect);
			this.Gas			= Mono.Math.BigInteger.Parse(this._Gas);
		}

		public Packet_User_Goods Get_Packet()
        {
			Packet_User_Goods Packet	= new Packet_User_Goods();
			// Serialized back to decimal strings, which round-trip through Parse in Set_Packet.
			Packet.Crystal				= this.Crystal.ToString();		// 크리스탈 <<
			Packet.GasMileage			= this.GasMileage.ToString();	// 가스 마일리지 <<
			Packet.GasCollect			= this.GasCollect.ToString();	// 가스 수거 량 <<
			Packet.Gas					= this.Gas.ToString();			// 가스 보유량 <<
			Packet.Cube					= this.Cube;					// 큐브 보유량 <<
			Packet.Point				= this.Point;					// 포인트 보유량 <<
			return Packet;
		}

    }

	[System.Serializable]
	public class Packet_User_Galaxy
	{
		public int							Key_Galaxy;
		public bool							IsStore_WormHole = false;		// 웜홀 구매 여부
		public float						WormHoleElapseSec;				// 경과 시간
	}

	[System.Serializable]
	public class Packet_User_GameInfo	// 매니저 키(1개) + 족굿 키(1개) + 행성 키*갤럭시 키(6개)
	{	
		// [행성 데이터] 행성 키 + 갤럭시 키 = 
		public int							Key_Planet;						// 선택된 행성 1:1 SubKey
		public int							PlanetLv;						// 행성 레벨 1:1
		public int							PlanetTopLevel;					// 행성 최대 도달 레벨 1:1
		public int							AdvantageLevel;                 // 행성 레벨 업시 필요로 하는 조건 만족 수(해상도 1단계 증감 필요)
		public float						PT_ElapseSec;					// 포인트 경과시간 1:1
		public bool							IsStore_PlanetBoost = false;	// 구매여부 1:1
		public float						BoostElapseSec;					// 부스트 경과시간 1:1

		// [매니저 데이터] 매니저 키 
		public int							Key_Manager;					// 선택된 매니저 1:1 SubKey
		/// <summary>
		/// -1 means no costume is chosen; otherwise it must be a key held in DicCostume.
		/// </summary>
		public int							Key_SelectCostume;				// 코스튬을 선택하지 않은 매니저는 -1, 코스튬을 선택한 경우 코스튬 키 (코스튬을 선택값 같은 짝를 지어야 함.
		public int							ManagerLv;						// 매니저 레벨 1:1
		public int							ManagerTopLevel;				// 매니저 레벨 1:1
		public SortedList<byte, bool>		DicCostume						= new SortedList<byte, bool>();			// 구매 코스튬 사전자료 ['코스튬 키, 구매여부'] 1:N
		/// <summary>
		/// Reset at each login, so time spent logged out does not count toward the sale timer.
		/// </summary>
		public float						TotalDisplayTime = 0f;										// 누적 표시 시간(초) (로그인 할때 마다 초기화 당한다! 이유는 X같은 경우 로그 아웃 한 상태로 세일 시간을 허비하도록 하지 않기 위함!)
		public bool							IsFirst = true;
	}

	[System.Serializable]
	public class Packet_User_BattlePower
	{
		public int							BaseDamege;				// 기본 데미지
		public int							BaseAmmo;				// 기본 SD 속도
		public float						BaseChargeSec;			// 기본 충전 시간(초)
		public float						BaseCriticalPerent;		// 기본 크리티컬 퍼센트(가스전환시 사용됨)
	}
	[System.Serializable]
	public class Packet_User_Store
	{
		/// <summary>
		/// Together with ADRecordDate, this enforces a limit of 8 ads per hour.
		/// </summary>
		public short  			ADViewCount		= 0;			// 광고를 본 횟수(1시간에 8회 제한을 두기 위한 값)
		public long   			ADRecordDate	= 0;		// 광고를 본 시간(1시간에 8회 제한을 두기 위한 시간값)
		public bool						IsGiftReady		= false;		// 기프트 준비
		public float					Gift_ElapseSec	= 0;			// 기프트 경과시간
		public bool						IsGiftPR		= false;		// 기프트(선물) 준비 여부
		public float					GiftPR_ElapseTimeSec	= 0;	// 기프아티 경과 시간(초)
		public float					GiftPR_MaxSec	= 0;			// 기프트 모든 제약 해제 필요 시간(가스 수거 시간에 영향을 받음)
		public int						ResetCount		= 0;			// 우주 대폭발 클리어(갤럭시 초기화) 횟수
		// 제안상품
		public bool						IsStore_20001			= false;		// 제안(Approval)-20001 구매 여부
		public float					Approval20001_ElapseTimeSec	= 0f;			// 제안(Approval)-20001 번 상품이 등장하고 지금까지 경과한 시간(초)
		// 성운 클래식 패키지
		public bool						IsStore_40001			= false;		// 성운 켈래식 패키지 플라즈마 라이튼 구매
		public bool						IsStore_40002			= false;		// 성운 켈래식 패키지 지크파이드 캡틴 구매
		public bool						IsStore_40003			= false;		// 성운 켈래식 패키지 무비토 카스팜 구매
		public bool						IsStore_40004			= false;		// 성운 켈래식 패키지 구매
		// 양자 큐브 패키지
		public bool						IsStore_50001			= false;		// 양자 큐브 패키지 구매
		public bool						IsStore_50002			= false;		// 양자 큐브 패키지 구매
		public bool						IsStore_50003			= false;		// 양자 큐브 패키지 구매
		// 광자 채집 패키지
		public bool						IsStore_60001			= false;		// 광자 채집 패키지 구매
		public bool						IsStore_60002			= false;		// 광자 채집 패키지 구매
		public bool						IsStore_60003			= false;		// 광자 채집 패키지 구매
		// 퀀텀 행성 패키지
		public bool						IsStore_70001			= false;		// 퀀텀 행성 패키지 구매
		public bool						IsStore_70002			= false;		// 퀀텀 행성 패키지 구매
		public bool						IsStore_70003			= false;		// 퀀텀 행성 패키지 구매
	}

	
	

	/// <summary>
	/// Masked in-memory copy of Packet_User_Store; Set_Packet and Get_Packet copy every field both
	/// ways.
	/// </summary>
	public class User_Store
	{
		public DataKit.MaskShort			ADViewCount;			// 광고를 본 횟수(1시간에 8회 제한을 두기 위한 값)
		public DataKit.MaskLong				ADRecordDate;			// 광고를 본 시간(1시간에 8회 제한을 두기 위한 시간값)
		public DataKit.MaskBool				IsGiftReady;			// 기프트 준비
		public DataKit.MaskFloat			Gift_ElapseSec;			// 기프트 경과시간
		public DataKit.MaskBool				IsGiftPR;				// 기프트(선물) 준비 여부
		public DataKit.MaskFloat			GiftPR_ElapseTimeSec;	// 기프아티 경과 시간(초)
		public DataKit.MaskFloat			GiftPR_MaxSec;			// 기프트 모든 제약 해제 필요 시간(가스 수거 시간에 영향을 받음)
		public DataKit.MaskInt				ResetCount;				// 우주 대폭발 클리어(갤럭시 초기화) 횟수
		// 제안상품
		public DataKit.MaskBool				IsStore_20001;					// 제안(Approval)-20001 구매 여부
		public DataKit.MaskFloat			Approval20001_ElapseTimeSec;	// 제안(Approval)-20001 번 상품이 등장하고 지금까지 경과한 시간(초)
		// 성운 클래식 패키지
		public DataKit.MaskBool				IsStore_40001;			// 성운 켈래식 패키지 플라즈마 라이튼 구매
		public DataKit.MaskBool				IsStore_40002;			// 성운 켈래식 패키지 지크파이드 캡틴 구매
		public DataKit.MaskBool				IsStore_40003;			// 성운 켈래식 패키지 무비토 카스팜 구매
		public DataKit.MaskBool				IsStore_40004;			// 성운 켈래식 패키지 구매
		// 양자 큐브 패키지
		public DataKit.MaskBool				IsStore_50001;			// 양자 큐브 패키지 구매
		public DataKit.MaskBool				IsStore_50002;			// 양자 큐브 패키지 구매
		public DataKit.MaskBool				IsStore_50003;			// 양자 큐브 패키지 구매
		// 광자 채집 패키지
		public DataKit.MaskBool				IsStore_60001;			// 광자 채집 패키지 구매
		public DataKit.MaskBool				IsStore_60002;			// 광자 채집 패키지 구매
		public DataKit.MaskBool				IsStore_60003;			// 광자 채집 패키지 구매
		// 퀀텀 행성 패키지
		public DataKit.MaskBool				IsStore_70001;			// 퀀텀 행성 패키지 구매
		public DataKit.MaskBool				IsStore_70002;			// 퀀텀 행성 패키지 구매
		public DataKit.MaskBool				IsStore_70003;			// 퀀텀 행성 패키지 구매
		
		/// <summary>
		/// Packet must not be null; no guard is present.
		/// </summary>
		public void Set_Packet(Packet_User_Store Packet)
		{
			this.ADViewCount			= Packet.ADViewCount;			// 광고를 본 횟수(1시간에 8회 제한을 두기 위한 값)
			this.ADRecordDate			= Packet.ADRecordDate;			// 광고를 본 시간(1시간에 8회 제한을 두기 위한 시간값)
			this.IsGiftReady			= Packet.IsGiftReady;			// 기프트 준비
			this.Gift_ElapseSec			= Packet.Gift_ElapseSec;		// 기프트 경과시간
			this.IsGiftPR				= Packet.IsGiftPR;				// 기프트(선물) 준비 여부
			this.GiftPR_ElapseTimeSec	= Packet.GiftPR_ElapseTimeSec;	// 기프아티 경과 시간(초)
			this.GiftPR_MaxSec			= Packet.GiftPR_MaxSec;			// 기프트 모든 제약 해제 필요 시간(가스 수거 시간에 영향을 받음)
			this.ResetCount				= Packet.ResetCount;			// 우주 대폭발 클리어(갤럭시 초기화) 횟수
			// 제안상품
			this.IsStore_20001				= Packet.IsStore_20001;				// 제안(Approval)-20001 구매 여부
			this.Approval20001_ElapseTimeSec = Packet.Approval20001_ElapseTimeSec;	// 제안(Approval)-20001 번 상품이 등장하고 지금까지 경과한 시간(초)
			// 성운 클래식 패키지
			this.IsStore_40001				= Packet.IsStore_40001;				// 성운 켈래식 패키지 플라즈마 라이튼 구매
			this.IsStore_40002				= Packet.IsStore_40002;				// 성운 켈래식 패키지 지크파이드 캡틴 구매
			this.IsStore_40003				= Packet.IsStore_40003;				// 성운 켈래식 패키지 무비토 카스팜 구매
			this.IsStore_40004				= Packet.IsStore_40004;				// 성운 켈래식 패키지 구매
			// 양자 큐브 패키지
			this.IsStore_50001				= Packet.IsStore_50001;				// 양자 큐브 패키지 구매
			this.IsStore_50002				= Packet.IsStore_50002;				// 양자 큐브 패키지 구매
			this.IsStore_50003				= Packet.IsStore_50003;				// 양자 큐브 패키지 구매
			// 광자 채집 패키지
			this.IsStore_60001				= Packet.IsStore_60001;				// 광자 채집 패키지 구매
			this.IsStore_60002				= Packet.IsStore_60002;				// 광자 채집 패키지 구매
			this.IsStore_60003				= Packet.IsStore_60003;				// 광자 채집 패키지 구매
			// 퀀텀 행성 패키지
			this.IsStore_70001				= Packet.IsStore_70001;				// 퀀텀 행성 패키지 구매
			this.IsStore_70002				= Packet.IsStore_70002;				// 퀀텀 행성 패키지 구매
			this.IsStore_70003				= Packet.IsStore_70003;				// 퀀텀 행성 패키지 구매
		}

		public Packet_User_Store Get_Packet()
		{
			Packet_User_Store Packet	= new Packet_User_Store();
			Packet.ADViewCount			= this.ADViewCount;			// 광고를 본 횟수(1시간에 8회 제한을 두기 위한 값)
			Packet.ADRecordDate			= this.ADRecordDate;			// 광고를 본 시간(1시간에 8회 제한을 두기 위한 시간값)
			Packet.IsGiftReady			= this.IsGiftReady;			// 기프트 준비
			Packet.Gift_ElapseSec		= this.Gift_ElapseSec;		// 기프트 경과시간
			Packet.IsGiftPR				= this.IsGiftPR;				// 기프트(선물) 준비 여부
			Packet.GiftPR_ElapseTimeSec = this.GiftPR_ElapseTimeSec;	// 기프아티 경과 시간(초)
			Packet.GiftPR_MaxSec		= this.GiftPR_MaxSec;			// 기프트 모든 제약 해제 필요 시간(가스 수거 시간에 영향을 받음)
			Packet.ResetCount			= this.ResetCount;			// 우주 대폭발 클리어(갤럭시 초기화) 횟수

			// 제안상품
			Packet.IsStore_20001					= this.IsStore_20001;				// 제안(Approval)-20001 구매 여부
			Packet.Approval20001_ElapseTimeSec	= this.Approval20001_ElapseTimeSec;		// 제안(Approval)-20001 번 상품이 등장하고 지금까지 경과한 시간(초)

			// 성운 클래식 패키지
			Packet.IsStore_40001				= this.IsStore_40001;				// 성운 켈래식 패키지 플라즈마 라이튼 구매
			Packet.IsStore_40002				= this.IsStore_40002;				// 성운 켈래식 패키지 지크파이드 캡틴 구매
			Packet.IsStore_40003				= this.IsStore_40003;				// 성운 켈래식 패키지 무비토 카스팜 구매
			Packet.IsStore_40004				= this.IsStore_40004;				// 성운 켈래식 패키지 구매
			// 양자 큐브 패키지
			Packet.IsStore_50001				= this.IsStore_50001;				// 양자 큐브 패키지 구매
			Packet.IsStore_50002				= this.IsStore_50002;				// 양자 큐브 패키지 구매
			Packet.IsStore_50003				= this.IsStore_50003;				// 양자 큐브 패키지 구매
			// 광자 채집 패키지
			Packet.IsStore_60001				= this.IsStore_60001;				// 광자 채집 패키지 구매
			Packet.IsStore_60002				= this.IsStore_60002;				// 광자 채집 패키지 구매
			Packet.IsStore_60003				= this.IsStore_60003;				// 광자 채집 패키지 구매
			// 퀀텀 행성 패키지
			Packet.IsStore_70001				= this.IsStore_70001;				// 퀀텀 행성 패키지 구매
			Packet.IsStore_70002				= this.IsStore_70002;				// 퀀텀 행성 패키지 구매
			Packet.IsStore_70003				= this.IsStore_70003;				// 퀀텀 행성 패키지 구매
			return Packet;
		}

		// 우주 대폭발 클리어 횟수 증감
		public void Set_AddResetCount(int Value)
		{
			// Summing into a long lets an overflow past int.MaxValue clamp instead of wrapping
			// around.
			long Val = this.ResetCount + Value;
			if (Val > int.MaxValue)
			{
				this.ResetCount = int.MaxValue;		// 최대 증가 값 처리
				return;
			}
			if (Val < 0)
			{
				this.ResetCount = 0;				// 최소 증가 값 처리
				return;
			}
			else
			{
				this.ResetCount = (int)Val;			// 증가 값
				return;
			}
		}

	}

	// 유저 캐릭터 터치 횟수
	public class User_Character
	{
		public DataKit.MaskInt				Touch_Head;			// 머리 터치 횟수
		public DataKit.MaskInt				Touch_Face;			// 얼굴 터치 횟수
		public DataKit.MaskInt				Touch_Breast;		// 가슴 터치 횟수
		public DataKit.MaskInt				Touch_Body;			// 몸 터치 횟수

		public void Set_Packet(Packet_User_Character Packet)
		{
			this.Touch_Head			= Packet.Touch_Head;
			this.Touch_Face			= Packet.Touch_Face;
			this.Touch_Breast		= Packet.Touch_Breast;
			this.Touch_Body			= Packet.Touch_Body;
		}

		public Packet_User_Character Get_Packet()
		{
			Packet_User_Character Packet	= new Packet_User_Character();
			Packet.Touch_Head				= this.Touch_Head;
			Packet.Touch_Face				= this.Touch_Face;
			Packet.Touch_Breast				= this.Touch_Breast;
			Packet.Touch_Body				= this.Touch_Body;
			return Packet;
		}

		// 머리 터치 횟수 증감
		public void Set_AddHeadCount(int Value)
		{
			// The four touch counters share this clamp: long sum, capped at int.MaxValue, floored
			// at 0.
			long Val = this.Touch_Head + Value;
			if (Val > int.MaxValue)
			{
				this.Touch_Head = int.MaxValue;		// 최대 증가 값 처리
				return;
			}
			if (Val < 0)
			{
				this.Touch_Head = 0;				// 최소 증가 값 처리
				return;
			}
			this.Touch_Head = (int)Val;				// 증가 값
		}
		// 얼굴 터치 횟수 증감
		public void Set_AddFaceCount(int Value)
		{
			long Val = this.Touch_Face + Value;
			if (Val > int.MaxValue)
			{
				this.Touch_Face = int.MaxValue;		// 최대 증가 값 처리
				return;
			}
			if (Val < 0)
			{
				this.Touch_Face = 0;				// 최소 증가 값 처리
				return;
			}
			this.Touch_Face = (int)Val;				// 증가 값
		}
		// 가슴 터치 횟수 증감
		public void Set_AddBreastCount(int Value)
		{
			long Val = this.Touch_Breast + Value;
			if (Val > int.MaxValue)
			{
				this.Touch_Breast = int.MaxValue;	// 최대 증가 값 처리
				return;
			}
			if (Val < 0)
			{
				this.Touch_Breast = 0;				// 최소 증가 값 처리
				return;
			}
			this.Touch_Breast = (int)Val;			// 증가 값
		}
		// 몸 터치 횟수 증감
		public void Set_AddBodyCount(int Value)
		{
			long Val = this.Touch_Body + Value;
			if (Val > int.MaxValue)
			{
				this.Touch_Body = int.MaxValue;		// 최대 증가 값 처리
				return;
			}
			if (Val < 0)
			{
				this.Touch_Body = 0;				// 최소 증가 값 처리
				return;
			}
			this.Touch_Body = (int)Val;				// 증가 값
		}
	}

	#region :: 업적 시스템(명칭과 관계 없이 진행 상태 확인 필요한 퀘스트 진행 상태를 파일로 관리하여 업적으로 칭함) ::
	[System.Serializable]
	public class Packet_Quest
	{
		public Packet_User_Expedition	ExpeditionInfo;
	}

	// 소유한 업적
	public class User_Achieve
    {
		public DataKit.MaskInt			Key_Achieve;		// 업적 키
		public DataKit.MaskBool			IsClear;			// 업적 클리어 여부
		public DataKit.MaskBool			AckedClear;			// 업적 클리어 인정 여부

		public void Set_Packet(Packet_User_Achieve Packet)
        {
			this.Key_Achieve	= Packet.Key_Achieve;
			this.IsClear		= Packet.IsClear;
			this.AckedClear		= Packet.AckedClear;
		}

        public Packet_User_Achieve Get_Packet()
        {
			Packet_User_Achieve Packet	= new Packet_User_Achieve();
			Packet.Key_Achieve			= this.Key_Achieve;
			Packet.IsClear				= this.IsClear;
			Packet.AckedClear			= this.AckedClear;
			return Packet;
		}
	}
	#endregion

	#region :: 탐색 시스템(※ 유저에게 기본 제공되는 100011~999999번 자료는 게임서버에서 관리하여 동적으로 제공 함) ::
	// (※ 최초 시작은 1번 지만 증가 1씩 증가함!~~~)



	[System.Serializable]
    public class Packet_User_Expedition // 사용자의 탐색 과정을 누적함(진행 상황을 지속적으로 동기화 하며 진행함)
    {
		public int							LastOpenKey;
		/// <summary>
		/// 0 means no expedition has started yet; 1 to n is the number held.
		/// </summary>
		public int							Key_Expedition		= 0;      // (0:탐색 시작하지 않은 상태, 1~n:보유중인 탐색 수량)
		public long							StartTime			= 0;      // 탐색 시작 시간()
		public int							ResultValue			= 0;      // 결과 값 (메모리 전용 아님!)
	}

	public class User_Expedition // 사용자의 탐색 과정을 누적함(진행 상황을 지속적으로 동기화 하며 진행함)
	{
		/// <summary>
		/// LastOpenKey starts at 1, but Set_Packet overwrites it with whatever value the packet
		/// carries.
		/// </summary>
		public DataKit.MaskInt				LastOpenKey			= 1;
		public DataKit.MaskInt				Key_Expedition;		// (0:탐색 시작하지 않은 상태, 1~n:보유중인 탐색 수량)
		public DataKit.MaskLong				StartTime;			// 탐색 시작 시간()
		public DataKit.MaskInt				ResultValue;		// 결과 값 (메모리 전용 아님!)
		public void Set_Packet(Packet_User_Expedition Packet)
        {
			// A null packet keeps the defaults, including LastOpenKey = 1.
			if (Packet == null)
				return;
			this.LastOpenKey		= Packet.LastOpenKey;
			this.Key_Expedition		= Packet.Key_Expedition;
			this.StartTime			= Packet.StartTime;
			this.ResultValue		= Packet.ResultValue;
		}

		public Packet_User_Expedition Get_Packet()
        {
			Packet_User_Expedition Packet	= new Packet_User_Expedition();
			Packet.LastOpenKey				= this.LastOpenKey;
			Packet.Key_Expedition			= this.Key_Expedition;
			Packet.StartTime				= this.StartTime;
			Packet.ResultValue				= this.ResultValue;
			return Packet;
		}

	}

    #endregion

	#region :: 전투중 일시적인 정보 이므로 로드/세이브 대상 아님 ::
	// 전투 
	public class User_Battle
	{
		// AI Sub System(안드로이드 Sub system 모니터 상에서 진행 중인 업무에 상태 점검)
		//			>> 매니저는 명령을 받으면 해당하는 일 Job(일감) 확인 
		//			>> 일감가 Multi-Thread 로 독립적으로 어뎁터(매니저)와 연결되어 지속적으로 Sub System(작업할 일) 안에 Job을 업무를 진행함
		//													(Sub System의 Job은 메모리 관리 자료 이므로 서버와 연관이 없음! 태스크메니저 상에서만 관리 함!)
		
		// 운석 및 혜성 수량 등(갤럭시별로 최대한 허용 수량을 허용할 수 있도록 구성한다!)
		public DataKit.MaskInt		ObjCount;
		public DataKit.MaskFloat		ObjCharging_ElapseTimeSec;
	}
	#endregion  

}

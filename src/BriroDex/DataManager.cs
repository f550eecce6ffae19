using UnityEngine;
using DataKit;
using NetworkKit;
using PM_Data;
using ObviRo.DataClass;
using System;
using System.Collections;
using System.Collections.Generic;
using Mono.Math;
using UI_Script;
using System.Linq;
using SR_Packet;

#if PlatformOkay
using UnityEngine.Advertisements;
#endif

namespace BriroDex
{
    [Serializable]
    /// <summary>
    /// Singleton Data Manager
    /// </summary>
    public class DataManager : MonoSingleton<DataManager>, IPlanet, ISpaceObject, IText, IAD, IGalaxy, IStore, IManager, IQuest, ISocial, IUser, ITalk
    {
        /// <summary>
        /// 최대 큐브 갯수
        /// </summary>
        private const int Max_Cube = 99999;

        /// <summary>
        /// 서버 요청 주소
        /// </summary>
        private static readonly string RequestUri = Environment.GetEnvironmentVariable("GAME_SERVER_URI") ?? "http://game-server.example:888/Request.aspx?command=";
        private const string SRUri_GameVersion = "G_GameVersion";
        private const string SRUri_GameTable = "G_GameTable";
        private const string SRUri_S_LogClient = "S_Log_Client";
        private const string SRUri_PurchaseInvestigation = "S_PurchaseInvestigation";
        private const string SRUri_GameNotify = "G_Notify";
        private const string SRUri_Login = "S_Account_Login";
        private const string SRUri_UserState = "G_UserState";
        private const string SRUri_GameData = "G_GameData";
        private const string SRUri_GameDataSave = "S_GameData_Save";
        private const string SRUri_GameDataLoad = "G_GameData_Load";

        /// <summary>
        /// 세이브 파일 암호화
        /// </summary>
        private AES256 _aes256;

        private MaskBool SameVersion;
        /// <summary>
        /// 오토세이브 간격(초)
        /// </summary>
        private float AutoSaveIntervalSec = 300;

        /// <summary>
        /// Platform Url Data
        /// </summary>
        public SortedList<E_UrlType, Data_Url> DicUrlData = new SortedList<E_UrlType, Data_Url>();

        /// <summary>
        /// 플랫폼
        /// </summary>
        [HideInInspector]
        public SR_Packet.E_Platform Platform;

        public Action<Action> PlatformLogin;

        private int TableResultCode;
        private byte[] GameTableData;
        private bool IsLocal = false;

        #region DataManager Interface
        /// <summary>
        /// 데이터베이스 로드
        /// </summary>
        public void Load_GameTableData_Async(Action<Result, int> LoadResult)
        {
            AsyncAction(() =>
            {
                GameTableData = DataIO.LoadData<byte[]>("GameTable.bin");

                if (this.ICollectionCheck(GameTableData))
                {
                    IsLocal = true;
                    TableResultCode = TableResult(GameTableData);
                }

                else TableResultCode = -1;
            },
            sender =>
            {
                LoadResult(Result.Compleate, TableResultCode);
            });
        }

        private IEnumerator GiftTimer;
        
        public bool Save_GameTableData_Async()
        {
            AsyncAction(() =>
            {
                DataIO.SaveData("GameTable.bin", GameTableData);
            });

            return true;
        }

        public void Save_TableVersion()
        {
            if (IsLocal) return;

            if (UserWork != null)
                UserWork.GameVersion = ConfigData.GameVersion;

            PlayerPrefs.SetString("Key_GameVersion", ConfigData.GameVersion.ToString());
        }

        /// <summary>
        /// 게임버전 체크
        /// </summary>
        public void Req_GameVersionCheck(Action<Result, int> ReqResult)
        {
            string GameVersion = PlayerPrefs.GetString("Key_GameVersion");

            if (string.IsNullOrEmpty(GameVersion))
            {
                VersionSame = false;

                if (ReqResult != null)
                    ReqResult(Result.Compleate, -1);

                return;
            }

            long Version = 0;
            long.TryParse(GameVersion, out Version);

            NetworkManager.instance.Request(RequestUri + SRUri_GameVersion,
                new Packet_Header()
                {
                    ClientVersion = Application.version,
                    Platform = Platform,
                    GameVersion = Version
                },
                new ResultThreadWoker(GameVersionResult), ReqResult);
        }

        /// <summary>
        /// 게임 테이블 요청
        /// </summary>
        public void Req_GameTable(Action<Result, int> ReqResult)
        {
            NetworkManager.instance.Request(RequestUri + SRUri_GameTable + "&PlatformType=" + (int)Platform,
                null, new ResultThreadWoker(TableResult), ReqResult);
        }

        public void Req_ClientLog(LogType _logType, string _message, string _stackTrace, Action<Result, int> ReqResult)
        {
            NetworkManager.instance.Request(RequestUri + SRUri_S_LogClient,
                new Req_Log()
                {
                    OS = SystemInfo.operatingSystem,
                    Model = SystemInfo.deviceModel,
                    Memory = SystemInfo.systemMemorySize,
                    LogType = (E_LogType)(byte)_logType,
                    Message = _message,
                    StackTrace = _stackTrace
                }.Set_UserWork(UserWork, true),
                ReqResult);
        }

        /// <summary>
        /// URL 가져오기
        /// </summary>
        public Data_Url Get_Url(E_UrlType UrlType)
        {
            return this.GetData(DicUrlData, UrlType);
        }
        #endregion

        #region Internal Field
        #endregion

        #region Internal Method
        /// <summary>
        /// 게임테이블을 로드한다
        /// </summary>
        /// <param name="DataArray"></param>
        private void LoadGameTable(byte[] DataArray, Action<Result, int> LoadResult)
        {
            int Code = TableResult(DataArray);

            if (LoadResult != null)
                LoadResult(Result.Compleate, Code);
        }

        /// <summary>
        /// 초기화
        /// </summary>
        protected override void OnInitComplete()
        {
            ConfigData = new Data_Config();
            GasMileage = 0;
            _aes256 = new AES256();
            _aes256.Mask = "REPLACE_WITH_32_CHARACTER_MASK!!";
            _aes256.Key = "Key_Planet";
            Platform = G_Common.Get_Platform();

            // IGalaxy 초기화
            Init_IGalaxy();
            // IPlanet 초기화
            Init_IPlanet();
            // IManager 초기화
            Init_IManager();
            // ISpaceObject 초기화
            Init_ISpaceObject();
            // IAchieve 초기화
            Init_IAchieve();
            // IQuest 초기화
            Init_IQuest();
            // IStore 초기화
            Init_IStore();
            // IAD 초기화
            Init_IAD();
            Init_ITalk();
            // IText 초기화
            Init_IText();
            // IUser 초기화
            Init_IUser();
        }

        /// <summary>
        /// 자동세이브 시작
        /// </summary>
        public void StartAutoSave()
        {
            StartCoroutine(CO_AutoSave());
        }

        private IEnumerator CO_AutoSave()
        {
            WaitForSeconds _wfs = new WaitForSeconds(AutoSaveIntervalSec);

            while (true)
            {
                yield return _wfs;

                if (AutoSaveLock || !GameManager.instance.InGame) continue;

                DataManager.instance.Save_GoodsData();
            }
        }

        /// <summary>
        /// 응답 패킷을 확인하고 작업을 적용한다
        /// </summary>
        private bool NNCheck_SetWork<T>(byte[] AckArray, Action<T> SetWorker) where T : Packet_Header
        {
            T ack = Packer.UnPacking<T>(AckArray);
            if (ack == null) return false;
            if (ack.Result <= 0) return false;

            if (SetWorker != null)
                SetWorker(ack);

            return true;
        }

        /// <summary>
        /// 응답 패킷을 확인하고 결과코드와 함께 작업을 적용한다
        /// </summary>
        private bool NNCheck_SetWork<T>(byte[] AckArray, Action<T, int> SetWorker) where T : Packet_Header
        {
            T ack = Packer.UnPacking<T>(AckArray);
            if (ack == null) return false;
            if (ack.Result <= 0) return false;

            if (SetWorker != null)
                SetWorker(ack, ack.Result);

            return true;
        }

        private bool Common_Header_Result(byte[] AckArray)
        {
            Packet_Header ack = Packer.UnPacking<Packet_Header>(AckArray);
            if (ack == null) return false;

            return false;
        }

        /// <summary>
        /// 리스트의 각 항목에 작업을 적용한다
        /// </summary>
        private void Set_Data<T>(IList<T> Data, Action<T> SetWorkHandle, string CheckLog = null)
        {
            if (Data == null) return;

            for (int i = 0; i < Data.Count; i++)
                SetWorkHandle(Data[i]);
        }
        #endregion

        #region MaskBool Field
        /// <summary>
        /// 오토세이브 잠금
        /// </summary>
        public bool AutoSaveLock { get; set; }
        #endregion

        #region MaskInt Field
        #endregion

        #region MaskBinary Field
        #endregion

        #region MaskDouble Field
        #endregion

        #region MaskFloat Field
        #endregion

        #region MaskString Field
        #endregion

        #region Event
        #endregion

        #region Delegate
        #endregion

        #region Property
        /// <summary>
        /// 비로그인 버전 체크
        /// </summary>
        public bool VersionSame { get; private set; }
        /// <summary>
        /// 클라이언트 URL
        /// </summary>
        public string Uri_NewClient { get; private set; }
        /// <summary>
        /// 게임테이블 구성요소
        /// </summary>
        public Data_Config ConfigData { get; private set; }

        /// <summary>
        /// 가스를 생성하기 위해 필요한 광물의 개수
        /// </summary>
        public BigInteger GasMileage { get; private set; }
        #endregion

        #region Method
        #region GameVersionCheck
        /// <summary>
        /// 게임버전 체크 결과
        /// </summary>
        private int GameVersionResult(byte[] AckArray)
        {
            Ack_Version ack = Packer.UnPacking<Ack_Version>(AckArray);

            if (ack != null)
            {
                switch (ack.Result)
                {
                    case 1:
                        VersionSame = true;
                        break;

                    case -1:
                        VersionSame = false;
                        break;

                    case -2:
                        VersionSame = false;

                        Uri_NewClient = ack.Url_Client;
                        break;
                }

                return ack.Result;
            }

            else return 0;
        }
        #endregion

        #region GameTable
        /// <summary>
        /// 테이블 문서에서 데이터를 가져온다
        /// </summary>
        /// <param name="AckArray"></param>
        private int TableResult(byte[] AckArray)
        {
            GameTableData = AckArray;
            Ack_GameTable GameData = Packer.UnPacking_Convert<Ack_GameTable>(
                (byte[] Data) => { return _aes256.AESDecrypt256(Data); }, AckArray);
            if (GameData == null) return 0;
            if (GameData.Result != 1)
                return 0;

            if (GameData.ConfigInfo != null)
            {
                ConfigData.Set_Packet_Config(GameData.ConfigInfo);

                if (string.IsNullOrEmpty(ConfigData.GasMileage))
                    ConfigData.GasMileage = "0";

                GasMileage = BigInteger.Parse(ConfigData.GasMileage);
            }

            // 게임테이블(에서 받은 데이터) URL
            Set_Data(GameData.UrlInfo, (Packet_Url Packet) =>
            {
                Data_Url _Url = new Data_Url();
                _Url.Set_Packet_Url(Packet);
                this.SetAddChange(DicUrlData, _Url.UrlType, _Url);
            });
            Set_Data(GameData.LanguageInfo, Set_Language);
            Set_Data(GameData.TextInfo, Set_TextGameData);

            if (Get_LanguageData((E_CountryCode)UserInfo.LocalOptions.CountryCode) == null)
                UserInfo.LocalOptions.CountryCode = 0;

            Set_Data(GameData.GalaxyInfo, Set_GalaxyInfo);
            Set_Data(GameData.PlanetInfo, Set_PlanetInfo);
            Set_Data(GameData.AchieveInfo, Set_AchieveInfo);
            Set_Data(GameData.LeaderBoardInfo, Set_LeaderBoardInfo);
            Set_Data(GameData.SpaceObjectInfo, Set_SpaceObejctInfo);
            Set_Data(GameData.ExpeditionInfo, Set_ExpeditionInfo);
            Set_Data(GameData.PurchaseInfo, Set_Purchase);
            Set_Data(GameData.StoreInfo, Set_StoreInfo);
            Set_Data(GameData.ADInfo, Set_ADInfo);
            Set_Data(GameData.ManagerInfo, Set_ManagerInfo);
            Set_Data(GameData.TalkInfo, Set_TalkInfo);
            return 1;
        }
        #endregion
        #endregion

        #region IAD
        public static IAD ADData { get { return instance; } }

        private SortedList<int, SortedList<int, Data_AD>> DicAD = new SortedList<int, SortedList<int, Data_AD>>();

        /// <summary>
        /// IAD 초기화
        /// </summary>
        private void Init_IAD()
        {
        }

        public string Get_Gift(out Data_AD ADData, out bool ADClear)
        {
            ADClear = false;
            string ResultValue = string.Empty;
            ADData = Get_RandGift();

            if (ADData != null)
            {
                bool Save = false;
                int ADValue = 0 == ADData.GoodsValueMax || ADData.GoodsValueMax < ADData.GoodsValueMin ?
                    (int)ADData.GoodsValueMin : UnityEngine.Random.Range((int)ADData.GoodsValueMin, ADData.GoodsValueMax + 1);

                switch (ADData.GoodsType)
                {
                    case E_GoodsType.CollectBoost:
                        ResultValue = ADValue.ToString();
                        Gift_PremiumResource(ADValue);

                        break;

                    case E_GoodsType.NowCollect:

                        IList<Data_Planet> Planets = Get_PlanetList();
                        if (Planets == null) break;

                        BigInteger BigCrystal = 0;
                        for (int i = 0; i < Planets.Count; i++)
                        {
                            Data_Planet PlanetData = Planets[i];
                            if (PlanetData == null) continue;

                            if (!PlanetData.Unlock) continue;

                            int Sec = (int)(ADValue / PlanetData.CollectTimeInterval);

                            BigCrystal += PlanetData.CollectCrystal * Sec;
                        }

                        ResultValue = G_Common.Get_BigIntText(BigCrystal.ToChar());
                        CollectCrystal(BigCrystal);
                        Save = true;
                        break;

                    case E_GoodsType.Cube:
                        ResultValue = ADValue.ToString();
                        UserInfo.UserGoods.Set_AddCube(ADValue);
                        Save = true;
                        break;

                    default:
                        return null;
                }

                if (0 < ConfigData.ADMaxCount)
                {
                    ++UserInfo.UserStore.ADViewCount;

                    if (ConfigData.ADMaxCount <= UserInfo.UserStore.ADViewCount)
                    {
                        UserInfo.UserStore.ADViewCount = 0;
                        UserInfo.UserGoods.Set_AddCube(ConfigData.ADClearCube);
                        ADClear = true;
                        Save = true;
                    }
                }

                if (Save) Save_GoodsData();
            }

            UserInfo.UserStore.IsGiftReady = false;
            StartCoroutine(ref GiftTimer, CO_GiftTimer());

            return ResultValue;
        }

        private Data_AD Get_RandGift()
        {
            int Galaxy = OpenGalaxy;
            if (Galaxy < 1) Galaxy = 1;

            var GiftList = this.GetData_NE(DicAD, Galaxy);

            if (GiftList == null)
                return null;

            float ReadPercent = UnityEngine.Random.Range(0f, 1f);

            for (byte i = 0; i < GiftList.Count; ++i)
            {
                Data_AD GiftData = GiftList.Values[i];

                if (GiftData == null) continue;

                if (GiftData.StartPercent <= ReadPercent && ReadPercent <= GiftData.EndPercent)
                    return GiftData;
            }

            return null;
        }

        private IEnumerator CO_GiftTimer()
        {
            if (UserInfo.UserStore == null)
                yield break;

            if (UserInfo.UserStore.IsGiftReady)
            {
                UserInfo.UserStore.Gift_ElapseSec = 0;
                Gift_TimerUpdate(0, 1);
                yield break;
            }

            float _LastUpdateTime = Time.time;

            Gift_TimerUpdate(ConfigData.ADIntervalSec - UserInfo.UserStore.Gift_ElapseSec,
                UserInfo.UserStore.Gift_ElapseSec / ConfigData.ADIntervalSec);

            while (UserInfo.UserStore.Gift_ElapseSec < ConfigData.ADIntervalSec)
            {
                yield return ScanSec;

                float _RecordTime = Time.time;
                UserInfo.UserStore.Gift_ElapseSec += (_RecordTime - _LastUpdateTime);

                _LastUpdateTime = _RecordTime;

                Gift_TimerUpdate(ConfigData.ADIntervalSec - UserInfo.UserStore.Gift_ElapseSec,
                    UserInfo.UserStore.Gift_ElapseSec / ConfigData.ADIntervalSec);
            }

            UserInfo.UserStore.Gift_ElapseSec = 0;
            UserInfo.UserStore.IsGiftReady = true;
        }

        private void Gift_TimerUpdate(float Sec, float Percent)
        {
            if (Gift_TimerUpdateEvent != null)
                Gift_TimerUpdateEvent(Sec, Percent);
        }

        public Action<float, float> Gift_TimerUpdateEvent { get; set; }

        /// <summary>
        /// 광고 데이터 적용
        /// </summary>
        private void Set_ADInfo(Packet_AD AD)
        {
            try
            {
                var ADList = this.GetData_NE(DicAD, AD.Key_Galaxy);
                if (ADList == null)
                {
                    ADList = new SortedList<int, Data_AD>();
                    DicAD.Add(AD.Key_Galaxy, ADList);
                }

                Data_AD ADData = new Data_AD();
                ADData.Set_Packet_AD(AD);
                this.SetAdd(ADList, (int)ADData.IDX, ADData);
            }
            catch (Exception) { }
        }
        #endregion

        #region IGalaxy
        public static IGalaxy GalaxyData { get { return instance; } }

        private SortedList<int, Data_Galaxy> DicGalaxy = new SortedList<int, Data_Galaxy>();

        private Data_Global Global = new Data_Global();

        /// <summary>
        /// IGalaxy 초기화
        /// </summary>
        private void Init_IGalaxy()
        {
            Global.OnUpdateCollectCrystal = Set_UpdateCollectCrystal;
            Global.OnUpdateCollectTimeInterval = Set_UpdateCollectTimeInterval;
        }

        /// <summary>
        /// 갤럭시 해금 상태 초기화
        /// </summary>
        public void Init_GalaxyState()
        {
            int Galaxy = 1;

            if (Galaxy < 1) return;

            for (int i = 1; i <= Galaxy; ++i)
            {
                Data_Galaxy GalaxyData = Get_Galaxy(i);

                if (GalaxyData == null)
                    continue;

                GalaxyData.Unlock = true;
            }
        }

        /// <summary>
        /// 갤럭시 정보 가져오기
        /// </summary>
        public Data_Galaxy Get_Galaxy(int IDX)
        {
            return this.GetData(DicGalaxy, IDX);
        }

        /// <summary>
        /// 갤럭시 개방 코스트 체크
        /// </summary>
        public bool Get_GalaxyCostCheck(int IDX)
        {
            Data_Galaxy GalaxyData = Get_Galaxy(IDX);

            if (GalaxyData == null)
                return false;

            if (GalaxyData.Unlock)
                return false;

            return GalaxyData.UnlockCost <= UserInfo.UserGoods.Crystal;
        }

        /// <summary>
        /// 갤럭시 개방
        /// </summary>
        public bool Set_GalaxyOpen(int IDX)
        {
            Data_Galaxy GalaxyData = Get_Galaxy(IDX);

            if (Get_GalaxyCostCheck(IDX))
            {
                UserInfo.UserGoods.Crystal -= GalaxyData.UnlockCost;
                GalaxyData.Unlock = true;
                OpenGalaxy = GalaxyData.IDX;
                Save_GalaxyData();
                Save_GoodsData();

                // 세이브
                Req_AutoSaveGameData(delegate { });

                return true;
            }

            return false;
        }

        /// <summary>
        /// 갤럭시 초기화
        /// </summary>
        public bool Set_GalaxyReset()
        {
            foreach (Data_Galaxy GalaxyData in DicGalaxy.Values)
            {
                if (GalaxyData == null) continue;

                GalaxyData.Unlock = false;
            }

            _OpenGalaxy = 1;

            return true;
        }

        /// <summary>
        /// 오픈 되어 있는 갤럭시 번호
        /// </summary>
        public int OpenGalaxy { get { return _OpenGalaxy; }
            private set
            {
                Data_Galaxy Galaxy = Get_Galaxy(value);
                if (Galaxy == null) return;

                if (_OpenGalaxy < value)
                    _OpenGalaxy = value;
            }
        }
        private int _OpenGalaxy = 1;

        /// <summary>
        /// 갤럭시 정보 저장
        /// </summary>
        private void Set_GalaxyInfo(Packet_Galaxy Galaxy)
        {
            try
            {
                Data_Galaxy _Galaxy = new Data_Galaxy();
                _Galaxy.Set_Packet_Galaxy(Galaxy);

                _Galaxy.OnUpdateCollectCrystal = Set_UpdateCollectCrystal;
                _Galaxy.OnUpdateCollectTimeInterval = Set_UpdateCollectTimeInterval;

                this.SetAddChange(DicGalaxy, (int)_Galaxy.IDX, _Galaxy);
            }

            catch (Exception) { }
        }

        /// <summary>
        /// 갤럭시 정보 저장
        /// </summary>
        private void Set_UserGalaxyInfo(Packet_User_Galaxy Galaxy)
        {
            Data_Galaxy _Galaxy = Get_Galaxy(Galaxy.Key_Galaxy);

            if (_Galaxy != null)
            {
                _Galaxy.Set_Packet_User_Galaxy(Galaxy);

                if (_Galaxy.Unlock)
                    OpenGalaxy = _Galaxy.IDX;
            }
        }
        #endregion

        #region IManager
        public static IManager ManagerData { get { return instance; } }

        private SortedList<int, Data_Manager> DicManager = new SortedList<int, Data_Manager>();

        private SortedList<int, Group<Data_Manager>> DicManagerForGalaxy = new SortedList<int, Group<Data_Manager>>();

        private SortedList<int, Data_GlobalManager> DicGlobalManager = new SortedList<int, Data_GlobalManager>();

        private List<Data_Manager> temp_ListOpenManager = new List<Data_Manager>();

        private int temp_OpenManagerGalaxyNumber = -1;

        /// <summary>
        /// IManager 초기화
        /// </summary>
        private void Init_IManager()
        {
        }

        /// <summary>
        /// 매니저 정보 가져오기
        /// </summary>
        public Data_Manager Get_Manager(int IDX)
        {
            return this.GetData(DicManager, IDX);
        }

        /// <summary>
        /// 글로벌매니저 정보 가져오기
        /// </summary>
        public Data_GlobalManager Get_GlobalManager(int IDX)
        {
            return this.GetData(DicGlobalManager, IDX);
        }

        /// <summary>
        /// 오픈된 행성의 기체 리스트 반환
        /// </summary>
        /// <returns></returns>
        public List<Data_Manager> Get_OpenManagerList()
        {
            if (OpenGalaxy < 0) return null;
            if (temp_OpenManagerGalaxyNumber == OpenGalaxy) return temp_ListOpenManager;

            var Planets = Get_OpenPlanetList();
            if (Planets == null) return null;
            if (Planets.Count <= 0) return null;

            temp_ListOpenManager.Clear();

            for (int i = 0; i < Planets.Count; i++)
                temp_ListOpenManager.Add(Planets[i].Manager);

            temp_OpenManagerGalaxyNumber = OpenGalaxy;
            return temp_ListOpenManager;
        }

        /// <summary>
        /// 리스트로 리턴
        /// </summary>
        public IList<Data_Manager> Get_GalaxyManagerList(int IDX)
        {
            if (DicManagerForGalaxy.ContainsKey(IDX))
                return DicManagerForGalaxy[IDX].SortedGroup.Values;
            return null;
        }

        /// <summary>
        /// 글로벌 기체 리스트로 반환
        /// </summary>
        public IList<Data_GlobalManager> Get_GlobalManagerList()
        {
            return DicGlobalManager.Values;
        }

        /// <summary>
        /// 기체 개방 가능 체크
        /// </summary>
        public bool Get_ManagerCostCheck(int IDX, bool IsGlobal = false)
        {
            // 글로벌 기체 검사
            if (IsGlobal)
            {
                Data_GlobalManager ManagerData = Get_GlobalManager(IDX);

                if (ManagerData == null)
                    return false;

                if (ManagerData.Unlock)
                    return false;

                return ManagerData.UnlockCost <= (BigInteger)(int)UserInfo.UserGoods.Cube;
            }

            // 기체 검사
            Data_Manager _ManagerData = Get_Manager(IDX);

            if (_ManagerData == null)
                return false;

            if (_ManagerData.Unlock)
                return false;

            if (_ManagerData.Planet == null)
                return false;

            if (!_ManagerData.Planet.Unlock)
                return false;

            switch (_ManagerData.CostType)
            {
                case E_CostType.Crystal:
                    return _ManagerData.UnlockCost <= UserInfo.UserGoods.Crystal;

                case E_CostType.Cube:
                    int CubeCost = 0;

                    if (!int.TryParse((_ManagerData.UnlockCost).ToString(), out CubeCost))
                        return false;

                    return CubeCost <= UserInfo.UserGoods.Cube;
            }

            return false;
        }

        /// <summary>
        /// 기체 고용 적용
        /// </summary>
        public bool Set_EmployManager(int IDX, bool IsGlobal = false)
        {
            bool IsSuccess = false;

            // 글로벌 기체 검사
            if (IsGlobal)
            {
                Data_GlobalManager ManagerData = Get_GlobalManager(IDX);

                if (ManagerData == null)
                    return false;

                if (ManagerData.Unlock)
                    return false;

                if (ManagerData.UnlockCost <= (BigInteger)(int)UserInfo.UserGoods.Cube)
                {
                    UserInfo.UserGoods.Cube -= int.Parse(ManagerData.UnlockCost.ToString());
                    ManagerData.Unlock = true;
                    ManagerData.ManagerLevel = 1;
                    Set_GlobalInfo(ManagerData);
                    IsSuccess = true;
                }
            }

            // 개별 기체 검사
            else
            {
                Data_Manager ManagerData = Get_Manager(IDX);

                if (ManagerData == null)
                    return false;

                if (ManagerData.Unlock)
                    return false;

                if (ManagerData.Planet == null)
                    return false;

                if (!ManagerData.Planet.Unlock)
                    return false;

                switch (ManagerData.CostType)
                {
                    case E_CostType.Crystal:
                        if (ManagerData.UnlockCost <= UserInfo.UserGoods.Crystal)
                        {
                            UserInfo.UserGoods.Crystal -= ManagerData.UnlockCost;
                            IsSuccess = true;
                        }
                        break;

                    case E_CostType.Cube:
                        int CubeCost = 0;

                        if (!int.TryParse((ManagerData.UnlockCost).ToString(), out CubeCost))
                            return false;

                        if (CubeCost <= UserInfo.UserGoods.Cube)
                        {
                            UserInfo.UserGoods.Cube -= CubeCost;
                            IsSuccess = true;
                        }
                        break;
                }

                if (IsSuccess)
                {
                    ManagerData.Unlock = true;
                    ManagerData.ManagerLevel = 1;
                    IsSuccess = true;
                }
            }

            if (IsSuccess)
            {
                Save_GameData();
                Save_GoodsData();
                return true;
            }

            return false;
        }

        /// <summary>
        /// 기체 레벨업 가능 여부 체크
        /// </summary>
        public bool Get_ReadyLevelUp(int IDX, bool IsGlobal = false)
        {
            // 글로벌 기체 검사
            if (IsGlobal)
            {
                Data_GlobalManager ManagerData = Get_GlobalManager(IDX);

                if (ManagerData == null)
                    return false;

                if (!ManagerData.Unlock)
                    return false;

                if (ManagerData.MaxLevel <= ManagerData.ManagerLevel)
                    return false;

                return ManagerData.LevelUpCost <= (BigInteger)(int)UserInfo.UserGoods.Cube;
            }

            // 기체 검사
            Data_Manager _ManagerData = Get_Manager(IDX);

            if (_ManagerData == null)
                return false;

            if (!_ManagerData.Unlock)
                return false;

            if (_ManagerData.MaxLevel <= _ManagerData.ManagerLevel)
                return false;

            switch (_ManagerData.LevelUpCostType)
            {
                case E_CostType.Crystal:
                    return _ManagerData.LevelUpCost <= UserInfo.UserGoods.Crystal;

                case E_CostType.Gas:
                    return _ManagerData.LevelUpCost <= UserInfo.UserGoods.Gas;

                case E_CostType.Cube:
                    int CubeCost = 0;

                    if (!int.TryParse((_ManagerData.LevelUpCost).ToString(), out CubeCost))
                        return false;

                    return CubeCost <= UserInfo.UserGoods.Cube;
            }

            return false;
        }

        /// <summary>
        /// 기체 레벨업 적용
        /// </summary>
        public bool Set_LavelUpManager(int IDX, bool IsGlobal = false)
        {
            bool IsSuccess = false;

            Data_ManagerInfo _ManagerData;
            // 글로벌 기체 검사
            if (IsGlobal)
            {
                Data_GlobalManager ManagerData = Get_GlobalManager(IDX);

                if (ManagerData == null)
                    return false;

                if (!ManagerData.Unlock)
                    return false;

                if (ManagerData.MaxLevel <= ManagerData.ManagerLevel)
                    return false;

                _ManagerData = ManagerData;

                if (ManagerData.LevelUpCost <= (BigInteger)(int)UserInfo.UserGoods.Cube)
                {
                    UserInfo.UserGoods.Cube -= int.Parse(ManagerData.LevelUpCost.ToString());
                    ManagerData.ManagerLevel += 1;
                    Set_GlobalInfo(ManagerData);
                    IsSuccess = true;
                }
            }

            // 개별 기체 검사
            else
            {
                Data_Manager ManagerData = Get_Manager(IDX);

                if (ManagerData == null)
                    return false;

                if (!ManagerData.Unlock)
                    return false;

                if (ManagerData.MaxLevel <= ManagerData.ManagerLevel)
                    return false;

                _ManagerData = ManagerData;

                switch (ManagerData.LevelUpCostType)
                {
                    case E_CostType.Crystal:
                        if (ManagerData.LevelUpCost <= UserInfo.UserGoods.Crystal)
                        {
                            UserInfo.UserGoods.Crystal -= ManagerData.LevelUpCost;
                            IsSuccess = true;
                        }
                        break;

                    case E_CostType.Gas:
                        if (ManagerData.LevelUpCost <= UserInfo.UserGoods.Gas)
                        {
                            UserInfo.UserGoods.Gas -= ManagerData.LevelUpCost;
                            IsSuccess = true;
                        }
                        break;

                    case E_CostType.Cube:
                        int CubeCost = 0;

                        if (!int.TryParse((ManagerData.LevelUpCost).ToString(), out CubeCost))
                            return false;

                        if (CubeCost <= UserInfo.UserGoods.Cube)
                        {
                            UserInfo.UserGoods.Cube -= CubeCost;
                            IsSuccess = true;
                        }
                        break;
                }

                if (IsSuccess && ManagerData != null)
                {
                    ManagerData.ManagerLevel++;
                }
            }

            if (IsSuccess)
            {
                if (0 < _ManagerData.MaxLevel && _ManagerData.MaxLevel <= _ManagerData.ManagerLevel)
                    Req_AutoSaveGameData((_result, _code) => { });

                else if (_ManagerData.ManagerLevel % 5 == 0)
                    Req_AutoSaveGameData((_result, _code) => { });

                Save_GameData();
                Save_GoodsData();
            }

            return IsSuccess;
        }

        /// <summary>
        /// 기체 초기화
        /// </summary>
        public bool Set_ManagerReset()
        {
            for (int i = 0; i < DicManager.Count; ++i)
            {
                Data_Manager UseManager = DicManager.Values[i];

                if (UseManager == null) continue;
                UseManager.Reset();
            }

            return true;
        }

        public void Set_BodyTouch()
        {
            UserInfo.User_Character.Set_AddBodyCount(1);

            if (200 <= UserInfo.User_Character.Touch_Body)
                Set_AchieveClear(E_AchieveType.BodyTouch, 200);

            if (1000 <= UserInfo.User_Character.Touch_Body)
                Set_AchieveClear(E_AchieveType.BodyTouch, 1000);

            if (UserInfo.User_Character.Touch_Body % 50 == 0)
                Set_LeaderBoardRecord(E_BoardType.TotalTouch, (int)Touch_Position.Body, UserData.UserInfo.User_Character.Touch_Body);
        }

        public void Set_BreastTouch()
        {
            UserInfo.User_Character.Set_AddBreastCount(1);

            if (200 <= UserInfo.User_Character.Touch_Breast)
                Set_AchieveClear(E_AchieveType.BreastTouch, 200);

            if (1000 <= UserInfo.User_Character.Touch_Breast)
                Set_AchieveClear(E_AchieveType.BreastTouch, 1000);

            if (UserInfo.User_Character.Touch_Breast % 50 == 0)
                Set_LeaderBoardRecord(E_BoardType.TotalTouch, (int)Touch_Position.Breast, UserData.UserInfo.User_Character.Touch_Breast);
        }

        public void Set_FaceTouch()
        {
            UserInfo.User_Character.Set_AddFaceCount(1);

            if (200 <= UserInfo.User_Character.Touch_Face)
                Set_AchieveClear(E_AchieveType.FaceTouch, 200);

            if (1000 <= UserInfo.User_Character.Touch_Face)
                Set_AchieveClear(E_AchieveType.FaceTouch, 1000);

            if (UserInfo.User_Character.Touch_Face % 50 == 0)
                Set_LeaderBoardRecord(E_BoardType.TotalTouch, (int)Touch_Position.Face, UserData.UserInfo.User_Character.Touch_Face);
        }

        public void Set_HeadTouch()
        {
            UserInfo.User_Character.Set_AddHeadCount(1);

            if (200 <= UserInfo.User_Character.Touch_Head)
                Set_AchieveClear(E_AchieveType.HeadTouch, 200);

            if (1000 <= UserInfo.User_Character.Touch_Head)
                Set_AchieveClear(E_AchieveType.HeadTouch, 1000);

            if (UserInfo.User_Character.Touch_Head % 50 == 0)
                Set_LeaderBoardRecord(E_BoardType.TotalTouch, (int)Touch_Position.Head, UserData.UserInfo.User_Character.Touch_Head);
        }

        /// <summary>
        /// 글로벌기체 정보 저장
        /// </summary>
        private void Set_GlobalInfo(Data_GlobalManager ManagerInfo)
        {
            if (!ManagerInfo.Unlock) return;

            switch ((int)ManagerInfo.IDX)
            {
                case 10000:
                    Global.CollectTime = (float)ManagerInfo.SkillPercent;
                    break;

                case 10001:
                    Global.CollectCrystal = (float)ManagerInfo.SkillPercent;
                    break;

                case 10002:
                    Global.CollectGas = (float)ManagerInfo.SkillPercent;
                    break;

                case 10003:
                    Global.CollectHighmineral = (float)ManagerInfo.SkillPercent;
                    break;
            }
        }

        /// <summary>
        /// 기체 정보 저장
        /// </summary>
        private void Set_ManagerInfo(Packet_Manager Manager)
        {
            try
            {
                // IDX가 10000 미만이면 개별기체
                if (Manager.IDX < 10000)
                {
                    Data_Manager ManagerData = new Data_Manager();
                    ManagerData.Set_Packet_Manager(Manager, Get_Planet);

                    ManagerData.OnAchieveUnlock = delegate (int IDX, int Key)
                      {
                          Set_AchieveClear(E_AchieveType.MasterOfManager, Key, () =>
                          {
                              var ManagerList = Get_GalaxyManagerList(Key);
                              if (!this.ICollectionCheck(ManagerList)) return false;

                              for (int i = 0; i < ManagerList.Count; i++)
                              {
                                  if (ManagerList[i] == null) continue;
                                  if (!ManagerList[i].Unlock) return false;
                              }

                              return true;
                          });
                      };

                    ManagerData.OnAchieveLv = (Key, Lv, MaxLv, TopLv) =>
                    {
                        Set_LeaderBoardRecord(E_BoardType.ManagerLv, Key, TopLv);
                    };

                    ManagerData.OnHeartFull = delegate (int Key)
                    {
                        Set_AchieveClear(E_AchieveType.ManagerHeartFull, Key);
                    };

                    if (ManagerData.Planet == null)
                        return;

                    this.SetAdd(DicManager, (int)ManagerData.IDX, ManagerData);

                    int Key_Galaxy = (int)ManagerData.Planet.Key_Galaxy;
                    var GroupManager = this.GetData_NE(DicManagerForGalaxy, Key_Galaxy);

                    if (GroupManager == null)
                    {
                        GroupManager = new Group<Data_Manager>();
                        GroupManager.GroupKey = Key_Galaxy;
                        this.SetAdd(DicManagerForGalaxy, Key_Galaxy, GroupManager);
                    }

                    this.SetAddChange(GroupManager.SortedGroup, (int)ManagerData.IDX, ManagerData);
                }

                // 글로벌기체
                else
                {
                    Data_GlobalManager ManagerData = new Data_GlobalManager();
                    ManagerData.Set_Packet_Manager(Manager, Get_Planet);

                    ManagerData.OnAchieveLv = delegate (int Key, int Lv, int MaxLv, int TopLv)
                    {
                        Set_LeaderBoardRecord(E_BoardType.ManagerLv, Key, TopLv);

                        if (TopLv < 15) return;

                        Set_AchieveClear(E_AchieveType.ManagerLv15, Key, null);
                    };

                    ManagerData.OnHeartFull = delegate (int Key)
                    {
                        Set_AchieveClear(E_AchieveType.ManagerHeartFull, Key);
                    };

                    this.SetAdd(DicGlobalManager, (int)ManagerData.IDX, ManagerData);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// 기체 정보 저장
        /// </summary>
        private void Set_UserManagerInfo(Packet_User_GameInfo GameInfo)
        {
            Data_Manager Manager = Get_Manager(GameInfo.Key_Manager);
            if (Manager != null)
                Manager.Set_Packet_GameInfo(GameInfo);
        }

        /// <summary>
        /// 글로벌기체 정보 저장
        /// </summary>
        private void Set_UserGlobalManagerInfo(Packet_User_GameInfo GameInfo)
        {
            Data_GlobalManager ManagerInfo = Get_GlobalManager(GameInfo.Key_Manager);
            if (ManagerInfo != null)
            {
                ManagerInfo.Set_Packet_GameInfo(GameInfo);
                Set_GlobalInfo(ManagerInfo);
            }
        }
        #endregion

        #region IPlanet
        public static IPlanet PlanetData { get { return instance; } }

        private WaitForSeconds _wfs = new WaitForSeconds(0.025f);

        private IEnumerator CollectCrystal_MinSec;

        private WaitForSeconds _Collect_MinSec = new WaitForSeconds(1f);

        private SortedList<int, Data_Planet> DicPlanet = new SortedList<int, Data_Planet>();

        private SortedList<int, Group<Data_Planet>> DicPlanetForGalaxy = new SortedList<int, Group<Data_Planet>>();
        private SortedList<int, Group<Group<Achievement>>> DicAchievementForGalaxy = new SortedList<int, Group<Group<Achievement>>>();

        private List<Data_Planet> temp_ListOpenPlanet = new List<Data_Planet>();

        private int temp_OpenPlanetGalaxyNumber = -1;

        /// <summary>
        /// 행성 모습 모델링 정보
        /// </summary>
        private SortedList<int, Planet_Form> DicPlanetForm = new SortedList<int, Planet_Form>();

        /// <summary>
        /// 1초 이하 간격으로 채굴하는 행성
        /// </summary>
        private SortedList<int, Data_Planet> Dic1SecCollect = new SortedList<int, Data_Planet>();

        /// <summary>
        /// 1초 단위 채굴량
        /// </summary>
        private BigInteger CollectCrystal_1Sec = 0;

        /// <summary>
        /// Iplanet 초기화
        /// </summary>
        private void Init_IPlanet()
        {
        }

        /// <summary>
        /// 행성 정보 가져오기
        /// </summary>
        public Data_Planet Get_Planet(int IDX)
        {
            return this.GetData(DicPlanet, IDX);
        }

        /// <summary>
        /// 행성을 리스트로 반환
        /// </summary>
        public IList<Data_Planet> Get_PlanetList()
        {
            return DicPlanet.Values;
        }

        /// <summary>
        /// 오픈된 행성 반환
        /// </summary>
        public List<Data_Planet> Get_OpenPlanetList()
        {
            if (OpenGalaxy < 0) return null;
            if (temp_OpenPlanetGalaxyNumber == OpenGalaxy) return temp_ListOpenPlanet;

            temp_ListOpenPlanet.Clear();

            for (int i = 0; i <= OpenGalaxy; i++)
            {
                if (!DicPlanetForGalaxy.ContainsKey(i)) continue;

                Group<Data_Planet> PlanetGroup = Get_GroupPlanetInfo(i);

                if (PlanetGroup == null) continue;

                for (int z = 0; z < PlanetGroup.SortedGroup.Values.Count; z++)
                    temp_ListOpenPlanet.Add(PlanetGroup.SortedGroup.Values[z]);
            }

            temp_OpenPlanetGalaxyNumber = OpenGalaxy;
            return temp_ListOpenPlanet;   // 해금된 행성
        }

        /// <summary>
        /// 리스트로 리턴
        /// </summary>
        public IList<Data_Planet> Get_GalaxyPlanetList(int IDX)
        {
            if (DicPlanetForGalaxy.ContainsKey(IDX))
                return DicPlanetForGalaxy[IDX].SortedGroup.Values;
            return null;
        }

        /// <summary>
        /// 행성 개방 가능 체크
        /// </summary>
        public bool Get_PlanetCostCheck(int IDX)
        {
            Data_Planet PlanetData = Get_Planet(IDX);

            if (PlanetData == null)
                return false;

            if (PlanetData.Unlock)
                return false;

            return PlanetData.UnlockCost <= UserInfo.UserGoods.Crystal;
        }

        /// <summary>
        /// 행성 개방 적용
        /// </summary>
        public bool Set_BuyPlanet(int IDX)
        {
            Data_Planet PlanetData = Get_Planet(IDX);

            if (Get_PlanetCostCheck(IDX))
            {
                UserInfo.UserGoods.Crystal -= PlanetData.UnlockCost;
                PlanetData.Unlock = true;
                PlanetData.PlanetLevel = 1;
                Save_GameData();
                Save_GoodsData();

                return true;
            }
            return false;
        }

        /// <summary>
        /// 행성 레벨업 (연속 레벨 업)
        /// </summary>
        public E_PlanetLevelUpResult Set_LevelUpPlanet(int IDX)
        {
            E_PlanetLevelUpResult Result = Set_LevelUpPlanet_Loop(IDX);

            if (Result == E_PlanetLevelUpResult.Success)
                Set_LevelUpPlanet_Save();

            return Result;
        }

        /// <summary>
        /// 행성 레벨업
        /// </summary>
        public E_PlanetLevelUpResult Set_LevelUpPlanet_Loop(int IDX)
        {
            Data_Planet PlanetData = Get_Planet(IDX);

            if (PlanetData == null)
                return E_PlanetLevelUpResult.NotExistPlanet;

            if (!PlanetData.Unlock)
                return E_PlanetLevelUpResult.LockPlanet;

            if (0 < PlanetData.MaxUpgradCount && PlanetData.MaxUpgradCount <= PlanetData.PlanetLevel)
                return E_PlanetLevelUpResult.MaxLevel;

            if (!PlanetData.Manager.Unlock && 50 <= PlanetData.PlanetLevel)
                return E_PlanetLevelUpResult.LockManager;

            if (PlanetData.Manager.Unlock && PlanetData.Manager.ManagerLevel * 100 <= PlanetData.PlanetLevel)
                return E_PlanetLevelUpResult.OutOfManagerLv;

            if (PlanetData.UpgradeCost <= UserInfo.UserGoods.Crystal)
            {
                UserInfo.UserGoods.Crystal -= PlanetData.UpgradeCost;
                PlanetData.PlanetLevel += 1;

                if (0 < PlanetData.MaxUpgradCount && PlanetData.MaxUpgradCount <= PlanetData.PlanetLevel)
                    Req_AutoSaveGameData((_result, _code) => { });

                else if (PlanetData.PlanetLevel % 50 == 0)
                    Req_AutoSaveGameData((_result, _code) => { });

                return E_PlanetLevelUpResult.Success;
            }

            return E_PlanetLevelUpResult.OutOfCrystal;
        }

        /// <summary>
        /// 레벨업 저장
        /// </summary>
        public void Set_LevelUpPlanet_Save()
        {
            Save_GameData();
            Save_GoodsData();
        }

        /// <summary>
        /// 프리미엄 행성 레벨업
        /// </summary>
        public bool Set_AdvantageLevelUpPlanet(int IDX)
        {
            Data_Planet PlanetData = Get_Planet(IDX);

            if (PlanetData == null)
                return false;

            if (PlanetData.Get_AdvantageLevelUpAble())
            {
                PlanetData.AdvantageLevel += 1;
                Save_GameData();
                return true;
            }
            return false;
        }

        /// <summary>
        /// 행성 모습 모델링 정보 입력
        /// </summary>
        public void Set_AddPlanetForm(Planet_Form PlanetForm)
        {
            this.SetAdd(DicPlanetForm, PlanetForm.PlanetID, PlanetForm);
        }

        /// <summary>
        /// 행성 모습 모델링 정보 리턴
        /// </summary>
        public Planet_Form Get_PlanetForm(int IDX)
        {
            return this.GetData(DicPlanetForm, IDX);
        }

        /// <summary>
        /// 정기적 광물채굴 워크 시작
        /// </summary>
        public void Set_CollectCrystal(Data_Planet PlanetData)
        {
            if (PlanetData != null)
                StartCoroutine(ref PlanetData.CollectWork, CO_CollectCrystal(PlanetData));
        }

        /// <summary>
        /// 1초 단위의 정기적 광물채굴 워크 시작
        /// </summary>
        public void Set_CollectCrystal_MinSec()
        {
            StartCoroutine(ref CollectCrystal_MinSec, CO_CollectCrystal_MinSec());
        }

        /// <summary>
        /// 행성 초기화
        /// </summary>
        public bool Set_PlanetReset()
        {
            CollectCrystal_1Sec = 0;
            Dic1SecCollect.Clear();

            for (int i = 0; i < DicPlanet.Count; ++i)
            {
                Data_Planet UsePlanet = DicPlanet.Values[i];

                if (UsePlanet == null) continue;

                StopCoroutine(ref UsePlanet.CollectWork);
                UsePlanet.Reset();
                temp_OpenPlanetGalaxyNumber = -1;
            }

            return true;
        }

        private Group<Data_Planet> Get_GroupPlanetInfo(int IDX)
        {
            return this.GetData(DicPlanetForGalaxy, IDX);
        }

        private bool Set_PlanetMinSec(Data_Planet PlanetData)
        {
            if (PlanetData == null) return false;
            if (PlanetData.Manager == null) return false;

            if (!PlanetData.Manager.Unlock)
                return false;

            if (Dic1SecCollect.ContainsKey(PlanetData.IDX))
            {
                if (1 < PlanetData.CollectTimeInterval)
                {
                    Dic1SecCollect.Remove(PlanetData.IDX);
                    Set_CollectCrystal(PlanetData);
                }

                return true;
            }

            else
            {
                if (1 < PlanetData.CollectTimeInterval)
                    return false;

                Dic1SecCollect.Add(PlanetData.IDX, PlanetData);
            }

            return true;
        }

        private void Set_UpdateMinSec()
        {
            BigInteger Value = 0;

            for (int i = 0; i < Dic1SecCollect.Count; ++i)
            {
                Data_Planet SK_Planet = Dic1SecCollect.Values[i];
                if (SK_Planet == null) continue;

                Value += SK_Planet.CollectCrystal;
            }

            CollectCrystal_1Sec = Value;
        }

        private void Set_UpdateCollectCrystal()
        {
            var Planets = Get_PlanetList();
            if (Planets == null) return;

            for (int i = 0; i < Planets.Count; ++i)
            {
                Data_Planet PlanetData = Planets[i];
                if (PlanetData == null) continue;

                if(!PlanetData.Unlock)
                    continue;

                PlanetData.UpdateCollectCrystal();
            }
        }

        private void Set_UpdateCollectTimeInterval()
        {
            var Planets = Get_PlanetList();
            if (Planets == null) return;

            for (int i = 0; i < Planets.Count; ++i)
            {
                Data_Planet PlanetData = Planets[i];
                if (PlanetData == null) continue;

                if (!PlanetData.Unlock)
                    continue;

                PlanetData.UpdateCollectTimeInterval();
                PlanetData.UpdateCollectCrystal();
            }
        }

        private IEnumerator CO_CollectCrystal(Data_Planet PlanetData)
        {
            if (PlanetData.OnCollectWorkEvent != null)
                PlanetData.OnCollectWorkEvent(true);

            WaitForSeconds _IntervalWait = _wfs;
            float LastInterval = 0;

            do
            {
                float _StartTime = 0 < PlanetData.PT_ElapseSec ? Time.time - PlanetData.PT_ElapseSec : Time.time;

                // 1초보다 기체가 빠를 때
                if (PlanetData.CollectTimeInterval <= 1)
                {
                    // 시간 간격이 1초보다 빠를때마다 가이지가 차오르는 간격이 더 깨지지않도록 일정하게 유지해준다. 행성 자체 대기시간을 조정하는게 아님
                    if (LastInterval != PlanetData.CollectTimeInterval)
                    {
                        // 인터벌 대기시간을 변경해주고, LastInterval 인자값도 갱신해준다.
                        _IntervalWait = new WaitForSeconds(PlanetData.CollectTimeInterval);
                        LastInterval = PlanetData.CollectTimeInterval;

                        // 인터벌이 변경되었으니 게이지를 끝까지 채운다. 
                        if (PlanetData.OnGuageUpdateEvent != null) PlanetData.OnGuageUpdateEvent(1);

                        // 타이머 초기화
                        PlanetData.PT_ElapseSec = 0;
                    }

                    if (PlanetData.OnCollectTimer != null) PlanetData.OnCollectTimer();

                    if (PlanetData.Manager != null && PlanetData.Manager.Unlock)
                        yield break;

                    // 행성 자체 대기 타이머
                    yield return _IntervalWait;
                }
                else
                {
                    bool _Boost = PlanetData.IsStore_PlanetBoost;
                    bool _WormHole = PlanetData.Galaxy.IsStore_4000x;
                    float _OffSet = 0;

                    float _CollectInterval = PlanetData.CollectTimeInterval;

                    float _OldTime = 0;
                    float _NowTime = Time.time;

                    while (PlanetData.PT_ElapseSec < _CollectInterval)
                    {
                        _OldTime = _NowTime;
                        _NowTime = Time.time;
                        _CollectInterval = PlanetData.CollectTimeInterval;

                        // Boost 구매시 연산
                        if (_Boost && !PlanetData.IsStore_PlanetBoost)
                        {
                            _OffSet = PlanetData.PT_ElapseSec / PlanetData.BoostValue;
                            PlanetData.PT_ElapseSec = _OffSet;
                            _Boost = false;
                        }
                        else if (!_Boost && PlanetData.IsStore_PlanetBoost)
                        {
                            _OffSet = PlanetData.PT_ElapseSec * PlanetData.BoostValue;
                            PlanetData.PT_ElapseSec = _OffSet;
                            _Boost = true;
                        }

                        // Worm Hole 구매시 연산
                        if (_WormHole && !PlanetData.Galaxy.IsStore_4000x)
                        {
                            _OffSet = PlanetData.PT_ElapseSec / 0.7f;
                            PlanetData.PT_ElapseSec = _OffSet;
                            _WormHole = false;
                        }
                        else if (!_WormHole && PlanetData.Galaxy.IsStore_4000x)
                        {
                            _OffSet = PlanetData.PT_ElapseSec * 0.7f;
                            PlanetData.PT_ElapseSec = _OffSet;
                            _WormHole = true;
                        }

                        PlanetData.PT_ElapseSec += _NowTime - _OldTime;

                        if (PlanetData.OnGuageUpdateEvent != null) PlanetData.OnGuageUpdateEvent(PlanetData.PT_ElapseSec / _CollectInterval);
                        if (PlanetData.OnCollectTimer != null) PlanetData.OnCollectTimer();

                        yield return _wfs;
                    }

                    PlanetData.PT_ElapseSec = 0;
                }

                CollectCrystal(PlanetData.CollectCrystal);

                if (PlanetData.OnDistributionEvent != null) PlanetData.OnDistributionEvent(true);
            }
            while (PlanetData.Manager.Unlock);

            if (PlanetData.OnCollectWorkEvent != null)
                PlanetData.OnCollectWorkEvent(false);
        }

        private IEnumerator CO_CollectCrystal_MinSec()
        {
            float _RecordTime = Time.time;
            float _ElapseTime = 0;
            float _NowTime = _ElapseTime;

            while (true)
            {
                yield return _Collect_MinSec;

                if (0 < CollectCrystal_1Sec)
                    CollectCrystal(CollectCrystal_1Sec);

                _NowTime = Time.time;
                _ElapseTime = _NowTime - _RecordTime;
                _RecordTime = _NowTime;

                for (int i = 0; i < Dic1SecCollect.Count; ++i)
                {
                    Data_Planet PlanetData = Dic1SecCollect.Values[i];
                    if (PlanetData == null) continue;

                    if (1 < PlanetData.CollectTimeInterval_Origin)
                    {
                        PlanetData.PT_ElapseSec += _ElapseTime;

                        if (PlanetData.CollectTimeInterval_Origin < PlanetData.PT_ElapseSec)
                            PlanetData.PT_ElapseSec = 0;
                    }

                    else PlanetData.PT_ElapseSec = 0;

                    if (PlanetData.OnGuageUpdateEvent != null) PlanetData.OnGuageUpdateEvent(1);
                    if (PlanetData.OnCollectTimer != null) PlanetData.OnCollectTimer();
                    if (PlanetData.OnDistributionEvent != null) PlanetData.OnDistributionEvent(true);
                }
            }
        }

        /// <summary>
        /// 행성 정보 저장
        /// </summary>
        private void Set_PlanetInfo(Packet_Planet Planet)
        {
            try
            {
                Data_Planet PlanetData = new Data_Planet();
                PlanetData.Set_Packet_Planet(Planet, Get_Galaxy);
                PlanetData.Global = Global;

                PlanetData.OnSetCollectMinSec = Set_PlanetMinSec;
                PlanetData.OnUpdateMinSec = Set_UpdateMinSec;

                PlanetData.OnAchieveUnlock = delegate (int Key)
                {
                    var Achieve = Get_Achieve(E_AchieveType.MasterOfPlanet, Key);
                    if (Achieve == null)
                        return;

                    var UserAchieve = Get_UserAchieve(Achieve.IDX);
                    if (UserAchieve.IsClear && UserAchieve.AckedClear)
                        return;

                    var GalaxyList = Get_GalaxyPlanetList(Key);
                    if (!this.ICollectionCheck(GalaxyList)) return;

                    for (int i = 0; i < GalaxyList.Count; i++)
                    {
                        if (GalaxyList[i] == null) continue;
                        if (!GalaxyList[i].Unlock) return;
                    }

                    Set_AchieveClear(Achieve, UserAchieve);
                };

                PlanetData.OnAchieveLv = delegate (int Key, int Lv, int MaxLv, int TopLv)
                {
                    if (TopLv < 999) return;

                    Set_AchieveClear(E_AchieveType.PlanetLv999, Key);
                };

                this.SetAdd(DicPlanet, (int)PlanetData.IDX, PlanetData);

                int Key_Galaxy = (int)PlanetData.Key_Galaxy;
                var GroupPlanet = this.GetData_NE(DicPlanetForGalaxy, Key_Galaxy);

                if (GroupPlanet == null)
                {
                    GroupPlanet = new Group<Data_Planet>();
                    GroupPlanet.GroupKey = Key_Galaxy;
                    this.SetAdd(DicPlanetForGalaxy, Key_Galaxy, GroupPlanet);
                }

                this.SetAddChange(GroupPlanet.SortedGroup, (int)PlanetData.IDX, PlanetData);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// 행성 정보 저장
        /// </summary>
        private void Set_UserPlanetInfo(Packet_User_GameInfo GameInfo)
        {
            Data_Planet Planet = Get_Planet(GameInfo.Key_Planet);
            if (Planet != null)
                Planet.Set_Packet_GameInfo(GameInfo);
        }
        #endregion

        #region IQuest
        public static IQuest QuestData { get { return instance; } }

        private SortedList<int, Data_Expedition> DicExpedition = new SortedList<int, Data_Expedition>();

        /// <summary>
        /// IQuest 초기화
        /// </summary>
        public void Init_IQuest()
        {
            ExpeditionData = new User_Expedition();
        }

        /// <summary>
        /// 모험 정보 가져오기
        /// </summary>
        public Data_Expedition Get_Expedition(int IDX)
        {
            return this.GetData(DicExpedition, IDX);
        }

        /// <summary>
        /// 모험을 리스트로 반환
        /// </summary>
        public IList<Data_Expedition> Get_ExpeditionList()
        {
            return DicExpedition.Values;
        }

        /// <summary>
        /// 모험 초기화
        /// </summary>
        public void Set_ExpeditionReset()
        {
            ExpeditionData.Key_Expedition = 0;
            ExpeditionData.StartTime = 0;
        }

        public string Set_ExpeditionClear(Data_Expedition Expedition)
        {
            if (Expedition == null) return string.Empty;
            if (ExpeditionData.Key_Expedition == 0) return string.Empty;

            long NowTicks = DateTime.Now.Ticks;

            if (NowTicks < (ExpeditionData.StartTime + Expedition.DelayTicks))
                return string.Empty;

            string ResultString = string.Empty;

            switch (Expedition.CostType)
            {
                case E_CostType.Cube:
                    ResultString = ExpeditionData.ResultValue.ToString();
                    UserInfo.UserGoods.Set_AddCube((int)ExpeditionData.ResultValue);
                    break;

                case E_CostType.Crystal:
                    BigInteger Value = Get_TimeCrystal_GlobalOnly(Get_PlanetList(), (int)ExpeditionData.ResultValue);
                    ResultString = G_Common.Get_BigIntText(Value.ToChar());
                    break;
            }

            Set_ExpeditionReset();

            Save_Quest();
            Save_GoodsData();
            return ResultString;
        }

        /// <summary>
        /// 모험 정보
        /// </summary>
        public User_Expedition ExpeditionData { get; private set; }

        /// <summary>
        /// 모험 정보 저장
        /// </summary>
        private void Set_ExpeditionInfo(Packet_Expedition Expedition)
        {
            try
            {
                Data_Expedition ExpeditionInfo = new Data_Expedition();
                ExpeditionInfo.Set_Packet_Expedition(Expedition);
                this.SetAddChange(DicExpedition, (int)ExpeditionInfo.IDX, ExpeditionInfo);
            }
            catch (Exception) { }
        }
        #endregion

        #region ISocial
        public static ISocial SocialData { get { return instance; } }

        /// <summary>
        /// IAchieve 초기화
        /// </summary>
        private void Init_IAchieve()
        {
        }

        /// <summary>
        /// 업적 해제 적용
        /// </summary>
        public bool Clear_Achieve()
        {
            if(!this.ICollectionCheck(DicAchieve))
                return true;

            foreach (var AchieveGroup in DicAchieve.Values)
            {
                if (AchieveGroup == null) continue;
                if (!this.ICollectionCheck(AchieveGroup)) continue;

                for (int i = 0; i < AchieveGroup.Count; i++)
                {
                    if (AchieveGroup.Values[i] == null) continue;

                    PlatformManager.Platform.ProgressAchievement(Get_AchieveTag(AchieveGroup.Values[i]), 0);
                }
            }

            return true;
        }

        /// <summary>
        /// 업적 정보 가져오기
        /// </summary>
        public Data_Achieve Get_Achieve(E_AchieveType AchieveType, int Key_Target)
        {
            var AchieveGroup = this.GetData(DicAchieve, AchieveType);
            if (AchieveGroup == null) return null;

            return this.GetData(AchieveGroup, Key_Target);
        }

        /// <summary>
        /// 리더보드 정보 가져오기
        /// </summary>
        public Data_LeaderBoard Get_LeaderBoard(E_BoardType BoardType, int Key_Target)
        {
            var Group = this.GetData(DicLeaderBoard, BoardType);
            if (Group == null) return null;

            return this.GetData(Group, Key_Target);
        }

        /// <summary>
        /// 리더보드 점수 등록
        /// </summary>
        public void Set_LeaderBoardRecord(E_BoardType BoardType, int Key_Target, long Score)
        {
            var LeaderData = Get_LeaderBoard(BoardType, Key_Target);
            if (LeaderData != null)
                PlatformManager.instance.PostToLeaderboard(Score, Get_LeaderBoardTag(LeaderData));
        }
        #endregion

        #region Field
        private SortedList<PM_Data.E_AchieveType, SortedList<int, Data_Achieve>> DicAchieve = new SortedList<E_AchieveType, SortedList<int, Data_Achieve>>();

        private SortedList<PM_Data.E_BoardType, SortedList<int, Data_LeaderBoard>> DicLeaderBoard = new SortedList<E_BoardType, SortedList<int, Data_LeaderBoard>>();

        private SortedList<int, User_Achieve> DicUserAchieve = new SortedList<int, User_Achieve>();
        #endregion

        #region Method
        /// <summary>
        /// 유저 업적 리턴
        /// </summary>
        private User_Achieve Get_UserAchieve(int Key)
        {
            User_Achieve Achieve = this.GetData_NE(DicUserAchieve, Key);

            if(Achieve == null)
            {
                Achieve = new User_Achieve();
                Achieve.Key_Achieve = Key;
                DicUserAchieve.Add(Key, Achieve);
            }

            return Achieve;
        }

        /// <summary>
        /// 업적의 플랫폼 태그를 가져옵니다
        /// </summary>
        private string Get_AchieveTag(Data_Achieve Achieve)
        {
            switch (Application.platform)
            {
                case RuntimePlatform.IPhonePlayer:
                case RuntimePlatform.OSXPlayer:
                case RuntimePlatform.OSXDashboardPlayer:
                    return Achieve.Tag_GameCenter;

                default:
                    return Achieve.Tag_GooglePlay;
            }
        }

        /// <summary>
        /// 리더보드의 플랫폼 태그를 가져옵니다
        /// </summary>
        private string Get_LeaderBoardTag(Data_LeaderBoard LeaderBoard)
        {
            switch (Application.platform)
            {
                case RuntimePlatform.IPhonePlayer:
                case RuntimePlatform.OSXPlayer:
                case RuntimePlatform.OSXDashboardPlayer:
                    return LeaderBoard.Tag_GameCenter;

                default:
                    return LeaderBoard.Tag_GooglePlay;
            }
        }

        /// <summary>
        /// 업적 해제를 적용합니다
        /// </summary>
        private void Set_AchieveClear(PM_Data.E_AchieveType AchieveType, int KeyTarget, Func<bool> MiddleCheck = null)
        {
            var Achieve = Get_Achieve(AchieveType, KeyTarget);
            if (Achieve == null)
                return;

            var UserAchieve = Get_UserAchieve(Achieve.IDX);
            if (UserAchieve.IsClear && UserAchieve.AckedClear)
                return;

            if (MiddleCheck != null && !MiddleCheck())
                return;

            Set_AchieveClear(Achieve, UserAchieve);
        }

        private void Set_AchieveClear(Data_Achieve _Achieve, User_Achieve _UserAchieve)
        {
            if (_Achieve == null || _UserAchieve == null)
                return;

            if(!_UserAchieve.AckedClear)
            {
                PlatformManager.Platform.ClearAchievement(Get_AchieveTag(_Achieve), (result) =>
                {
                    if (!result)
                        return;

                    if (_UserAchieve.AckedClear)
                        return;

                    _UserAchieve.AckedClear = true;

                    if (!_UserAchieve.IsClear)
                    {
                        _UserAchieve.IsClear = true;
                        UserInfo.UserGoods.Set_AddCube(_Achieve.CubeCount);
                        Save_Achieve();
                        Save_GoodsData();

                        // 큐브 팝업 액션
                        if (AddCubeAction != null) AddCubeAction();
                    }

                    else Save_Achieve();
                });
            }

            else if (!_UserAchieve.IsClear)
            {
                _UserAchieve.IsClear = true;
                UserInfo.UserGoods.Set_AddCube(_Achieve.CubeCount);
                Save_Achieve();
                Save_GoodsData();

                // 큐브 팝업 액션
                if (AddCubeAction != null) AddCubeAction();
            }

        }

        public Action AddCubeAction { get; set; }

        /// <summary>
        /// 업적 정보 저장
        /// </summary>
        private void Set_AchieveInfo(Packet_Achieve AchieveData)
        {
            try
            {
                Data_Achieve Achievement = new Data_Achieve();
                Achievement.Set_Packet_Achieve(AchieveData);

                var Achieve = this.GetData_NE(DicAchieve, Achievement.AchieveType);
                if(Achieve == null)
                {
                    Achieve = new SortedList<int, Data_Achieve>();
                    DicAchieve.Add(Achievement.AchieveType, Achieve);
                }

                this.SetAddChange(Achieve, (int)Achievement.Key_Target, Achievement);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// 리더보드 정보 저장
        /// </summary>
        private void Set_LeaderBoardInfo(Packet_LeaderBoard LeaderBoardData)
        {
            try
            {
                Data_LeaderBoard LeaderBoard = new Data_LeaderBoard();
                LeaderBoard.Set_Packet_LeaderBoard(LeaderBoardData);

                var Board = this.GetData_NE(DicLeaderBoard, LeaderBoard.BoardType);
                if (Board == null)
                {
                    Board = new SortedList<int, Data_LeaderBoard>();
                    DicLeaderBoard.Add(LeaderBoard.BoardType, Board);
                }

                this.SetAddChange(Board, (int)LeaderBoard.Key_Target, LeaderBoard);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// 업적 정보 적용
        /// </summary>
        private void Set_UserAchieveInfo(Packet_User_Achieve Achieve)
        {
            var Data = Get_UserAchieve(Achieve.Key_Achieve);
            Data.Set_Packet(Achieve);
        }
        #endregion
        #region ISpaceObject
        public static ISpaceObject SpaceObjectData { get { return instance; } }

        private IEnumerator ChargingWork;

        private SortedList<int, SortedList<byte, SortedList<byte, Data_SpaceObject>>> DicSpaceObject = new SortedList<int, SortedList<byte, SortedList<byte, Data_SpaceObject>>>();

        /// <summary>
        /// ISpaceObject 초기화
        /// </summary>
        private void Init_ISpaceObject()
        {
            BattleInfo = new User_Battle();
            BattleInfo.ObjCount = 5;
        }

        /// <summary>
        /// 우주 부유물 정보 가져오기
        /// </summary>
        public Data_SpaceObject Get_RandSpaceObject(int ModelNo)
        {
            var ModelObjects = this.GetData(DicSpaceObject, ModelNo);
            if (ModelObjects == null) return null;

            var GalaxyObjects = this.GetData(ModelObjects, (byte)OpenGalaxy);
            if (GalaxyObjects == null) return null;

            float ClickPercent = UnityEngine.Random.Range(0f, 1f);

            for (int i = 0; i < GalaxyObjects.Count; i++)
            {
                Data_SpaceObject SO_Data = GalaxyObjects.Values[i];

                if (SO_Data == null)
                    continue;

                if (SO_Data.StartPercent <= ClickPercent && ClickPercent < SO_Data.EndPercent)
                    return SO_Data;
            }

            return null;
        }

        public string Get_ObjectGoods(Data_SpaceObject SpaceObject)
        {
            if (SpaceObject == null) return string.Empty;

            string ResultValue = string.Empty;
            bool Save = false;

            switch (SpaceObject.GoodsType)
            {
                case E_GoodsType.CollectBoost:
                    Gift_PremiumResource(SpaceObject.GoodsValue);
                    ResultValue = SpaceObject.GoodsValue.ToString();
                    break;

                case E_GoodsType.NowCollect:

                    BigInteger BigObject = Get_TimeCrystal_Sec(Get_PlanetList(), (int)SpaceObject.GoodsValue);
                    ResultValue = G_Common.Get_BigIntText(BigObject.ToChar());
                    Save = true;
                    break;

                case E_GoodsType.Cube:
                    UserInfo.UserGoods.Set_AddCube(SpaceObject.GoodsValue);
                    ResultValue = SpaceObject.GoodsValue.ToString();
                    Save = true;
                    break;
            }

            if (Save) Save_GoodsData();

            return ResultValue;
        }

        /// <summary>
        /// 우주 에너지 충전 시작
        /// </summary>
        public void Set_StartCharging()
        {
            StartCoroutine(ref ChargingWork, CO_Charging());
        }

        IEnumerator CO_Charging()
        {
            float OldTime = Time.time;

            while (true)
            {
                yield return _wfs;

                float NewTime = Time.time;

                if (BattleInfo.ObjCount < 13)
                {
                    BattleInfo.ObjCharging_ElapseTimeSec += NewTime - OldTime;

                    if (3 <= BattleInfo.ObjCharging_ElapseTimeSec)
                    {
                        BattleInfo.ObjCharging_ElapseTimeSec -= 3;
                        ++BattleInfo.ObjCount;

                        if (Charging_Event != null)
                            Charging_Event();
                    }

                    if (ChargingTime_Event != null)
                        ChargingTime_Event();
                }

               OldTime = NewTime;
            }
        }

        public Action ChargingTime_Event { get; set; }

        public Action Charging_Event { get; set; }

        public User_Battle BattleInfo { get; private set; }

        /// <summary>
        /// 우주 부유물 데이터 적용
        /// </summary>
        private void Set_SpaceObejctInfo(Packet_SpaceObject SpaceObject)
        {
            try
            {
                Data_SpaceObject Data = new Data_SpaceObject();
                Data.Set_Packet_SpaceObject(SpaceObject);

                var ModelObjects = this.GetData_NE(DicSpaceObject, (int)Data.Key_Model);
                if (ModelObjects == null)
                {
                    ModelObjects = new SortedList<byte, SortedList<byte, Data_SpaceObject>>();
                    DicSpaceObject.Add((int)Data.Key_Model, ModelObjects);
                }

                var GalaxyObjects = this.GetData_NE(ModelObjects, (byte)Data.Key_Galaxy);
                if (GalaxyObjects == null)
                {
                    GalaxyObjects = new SortedList<byte, Data_SpaceObject>();
                    ModelObjects.Add((byte)Data.Key_Galaxy, GalaxyObjects);
                }

                this.SetAdd(GalaxyObjects, (byte)Data.ObjLevel, Data);
            }
            catch (Exception) { }
        }
        #endregion
        #region IStore
        public static IStore StoreData { get { return instance; } }

        private WaitForSeconds ScanSec = new WaitForSeconds(1f);

        private IEnumerator GiftPR;

        private MaskInt Key_Purchasing = 0;

        private IEnumerator Approval20001;

        /// <summary>
        /// IStore 초기화
        /// </summary>
        private void Init_IStore()
        {
        }

        public void Req_PurchaseInvestigation(string Receipt, Action<bool> ReqResult)
        {
            if (ReqResult == null) return;

            NetworkManager.instance.Request(RequestUri + SRUri_PurchaseInvestigation,
                new Req_Purchase()
                {
                    Receipt = Receipt,
                    Key_Stroe = Key_Purchasing
                }.Set_UserWork(UserWork, true), 
                new ResultThreadWoker(PurchaseResult),
                (Result, Code) =>
                {
                    ReqResult(Result == 0 && Code == 1);
                });
        }

        public IList<PurchaseTag> Get_Purchase()
        {
            return DicPurchase.Values;
        }

        public string Get_TagPurchase(int IDX)
        {
            PurchaseTag Data = this.GetData(DicPurchase, IDX);
            if (Data == null) return string.Empty;

            return Data.Tag_Purchase;
        }
        #endregion

        #region Field
        private SortedList<int, PurchaseTag> DicPurchase = new SortedList<int, PurchaseTag>();

        private SortedList<int, Data_Store> DicGoldStore = new SortedList<int, Data_Store>();
        private SortedList<int, Data_Store> DicCubeStore = new SortedList<int, Data_Store>();
        private SortedList<int, Data_Store> DicGasStore = new SortedList<int, Data_Store>(); 
        private SortedList<int, Data_Store> DicCrystalStore = new SortedList<int, Data_Store>();

        private SortedList<int, Data_Store> DicResetStore = new SortedList<int, Data_Store>();
        private SortedList<int, SortedList<int, Data_Store>> DicCostumeStore = new SortedList<int, SortedList<int, Data_Store>>();
        private SortedList<int, Data_Store> DicBoostStore = new SortedList<int, Data_Store>();
        #endregion

        #region Method
        /// <summary>
        /// 구매 가능 여부
        /// </summary>
        public bool Get_StoreReady(Data_Store StoreInfo)
        {
            switch (StoreInfo.ItemType)
            {
                case E_ItemType.PremiumResource:
                    return !Global.IsStore_20001;
                    
                case E_ItemType.PlanetBoost:
                    break;

                case E_ItemType.WormHole:
                    Data_Galaxy GalaxyData = Get_Galaxy((int)(StoreInfo.Key_Target));
                    if (GalaxyData == null) break;
                    if (!(bool)GalaxyData.Unlock)
                        return false;

                    return !GalaxyData.IsStore_4000x;

                case E_ItemType.PlanetFarm:
                    switch ((int)StoreInfo.Key_Target)
                    {
                        case 1:
                            return !Global.IsStore_50001;
                        case 2:
                            return !Global.IsStore_50002;
                        case 3:
                            return !Global.IsStore_50003;
                    }
                    break;

                case E_ItemType.GasMining:
                    switch ((int)StoreInfo.Key_Target)
                    {
                        case 1:
                            return !UserInfo.UserStore.IsStore_60001;
                        case 2:
                            return !UserInfo.UserStore.IsStore_60002;
                        case 3:
                            return !UserInfo.UserStore.IsStore_60003;
                    }
                    break;

                case E_ItemType.CargoReform:
                    switch((int)StoreInfo.Key_Target)
                    {
                        case 1:
                            return !Global.IsStore_70001;
                        case 2:
                            return !Global.IsStore_70002;
                        case 3:
                            return !Global.IsStore_70003;
                    }
                    break;
            }

            return true;
        }

        /// <summary>
        /// 상점 기능 초기화
        /// </summary>
        public void Set_StartItems()
        {
            StartCoroutine(ref GiftTimer, CO_GiftTimer());

            // 무료 제공 동맹
            if (Global.IsGiftPR)
                StartCoroutine(ref GiftPR, CO_GiftPR());

            // 무료 제공
            Data_Store StoreData = Get_Store(20001, E_CostType.Cube);

            if (StoreData != null && Global.IsStore_20001)
                StartCoroutine(ref Approval20001, CO_Approval20001(StoreData));

            // 차원 왜곡
            StoreData = Get_Store(40001, E_CostType.Cube);

            if (StoreData != null)
            {
                Data_Galaxy _Galaxy = Get_Galaxy((int)StoreData.Key_Target);

                if (_Galaxy != null)
                {
                    if (_Galaxy.Unlock && _Galaxy.IsStore_4000x)
                        StartCoroutine(CO_Approval4000x(StoreData));
                }
            }

            StoreData = Get_Store(40002, E_CostType.Cube);

            if (StoreData != null)
            {
                Data_Galaxy _Galaxy = Get_Galaxy((int)StoreData.Key_Target);

                if (_Galaxy != null)
                {
                    if (_Galaxy.Unlock && _Galaxy.IsStore_4000x)
                        StartCoroutine(CO_Approval4000x(StoreData));
                }
            }

            StoreData = Get_Store(40003, E_CostType.Cube);

            if (StoreData != null)
            {
                Data_Galaxy _Galaxy = Get_Galaxy((int)StoreData.Key_Target);

                if (_Galaxy != null)
                {
                    if (_Galaxy.Unlock && _Galaxy.IsStore_4000x)
                        StartCoroutine(CO_Approval4000x(StoreData));
                }
            }

            StoreData = Get_Store(40004, E_CostType.Cube);

            if (StoreData != null)
            {
                Data_Galaxy _Galaxy = Get_Galaxy((int)StoreData.Key_Target);

                if (_Galaxy != null)
                {
                    if (_Galaxy.Unlock && _Galaxy.IsStore_4000x)
                        StartCoroutine(CO_Approval4000x(StoreData));
                }
            }

            // 고도 부스터
            IList<Data_Planet> Planets = Get_PlanetList();

            if (Planets != null)
            {
                for (int i = 0; i < Planets.Count; ++i)
                {
                    Data_Planet PlanetData = Planets[i];
                    if (PlanetData == null) continue;

                    if (!PlanetData.IsStore_PlanetBoost)
                        continue;

                    StartCoroutine(CO_Boost(PlanetData));
                }
            }
        }

        /// <summary>
        /// 스토어 정보 가져오기
        /// </summary>
        public Data_Store Get_Store(int IDX, E_CostType StoreType)
        {
            switch (StoreType)
            {
                case E_CostType.Gold:
                    return this.GetData(DicGoldStore, IDX);

                case E_CostType.Cube:
                    return this.GetData(DicCubeStore, IDX);

                case E_CostType.Gas:
                    return this.GetData(DicGasStore, IDX);

                case E_CostType.Crystal:
                    return this.GetData(DicCrystalStore, IDX);

                default:
                    return null;
            }
        }

        /// <summary>
        /// 스토어 정보 가져오기
        /// </summary>
        public Data_Store Get_Store(int IDX, E_ItemType ItemType)
        {
            switch (ItemType)
            {
                case E_ItemType.PlanetBoost:
                    return this.GetData(DicBoostStore, IDX);

                case E_ItemType.Reset:
                    return this.GetData(DicResetStore, IDX);
            }

            return null;
        }

        public Data_Store Get_Store_Costume(int ManagerIDX, int CostumeIDX)
        {
            var Costume = this.GetData_NE(DicCostumeStore, ManagerIDX);
            if (Costume == null) return null;

            return this.GetData_NE(Costume, CostumeIDX);
        }

        /// <summary>
        /// 화폐 종류별 상점 리스트를 가져옵니다.
        /// </summary>
        public IList<Data_Store> Get_StoreList(E_CostType StoreType)
        {
            switch (StoreType)
            {
                case E_CostType.Gold:
                    return DicGoldStore.Values;

                case E_CostType.Cube:
                    return DicCubeStore.Values;

                case E_CostType.Gas:
                    return DicGasStore.Values;

                case E_CostType.Crystal:
                    return DicCrystalStore.Values;

                default:
                    return null;
            }
        }

        /// <summary>
        /// 아이템 종류별 상점 리스트를 가져옵니다.
        /// </summary>
        public IList<Data_Store> Get_StoreList(E_ItemType ItemType)
        {
            switch (ItemType)
            {
                case E_ItemType.PlanetBoost:
                    return DicBoostStore.Values;

                case E_ItemType.Reset:
                    return DicResetStore.Values;
            }

            return null;
        }

        /// <summary>
        /// 물품 개방 코스트 체크
        /// </summary>
        public bool Get_ItemCostCheck(Data_Store StoreInfo)
        {
            if (StoreInfo.Cost == 0)
                return true;

            switch (StoreInfo.CostType)
            {
                case E_CostType.Gold:
                    return true;

                case E_CostType.Cube:
                    return StoreInfo.Cost <= (BigInteger)(int)UserInfo.UserGoods.Cube;

                case E_CostType.Gas:
                    return StoreInfo.Cost <= UserInfo.UserGoods.Gas;

                case E_CostType.Crystal:
                    return StoreInfo.Cost <= UserInfo.UserGoods.Crystal;

                case E_CostType.Point:
                    return StoreInfo.Cost <= (BigInteger)(int)UserInfo.UserGoods.Point;
            }

            return false;
        }

        /// <summary>
        /// 아이템 구매
        /// </summary>
        public void Buy_Item(Data_Store StoreInfo, Action<bool> ResultAction)
        {
            if (ResultAction == null)
                return;

            switch (StoreInfo.ItemType)
            {
                //큐브(1)
                case E_ItemType.Cube:
                    if (PlatformLogin == null)
                        return;

                    PlatformLogin(() =>
                    {
                        Buy_Cube(StoreInfo, ResultAction);
                    });
                    break;

                //프리미엄 자원(2)
                case E_ItemType.PremiumResource:
                    Buy_PremiumResource(StoreInfo, ResultAction);
                    break;

                //타임 워프(3)
                case E_ItemType.TimeWarp:
                    Buy_TimeWarp(StoreInfo, ResultAction);
                    break;

                //차원 왜곡
                case E_ItemType.WormHole:
                    Buy_WormHole(StoreInfo, ResultAction);
                    break;

                //행성 도색
                case E_ItemType.PlanetFarm:
                    Buy_PlanetFarm(StoreInfo, ResultAction);
                    break;

                //가스 채굴
                case E_ItemType.GasMining:
                    Buy_GasMining(StoreInfo, ResultAction);
                    break;

                //화물 개조
                case E_ItemType.CargoReform:
                    Buy_CargoReform(StoreInfo, ResultAction);
                    break;

                //채굴 기기 초기화(100)
                case E_ItemType.Reset:
                    Buy_Reset(StoreInfo, ResultAction);
                    break;

                default:
                    ResultAction(false);
                    break;
            }
        }

        /// <summary>
        /// 부스트 개방 가능 체크
        /// </summary>
        public bool Get_BoostCostCheck(Data_Planet PlanetInfo)
        {
            if (!PlanetInfo.Unlock)
                return false;

            if (PlanetInfo.IsStore_PlanetBoost)
                return false;

            return PlanetInfo.BoostCube <= UserInfo.UserGoods.Cube;
        }

        /// <summary>
        /// 부스트 구매.
        /// 하나의 행성만 구매가능.
        /// 2배속.
        /// </summary>
        public void Buy_Boost(Data_Planet PlanetInfo, Action<bool> ResultAction)
        {
            if (ResultAction == null) return;

            if(!Get_BoostCostCheck(PlanetInfo))
            {
                ResultAction(false);
                return;
            }

            UserInfo.UserGoods.Cube -= PlanetInfo.BoostCube;
            PlanetInfo.IsStore_PlanetBoost = true;
            StartCoroutine(CO_Boost(PlanetInfo));
            ResultAction(true);
        }

        /// <summary>
        /// 부스트 추가
        /// </summary>
        public void Add_Boost(Data_Planet PlanetInfo, int AddSec)
        {
        }

        /// <summary>
        /// 유니폼, 파츠 개방 코스트 체크
        /// </summary>
        public bool Get_CostumeCostCheck(Data_ManagerInfo ManagerInfo, byte IDX)
        {
            Data_Store StoreData = Get_Store_Costume((int)ManagerInfo.IDX, IDX);

            if (StoreData == null)
                return false;

            return Get_ItemCostCheck(StoreData);
        }

        /// <summary>
        /// 유니폼, 파츠 구매
        /// </summary>
        public void Buy_Costume(Data_ManagerInfo ManagerInfo, byte IDX, Action<bool> ResultAction)
        {
            if (ResultAction == null)
                return;

            if (IDX < 2 || !ManagerInfo.Unlock || ManagerInfo.DicCostume == null)
            {
                ResultAction(false);
                return;
            }

            Data_Store StoreData = Get_Store_Costume((int)ManagerInfo.IDX, IDX);
            if (StoreData == null)
            {
                ResultAction(false);
                return;
            }

            if (ManagerInfo.DicCostume.ContainsKey(IDX))
            {
                if (ManagerInfo.DicCostume[IDX])
                {
                    ResultAction(false);
                    return;
                }
            }
            else
            {
                ManagerInfo.DicCostume.Add(IDX, false);
            }

            if (!Set_PayTheCost(StoreData))
            {
                ResultAction(false);
                return;
            }

            ManagerInfo.DicCostume[IDX] = true;
            Save_GoodsData();
            Save_GameData();

            ResultAction(true);
        }
        #endregion
        #region Method
        /// <summary>
        /// 상점 초기화
        /// </summary>
        public bool Set_StoreReset()
        {
            UserInfo.UserStore.IsStore_50001 = false;
            UserInfo.UserStore.IsStore_50002 = false;
            UserInfo.UserStore.IsStore_50003 = false;
            UserInfo.UserStore.IsStore_60001 = false;
            UserInfo.UserStore.IsStore_60002 = false;
            UserInfo.UserStore.IsStore_60003 = false;
            UserInfo.UserStore.IsStore_70001 = false;
            UserInfo.UserStore.IsStore_70002 = false;
            UserInfo.UserStore.IsStore_70003 = false;

            Global.IsStore_50001 = false;
            Global.IsStore_50002 = false;
            Global.IsStore_50003 = false;
            Global.IsStore_70001 = false;
            Global.IsStore_70002 = false;
            Global.IsStore_70003 = false;

            return true;
        }

        /// <summary>
        /// 아이템 무료 제공
        /// </summary>
        private void Gift_PremiumResource(float MaxSec)
        {
            UserInfo.UserStore.IsGiftPR = true;
            Global.IsGiftPR = true;
            UserInfo.UserStore.GiftPR_ElapseTimeSec = 0;
            UserInfo.UserStore.GiftPR_MaxSec = MaxSec;
            Save_StoreData();

            StartCoroutine(ref GiftPR, CO_GiftPR());
        }

        /// <summary>
        /// Giftpr 시간 적용
        /// </summary>
        private IEnumerator CO_GiftPR()
        {
            if (UserInfo == null || Global == null)
                yield break;

            if (UserInfo.UserStore == null)
                yield break;

            float _LastUpdateTime = Time.time;

            Gift_HighmineralUpdate(UserInfo.UserStore.GiftPR_MaxSec - UserInfo.UserStore.GiftPR_ElapseTimeSec);

            while (UserInfo.UserStore.GiftPR_ElapseTimeSec < UserInfo.UserStore.GiftPR_MaxSec)
            {
                yield return ScanSec;

                float _RecordTime = Time.time;
                UserInfo.UserStore.GiftPR_ElapseTimeSec += (_RecordTime - _LastUpdateTime);

                _LastUpdateTime = _RecordTime;

                Gift_HighmineralUpdate(UserInfo.UserStore.GiftPR_MaxSec - UserInfo.UserStore.GiftPR_ElapseTimeSec);
            }

            UserInfo.UserStore.GiftPR_MaxSec = 0;
            UserInfo.UserStore.GiftPR_ElapseTimeSec = 0;
            UserInfo.UserStore.IsGiftPR = false;
            Global.IsGiftPR = false;
        }

        private void Gift_HighmineralUpdate(float Sec)
        {
            if (Gift_HighmineralUpdateEvent != null)
                Gift_HighmineralUpdateEvent(Sec);
        }

        /// <summary>
        /// 상품 금액 지불
        /// </summary>
        private void Set_PayThePurchasing(Data_Store StoreInfo, Action<bool> ResultInfo)
        {
            if (ResultInfo == null) return;

            if (StoreInfo.Cost == 0)
            {
                ResultInfo(true);
                return;
            }

            switch (StoreInfo.CostType)
            {
                case E_CostType.Gold:
                    Key_Purchasing = StoreInfo.IDX;

                    PurchaseManager.instance.BuyProductID(
                        StoreInfo.TagPurchase,
                        "mist_store",
                        ResultInfo);
                    return;
            }

            ResultInfo(false);
        }

        /// <summary>
        /// 비용 지불
        /// </summary>
        private bool Set_PayTheCost(Data_Store StoreInfo)
        {
            if (StoreInfo.Cost == 0)
                return true;

            switch (StoreInfo.CostType)
            {
                case E_CostType.Cube:
                    if ((BigInteger)(int)UserInfo.UserGoods.Cube < StoreInfo.Cost)
                        break;

                    UserInfo.UserGoods.Cube -= int.Parse(StoreInfo.Cost.ToString());
                    return true;

                case E_CostType.Gas:
                    if (UserInfo.UserGoods.Gas < StoreInfo.Cost)
                        break;

                    UserInfo.UserGoods.Gas -= StoreInfo.Cost;
                    return true;

                case E_CostType.Crystal:
                    if (UserInfo.UserGoods.Crystal < StoreInfo.Cost)
                        break;

                    UserInfo.UserGoods.Crystal -= StoreInfo.Cost;
                    return true;

                case E_CostType.Point:
                    if ((BigInteger)(int)UserInfo.UserGoods.Point < StoreInfo.Cost)
                        break;

                    UserInfo.UserGoods.Point -= int.Parse(StoreInfo.Cost.ToString());
                    return true;
            }

            return false;
        }

        /// <summary>
        /// 큐브 구매
        /// </summary>
        private void Buy_Cube(Data_Store StoreInfo, Action<bool> ResultAction)
        {
            if (ResultAction == null) return;

            if (Max_Cube < UserInfo.UserGoods.Cube + StoreInfo.ItemCount)
            {
                ResultAction(false);
                return;
            }

            Set_PayThePurchasing(StoreInfo, (result) =>
            {
                if (result)
                {
                    UserInfo.UserGoods.Set_AddCube((int)StoreInfo.ItemCount);
                    UserInfo.UserGoods.Set_AddPoint((int)StoreInfo.ItemCount);
                    Save_GoodsData();
                }

                ResultAction(result);
            });
        }

        /// <summary>
        /// 아이템 구매 (프리미엄 자원)
        /// </summary>
        private void Buy_PremiumResource(Data_Store StoreInfo, Action<bool> ResultAction)
        {
            if (ResultAction == null) return;

            if (UserInfo.UserStore.IsStore_20001)
            {
                ResultAction(false);
                return;
            }

            if (!Set_PayTheCost(StoreInfo))
            {
                ResultAction(false);
                return;
            }

            UserInfo.UserStore.IsStore_20001 = true;
            Global.IsStore_20001 = true;
            StartCoroutine(ref Approval20001, CO_Approval20001(StoreInfo));
            Save_GoodsData();
            Save_StoreData();

            ResultAction(true);
        }

        /// <summary>
        /// 아이템 구매 (타임 워프)
        /// </summary>
        private void Buy_TimeWarp(Data_Store StoreInfo, Action<bool> ResultAction)
        {
            if (ResultAction == null) return;

            IList<Data_Planet> Planets = Get_PlanetList();

            if (!this.ICollectionCheck(Planets))
            {
                ResultAction(false);
                return;
            }

            if (!Set_PayTheCost(StoreInfo))
            {
                ResultAction(false);
                return;
            }

            Get_TimeCrystal(Planets, (int)StoreInfo.ItemCount);
            Save_GoodsData();

            ResultAction(true);
        }

        /// <summary>
        /// 아이템 구매 (차원 왜곡)
        /// </summary>
        private void Buy_WormHole(Data_Store StoreInfo, Action<bool> ResultAction)
        {
            if (ResultAction == null) return;

            Data_Galaxy Galaxy = Get_Galaxy((int)StoreInfo.Key_Target);

            if (Galaxy == null)
            {
                ResultAction(false);
                return;
            }

            if (!Galaxy.Unlock || Galaxy.IsStore_4000x)
            {
                ResultAction(false);
                return;
            }

            if (!Set_PayTheCost(StoreInfo))
            {
                ResultAction(false);
                return;
            }

            Galaxy.IsStore_4000x = true;
            StartCoroutine(CO_Approval4000x(StoreInfo));
            Save_GoodsData();
            Save_StoreData();

            ResultAction(true);
        }

        /// <summary>
        /// 아이템 구매 (행성 도색)
        /// </summary>
        private void Buy_PlanetFarm(Data_Store StoreInfo, Action<bool> ResultAction)
        {
            if (ResultAction == null) return;

            switch ((int)StoreInfo.Key_Target)
            {
                // 광물 수집 시간 감소
                case 1:

                    if (!Set_PayTheCost(StoreInfo))
                    {
                        ResultAction(false);
                        return;
                    }

                    UserInfo.UserStore.IsStore_50001 = true;
                    Global.IsStore_50001 = true;
                    Save_GoodsData();
                    Save_StoreData();
                    break;

                // 광물 수집량 증가
                case 2:

                    if (!Set_PayTheCost(StoreInfo))
                    {
                        ResultAction(false);
                        return;
                    }

                    UserInfo.UserStore.IsStore_50002 = true;
                    Global.IsStore_50002 = true;
                    Save_GoodsData();
                    Save_StoreData();
                    break;

                // 하이머신 광물 수집량 증가
                case 3:

                    if (!Set_PayTheCost(StoreInfo))
                    {
                        ResultAction(false);
                        return;
                    }

                    UserInfo.UserStore.IsStore_50003 = true;
                    Global.IsStore_50003 = true;
                    Save_GoodsData();
                    Save_StoreData();
                    break;

                // 잘못된 스토어정보
                default:
                    ResultAction(false);
                    return;
            }

            ResultAction(true);
        }

        /// <summary>
        /// 아이템 구매 (가스 채굴)
        /// </summary>
        private void Buy_GasMining(Data_Store StoreInfo, Action<bool> ResultAction)
        {
            if (ResultAction == null) return;

            switch ((int)StoreInfo.Key_Target)
            {
                // 전원 공급 장치
                case 1:

                    if (!Set_PayTheCost(StoreInfo))
                    {
                        ResultAction(false);
                        return;
                    }

                    UserInfo.UserStore.IsStore_60001 = true;
                    Save_GoodsData();
                    Save_StoreData();
                    break;

                // 하모닉 마이너
                case 2:

                    if (!Set_PayTheCost(StoreInfo))
                    {
                        ResultAction(false);
                        return;
                    }

                    UserInfo.UserStore.IsStore_60002 = true;
                    Save_GoodsData();
                    Save_StoreData();
                    break;

                // 셀프 미네랄
                case 3:

                    if (!Set_PayTheCost(StoreInfo))
                    {
                        ResultAction(false);
                        return;
                    }

                    UserInfo.UserStore.IsStore_60003 = true;
                    Save_GoodsData();
                    Save_StoreData();
                    break;

                // 잘못된 스토어정보
                default:
                    ResultAction(false);
                    return;
            }

            ResultAction(true);
        }

        private void Buy_CargoReform(Data_Store StoreInfo, Action<bool> ResultAction)
        {
            if (ResultAction == null) return;

            switch ((int)StoreInfo.Key_Target)
            {
                case 1:
                    if (!Set_PayTheCost(StoreInfo))
                    {
                        ResultAction(false);
                        return;
                    }

                    UserInfo.UserStore.IsStore_70001 = true;
                    Global.IsStore_70001 = true;
                    Save_GoodsData();
                    Save_StoreData();
                    break;
                case 2:
                    if (!Set_PayTheCost(StoreInfo))
                    {
                        ResultAction(false);
                        return;
                    }

                    UserInfo.UserStore.IsStore_70002 = true;
                    Global.IsStore_70002 = true;
                    Save_GoodsData();
                    Save_StoreData();
                    break;
                case 3:
                    if (!Set_PayTheCost(StoreInfo))
                    {
                        ResultAction(false);
                        return;
                    }

                    UserInfo.UserStore.IsStore_70003 = true;
                    Global.IsStore_70003 = true;
                    Save_GoodsData();
                    Save_StoreData();
                    break;

                // 잘못된 스토어정보
                default:
                    ResultAction(false);
                    return;
            }

            ResultAction(true);
        }

        /// <summary>
        /// 아이템 구매 (리셋)
        /// </summary>
        private void Buy_Reset(Data_Store StoreInfo, Action<bool> ResultAction)
        {
            if (ResultAction == null) return;

            bool IsSuccess = false;

            switch ((int)StoreInfo.Key_Target)
            {
                // 글로벌 기체 초기화
                case 1:
                    IsSuccess = Set_PayTheCost(StoreInfo);

                    if (IsSuccess)
                    {
                        ResetCount();
                    }

                    ResultAction(IsSuccess);
                    return;

                // 모든 기체 (글로벌 미포함) + 광물량 초기화
                case 2:
                    if (Set_PayTheCost(StoreInfo))
                    {
                        ResetCount();
                    }
                    else
                    {
                        ResultAction(false);
                        return;
                    }
                    break;

                // 잘못된 스토어정보
                default:
                    ResultAction(false);
                    return;
            }

            UserInfo.UserGoods.Gas += UserInfo.UserGoods.GasCollect;
            UserInfo.UserGoods.GasCollect = 0;

            ResultAction(true);
        }

        private void ResetCount()
        {
            UserInfo.UserStore.Set_AddResetCount(1);

            if (5 <= UserInfo.UserStore.ResetCount)
            {
                Set_AchieveClear(E_AchieveType.SpaceReset, 1);
            }

            if (10 <= UserInfo.UserStore.ResetCount)
            {
                Set_AchieveClear(E_AchieveType.SpaceReset, 2);
            }

            Set_LeaderBoardRecord(E_BoardType.ResetCount, 1, UserInfo.UserStore.ResetCount);
        }

        /// <summary>
        /// Approval20001 적용
        /// </summary>
        private IEnumerator CO_Approval20001(Data_Store StoreData)
        {
            if (UserInfo == null || StoreData == null || Global == null)
                yield break;

            if (UserInfo.UserStore == null)
                yield break;

            float _LastUpdateTime = Time.time;

            HighmineralUpdate(StoreData.ItemCount - UserInfo.UserStore.Approval20001_ElapseTimeSec);

            while (UserInfo.UserStore.Approval20001_ElapseTimeSec < StoreData.ItemCount)
            {
                yield return ScanSec;

                float _RecordTime = Time.time;
                UserInfo.UserStore.Approval20001_ElapseTimeSec += (_RecordTime - _LastUpdateTime);

                _LastUpdateTime = _RecordTime;

                HighmineralUpdate(StoreData.ItemCount - UserInfo.UserStore.Approval20001_ElapseTimeSec);
            }

            UserInfo.UserStore.Approval20001_ElapseTimeSec = 0;
            UserInfo.UserStore.IsStore_20001 = false;
            Global.IsStore_20001 = false;
        }

        private void HighmineralUpdate(float Sec)
        {
            if (HighmineralUpdateEvent != null)
                HighmineralUpdateEvent(Sec);
        }

        /// <summary>
        /// Approval4000x 적용
        /// </summary>
        private IEnumerator CO_Approval4000x(Data_Store StoreData)
        {
            if (StoreData == null) yield break;

            Data_Galaxy _Galaxy = Get_Galaxy((int)StoreData.Key_Target);
            if (_Galaxy == null) yield break;

            float _LastUpdateTime = Time.time;

            WormHoleUpdate(_Galaxy, StoreData.ItemCount - _Galaxy.Store_4000x_ElapseSec);

            while (_Galaxy.Store_4000x_ElapseSec < StoreData.ItemCount)
            {
                yield return ScanSec;

                float _RecordTime = Time.time;
                _Galaxy.Store_4000x_ElapseSec += (_RecordTime - _LastUpdateTime);

                _LastUpdateTime = _RecordTime;

                WormHoleUpdate(_Galaxy, StoreData.ItemCount - _Galaxy.Store_4000x_ElapseSec);
            }

            _Galaxy.Store_4000x_ElapseSec = 0;
            _Galaxy.IsStore_4000x = false;
        }

        private void WormHoleUpdate(Data_Galaxy Galaxy, float Sec)
        {
            if (Galaxy.OnWormHoleTimer != null)
                Galaxy.OnWormHoleTimer(Sec);
        }
        
        private IEnumerator CO_Boost(Data_Planet PlanetData)
        {
            if (PlanetData == null) yield break;

            float _LastUpdateTime = Time.time;

            BoostUpdate(PlanetData);

            while (PlanetData.BoostElapseSec < PlanetData.BoostSec)
            {
                yield return ScanSec;

                float _RecordTime = Time.time;
                PlanetData.BoostElapseSec += (_RecordTime - _LastUpdateTime);

                _LastUpdateTime = _RecordTime;

                BoostUpdate(PlanetData);
            }

            PlanetData.BoostElapseSec = 0;
            PlanetData.IsStore_PlanetBoost = false;
            BoostUpdate(PlanetData);
        }

        private void BoostUpdate(Data_Planet PlanetData)
        {
            if (PlanetData.OnBoostTimer != null)
                PlanetData.OnBoostTimer();
        }

        public Action<float> Gift_HighmineralUpdateEvent { get; set; }

        public Action<float> HighmineralUpdateEvent { get; set; }

        /// <summary>
        /// 스토어 정보 적용
        /// </summary>
        private void Set_StoreInfo(Packet_Store Store)
        {
            try
            {
                Data_Store StoreInfo = new Data_Store();
                StoreInfo.Set_Packet_Store(Store, Get_TagPurchase);

                switch(StoreInfo.ItemType)
                {
                    case E_ItemType.Reset:
                        this.SetAdd(DicResetStore, (int)StoreInfo.Key_Target, StoreInfo);
                        break;

                    case E_ItemType.Costume:
                        var Costume = this.GetData_NE(DicCostumeStore, (int)StoreInfo.Key_Target);
                        if (Costume == null)
                        {
                            Costume = new SortedList<int, Data_Store>();
                            this.SetAdd(DicCostumeStore, (int)StoreInfo.Key_Target, Costume);
                        }

                        this.SetAddChange(Costume, (int)StoreInfo.ItemCount, StoreInfo);
                        break;

                    case E_ItemType.PlanetBoost:
                        this.SetAdd(DicBoostStore, (int)StoreInfo.Key_Target, StoreInfo);
                        break;

                    default:
                        switch (StoreInfo.CostType)
                        {
                            case E_CostType.Gold:
                                this.SetAdd(DicGoldStore, (int)StoreInfo.IDX, StoreInfo);
                                break;

                            case E_CostType.Cube:
                                this.SetAdd(DicCubeStore, (int)StoreInfo.IDX, StoreInfo);
                                break;

                            case E_CostType.Gas:
                                this.SetAdd(DicGasStore, (int)StoreInfo.IDX, StoreInfo);
                                break;

                            case E_CostType.Crystal:
                                this.SetAdd(DicCrystalStore, (int)StoreInfo.IDX, StoreInfo);
                                break;
                        }
                        break;
                }
            }

            catch (Exception) { }
        }

        /// <summary>
        /// 구매 태그 정보 적용
        /// </summary>
        private void Set_Purchase(Packet_Purchase Purchase)
        {
            try
            {
                PurchaseTag Tag = new PurchaseTag();
                Tag.IDX = Purchase.IDX;
                Tag.Tag_Purchase = Purchase.Tag_Purchase;
                Tag.Tag_Window = Purchase.Tag_Window;
                Tag.Tag_Android = Purchase.Tag_Android;
                Tag.Tag_Mac = Purchase.Tag_Mac;
                Tag.Tag_IOS = Purchase.Tag_IOS;

                this.SetAdd(DicPurchase, Tag.IDX, Tag);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// 구매 검증 결과
        /// </summary>
        private int PurchaseResult(byte[] AckArray)
        {
            Packet_Header ack = Packer.UnPacking<Packet_Header>(AckArray);
            if (ack == null) return -1;

            return ack.Result;
        }
        #endregion
        #region ITalk
        public static ITalk TalkData { get { return instance; } }

        private SortedList<int, SortedList<F_CostumeType, SortedList<E_TalkType, SortedList<F_TalkLevel, Group<Data_Talk>>>>> DicTalk = new SortedList<int, SortedList<F_CostumeType, SortedList<E_TalkType, SortedList<F_TalkLevel, Group<Data_Talk>>>>>();
        private SortedList<F_CostumeType, SortedList<E_TalkType, SortedList<F_TalkLevel, Group<Data_Talk>>>> DicManagerTalk = new SortedList<F_CostumeType, SortedList<E_TalkType, SortedList<F_TalkLevel, Group<Data_Talk>>>>();

        /// <summary>
        /// ITalk 초기화
        /// </summary>
        private void Init_ITalk()
        {
        }

        /// <summary>
        /// 랜덤으로 필터를 통과한 아이템 하나를 찾아오는 함수
        /// </summary>
        public Data_Talk Get_TalkRandom(E_TalkType TalkType, F_TalkLevel TalkLevel)
        {
            if (this.ICollectionCheck(DicManagerTalk))
            {
                List<Data_Talk> SK_List = new List<Data_Talk>();

                for (int i = 0; i < DicManagerTalk.Count; i++)
                {
                    if (!this.ICollectionCheck(DicManagerTalk.Values[i]))
                        continue;

                    Get_TalkList(SK_List, DicManagerTalk.Values[i], TalkType, TalkLevel);
                }

                if (this.ICollectionCheck(SK_List))
                    return SK_List[UnityEngine.Random.Range(0, SK_List.Count)];
            }

            return null;
        }

        /// <summary>
        /// 변경된 매니저를 셋팅하는 함수
        /// </summary>
        public void Set_TalkInfo(int IDX, F_CostumeType CostumeType)
        {
            var SK_Data = this.GetData(DicTalk, IDX);

            if (SK_Data == null)
                return;

            DicManagerTalk.Clear();

            for (int i = 0; i < SK_Data.Count; i++)
            {
                var SK_Costume = SK_Data.Keys[i];

                if (!this.ICollectionCheck(SK_Data[SK_Costume]))
                    continue;

                if (G_Common.HasFlag(SK_Costume, CostumeType))
                    DicManagerTalk.Add(SK_Costume, SK_Data[SK_Costume]);
            }
        }

        /// <summary>
        /// 대사문을 가져오는 함수
        /// </summary>
        private void Get_TalkList(List<Data_Talk> ViewList, SortedList<E_TalkType, SortedList<F_TalkLevel, Group<Data_Talk>>> TalkGroup, E_TalkType TalkType, F_TalkLevel TalkLevel)
        {
            if (!TalkGroup.ContainsKey(TalkType))
                return;

            var SK_List = TalkGroup[TalkType];

            if (!this.ICollectionCheck(SK_List))
                return;

            for (int i = 0; i < SK_List.Count; i++)
            {
                var SK_Key = SK_List.Keys[i];
                var SK_Value = SK_List[SK_Key].SortedGroup;

                if (!this.ICollectionCheck(SK_Value))
                    continue;

                if (!G_Common.HasFlag(SK_Key, TalkLevel))
                    continue;

                for (int z = 0; z < SK_Value.Count; z++)
                {
                    if (SK_Value.Values[z] != null)
                        ViewList.Add(SK_Value.Values[z]);
                }
            }
        }

        /// <summary>
        /// 서버로부터 받은 대사문을 설정하는 함수
        /// </summary>
        private void Set_TalkInfo(Packet_Talk Talk)
        {
            try
            {
                Data_Talk Data = new Data_Talk();
                Data.Set_Packet_Talk(Talk);

                var ManagerTalks = this.GetData_NE(DicTalk, (int)Data.Key_Manager);
                if (ManagerTalks == null)
                {
                    ManagerTalks = new SortedList<F_CostumeType, SortedList<E_TalkType, SortedList<F_TalkLevel, Group<Data_Talk>>>>();
                    DicTalk.Add((int)Data.Key_Manager, ManagerTalks);
                }

                var CostumeTalks = this.GetData_NE(ManagerTalks, Data.CostumeType);
                if (CostumeTalks == null)
                {
                    CostumeTalks = new SortedList<E_TalkType, SortedList<F_TalkLevel, Group<Data_Talk>>>();
                    ManagerTalks.Add(Data.CostumeType, CostumeTalks);
                }

                var TypeTalks = this.GetData_NE(CostumeTalks, Data.TalkType);
                if (TypeTalks == null)
                {
                    TypeTalks = new SortedList<F_TalkLevel, Group<Data_Talk>>();
                    CostumeTalks.Add(Data.TalkType, TypeTalks);
                }

                var LevelGroup = this.GetData_NE(TypeTalks, Data.TalkLevel);
                if (LevelGroup == null)
                {
                    LevelGroup = new Group<Data_Talk>();
                    LevelGroup.GroupKey = (int)Talk.TalkLevel;
                    TypeTalks.Add(Data.TalkLevel, LevelGroup);
                }

                this.SetAddChange(LevelGroup.SortedGroup, (int)Data.IDX, Data);
            }
            catch (Exception) { }
        }
        #endregion
        #region IText
        public static IText TextData { get { return instance; } }

        private SortedList<E_CountryCode, Data_Language> DicLanguageData = new SortedList<E_CountryCode, Data_Language>();
        private SortedList<E_CountryCode, GroupTextData> DicTextData = new SortedList<E_CountryCode, GroupTextData>();
        private SortedList<E_CountryCode, GroupTextData> DicNotifyData = new SortedList<E_CountryCode, GroupTextData>();

        /// <summary>
        /// IText 초기화
        /// </summary>
        private void Init_IText()
        {
        }

        /// <summary>
        /// 공지사항
        /// </summary>
        public void Req_Notify(Action<Result, int> ReqResult)
        {
            NetworkManager.instance.Request(RequestUri + SRUri_GameNotify + "&PlatformType=" + (int)Platform,
                null, new ResultThreadWoker((byte[] AckArray) =>
                {
                    Ack_Notify ack = Packer.UnPacking<Ack_Notify>(AckArray);
                    if (ack == null) return -1;

                    DicNotifyData.Clear();
                    Set_Data(ack.NotifyInfo, Set_TextNotifyData);
                    return ack.Result;
                }), ReqResult);
        }

        /// <summary>
        /// 텍스트 가져오기
        /// </summary>
        public string Get_Text(int IDX)
        {
            string value;

            if(LabelManager.BeInstanced && Get_Text(IDX, LabelManager.instance.CountryCode, out value))
                return value;

            return Get_Text(IDX, E_CountryCode.International);
        }

        public string Get_Text(int IDX, E_CountryCode CountryCode)
        {
            string text;
            Get_Text(IDX, CountryCode, out text);

            return text;
        }

        public string Get_LabelText(int IDX, E_CountryCode CountryCode)
        {
            string value;

            if (LabelManager.BeInstanced && CountryCode != E_CountryCode.International
                && Get_Text(IDX, CountryCode, out value))
                return value;

            return Get_Text(IDX, E_CountryCode.International);
        }

        public int Get_CostKey(E_CostType CostType)
        {
            switch (CostType)
            {
                case E_CostType.Cube:
                    return 110201;

                case E_CostType.Gas:
                    return 110202;

                case E_CostType.Crystal:
                    return 110203;

                case E_CostType.Point:
                    return 110204;
            }
            return 0;
        }

        public string Get_CostText(E_CostType CostType)
        {
            int KeyValue = Get_CostKey(CostType);
            return KeyValue < 1 ? string.Empty : Get_Text(KeyValue);
        }

        public Data_Language Get_LanguageData(E_CountryCode CountryCode)
        {
            return this.GetData(DicLanguageData, CountryCode);
        }

        /// <summary>
        /// 텍스트 찾기
        /// </summary>
        private bool Get_Text(int IDX, E_CountryCode CountryCode, out string Text)
        {
            Text = string.Empty;

            GroupTextData DataGroup = null;

            if (IDX < 1000000)
                DataGroup = this.GetData(DicTextData, CountryCode);
            else
                DataGroup = this.GetData(DicNotifyData, CountryCode);

            if (DataGroup == null) return false;

            Data_Text Data = CountryCode == E_CountryCode.International
                ? this.GetData(DataGroup.TextDataGroup, IDX)
                : this.GetData_NE(DataGroup.TextDataGroup, IDX);

            if (Data == null) return false;

            Text = Data.LabelText;
            return true;
        }

        private void Set_Language(Packet_Language LanguageData)
        {
            try
            {
                Data_Language LanguageInfo = new Data_Language();
                LanguageInfo.Set_Packet(LanguageData);

                this.SetAddChange(DicLanguageData, LanguageData.CountryCode, LanguageInfo);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Text 데이터 설정
        /// </summary>
        private void Set_TextGameData(Packet_Text TextData)
        {
            Set_TextData(TextData, DicTextData);
        }

        /// <summary>
        /// 공지사항 Text 데이터 설정
        /// </summary>
        private void Set_TextNotifyData(Packet_Text TextData)
        {
            Set_TextData(TextData, DicNotifyData);
        }

        private void Set_TextData(Packet_Text TextData, SortedList<E_CountryCode, GroupTextData> TargetDic)
        {
            try
            {
                Data_Text TextInfo = new Data_Text();
                TextInfo.Set_Packet_Text(TextData);

                E_CountryCode CountryCode = TextData.CountryCode;
                if (CountryCode != E_CountryCode.International
                    && this.GetData_NE(DicLanguageData, CountryCode) == null)
                    return;

                var DataGroup = this.GetData_NE(TargetDic, CountryCode);
                if (DataGroup == null)
                {
                    DataGroup = new GroupTextData();
                    DataGroup.GroupNumber = TextInfo.CountryCode;
                    this.SetAdd(TargetDic, CountryCode, DataGroup);
                }

                this.SetAddChange(DataGroup.TextDataGroup, (int)TextInfo.KeyGroup_Text, TextInfo);
            }
            catch (Exception) { }
        }
        #endregion

        #region IUser
        public static IUser UserData { get { return instance; } }

        /// <summary>
        /// IUser 초기화 
        /// </summary>
        private void Init_IUser()
        {
            UserInfo.LocalOptions.CountryCode = (int)G_Language.Get_CountryCode(Application.systemLanguage);
            UserInfo.Account.Key_Device = SystemInfo.deviceUniqueIdentifier;

            UserWork.Platform = Platform;
            UserWork.ClientVersion = Application.version;

            SaveSlotInfo = new User_SaveSlot();
        }

        /// <summary>
        /// 로컬 옵션 세이브
        /// </summary>
        public bool Save_LocalOptions()
        {
            if (!DataIO.SaveData("Option.bin", UserInfo.LocalOptions,
                (Data) => { return _aes256.AESEncrypt256(Data); }))
                return false;

            return true;
        }
        /// <summary>
        /// 로컬 옵션 로드 
        /// </summary>
        public bool Load_LocalOptions()
        {
            Local_Options UseData = DataIO.LoadData<Local_Options>("Option.bin",
                (Data) => { return _aes256.AESDecrypt256(Data); });
            if (UseData != null)
                UserInfo.LocalOptions = UseData;

            return true;
        }

        /// <summary>
        /// 튜토리얼 정보 저장
        /// </summary>
        public bool Save_Tutorial()
        {
            var UseData = UserInfo.UserTutorial.Get_Packet();

            if (!DataIO.SaveData("Info00.bin", UseData,
                (Data) => { return _aes256.AESEncrypt256(Data); }))
                return false;

            return true;
        }
        /// <summary>
        /// 튜토리얼 정보 로드
        /// </summary>
        /// <returns></returns>
        public bool Load_Tutorial()
        {
            var UseData = DataIO.LoadData<Packet_User_Tutorial>("Info00.bin",
                (Data) => { return _aes256.AESDecrypt256(Data); });
            if (UseData != null)
                UserInfo.UserTutorial.Set_Packet(UseData);

            return true;
        }

        /// <summary>
        /// 캐릭터 정보 저장
        /// </summary>
        public bool Save_Character()
        {
            var UseData = UserInfo.User_Character.Get_Packet();

            if (!DataIO.SaveData("Info09.bin", UseData,
                (Data) => { return _aes256.AESEncrypt256(Data); }))
                return false;

            return true;
        }
        /// <summary>
        /// 캐릭터 정보 로드
        /// </summary>
        /// <returns></returns>
        public bool Load_Character()
        {
            var UseData = DataIO.LoadData<Packet_User_Character>("Info09.bin",
                (Data) => { return _aes256.AESDecrypt256(Data); });
            if (UseData != null)
                UserInfo.User_Character.Set_Packet(UseData);

            return true;
        }

        /// <summary>
        /// 유저 재화정보 저장
        /// </summary>
        public bool Save_GoodsData()
        {
            var UseData = UserInfo.UserGoods.Get_Packet();

            DataIO.SaveData("Info02.bin", UseData,
                (Data) => { return _aes256.AESEncrypt256(Data); });

            return true;
        }
        /// <summary>
        /// 유저 재화정보 로드
        /// </summary>
        public bool Load_GoodsData()
        {
            var UseData = DataIO.LoadData<Packet_User_Goods>("Info02.bin",
                (Data) => { return _aes256.AESDecrypt256(Data); });
            if (UseData != null)
                UserInfo.UserGoods.Set_Packet(UseData);

            return true;
        }

        /// <summary>
        /// 유저 스토어정보 저장
        /// </summary>
        public bool Save_StoreData()
        {
            var UseData = UserInfo.UserStore.Get_Packet();

            DataIO.SaveData("Info03.bin", UseData,
                (Data) => { return _aes256.AESEncrypt256(Data); });

            return true;
        }
        /// <summary>
        /// 유저 스토어정보 로드
        /// </summary>
        public bool Load_StoreData()
        {
            var UseData = DataIO.LoadData<Packet_User_Store>("Info03.bin",
                (Data) => { return _aes256.AESDecrypt256(Data); });
            if (UseData != null)
            {
                UserInfo.UserStore.Set_Packet(UseData);
                Global.Set_Packet(UseData);
            }

            return true;
        }

        /// <summary>
        /// 유저 게임정보 저장
        /// </summary>
        public bool Save_GameData()
        {
            // 유저 GameInfo 업데이트
            List<Packet_User_GameInfo> UserData = new List<Packet_User_GameInfo>();

            for (int i = 0; i < DicPlanet.Count; ++i)
            {
                Data_Planet SK_Planet = DicPlanet.Values[i];
                if (SK_Planet == null) continue;

                //유저 행성 정보 갱신
                Packet_User_GameInfo SK_Info = new Packet_User_GameInfo();
                SK_Planet.Get_Packet_GameInfo(ref SK_Info);

                // 기체가 존재하면?!
                if (SK_Planet.Manager != null)                
                    SK_Planet.Manager.Get_Packet_GameInfo(ref SK_Info);
                
                UserData.Add(SK_Info);
            }

            for (int i = 0; i < DicGlobalManager.Count; ++i)
            {
                Data_GlobalManager SK_Global = DicGlobalManager.Values[i];
                if (SK_Global == null) continue;

                // 글로벌 기체 정보 갱신
                Packet_User_GameInfo SK_Info = new Packet_User_GameInfo();
                SK_Global.Get_Packet_GameInfo(ref SK_Info);

                UserData.Add(SK_Info);
            }

            if (this.ICollectionCheck(UserData))
            {
                if (!DataIO.SaveData("Info04.bin", UserData,
                    (Data) => { return _aes256.AESEncrypt256(Data); }))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// 유저 게임정보 로드
        /// </summary>
        public bool Load_GameData()
        {
            var UseData = DataIO.LoadData<List<Packet_User_GameInfo>>("Info04.bin",
                (Data) => { return _aes256.AESDecrypt256(Data); });
            if (this.ICollectionCheck(UseData))
            {
                for (int i = 0; i < UseData.Count; i++)
                {
                    Packet_User_GameInfo SK_Info = UseData[i];

                    if (SK_Info == null) continue;

                    if (0 < SK_Info.Key_Planet)
                    {
                        Set_UserPlanetInfo(SK_Info);
                        Set_UserManagerInfo(SK_Info);
                    }
                    else Set_UserGlobalManagerInfo(SK_Info);
                }
            }

            return true;
        }

        /// <summary>
        /// 유저 갤럭시정보 저장
        /// </summary>
        public bool Save_GalaxyData()
        {
            // 유저 Galaxy 업데이트
            List<Packet_User_Galaxy> UserData = new List<Packet_User_Galaxy>();

            for (int i = 0; i < DicGalaxy.Count; ++i)
            {
                Data_Galaxy SK_Galaxy = DicGalaxy.Values[i];
                if (SK_Galaxy == null) continue;

                UserData.Add(SK_Galaxy.Get_Packet_User_Galaxy());
            }

            if (this.ICollectionCheck(UserData))
            {
                if (!DataIO.SaveData("Info05.bin", UserData,
                    (Data) => { return _aes256.AESEncrypt256(Data); }))
                    return false;
            }

            return true;
        }
        /// <summary>
        /// 유저 갤럭시정보 로드
        /// </summary>
        public bool Load_GalaxyData()
        {
            var UseData = DataIO.LoadData<List<Packet_User_Galaxy>>("Info05.bin",
                (Data) => { return _aes256.AESDecrypt256(Data); });
            if (this.ICollectionCheck(UseData))
            {
                for (int i = 0; i < UseData.Count; i++)
                {
                    Packet_User_Galaxy SK_Info = UseData[i];

                    if (SK_Info == null) continue;

                    Set_UserGalaxyInfo(SK_Info);
                }
            }

            return true;
        }

        /// <summary>
        /// 업적 관련 저장
        /// </summary>
        public bool Save_Achieve()
        {
            List<Packet_User_Achieve> UserData = new List<Packet_User_Achieve>();

            for(int i = 0; i < DicUserAchieve.Count; ++i)
            {
                User_Achieve Achieve = DicUserAchieve.Values[i];
                if (Achieve == null) continue;

                UserData.Add(Achieve.Get_Packet());
            }

            if (this.ICollectionCheck(UserData))
            {
                if (!DataIO.SaveData("Info06.bin", UserData,
                    (Data) => { return _aes256.AESEncrypt256(Data); }))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// 업적 관련 로드
        /// </summary>
        public bool Load_Achieve()
        {
            var UseData = DataIO.LoadData<List<Packet_User_Achieve>>("Info06.bin",
                (Data) => { return _aes256.AESDecrypt256(Data); });

            if (this.ICollectionCheck(UseData))
            {
                for (int i = 0; i < UseData.Count; i++)
                {
                    Packet_User_Achieve SK_Info = UseData[i];

                    if (SK_Info == null) continue;

                    Set_UserAchieveInfo(SK_Info);
                }
            }
            return true;
        }

        /// <summary>
        /// 모험 관련 저장
        /// </summary>
        public bool Save_Quest()
        {
            Packet_Quest Quest = new Packet_Quest();
            Quest.ExpeditionInfo = ExpeditionData.Get_Packet();

            if (!DataIO.SaveData("Info07.bin", Quest,
                (Data) => { return _aes256.AESEncrypt256(Data); }))
                return false;
            return true;
        }
        /// <summary>
        /// 모험 관련 로드
        /// </summary>
        public bool Load_Quest()
        {
            Packet_Quest Packet = DataIO.LoadData<Packet_Quest>("Info07.bin",
                (Data) => { return _aes256.AESDecrypt256(Data); });

            if (Packet != null)
            {
                ExpeditionData.Set_Packet(Packet.ExpeditionInfo);
            }
            return true;
        }

        /// <summary>
        /// 계정정보 초기화
        /// </summary>
        public bool Clear_UserData()
        {
            DataIO.DeleteFile("Info00.bin");
            DataIO.DeleteFile("Info09.bin");
            DataIO.DeleteFile("Info02.bin");
            DataIO.DeleteFile("Info03.bin");
            DataIO.DeleteFile("Info04.bin");
            DataIO.DeleteFile("Info05.bin");
            DataIO.DeleteFile("Info06.bin");
            DataIO.DeleteFile("Info07.bin");

            return true;
        }

        /// <summary>
        /// 로그인
        /// </summary>
        public void Req_Login(Action<Result, int> ResultAction)
        {
            NetworkManager.instance.Request(RequestUri + SRUri_Login,
                new Req_Login()
                {
                    ClientVersion = Application.version,
                    Platform = Platform,
                    UserInfo = UserInfo.Account,
                }, new ResultThreadWoker((byte[] AckArray) =>
                 {
                     Ack_Login ack = Packer.UnPacking<Ack_Login>(AckArray);
                     if (ack == null) return -1;

                     UserInfo.Set_Packet(ack);
                     return ack.Result;
                 }), ResultAction);
        }

        /// <summary>
        /// 유저 공통데이터 요청
        /// </summary>
        public void Req_UserState(Action<Result, int> ResultAction)
        {
            NetworkManager.instance.Request(RequestUri + SRUri_UserState, UserWork, new ResultThreadWoker(
                (byte[] AckArray) =>
                {
                    Ack_UserState ack = Packer.UnPacking<Ack_UserState>(AckArray);
                    if (ack == null)
                        return -1;

                    UserInfo.Set_Packet(ack);
                    return ack.Result;
                }), ResultAction);
        }

        /// <summary>
        /// 세이브 슬롯 정보 요청
        /// </summary>
        public void Req_GameData(Action<Result, int> ResultAction)
        {
            if (PlatformLogin == null)
                return;

            PlatformLogin(() =>
            {
                NetworkManager.instance.Request(RequestUri + SRUri_GameData, UserWork, new ResultThreadWoker(
                    (byte[] AckArray) =>
                    {
                        Ack_GameData ack = Packer.UnPacking<Ack_GameData>(AckArray);
                        if (ack == null)
                            return -1;

                        SaveSlotInfo.Slot01_Time = ack.Slot01_Time;
                        SaveSlotInfo.Slot02_Time = ack.Slot02_Time;
                        SaveSlotInfo.Slot03_Time = ack.Slot03_Time;

                        return ack.Result;
                    }), ResultAction);
            });
        }

        /// <summary>
        /// 자동저장
        /// </summary>
        public void Req_AutoSaveGameData(Action<Result, int> ResultAction)
        {
            Req_SaveGameData(1, ResultAction);
        }

        /// <summary>
        /// 클라우드 저장
        /// </summary>
        public void Req_SaveGameData(byte SlotNumber, Action<Result, int> ResultAction)
        {
            if (!UserInfo.IsLogined)
            {
                if (ResultAction != null) ResultAction(Result.Compleate, -1);
                return;
            }

            SortedList<string, byte[]> SaveData = new SortedList<string, byte[]>();

            AutoSaveLock = true;

            Save_Tutorial();
            Save_Character();
            Save_GoodsData();
            Save_StoreData();
            Save_GameData();
            Save_GalaxyData();
            Save_Achieve();
            Save_Quest();

            // Info 처리
            CloudeSave(SaveData, "Info00.bin");
            CloudeSave(SaveData, "Info09.bin");
            CloudeSave(SaveData, "Info02.bin");
            CloudeSave(SaveData, "Info03.bin");
            CloudeSave(SaveData, "Info04.bin");
            CloudeSave(SaveData, "Info05.bin");
            CloudeSave(SaveData, "Info06.bin");
            CloudeSave(SaveData, "Info07.bin");

            AutoSaveLock = false;

            NetworkManager.instance.Request(RequestUri + SRUri_GameDataSave,
                new Req_GameSave()
                {
                    SlotNumber = SlotNumber,
                    SaveData = SaveData
                }.Set_UserWork(UserWork, false)
                , new ResultThreadWoker((byte[] AckArray) =>
                {
                    Ack_GameSave ack = Packer.UnPacking<Ack_GameSave>(AckArray);
                    if (ack == null) return -1;

                    switch (ack.SlotNumber)
                    {
                        case 1:
                            SaveSlotInfo.Slot01_Time = ack.SaveTime;
                            break;

                        case 2:
                            SaveSlotInfo.Slot02_Time = ack.SaveTime;
                            break;

                        case 3:
                            SaveSlotInfo.Slot03_Time = ack.SaveTime;
                            break;
                    }

                    return ack.Result;
                }), ResultAction);
        }

        /// <summary>
        /// 클라우드 로드
        /// </summary>
        public void Req_LoadGameData(byte SlotNumber, Action<Result, int> ResultAction)
        {
            if (!UserInfo.IsLogined)
            {
                if (ResultAction != null) ResultAction(Result.Compleate, -1);
                return;
            }

            NetworkManager.instance.Request(RequestUri + SRUri_GameDataLoad,
                new Req_GameLoad()
                {
                    SlotNumber = SlotNumber
                }.Set_UserWork(UserWork, false),
                new ResultThreadWoker((byte[] AckArray) =>
                {
                    Ack_GameLoad ack = Packer.UnPacking<Ack_GameLoad>(AckArray);
                    if (ack == null) return -1;

                    CloudeLoad(ack.LoadData, "Info00.bin");
                    CloudeLoad(ack.LoadData, "Info09.bin");
                    CloudeLoad(ack.LoadData, "Info02.bin");
                    CloudeLoad(ack.LoadData, "Info03.bin");
                    CloudeLoad(ack.LoadData, "Info04.bin");
                    CloudeLoad(ack.LoadData, "Info05.bin");
                    CloudeLoad(ack.LoadData, "Info06.bin");
                    CloudeLoad(ack.LoadData, "Info07.bin");

                    return ack.Result;
                }), ResultAction);
        }


        #region Property
        public float Volume_BGM
        {
            get
            {
                if (UserInfo == null)
                    return 0;

                return UserInfo.LocalOptions.BGM_Volume;
            }
            set
            {
                if (UserInfo == null)
                    return;

                float Volume = value;

                if (Volume < 0) Volume = 0;
                else if (1 < Volume)
                    Volume = 1;

                UserInfo.LocalOptions.BGM_Volume = Volume;
            }
        }

        public float Volume_SE
        {
            get
            {
                if (UserInfo == null)
                    return 0;

                return UserInfo.LocalOptions.SE_Volume;
            }
            set
            {
                if (UserInfo == null)
                    return;

                float Volume = value;

                if (Volume < 0) Volume = 0;
                else if (1 < Volume)
                    Volume = 1;

                UserInfo.LocalOptions.SE_Volume = Volume;
            }
        }

        public bool Mute_BGM
        {
            get
            {
                if (UserInfo == null)
                    return false;

                return UserInfo.LocalOptions.IsBGM_Mute;
            }
            set
            {
                if (UserInfo == null)
                    return;

                UserInfo.LocalOptions.IsBGM_Mute = value;
            }
        }

        public bool Mute_SE
        {
            get
            {
                if (UserInfo == null)
                    return false;

                return UserInfo.LocalOptions.IsSE_Mute;
            }
            set
            {
                if (UserInfo == null)
                    return;

                UserInfo.LocalOptions.IsSE_Mute = value;
            }
        }

        public bool ScreenSaving()
        {
            if (UserInfo == null)
                return false;

            return UserInfo.LocalOptions.IsScreenSaving = !UserInfo.LocalOptions.IsScreenSaving;
        }

        public bool Vibrate()
        {
            if (UserInfo == null)
                return false;

            return UserInfo.LocalOptions.IsVibrate = !UserInfo.LocalOptions.IsVibrate;
        }
        #endregion

        /// <summary>
        /// 광물 적립
        /// </summary>
        public void CollectCrystal(BigInteger AddCrystal)
        {
            UserInfo.UserGoods.Crystal += AddCrystal;

            float Percent = 1f;

            Percent += Global.CollectGas;

            if (UserInfo.UserStore.IsStore_60001) Percent += 0.03f;
            if (UserInfo.UserStore.IsStore_60002) Percent += 0.03f;
            if (UserInfo.UserStore.IsStore_60003) Percent += 0.04f;

            UserInfo.UserGoods.GasMileage += Percent == 1 ? AddCrystal : AddCrystal * (int)(Percent * G_ConstValue.Precision) / G_ConstValue.Precision;

            if (0 < GasMileage && GasMileage <= UserInfo.UserGoods.GasMileage)
            {
                UserInfo.UserGoods.GasCollect += UserInfo.UserGoods.GasMileage / GasMileage;
                UserInfo.UserGoods.GasMileage %= GasMileage;
            }
        }

        /// <summary>
        /// 재화정보 초기화
        /// </summary>
        public bool Set_GoodsReset()
        {
            UserInfo.UserGoods.Crystal = 0;
            UserInfo.UserGoods.Gas = 0;
            UserInfo.UserGoods.GasMileage = 0;
            UserInfo.UserGoods._Crystal = "0";
            UserInfo.UserGoods._GasCollect = "0";
            UserInfo.UserGoods._GasMileage = "0";

            UserInfo.UserGoods.Gas = UserInfo.UserGoods.GasCollect;
            UserInfo.UserGoods._Gas = UserInfo.UserGoods.Gas.ToString();

            UserInfo.UserGoods.GasCollect = 0;

            return true;
        }

        public bool SaveFileCheck()
        {
            if (DataIO.FileExists("Info09.bin")) return true;
            if (DataIO.FileExists("Info02.bin")) return true;
            if (DataIO.FileExists("Info03.bin")) return true;
            if (DataIO.FileExists("Info04.bin")) return true;
            if (DataIO.FileExists("Info05.bin")) return true;
            if (DataIO.FileExists("Info06.bin")) return true;

            return false;
        }

        /// <summary>
        /// 클라우드 저장
        /// </summary>
        private void CloudeSave(SortedList<string, byte[]> SaveData, string Key)
        {
            byte[] _SaveData = DataIO.LoadBinaryData(Key);
            if (_SaveData != null)
                SaveData.Add(Key, _SaveData);
        }

        /// <summary>
        /// 클라우드 로드
        /// </summary>
        /// <param name="LoadData"></param>
        private void CloudeLoad(SortedList<string, byte[]> LoadData, string Key)
        {
            byte[] _LoadData = this.GetData_NE(LoadData, Key);

            if (_LoadData != null)
                DataIO.SaveBinaryData(Key, _LoadData);
            else DataIO.DeleteFile(Key);
        }
        #endregion

        #region Method
        /// <summary>
        /// 일정시간 모든행성의 광물 채집
        /// </summary>
        private BigInteger Get_TimeCrystal_Sec(IList<Data_Planet> Planets, int CollectSec)
        {
            if (!this.ICollectionCheck(Planets)) return 0;

            BigInteger Value = 0;

            for (int i = 0; i < Planets.Count; i++)
            {
                Data_Planet SK_Planet = Planets[i];
                if (SK_Planet == null) continue;

                if (!SK_Planet.Unlock)
                    continue;

                var Crystal = SK_Planet.CollectCrystal;

                if (1 < SK_Planet.CollectTimeInterval)
                {
                    Crystal *= G_ConstValue.Precision;
                    Crystal /= (int)(SK_Planet.CollectTimeInterval * G_ConstValue.Precision);
                }

                Value += Crystal * CollectSec;
            }

            CollectCrystal(Value);
            return Value;
        }

        /// <summary>
        /// 일정시간 모든행성의 광물 채집
        /// </summary>
        private BigInteger Get_TimeCrystal(IList<Data_Planet> Planets, int CollectSec)
        {
            if (!this.ICollectionCheck(Planets)) return 0;

            BigInteger Value = 0;

            for (int i = 0; i < Planets.Count; i++)
            {
                Data_Planet SK_Planet = Planets[i];
                if (SK_Planet == null) continue;

                if (!SK_Planet.Unlock)
                    continue;

                int Sec = (int)(CollectSec / SK_Planet.CollectTimeInterval);

                Value += SK_Planet.CollectCrystal * Sec;
            }

            CollectCrystal(Value);
            return Value;
        }

        /// <summary>
        /// 일정시간 모든 행성의 광물 채집 (GlobalOnly)
        /// </summary>
        private BigInteger Get_TimeCrystal_GlobalOnly(IList<Data_Planet> Planets, int CollectSec)
        {
            if (!this.ICollectionCheck(Planets)) return 0;

            BigInteger Value = 0;

            for (int i = 0; i < Planets.Count; i++)
            {
                Data_Planet SK_Planet = Planets[i];
                if (SK_Planet == null) continue;

                if (!SK_Planet.Unlock)
                    continue;

                int Sec = (int)(CollectSec / SK_Planet.CollectTimeInterval_ExpOnly);

                Value += SK_Planet.CollectCrystal_ExpOnly * Sec;
            }

            CollectCrystal(Value);
            return Value;
        }
        #endregion

        #region User
        private User_Info _UserInfo = new User_Info()
        {
            Account = new Packet_UserData(),
            LocalOptions = new Local_Options(),
            UserGoods = new User_Goods(),
            UserStore = new User_Store(),
            UserTutorial = new User_Tutorial(),
            User_Character = new User_Character(),
            UserWork = new Req_UserWork()
        };

        public User_Info UserInfo
        {
            get { return _UserInfo; }
            private set { _UserInfo = value; }
        }

        public User_SaveSlot SaveSlotInfo { get; private set; }
        #endregion
        #region Method
        /// <summary>
        /// 유저 공통채널
        /// </summary>
        private Req_UserWork UserWork { get { return UserInfo.Get_UserWork(); } }
        #endregion
        private byte[] Encrypt_Data(byte[] Data)
        {
            return _aes256.AESEncrypt256(Data);
        }
    }
}

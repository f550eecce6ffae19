/*
 * Drives startup and the play session. Awake brings up the core managers and sends network
 * exceptions and error-level logs to the server log request. Start runs the second init stage, and
 * OnInitComplete chains into platform login and title readiness. EnterGame turns on the main
 * pages, tutorial or notice, music and periodic crystal updates. ResetGame and LoadGame rebuild
 * play state while AutoSaveLock and CanOff hold off saving and back-button exits. InGame is the
 * shared switch that decides whether pause and quit save user data and whether Escape opens a quit
 * popup or exits.
 */
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using NetworkKit;
using UI_Script;
using UnityEngine;
using UnityEngine.UI;
using BriroDex;

/// <summary>
/// <para>설    명 : 게임 진입 매니저 클래스</para>
/// </summary>
public class GameManager : MonoSingleton<GameManager>
{
    #region Field
    public bool IsDebugDisplay; // 디버그 표시
    public bool InGame; // 현재 게임 진행 중

    /// <summary>
    /// 텍스트 데이터 로딩 전에는 SetActive(false) 시키는 UI
    /// </summary>
    [SerializeField]
    private Text Label_Debug;

    [SerializeField]
    private Intro Panel_Intro;

    /// <summary>
    /// 화면에 보일 로그
    /// </summary>
    public Text Label_Test;

    /// <summary>
    /// 갤러시 관련 UI
    /// </summary>
    [SerializeField]
    private Transform Off_Galaxy;

    /// <summary>
    /// 갤러시 관련가 아닌 UI
    /// </summary>
    [SerializeField]
    private Transform Off_UI;

    [SerializeField]
    private TouchScreen TouchWorker;


    [SerializeField]
    [Header("캐릭터 팩")]
    private CharacterPack _CharacterPackage;

    /// <summary>
    /// cleartime and clearcount track the test wipe key gesture, and Remove stops the gesture from
    /// running again once a wipe has started.
    /// </summary>
    private float cleartime;
    private int clearcount;
    private bool Remove;
    /// <summary>
    /// LogoReady is set from outside this class and TitleReady by the page-ready callback, and
    /// CheckReady opens the title only when both are true.
    /// </summary>
    public bool LogoReady;
    private bool TitleReady;
    private bool Req_GameTableFlag;
    /// <summary>
    /// Cleared for the whole of ResetGame and LoadGame, so Escape can neither quit nor open the
    /// quit popup while play state is half rebuilt.
    /// </summary>
    private bool CanOff = true;
    private bool _IsCameraActive = true;
    #endregion Field

    #region Property
    /// <summary>
    /// 인터넷 연결 여부
    /// </summary>
    public bool NetworkAble
    {
        get
        {
            // Any reachability other than NotReachable counts as online, including a carrier-only
            // connection. GameTableLoad uses this to choose between offline table loading and the
            // server version check.
            return Application.internetReachability != NetworkReachability.NotReachable;
        }
    }

    public bool OnTutorial { set; get; }

    public bool IsCameraActive
    {
        get
        {
            return _IsCameraActive;
        }

        set
        {
            // Returning on an unchanged value means the two UI roots and the frame rate are only
            // touched on a real transition.
            if (_IsCameraActive == value)
            {
                return;
            }

            _IsCameraActive = value;

            Off_Galaxy.gameObject.SetActive(value);
            Off_UI.gameObject.SetActive(value);

            // The galaxy and UI roots are hidden together with the frame-rate change, so turning
            // the camera off also drops the 40 fps target.
            Application.targetFrameRate = _IsCameraActive ? 40 : 0;
        }
    }

    public CharacterPack CharacterPackage
    {
        get
        {
            return _CharacterPackage;
        }
    }
    #endregion Property

    #region Test Function
    [Conditional("USE_TEST")]
    private void TCmd_CleanInfo()
    {
        // Pressing LeftControl more than 3 seconds after the last window start opens a new window
        // with the count at zero. For example: press Ctrl, release Ctrl (1), release Q (2),
        // release Ctrl (3), and the third release triggers the wipe.
        if (Input.GetKeyDown(KeyCode.LeftControl))
        {
            if (Remove)
            {
                return;
            }
            if (3f < Time.time - cleartime)
            {
                cleartime = Time.time;
                clearcount = 0;
            }
        }

        if (Input.GetKeyUp(KeyCode.LeftControl) || Input.GetKeyUp(KeyCode.Q))
        {
            ++clearcount;
            // The wipe runs on the third counted release, since the check is 2 < clearcount.
            if (2 < clearcount)
            {
                Remove = true;
                MonoSingleton<GameManager>.instance.InGame = false; //윈도우 포스팅 때매 ㅠ.ㅠ
                // Removes the stored version key, table, option and user files and clears
                // in-memory user and achievement data, then quits the application.
                PlayerPrefs.DeleteKey("Key_GameVersion");
                DataKit.DataIO.DeleteFile("GameTable.bin");
                DataKit.DataIO.DeleteFile("Option.bin");
                DataKit.DataIO.DeleteFile("Info01.bin");

                DataManager.UserData.Clear_UserData();
                DataManager.SocialData.Clear_Achieve();

                UnityEngine.Application.Quit();
            }
        }
    }

    [Conditional("USE_TEST")]
    private void TCmd_DebugLabel()
    {
        if (Label_Debug != null)
        {
            Label_Debug.gameObject.SetActive(true);
        }
    }
    #endregion

    #region MonoSingleton
    /// <summary><para>MONO_SINGLETON</para>
    /// <para>역 할 : 본 싱글톤 오브젝트의 초기화시점을 관리해주며, 초기화완료가 되지 않은 상태에서 컴포넌트의 기능을 수행하지 않도록 한다.</para>
    /// </summary>
    private void Awake()
    {
        //Async 초기화
        AsyncManager.instance.StartInit();

        //네트워크 초기화
        NetworkManager.instance.StartInit(NetworkType.DEVELOPER);

        //REQ 형태로 함
        DataManager.instance.StartInit();
        // Lets DataManager start the same platform login flow that OnInitComplete uses.
        DataManager.instance.PlatformLogin = PlatformLogin;

        // A null exception is ignored. Otherwise the message is sent, with the URI prepended to
        // the stack trace, and the request's result is discarded.
        NetworkManager.instance.ResultException = (NetUri, NetException) =>
        {
            if (NetException == null)
            {
                return;
            }

            DataManager.instance.Req_ClientLog(LogType.Error,
                                                       NetException.Message,
                                                       NetUri + ", " + NetException.StackTrace,
                                                       (result, code) => { });
        };

        Application.logMessageReceived += (_condition, _stackTrace, _type) =>
        {
            //로그 서버 전송
            bool saveFabric = false;

            // Exceptions and asserts are always sent. Errors are sent only when the message is
            // non-empty and not marked. Plain logs and warnings are never sent.
            switch (_type)
            {
                case LogType.Exception:
                case LogType.Assert:
                    saveFabric = true;
                    break;
                case LogType.Error:
                    if (string.IsNullOrEmpty(_condition))
                    {
                        break;
                    }
                    //디버그 로그는 제외
                    if (1 < _condition.Length && _condition[0] == '▷' && _condition[1] == ' ')
                    {
                        break;
                    }
                    saveFabric = true;
                    break;
            }

            if (saveFabric)
            {
                DataManager.instance.Req_ClientLog(_type,
                                                   _condition,
                                                   _stackTrace,
                                                   (result, code) => { });
            }
        };

        //화면 대기 상태
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        //60프레임 강제
        Application.targetFrameRate = PM_Data.G_ConstValue.FPS_Max;

        //디버깅 라벨
        if (Label_Debug != null)
        {
            Label_Debug.gameObject.SetActive(false);
        }

        // Label, sound and audio-pack managers are started before their lookup delegates are wired
        // below. Audio clips then come from AudioPackManager.Load, and label text comes from the
        // text data.
        LabelManager.instance.StartInit();

        SoundManager.instance.StartInit();
        AudioPackManager.instance.StartInit();

        SoundManager.instance.Set_ChannelAudio("BGM", 1, false);
        SoundManager.instance.Set_ChannelAudio("SE", 7, true);

        SoundManager.instance.Get_AudioClipEvent = AudioPackManager.instance.Load;

        LabelManager.instance.Get_TextEvent = DataManager.TextData.Get_LabelText;

        if (Panel_Intro != null)
        {
            Panel_Intro.gameObject.SetActive(true);
        }
        // Unlike Panel_Intro, TouchWorker is dereferenced without a null check, so it must be
        // assigned in the scene.
        TouchWorker.gameObject.SetActive(true);

        #region Test Code
        // This call vanishes from builds without USE_TEST.
        TCmd_DebugLabel();
        #endregion Test Code
    }

    private void Start()
    {
        // Runs the second stage after Awake has started the managers and wired the callbacks that
        // OnInit and OnInitComplete use.
        StartInit();
    }

    private void Update()
    {
        // The wipe keys are read every frame; the call vanishes from builds without USE_TEST.
        TCmd_CleanInfo();
    }

    private void FixedUpdate()
    {
        //백버튼 처리
        if (Input.GetKey(KeyCode.Escape))
        {
            // CanOff is false during ResetGame and LoadGame, so Escape is ignored there. Otherwise
            // a game in progress gets the quit popup and any other state exits directly.
            if (!CanOff)
            {
                return;
            }
            if (InGame)
            {
                //종료 팝업 출력 -> 마지막 조건
                PageManager.instance.SetActive_Page(true, E_PageName.PopQuit);
            }
            else
            {
                Application.Quit();
            }
        }
    }

    /// <summary><para>MONO_SINGLETON</para>
    /// <para>역 할 : OnDestroy(가비지 컬렉션) 발생시, 참조 해제 및 관련 처리를 수행해준다.</para>
    /// </summary>
    protected override void OnDestroy()
    {
        // The character pack is torn down before the singleton base clears the instance reference.
        if (CharacterPackage != null)
        {
            CharacterPackage.Destroy();
        }

        base.OnDestroy();
    }

    protected override void OnApplicationPause()
    {
        // Pausing saves only local files, because UserDataSave is called without AutoSave and so
        // skips the server request.
        if (InGame)
        {
            UserDataSave();
        }
    }

    protected override void OnApplicationQuit()
    {
        if (InGame)
        {
            // Quitting passes true, so besides the local saves the server auto-save request is
            // also sent.
            UserDataSave(true);
        }

        base.OnApplicationQuit();
    }
    #endregion MonoSingleton

    public void CheckReady()
    {
        // Called from both ready paths, so whichever of logo and title finishes second opens the
        // Title page.
        if (LogoReady && TitleReady)
        {
            PageManager.instance.SetActive_Page(true, E_PageName.Title);
        }
    }

    public void LogoOff()
    {
        if (Panel_Intro != null)
        {
            Panel_Intro.gameObject.SetActive(false);
        }
    }

    #region ComponentInit
    /// <summary>
    /// <para>함 수 명 : OnInit</para>
    /// <para>함수입력 : object</para>
    /// <para>설    명 : 실제 초기화를 수행하는 함수이다.</para>
    /// </summary>
    protected override void OnInit(object Argument)
    {
        //캐릭터 팩에 필요한 입력 클래스 생성
        if (CharacterPackage != null)
        {
            // Character pack first, then the page and sprite managers, then gameplay, platform,
            // purchase and ad managers. OnInitComplete relies on PageManager and PlatformManager
            // having been started here.
            CharacterPackage.StartInit();
        }
        PagePackManager.instance.StartInit();
        PageManager.instance.StartInit();
        SpritePackManager.instance.StartInit();

        DistributionManager.instance.StartInit();
        TalkManager.instance.StartInit();
        PlatformManager.instance.StartInit();
        PurchaseManager.instance.StartInit();

        ADManager.instance.StartInit();
    }

    /// <summary>
    /// <para>함 수 명 : OnInitComplete</para>
    /// <para>함수출력 : </para>
    /// <para>함수입력 : </para>
    /// <para>설    명 : 킷 상태가 true가 될 때 반환되는 함수로, 보통 초기화 종료 후 불리우는 함수로서 사용된다.</para>
    /// </summary>
    protected override void OnInitComplete()
    {
        //기획 API 추가, 언어 코드 지원
        DataManager.instance.Load_LocalOptions();
        // Local options are loaded first so that the stored country code is available for the
        // label manager.
        LabelManager.instance.CountryCode = (E_CountryCode)DataManager.UserData.UserInfo.LocalOptions.CountryCode;

        //타이틀 화면 에셋 로딩
        PageManager.instance.Set_ParentInfoReady = () =>
        {
            //게임로고 UI, 타이틀UI
            TitleReady = true;
            // The title flag is set and checked before the icon, interface and galaxy pages are
            // readied, so the title can open without waiting for them.
            CheckReady();

            PageManager.instance.SetReady_Page(new E_PageName[] { E_PageName.Icons, E_PageName.Interface, E_PageName.Galaxy });
        };

        // The platform is initialized before PlatformLogin reads its login state.
        PlatformManager.Platform.Initialize();

        PlatformLogin();
        Label_Test.text = DataKit.DataIO.LocalPath;
    }
    #endregion ComponentInit

    #region PlatformManager
    public void PlatformLogin(System.Action LoginSuccess = null)
    {
        // If the platform already has an account and DataManager is logged in with that same
        // account key, only the user state is refreshed. Any other case stores the platform
        // account as the key and runs a full login.
        if (MonoSingleton<PlatformManager>.instance.IsLogined)
        {
            //로그인 요청
            if (DataManager.instance.UserInfo.IsLogined && DataManager.instance.UserInfo.Account.Key_Account == PlatformManager.Platform.Account)
            {
                UserState(LoginSuccess);
            }
            else
            {
                Label_Debug.text = "ID : " + PlatformManager.Platform.Account;
                MonoSingleton<DataManager>.instance.UserInfo.Account.Key_Account = PlatformManager.Platform.Account;
                Login(LoginSuccess);
            }
        }
        else
        {
            // When the platform itself is not logged in, a platform login runs first. On failure
            // the debug label shows the error text and LoginSuccess is never called.
            PlatformManager.Platform.Login((result) =>
            {
                if (result == true)
                {
                    Label_Debug.text = "ID : " + PlatformManager.Platform.Account;
                    MonoSingleton<DataManager>.instance.UserInfo.Account.Key_Account = PlatformManager.Platform.Account;
                    Login(LoginSuccess);
                }
                else
                {
                    Label_Debug.text = "Social Fail...";
                }
            });
        }
    }

    /// <summary>
    /// 최초 로그인 호출 Or 자동 로그인 실패시 사용
    /// </summary>
    private void Login(System.Action LoginSuccess = null)
    {
        DataManager.instance.Req_Login((Result, Code) =>
        {
            // LoginSuccess runs only on SUCCESS with an OK code for a user that is not blocked.
            // Every other outcome leaves it uncalled, and UserState applies the same filter.
            if (Result == Result.SUCCESS)
            {
                if (Code == (int)GsException.OK)
                {
                    if (LoginSuccess != null)
                    {
                        if (DataManager.instance.UserInfo.IsBlock == false)
                        {
                            LoginSuccess();
                        }
                    }
                }
            }
        });
    }

    /// <summary>
    /// 로컬 세이브 파일 보유중 호출
    /// </summary>
    private void UserState(System.Action LoginSuccess = null)
    {
        DataManager.instance.Req_UserState((Result, Code) =>
        {
            if (Result == Result.SUCCESS)
            {
                if (Code == (int)GsException.OK)
                {
                    if (LoginSuccess != null)
                    {
                        if (DataManager.instance.UserInfo.IsBlock == false)
                        {
                            LoginSuccess();
                        }
                    }
                }
            }
        });
    }
    #endregion PlatformManager

    public void FailOff()
    {
        // Removes only the version key and the table file before quitting, leaving the option and
        // user files that the test wipe also deletes.
        Remove = true;
        InGame = false; //윈도우 포스팅 때매 ㅠ.ㅠ
        PlayerPrefs.DeleteKey("Key_GameVersion");
        DataKit.DataIO.DeleteFile("GameTable.bin");

        UnityEngine.Application.Quit();
    }

    public void NewClient()
    {
        // Clearing InGame before opening the new-client link means pause and quit skip saving and
        // Escape exits without the popup.
        InGame = false;

        UnityEngine.Application.OpenURL(DataManager.instance.Uri_NewClient);
    }

    public void EnterGame()
    {
        // Main pages are opened before the tutorial or notification pages, so those popups appear
        // over them.
        PageManager.instance.SetActive_Page(true, E_PageName.Icons, E_PageName.BuffIcons, E_PageName.Interface, E_PageName.Galaxy);

        //튜토리얼 체크
        if (DataManager.UserData.UserInfo.UserTutorial.Tut00_Clear == false)
        {
            // An uncleared first tutorial opens it. The notice is requested only when tutorials 1
            // through 4 are all clear, so a partly finished sequence gets neither page.
            PageManager.instance.SetActive_Page(true, E_PageName.Tutorial_000);
        }
        else if (DataManager.UserData.UserInfo.UserTutorial.Tut01_Clear &&
                 DataManager.UserData.UserInfo.UserTutorial.Tut02_Clear &&
                 DataManager.UserData.UserInfo.UserTutorial.Tut03_Clear &&
                 DataManager.UserData.UserInfo.UserTutorial.Tut04_Clear == true)
        {
            //튜토리얼이 다 완료됐으면 공지 팝업 사용
            DataManager.instance.Req_Notify((Result, Code) =>
            {
                if (Result == Result.SUCCESS)
                {
                    if (Code == (int)GsException.OK)
                    {
                        PageManager.instance.SetActive_Page(true, E_PageName.PopNotification);
                    }
                }
            });
        }

        //메인 갤러시 실행
        if (DataManager.UserData.Mute_BGM == false)
        {
            AudioSourceGroup AudioGroup = SoundManager.instance.Get_ChannelAudio("BGM");

            // Music starts only when BGM is not muted and the channel exists. The channel is
            // stopped before the looped track starts, and source 0 is faded in.
            if (AudioGroup != null)
            {
                SoundManager.instance.Set_ChannelStop("BGM");
                SoundManager.instance.Set_AudioPlayLoop("BGM", "GameAudioPack", "bgm_track01");

                StartCoroutine(CO_FADE_IN(AudioGroup.Get_AudioSource(0)));
            }
        }

        // The crystal display refresh starts here and keeps running for the life of this object.
        StartCoroutine(CO_UPDATE_GOODS());

        if (TouchWorker != null)
        {
            // The delegate reads the option on every call, so later changes to screen saving take
            // effect without reassigning it.
            TouchWorker.UseScreenSave =
                delegate
                {
                    return DataManager.UserData.UserInfo.LocalOptions.IsScreenSaving;
                };
        }

        LabelManager.instance.Set_UpdateLabel();

        DistributionManager.instance.StartTakeOff();

        DataManager.SpaceObjectData.Set_StartCharging();
        DataManager.PlanetData.Set_CollectCrystal_MinSec();
    }

    public void PageClean()
    {
        //선택 창 처리
        PageManager.instance.SetActive_Page(false,
                                            E_PageName.PopPlanetInfo,
                                            E_PageName.PopManager,
                                            E_PageName.PopQuestInfo,
                                            E_PageName.PopStore,
                                            E_PageName.PopOption,
                                            E_PageName.PopGift,
                                            E_PageName.PopUnlock,
                                            E_PageName.PopBuy,
                                            E_PageName.PopReset,
                                            E_PageName.PopClose,
                                            E_PageName.BG01);
    }

    public void ResetGame()
    {
        // Saving and back-button exits are held off until the last lines, so a pause during the
        // reset cannot write half-reset data.
        DataManager.instance.AutoSaveLock = true;
        CanOff = false;

        bool ScreenSave = DataManager.UserData.UserInfo.LocalOptions.IsScreenSaving;
        // Screen saving is switched off for the duration and restored at the end only if it was on
        // before.
        if (ScreenSave)
        {
            DataManager.UserData.UserInfo.LocalOptions.IsScreenSaving = false;
        }
        // TouchLock blocks input while the reset runs and is hidden again near the end, while
        // PopResetEffect is left open.
        PageManager.instance.SetActive_Page(true, E_PageName.PopResetEffect, E_PageName.TouchLock);

        //플레이 오브젝트 리셋
        DataManager.ManagerData.Set_ManagerReset();
        // Data is reset first and the interface and galaxy pages afterward, so the pages rebuild
        // from already-cleared data.
        DataManager.PlanetData.Set_PlanetReset();
        DataManager.GalaxyData.Set_GalaxyReset();

        DataManager.StoreData.Set_StoreReset();
        DataManager.UserData.Set_GoodsReset();

        DataManager.QuestData.Set_ExpeditionReset();

        Page_GameInterface Interface = PageManager.instance.Get_Page<Page_GameInterface>(E_PageName.Interface);
        Interface.SetReset();
        PageClean();

        // The selected manager is cleared both in TalkManager and in the stored option key.
        TalkManager.instance.SelectManager(null, false);
        DataManager.UserData.UserInfo.LocalOptions.SelectManagerKey = 0;

        //Galaxy Clean 처리
        Page_MainGame Galaxy = PageManager.instance.Get_Page<Page_MainGame>(E_PageName.Galaxy);
        Galaxy.SetReset();

        PageManager.instance.SetActive_Page(false, E_PageName.TouchLock);
        if (ScreenSave)
        {
            DataManager.UserData.UserInfo.LocalOptions.IsScreenSaving = true;
        }
        CanOff = true;

        DataManager.instance.AutoSaveLock = false;
    }

    public void LoadGame()
    {
        // The Loading page covers the whole rebuild and is closed as the last step.
        PageManager.instance.SetActive_Page(true, E_PageName.Loading);

        DataManager.instance.AutoSaveLock = true;
        CanOff = false;

        bool ScreenSave = DataManager.UserData.UserInfo.LocalOptions.IsScreenSaving;
        if (ScreenSave)
        {
            DataManager.UserData.UserInfo.LocalOptions.IsScreenSaving = false;
        }

        Page_GameInterface Interface = PageManager.instance.Get_Page<Page_GameInterface>(E_PageName.Interface);
        Interface.SetReset();
        PageClean();

        TalkManager.instance.SelectManager(null, false);
        DataManager.UserData.UserInfo.LocalOptions.SelectManagerKey = 0;

        //Galaxy Clean 처리
        Page_MainGame Galaxy = PageManager.instance.Get_Page<Page_MainGame>(E_PageName.Galaxy);
        Galaxy.SetReset();

        // The pages are reset before the saved data is loaded, following the same lock and
        // screen-saving pattern as ResetGame.
        DataManager.instance.Load_Tutorial();
        DataManager.instance.Load_Character();
        DataManager.instance.Load_GoodsData();
        DataManager.instance.Load_StoreData();
        DataManager.instance.Load_Achieve();
        DataManager.instance.Load_GameData();
        DataManager.instance.Load_GalaxyData();
        DataManager.instance.Load_Quest();

        PageManager.instance.SetActive_Page(false, E_PageName.TouchLock);
        if (ScreenSave)
        {
            DataManager.UserData.UserInfo.LocalOptions.IsScreenSaving = true;
        }
        CanOff = true;

        DataManager.instance.AutoSaveLock = false;

        PageManager.instance.SetActive_Page(false, E_PageName.Loading);
    }

    public void Vibrate()
    {
        // Vibrates only when the user's vibration option is on.
        if (DataManager.UserData.UserInfo.LocalOptions.IsVibrate == true)
        {
            UnityEngine.Handheld.Vibrate();
        }
    }

    public void GameTableLoad(System.Action<Result, int> LoadResult)
    {
        // A null callback makes the call do nothing, not even the version check.
        if (LoadResult == null)
        {
            return;
        }

        //오프라인 플레이 여부 판단
        if (NetworkAble == false)
        {
            // Offline, the locally stored table is loaded with no version check.
            DataManager.instance.Load_GameTableData_Async(LoadResult);
        }
        else
        {
            Req_GameTableFlag = true;

            DataManager.instance.Req_GameVersionCheck((VerResult, VerCode) =>
            {
                // SUCCESS with ALREADY_EXIST opens the NewClient page, and LoadResult is never
                // called on that path.
                if ((VerResult == Result.SUCCESS && VerCode == (int)GsException.ALREADY_EXIST))
                {
                    PageManager.instance.SetActive_Page(true, E_PageName.NewClient);
                }
                else if (DataManager.instance.VersionSame == true && (VerResult == Result.SUCCESS && VerCode == (int)GsException.OK))
                {
                    // With a matching version, the stored table is loaded. A failed local load
                    // falls back to a download, reported directly to LoadResult.
                    DataManager.instance.Load_GameTableData_Async((TableReuslt, TableCode) =>
                    {
                        if (TableReuslt == Result.SUCCESS && TableCode == (int)GsException.OK)
                        {
                            LoadResult(TableReuslt, TableCode);
                        }
                        else
                        {
                            GameTableDownload(LoadResult);
                        }
                    });
                }
                else
                {
                    // Any other version outcome downloads the table. The table version is saved
                    // only on SUCCESS with an OK code, and the result is always passed on.
                    GameTableDownload((TableResult, TableCode) =>
                    {
                        if (TableResult == Result.SUCCESS && TableCode == (int)GsException.OK)
                        {
                            DataManager.instance.Save_TableVersion();
                        }
                        LoadResult(TableResult, TableCode);
                    });
                }
            });
        }
    }

    private void GameTableDownload(System.Action<Result, int> DownResult)
    {
        DataManager.instance.Req_GameTable((NewResult, Code) =>
        {
            //테이블 처리관련
            if (NewResult == Result.SUCCESS)
            {
                // The table is saved on SUCCESS whatever the code is, before the caller is told
                // the result.
                DataManager.instance.Save_GameTableData_Async();
            }

            //로딩 처리 통과
            DownResult(NewResult, Code);
            // The flag is cleared after the callback runs, so code inside DownResult still sees it
            // set.
            Req_GameTableFlag = false;
        });
    }


    #region UserData I/O

    public bool UserDataLoad()
    {
        DataManager.UserData.Load_Tutorial();
        DataManager.UserData.Load_GoodsData();
        DataManager.UserData.Load_StoreData();
        DataManager.UserData.Load_Achieve();
        DataManager.UserData.Load_GalaxyData();
        DataManager.UserData.Load_GameData();
        DataManager.UserData.Load_Quest();
        DataManager.UserData.Load_Character();
        // After loading the user data this writes the local options, and the method reports true
        // whatever the loads did.
        DataManager.UserData.Save_LocalOptions();

        return true;
    }

    public bool UserDataSave(bool AutoSave = false)
    {
        // ResetGame and LoadGame set this lock, so pause and quit saves return false while they
        // run.
        if (DataManager.instance.AutoSaveLock == true)
        {
            return false;
        }

        DataManager.UserData.Save_Tutorial();
        DataManager.UserData.Save_GoodsData();
        DataManager.UserData.Save_StoreData();
        DataManager.UserData.Save_GalaxyData();
        DataManager.UserData.Save_GameData();
        DataManager.UserData.Save_Quest();
        DataManager.UserData.Save_Character();
        DataManager.UserData.Save_Achieve();

        // The server auto-save is fire-and-forget; its result does not change the true returned
        // after the local saves.
        if (AutoSave == true)
        {
            //기획 요청
            DataManager.instance.Req_AutoSaveGameData((Result, Code) => { });
        }

        return true;
    }
    #endregion UserData I/O

    #region Coroutine
    private IEnumerator CO_UPDATE_GOODS()
    {
        Page_GameInterface Interface =
            PageManager.instance.Get_Page<Page_GameInterface>(E_PageName.Interface);

        if (Interface == null)
        { yield break; }

        // One cached wait object gives four crystal refreshes per second.
        WaitForSeconds Wait = new WaitForSeconds(0.25f);
        while (true)
        {
            Interface.UpdateCrystal();
            yield return Wait;
        }
    }

    private IEnumerator CO_FADE_IN(AudioSource TargetAudio)
    {
        if (TargetAudio == null)
        { yield break; }

        WaitForSeconds Wait = new WaitForSeconds(0.01f);
        // Adding 0.01 every 0.01 seconds takes about 100 steps from silence to full volume, and
        // longer if frames are slower than the wait.
        while (TargetAudio.volume < 1)
        {
            TargetAudio.volume += 0.01f;
            yield return Wait;
        }
        // Float steps can overshoot 1, so the volume is set to exactly 1 at the end.
        TargetAudio.volume = 1f;
    }
    #endregion Coroutine
}

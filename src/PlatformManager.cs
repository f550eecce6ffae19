using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

public class PlatformManager : MonoSingleton<PlatformManager>, IPlatform, IGPGS, IGameCenter
{
    #region 공용
    /// <summary>
    /// 플랫폼 공용
    /// </summary>
    static public IPlatform Platform { get { return PlatformManager.instance; } }
    public bool IsLogined { get { return Social.localUser.authenticated; } }
    /// <summary>
    /// 로컬 유저
    /// </summary>
    public ILocalUser LocalUser { get { return Social.localUser; } }
    /// <summary>
    /// 계정(ID)
    /// </summary>
    public string Account { get { return IsLogined == true ? LocalUser.id : string.Empty; } }
    /// <summary>
    /// 이메일
    /// </summary>
    public string E_Mail
    {
        get
        {
            if (IsLogined == false)
                return string.Empty;

#if UNITY_ANDROID
            return (LocalUser as GooglePlayGames.PlayGamesLocalUser).Email;
#else
            return string.Empty;
#endif
        }
    }
    public void Initialize()
    {
#if UNITY_ANDROID
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                GPGS_Initialize();
                break;
        }
#endif
    }
    public void Login(Action<bool> LoginCallBack)
    {
        if (LoginCallBack == null)
            return;

        if (IsLogined == true)
            LoginCallBack.Invoke(true);
        else
            Social.localUser.Authenticate(LoginCallBack);
    }
    public void Logout()
    {
#if UNITY_ANDROID
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                GPGS_Logout();
                break;
        }
#endif
    }
    public Texture2D GetThumbnail() { return (IsLogined == true) ? LocalUser.image : null; }
    public string GetName() { return (IsLogined == true) ? LocalUser.userName : string.Empty; }
    /// <summary>
    /// 리더보드 출력
    /// </summary>
    public void ShowLeaderBoard() { Social.ShowLeaderboardUI(); }
    /// <summary>
    /// 업적 출력
    /// </summary>
    public void ShowAchievement() { Social.ShowAchievementsUI(); }
    /// <summary>
    /// 업적 달성
    /// </summary>
    /// <param name="UnlockID">업적 고유 ID</param>
    /// <param name="ResultCallBack">연동 추후 결과</param>
    public void ClearAchievement(string UnlockID, Action<bool> ResultCallBack = null)
    {
        if (IsLogined == true)
            Social.ReportProgress(UnlockID, 100.0, ResultCallBack);
        else if (ResultCallBack != null)
            ResultCallBack.Invoke(false);
    }
    /// <summary>
    /// 업적 객관식 업적 반영 처리
    /// </summary>
    /// <param name="UnlockID">업적 고유 ID</param>
    /// <param name="NowProgress">현재 업적 진행도</param>
    /// <param name="ResultCallBack">연동 추후 결과</param>
    public void ProgressAchievement(string UnlockID, double NowProgress, Action<bool> ResultCallBack = null)
    {
        if (IsLogined == true)
            Social.ReportProgress(UnlockID, NowProgress, ResultCallBack);
        else if (ResultCallBack != null)
            ResultCallBack.Invoke(false);
    }
    /// <summary>
    /// 점수 등록
    /// </summary>
    /// <param name="Score">점수</param>
    /// <param name="LeadereBoardID">리더 보드 리스트 고유 ID</param>
    /// <param name="ResultCallBack">연동 추후 결과</param>
    public void PostToLeaderboard(long Score, string LeadereBoardID, Action<bool> ResultCallBack = null)
    {
        if (IsLogined == true)
            Social.ReportScore(Score, LeadereBoardID, ResultCallBack);
        else if (ResultCallBack != null)
            ResultCallBack.Invoke(false);
    }
    #endregion
    #region 구글 플레이 서비스
    /// <summary>
    /// 구글 플레이 서비스
    /// </summary>
    static public IGPGS GPGS { get { return PlatformManager.instance; } }
    public void GPGS_Initialize()
    {
#if UNITY_ANDROID
        GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = false;
        GooglePlayGames.PlayGamesPlatform.Activate();
#endif
    }
    public void GPGS_Logout()
    {
#if UNITY_ANDROID
        if (IsLogined == false)
            return;

        (Social.Active as GooglePlayGames.PlayGamesPlatform).SignOut();
#endif
    }
    #endregion
    #region 게임 센터
    /// <summary>
    /// 게임 센터
    /// </summary>
    static public IGameCenter GameCenter { get { return PlatformManager.instance; } }
    #endregion
}

#region ▶ Interface
#region ● 공용
public interface IPlatform
{
    /// <summary>
    /// 로그인 상황
    /// </summary>
    bool IsLogined { get; }
    /// <summary>
    /// 로컬 유저
    /// </summary>
    ILocalUser LocalUser { get; }
    /// <summary>
    /// 계정(ID)
    /// </summary>
    string Account { get; }
    /// <summary>
    /// 이메일
    /// </summary>
    string E_Mail { get; }
    void Initialize();
    void Login(Action<bool> LoginCallBack);
    void Logout();
    Texture2D GetThumbnail();
    string GetName();
    void ShowLeaderBoard();
    void ShowAchievement();
    void ClearAchievement(string UnlockID, Action<bool> ResultCallBack = null);
    void ProgressAchievement(string UnlockID, double NowProgress, Action<bool> ResultCallBack = null);
    void PostToLeaderboard(long Score, string LeadereBoardID, Action<bool> ResultCallBack = null);
}
#endregion
#region ● 구글 플레이 서비스
public interface IGPGS
{
    /// <summary>
    /// 구글 플레이 서비스 초기화
    /// </summary>
    void GPGS_Initialize();
    /// <summary>
    /// 구글 플레이 서비스 로그아웃
    /// </summary>
    void GPGS_Logout();
}
#endregion
#region ● 게임 센터
public interface IGameCenter
{

}
#endregion
#endregion

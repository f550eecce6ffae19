/*
 * Declares per-platform client hooks: a platform configuration, a token client per player id, and
 * a callback-based stats fetch on a native client pointer.
 */
namespace GooglePlayGames {
    using GooglePlayGames.BasicApi;
    using GooglePlayGames.Native.PInvoke;

    internal interface IClientImpl {
	PlatformConfiguration CreatePlatformConfiguration();
	TokenClient CreateTokenClient(string playerId, bool reset);
	void GetPlayerStats(System.IntPtr apiClientPtr, System.Action<CommonStatusCodes, PlayerStats> callback);
    }
}

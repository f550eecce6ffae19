/*
 * Disables the missing-XML-comment warning 1591 for this file, which declares a progress-reporting
 * delegate and a token client offering email, access and id tokens, some in callback form.
 */
#pragma warning disable 1591

namespace GooglePlayGames {
    using System;
    using GooglePlayGames.BasicApi;

    internal delegate void ReportProgress(string id, double progress,
	System.Action<bool> callback);

    internal interface TokenClient {
	string GetEmail();
	void GetEmail(System.Action<CommonStatusCodes, string> callback);
	string GetAccessToken();
	void GetIdToken(string serverClientId, Action<string> idTokenCallback);
	void SetRationale(string rationale);
    }
}

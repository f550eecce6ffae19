/*
 * Gathers shared declarations the game compiles against: callback delegates, a stretch-direction
 * flag set, lifecycle interfaces, constant ids for Play Games achievements and leaderboards, and
 * the pieces of the game-server request URL. It also declares interfaces and enums under Android
 * Play Games and mobile-ads namespaces, so the rest of the code can build against those type
 * names. Nothing here holds state or runs logic. Every member is a type, a signature or a
 * compile-time constant, so the behavior lives in the classes that implement or call them.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
//-------------------------------------내부생성.
#region
public delegate void ElementHandler(object sender);
/// <summary>
/// Generic form of ElementHandler that passes a typed value instead of an object, so handlers need
/// no cast.
/// </summary>
public delegate void ElementHandler<TValue>(TValue sender);
/// <summary>
/// Marked Flags so values combine with bitwise OR, with each direction owning one bit.
/// </summary>
[Flags]
public enum F_Strectch : byte {
    None = 0,
    Horizental = 1,
    Vertical = 2,
    /// <summary>
    /// All is 3, the OR of Horizental (1) and Vertical (2), so testing (value &amp; Horizental) !=
    /// 0 is true for both Horizental and All.
    /// </summary>
    All = 3
}
//use item-------------------------------

public interface IDestroy {
    /// <summary>
    /// Settable handler slot paired with Destroy; because the property has a setter, callers can
    /// assign it or combine handlers with += on it.
    /// </summary>
    ElementHandler OnDestroyEvent { get; set; }
    void Destroy();
}

public interface IComponentInit {
    /// <summary>
    /// The sender argument defaults to null, so implementers must accept calls that pass no context
    /// object.
    /// </summary>
    bool StartInit(object sender = null);
}

#endregion

namespace DataKit {
    /// <summary>
    /// The class constraint means a converter may legally return null for its result.
    /// </summary>
    public delegate TValue ConvertHandler<TValue>(TValue sender) where TValue : class;
}

#region GPGS전용

namespace Com.Google.Android.Gms.Common.Api {
    /// <summary>
    /// Mirrors the Java result interface by name: anything that reports a Status through getStatus.
    /// </summary>
    public interface Result {
	Com.Google.Android.Gms.Common.Api.Status getStatus();
    }
    /// <summary>
    /// The type parameter must itself be a Result, so onResult always receives an object exposing
    /// getStatus.
    /// </summary>
    public interface ResultCallback<R> where R : Com.Google.Android.Gms.Common.Api.Result {
	void onResult(R result);
    }
}
namespace Com.Google.Android.Gms.Games.Stats {
    public interface Stats {
	/// <summary>
	/// Takes the API client and a forceReload switch and hands back a pending result, so player
	/// stats are not returned directly by this call.
	/// </summary>
	Com.Google.Android.Gms.Common.Api.PendingResult<Com.Google.Android.Gms.Games.Stats.Stats_LoadPlayerStatsResultObject> loadPlayerStats(Com.Google.Android.Gms.Common.Api.GoogleApiClient apiClient, bool forceReload);
    }
    /// <summary>
    /// A Result specialization, so a stats load outcome carries both a Status and the PlayerStats
    /// from getPlayerStats.
    /// </summary>
    public interface Stats_LoadPlayerStatsResult : Com.Google.Android.Gms.Common.Api.Result {
	Com.Google.Android.Gms.Games.Stats.PlayerStats getPlayerStats();
    }
}
#endregion
/// <summary>
/// Achievement and leaderboard id strings, grouped only by their achievement_ or leaderboard_ name
/// prefix; as const fields their values are copied into each call site at compile time, so changing
/// one means rebuilding the code that uses it.
/// </summary>
public static class GPGS {
    public const string achievement_2_max = "<achievement_2_max_id>";
    public const string leaderboard_14_ = "<leaderboard_14_id>";
    public const string leaderboard_3_ = "<leaderboard_3_id>";
    public const string achievement_21_999 = "<achievement_21_999_id>";
    public const string achievement_12_999 = "<achievement_12_999_id>";
    public const string achievement_4_ = "<achievement_4_id>";
    public const string achievement_23_max = "<achievement_23_max_id>";
    public const string achievement_3_999 = "<achievement_3_999_id>";
    public const string achievement_2_15 = "<achievement_2_15_id>";
    public const string achievement_5_max = "<achievement_5_max_id>";
    public const string achievement_10000_max = "<achievement_10000_max_id>";
    public const string achievement_19_999 = "<achievement_19_999_id>";
    public const string achievement_1__ = "<achievement_1___id>";
    public const string leaderboard_T_ = "<leaderboard_T_id>";
    public const string leaderboard_15_ = "<leaderboard_15_id>";
    public const string leaderboard_TBR_ = "<leaderboard_TBR_id>";
    public const string achievement_12_max = "<achievement_12_max_id>";
    public const string achievement_15_999 = "<achievement_15_999_id>";
    public const string leaderboard_4_ = "<leaderboard_4_id>";
    public const string achievement_6_999 = "<achievement_6_999_id>";
    public const string achievement_17_max = "<achievement_17_max_id>";
    public const string achievement_8_max = "<achievement_8_max_id>";
    public const string leaderboard_10000_ = "<leaderboard_10000_id>";
    public const string leaderboard_16_ = "<leaderboard_16_id>";
    public const string achievement_8_999 = "<achievement_8_999_id>";
    public const string achievement_2_999 = "<achievement_2_999_id>";
    public const string achievement_H1000_ = "<achievement_H1000_id>";
    public const string achievement_18_999 = "<achievement_18_999_id>";
    public const string achievement_23_999 = "<achievement_23_999_id>";
    public const string achievement_9_999 = "<achievement_9_999_id>";
    public const string leaderboard_20_ = "<leaderboard_20_id>";
    public const string leaderboard_5_ = "<leaderboard_5_id>";
    public const string leaderboard_10001_ = "<leaderboard_10001_id>";
    public const string achievement_10_999 = "<achievement_10_999_id>";
    public const string achievement_21_max = "<achievement_21_max_id>";
    public const string achievement_1_999 = "<achievement_1_999_id>";
    public const string achievement_3_max = "<achievement_3_max_id>";
    public const string achievement_16_max = "<achievement_16_max_id>";
    public const string achievement_BD200_ = "<achievement_BD200_id>";
    public const string achievement_1_15 = "<achievement_1_15_id>";
    public const string leaderboard_17_ = "<leaderboard_17_id>";
    public const string leaderboard_21_ = "<leaderboard_21_id>";
    public const string leaderboard_6_ = "<leaderboard_6_id>";
    public const string achievement_22_999 = "<achievement_22_999_id>";
    public const string achievement_13_999 = "<achievement_13_999_id>";
    public const string leaderboard_TH_ = "<leaderboard_TH_id>";
    public const string achievement_4_999 = "<achievement_4_999_id>";
    public const string achievement_14_max = "<achievement_14_max_id>";
    public const string leaderboard_18_ = "<leaderboard_18_id>";
    public const string achievement_6_max = "<achievement_6_max_id>";
    public const string leaderboard_10_ = "<leaderboard_10_id>";
    public const string achievement_10001_max = "<achievement_10001_max_id>";
    public const string leaderboard_TF_ = "<leaderboard_TF_id>";
    public const string achievement_BR200_ = "<achievement_BR200_id>";
    public const string achievement_16_999 = "<achievement_16_999_id>";
    public const string leaderboard_22_ = "<leaderboard_22_id>";
    public const string achievement_7_999 = "<achievement_7_999_id>";
    public const string achievement_9_max = "<achievement_9_max_id>";
    public const string leaderboard_TBD_ = "<leaderboard_TBD_id>";
    public const string achievement_15_max = "<achievement_15_max_id>";
    public const string leaderboard_19_ = "<leaderboard_19_id>";
    public const string leaderboard_11_ = "<leaderboard_11_id>";
    public const string achievement_10_max = "<achievement_10_max_id>";
    public const string achievement_BR1000_ = "<achievement_BR1000_id>";
    public const string achievement_1_max = "<achievement_1_max_id>";
    public const string achievement_Reset_1_ = "<achievement_Reset_1_id>";
    public const string leaderboard_23_ = "<leaderboard_23_id>";
    public const string leaderboard_8_ = "<leaderboard_8_id>";
    public const string achievement_20_999 = "<achievement_20_999_id>";
    public const string achievement_11_999 = "<achievement_11_999_id>";
    public const string achievement_1_ = "<achievement_1_id>";
    public const string achievement_22_max = "<achievement_22_max_id>";
    public const string leaderboard_12_ = "<leaderboard_12_id>";
    public const string achievement_4_max = "<achievement_4_max_id>";
    public const string leaderboard_7_ = "<leaderboard_7_id>";
    public const string achievement_Reset_2_ = "<achievement_Reset_2_id>";
    public const string achievement_3__ = "<achievement_3___id>";
    public const string leaderboard_9_ = "<leaderboard_9_id>";
    public const string achievement_14_999 = "<achievement_14_999_id>";
    public const string leaderboard_1_ = "<leaderboard_1_id>";
    public const string achievement_5_999 = "<achievement_5_999_id>";
    public const string achievement_2_ = "<achievement_2_id>";
    public const string achievement_7_max = "<achievement_7_max_id>";
    public const string leaderboard_13_ = "<leaderboard_13_id>";
    public const string achievement_2__ = "<achievement_2___id>";
    public const string achievement_H200_ = "<achievement_H200_id>";
    public const string achievement_BD1000__ = "<achievement_BD1000___id>";
    public const string achievement_17_999 = "<achievement_17_999_id>";
    public const string achievement_19_max = "<achievement_19_max_id>";
    public const string leaderboard_2_ = "<leaderboard_2_id>";
    public const string achievement_3_ = "<achievement_3_id>";
    public const string achievement_13_max = "<achievement_13_max_id>";
    public const string achievement_20_max = "<achievement_20_max_id>";
    public const string achievement_11_max = "<achievement_11_max_id>";
    public const string achievement_18_max = "<achievement_18_max_id>";
}
/// <summary>
/// Builds server request URLs from compile-time string pieces: DefaultReq ends with the command
/// query key, so a full request is DefaultReq followed by one of the command constants below.
/// </summary>
public static class G_Uri {
    public const string Domina = "http://gameserver.example:888";
    public const string ReqAspx = "/Request.aspx";   //server file
    public const string Command = "?command=";
    /// <summary>
    /// Joined at compile time as host, then page path, then the command= key, so the command name
    /// has to be appended last.
    /// </summary>
    public const string DefaultReq =
	Domina + ReqAspx +
	Command;
    //
    public const string G_GameVersion = "G_GameVersion";
    /// <summary>
    /// Unlike the bare command names, this and G_Notify end with &amp;PlatformType=, so the caller
    /// must append a platform value after it or the parameter is sent empty.
    /// </summary>
    public const string G_GameTable = "G_GameTable&PlatformType=";
    public const string G_Notify = "G_Notify&PlatformType=";
    //
    public const string G_PurchaseInvestigation = "G_PurchaseInvestigation";
    public const string S_PurchaseInvestigation = "S_PurchaseInvestigation";
    public const string S_Account_Login = "S_Account_Login";
    public const string G_UserState = "G_UserState";
    public const string G_GameData = "G_GameData";
    public const string S_GameData_Save = "S_GameData_Save";
    public const string G_GameData_Load = "G_GameData_Load";
    //
    public const string S_Log_Client = "S_Log_Client";
}

/// <summary>
/// Try-style lookup: returns whether a key could be produced and writes it to Key; TValue is a
/// reference type, so the item passed may be null.
/// </summary>
public delegate bool GetKeyHandler<TKey, TValue>(TValue sender, out TKey Key) where TValue : class;
/// <summary>
/// Maps the element at Index of ItemArray to a result item; both type parameters are reference
/// types, so null is a possible return.
/// </summary>
public delegate TItem ItemWorkHandler<TValue, TItem>(TValue[] ItemArray, int Index) where TValue : class where TItem : class;
/// <summary>
/// Overload of ItemWorkHandler by type-parameter count that also reports a key through its out
/// parameter, which the handler must assign before returning.
/// </summary>
public delegate TItem ItemWorkHandler<TValue, TKey, TItem>(TValue[] ItemArray, out TKey Key, int Index) where TValue : class where TItem : class;
namespace GoogleMobileAds.Api {
    using System;

    /// <summary>
    /// Explicit values fix each position's integer, so reordering the entries would not change what
    /// stored or passed numbers mean.
    /// </summary>
    public enum AdPosition {
	Top = 0,
	Bottom = 1,
	TopLeft = 2,
	TopRight = 3,
	BottomLeft = 4,
	BottomRight = 5
    }

    /// <summary>
    /// Types of native template setting formats.
    /// </summary>
    public enum NativeAdType {
	CustomTemplate
    }

    /// <summary>
    /// Resolution types enumeration.
    /// </summary>
    public enum PurchaseResolutionType {
	/// <summary>
	/// Failure is 0, so a default-initialized value of this enum reads as Failure.
	/// </summary>
	Failure = 0,
	Success = 1,
	Cancelled = 2,
	InvalidProduct = 3
    }
    /// <summary>
    /// Gender enum.
    /// </summary>
    public enum Gender {
	/// <summary>
	/// Unknown is 0, the value an unset field of this type holds.
	/// </summary>
	Unknown = 0,
	Male = 1,
	Female = 2
    }
    /// <summary>
    /// Interface for a custom in-app purchase type.
    /// </summary>
    public interface ICustomInAppPurchase {
	/// <summary>
	/// Gets the product identifier.
	/// </summary>
	/// <value>The product identifier.</value>
	string ProductId { get; }

	/// <summary>
	/// Records the resolution.
	/// </summary>
	/// <param name="resolution">Resolution.</param>
	void RecordResolution(PurchaseResolutionType resolution);
    }

    /// <summary>
    /// Interface that handles custom in-app purchases.
    /// </summary>
    public interface ICustomInAppPurchaseProcessor {
	/// <summary>
	/// Processes the in-app purchase.
	/// </summary>
	/// <param name="purchase">Purchase.</param>
	void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }

    /// <summary>
    /// The interface that defines what methods a processor must override to handle completed purchases.
    /// This interface can also run validation on the completed purchase.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor {
	/// <summary>
	/// Method called when a purchase is completed
	/// </summary>
	/// <param name="result"></param>
	void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

	/// <summary>
	/// Optional method called when a purchase is about to be completed. Grants you the opportunity
	/// to do a client-side sanity check before purchasing or provide information about
	/// the product before it's purchased.
	/// </summary>
	/// <param name="sku">The ID of the product about to be purchased.</param>
	/// <returns>True if the purchase should continue. False will abort the purchase for the product sent.</returns>
	bool IsValidPurchase(string sku);

	/// <summary>
	/// Optional method to help validate purchases client-side. Only relevant for Android/Google Play.
	/// </summary>
	string AndroidPublicKey { get; }

    }
    /// <summary>
    /// The interface to wrap the result of a successful purchase.
    /// </summary>
    public interface IInAppPurchaseResult {
	/// <summary>
	/// The ID of the product that was purchased.
	/// </summary>
	string ProductId { get; }

	/// <summary>
	/// A call to the plugin to let it know that the purchase has been finished on the server. For consumable products,
	/// this will consume the purchase.
	/// </summary>
	void FinishPurchase();
    }

}

namespace GoogleMobileAds.iOS {
    using System.Collections.Generic;

    /// <summary>
    /// Plain value struct of three independent switches, one per native ad kind; a default instance
    /// has all three false.
    /// </summary>
    public struct NativeAdTypes {
	public bool customTemplateAd;

	public bool appInstallAd;

	public bool contentAd;
    }
}

namespace GoogleMobileAds.Common {
    using System;
    using System.Collections.Generic;
    using GoogleMobileAds.Api;

    /// <summary>
    /// Loader contract: LoadAd takes a request, and outcomes come back through the two events,
    /// either a failure or a loaded custom native template.
    /// </summary>
    internal interface IAdLoaderClient {
	event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
	event EventHandler<CustomNativeEventArgs> onCustomNativeTemplateAdLoaded;

	void LoadAd(AdRequest request);
    }

    /// <summary>
    /// Banner contract: the view is created from an ad unit id, size and screen position, then
    /// loaded, shown, hidden or destroyed through the other calls, with outcomes reported through
    /// the five events.
    /// </summary>
    internal interface IBannerClient {
	event EventHandler<EventArgs> OnAdLoaded;
	event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
	event EventHandler<EventArgs> OnAdOpening;
	event EventHandler<EventArgs> OnAdClosed;
	event EventHandler<EventArgs> OnAdLeavingApplication;

	void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

	void LoadAd(AdRequest request);

	void ShowBannerView();

	void HideBannerView();

	void DestroyBannerView();
    }

    /// <summary>
    /// Native template contract: assets are addressed by string key, GetAvailableAssetNames lists
    /// those keys, and text or raw image bytes are fetched per key.
    /// </summary>
    internal interface ICustomNativeTemplateClient {
	string GetTemplateId();
	byte[] GetImageByteArray(string key);
	List<string> GetAvailableAssetNames();
	string GetText(string key);
	void PerformClick(string assetName);
	void RecordImpression();
    }
}

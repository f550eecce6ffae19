// Placeholders for SDK types the code names only as types (in its own interfaces and delegates): Google Play
// Games, Google Mobile Ads, the Google Play services Java bindings, and Coffee.UIExtensions. They have no members;
// the project declares the other types of these namespaces itself.

namespace GooglePlayGames.BasicApi
{
    public enum CommonStatusCodes { }
    public class PlayerStats { }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation { }
}

namespace GooglePlayGames.Native.PInvoke
{
    public class PlatformConfiguration { }
}

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : System.EventArgs { }
    public class CustomNativeEventArgs : System.EventArgs { }
    public class AdRequest { }
    public class AdSize { }
}

namespace Com.Google.Android.Gms.Common.Api
{
    public class GoogleApiClient { }
    public class PendingResult<R> { }
    public class Status { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class PlayerStats { }
    public class Stats_LoadPlayerStatsResultObject { }
}

namespace Coffee.UIExtensions
{
    /// <summary>Placeholder: the code names this namespace only in a using.</summary>
    public class UIEffect { }
}

namespace GooglePlayGames.BasicApi {
    /// <summary>
    /// Defines where to load the data from.
    /// </summary>
    public enum DataSource {
	/// <summary>
	/// ReadCacheOrNetwork is 0, so an unset DataSource allows cached data. The leaderboard enums
	/// below start at 1, so their default 0 matches no member and has to be set explicitly.
	/// </summary>
	ReadCacheOrNetwork = 0,
	ReadNetworkOnly = 1,
    }

    /// <summary>
    /// Type of leaderboard collection to display in the ui.
    /// </summary>
    public enum LeaderboardCollection {
	/// <summary>
	/// A public leaderboard.
	/// </summary>
	Public = 1,

	/// <summary>
	/// A leaderboard restricted to the player's social graph.
	/// </summary>
	Social = 2
    }

    /// <summary>
    /// Determines where the leaderboard is centered for the leaderboard
    ///  UI visualization {@link #showLeaderboardUI showLeaderboardUI}
    ///  methods. Use: {@link #showLeaderboardUI showLeaderboardUI}.
    /// </summary>
    public enum LeaderboardStart {
	/// <summary>
	/// Start the displayed leaderboard at the top scores.
	/// </summary>
	TopScores = 1,

	/// <summary>
	/// Start the displayed leaderboard centered on the player's score.
	/// </summary>
	PlayerCentered = 2
    }

    /// <summary>
    /// Represents leaderboard time spans that can be used for score and player
    ///  score loading. Use: {@link #loadScores loadScores} and
    ///  {@link #loadPlayerCenteredScores loadPlayerCenteredScores}.
    /// 
    ///  <remarks><para>Determines the timespan a requested leaderboard will be
    ///  filtered to. This corresponds to the standard set of timespans available
    ///  within the Play Games UI.</para><para/></remarks>
    /// </summary>
    public enum LeaderboardTimeSpan {
	/// <summary>
	/// Display scores for today.
	/// </summary>
	Daily = 1,

	/// <summary>
	/// Display scores for this week.
	/// </summary>
	Weekly = 2,

	/// <summary>
	/// Display scores for all time.
	/// </summary>
	AllTime = 3
    }
}

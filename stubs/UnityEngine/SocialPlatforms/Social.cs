// Stand-in for UnityEngine.Social and UnityEngine.SocialPlatforms (ISocialPlatform, ILocalUser, IUserProfile, and
// the local platform): the sign-in service. The local user authenticates at once with the id the stand-in's
// settings name; reports and the achievement and leaderboard views are recorded (for tests), logged, and answered
// true. Nothing leaves the machine.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        internal static readonly List<(string achievementID, double progress)> s_Progress = new List<(string, double)>();
        internal static readonly List<(long score, string board)> s_Scores = new List<(long, string)>();

        public static ISocialPlatform Active { get; set; } = new Local();

        public static ILocalUser localUser { get { return Active.localUser; } }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }

        #region Records (read by tests)
        /// <summary>Every achievement progress the local platform accepted, in order.</summary>
        public static IReadOnlyList<(string achievementID, double progress)> ReportedProgress { get { return s_Progress; } }
        /// <summary>Every leaderboard score the local platform accepted, in order.</summary>
        public static IReadOnlyList<(long score, string board)> ReportedScores { get { return s_Scores; } }
        /// <summary>How often the achievement view was opened.</summary>
        public static int AchievementsUIShown { get; internal set; }
        /// <summary>How often the leaderboard view was opened.</summary>
        public static int LeaderboardUIShown { get; internal set; }

        /// <summary>Signed out, records empty: for the host's Reset.</summary>
        internal static void Reset()
        {
            Active = new Local();
            s_Progress.Clear();
            s_Scores.Clear();
            AchievementsUIShown = 0;
            LeaderboardUIShown = 0;
        }
        #endregion
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
        Texture2D image { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }

    /// <summary>The platform Social.Active starts with. Calls back at once, on the caller's thread.</summary>
    public class Local : ISocialPlatform
    {
        private readonly LocalUser m_User = new LocalUser();

        public ILocalUser localUser { get { return m_User; } }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (!Accepts(callback))
                return;
            Social.s_Progress.Add((achievementID, progress));
            Debug.Log("[Social] ReportProgress " + achievementID + " " + progress);
            callback?.Invoke(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!Accepts(callback))
                return;
            Social.s_Scores.Add((score, board));
            Debug.Log("[Social] ReportScore " + board + " " + score);
            callback?.Invoke(true);
        }

        public void ShowAchievementsUI()
        {
            Social.AchievementsUIShown++;
            Debug.Log("[Social] ShowAchievementsUI");
        }

        public void ShowLeaderboardUI()
        {
            Social.LeaderboardUIShown++;
            Debug.Log("[Social] ShowLeaderboardUI");
        }

        /// <summary>As Unity's local platform: a report before sign-in is refused.</summary>
        private bool Accepts(Action<bool> callback)
        {
            if (m_User.authenticated)
                return true;
            Debug.LogWarning("[Social] not signed in: report refused");
            callback?.Invoke(false);
            return false;
        }
    }

    public class LocalUser : ILocalUser
    {
        public bool authenticated { get; private set; }
        public string id { get; private set; } = "0";
        public string userName { get; private set; } = "Lerpz";
        /// <summary>A blank picture once signed in.</summary>
        public Texture2D image { get; private set; }

        /// <summary>Signs in at once with the user id from the stand-in's settings.</summary>
        public void Authenticate(Action<bool> callback)
        {
            id = StandIn.Settings.UserId;
            userName = "Player " + id;
            image = new Texture2D() { name = "LocalUserImage" };
            authenticated = true;
            Debug.Log("[Social] Authenticate " + id);
            callback?.Invoke(true);
        }
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    /// <summary>Placeholder: the code names this namespace only in a using.</summary>
    public class GameCenterPlatform : Local
    {
    }
}

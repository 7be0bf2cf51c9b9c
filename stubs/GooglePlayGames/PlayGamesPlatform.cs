// Stand-in for Google Play Games (GooglePlayGames.PlayGamesPlatform): signs in a local player,
// keeps the achievements unlocked by ReportProgress and each leaderboard's best score, logs the
// Show...UI calls and hands out the saved-game client. The kept state is readable through
// UnlockedAchievements and BestScores; Reset() drops the instance for a fresh start.

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        private static PlayGamesPlatform _instance;

        private readonly LocalUser _localUser = new LocalUser();
        private readonly HashSet<string> _unlockedAchievements = new HashSet<string>();
        private readonly Dictionary<string, long> _bestScores = new Dictionary<string, long>();
        private readonly SavedGameClient _savedGameClient;

        public static bool DebugLogEnabled { get; set; }

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new PlayGamesPlatform();
                }

                return _instance;
            }
        }

        private PlayGamesPlatform()
        {
            _savedGameClient = new SavedGameClient(this);
            UnlockedAchievements = new ReadOnlySet<string>(_unlockedAchievements);
            BestScores = new ReadOnlyDictionary<string, long>(_bestScores);
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            _instance = new PlayGamesPlatform();
        }

        public static PlayGamesPlatform Activate()
        {
            return Instance;
        }

        /// <summary>
        /// Stand-in only: drops the instance (sign-in, achievements, scores) so a test starts
        /// fresh. Saved games stay in their files.
        /// </summary>
        public static void Reset()
        {
            _instance = null;
        }

        public ILocalUser localUser
        {
            get { return _localUser; }
        }

        public ISavedGameClient SavedGame
        {
            get { return _savedGameClient; }
        }

        /// <summary>
        /// The ids of the achievements unlocked so far (progress of 100 or more).
        /// </summary>
        public IReadOnlySet<string> UnlockedAchievements { get; private set; }

        /// <summary>
        /// The best score reported to each leaderboard, by leaderboard id.
        /// </summary>
        public IReadOnlyDictionary<string, long> BestScores { get; private set; }

        public void Authenticate(Action<bool> callback, bool silent)
        {
            _localUser.SignedIn = true;
            Log("local player signed in (silent: " + silent + ")");
            if (callback != null)
            {
                callback(true);
            }
        }

        public void ReportProgress(string achievementId, double progress, Action<bool> callback)
        {
            bool success = _localUser.SignedIn && !string.IsNullOrEmpty(achievementId);
            if (success && progress >= 100)
            {
                _unlockedAchievements.Add(achievementId);
            }

            Log("achievement [" + achievementId + "] progress " + progress + ": " + success);
            if (callback != null)
            {
                callback(success);
            }
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            bool success = _localUser.SignedIn && !string.IsNullOrEmpty(board);
            if (success)
            {
                long best;
                if (!_bestScores.TryGetValue(board, out best) || score > best)
                {
                    _bestScores[board] = score;
                }
            }

            Log("leaderboard [" + board + "] score " + score + ": " + success);
            if (callback != null)
            {
                callback(success);
            }
        }

        public void ShowAchievementsUI()
        {
            Debug.Log("[Play Games] achievements UI shown");
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            Debug.Log("[Play Games] leaderboard UI shown: " + leaderboardId);
        }

        private static void Log(string message)
        {
            if (DebugLogEnabled)
            {
                Debug.Log("[Play Games] " + message);
            }
        }

        private class LocalUser : ILocalUser
        {
            public bool SignedIn;

            public bool authenticated
            {
                get { return SignedIn; }
            }
        }
    }
}

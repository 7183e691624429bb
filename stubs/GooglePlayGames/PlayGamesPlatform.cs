// Stand-in for the Google Play Games plug-in (GooglePlayGames): sign-in succeeds only with the host's
// --account; leaderboards keep each player's best score, in memory and in boards.json under --data.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        /// <summary>The account the host was started with; null makes sign-in fail.</summary>
        public static string Account { get; set; }
        public static bool DebugLogEnabled { get; set; }
        public static PlayGamesPlatform Instance { get; private set; }

        class Profile : ILocalUser
        {
            public string id { get; set; }
            public string userName { get; set; }
            public void Authenticate(Action<bool> callback) { Instance.Authenticate(callback); }
        }

        class Entry : IScore
        {
            public string userID { get; set; }
            public long value { get; set; }
            public int rank { get; set; }
        }

        class Store
        {
            public Dictionary<string, string> Names { get; set; } = new Dictionary<string, string>();
            public Dictionary<string, Dictionary<string, long>> Boards { get; set; } = new Dictionary<string, Dictionary<string, long>>();
        }

        readonly Profile user = new Profile();
        Store store;

        static string FilePath => Engine.DataDirectory == null ? null : Path.Combine(Engine.DataDirectory, "boards.json");

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            Instance = new PlayGamesPlatform();
            Instance.store = FilePath != null && File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
        }

        public static void Activate() { Social.Active = Instance; }

        public ILocalUser localUser => user;

        static void Log(string line)
        {
            if (DebugLogEnabled)
                Debug.Log("Play Games: " + line);
        }

        /// <summary>Answers a second later, as the sign-in screen would.</summary>
        void Authenticate(Action<bool> callback)
        {
            Engine.After(1f, () => {
                if (Account != null) {
                    user.id = "player_" + Account.ToLowerInvariant();
                    user.userName = Account;
                    store.Names[user.id] = Account;
                    Log("signed in as " + Account);
                } else {
                    Log("sign-in failed");
                }
                callback(Account != null);
            });
        }

        public void SignOut()
        {
            if (user.id != null)
                Log("signed out " + user.userName);
            user.id = null;
            user.userName = null;
        }

        public void SetGravityForPopups(Gravity gravity) { }

        /// <summary>Keeps the signed-in player's best score on the board.</summary>
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (user.id == null) {
                callback(false);
                return;
            }
            if (!store.Boards.TryGetValue(board, out var scores))
                store.Boards[board] = scores = new Dictionary<string, long>();
            if (!scores.TryGetValue(user.id, out long best) || score > best)
                scores[user.id] = score;
            if (FilePath != null)
                File.WriteAllText(FilePath, JsonSerializer.Serialize(store));
            Log(string.Format("posted {0} to {1}", score, board));
            callback(true);
        }

        /// <summary>The board sorted by value, highest first, ranked from 1, at most rowCount rows.</summary>
        public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardCollection collection, LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
        {
            store.Boards.TryGetValue(leaderboardId, out var scores);
            IScore[] rows = (scores ?? new Dictionary<string, long>())
                .OrderByDescending(s => s.Value).Take(rowCount)
                .Select((s, i) => (IScore)new Entry { userID = s.Key, value = s.Value, rank = i + 1 }).ToArray();
            callback(new LeaderboardScoreData(rows));
        }

        /// <summary>Profiles in the order of the ids asked; unknown ids are left out.</summary>
        public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
        {
            callback(userIDs.Where(store.Names.ContainsKey).Select(id => (IUserProfile)new Profile { id = id, userName = store.Names[id] }).ToArray());
        }
    }
}

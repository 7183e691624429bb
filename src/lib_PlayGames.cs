/*
 * Wraps Google Play Games sign-in, sign-out, score posting and leaderboard loading behind static
 * methods. Start must run before SignIn, because activation makes the Play Games platform the
 * active Social platform that SignIn relies on. Asynchronous results come back through the
 * PlayGames_Event events rather than return values.
 */
using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public static class lib_PlayGames
{
    public static bool isOnline { get; set; }
    public static string userName { get; set; }

    public static void Start ()
    {
        PlayGamesClientConfiguration configuration = new PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.InitializeInstance(configuration);
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();
    }

    public static void SignIn ()
    {
        Social.localUser.Authenticate((bool success) =>
        {
            // On success the popup gravity is set and the user name is cached; on failure the name
            // keeps its previous value.
            if (success)
            {
                ((PlayGamesPlatform)Social.Active).SetGravityForPopups(Gravity.BOTTOM);
                userName = Social.localUser.userName;
            }
            isOnline = success;
            // Raised on both success and failure; handlers read isOnline to tell which happened.
            PlayGames_Event.SignIn();
        });
    }
    public static void SignOut ()
    {
        PlayGamesPlatform.Instance.SignOut();
    }


    public static void PostingScoreboard (long score, string ID)
    {
        // The outcome of the post is ignored.
        Social.ReportScore(score, ID, (bool success) =>
        {
        });
    }

    public static void ScoreboardStatus_Top (string ID)
    {
        // Requests at most 100 public all-time top scores.
        PlayGamesPlatform.Instance.LoadScores(ID, LeaderboardStart.TopScores, 100, LeaderboardCollection.Public, LeaderboardTimeSpan.AllTime, (LeaderboardScoreData data) =>
        {
            if (data.Scores.Length > 0)
            {
                List<string> userIds = new List<string>();
                foreach (IScore score in data.Scores)
                {
                    userIds.Add(score.userID);
                }
                Social.LoadUsers(userIds.ToArray(), (IUserProfile[] users) =>
                {
                    string scoreboard = string.Empty;
                    foreach (IScore score in data.Scores)
                    {
                        for (int i = 0; i < users.Length; i++)
                        {
                            if (users[i].id == score.userID)
                            {
                                if (scoreboard.Length > 0)
                                {
                                    scoreboard += "|";
                                }
                                // Entries follow the score order, as in
                                // "1/PlayerA/500|2/PlayerB/320"; a score whose user is not
                                // returned is left out.
                                scoreboard += string.Format("{0}/{1}/{2}", score.rank, users[i].userName, score.value);
                            }
                        }
                    }
                    PlayGames_Event.ScoreboardStatus(scoreboard);
                });
            }
            else
            {
                PlayGames_Event.ScoreboardStatus("none");
            }
        });
    }
}

/// <summary>
/// Each event starts with an empty handler, so raising it with no subscribers does not meet a null
/// delegate.
/// </summary>
public static class PlayGames_Event
{
    public static event Event_SignIn signIn = () =>
    {
    };
    public static void SignIn ()
    {
        signIn();
    }

    public static event Event_ScoreboardStatus scoreboardStatus = (string a) =>
    {
    };
    public static void ScoreboardStatus (string scoreboard)
    {
        scoreboardStatus(scoreboard);
    }
}

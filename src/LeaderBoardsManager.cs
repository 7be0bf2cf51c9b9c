/*
 * Static helpers that report the stored coins or scores to Google Play Games leaderboards and wire
 * buttons to open a leaderboard's UI. Both reporting and opening do nothing unless the local user
 * is authenticated, so calls made before sign-in are dropped without notice.
 */
using Inherits;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class LeaderBoardsManager
{
    public static void SendCoins()
    {
        var Storage = GameManager.Instance.Storage;
        SendScores(Storage.Coins, "LEADERBOARD_COINS_ID");
    }

    public static void SendScores()
    {
        var Storage = GameManager.Instance.Storage;
        SendScores(Storage.Scores, "LEADERBOARD_SCORES_ID");
    }

    /// <summary>
    /// The listener captures the id, so each button keeps the leaderboard it was given.
    /// </summary>
    public static void SetOpener(Button button, string leaderBoardId)
    {
        button.onClick.AddListener(() => {
            OpenLeaderBoard(leaderBoardId);
        });
    }

    public static void SendScores(int scores, string leaderBoardId)
    {
        if (PlayGamesPlatform.Instance.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.ReportScore(
                scores,
                leaderBoardId,
                (bool success) => {
                    Debug.Log("leerboard send [" + leaderBoardId + "] :" + success);
                }
            );
        }
    }

    static void OpenLeaderBoard(string leaderBoardId)
    {
        if (PlayGamesPlatform.Instance.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderBoardId);
        }
    }
}

/*
 * Signs in, reports scores and opens the leaderboard UI through static helpers. The public
 * instance methods only forward to them for callers holding a component reference. Results reach
 * only the log.
 */
using UnityEngine;

public class IosLeaderboard : MonoBehaviour {

    string leaderBoardID1 = "PROVIDE_YOUR_LEADERBOARD_ID_HERE";
    string leaderBoardID2 = "PROVIDE_YOUR_LEADERBOARD_ID_HERE";
    string leaderBoardID3 = "PROVIDE_YOUR_LEADERBOARD_ID_HERE";
    string leaderBoardID4 = "PROVIDE_YOUR_LEADERBOARD_ID_HERE";

    /// <summary>
    /// The static hooks below go through Unity's Social API, which is Game Center on iOS.
    /// </summary>
    public static void AuthenticateToGameCenter()
    {
        Social.localUser.Authenticate(success => Debug.Log("Game Center sign-in " + (success ? "succeeded" : "failed")));
    }
    public static void ReportScore(long score, string leaderboardID)
    {
        // A failed report is only logged and not retried; leaderboardID is passed through
        // unchanged.
        Social.ReportScore(score, leaderboardID, success => Debug.Log("Score " + score + (success ? " reported" : " not reported")));
    }

    public static void ShowLeaderboard()
    {
        Social.ShowLeaderboardUI();
    }

    public void OnLogin(string id)
    {
        AuthenticateToGameCenter();   
    }
    public void OnShowLeaderboard()
    {
        ShowLeaderboard();
    }
    public void OnPostScore(long Score, string leaderBoardID)
    {
        ReportScore(Score, leaderBoardID);
    }


}

using UnityEngine;

public class IosLeaderboard : MonoBehaviour {

    string leaderBoardID1 = "PROVIDE_YOUR_LEADERBOARD_ID_HERE";
    string leaderBoardID2 = "PROVIDE_YOUR_LEADERBOARD_ID_HERE";
    string leaderBoardID3 = "PROVIDE_YOUR_LEADERBOARD_ID_HERE";
    string leaderBoardID4 = "PROVIDE_YOUR_LEADERBOARD_ID_HERE";

    /// <summary>
    /// The static hooks below have empty bodies, so the instance handlers that forward to them have
    /// no effect yet.
    /// </summary>
    public static void AuthenticateToGameCenter()
    {
    }
    public static void ReportScore(long score, string leaderboardID)
    {
    }

    public static void ShowLeaderboard()
    {
    }

    /// <summary>
    /// The id argument is not passed on.
    /// </summary>
    public void OnLogin(string id)
    {
        AuthenticateToGameCenter();   
    }
    public void OnShowLeaderboard()
    {
        ShowLeaderboard();
    }
    /// <summary>
    /// Score and leaderboard ID are passed straight through to ReportScore.
    /// </summary>
    public void OnPostScore(long Score, string leaderBoardID)
    {
        ReportScore(Score, leaderBoardID);
    }


}

/*
 * Calls the leaderboard and mission components directly on objects built in code rather than
 * through a scene. It then checks the recorded Social requests, PlayerPrefs and the manager's own
 * lists.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The public calls that no scene of the game holds (leaderboard, missions), driven as a caller would.</summary>
public class OtherCallsTests : GameTest
{
    [Fact]
    public void TheLeaderboardSignsInPostsAScoreAndShowsIt()
    {
        StartReturningPlayer();
        // The list is cleared so the order check sees only the three calls below.
        Social.Requests.Clear();
        var leaderboard = new GameObject("Leaderboard").AddComponent<IosLeaderboard>();

        leaderboard.OnLogin("player");
        leaderboard.OnPostScore(4200, "best_time");
        leaderboard.OnShowLeaderboard();

        // Login, the score post and the display must reach Social in that order, and the score is
        // kept under its board id.
        Assert.Equal(new[] { "authenticate", "report 4200 to best_time", "show leaderboard" }, Social.Requests);
        Assert.Contains(new KeyValuePair<string, long>("best_time", 4200), Social.Scores);
    }

    /// <summary>
    /// Builds a sub mission with only a number and an obstacle chance set.
    /// </summary>
    static LevelsManager.Missions Mission(int number, int probability)
    {
        return new LevelsManager.Missions { missionNo = number, ObstacleProbability = probability };
    }

    [Fact]
    public void MissionsAreCountedSavedRestoredAndStartedWithTheirObstacles()
    {
        StartReturningPlayer();
        var manager = new GameObject("Levels").AddComponent<LevelsManager>();
        manager.levelsClass = new LevelsManager.LevelsClass();
        manager.configureBikes = new LevelsManager.ConfigureBikes { bikeMinValX = 2, bikeMaxValX = 3, bikeMinValZ = 5, bikeMaxValZ = 6 };
        manager.raceInformations = new LevelsManager.RaceInformations();
        manager.noOfTotalAiBikesPositionList = 2;
        manager.ObstaclesForLevel = new GameObject("Obstacles");
        manager.PlayerClone = new GameObject("Player");
        var cone = new GameObject("Cone");
        manager.levelsClass.levelsTracks.Add(new LevelsManager.LevelsTracks { subMissions = { Mission(1, 0), Mission(2, 100) }, ObstacleTypes = { cone, cone } });
        manager.levelsClass.levelsTracks.Add(new LevelsManager.LevelsTracks { subMissions = { Mission(3, 50) } });
        // A short wait lets the manager start up and count missions per track as a running total:
        // two in the first track, then 2 + 1 = 3.
        Run("wait 0.1");
        Assert.Equal(new List<int> { 2, 3 }, manager.levelSubMissionCountList);

        manager.levelsClass.levelsTracks[0].subMissions[1].isMissionComplete = true;
        // Only mission 2 is marked complete, so the later call for mission 3 leaves 2 saved as the
        // last completed.
        manager.SubMissionComp(2);
        manager.SubMissionComp(3);
        Assert.Equal(2, PlayerPrefs.GetInt("LastCompleted"));
        manager.levelsClass.levelsTracks[0].subMissions[1].isMissionComplete = false;
        // Unlocked reads the saved value back, marks mission 2 complete again and leaves mission 3
        // open.
        manager.Unlocked();
        Assert.True(manager.levelsClass.levelsTracks[0].subMissions[1].isMissionComplete);
        Assert.False(manager.levelsClass.levelsTracks[1].subMissions[0].isMissionComplete);

        // Mission 2 is in the first track. Its two AI positions sit at minus and plus the minimum
        // X of 2 and at the minimum Z of 5, and its 100 percent chance places both cones under the
        // obstacles object.
        manager.subMissionNo = 2;
        manager.MissionsStart();
        Assert.Equal(new Vector3(-2, 0, 5), manager.levelsClass.levelsTracks[0].AiBikeStartPositions[0]);
        Assert.Equal(new Vector3(2, 0, 5), manager.levelsClass.levelsTracks[0].AiBikeStartPositions[1]);
        Assert.Equal(2, manager.ObstacleList.Count);
        Assert.All(manager.ObstacleList, o => Assert.Equal(manager.ObstaclesForLevel.transform, o.transform.parent));

        // Mission 1 has a zero chance, so starting it leaves the list at the same two obstacles.
        manager.subMissionNo = 1;
        manager.MissionsStart();
        Assert.Equal(2, manager.ObstacleList.Count);
    }
}

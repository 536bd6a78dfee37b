/*
 * Plays whole races from the menu. StartRace gives the player the first car and opens every Mumbai
 * round with its first three levels, then picks a round and level and holds a small tilt. The
 * tests then let time pass, tap through the intro, and check the race scene and the Player and
 * AiCars found among active scene objects. They also check what the results scene stores and pays.
 * Two results tests skip the race: they set Globals themselves and load RaceOverScene directly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Race and results jobs, through the start and the same input.</summary>
public class RaceTests : GameTest
{
    /// <summary>A player with the first car and every Mumbai round open goes from the menu to a
    /// race, holding the tilt that follows the circular track.</summary>
    void StartRace(string roundButton, string levelButton = "Level1")
    {
        OwnFirstCar();
        // Every round in the enum is opened with levels 0 to 2, so any round button and Level1 to
        // Level3 can be pressed.
        foreach (ROUNDS round in System.Enum.GetValues(typeof(ROUNDS)))
        {
            DataStorage.UnlockRound(true, CITIES.MUMBAI, round);
            for (int level = 0; level < 3; level++) DataStorage.UnlockSubLevel(true, CITIES.MUMBAI, round, level);
        }
        StartReturningPlayer();
        // The tilt is set before Go, so it is held from the start of the race.
        Run("press Play", "wait 1", "press Mumbai", "wait 1", "press " + roundButton, "press " + levelButton, "wait 1", "tilt 0.1", "press Go", "wait 1");
    }

    /// <summary>
    /// Returns the first active object tagged Player; inactive copies are passed over.
    /// </summary>
    static CarAiScript Player { get { return Runtime.SceneObjects().First(g => g.tag == "Player" && g.activeInHierarchy).GetComponent<CarAiScript>(); } }

    /// <summary>
    /// Returns active AI cars only, so a car dropped by a knockout no longer counts.
    /// </summary>
    static CarAiScript[] AiCars { get { return Runtime.SceneObjects().Where(g => g.tag == "AI" && g.activeInHierarchy).Select(g => g.GetComponent<CarAiScript>()).ToArray(); } }

    [Fact]
    public void ACupRaceLinesUpTheDriversThenATapSkipsTheIntroToTheCountdown()
    {
        StartRace("CupRoundButton");
        Assert.Equal("CupRound", Runtime.LoadedSceneName);
        // The player is listed in the sixth slot after the five AI drivers, whose names come from
        // the ids in playersNamesIdList.
        Assert.Equal("Ace", TextOf("Driver6"));
        Assert.Equal(PlayerNames.GetAIName(Globals.playersNamesIdList[0]), TextOf("Driver1"));
        Assert.StartsWith("Don’t lower your speed", TextOf("Goal"));
        // The five AI prefabs get top speeds stepping down by 15, from 135 to 75.
        Assert.Equal(new[] { 135f, 120f, 105f, 90f, 75f }, AICarManager.instance.aiCarPrefabsList.Select(c => c.GetComponent<RCCCarControllerV2>().maxspeed));

        // Without a tap the intro is still running after three seconds, so the race has not begun.
        Run("wait 3");
        Assert.False(Globals.isRaceStart);
        // A tap skips the intro to the start lights. Two seconds later the race starts and the
        // player's car takes input.
        Run("tap", "wait 3");
        Assert.True(Shown("StartLights"));
        Run("wait 2");
        Assert.True(Globals.isRaceStart);
        Assert.True(Player.GetComponent<RCCCarControllerV2>().canControl);
    }

    [Fact]
    public void ATapDuringTheCountdownAfterTheWholeIntroStartsNoSecondCountdown()
    {
        StartRace("CupRoundButton");
        // Waiting 13.5 s lets the whole intro play out on its own, so the lights are already
        // counting.
        Run("wait 13.5");
        Assert.True(Shown("StartLights"));
        // The first lamp is still red after the tap, so the countdown goes on rather than starting
        // over. The race then begins on time with the lights hidden.
        Run("tap", "wait 0.3");
        Assert.Equal("LampRed", Find("Lamp1").GetComponent<MeshRenderer>().material.name);
        Run("wait 3.4");
        Assert.True(Globals.isRaceStart);
        Assert.False(Shown("StartLights"));
    }

    [Fact]
    public void ThePlayerFollowsTheTrackByTiltWhileTheAiFollowsItsWaypointsAndRanksAreKept()
    {
        StartRace("CupRoundButton");
        Run("tap", "wait 25");
        // Holding a 0.1 tilt keeps the car about 200 units from the origin, where it leads the
        // field at about 140 to 150.
        Assert.InRange(Vector3.Distance(Player.transform.position, Vector3.zero), 195f, 205f);
        Assert.Equal("1st", Player.rankText.GetComponent<TextMesh>().text);
        Assert.InRange(int.Parse(Player.speedText.GetComponent<TextMesh>().text), 140, 151);
        Assert.Equal(0, Player.rankOfPlayer);
        // The timer text starts with 00 minutes and the whole seconds of Player.time padded to two
        // digits, for example 00:07.
        Assert.StartsWith(string.Format("00:{0:00}.", (int)Player.time), Player.timerString);
        // Every AI car has passed more than 30 waypoints, and its brake zone limit is no longer
        // 150.
        Assert.All(AiCars, ai => Assert.True(ai.totalWaypointPassed > 30));
        Assert.All(AiCars, ai => Assert.NotEqual(150f, ai.brakeZoneSpeedLimit));

        // Full tilt turns the car against the track long enough to show the wrong way sign.
        Run("tilt 1", "wait 1.5");
        Assert.True(Shown("WrongWay"));

        // Plain boxes on the road, their colliders at the top of the scene, ahead of and beside an
        // AI car's sensors.
        var ai = AiCars[0].transform;
        new GameObject("Box").AddComponent<BoxCollider>().transform.position = ai.position + ai.forward * 7f;
        new GameObject("Box").AddComponent<BoxCollider>().transform.position = ai.position + ai.forward * 8f + ai.right * 5f;
        // A short wait lets the sensors meet the boxes; any error they raise would show up in
        // Errors.
        Run("wait 0.1");
        Assert.Empty(Errors);
    }

    [Fact]
    public void ACupRaceEndsAtTheFinishLineStoringTheResultAndWearingTheCar()
    {
        StartRace("CupRoundButton");
        // 45 s covers the tap, the countdown and the drive to the finish.
        Run("tap", "wait 45");
        Assert.Equal("RaceOverScene", Runtime.LoadedSceneName);
        Assert.Equal(1, Globals.currentUserRank);
        Assert.Equal(1, DataStorage.GetUserRank(CITIES.MUMBAI, ROUNDS.CUP_ROUND, 0));
        Assert.True(DataStorage.IsLevelCompleted(CITIES.MUMBAI, ROUNDS.CUP_ROUND, 0));
        Assert.Equal(1, DataStorage.GetUserTrophy(TROPHY.GOLD));
        // The race wears the car, which is expected to leave its service between 75 and 85
        // percent.
        Assert.InRange(DataStorage.GetCarServicePer(0), 75f, 85f);
    }

    [Fact]
    public void ALapLevelGoesOnAfterTheFirstLapAndEndsAfterTheSecond()
    {
        // Level2 is a two lap level. At 40 s the race is still running and shows Lap 2/2, and it
        // ends 35 s later.
        StartRace("CupRoundButton", "Level2");
        Run("tap", "wait 40");
        Assert.Equal("CupRound", Runtime.LoadedSceneName);
        Assert.Equal("Lap 2/2", Player.lapDetailObject.text);
        Run("wait 35");
        Assert.Equal("RaceOverScene", Runtime.LoadedSceneName);
        Assert.True(DataStorage.IsLevelCompleted(CITIES.MUMBAI, ROUNDS.CUP_ROUND, 1));
    }

    [Fact]
    public void AKnockoutDropsTheLastCarEveryTwentySecondsUntilThePlayerWins()
    {
        // Service is set low so the test can also see it end at zero.
        DataStorage.SetCarServicePer(0, 20f);
        StartRace("KnockoutRoundButton");
        // 26 s allows one twenty second elimination, leaving four of the five AI cars.
        Run("tap", "wait 26");
        Assert.Equal(4, AiCars.Length);
        // The dropped car is the first inactive prefab, and its index picks its name from
        // playersNamesIdList. The message is that name, two spaces and Is Eliminated.
        int dropped = AICarManager.instance.aiCarPrefabsList.FindIndex(car => !car.activeSelf);
        Assert.Equal(PlayerNames.GetAIName(Globals.playersNamesIdList[dropped]) + "  Is Eliminated", Player.eliminationMsgObject.text);
        // After further eliminations one AI car is left, and six seconds later the race ends with
        // the player first.
        Run("wait 74");
        Assert.Single(AiCars);
        Run("wait 6");
        Assert.Equal("RaceOverScene", Runtime.LoadedSceneName);
        Assert.Equal(1, Globals.currentUserRank);
        // From 20 percent, the service is expected to end at exactly 0.
        Assert.Equal(0f, DataStorage.GetCarServicePer(0));
    }

    [Fact]
    public void AKnockedOutPlayerEndsLastAndAWornOutCarLosesGrip()
    {
        DataStorage.SetCarServicePer(0, 40f);
        float grip = DataStorage.GetCarMaxwheelGrip(0);
        StartRace("KnockoutRoundButton");
        // A hard left tilt sends the car off the line, so the player is knocked out and ends sixth
        // of six.
        Run("tilt -1", "tap", "wait 25");
        Assert.Equal("RaceOverScene", Runtime.LoadedSceneName);
        Assert.Equal(6, Globals.currentUserRank);
        Assert.Equal(0f, DataStorage.GetCarServicePer(0));
        // A car worn to zero service loses the first entry of Constants.serviceCarWheelGrip from
        // its stored grip, compared to three decimal places.
        Assert.Equal(grip - Constants.serviceCarWheelGrip[0], DataStorage.GetCarMaxwheelGrip(0), 3);
    }

    [Fact]
    public void ATimeTrialRacesTheStoredBestTime()
    {
        StartRace("TimeTrialRoundButton");
        // No best time is stored yet, so only the goal is shown, and it is hidden again within
        // nine seconds.
        Assert.False(Shown("BestTime"));
        Assert.True(Shown("Goal"));
        Run("wait 9");
        Assert.False(Shown("Goal"));
        Assert.Empty(Errors);
        Run("wait 31");
        Assert.Equal("RaceOverScene", Runtime.LoadedSceneName);
        Assert.Equal(1, Globals.currentUserRank);
        // Some seconds after the results scene opens, the best time is saved as whole seconds
        // between 30 and 40.
        Run("wait 15");
        int best = DataStorage.GetTimetrialSecands();
        Assert.InRange(best, 30, 40);

        // Retry loads the time trial again with the saved best shown. The same tilt does not beat
        // it, so this run ends second.
        Run("press Retry", "wait 1");
        Assert.Equal("TimeTrial", Runtime.LoadedSceneName);
        Assert.Contains("Best", TextOf("BestTime"));
        Run("wait 40");
        Assert.Equal(2, Globals.currentUserRank);
    }

    [Fact]
    public void APinkSlipIsWonOrLostAtTheFinishEvenAfterALapLevel()
    {
        // The lap flag is set before the race, yet the pink slip still ends at its first finish.
        Globals.lapRound = true;
        StartRace("PinkSlipRoundButton");
        Run("wait 40");
        Assert.Equal("RaceOverScene", Runtime.LoadedSceneName);
        Assert.True(DataStorage.IsLevelCompleted(CITIES.MUMBAI, ROUNDS.PINK_SLIP, 0));

        // After going back to the round list through Next, Back and Back, Level3 (index 2) is
        // raced. It ends second and is not marked complete.
        Run("press Next", "wait 1", "press Back", "wait 1", "press Back", "wait 1", "press PinkSlipRoundButton", "tilt 0.1", "press Level3", "wait 1", "press Go", "wait 40");
        Assert.Equal("RaceOverScene", Runtime.LoadedSceneName);
        Assert.Equal(2, Globals.currentUserRank);
        Assert.False(DataStorage.IsLevelCompleted(CITIES.MUMBAI, ROUNDS.PINK_SLIP, 2));
    }

    [Fact]
    public void PauseStopsTheRaceEscapeAndResumeGoOnQuitLeavesCChangesTheViewAndRReloads()
    {
        StartRace("CupRoundButton");
        Run("tap", "wait 10", "press Pause");
        // The position is read after Pause and must not change during the next two seconds.
        Vector3 paused = Player.transform.position;
        Run("wait 2");
        Assert.Equal(paused, Player.transform.position);
        Assert.True(Shown("PausePanel"));
        // Here Escape resumes the race, so the car moves again.
        Run("key Escape", "wait 1");
        Assert.NotEqual(paused, Player.transform.position);

        var view = GameObject.Find("CameraView1").transform;
        // C moves the camera toward the CameraView1 view; after two seconds it is less than half
        // its earlier distance from it.
        float far = Vector3.Distance(Camera.main.transform.position, view.position);
        Run("key C", "wait 2");
        Assert.True(Vector3.Distance(Camera.main.transform.position, view.position) < far / 2);
        // R puts the car back within one unit of (-197.4, 0, -31.9).
        Run("key R", "wait 1");
        Assert.True(Vector3.Distance(Player.transform.position, new Vector3(-197.4f, 0f, -31.9f)) < 1f);

        // Escape opens the pause panel again, and quitting with Yes returns to the menu on the
        // round list.
        Run("key Escape", "press Quit", "press QuitYes", "wait 1");
        Assert.Equal("Car_UI_New", Runtime.LoadedSceneName);
        Assert.True(Shown("RoundSelectionPanel"));
    }

    [Fact]
    public void TheTutorialTeachesTiltThenDrivesToItsEndLineAndTheMenu()
    {
        Game.Start();
        // A new player saves a name and taps into the tutorial.
        Run("type NameField Ace", "press SaveName", "wait 1", "tap", "wait 5");
        Assert.Equal("Welcome To City Car Racing 3D Game!", TextOf("Popup/Message"));
        // Taps pass the welcome messages. A tap on the tilt lesson does not move it on; only
        // tilting left and then right does.
        Run("tap", "tap", "wait 2.5");
        Assert.Equal("Tilt your device left to turn left.", TextOf("Popup/Message"));
        Run("tap", "wait 1");
        Assert.Equal("Tilt your device left to turn left.", TextOf("Popup/Message"));
        Run("tilt -0.4", "wait 3.5", "tilt 0.4", "wait 1.5");
        Assert.StartsWith("Good Job", TextOf("Popup/Message"));
        Run("tap", "tap", "wait 1");
        Assert.Equal("OK, looks like it's time for the race!", TextOf("Popup/Message"));
        // A level tilt and a last tap start the tutorial drive. Within 15 s it loads the menu with
        // the name marked as set.
        Run("tilt 0", "tap", "wait 15");
        Assert.Empty(Errors);
        Assert.Equal("Car_UI_New", Runtime.LoadedSceneName);
        Assert.True(DataStorage.GetIsPlayerNameSet());
        Assert.True(Shown("Home"));
    }

    [Fact]
    public void TheResultsPayMoneyAndFameWhoseLevelUpPaysGold()
    {
        // Driver progress of 900 means the fame from one race lifts the driver to level 2.
        DriverLevelData.SetDriverLevelProgress(900);
        StartRace("CupRoundButton");
        Run("tap", "wait 45");
        Assert.Equal("1st", TextOf("Results/Rank"));
        Assert.Equal("Mumbai", TextOf("city_Text"));
        Assert.Equal("Cup Round", TextOf("round_Text"));
        Assert.Equal("trophy1", GameObject.Find("trophyObject").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Run("wait 10");
        // The payout held in approxMoney is added to the starting 30,000.
        Assert.Equal(30000 + Globals.approxMoney, DataStorage.GetMoney());
        Assert.True(Shown("LevelUp"));
        Assert.Equal(2, DriverLevelData.GetDriverLevel());
        Run("press Collect", "wait 10");
        // Collect pays the level up bonus of 4 gold on top of the first 10, and the win counts as
        // one completed Mumbai level.
        Assert.Equal(10 + 4, DataStorage.GetGold());
        Assert.Equal(1, DataStorage.GetLevelsCompletedInCity(CITIES.MUMBAI));
    }

    [Fact]
    public void ALowFinishOnALevelWonBeforePaysLessAndEscapeOnTheLevelUpStillPaysItsGold()
    {
        // Globals are set as a finished race would leave them: round 0, the player fifth and five
        // AI name ids. Loading RaceOverScene directly skips the race.
        Globals.roundId = 0;
        Globals.currentUserRank = 5;
        Globals.playersNamesIdList = new System.Collections.Generic.List<int> { 0, 10, 20, 30, 40 };
        // The level was won before at rank 1, so this fifth place is expected to pay 501 to 600
        // money and 251 to 300 fame.
        DataStorage.SetUserRank(CITIES.MUMBAI, ROUNDS.CUP_ROUND, 0, 1);
        DriverLevelData.SetDriverLevelProgress(900);
        StartReturningPlayer();
        Runtime.LoadScene(Runtime.SceneIndex("RaceOverScene"));
        Run("wait 10");
        Assert.InRange(Globals.approxMoney, 501, 600);
        Assert.InRange(Globals.approxFame, 251, 300);
        Assert.True(Shown("LevelUp"));

        // Escape dismisses the level up panel, yet the 4 gold is still paid and the standings
        // follow.
        Run("key Escape", "wait 10");
        Assert.Equal(10 + 4, DataStorage.GetGold());
        Assert.True(Shown("Standings"));
    }

    [Fact]
    public void TheStandingsListTheDriversAndRetryNextAndShareWork()
    {
        StartRace("CupRoundButton");
        // 55 s covers the finish plus the time the results scene takes to reach the standings.
        Run("tap", "wait 55");
        Assert.Equal("Ace", TextOf("Standings/Place1/Name"));
        // The player's standing time is the text in playerTimerData, and the last place also gets
        // a time.
        Assert.Equal(Globals.playerTimerData, TextOf("Standings/Place1/Time"));
        Assert.False(string.IsNullOrEmpty(TextOf("Standings/Place6/Time")));

        Run("press Share");
        // Share goes through the Android Java bridge with a message that carries the player's
        // rank, 1st.
        Assert.Contains(AndroidJavaObject.Calls, call => call.Contains("I Got 1stRank"));
        Run("press Retry", "wait 1");
        Assert.Equal("CupRound", Runtime.LoadedSceneName);
        // After a second win, Next leads to the car service scene.
        Run("tap", "wait 55", "press Next", "wait 1");
        Assert.Equal("CarService", Runtime.LoadedSceneName);
    }

    [Fact]
    public void StandingsTimesAreBuiltForAFinishOnTheLastSecondOfAMinute()
    {
        Globals.roundId = 0;
        Globals.currentUserRank = 2;
        // A second place at 0 minutes 59.7 s falls in the last second of a minute, with only the
        // winner's time given and the other entries null.
        Globals.minutesGameplay = 0f;
        Globals.secondsGameplay = 59.7f;
        Globals.timerStringPlayers = new System.Collections.Generic.List<string> { "00:58.100", null, null, null, null, null };
        Globals.playersNamesIdList = new System.Collections.Generic.List<int> { 0, 10, 20, 30, 40 };
        StartReturningPlayer();
        Runtime.LoadScene(Runtime.SceneIndex("RaceOverScene"));
        Run("wait 15");
        // The errors are joined so a failing run prints them all. None may be logged, and third
        // place must still get a time.
        Assert.Equal("", string.Join("\n", Errors));
        Assert.False(string.IsNullOrEmpty(TextOf("Standings/Place3/Time")));
    }
}

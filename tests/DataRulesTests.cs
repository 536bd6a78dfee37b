/*
 * Checks the saved-data rules directly, without starting the game: DataStorage, Statistics and
 * UpgradeData are called as plain static methods and their answers are asserted. The constructor
 * points each test at its own temp prefs file.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The saved-data rules the jobs rest on, each test on a fresh prefs file.</summary>
public class DataRulesTests
{
    public DataRulesTests()
    {
        // xUnit builds a new instance for every test, so each test starts from the empty file that
        // GetTempFileName creates, and no unlock or money carries over between tests.
        PlayerPrefs.Path = Path.GetTempFileName();
    }

    [Fact]
    public void SubLevelUnlocksAndRanksAreKeptPerCityRoundAndLevel()
    {
        DataStorage.UnlockSubLevel(true, CITIES.MUMBAI, ROUNDS.CUP_ROUND, 2);
        DataStorage.SetUserRank(CITIES.MUMBAI, ROUNDS.CUP_ROUND, 2, 3);

        Assert.True(DataStorage.IsSubLevelUnclocked(CITIES.MUMBAI, ROUNDS.CUP_ROUND, 2));
        Assert.False(DataStorage.IsSubLevelUnclocked(CITIES.LA, ROUNDS.CUP_ROUND, 2));
        Assert.False(DataStorage.IsSubLevelUnclocked(CITIES.MUMBAI, ROUNDS.KNOCK_OUT, 2));
        Assert.Equal(3, DataStorage.GetUserRank(CITIES.MUMBAI, ROUNDS.CUP_ROUND, 2));
        // Level 1 was never ranked, so 7 is the rank the test expects for a level with no saved
        // rank.
        Assert.Equal(7, DataStorage.GetUserRank(CITIES.MUMBAI, ROUNDS.CUP_ROUND, 1));
    }

    [Fact]
    public void EachRoundNewlyUnlockedCountsOnceUpToThree()
    {
        for (int i = 0; i < 6; i++) DataStorage.UnlockRound(true, CITIES.MUMBAI, ROUNDS.CUP_ROUND);

        Assert.True(DataStorage.IsRoundUnlocked(CITIES.MUMBAI, ROUNDS.CUP_ROUND));
        Assert.False(DataStorage.IsRoundUnlocked(CITIES.DUBAI, ROUNDS.CUP_ROUND));
        // The six Mumbai unlocks leave the total at 0; only unlocking every ROUNDS value in LA is
        // expected to bring it to 3.
        Assert.Equal(0, DataStorage.GetTotalRoundsUnlocked());
        foreach (ROUNDS round in System.Enum.GetValues(typeof(ROUNDS))) DataStorage.UnlockRound(true, CITIES.LA, round);
        Assert.Equal(3, DataStorage.GetTotalRoundsUnlocked());
    }

    [Fact]
    public void StatisticsAddUpAndFormatTimes()
    {
        Statistics.UpdateGameMoney(30000);
        Statistics.UpdateGameMoney(1);

        Assert.Equal(30001, Statistics.GetGameMoney());
        // 3725.5 s is 1 h 2 min 5.5 s, and the expected text keeps only the minutes within the
        // hour, the seconds and three millisecond digits, followed by a trailing space.
        Assert.Equal("02:05.500 ", Statistics.ConvertSecToTime(3725.5f));
    }

    [Fact]
    public void EveryCarHasEveryUpgradeStageOfEveryPart()
    {
        // Five cars by three parts, each part with its own stage count from GetNumOfLevel; a zero
        // time, price or skip cost at any stage fails the test.
        for (int car = 0; car < 5; car++)
            for (int part = 0; part < 3; part++)
                for (int level = 0; level < UpgradeData.GetNumOfLevel(part); level++)
                {
                    Assert.True(UpgradeData.GetTimeForUpgrade(car, level, part) > 0);
                    Assert.True(UpgradeData.GetMoneyForUpgrade(car, level, part) > 0);
                    Assert.True(UpgradeData.GetGoldForSkipUpgrade(car, level, part) > 0);
                }
    }
}

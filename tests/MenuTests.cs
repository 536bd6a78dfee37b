/*
 * Drives the main menu end to end through the GameTest helpers. Each test starts the game, sends
 * input as text commands through Run, and checks what Shown, TextOf and Find report along with the
 * values stored in DataStorage, Statistics and UpgradeData. Every test but the first calls
 * StartReturningPlayer. Data the menu must see is written before that call, because the menu reads
 * it when it opens. The waits in the commands let timed animations, panel moves and scene loads
 * finish before the asserts run.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Main menu jobs, through the start and the same buttons.</summary>
public class MenuTests : GameTest
{
    [Fact]
    public void FirstRunRefusesAnEmptyNameThenSavesNameAndFlagAndGoesToTheTutorial()
    {
        // With no saved name, a fresh start opens on the name entry screen.
        Game.Start();
        Assert.True(Shown("EnterName"));
        // The text typed after the field name is only spaces. Save refuses it, and the field keeps
        // those spaces, as the next assert shows.
        Run("type NameField   ", "press SaveName");
        Assert.Equal("  ", Find("NameField").GetComponent<UnityEngine.UI.InputField>().text);
        Assert.True(Shown("EnterValidName"));

        // The typed name, padded with spaces, is saved as Ace, so surrounding spaces are trimmed.
        // Flag 5 comes from the Country5 button, and one second is enough for the tutorial scene
        // to load.
        Run("type NameField  Ace ", "press Flag", "press Country5", "press SaveName", "wait 1");
        Assert.Equal("Instruction", Runtime.LoadedSceneName);
        Assert.Equal("Ace", DataStorage.GetPlayerName());
        Assert.Equal(5, DataStorage.GetPlayerFlagId());
        // The first save grants 30,000 money and 10 gold.
        Assert.Equal(30000, Statistics.GetGameMoney());
        Assert.Equal(10, Statistics.GetGameGold());
    }

    [Fact]
    public void TheStartingGrantIsMadeOnceOnly()
    {
        // Calling Game.Start again for a player who already has a name must not grant the 30,000
        // money and 10 gold a second time.
        StartReturningPlayer();
        Game.Start();
        Assert.Equal(30000, Statistics.GetGameMoney());
        Assert.Equal(10, Statistics.GetGameGold());
    }

    [Fact]
    public void HomeRevealsTheTitleThenTheHeadlightsUnderTheHeader()
    {
        StartReturningPlayer();
        // Money is shown with a thousands separator, so 30000 reads 30,000.
        Assert.Equal("30,000", TextOf("Money"));
        Run("wait 0.5");
        Assert.True(Shown("TitleLetter1"));
        Assert.False(Shown("TitleLetter7"));
        Assert.False(Shown("LeftHeadlight"));
        // Gives the distance of letter i from the place it slides to. Zero means the letter has
        // arrived.
        Func<int, float> gap = i => Vector3.Distance(Find("TitleLetter" + i).transform.localPosition, Find("TitleLetterPlace" + i).transform.localPosition);
        // Half a second in, the second letter is still moving, between 0.5 and 3 units from its
        // place, while the seventh letter and the headlights are not yet shown.
        Assert.InRange(gap(2), 0.5f, 3f);
        // After 3.5 s in all, the last letter sits within 0.01 of its place and the headlights are
        // on.
        Run("wait 3");
        Assert.True(Shown("TitleLetter7"));
        Assert.True(Shown("LeftHeadlight"));
        Assert.InRange(gap(7), 0f, 0.01f);
    }

    [Fact]
    public void PanelsOpenAndCloseWithBackAndEscapeAskingForAnAdEachTime()
    {
        StartReturningPlayer();
        // The request count is taken before the panel trips, so the final check counts only
        // requests made here.
        int requests = GoogleMobileAds.Api.InterstitialAd.Requests;
        Run("press Settings", "wait 1");
        Assert.True(Shown("SettingsPanel"));
        // Escape closes an open panel just as its back button does.
        Run("key Escape");
        Assert.True(Shown("Home"));
        Run("press Store", "wait 1", "press GoldTab");
        Assert.True(Shown("goldPanel"));
        Run("press StoreBack");
        Run("press Profile");
        Assert.Equal("Ace", TextOf("playerNameTxt"));
        Assert.Equal("30,000", TextOf("totalEarnings"));
        Run("press ProfileBack", "press Play", "wait 1", "key Escape");
        Assert.True(Shown("Home"));
        // Four closes happened: settings by Escape, store and profile by their back buttons, and
        // the city list by Escape. So at least four more interstitial requests are expected.
        Assert.True(GoogleMobileAds.Api.InterstitialAd.Requests >= requests + 4);
        // Escape on the home screen itself asks the app to quit.
        Run("key Escape");
        Assert.True(Runtime.QuitRequested);
    }

    [Fact]
    public void CitiesStayLockedUntilTwelveLevelsOfTheCityBefore()
    {
        StartReturningPlayer();
        Run("press Play", "wait 1");
        // Run returns why a press failed. A locked city reports that it can't be pressed.
        Assert.Contains("can't be pressed", Run("press LosAngeles"));

        // Twelve completed levels in Mumbai is the count that opens Los Angeles.
        DataStorage.SetLevelsCompletedInCity(CITIES.MUMBAI, 12);
        Run("press CityBack", "press Play", "wait 1");
        // Once the count is reached, reopening the city list announces the unlock in a popup.
        Assert.Equal("City Unlock", TextOf("UnlockPopup/Title"));
        // The popup shown on entering Mumbai is dismissed, and the round screen is left again
        // before trying Los Angeles.
        Run("press UnlockPopupContinue", "press Mumbai", "wait 1", "press UnlockPopupContinue", "press RoundBack");
        Run("press LosAngeles", "wait 1", "press UnlockPopupContinue");
        Assert.Equal("Los Angeles", TextOf("CityTitle"));
        // An empty result from Run means the press went through.
        Assert.Equal("", Run("press Level1"));
    }

    [Fact]
    public void RoundsShowLocksPercentagesAndTheLevelListWithRanksAndTrophies()
    {
        // These are stored before the game starts so the menu reads them: the cup and knockout
        // rounds are open, the time trial is not, and only the first cup level is open.
        DataStorage.UnlockRound(true, CITIES.MUMBAI, ROUNDS.CUP_ROUND);
        DataStorage.UnlockRound(true, CITIES.MUMBAI, ROUNDS.KNOCK_OUT);
        DataStorage.UnlockSubLevel(true, CITIES.MUMBAI, ROUNDS.CUP_ROUND, 0);
        // Three completed levels show as 60%, that is three of the five levels in the round.
        DataStorage.SetLevelsCompletedInRounds(CITIES.MUMBAI, ROUNDS.CUP_ROUND, 3);
        // Level index 0 is the Level1 button, and rank 2 is shown as 2nd.
        DataStorage.SetUserRank(CITIES.MUMBAI, ROUNDS.CUP_ROUND, 0, 2);
        DataStorage.SetUserTrophy(TROPHY.SILVER, 1);
        StartReturningPlayer();
        Run("press Play", "wait 1", "press Mumbai", "wait 1", "press UnlockPopupContinue");

        Assert.Equal("60%", TextOf("CupRoundButton/Percent"));
        Assert.Contains("can't be pressed", Run("press TimeTrialRoundButton"));
        Assert.True(Shown("Levels7"));
        Assert.Contains("can't be pressed", Run("press Level4"));

        Run("press CupRoundButton");
        Assert.Equal("2nd", TextOf("Levels5/Level1/Rank"));
        Assert.Equal("1", TextOf("SilverTrophies/Count"));
    }

    [Fact]
    public void PickingALevelLoadsCarSelectionAndBackReopensTheRounds()
    {
        StartReturningPlayer();
        Run("press Play", "wait 1", "press Mumbai", "wait 1", "press UnlockPopupContinue", "press Level2");
        Assert.True(Shown("Loading"));
        Run("wait 1");
        Assert.Equal("CarSelectionMain", Runtime.LoadedSceneName);
        // Level2 maps to levelId 1 because level ids start at zero. Both the cup round flag and
        // the lap flag are set for it.
        Assert.True(Globals.cupRound && Globals.lapRound && Globals.levelId == 1);
        Assert.True(Shown("Go") || Shown("BuyNow"));

        // Back from car selection returns to the menu scene with the round list open, not to the
        // home screen.
        Run("press Back", "wait 1");
        Assert.Equal("Car_UI_New", Runtime.LoadedSceneName);
        Assert.True(Shown("RoundSelectionPanel"));

        // The Cars button opens the same car selection scene in view only mode.
        Run("press RoundBack", "press CityBack", "press Cars", "wait 1");
        Assert.True(Globals.isOnlyView);
        Assert.Equal("CarSelectionMain", Runtime.LoadedSceneName);
    }

    [Fact]
    public void AServiceAndAnUpgradeThatEndedWhileAwayAreReportedAndApplied()
    {
        // The service and the upgrade are both dated two hours back, so both are expected to have
        // ended by the time the game opens.
        string longAgo = DateTime.Now.AddHours(-2).ToString();
        float speed1 = DataStorage.GetCarMaxSpeed(1);
        WornOut(1);
        DataStorage.SetCarInService(true, 1);
        DataStorage.SetServiceBeganDate(longAgo, 1);
        UpgradeData.SetPartInUpgrade(true, 2, 0, 0);
        UpgradeData.SetUpgradeBeganDate(2, 0, longAgo);
        float speed = DataStorage.GetCarMaxSpeed(0), grip = DataStorage.GetCarMaxwheelGrip(0);
        StartReturningPlayer();

        Assert.Equal("Service Complete", TextOf("InfoPopup/Title"));
        // The service restores car 1 to 100 percent and its max speed to the value read before it
        // was worn.
        Assert.Equal(100f, DataStorage.GetCarServicePer(1));
        Assert.Equal(speed1, DataStorage.GetCarMaxSpeed(1));
        Run("press InfoPopupContinue");
        // The reports come one after the other: the upgrade popup appears only after the service
        // popup is dismissed.
        Assert.Equal("Upgrade Complete", TextOf("InfoPopup/Title"));
        Assert.Equal(1, UpgradeData.GetUpgradeLevel(0, 2));
        Assert.Equal(speed, DataStorage.GetCarMaxSpeed(0));
        // The stored grip is expected to drop by the amount GetGripForWheelUpgrade gives for this
        // wheel stage, compared to three decimal places.
        Assert.Equal(grip - UpgradeData.GetGripForWheelUpgrade(0, 0), DataStorage.GetCarMaxwheelGrip(0), 3);
        Assert.StartsWith("Stage 1 Tyre R&D", TextOf("InfoPopup/Info"));
        Run("press InfoPopupContinue");
        Assert.False(Shown("InfoPopup"));
    }
}

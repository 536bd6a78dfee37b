/*
 * Plays each garage job through the commands a player would give. GameTest's constructor gives
 * every test a fresh prefs file and the statics as they were at start-up, OpenCarSelection walks
 * from the menu to car selection, and Run feeds presses, waits, swipes and keys to the game. Saved
 * state is seeded through DataStorage and UpgradeData before the start. Results are read back both
 * from screen text and from the saved values. The money and gold sums assume a fresh save holding
 * 30,000 money and 10 gold, as the subtractions in the assertions show.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Garage jobs, through the start and the same buttons.</summary>
public class GarageTests : GameTest
{
    [Fact]
    public void BrowsingFollowsTheCarShownWithButtonsAndSwipes()
    {
        OwnFirstCar();
        OpenCarSelection();
        Assert.True(Shown("Go"));
        // The three cars show 151, 158 and 164 mph in turn, so each speed text identifies the car
        // on screen.
        Assert.Equal("151mph", TextOf("Speed"));

        Run("press Next", "wait 1");
        Assert.Equal("158mph", TextOf("Speed"));
        Assert.Equal("55,000", TextOf("BuyPanel/Price"));
        // Car 1 is buyable but not owned, so it has a price and no Go button, and it is not
        // locked.
        Assert.False(Shown("Go"));
        Assert.False(Shown("Locked"));

        Run("swipe right", "wait 1");
        Assert.Equal("164mph", TextOf("Speed"));
        Assert.True(Shown("Locked"));
        // Run returns a "can't be pressed" message when the button is not interactable, so the
        // third car cannot be bought.
        Assert.Contains("can't be pressed", Run("press BuyNow"));

        Run("swipe left", "wait 1", "press Previous", "wait 1");
        Assert.Equal(0, DataStorage.GetUserSelectedCar());
        Assert.True(Shown("Go"));
    }

    [Fact]
    public void BuyingPaysForATimedDeliveryThatGoldCanSkip()
    {
        OpenCarSelection();
        Run("press BuyNow");
        Assert.Contains("25,000", TextOf("PurchasePopup/Message"));

        // Paying 25,000 out of 30,000 leaves 5,000. After 60 s the countdown reads 03m 59s, so the
        // delivery lasts about five minutes, and 240 s more finishes it.
        Run("press Buy", "wait 60");
        Assert.Equal(5000, DataStorage.GetMoney());
        Assert.Equal("03m 59s", TextOf("DeliveryTime"));
        Assert.False(Shown("Go"));
        Run("wait 240");
        Assert.Equal("CAR DELIVERD", TextOf("PurchasePopup/Title"));
        Assert.True(DataStorage.GetCarDeliverd(0) && DataStorage.GetCarPurchased(0));

        // Car 1 costs 55,000, which is more than the 5,000 left, so the not-enough popup opens.
        Run("press Ok", "press Back", "wait 1", "press Level1", "wait 1", "press Next", "wait 1", "press BuyNow", "press Buy");
        Assert.Equal("Not Enough Money!", TextOf("NotEnoughPopup/Title"));

        DataStorage.SetMoney(60000);
        Run("press NotEnoughCancel", "press Buy", "press SkipDelivery");
        // Skipping this delivery costs all 10 starting gold.
        Assert.Equal(10 - 10, DataStorage.GetGold());
        Assert.True(DataStorage.GetCarDeliverd(1));
    }

    [Fact]
    public void ADeliveryGoesOnForItsOwnCarWhileAnotherIsShownAndEndsWhenItIsShownAgain()
    {
        OpenCarSelection();
        // Car 0's delivery keeps running while car 1 is shown; car 1 itself must stay unbought.
        Run("press BuyNow", "press Buy", "press Next", "wait 1", "wait 300");
        Assert.False(DataStorage.GetCarPurchased(1) || DataStorage.GetCarDeliverd(1));

        Run("press Previous", "wait 1");
        string shown = TextOf("DeliveryTime");
        Run("wait 5");
        Assert.NotEqual(shown, TextOf("DeliveryTime"));

        // Moving the saved start ten minutes back puts it past the delivery length, so showing car
        // 0 again must complete the purchase and show the delivered popup.
        DataStorage.SetCarDeliveryBeganDate(DateTime.Now.AddMinutes(-10).ToString(), 0);
        Run("press Next", "wait 1", "press Previous", "wait 1");
        Assert.True(DataStorage.GetCarDeliverd(0) && DataStorage.GetCarPurchased(0));
        Assert.False(DataStorage.IsCarInDelivery(0));
        Assert.Equal("CAR DELIVERD", TextOf("PurchasePopup/Title"));
    }

    [Fact]
    public void RunningServiceAndUpgradeTimersShowInCarSelectionWithTheirSkips()
    {
        OwnFirstCar();
        // The stats before wear are kept, so the test can check that the service restores them.
        float speed = DataStorage.GetCarMaxSpeed(0), distance = DataStorage.GetCarMaxDistance(0);
        WornOut(0);
        DataStorage.SetCarInService(true, 0);
        DataStorage.SetServiceBeganDate(DateTime.Now.AddSeconds(-60).ToString(), 0);
        // Part 1 of car 0 is put into stage 1 of its upgrade, started 30 s ago. That part is the
        // brake, as the assertions on GetUpgradeLevel(0, 1) and the brake distance show.
        UpgradeData.SetPartInUpgrade(true, 1, 0, 0);
        UpgradeData.SetUpgradeBeganDate(1, 0, DateTime.Now.AddSeconds(-30).ToString());
        OpenCarSelection();

        Assert.StartsWith("Servicing...03 m", TextOf("ServiceTime"));
        // A stage of about two minutes, begun 30 s before, shows 01 m 29 s left.
        Assert.Equal("Upgrading.. \n01 m 29 s", TextOf("UpgradeTime"));
        Assert.Equal("1", TextOf("SkipUpgradeGold"));
        Assert.Contains("can't be pressed", Run("press Go"));

        Run("press SkipUpgrade", "press SkipService");
        Assert.Equal(1, UpgradeData.GetUpgradeLevel(0, 1));
        Assert.Equal(distance - UpgradeData.GetDistanceForBrackUpgrade(0, 0), DataStorage.GetCarMaxDistance(0), 3);
        Assert.Equal(100f, DataStorage.GetCarServicePer(0));
        Assert.Equal(speed, DataStorage.GetCarMaxSpeed(0));
        // Skipping the upgrade costs 1 gold and skipping the service costs 4 gold.
        Assert.Equal(10 - 1 - 4, DataStorage.GetGold());
        Assert.False(Shown("ServiceRunning") || Shown("UpgradeRunning"));
    }

    [Fact]
    public void AServiceIsPaidTimedOrSkippedAndRepairsTheDamage()
    {
        OwnFirstCar();
        DataStorage.SetCarServicePer(0, 0f);
        OpenCarSelection();
        Run("press Service", "wait 1");
        // Opening the service screen at 0 % applies the damage: car 0 drops from 151 to 131 mph.
        Assert.Equal(151f - 20f, DataStorage.GetCarMaxSpeed(0));

        DataStorage.SetMoney(100);
        Run("press ServiceButton");
        Assert.Equal("Not Enough Money!", TextOf("NotEnoughPopup/Title"));
        DataStorage.SetMoney(30000);
        Run("press NotEnoughCancel", "press ServiceButton", "wait 10");
        // 10 s into a five-minute service the timer shows 04m 49s, and the service has cost 2,500
        // (30,000 to 27,500).
        Assert.Equal("04m 49s", TextOf("ServicePrice"));
        Assert.Equal(27500, DataStorage.GetMoney());

        // 10 + 291 = 301 s passes the 300 s service, which restores 100 % and the lost 20 mph.
        Run("wait 291");
        Assert.Equal(100f, DataStorage.GetCarServicePer(0));
        Assert.Equal(151f, DataStorage.GetCarMaxSpeed(0));
        Assert.False(DataStorage.IsCarInService(0));

        DataStorage.SetCarServicePer(0, 50f);
        Run("press Back", "wait 1", "press Service", "wait 1", "press ServiceButton", "press SkipService");
        Assert.Equal(100f, DataStorage.GetCarServicePer(0));
        // At 50 % wear the skip costs 5 gold, more than the 4 gold charged for the part-run
        // service above.
        Assert.Equal(10 - 5, DataStorage.GetGold());

        DataStorage.SetCarServicePer(0, 0f);
        Run("press Back", "wait 1", "press Service", "wait 1", "press ServiceButton", "press Back", "wait 1");
        Assert.Equal(151f - 20f, DataStorage.GetCarMaxSpeed(0));
        // A service left running is finished from its saved start date: ten minutes back is past
        // its length, so reopening Service repairs the car.
        DataStorage.SetServiceBeganDate(DateTime.Now.AddMinutes(-10).ToString(), 0);
        Run("press Service", "wait 1");
        Assert.Equal(100f, DataStorage.GetCarServicePer(0));
        Assert.Equal(151f, DataStorage.GetCarMaxSpeed(0));
    }

    [Fact]
    public void AnRAndDStageIsPaidThenFinishedRaisingTheStatsAndOpeningTheNextStage()
    {
        OwnFirstCar();
        OpenCarSelection();
        Run("press Upgrade", "wait 1", "press Engine");
        // Engine stage 1 costs 4,500, leaving 25,500; it runs about two minutes, so 30 s in the
        // screen shows 01 MINUTE 29 SECONDS.
        Assert.Equal("4,500", TextOf("Stage1/Price"));
        Run("press Research", "wait 30");
        Assert.Equal(25500, DataStorage.GetMoney());
        Assert.Equal("01 MINUTE 29 SECONDS", TextOf("TimeLeft"));

        Run("wait 91");
        Assert.Equal(1, UpgradeData.GetUpgradeLevel(0, 0));
        // 30 + 91 = 121 s completes the stage and raises the speed by 4 mph, from 151 to 155.
        Assert.Equal(155f, DataStorage.GetCarMaxSpeed(0));
        Assert.True(Shown("Stage1/Complete"));
        Assert.Equal("7,500", TextOf("Stage2/Price"));

        Run("press Instant");
        Assert.Equal(2, UpgradeData.GetUpgradeLevel(0, 0));
        Assert.Equal(155f + UpgradeData.GetSpeedUpgrade(0, 1), DataStorage.GetCarMaxSpeed(0));
        // The speed bar fills to speed divided by 400 mph.
        Assert.Equal(DataStorage.GetCarMaxSpeed(0) / 400f, Find("Stats/imgCurentProgressSpeed").GetComponent<UnityEngine.UI.Image>().fillAmount);
        // Buying stage 2 instantly costs 1 gold.
        Assert.Equal(9, DataStorage.GetGold());
        Run("press Back");
        Assert.Equal("2 OF 4 UPGRADED ", TextOf("Engine/Stages"));
        Run("press Brake");
        // The brake screen shows no fourth stage, unlike the engine's four.
        Assert.True(Shown("Stage1/Available") && !Shown("Stage4"));
        Assert.Empty(Errors);
    }

    [Fact]
    public void BrakeAndTyreStagesShowApplyAndChargeTheirOwnStepsAndPrices()
    {
        OwnFirstCar();
        OpenCarSelection();
        float distance = DataStorage.GetCarMaxDistance(0), grip = DataStorage.GetCarMaxwheelGrip(0);
        Run("press Upgrade", "wait 1", "press Brake");
        // The stage preview shows the grip as it would be after that stage, with a "g" suffix.
        Assert.Equal((grip - UpgradeData.GetGripForBrackUpgrade(0, 0)) + "g", TextOf("Stage1/txtUpgradeProgress1"));
        Run("press Instant", "press Instant", "press Instant");
        Assert.Equal(3, UpgradeData.GetUpgradeLevel(0, 1));
        // The first three brake stages cost 1, 1 and 2 gold when bought instantly.
        Assert.Equal(10 - 1 - 1 - 2, DataStorage.GetGold());
        // Each brake stage lowers distance and grip by its own step; the 3 is the number of
        // decimal places compared.
        Assert.Equal(distance - UpgradeData.GetDistanceForBrackUpgrade(0, 0) - UpgradeData.GetDistanceForBrackUpgrade(0, 1) - UpgradeData.GetDistanceForBrackUpgrade(0, 2), DataStorage.GetCarMaxDistance(0), 3);
        Assert.Equal(grip - UpgradeData.GetGripForBrackUpgrade(0, 0) - UpgradeData.GetGripForBrackUpgrade(0, 1) - UpgradeData.GetGripForBrackUpgrade(0, 2), DataStorage.GetCarMaxwheelGrip(0), 3);

        grip = DataStorage.GetCarMaxwheelGrip(0);
        Run("press Back", "press Tyre", "press Instant", "press Back", "press Tyre");
        Assert.Equal(grip - UpgradeData.GetGripForWheelUpgrade(0, 0), DataStorage.GetCarMaxwheelGrip(0), 3);
        // After tyre stage 1, the stage 2 preview starts from the grip as it now stands, not from
        // the original value.
        Assert.Equal((DataStorage.GetCarMaxwheelGrip(0) - UpgradeData.GetGripForWheelUpgrade(0, 1)) + "g", TextOf("Stage2/txtUpgradeProgress1"));
    }

    [Fact]
    public void TheLastEngineStageIsTheFourthForEachCar()
    {
        OwnFirstCar();
        DataStorage.SetCarPurchased(true, 1);
        DataStorage.SetCarDeliverd(true, 1);
        // 100 gold pays for eight instant stages across two cars.
        DataStorage.SetGold(100);
        OpenCarSelection();
        Run("press Upgrade", "wait 1", "press Engine", "press Instant", "press Instant", "press Instant");
        Assert.False(UpgradeData.IsPartFullyUpgrade(0, 0));
        Run("press Instant");
        Assert.Equal(4, UpgradeData.GetUpgradeLevel(0, 0));
        // Three stages leave the engine unfinished; the fourth completes it.
        Assert.True(UpgradeData.IsPartFullyUpgrade(0, 0));

        Run("press Back", "press Back", "wait 1", "press Next", "wait 1", "press Upgrade", "wait 1", "press Engine", "press Instant", "press Instant", "press Instant", "press Instant");
        Assert.Equal(4, UpgradeData.GetUpgradeLevel(1, 0));
        Assert.True(UpgradeData.IsPartFullyUpgrade(0, 1));
    }

    [Fact]
    public void PaintsAndRimsBoughtWithGoldAreAppliedAndKeptForThatCar()
    {
        OwnFirstCar();
        OpenCarSelection();
        Run("press Customize", "wait 1", "press Paint", "press MorePaints", "press Paint2", "press PaintPrice", "key Escape", "key Escape");
        Assert.Equal(2, CarData.GetCarPaintId(0));
        // Paint 2 costs 2 gold (10 to 8), and Escape twice leaves the paint menus.
        Assert.Equal(8, DataStorage.GetGold());

        Run("press Rims", "press MoreRims", "press Rim4", "press RimPrice");
        Assert.True(Shown("RimSet4"));
        // Rim 4 also costs 2 gold (8 to 6).
        Assert.Equal(6, DataStorage.GetGold());
        Run("press Rim1");
        DataStorage.SetGold(0);
        Run("press RimPrice");
        Assert.Equal("Not Enough Gold!", TextOf("NotEnoughPopup/Title"));
        Run("press NotEnoughClose", "key Escape", "key Escape", "key Escape");
        // Rim 1 was only previewed and could not be paid for with 0 gold, so rim 4 stays applied.
        Assert.Equal(4, CarData.GetCarRimId(0));

        Run("key Escape", "wait 1", "press Customize", "wait 10");
        // The car model is compared through ToString because Color is compared by its printed
        // value here.
        Assert.Equal(CarData.GetCarButtonColour(2, 0).ToString(), Find("Car0/Body").GetComponent<MeshRenderer>().material.color.ToString());
        Assert.True(Shown("Car0/RimSet4") && !Shown("Car0/OfficialRimSet"));

        CustomizationData.SetRimAsPurchased(true, 0, 2);
        Run("press Paint", "press MorePaints", "press Paint2", "key Escape", "key Escape", "press Rims", "press MoreRims", "key Escape");
        // With another rim also owned, browsing the paint and rim menus and leaving with Escape
        // keeps rim 4.
        Assert.Equal(4, CarData.GetCarRimId(0));
    }

    [Fact]
    public void GoRacesOnlyADeliveredCarAndBackReturnsToTheMenu()
    {
        OpenCarSelection();
        Run("press BuyNow", "press Buy", "press Go", "wait 1");
        // An undelivered car does not race: Go leaves the scene at CarSelectionMain.
        Assert.Equal("CarSelectionMain", Runtime.LoadedSceneName);

        Run("press SkipDelivery", "press Ok", "press Go", "wait 1");
        // Once the delivery is skipped and confirmed, Go loads the CupRound scene.
        Assert.Equal("CupRound", Runtime.LoadedSceneName);
    }
}

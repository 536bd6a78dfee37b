/*
 * Shows the selected car's stats as text and as pairs of fill bars, one for the current value and
 * one for the value after a further upgrade. Start and the public UpdateData both read the
 * selected car id into carId, write the texts, then call UpdateProgressBars. That method derives
 * the upgraded values from UpgradeData and passes each pair to a Set method that scales it to a
 * fill amount. Other scripts reach the component through the static instance set in Awake.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PropertyInfoScript : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so it is already assigned when any Start in the same load runs; it holds the
    /// last instance that woke.
    /// </summary>
    public static PropertyInfoScript instance;

    public Text speedText;
    public Text gripText;
    public Text sText;
    public Text ftText;
    /// <summary>
    /// UpdateProgressBars reads this field, so Start and UpdateData both assign it before calling
    /// that method.
    /// </summary>
    private int carId;
  


    public Image imgCurentProgressSpeed;
    public Image imgUpgradeProgressSpeed;

    public Image imgCurentProgressTime;
    public Image imgUpgradeProgressTime;

    public Image imgCurentProgressDistance;
    public Image imgUpgradeProgressDistance;

    public Image imgCurentProgressGrip;
    public Image imgUpgradeProgressGrip;


    void Awake() {
        instance = this;
    }

    // Use this for initialization
    void Start() {
        // UpdateData reads the selected car again, so the bars follow the car the text shows.
        carId = DataStorage.GetUserSelectedCar();
        SetText(carId);
         UpdateProgressBars();
    }
   


    // Update is called once per frame
    void Update() {

    }

    /// <summary>
    /// Speed and distance are shown as stored, while grip and time are rounded to two decimals, so
    /// a grip of 1.23456 shows as "1.23g".
    /// </summary>
    private void SetText(int carId) {
        speedText.text = "" + DataStorage.GetCarMaxSpeed(carId) + "mph";
        gripText.text = "" + Math.Round(DataStorage.GetCarMaxwheelGrip(carId), 2) + "g";
        sText.text = "" + Math.Round(DataStorage.GetCarMaxTime(carId), 2) + "s";
        ftText.text = "" + DataStorage.GetCarMaxDistance(carId) + "ft";
    }

    public void UpdateData() {
        carId = DataStorage.GetUserSelectedCar();
        SetText(carId);
        UpdateProgressBars();
    }

    /// <summary>
    /// Speed fills in proportion to the value: fill = value / CAR_MAX_SPEED. If that limit were
    /// 200, a speed of 150 would fill 0.75.
    /// </summary>
    public void SetUpgradeSpeedDetail(float currentSpeed, float upgradeSpeed) {
        imgCurentProgressSpeed.fillAmount = currentSpeed / UpgradeData.CAR_MAX_SPEED;
        imgUpgradeProgressSpeed.fillAmount = upgradeSpeed / UpgradeData.CAR_MAX_SPEED;
    }

    /// <summary>
    /// Time is inverted so that a lower time fills more: fill = (max - value) / max. With a max of
    /// 10, a time of 4 fills 0.6. Image clamps fillAmount to 0–1, so a value above the max shows
    /// empty.
    /// </summary>
    public void SetUpgradeTime(float currentTime, float upgradeTime) {
         imgCurentProgressTime.fillAmount = (UpgradeData.CAR_PICKUP_MAX - currentTime) / UpgradeData.CAR_PICKUP_MAX;
        imgUpgradeProgressTime.fillAmount = (UpgradeData.CAR_PICKUP_MAX - upgradeTime) / UpgradeData.CAR_PICKUP_MAX;
    }

    /// <summary>
    /// Uses the same inversion as time, so a smaller distance gives a fuller bar.
    /// </summary>
    public void SetUpgradeDistanceDetail(float currentDistance, float upgradeDistance) {

        imgCurentProgressDistance.fillAmount = (UpgradeData.CAR_DISTANCE_MAX - currentDistance) / UpgradeData.CAR_DISTANCE_MAX;
        imgUpgradeProgressDistance.fillAmount = (UpgradeData.CAR_DISTANCE_MAX - upgradeDistance) / UpgradeData.CAR_DISTANCE_MAX;

    }

    /// <summary>
    /// Uses the same inversion as time and distance, so a smaller grip value gives a fuller bar.
    /// </summary>
    public void SetUpgradeGrip(float currentGrip, float upgradeGrip) {

        imgCurentProgressGrip.fillAmount = (UpgradeData.CAR_GRIP_MAX - currentGrip) / UpgradeData.CAR_GRIP_MAX;

        imgUpgradeProgressGrip.fillAmount = (UpgradeData.CAR_GRIP_MAX - upgradeGrip) / UpgradeData.CAR_GRIP_MAX;
    }

    /// <summary>
    /// All four upgraded values use upgrade part id 2. Speed adds its upgrade amount, while time,
    /// grip and distance subtract theirs. Because those three bars are inverted, a positive upgrade
    /// amount makes each upgrade bar fuller than its current bar.
    /// </summary>
    public void  UpdateProgressBars() {
        float currentSpeed = DataStorage.GetCarMaxSpeed(carId);

        int selectedPartLevel = UpgradeData.GetUpgradeLevel(carId, UpgradeData.partId);

        float upgradeSpeed = currentSpeed + UpgradeData.GetSpeedUpgrade(carId, 2);


        float currentTime = DataStorage.GetCarMaxTime(carId);

        int upgradeLevel = UpgradeData.GetUpgradeLevel(carId, 2);

        // Gives the time saved by the wheel upgrade at the car's current level of part 2. For
        // example, 5.0 s minus 0.3 gives 4.7 s for the upgrade bar.
        float time = UpgradeData.GetPickupTimeUpgradeOnWheelUpgrade(carId, upgradeLevel);

        float upgradeTimeOnWheel = currentTime - time;

        float currentGrip = DataStorage.GetCarMaxwheelGrip(carId);
        float upgradeGrip = currentGrip - UpgradeData.GetGripForBrackUpgrade(carId, 2);

        float currentDistance = DataStorage.GetCarMaxDistance(carId);
        float distance = UpgradeData.GetDistanceForBrackUpgrade(carId, 2);
        float upgradeDistanceOnWheel = currentDistance - distance;

       
        SetUpgradeSpeedDetail(currentSpeed, upgradeSpeed);
        SetUpgradeTime (currentTime, upgradeTimeOnWheel);
        SetUpgradeDistanceDetail (currentDistance, upgradeDistanceOnWheel);
        SetUpgradeGrip (currentGrip, upgradeGrip);
    }
}

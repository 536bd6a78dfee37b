/*
 * Labels the upgrade progress of one part, picked by partIds, on the user's selected car. On each
 * enable it shows either "Fully Upgraded" or the part's saved level against its stage count from
 * UpgradeData.noOfUpgradeLevel, for example "2 OF 4 UPGRADED ". Its other methods write the next
 * level and the car's stat changes back to UpgradeData and DataStorage.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeTimerData : MonoBehaviour
{
    public Text txtUpgradeTime;

    private int carId;
    private int level;

    /// <summary>
    /// Index of the part this label reports on, set per instance. It also indexes noOfUpgradeLevel,
    /// so it must be a valid index into that table.
    /// </summary>
    public int partIds;
    void OnEnable()
    {
        // carId and level are cached here for CompleteUpgrade, so they hold the state from the
        // last enable.
        carId = DataStorage.GetUserSelectedCar();
        level = UpgradeData.GetUpgradeLevel(carId, partIds);

        if (UpgradeData.IsPartFullyUpgrade(partIds, carId))
        {
            txtUpgradeTime.text = ("Fully Upgraded");
        }
        else
        {
            txtUpgradeTime.text = UpgradeData.GetUpgradeLevel(carId, partIds) + " OF " + UpgradeData.noOfUpgradeLevel[partIds] + " UPGRADED ";
        }
    }

    void StartUpgradeText()
    {
    }

    /// <summary>
    /// Works from the cached level: below the last stage it saves level + 1, and at the last stage
    /// it only flags the part fully upgraded and leaves the saved level as it is.
    /// </summary>
    void CompleteUpgrade()
    {
        CancelInvoke("SetTimer");
        if (level < UpgradeData.TotalUpgradeLevel - 1)
        {
            UpgradeData.SetUpgradeLevel(carId, partIds, level + 1);
        }
        else
        {
            UpgradeData.SetPartAsFullyUpgrade(true, partIds, carId);
        }
    }

    void StartUpgrade()
    {
        CancelInvoke("SetTimer");
        InvokeRepeating("SetTimer", 0f, 1f);
    }

    void UpdateCarDetailOnUpgradeComplete()
    {
        if (UpgradeData.partId == 0)
        {
            float carMaxSpeed = DataStorage.GetCarMaxSpeed(carId);
            float speedOnUpgrade = carMaxSpeed + UpgradeData.GetSpeedUpgrade(carId, 0);
            DataStorage.SetCarMaxSpeed(carId, speedOnUpgrade);

            float carMaxPickupTime = DataStorage.GetCarMaxTime(carId);
            float pickupTimeOnUpgrade = UpgradeData.GetPickupTimeUpgradeOnWheelUpgrade(carId, UpgradeData.GetUpgradeLevel(carId, 0));
            pickupTimeOnUpgrade = carMaxPickupTime - pickupTimeOnUpgrade;
            DataStorage.SetCarMaxTime(carId, pickupTimeOnUpgrade);
        }
        else if (UpgradeData.partId == 1)
        {
            float carMaxStoppingDistance = DataStorage.GetCarMaxDistance(carId);
            float stopDistanceOnUpgrade = carMaxStoppingDistance - UpgradeData.GetDistanceForBrackUpgrade(carId, 1);
            DataStorage.SetCarMaxDistance(carId, stopDistanceOnUpgrade);

            float carMaxGrip = DataStorage.GetCarMaxwheelGrip(carId);
            float gripOnUpgrade = carMaxGrip - UpgradeData.GetGripForBrackUpgrade(carId, 1);
            DataStorage.SetCarMaxwheelGrip(carId, gripOnUpgrade);
        }
        else if (UpgradeData.partId == 2)
        {
            float carMaxPickupTime = DataStorage.GetCarMaxTime(carId);
            float pickupTimeOnUpgrade = UpgradeData.GetPickupTimeUpgradeOnWheelUpgrade(carId, UpgradeData.GetUpgradeLevel(carId, 2));
            pickupTimeOnUpgrade = carMaxPickupTime - pickupTimeOnUpgrade;
            DataStorage.SetCarMaxTime(carId, pickupTimeOnUpgrade);

            float carMaxGrip = DataStorage.GetCarMaxwheelGrip(carId);
            float gripOnUpgrade = carMaxGrip - UpgradeData.GetGripForBrackUpgrade(carId, 2);
            DataStorage.SetCarMaxwheelGrip(carId, gripOnUpgrade);
        }
    }

    void Update()
    {
    }
}

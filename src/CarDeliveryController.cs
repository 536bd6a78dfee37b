/*
 * Runs the timed delivery of a car that can be bought: paying its price starts a countdown, and
 * the car becomes purchased when the countdown ends or when gold is spent to skip it. The start
 * time is saved through DataStorage, so OnEnable and CheckDelivery recompute the remaining seconds
 * from the clock and resume a tick that fires once a second. Each tick lowers DeliveryTime, whose
 * setter redraws the countdown and the skip price. Once the value goes below zero, the setter
 * calls CompleteDelivery.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarDeliveryController : MonoBehaviour
{

    public static CarDeliveryController instance;


    public CarSelectionController carSelectionController;
    public CarSelectionCamera carSelectionCamera;

    public Text txtDeliveryTime;
    public Text txtDeliveryCoin;
    public Text txtDeliverySkipGold;


    public GameObject skipButton;

    /// <summary>
    /// These are set by the DeliveryTime setter, and SkipDelivery prices the skip from minutes.
    /// </summary>
    private int minutes;
    private int seconds;

    private int _deliveryTime;
    /// <summary>
    /// Setting 125 gives minutes 2 and seconds 5. The coin text then shows 02m 05s and the skip
    /// price shows 3 gold. Setting -1 completes the delivery instead. Zero still displays, so the
    /// tick after 0 is the one that finishes.
    /// </summary>
    public int DeliveryTime
    {
        get { return _deliveryTime; }
        set
        {
            _deliveryTime = value;
            if (_deliveryTime >= 0)
            {
                minutes = _deliveryTime / 60;
                seconds = _deliveryTime % 60;

                string time = string.Empty;
                if (minutes >= 0)
                {
                    time = string.Format("{0:00}m {1:00}s", minutes, seconds);
                }
                else
                {
                    time = string.Format("{1:00}s", seconds);
                }

                txtDeliveryCoin.text = string.Empty + time;

                rsText.gameObject.SetActive(false);
                txtDeliverySkipGold.text = string.Empty + (minutes + 1);
            }
            else
            {
                CompleteDelivery();
            }
        }
    }

    public Button deliveryButton;
    public GameObject rsText;
    public GameObject deleverCarPanel;


    public GameObject notEnoughPopup;
    public GameObject storePanel;
    public Text titleText;
    public Text descriptionText;

    int bHour;
    int bMinute;
    int bSecond;
    int bday;
    /// <summary>
    /// This is the car the panel acts on. Awake, CheckDelivery and OnClickDelivery refresh it from
    /// the stored selection.
    /// </summary>
    int carId;

    void Awake()
    {
        instance = this;
        carId = DataStorage.GetUserSelectedCar();
    }

    void OnEnable()
    {
        // A car that is not in delivery shows its delivery minutes, price and skip gold, each read
        // from Constants by carId.
        if (!DataStorage.IsCarInDelivery(carId))
        {
            txtDeliveryTime.text = "Delivery Time" + Constants.deliveryTime[carId] + "m";
            txtDeliveryCoin.text = "s$ " + Utility.GetFormatedNumer((int)DataStorage.GetCarPrize(carId));
            txtDeliverySkipGold.text = string.Empty + Constants.deliveryGolds[carId];
        }
        else
        {
            // This counts the seconds since the saved begin date. For example, a 10-minute
            // delivery that began 130 seconds ago resumes at 600 - 130 = 470.
            int elapsedSeconds = SystemTimeUtility.GetTotalSecondsDiffBetweenTwoDate(SystemTimeUtility.GetLocalTime(), DataStorage.GetCarDeliveryBeganDate(carId));

            // Once the full time has passed, the countdown is not restarted: the scene's
            // CarSelectionController.SetCarDeliveryRunning completes the delivery at its start.
            if (elapsedSeconds <= Constants.deliveryTime[carId] * 60)
            {
                DeliveryTime = Constants.deliveryTime[carId] * 60 - elapsedSeconds;
                StartDelivery();
                InvokeRepeating("SetDeliveryTimer", 0, 1);
                txtDeliveryTime.text = "Delivering...";
            }
        }

        // This check runs after the countdown branch, so its texts replace the ones set above.
        if (DataStorage.GetCarDeliverd(carId))
        {
            txtDeliveryTime.text = "DELIVERY COMPLETE";
            txtDeliveryCoin.gameObject.SetActive(false);
            rsText.gameObject.SetActive(false);
        }
        else
        {
            txtDeliveryCoin.gameObject.SetActive(true);
            rsText.gameObject.SetActive(true);
        }

        // The panel follows the current selection, which is read again here rather than taken from
        // carId.
        if (DataStorage.IsCarInDelivery(DataStorage.GetUserSelectedCar()))
        {
            deleverCarPanel.SetActive(true);
        }
        else
        {
            deleverCarPanel.SetActive(false);
        }
    }



    /// <summary>
    /// Same restore as OnEnable for the car just browsed to: the tick of the car shown before
    /// stops, and this car's runs on or completes.
    /// </summary>
    public void CheckDelivery()
    {
        // Any running tick is cancelled first. Each InvokeRepeating call adds another repeat, so
        // otherwise two ticks would lower the time twice a second.
        CancelInvoke("SetDeliveryTimer");
        carId = DataStorage.GetUserSelectedCar();
        if (!DataStorage.IsCarInDelivery(carId))
        {
            txtDeliveryTime.text = "Delivery Time" + Constants.deliveryTime[carId] + "m";
            txtDeliveryCoin.text = " S$ " + Utility.GetFormatedNumer((int)DataStorage.GetCarPrize(carId));
            txtDeliverySkipGold.text = string.Empty + Constants.deliveryGolds[carId];
        }
        else
        {
            int elapsedSeconds = SystemTimeUtility.GetTotalSecondsDiffBetweenTwoDate(SystemTimeUtility.GetLocalTime(), DataStorage.GetCarDeliveryBeganDate(carId));

            if (elapsedSeconds <= Constants.deliveryTime[carId] * 60)
            {
                DeliveryTime = Constants.deliveryTime[carId] * 60 - elapsedSeconds;
                StartDelivery();
                InvokeRepeating("SetDeliveryTimer", 0, 1);
                txtDeliveryTime.text = "DelIvering...";
            }
            else
            {
                CompleteDelivery();
            }
        }

        if (DataStorage.GetCarDeliverd(carId))
        {
            txtDeliveryTime.text = "DELIVERY COMPLETE";
            txtDeliveryCoin.gameObject.SetActive(false);
            rsText.gameObject.SetActive(false);
            deleverCarPanel.SetActive(false);
        }
        else
        {
            txtDeliveryCoin.gameObject.SetActive(true);
            rsText.gameObject.SetActive(true);
            deleverCarPanel.SetActive(true);
        }

        // This check runs last and decides the panel, overriding the delivered branch above.
        if (DataStorage.IsCarInDelivery(DataStorage.GetUserSelectedCar()))
        {
            deleverCarPanel.SetActive(true);
        }
        else
        {
            deleverCarPanel.SetActive(false);
            titleText.text = "Not Enough Money!";
            descriptionText.text = "Would you Like to Purchase Money?";
        }
    }

    public void OnContinueClicked()
    {
        notEnoughPopup.SetActive(false);
        storePanel.SetActive(true);
    }

    public void OnCancelClicked()
    {
        notEnoughPopup.SetActive(false);
    }

    /// <summary>
    /// Sets the Button component's enabled flag; false stops the button from handling clicks.
    /// </summary>
    private void EnableDeliveryButton(bool state)
    {
        deliveryButton.enabled = state;
    }

    /// <summary>
    /// Acts only for a car neither purchased nor delivered. The button is disabled once the money
    /// is paid; when funds are short it stays on, to try again after a visit to the store.
    /// </summary>
    public void OnClickDelivery()
    {
        carId = DataStorage.GetUserSelectedCar();
        int carPrice = (int)DataStorage.GetCarPrize(carId);

        if (DataStorage.GetCarPurchased(carId) == false)
        {
            if (DataStorage.GetCarDeliverd(carId) == false)
            {
                int total = DataStorage.GetMoney();
                int rem = 0;

                // A price equal to the balance is allowed; for example, 3000 out of 3000 leaves 0.
                if (carPrice <= total)
                {
                    EnableDeliveryButton(false);
                    // The skip button is shown and the delivery flag, countdown and begin date are
                    // saved before the money is taken and the header is refreshed.
                    StartDelivery();
                    SetDeliveryBegenDetail();
                    rem = total - carPrice;
                    DataStorage.SetMoney(rem);
                    HeaderController.instance.UpdateCoins();

                    Statistics.UpdateGameMoneySpend(carPrice);

                    carSelectionController.PurchaseCarPopUpPanel.gameObject.SetActive(false);
                    carSelectionCamera.EnableBuyButton(false);

                    // Just after starting, the car is not yet delivered, so the delivery panel is
                    // shown.
                    if (DataStorage.GetCarDeliverd(carId))
                    {
                        deleverCarPanel.SetActive(false);
                    }
                    else
                    {
                        deleverCarPanel.SetActive(true);
                    }
                }
                else
                {
                    // When funds are short, the popup opens with money texts. OnContinueClicked
                    // then leads from it to the store.
                    notEnoughPopup.SetActive(true);
                    titleText.text = "Not Enough Money!";
                    descriptionText.text = "Would you Like to Purchase Money?";
                }
            }
        }
    }

    void SetDeliveryTimer()
    {
        // InvokeRepeating calls this by name each second, and the DeliveryTime setter does the
        // rest.
        DeliveryTime--;
    }

    public void OnSkipDelivery()
    {
        SkipDelivery();
    }

    void StartDelivery()
    {
        skipButton.SetActive(true);
    }

    void SetDeliveryBegenDetail()
    {
        DataStorage.SetCarInDelivery(true, carId);

        // For example, a 10-minute entry gives 600 seconds, shown as 10m 00s with a skip price of
        // 11 gold.
        DeliveryTime = Constants.deliveryTime[carId] * 60;

        txtDeliveryTime.text = "Delivering...";

        // The tick repeats every second and starts without a delay. The saved local time lets
        // OnEnable or CheckDelivery rebuild the countdown later.
        InvokeRepeating("SetDeliveryTimer", 0, 1);
        DataStorage.SetCarDeliveryBeganDate(SystemTimeUtility.GetLocalTime(), carId);
    }

    public void SkipDelivery()
    {
        // The price is minutes + 1 from the last countdown update. For example, 59 seconds left
        // costs 1 gold and 60 seconds costs 2.
        int gold = minutes + 1;
        int total = DataStorage.GetGold();
        int rem = 0;

        if (gold <= total)
        {
            rem = total - gold;
            DataStorage.SetGold(rem);

            // The delivery flag is cleared here before CompleteDelivery, which clears it itself
            // only if it is still set.
            DataStorage.SetCarInDelivery(false, carId);

            Statistics.UpdateGameGoldSpend(gold);

            HeaderController.instance.UpdateGolds();
            CompleteDelivery();
            EnableDeliveryButton(false);
            skipButton.SetActive(false);
        }
        else
        {
            notEnoughPopup.SetActive(true);

            titleText.text = "Not Enough Gold!";
            descriptionText.text = "Would you Like to Purchase Gold?";
        }
    }

    /// <summary>
    /// Runs from the countdown passing zero, for a delivery found to have run out, or from a paid
    /// skip; it stops the tick, marks the car delivered and purchased, and raises the delivered
    /// total.
    /// </summary>
    public void CompleteDelivery()
    {
        // Stopping the tick first keeps the setter from calling this method again at each later
        // negative value.
        CancelInvoke("SetDeliveryTimer");
        txtDeliveryTime.text = "DELIVERY COMPLETE";
        rsText.gameObject.SetActive(false);

        DataStorage.SetCarDeliverd(true, carId);
        // Each call adds one to the stored total of delivered cars.
        DataStorage.SetTotalCarDeliverd(DataStorage.GetTotalCarDeliverd() + 1);

        txtDeliveryCoin.gameObject.SetActive(false);

        // The popup is activated before DeliverCarPopUp is called on its PurchaseCarPanelScript.
        carSelectionController.PurchaseCarPopUpPanel.SetActive(true);
        carSelectionController.PurchaseCarPopUpPanel.GetComponent<PurchaseCarPanelScript>().DeliverCarPopUp();
        DataStorage.SetCarPurchased(true, carId);

        deleverCarPanel.SetActive(false);

        if (DataStorage.IsCarInDelivery(carId))
        {
            DataStorage.SetCarInDelivery(false, carId);
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}

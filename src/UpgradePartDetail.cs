/*
 * Drives one row of a car-part upgrade list: the row for stage `level` of the part in
 * UpgradeData.partId, on the user's selected car. On enable it compares level with the part's
 * saved level. Earlier stages show as complete, later ones stay locked, and the current stage
 * shows either its price with a stat preview or a running countdown. Paying money starts a
 * countdown that SetTimer lowers once a second through UpgradeTime. Completing, by timer, by
 * elapsed time on enable, or by gold, raises the saved level and writes the stage's stat change
 * into DataStorage.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UpgradePartDetail : MonoBehaviour
{
    /// <summary>
    /// Four state panels for the row. OnDisable turns all four off through DisableAll, so each
    /// enable starts with none showing before OnEnable picks which to turn on.
    /// </summary>
    public GameObject upgradePanel;
    public GameObject runningUpgradePanel;
    public GameObject upgradeCompletePanel;
    public GameObject lockPanel;

    public Text txtCurretnPr;
    public Text txtUpgradePr;

    public Text txtCurentProgress1;
    public Text txtUpgradeProgress1;


    public Text txtCurentProgress2;
    public Text txtUpgradeProgress2;

    public Image imgCurentProgress1;
    public Image imgUpgradeProgress1;


    public Image imgCurentProgress2;
    public Image imgUpgradeProgress2;

    public Text upgradePrice;
    public Text upgradeTimeText;

    public Text iUpgradePrice;
    public Text iUpgradeTimeText;


    /// <summary>
    /// Zero-based stage this row stands for. It is compared with the part's saved level and indexes
    /// the title and description tables, so it must stay below that part's row length: four stages
    /// for part 0, three for parts 1 and 2.
    /// </summary>
    public int level;

    public Image engineIcon;
    public Image brakeIcon;
    public Image tyreIcon;

    public Image engineIcon1;
    public Image brakeIcon1;
    public Image tyreIcon1;

    /// <summary>
    /// pos1 and pos2 give the x range of the stat bars; finalPos1 and finalPos2 are placed inside
    /// that range at the fill of the current value, through GetFillAmountPositionX.
    /// </summary>
    public RectTransform pos1;
    public RectTransform pos2;
    public RectTransform finalPos1;
    public RectTransform finalPos2;
    public string currentTimer;

    private int carId;
    /// <summary>
    /// Four preview stats sent to the header: index 0 speed, 1 pickup time, 2 stopping distance, 3
    /// grip. SetUpgradeDetail overwrites only the entries the selected part changes, and the rest
    /// keep their InitializeUpgradeDetailArray defaults.
    /// </summary>
    private float[] upgradeDetailArray;
    public Text titleText;
    public Text descriptionText;

    public Text txtUpgradeTime;
    public Text txtUpgradeTime1;

    public Image upgradeProcessBar;

    private int minutes;
    private int seconds;
    /// <summary>
    /// reqTime is the full upgrade length in seconds and the denominator of the progress bar;
    /// _upgradeTime is the seconds left and is written only through UpgradeTime.
    /// </summary>
    private int reqTime;
    private int _upgradeTime;
    /// <summary>
    /// Money price of the current stage. SetUpgradeDetail replaces the starting value when the
    /// stage is offered for purchase, and OnClickUpgrade charges whatever was stored last.
    /// </summary>
    private int requiredMoney = 1000;
    /// <summary>
    /// Indexed as [partId][level]: row 0 holds four stage titles and rows 1 and 2 hold three each.
    /// </summary>
    private string[][] titleTextArray = new string[][]
    {
        new string[] { "Primary Engine Tuning", "Moderate Engine Adaption", "Advance ECM Engine",  "Intake Manifold Element" },
        new string[] { "Upraised Brake Discs", "Upraised Brake Pads", "Upraised Brake Shims"},
        new string[] { "Double-Adjustable Shock", "Tyre Road Hazard Protection", "Upsize Tyres"}
    };

    /// <summary>
    /// Same shape as titleTextArray, holding the line shown under each title.
    /// </summary>
    private string[][] descriptionTextArray = new string[][]
    {
        new string[] { "Providing Basic Engine Regulation", "Reallocate Engine For Improved Power & Ability", "Providing Balance Between Performance & Emissions", "Increase Mass Air Flow/Volume Air Flow" },
        new string[] { "Providing Accurate Brake Discs", "Increase Brake Reply & Ceasing Power", "Correct Imperfections Causing Brake Noise" },
        new string[] { "Good Braking, Stability and Precision On The Dry", "Safe Handling With Stable Lateral Grip In All Weather Conditions", "Providing Long Lasting Grips & Prevent Sliding" }
    };

    /// <summary>
    /// Example: with a saved level of 2 for this part, a row with level 1 shows complete, a row
    /// with level 3 shows the lock, and the level 2 row goes on to check for a running upgrade.
    /// </summary>
    void OnEnable()
    {
        EnableDisableImages();
        carId = DataStorage.GetUserSelectedCar();
        // Once the part is fully upgraded, every row shows complete and level is not compared.
        if (UpgradeData.IsPartFullyUpgrade(UpgradeData.partId, carId))
        {
            upgradeCompletePanel.SetActive(true);
        }
        else
        {
            if (level < UpgradeData.GetUpgradeLevel(carId, UpgradeData.partId))
            {
                upgradePanel.SetActive(false);
                runningUpgradePanel.SetActive(false);
                upgradeCompletePanel.SetActive(true);
            }
            else if (level == UpgradeData.GetUpgradeLevel(carId, UpgradeData.partId))
            {
                if (UpgradeData.IsPartInUpgrade(UpgradeData.partId, carId, level))
                {
                    upgradePanel.SetActive(false);
                    // Elapsed time is measured from the stored start date against the local clock,
                    // so the countdown picks up where real time has reached rather than where the
                    // last tick left it.
                    int elapsedSeconds = SystemTimeUtility.GetTotalSecondsDiffBetweenTwoDate(SystemTimeUtility.GetLocalTime(), UpgradeData.GetUpgradeBeganDate(UpgradeData.partId, DataStorage.GetUserSelectedCar()));
                    // GetTimeForUpgrade returns minutes, so it is scaled to seconds to match
                    // elapsedSeconds; for example, 5 minutes gives 300.
                    int upgradeSeconds = UpgradeData.GetTimeForUpgrade(carId, level, UpgradeData.partId) * 60;

                    // Example: with 300 seconds needed and 320 elapsed, the stage finishes at
                    // once; with 120 elapsed, the countdown resumes with 180 left.
                    if (elapsedSeconds > upgradeSeconds)
                    {
                        CompleteUpgrade();
                        UpdateCarDetailOnUpgradeComplete();
                    }
                    else
                    {
                        runningUpgradePanel.SetActive(true);
                        upgradeCompletePanel.SetActive(false);
                        // reqTime is set before UpgradeTime because the setter divides by it to
                        // fill the bar; 180 left of 300 gives 120/300, or 0.4.
                        reqTime = upgradeSeconds;
                        UpgradeTime = upgradeSeconds - elapsedSeconds;
                        StartUpgrade();
                    }
                }
                else
                {
                    if (level != 0)
                        lockPanel.SetActive(false);
                    upgradePanel.SetActive(true);
                    InitializeUpgradeDetailArray();
                    SetUpgradeDetail();
                    // The header gets this stage's preview stats, so it shows what buying the
                    // stage would give.
                    UpgradeManager.instance.UpdateUpgradeCarDetailInHeader(upgradeDetailArray);
                }
            }
            else
            {
                lockPanel.SetActive(true);
            }
        }    
    }

    void Start()
    {
    }

    /// <summary>
    /// Shows only the icon pair for the selected part, then fills the title and description from
    /// the [partId][level] tables. partId must be 0, 1 or 2, and level must fall inside that row,
    /// or the lookups throw.
    /// </summary>
    void EnableDisableImages()
    {
        if (UpgradeData.partId == 0)
        {
            engineIcon.gameObject.SetActive(true);
            brakeIcon.gameObject.SetActive(false);
            tyreIcon.gameObject.SetActive(false);

            engineIcon1.gameObject.SetActive(true);
            brakeIcon1.gameObject.SetActive(false);
            tyreIcon1.gameObject.SetActive(false);

            titleText.text = string.Empty;
            descriptionText.text = string.Empty;
        }

        if (UpgradeData.partId == 1)
        {
            engineIcon.gameObject.SetActive(false);
            brakeIcon.gameObject.SetActive(true);
            tyreIcon.gameObject.SetActive(false);

            engineIcon1.gameObject.SetActive(false);
            brakeIcon1.gameObject.SetActive(true);
            tyreIcon1.gameObject.SetActive(false);

            titleText.text = string.Empty;
            descriptionText.text = string.Empty;
        }
        if (UpgradeData.partId == 2)
        {
            engineIcon.gameObject.SetActive(false);
            brakeIcon.gameObject.SetActive(false);
            tyreIcon.gameObject.SetActive(true);

            engineIcon1.gameObject.SetActive(false);
            brakeIcon1.gameObject.SetActive(false);
            tyreIcon1.gameObject.SetActive(true);

            titleText.text = string.Empty;
            descriptionText.text = string.Empty;
        }

        titleText.text = titleTextArray[UpgradeData.partId][level];
        descriptionText.text = descriptionTextArray[UpgradeData.partId][level];
    }

    void DisableAll()
    {
        lockPanel.SetActive(false);
        upgradePanel.SetActive(false);
        runningUpgradePanel.SetActive(false);
        upgradeCompletePanel.SetActive(false);
    }

    void OnDisable()
    {
        DisableAll();
    }

    void PlayButtonClickSound()
    {
        SoundManager.instance.PlayButtonClickSound();
    }

    /// <summary>
    /// Speed and grip default to 0, and pickup time and stopping distance to their maxima. The
    /// header receives these for any stat the current part leaves untouched.
    /// </summary>
    void InitializeUpgradeDetailArray()
    {
        upgradeDetailArray = new float[4];
        upgradeDetailArray[0] = 0f;
        upgradeDetailArray[1] = UpgradeData.CAR_PICKUP_MAX;
        upgradeDetailArray[2] = UpgradeData.CAR_DISTANCE_MAX;
        upgradeDetailArray[3] = 0f;
    }

    /// <summary>
    /// Reads the car's stored stats, applies this stage's change to form the preview, draws both
    /// bars, records the preview in upgradeDetailArray, and shows the money, minutes and gold
    /// prices for the stage. Speed rises by the stage amount, while pickup time, stopping distance
    /// and grip are reduced by it.
    /// </summary>
    void SetUpgradeDetail()
    {
        if (UpgradeData.partId == 0)
        {
            float carMaxSpeed = DataStorage.GetCarMaxSpeed(carId);
            // Example: a stored 120 mph with a stage gain of 10 previews 130 mph.
            float speedOnUpgrade = carMaxSpeed + UpgradeData.GetSpeedUpgrade(carId, level);
            SetUpgradeSpeedDetail(carMaxSpeed, speedOnUpgrade);

            float carMaxPickupTime = DataStorage.GetCarMaxTime(carId);
            float pickupTimeOnUpgrade = UpgradeData.GetPickupTimeUpgradeOnWheelUpgrade(carId, UpgradeData.GetUpgradeLevel(carId, 0));
            pickupTimeOnUpgrade = carMaxPickupTime - pickupTimeOnUpgrade;
            SetUpgradeTime(carMaxPickupTime, pickupTimeOnUpgrade);

            upgradeDetailArray[0] = speedOnUpgrade;
            upgradeDetailArray[1] = pickupTimeOnUpgrade;            

            requiredMoney = UpgradeData.GetMoneyForUpgrade(carId, level, 0);
            upgradePrice.text = string.Empty + Utility.GetFormatedNumer(requiredMoney);
            upgradeTimeText.text = string.Empty + UpgradeData.GetTimeForUpgrade(carId, level, 0) + "m";
            
            // The gold price for skipping is shown next to the money price, so the stage can also
            // be finished by OnInstantUpgrade.
            iUpgradePrice.text = UpgradeData.GetGoldForSkipUpgrade(carId, level, UpgradeData.partId) + string.Empty;
        }
        else if (UpgradeData.partId == 1)
        {
            float carMaxStoppingDistance = DataStorage.GetCarMaxDistance(carId);
            float stopDistanceOnUpgrade = carMaxStoppingDistance - UpgradeData.GetDistanceForBrackUpgrade(carId, level);
            SetUpgradeDistanceDetail(carMaxStoppingDistance, stopDistanceOnUpgrade);

            float carMaxGrip = DataStorage.GetCarMaxwheelGrip(carId);
            float gripOnUpgrade = carMaxGrip - UpgradeData.GetGripForBrackUpgrade(carId, level);
            SetUpgradeGrip(carMaxGrip, gripOnUpgrade);

            upgradeDetailArray[2] = stopDistanceOnUpgrade;
            upgradeDetailArray[3] = gripOnUpgrade;

            requiredMoney = UpgradeData.GetMoneyForUpgrade(carId, level, 1);
            upgradePrice.text = string.Empty + Utility.GetFormatedNumer(requiredMoney);
            upgradeTimeText.text = string.Empty + UpgradeData.GetTimeForUpgrade(carId, level, 1) + "m";

            iUpgradePrice.text = UpgradeData.GetGoldForSkipUpgrade(carId, level, UpgradeData.partId) + string.Empty;
        }
        else if (UpgradeData.partId == 2)
        {
            float carMaxPickupTime = DataStorage.GetCarMaxTime(carId);
            float pickupTimeOnUpgrade = UpgradeData.GetPickupTimeUpgradeOnWheelUpgrade(carId, UpgradeData.GetUpgradeLevel(carId, 2));
            pickupTimeOnUpgrade = carMaxPickupTime - pickupTimeOnUpgrade;
            SetUpgradeTime(carMaxPickupTime, pickupTimeOnUpgrade);

            float carMaxGrip = DataStorage.GetCarMaxwheelGrip(carId);
            float gripOnUpgrade = carMaxGrip - UpgradeData.GetGripForWheelUpgrade(carId, level);
            SetUpgradeGrip(carMaxGrip, gripOnUpgrade);

            upgradeDetailArray[1] = pickupTimeOnUpgrade;
            upgradeDetailArray[3] = gripOnUpgrade;

            requiredMoney = UpgradeData.GetMoneyForUpgrade(carId, level, 2);
            upgradePrice.text = string.Empty + Utility.GetFormatedNumer(requiredMoney);
            upgradeTimeText.text = string.Empty + UpgradeData.GetTimeForUpgrade(carId, level, 2) + "m";

            iUpgradePrice.text = UpgradeData.GetGoldForSkipUpgrade(carId, level, UpgradeData.partId) + string.Empty;
        }
    }    

    // Update is called once per frame
    void Update()
    {
    }

    public void SetPR(int currentPR, int upgradePR)
    {
    }

    /// <summary>
    /// Linear interpolation between the two x positions: fill 0 gives pos1X and fill 1 gives pos2X.
    /// For example, with 100 and 300, a fill of 0.25 gives 150.
    /// </summary>
    private float GetFillAmountPositionX(float fillAmount, float pos1X, float pos2X)
    {
        float diff = pos2X - pos1X;
        return pos1X + (fillAmount * diff);
    }

    /// <summary>
    /// Higher speed fills more, since the fill is the value over CAR_MAX_SPEED. The marker follows
    /// the current value's bar, not the upgraded one.
    /// </summary>
    public void SetUpgradeSpeedDetail(float currentSpeed, float upgradeSpeed)
    {
        txtCurentProgress1.text = string.Empty + currentSpeed + "mph";
        txtUpgradeProgress1.text = string.Empty + upgradeSpeed + "mph";
        imgCurentProgress1.fillAmount = (currentSpeed / UpgradeData.CAR_MAX_SPEED);
        imgUpgradeProgress1.fillAmount = (upgradeSpeed / UpgradeData.CAR_MAX_SPEED);

        float xPos = GetFillAmountPositionX(imgCurentProgress1.fillAmount, pos1.anchoredPosition.x, pos2.anchoredPosition.x);
        finalPos1.SetPositionX(xPos);
    }

    /// <summary>
    /// Lower times fill more, because the fill is (max − time) / max. With a max of 10 s, 7 s fills
    /// 0.3 and 6 s fills 0.4.
    /// </summary>
    public void SetUpgradeTime(float currentTime, float upgradeTime)
    {
        txtCurentProgress2.text = string.Empty + currentTime + "s";
        txtUpgradeProgress2.text = string.Empty + upgradeTime + "s";
        imgCurentProgress2.fillAmount = (UpgradeData.CAR_PICKUP_MAX - currentTime) / UpgradeData.CAR_PICKUP_MAX;
        imgUpgradeProgress2.fillAmount = (UpgradeData.CAR_PICKUP_MAX - upgradeTime) / UpgradeData.CAR_PICKUP_MAX;

        float xPos = GetFillAmountPositionX(imgCurentProgress2.fillAmount, pos1.anchoredPosition.x, pos2.anchoredPosition.x);
        finalPos2.SetPositionX(xPos);
    }

    /// <summary>
    /// Shares the second bar and finalPos2 with SetUpgradeTime. Part 1 uses this one and parts 0
    /// and 2 use SetUpgradeTime, so each part writes that bar once.
    /// </summary>
    public void SetUpgradeDistanceDetail(float currentDistance, float upgradeDistance)
    {
        txtCurentProgress2.text = string.Empty + currentDistance + "ft";
        txtUpgradeProgress2.text = string.Empty + upgradeDistance + "ft";
        imgCurentProgress2.fillAmount = (UpgradeData.CAR_DISTANCE_MAX - currentDistance) / UpgradeData.CAR_DISTANCE_MAX;
        imgUpgradeProgress2.fillAmount = (UpgradeData.CAR_DISTANCE_MAX - upgradeDistance) / UpgradeData.CAR_DISTANCE_MAX;

        float xPos = GetFillAmountPositionX(imgCurentProgress2.fillAmount, pos1.anchoredPosition.x, pos2.anchoredPosition.x);
        finalPos2.SetPositionX(xPos);
    }

    /// <summary>
    /// Shares the first bar with SetUpgradeSpeedDetail, which part 0 uses while parts 1 and 2 use
    /// this one. Grip is drawn inverted, so a lower value fills more.
    /// </summary>
    public void SetUpgradeGrip(float currentGrip, float upgradeGrip)
    {
        txtCurentProgress1.text = string.Empty + currentGrip + "g";
        txtUpgradeProgress1.text = string.Empty + upgradeGrip + "g";
        imgCurentProgress1.fillAmount = (UpgradeData.CAR_GRIP_MAX - currentGrip) / UpgradeData.CAR_GRIP_MAX;
        imgUpgradeProgress1.fillAmount = (UpgradeData.CAR_GRIP_MAX - upgradeGrip) / UpgradeData.CAR_GRIP_MAX;

        float xPos = GetFillAmountPositionX(imgCurentProgress1.fillAmount, pos1.anchoredPosition.x, pos2.anchoredPosition.x);
        finalPos1.SetPositionX(xPos);
    }

    /// <summary>
    /// Charges requiredMoney only when the balance covers it; for example, 5000 with a 1000 price
    /// leaves 4000. The spend is recorded and the header coins are refreshed before the countdown
    /// starts, and a short balance opens the not-enough-money popup.
    /// </summary>
    public void OnClickUpgrade()
    {
        PlayButtonClickSound();
        int money = DataStorage.GetMoney();
        int moneyLeft = 0;
        if (requiredMoney <= money)
        {
            moneyLeft = money - requiredMoney;            
            DataStorage.SetMoney(moneyLeft);
            Statistics.UpdateGameMoneySpend(requiredMoney);
            HeaderController.instance.UpdateCoins();
            StartUpgrading();
        }
        else
        {
            UpgradeManager.instance.OpenNotEnoughMoneyPopup();
        }

    }

    void StartUpgrading()
    {
        upgradePanel.SetActive(false);
        runningUpgradePanel.SetActive(true);
        SetUpgradeBegenDetail();
    }

    /// <summary>
    /// Marks the stage as in progress and stores the start date, which OnEnable later reads to
    /// resume or finish the countdown after the row has been closed.
    /// </summary>
    void SetUpgradeBegenDetail()
    {
        UpgradeData.SetPartInUpgrade(true, UpgradeData.partId, carId, level);
        // GetTimeForUpgrade returns minutes; assigning UpgradeTime after reqTime draws the full
        // time with an empty bar.
        reqTime = UpgradeData.GetTimeForUpgrade(carId, level, UpgradeData.partId) * 60;
        UpgradeTime = reqTime;
        reqTime = UpgradeTime;
        StartUpgrade();
        UpgradeData.SetUpgradeBeganDate(UpgradeData.partId, DataStorage.GetUserSelectedCar(), SystemTimeUtility.GetLocalTime());
    }

    /// <summary>
    /// Cancelling first keeps a single SetTimer repeat running when a row already counting down is
    /// started again. The first tick comes with no delay and then once each second.
    /// </summary>
    void StartUpgrade()
    {
        upgradeProcessBar.fillAmount = 0;
        CancelInvoke("SetTimer");
        InvokeRepeating("SetTimer", 0f, 1f);
        iUpgradePrice.text = UpgradeData.GetGoldForSkipUpgrade(carId, level, UpgradeData.partId) + string.Empty;
    }

    /// <summary>
    /// Below the last stage, it raises the part's saved level and the car's total level by one and
    /// unlocks the next row. That row is reached through the UpgradeScrollView two parents up. At
    /// the last stage it raises both once and marks the part fully upgraded, and the
    /// IsPartFullyUpgrade check stops a repeat call from counting twice.
    /// </summary>
    void CompleteUpgrade()
    {
        PropertyInfoScript.instance.UpdateData();
        if (level < UpgradeData.TotalUpgradeLevel - 1)
        {
            UpgradeData.SetUpgradeLevel(carId, UpgradeData.partId, level + 1);
            UpgradeData.SetTotalUpgradeLevel(carId, UpgradeData.GetTotalUpgradeLevel(carId) + 1);
            transform.parent.parent.GetComponent<UpgradeScrollView>().EnableNextLevel();
        }
        else
        {
            if (!UpgradeData.IsPartFullyUpgrade(UpgradeData.partId, carId))
            {
                UpgradeData.SetUpgradeLevel(carId, UpgradeData.partId, level + 1);
                UpgradeData.SetTotalUpgradeLevel(carId, UpgradeData.GetTotalUpgradeLevel(carId) + 1);
                UpgradeData.SetPartAsFullyUpgrade(true, UpgradeData.partId, carId);
            }
        }
        runningUpgradePanel.SetActive(false);
        upgradeCompletePanel.SetActive(true);
        CompleteUpgradeText();
    }

    /// <summary>
    /// Pays the gold skip price, stops any countdown and completes the stage at once; for example,
    /// 50 gold with a price of 20 leaves 30. With too little gold only the popup opens.
    /// </summary>
    public void OnInstantUpgrade()
    {
        PlayButtonClickSound();
        PropertyInfoScript.instance.UpdateData();
        int goldNeededForCurrentInstantUpgrade = UpgradeData.GetGoldForSkipUpgrade(carId, level, UpgradeData.partId);
        int gold = DataStorage.GetGold();
        int goldLeft = 0;
        if (goldNeededForCurrentInstantUpgrade <= gold)
        {
            goldLeft = gold - goldNeededForCurrentInstantUpgrade;
            DataStorage.SetGold(goldLeft);
            HeaderController.instance.UpdateGolds();
            Statistics.UpdateGameGoldSpend(goldNeededForCurrentInstantUpgrade);
            CancelInvoke("SetTimer");
            CompleteUpgrade();
            // CompleteUpgrade only swaps the running panel for the complete one, so the purchase
            // panel is hidden here as well.
            upgradePanel.SetActive(false);
            UpdateCarDetailOnUpgradeComplete();
        }
        else
        {
            UpgradeManager.instance.OpenNotEnoughGoldPopup();
        }
    }

    /// <summary>
    /// Sends default stats to the header, then writes this stage's change into the stored car stats
    /// and refreshes the car detail view. Each caller runs CompleteUpgrade first, so
    /// GetUpgradeLevel already returns the new level for the pickup-time lookups.
    /// </summary>
    void UpdateCarDetailOnUpgradeComplete()
    {
        InitializeUpgradeDetailArray();
        UpgradeManager.instance.UpdateUpgradeCarDetailInHeader(upgradeDetailArray);
        if (UpgradeData.partId == 0)
        {
            float carMaxSpeed = DataStorage.GetCarMaxSpeed(carId);
            float speedOnUpgrade = carMaxSpeed + UpgradeData.GetSpeedUpgrade(carId, level);
            // This adds this stage's step to the stored value, so every completion stacks onto
            // the stat saved by earlier upgrades.
            DataStorage.SetCarMaxSpeed(carId, speedOnUpgrade);

            float carMaxPickupTime = DataStorage.GetCarMaxTime(carId);
            float pickupTimeOnUpgrade = UpgradeData.GetPickupTimeUpgradeOnWheelUpgrade(carId, UpgradeData.GetUpgradeLevel(carId, 0));
            pickupTimeOnUpgrade = carMaxPickupTime - pickupTimeOnUpgrade;
            DataStorage.SetCarMaxTime(carId, pickupTimeOnUpgrade);
            UpgradeManager.instance.carDetailController.SetCurrentDetails();
        }
        else if (UpgradeData.partId == 1)
        {
            float carMaxStoppingDistance = DataStorage.GetCarMaxDistance(carId);
            float stopDistanceOnUpgrade = carMaxStoppingDistance - UpgradeData.GetDistanceForBrackUpgrade(carId, level);
            DataStorage.SetCarMaxDistance(carId, stopDistanceOnUpgrade);

            float carMaxGrip = DataStorage.GetCarMaxwheelGrip(carId);
            float gripOnUpgrade = carMaxGrip - UpgradeData.GetGripForBrackUpgrade(carId, level);
            DataStorage.SetCarMaxwheelGrip(carId, gripOnUpgrade);
            UpgradeManager.instance.carDetailController.SetCurrentDetails();
        }
        else if(UpgradeData.partId == 2)
        {
            float carMaxPickupTime = DataStorage.GetCarMaxTime(carId);
            float pickupTimeOnUpgrade = UpgradeData.GetPickupTimeUpgradeOnWheelUpgrade(carId, UpgradeData.GetUpgradeLevel(carId, 2));
            pickupTimeOnUpgrade = carMaxPickupTime - pickupTimeOnUpgrade;
            DataStorage.SetCarMaxTime(carId, pickupTimeOnUpgrade);

            float carMaxGrip = DataStorage.GetCarMaxwheelGrip(carId);
            float gripOnUpgrade = carMaxGrip - UpgradeData.GetGripForWheelUpgrade(carId, level);
            DataStorage.SetCarMaxwheelGrip(carId, gripOnUpgrade);
            UpgradeManager.instance.carDetailController.SetCurrentDetails();
        }
        PropertyInfoScript.instance.UpdateData();
    }

    /// <summary>
    /// Seconds left on the countdown. A value of zero or more redraws both timer labels and the
    /// bar: 125 shows "02 MINUTE 05 SECONDS", and with reqTime 300 the fill is 175/300. A negative
    /// value stops the ticks and finishes the stage, so an N-second countdown completes on the tick
    /// after it shows zero.
    /// </summary>
    public int UpgradeTime
    {
        get { return _upgradeTime; }
        set
        {
            _upgradeTime = value;
            TimeSpan time = TimeSpan.FromSeconds(_upgradeTime);
            if (_upgradeTime >= 0)
            {
                minutes = time.Minutes;
                seconds = time.Seconds;
                string text = string.Empty;
                if (minutes > 0)
                {
                    text = string.Format("{0:00} MINUTE {1:00} SECONDS", minutes, seconds);
                }
                else
                {
                    text = string.Format("{0:00} SECONDS", seconds);
                }

                txtUpgradeTime.text = string.Empty + text;
                txtUpgradeTime1.text = string.Empty + text;

                // The float cast keeps the division from truncating to 0 for every value short of
                // the end.
                upgradeProcessBar.fillAmount = (reqTime - _upgradeTime) / (float)reqTime;
            }
            else
            {
                CancelInvoke("SetTimer");
                CompleteUpgrade();
                UpdateCarDetailOnUpgradeComplete();       
            }
        }
    }

    /// <summary>
    /// InvokeRepeating calls this once a second. The decrement goes through the setter, which
    /// handles the drawing and the completion check.
    /// </summary>
    void SetTimer()
    {
        UpgradeTime--;
    }

    void UpdateTimerText()
    {
        if (UpgradeData.partId == 0)
        {
        }
        if (UpgradeData.partId == 1)
        {
        }
        if (UpgradeData.partId == 2)
        {
        }
    }

    void CompleteUpgradeText()
    {
        if (UpgradeData.partId == 0)
        {
        }
        if (UpgradeData.partId == 1)
        {
        }
        if (UpgradeData.partId == 2)
        {
        }
    }
}

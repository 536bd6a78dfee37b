/*
 * Runs the main menu: it switches panels with a three-slot back history, records the chosen round
 * in Globals, loads scenes asynchronously behind a progress bar, and reports car services and part
 * upgrades whose timers ran out. Each time the object is enabled it checks the service first and
 * then walks the upgrade slots car by car, three parts per car. The walk stops at the first
 * finished item and shows the info popup. OnClickPopupContinue resumes the walk, so the popup is
 * the only thing linking one step to the next. Awake publishes the static instance.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

public class UiManager : MonoBehaviour {
    public InfoPopupHandler infoPopup;

    public InfoPopupHandler itemUnlockPopup;

    public GameObject homePanel;
    public GameObject settingsPanel;
    public GameObject citySelectionPanel;
    public GameObject roundSelectionPanel;
    public GameObject storePanel;
    public GameObject subLevelPanel;
    public GameObject newSubPanel;
    public GameObject profilePanel;

    public static UiManager instance;

    /// <summary>
    /// currentPanel is the panel on screen and prevPanel is where Back returns. prevToPrevPanel is
    /// one step further back and is used when Back lands on city or round selection.
    /// </summary>
    internal GameObject prevPanel, currentPanel, prevToPrevPanel;

    public GameObject fadePanel;
    public Image filledProcess;
    public GameObject enterNamePanel;

    /// <summary>
    /// Set by the scene loaders before ShowProcess starts, because the coroutine reads it every
    /// frame.
    /// </summary>
    AsyncOperation fasync;
    /// <summary>
    /// Tells OnClickPopupContinue what the open popup was for. After a service it restarts the
    /// upgrade walk; after an upgrade it steps past that slot.
    /// </summary>
    bool isServiceComplete;

    /// <summary>
    /// Cursor of the upgrade walk: carCounter runs 0 to 4 and upgradeItem runs 0 to 2.
    /// </summary>
    int carCounter, upgradeItem;

    AdmobManager admobManager;

    void Awake()
    {
        // Needs a scene object named AdmobManager with that component, or later ShowInterstitial
        // calls fail.
        admobManager = GameObject.Find("AdmobManager").GetComponent<AdmobManager>();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        UnlockCity();
        instance = this;
        prevPanel = prevToPrevPanel = null;
        currentPanel = homePanel;
        // One-time starting grant of 30000 money and 10 gold. The stored flag is set right after,
        // so the grant is not repeated on later launches.
        if (!DataStorage.GetGoldFirstTime())
        {
            Statistics.UpdateGameMoney(30000);
            Statistics.UpdateGameGold(10);
            DataStorage.SetIsGoldFirstTime(true);
        }

    }

    void OnEnable()
    {
        isServiceComplete = false;
        // Restarts the upgrade walk at car 0, part 0 every time the menu is enabled.
        carCounter = upgradeItem = 0;
        if (DataStorage.GetIsPlayerNameSet())
        {
            // When coming back from car selection, this rebuilds the history as round selection on
            // screen, city selection behind it and home behind that, so Back goes round, then
            // city, then home.
            if (DataStorage.IsSceneLoadFromCarSelection()) {
                DataStorage.SetSceneLoadFromCarSelection(false);
                SetPanelOrder (citySelectionPanel, roundSelectionPanel, homePanel);
            } else {
                homePanel.ActivateGameObject(true);
            }
            CheckAnyProgressComplete();
        }
        else
        {
            // Without a player name, only name entry is shown and the progress checks are skipped.
            enterNamePanel.SetActive(true);
        }
    }

    void Start()
    {
    }

    void LoadLevelsDetail()
    {
    }


    public void showFadePanel()
    {
        fadePanel.ActivateGameObject(true);
    }

    void UnlockCity()
    {
        DataStorage.UnlockCity(CITIES.MUMBAI);
    }

    void CheckAnyProgressComplete()
    {
        // A finished service opens the popup, and the upgrade walk waits until Continue is
        // pressed. Otherwise the walk starts at once.
        if (!IsServiceComplete())
            CheckUpgrades();
    }

    void CheckUpgrades()
    {
        // A finished upgrade opens the popup and stops here. Otherwise the walk moves to the next
        // slot.
        if (!isUpgradeComplete())
            moveOnNextUpgrade();
    }

    bool IsServiceComplete()
    {
        bool carUnderService = false;
        // The loop stops at the first car found in service, whether or not its time is up, so at
        // most one service is reported per enable.
        for (int i = 0; i < 5; i++)
        {
            if (DataStorage.IsCarInService(i))
            {
                int elapsedSeconds = SystemTimeUtility.GetTotalSecondsDiffBetweenTwoDate(SystemTimeUtility.GetLocalTime(), DataStorage.GetServiceBeganDate(i));
                // serviceTime is in minutes. A value of 30 needs more than 1800 elapsed seconds.
                if (elapsedSeconds > Constants.serviceTime[i] * 60)
                {
                    DataStorage.SetCarInService(false, i);
                    ServiceController.RepairCarDamage(i);
                    DataStorage.SetCarServicePer(i, 100.0f);
                    ActivateInfoPopup(true);
                    infoPopup.SetPopupDescription("Service Complete", "Service of " + CarData.GetCarName(i) + " is complete");
                    Debug.Log("Stop service");
                    carUnderService = true;
                    isServiceComplete = true;
                }
                break;
            }
        }
        return carUnderService;
    }

    bool isUpgradeComplete()
    {
        bool isUpgradeComplet = false;
        // Sets the shared static that CompleteUpgrade compares the level against, so it must run
        // before that call.
        UpgradeData.TotalUpgradeLevel = UpgradeData.GetNumOfLevel(upgradeItem);
        int level = UpgradeData.GetUpgradeLevel(carCounter, upgradeItem);
        if (UpgradeData.IsPartInUpgrade(upgradeItem, carCounter, level))
        {
            int elapsedSeconds = SystemTimeUtility.GetTotalSecondsDiffBetweenTwoDate(SystemTimeUtility.GetLocalTime(), UpgradeData.GetUpgradeBeganDate(upgradeItem, carCounter));
            // The upgrade time is in minutes. A value of 5 needs more than 300 elapsed seconds.
            int timeInSeconds = UpgradeData.GetTimeForUpgrade(carCounter, level, upgradeItem) * 60;
            if (elapsedSeconds > timeInSeconds)
            {
                isUpgradeComplet = true;
                ActivateInfoPopup(true);
                // CompleteUpgrade must run before UpdateCarDetailOnUpgradeComplete, because the
                // latter reads the raised level. The popup text shows level + 1, the stage that
                // just finished.
                CompleteUpgrade(carCounter, upgradeItem, level);
                UpdateCarDetailOnUpgradeComplete(carCounter);
                string desc = "Stage " + (level + 1) + " " + UpgradeData.GetNameOfUpgradeItem(upgradeItem) + " R&D"
                	+ " for " + CarData.GetCarName(carCounter) + " is complete";
                infoPopup.SetPopupDescription("Upgrade Complete", desc);
            }
        }
        return isUpgradeComplet;
    }

    void moveOnNextUpgrade()
    {
        // Steps through parts 0, 1, 2 and then moves to the next car. From car 1, part 2 the next
        // slot is car 2, part 0. After car 4, part 2, carCounter becomes 5 and the walk ends.
        if (upgradeItem == 2)
        {
            upgradeItem = 0;
            carCounter = carCounter + 1;
        }
        else
        {
            upgradeItem = upgradeItem + 1;
        }
        if (carCounter < 5)
            CheckUpgrades();
    }

    public void ActivateInfoPopup(bool state)
    {
        infoPopup.gameObject.SetActive(state);
    }

    public void OnClickPopupContinue()
    {
        ActivateInfoPopup(false);
        if (isServiceComplete)
        {
            isServiceComplete = false;
            CheckUpgrades();
        }
        else {
            moveOnNextUpgrade();
        }

    }

    public void ActivateItemUnlockPopup(bool state)
    {
        SoundManager.instance.PlayPopupSound();
        itemUnlockPopup.gameObject.SetActive(state);
    }

    public void OnClickItemUnlockPopupContinue()
    {
        ActivateItemUnlockPopup(false);
    }

    /// <summary>
    /// Stages below the last one raise the level by one. With TotalUpgradeLevel 3, levels 0 and 1
    /// go to 1 and 2. Level 2 goes to 3 and marks the part fully upgraded, and that flag keeps the
    /// last stage from being applied twice. The fully-upgraded flag is kept per part and car.
    /// </summary>
    void CompleteUpgrade(int carId, int upgradeItem, int level)
    {
        if (level < UpgradeData.TotalUpgradeLevel - 1)
        {
            UpgradeData.SetUpgradeLevel(carId, upgradeItem, level + 1);
            UpgradeData.SetTotalUpgradeLevel(carId, UpgradeData.GetTotalUpgradeLevel(carId) + 1);
        }
        else if (!UpgradeData.IsPartFullyUpgrade(upgradeItem, carId))
        {
            UpgradeData.SetUpgradeLevel(carId, upgradeItem, level + 1);
            UpgradeData.SetTotalUpgradeLevel(carId, UpgradeData.GetTotalUpgradeLevel(carId) + 1);
            UpgradeData.SetPartAsFullyUpgrade(true, upgradeItem, carId);
        }
    }

    /// <summary>
    /// Runs after CompleteUpgrade, so the pickup-time reduction is looked up at the new level, and
    /// the other steps at the stage just finished, one below it. The branch is chosen by the slot
    /// being checked, upgradeItem.
    /// </summary>
    void UpdateCarDetailOnUpgradeComplete(int carId)
    {
        // After stage 0 finishes the stored level reads 1, so stage is 0.
        int stage = UpgradeData.GetUpgradeLevel(carId, upgradeItem) - 1;
        if (upgradeItem == 0)
        {
            // Wheel slot 0: adds the speed gain for the stage and subtracts the pickup-time
            // reduction looked up at part 0's new level.
            float spd = DataStorage.GetCarMaxSpeed(carId);
            float newSpd = spd + UpgradeData.GetSpeedUpgrade(carId, stage);
            DataStorage.SetCarMaxSpeed(carId, newSpd);

            float carTime = DataStorage.GetCarMaxTime(carId);
            float time = UpgradeData.GetPickupTimeUpgradeOnWheelUpgrade(carId, UpgradeData.GetUpgradeLevel(carId, 0));
            time = carTime - time;
            DataStorage.SetCarMaxTime(carId, time);
        }
        else if (upgradeItem == 1)
        {
            // Slot 1 lowers both the car's maximum distance and its grip by the values for the
            // finished stage.
            float carDistance = DataStorage.GetCarMaxDistance(carId);
            float distance = carDistance - UpgradeData.GetDistanceForBrackUpgrade(carId, stage);
            DataStorage.SetCarMaxDistance(carId, distance);

            float carBrakeGrip = DataStorage.GetCarMaxwheelGrip(carId);
            float brakeGrip = carBrakeGrip - UpgradeData.GetGripForBrackUpgrade(carId, stage);
            DataStorage.SetCarMaxwheelGrip(carId, brakeGrip);
        }
        else if (upgradeItem == 2)
        {
            // Slot 2 subtracts a pickup-time reduction looked up at part 2's level, then lowers
            // grip by the wheel value for the stage.
            float carTime = DataStorage.GetCarMaxTime(carId);
            float time = UpgradeData.GetPickupTimeUpgradeOnWheelUpgrade(carId, UpgradeData.GetUpgradeLevel(carId, 2));
            time = carTime - time;
            DataStorage.SetCarMaxTime(carId, time);

            float carWheelGrip = DataStorage.GetCarMaxwheelGrip(carId);
            float wheelGrip = carWheelGrip - UpgradeData.GetGripForWheelUpgrade(carId, stage);
            DataStorage.SetCarMaxwheelGrip(carId, wheelGrip);
        }
    }

    IEnumerator ShowProcess()
    {
        // Copies the load progress into the bar, and yield return 0 waits one frame between
        // updates.
        while (!fasync.isDone)
        {
            filledProcess.fillAmount = fasync.progress;
            yield return 0;
        }
    }

    void Update()
    {
        // Escape is also what Unity reports for the Android back button. It quits from home and
        // steps back from any other panel.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (homePanel.activeSelf)
            {
                Application.Quit();
            }
            else
            {
                OnBack();
            }
        }
    }

    public void SetPanelOrder(GameObject prev, GameObject current, GameObject prevToPrev)
    {
        prevPanel = prev;
        currentPanel = current;
        prevToPrevPanel = prevToPrev;

        // Unity's null check skips empty slots. prevToPrev is only stored and never shown or
        // hidden here.
        if (prevPanel)
            prevPanel.ActivateGameObject(false);
        if (currentPanel)
            currentPanel.ActivateGameObject(true);
    }

    public void OnBack()
    {
        // Every Back press asks for an interstitial before the panel switch.
        admobManager.ShowInterstitial();

        PlayButtonClickSound();

        // The profile panel sits outside the history and always returns straight to home.
        if (profilePanel.activeSelf)
        {
            homePanel.SetActive(true);
            profilePanel.SetActive(false);
        }
        else
        {

            currentPanel.ActivateGameObject(false);
            prevPanel.ActivateGameObject(true);

            // Returning into city or round selection moves prevToPrev up to become the new Back
            // target. Any other return swaps current and prev, so a second Back goes forward
            // again.
            if (prevPanel == citySelectionPanel || prevPanel == roundSelectionPanel)
            {
                SetPanelOrder(prevToPrevPanel, prevPanel, null);
            }
            else
                SetPanelOrder(currentPanel, prevPanel, prevToPrevPanel);


            // Example: Back from settings to round selection leaves city selection as prevPanel
            // and clears prevToPrev. This line puts home back as the step after city.
            if (prevPanel == citySelectionPanel)
            {
                prevToPrevPanel = homePanel;
            }

        }
    }

    public void OnSettingsBack()
    {
        PlayButtonClickSound();
        AnimatorManager.instance.settingsAudioBtnAnim.SetTrigger("Back");
        AnimatorManager.instance.settingsControlsBtnAnim.SetTrigger("Back");
        // The 0.5 s delay lets the Back animations play before the panel changes. Invoke finds the
        // method by name, so renaming OnBack stops it quietly.
        Invoke("OnBack",0.5f);
    }
    public void OnHomeToSettingsAnim()
    {
        PlayButtonClickSound();
        AnimatorManager.instance.homePlayBtnAnim.SetTrigger("Back");
        AnimatorManager.instance.homeSettingsBtnAnim.SetTrigger("Back");
        Invoke("OnSettings",0.5f);
    }

    void PlayButtonClickSound()
    {
        SoundManager.instance.PlayButtonClickSound();
    }
    
    public void OnHomeToStoreAnim()
    {
        AnimatorManager.instance.homePlayBtnAnim.SetTrigger("Back");
        AnimatorManager.instance.homeSettingsBtnAnim.SetTrigger("Back");
        Invoke("OnStore", 0.5f);
    }

    public void OnHomeToPlayAnim()
    {
        PlayButtonClickSound();
        AnimatorManager.instance.homePlayBtnAnim.SetTrigger("Back");
        AnimatorManager.instance.homeSettingsBtnAnim.SetTrigger("Back");
        Invoke("OnPlay", 0.5f);
    }

    public void OnPlay()
    {
        // Only the OnPlay, OnSettings and OnStore panel switches clear prevToPrev, so their
        // history is just one step deep.
        SetPanelOrder(currentPanel, citySelectionPanel, null);
        admobManager.ShowInterstitial();
    }

    public void OnSettings()
    {
        SetPanelOrder(currentPanel, settingsPanel, null);
        admobManager.ShowInterstitial();
    }

    public void OnStore()
    {
        SetPanelOrder(currentPanel, storePanel, null);
    }

    public void OnTireClick()
    {
        // Keeps the old prevPanel as prevToPrev, so Back from round selection can go through city
        // selection to home.
        SetPanelOrder(currentPanel, roundSelectionPanel, prevPanel);
    }

    public void OnRandomMatchClick()
    {
        // Opens settingsPanel on top of the current chain and keeps the older step as prevToPrev.
        SetPanelOrder(currentPanel, settingsPanel, prevPanel);
    }


    public void LoadTrialRound()
    {
        // Clears every mode flag first, so only the flag set next stays true.
        AllGlobalsReset();
        Globals.trialRound = true;
        ActivateSubLevelPanel();
    }

    public void LoadCupRound()
    {
        AllGlobalsReset();
        Globals.cupRound = true;
        Globals.roundId = (int)ROUNDS.CUP_ROUND;
        ActivateSubLevelPanel();
    }

    public void LoadTimeTravelRound()
    {
        AllGlobalsReset();
        Globals.TimeTrial = true;
        Globals.roundId = (int)ROUNDS.TIME_TRIAL;
        ActivateSubLevelPanel();
    }

    public void LoadEleminationRound()
    {
        AllGlobalsReset();
        Globals.eliminationRound = true;
        Globals.roundId = (int)ROUNDS.KNOCK_OUT;
        ActivateSubLevelPanel();
    }

    public void LoadPinkSlipRound()
    {
        AllGlobalsReset();
        Globals.pinkSlipRound = true;
        Globals.roundId = (int)ROUNDS.PINK_SLIP;
        ActivateSubLevelPanel();
    }

    void ActivateSubLevelPanel()
    {
        // Turning the panel off and on again makes its OnDisable and OnEnable run even if it was
        // already open, so it refreshes for the newly chosen round.
        newSubPanel.SetActive(false);
        newSubPanel.SetActive(true);
    }

    public void OnClickSubLevel(int levelId)
    {
        PlayButtonClickSound();
        Globals.levelId = levelId;
        // roundId matches the ROUNDS order: 0 cup, 1 elimination, 2 time trial, 3 pink slip. In
        // cup mode, levels 1 and 3 are lap races. Other modes keep lapRound false, as AllGlobalsReset
        // left it when their round was picked.
        if (Globals.roundId == (int)ROUNDS.CUP_ROUND)
        {
            if (levelId == 1 || levelId == 3)
            {
                Globals.lapRound = true;
            }
            else
            {
                Globals.lapRound = false;
            }
        }
        print("round" + Globals.roundId);
        // Marks this load as a race entry. OnCarsButton sets the same flag to true to open car
        // selection for viewing only.
        Globals.isOnlyView = false;
        LoadCarSlectionScene();
    }

    public void LoadCarSlectionScene()
    {
        showFadePanel();
        // fasync is assigned before the coroutine starts. ShowProcess is started by its string
        // name.
        fasync = Application.LoadLevelAsync("CarSelectionMain");
        filledProcess.fillAmount = 0;
        StartCoroutine("ShowProcess");

    }

    public void LoadInstructionScene()
    {
        showFadePanel();
        fasync = Application.LoadLevelAsync("Instruction");
        filledProcess.fillAmount = 0;
        StartCoroutine("ShowProcess");

    }

    public void AllGlobalsReset()
    {
        Globals.trialRound = false;
        Globals.cupRound = false;
        Globals.TimeTrial = false;
        Globals.eliminationRound = false;
        Globals.pinkSlipRound = false;
        Globals.lapRound = false;
    }

    public void OnProfilePanel(bool val)
    {
        PlayButtonClickSound();
        profilePanel.gameObject.SetActive(val);
        // Home is hidden in both cases. When closing the profile it is switched off and on, so its
        // OnEnable runs again.
        homePanel.gameObject.SetActive(false);
        if (!val)
        {
            homePanel.SetActive(false);
            homePanel.SetActive(true);
        }
    }

    public void OnCarsButton()
    {
        admobManager.ShowInterstitial();
        PlayButtonClickSound();
        // Car selection opens for viewing only, and no round or level is chosen.
        Globals.isOnlyView = true;
        LoadCarSlectionScene();
    }
}
/// <summary>
/// Numbering starts at 1, so LA is 2 and DUBAI is 3. Awake unlocks MUMBAI on every run.
/// </summary>
public enum CITIES
{
    MUMBAI = 1,
    LA,
    DUBAI
}

/// <summary>
/// Named achievement identifier strings, kept as constants so other code refers to them by name.
/// </summary>
public static class GPGSIds
{
	public const string achievement_maximal_3 = "ACHIEVEMENT_ID_MAXIMAL_3";
	public const string achievement_maximal_5 = "ACHIEVEMENT_ID_MAXIMAL_5";
	public const string achievement_in_the_fund_50 = "ACHIEVEMENT_ID_IN_THE_FUND_50";
	public const string achievement_flawless_victory_5 = "ACHIEVEMENT_ID_FLAWLESS_VICTORY_5";
	public const string achievement_maintenances_check_up_10 = "ACHIEVEMENT_ID_MAINTENANCES_CHECK_UP_10";
	public const string achievement_alloys_owner_3 = "ACHIEVEMENT_ID_ALLOYS_OWNER_3";
	public const string achievement_alloys_owner_5 = "ACHIEVEMENT_ID_ALLOYS_OWNER_5";
	public const string achievement_maintenances_check_up_50 = "ACHIEVEMENT_ID_MAINTENANCES_CHECK_UP_50";
	public const string achievement_motorist_standard_30 = "ACHIEVEMENT_ID_MOTORIST_STANDARD_30";
	public const string achievement_flawless_victory_10 = "ACHIEVEMENT_ID_FLAWLESS_VICTORY_10";
	public const string achievement_flawless_victory_15 = "ACHIEVEMENT_ID_FLAWLESS_VICTORY_15";
	public const string achievement_maintenances_check_up_25 = "ACHIEVEMENT_ID_MAINTENANCES_CHECK_UP_25";
	public const string achievement_admirer_3 = "ACHIEVEMENT_ID_ADMIRER_3";
	public const string achievement_in_the_fund = "ACHIEVEMENT_ID_IN_THE_FUND";
	public const string achievement_admirer_5 = "ACHIEVEMENT_ID_ADMIRER_5";
	public const string achievement_in_the_fund_100 = "ACHIEVEMENT_ID_IN_THE_FUND_100";
	public const string achievement_motorist_standard_40 = "ACHIEVEMENT_ID_MOTORIST_STANDARD_40";
	public const string achievement_new_glaze_3 = "ACHIEVEMENT_ID_NEW_GLAZE_3";
	public const string achievement_new_glaze_5 = "ACHIEVEMENT_ID_NEW_GLAZE_5";
	public const string achievement_flawless_victory_20 = "ACHIEVEMENT_ID_FLAWLESS_VICTORY_20";
	public const string achievement_flawless_victory_25 = "ACHIEVEMENT_ID_FLAWLESS_VICTORY_25";
	public const string achievement_motorist_standard_10 = "ACHIEVEMENT_ID_MOTORIST_STANDARD_10";
	public const string achievement_in_the_fund_10 = "ACHIEVEMENT_ID_IN_THE_FUND_10";
	public const string achievement_pro_motorist = "ACHIEVEMENT_ID_PRO_MOTORIST";
	public const string achievement_overhaulding_skill_3 = "ACHIEVEMENT_ID_OVERHAULDING_SKILL_3";
	public const string achievement_overhaulding_skill_5 = "ACHIEVEMENT_ID_OVERHAULDING_SKILL_5";
	public const string achievement_motorist_standard_20 = "ACHIEVEMENT_ID_MOTORIST_STANDARD_20";
	public const string achievement_in_the_fund_20 = "ACHIEVEMENT_ID_IN_THE_FUND_20";
}

/// <summary>
/// Values 0 to 3 in this order are cast into Globals.roundId by the round loaders, and
/// OnClickSubLevel compares against them.
/// </summary>
public enum ROUNDS
{
    CUP_ROUND,
    KNOCK_OUT,
    TIME_TRIAL,
    PINK_SLIP
}

/// <summary>
/// OFF is 0 and ON is 1.
/// </summary>
public enum SOUND_STATE
{
    OFF,
    ON
}

/// <summary>
/// Numbering starts at 1, so SILVER is 2 and BRONZE is 3.
/// </summary>
public enum TROPHY
{
    GOLD = 1,
    SILVER,
    BRONZE
}

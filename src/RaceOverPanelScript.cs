/*
 * Runs a race-over panel: it settles the rank, shows it with the round, city, trophy and time,
 * then pays out a randomized money reward one unit at a time before switching to a score and
 * driver-level view. Awake builds the knockout time list and, in a time trial, sets rank 1 or 2
 * against the stored best time. OnEnable shows the stored rank and updates the win streak, and
 * Start writes the texts and starts the payout. DecreaseMoney runs repeatedly, moving the reward
 * into stored money, and at zero hands off once to AddScore.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public class RaceOverPanelScript : MonoBehaviour {

    public GameObject rank_Text;
    public GameObject timerData_Text;
    public GameObject score_Text;
    public GameObject scoreData_Text;
    public GameObject driverLevelData_Text;

    public GameObject money_text;
    public GameObject moneyData_Text;

    public Text city_Text;
    public Text round_Text;
    public Text timerRaceOver;

    /// <summary>
    /// Assigned in Start rather than Awake, so other scripts can use it only after this Start has
    /// run. The results popup reads timerDataPlayer through it.
    /// </summary>
    public static RaceOverPanelScript instance;

    int rank;
    /// <summary>
    /// The reward still to be paid out; DecreaseMoney counts it down to zero.
    /// </summary>
    int approxMoney;
    /// <summary>
    /// The running stored money balance, written back to storage on every payout tick.
    /// </summary>
    int approxMoneyPlus;

    float currentProgress;
    float totalProgress;

    /// <summary>
    /// Holds six knockout finish times, filled in Awake and indexed by rank minus one.
    /// </summary>
    public List<string> timerDataPlayer = new List<string>();

    public Image trophyObject;
    public Sprite[] trophyImages;
    // Use this for initialization

    private void Awake() {
        // Runs first in Awake, so the list is complete before Start indexes it and before other
        // scripts read it through instance.
        SetEliminationTimerData();

        if (Globals.roundId == (int)ROUNDS.TIME_TRIAL) {
           TimeTrialSetRankCalculation();
        }

    }

    /// <summary>
    /// Compares whole seconds: 1 min 5 s gives 65. Only a strictly lower time than the stored best
    /// gives rank 1, which is stored, and runs the level unlock. An equal or slower time gives rank
    /// 2, and the stored rank is lowered to 2 only when it was larger. The stored best time is not
    /// changed here.
    /// </summary>
    private void TimeTrialSetRankCalculation()
    {
        
            int playerTimer = Globals.timetrialMinutes * 60 + Globals.timetrialSecands;
            int userStoreTime = DataStorage.GetTimetrialSecands();

            if (playerTimer < userStoreTime)
            {
            LevelController.instance.OnLevelCompletionLockUnlock();

                DataStorage.SetUserRank((CITIES)DataStorage.GetCurrentTrack(), (ROUNDS)Globals.roundId, Globals.levelId, 1);
                Globals.currentUserRank = 1;
            }
            else
            {
                Globals.currentUserRank = 2;

                int storeRank = DataStorage.GetUserRank((CITIES)DataStorage.GetCurrentTrack(), (ROUNDS)Globals.roundId, Globals.levelId);
                if (Globals.currentUserRank < storeRank)
                {
                    DataStorage.SetUserRank((CITIES)DataStorage.GetCurrentTrack(), (ROUNDS)Globals.roundId, Globals.levelId, 2);
                }
            }
    }


    private void OnEnable() {

        rank_Text.GetComponent<Text>().text = "" + Globals.currentUserRank;
        driverLevelData_Text.GetComponent<Text>().text = Utility.GetFormatedNumer(DriverLevelData.GetDriverLevel());
       
        score_Text.gameObject.SetActive(false);
        scoreData_Text.gameObject.SetActive(false);

        // The text shows the stored rank for this city, round and level, not necessarily the rank
        // from this race, followed by the suffix from GetDigitFollow.
        rank = DataStorage.GetUserRank((CITIES)DataStorage.GetCurrentTrack(), (ROUNDS)Globals.roundId, Globals.levelId);
        rank_Text.GetComponent<Text>().text = "" + rank + Utility.GetDigitFollow(rank);

        // Rank 1 extends the win streak; any other rank passes false.
        int currentRank = Globals.currentUserRank;
        if (currentRank == 1) {
            DataStorage.SetTotalRaceWinInaRow(true);
        } else {
            DataStorage.SetTotalRaceWinInaRow(false);
        }

    }
    // Use this for initialization
    void Start() {
        instance = this;

        int currentRank = Globals.currentUserRank;

        // Knockout times come from the fixed list, so rank 1 shows ConvertSecToTime(120) and rank
        // 6 shows ConvertSecToTime(20). This branch expects currentRank to be between 1 and 6.
        if (Globals.roundId == (int)ROUNDS.KNOCK_OUT) {
            timerData_Text.GetComponent<Text>().text = timerDataPlayer[currentRank-1];
            timerRaceOver.text = timerDataPlayer[currentRank-1];
        } else {
            timerData_Text.GetComponent<Text>().text = Globals.playerTimerData;
            timerRaceOver.text = Globals.playerTimerData;
        }



        SetTrophyImages();

        // These are separate checks; a track id that matches none of them leaves the text as set
        // in the editor.
        if (DataStorage.GetCurrentTrack() == (int)CITIES.MUMBAI)
        {
            city_Text.text = "Mumbai";
        }
        if (DataStorage.GetCurrentTrack() == (int)CITIES.LA)
        {
           city_Text.text = "Los Angeles";
        }
        if (DataStorage.GetCurrentTrack() == (int)CITIES.DUBAI)
        {
             city_Text.text = "Dubai";
        }


        SetRoundText();

        // Base payout per round type, moved by up to 99 below when this race ended after 3rd, or
        // up to 99 above otherwise.
        if (Globals.roundId == (int)ROUNDS.CUP_ROUND) {
            approxMoney = 600;
        } else if (Globals.roundId == (int)ROUNDS.KNOCK_OUT){
            approxMoney = 1000;
        } else {
            approxMoney = 400;                     
        }
        // Random.Range on ints excludes 100, so a knockout win pays 1000 to 1099 and 5th place in
        // a knockout pays 901 to 1000.
        if (currentRank > 3) {
            approxMoney -= UnityEngine.Random.Range(0,100);
        }else {
            approxMoney += UnityEngine.Random.Range(0,100);
        }
        scoreData_Text.GetComponent<Text>().text = "" + Utility.GetFormatedNumer(approxMoney);
        // The progress bar stays hidden until AddScore shows it.
        RaceOver.instance.filledDriverProgress.gameObject.SetActive(false);
        // Keeps the full reward in Globals, because the local copy counts down to zero and the
        // popup still needs to show the whole amount.
        Globals.approxMoney = approxMoney;
        moneyData_Text.gameObject.GetComponent<Text>().text = "" + Utility.GetFormatedNumer(approxMoney);
        // The first tick comes after 2 s, and each tick moves one unit, so a 600 reward takes 600
        // ticks.
        InvokeRepeating("DecreaseMoney", 2f, 0.005f);
        // Read here, before the first tick, so the payout starts from the current stored balance.
        approxMoneyPlus = DataStorage.GetMoney();

    }


    /// <summary>
    /// Rank 1 to 3 uses sprites 1 to 3, and any rank above 3 uses sprite 0. A rank of 0 or below
    /// leaves the sprite unchanged.
    /// </summary>
    public void SetTrophyImages() {
        int currentRank = Globals.currentUserRank;
        if (currentRank > 3) {
            trophyObject.sprite = trophyImages[0];
        } else {

            if (currentRank == 1)
                trophyObject.sprite = trophyImages[1];
            if (currentRank == 2)
                trophyObject.sprite = trophyImages[2];
            if (currentRank == 3)
                trophyObject.sprite = trophyImages[3];
        }
    }

    // Update is called once per frame
    void Update() {

    }

    /// <summary>
    /// A round id that matches none of the four leaves the text unchanged.
    /// </summary>
    public void SetRoundText() {

        if (Globals.roundId == (int)ROUNDS.CUP_ROUND) {
            round_Text.text = "Cup Round";
        } else if (Globals.roundId == (int)ROUNDS.KNOCK_OUT) {
            round_Text.text = "Knock Out Round";
        } else if (Globals.roundId == (int)ROUNDS.TIME_TRIAL) {
            round_Text.text = "Time Trial Round";
        } else if (Globals.roundId == (int)ROUNDS.PINK_SLIP) {
            round_Text.text = "Pink Slip Round";
        }
    }

    /// <summary>
    /// Draws the reward again from the same base and random offset, because approxMoney is 0 after
    /// the countdown. The score shown can therefore differ from the amount just paid. It then sets
    /// the driver progress fill to current over needed points, so 150 of 300 gives 0.5, swaps the
    /// money texts for the score texts, and starts LevelUpProgress.
    /// </summary>
    void AddScore() {
		
		CancelInvoke ("DecreaseMoney");

        if (Globals.roundId == (int)ROUNDS.CUP_ROUND) {
            approxMoney = 600;
        } else if (Globals.roundId == (int)ROUNDS.KNOCK_OUT) {
            approxMoney = 1000;
        } else {
            approxMoney = 400;
        }
        if (Globals.currentUserRank > 3) {
            approxMoney -= UnityEngine.Random.Range(0, 100);
        } else {
            approxMoney += UnityEngine.Random.Range(0, 100);
        }
        scoreData_Text.GetComponent<Text>().text = "" + Utility.GetFormatedNumer(approxMoney);

        currentProgress = DriverLevelData.GetDriverLevelProgress();
        int driverLevel = DriverLevelData.GetDriverLevel();
        totalProgress = DriverLevelData.GetDriverLevelPoint(driverLevel);
        RaceOver.instance.filledDriverProgress.fillAmount = currentProgress / totalProgress;

        money_text.gameObject.SetActive(false);
        moneyData_Text.gameObject.SetActive(false);
        score_Text.gameObject.SetActive(true);
        scoreData_Text.gameObject.SetActive(true);
        RaceOver.instance.filledDriverProgress.gameObject.SetActive(true);
        RaceOver.instance.driverLevelProgress.gameObject.SetActive(true);
        RaceOver.instance.LevelUpProgress();
     
    }

    /// <summary>
    /// Each tick lowers the reward by one, raises stored money and the lifetime money statistic by
    /// one, and refreshes the header. Because storage is written on each tick, an interrupted
    /// countdown keeps whatever was already paid. Once the reward is zero or less, repeating stops
    /// and AddScore runs once after 1 s.
    /// </summary>
    void DecreaseMoney() {
        if (approxMoney > 0) {
            approxMoney--;
            moneyData_Text.gameObject.GetComponent<Text>().text = "" + Utility.GetFormatedNumer(approxMoney);
            approxMoneyPlus++;
            DataStorage.SetMoney(approxMoneyPlus);
            Statistics.UpdateGameMoney (1);
            HeaderController.instance.txtMoney.text = "" + Utility.GetFormatedNumer(approxMoneyPlus);
        } else {
            CancelInvoke("DecreaseMoney");
            Invoke("AddScore", 1.0f);
        }
    }

    /// <summary>
    /// Steps 6 down to 1 give 120, 100, 80, 60, 40 and 20 seconds, so index 0, for rank 1, is the
    /// longest time. Any entries already in the public list stay ahead of the six added here.
    /// </summary>
    public void SetEliminationTimerData() {
        int steps = 6;
        for(int i = 0; i < 6; i++) {
            timerDataPlayer.Add(""+SystemTimeUtility.ConvertSecToTime(steps * 20 ));
            steps--;
        }
    }



}

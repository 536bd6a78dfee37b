/*
 * Builds a results popup: an interstitial ad, the reward and score from Globals, the player's
 * rank, a standings table of player and AI names with flags and times, and a retry button that
 * reloads the round's scene with a progress bar. Awake settles the time-trial rank and trophy,
 * hides unused rows and fills the names. OnEnable shows the ad, figures, city, trophy and round.
 * Start fills the times. In a knockout round, OnEnable reads times through
 * RaceOverPanelScript.instance, so that panel's Start must have run first.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public class RaceOverRsPopUpScript : MonoBehaviour {

    public GameObject rank_Text;
    public GameObject scoreData_Text;
    public GameObject rsData_Text;

    public Text city_Text;
    public Text round_Text;
    public Text timerRaceOver;

    public Image trophyObject;
    public Image[] countryImagesGame;
    public Text[] playerNameGame;
    public Sprite[] countryFlags;
    public Sprite[] trophyImages;
    public GameObject fadePanel;
    int ranks;
    int temp;

    /// <summary>
    /// The scene load started by OnClickRetry; ShowProcess polls it until it finishes.
    /// </summary>
    AsyncOperation fasync;

    /// <summary>
    /// Filled by GenerateRandomNo with at most six distinct values from 0 to 5.
    /// </summary>
    public List<int> randomNoList = new List<int>();
    public List<Text> playerNoList = new List<Text>();
    public List<Text> timerGameDataList = new List<Text>();
    public List<string> timerGameData = new List<string>();
    /// <summary>
    /// A working copy of Globals.playersNamesIdList. Each id is removed once it is placed, so no AI
    /// name appears twice.
    /// </summary>
    public List<int> numbersList = new List<int>();
    public List<GameObject> playerNameList = new List<GameObject>();
    public Image filledProcess;
    /// <summary>
    /// The number of table rows for the round, set by SetRoundAIPlayers: 6 for cup and knockout, 2
    /// for time trial and pink slip, and 0 for any other round.
    /// </summary>
    int aiPlayerNamesCount;
    AdmobManager admobManager;

    private void OnEnable() {

        // GameObject.Find returns null when no object has this name, and calling GetComponent on
        // that null throws NullReferenceException.
        admobManager = GameObject.Find("AdmobManager").GetComponent<AdmobManager>();
        admobManager.ShowInterstitial();

        scoreData_Text.GetComponent<Text>().text = "" + Utility.GetFormatedNumer(Globals.approxFame);
        rsData_Text.GetComponent<Text>().text = "" + Utility.GetFormatedNumer(Globals.approxMoney);

        // In a knockout, rank 2 reads index 1 of the panel's list, which is the 100-second entry.
        if (Globals.roundId == (int)ROUNDS.KNOCK_OUT) {
            int currentRank = Globals.currentUserRank;
            timerRaceOver.text = RaceOverPanelScript.instance.timerDataPlayer[currentRank - 1];
        } else {
            timerRaceOver.text = Globals.playerTimerData;
        }

        if (DataStorage.GetCurrentTrack() == (int)CITIES.MUMBAI) {
            city_Text.text = "Mumbai";
        }
        if (DataStorage.GetCurrentTrack() == (int)CITIES.LA) {
            city_Text.text = "Los Angeles";
        }
        if (DataStorage.GetCurrentTrack() == (int)CITIES.DUBAI) {
            city_Text.text = "Dubai";
        }


        SetTrophyImages();
        SetRoundText();
    }


    /// <summary>
    /// The order here matters. The time-trial rank must be settled before ranks is read, and
    /// SetRoundAIPlayers must set aiPlayerNamesCount before SetPlayerData loops over it.
    /// </summary>
    private void Awake()
    {
        if (Globals.roundId == (int)ROUNDS.TIME_TRIAL)
        {
             TimeTrialSetRankCalculation();
        }

        ranks =  Globals.currentUserRank;

        rank_Text.GetComponent<Text>().text = ranks + Utility.GetDigitFollow(ranks);
        SetRoundAIPlayers();

        if (Globals.roundId == (int)ROUNDS.TIME_TRIAL)
        {
            SetTimeTrialPlayerName();
        }
        else
        {
            SetPlayerData();
        }


       

    }

    /// <summary>
    /// Both rows 0 and 1 get the player's own name, trimmed to 10 characters, and flag. The times
    /// written in Start tell the stored best run apart from this run.
    /// </summary>
    public void SetTimeTrialPlayerName()
    {
		
        int i = 0;
        for (int k = 0; k < 2; k++)
        {
            playerNameGame [i].text = Utility.TrimPlayerName(DataStorage.GetPlayerName(),10);
			countryImagesGame [i].sprite = countryFlags[DataStorage.GetPlayerFlagId ()];
            i++;
        }
    }

    // Update is called once per frame
    void Update() {

    }

    // Use this for initialization
    void Start() {      
        SetPlayerTimerData();
    }

    /// <summary>
    /// Puts the player at row rank minus one, then fills the other rows with AI ids taken from
    /// numbersList.
    /// </summary>
    public void SetPlayerData() {

        for (int i = 0; i < Globals.playersNamesIdList.Count; i++) {
            numbersList.Add(Globals.playersNamesIdList[i]);
        }
        ranks = Globals.currentUserRank;
        playerNameGame[ranks - 1].text = DataStorage.GetPlayerName();
        countryImagesGame[ranks - 1].sprite = countryFlags[DataStorage.GetPlayerFlagId()];

        if (Globals.roundId == (int)ROUNDS.KNOCK_OUT) {

            int rowFromBottom = 5;
            int idCountry = 0;
            // The index is always 0, so the first eleminationCounter ids, in list order, fill rows
            // from the bottom up. A counter of 2 fills rows 5 and 4 with the first two ids.
            for (int i = 0; i < Globals.eleminationCounter; i++) {
                int indexForPlayerNamesId = 0;
                int id = numbersList[indexForPlayerNamesId];
                playerNameGame[rowFromBottom].text = Utility.TrimPlayerName(PlayerNames.GetAIName(id),10);
                // Integer division picks the flag, so ids 0 to 9 use flag 0 and id 37 uses flag 3.
                idCountry = Mathf.Abs(id / 10);
                countryImagesGame[rowFromBottom].sprite = countryFlags[idCountry];
                numbersList.Remove(id);
                rowFromBottom--;
            }

            int remainingNamesCount = numbersList.Count;
            int rowFromTop = 0;
            int idCountry2 = 0;
            // The count is taken before the loop because Remove shrinks the list. The remaining
            // ids are placed in random order from row 0 downward.
            for (int i = 0; i < remainingNamesCount; i++) {
                int indexForPlayerNamesId = UnityEngine.Random.Range(0, numbersList.Count);
                int id = numbersList[indexForPlayerNamesId];
                playerNameGame[rowFromTop].text = Utility.TrimPlayerName(PlayerNames.GetAIName(id),10);
                idCountry2 = Mathf.Abs(id / 10);
                countryImagesGame[rowFromTop].sprite = countryFlags[idCountry2];
                numbersList.Remove(id);
                rowFromTop++;
            }
        } else {
            int row = 0;
            int idCountry3 = 0;
            // The player's row uses up one iteration, so with 6 rows and rank 3 the rows filled
            // are 0, 1, 3, 4 and 5, which is five AI names. numbersList needs at least one id left
            // for each row filled.
            for (int i = 0; i < aiPlayerNamesCount; i++) {
                if (row == (ranks - 1)) {
                    row++;
                } else {
                    int indexForPlayerNamesId = UnityEngine.Random.Range(0, numbersList.Count);
                    int id = numbersList[indexForPlayerNamesId];
                    playerNameGame[row].text = Utility.TrimPlayerName(PlayerNames.GetAIName(id),10);
                    idCountry3 = Mathf.Abs(id / 10);
                    countryImagesGame[row].sprite = countryFlags[idCountry3];
                    numbersList.Remove(id);
                    row++;
                }
            }
        }

    }

    /// <summary>
    /// Knockout rows get the fixed 120-to-20-second times. Other rounds copy stored times into the
    /// rows down to the player's row, invent slower times below it, and then overwrite the player's
    /// row. A time trial then rewrites rows 0 and 1 by comparing this run with the stored best.
    /// </summary>
    public void SetPlayerTimerData() {
        ranks = Globals.currentUserRank;
        if (Globals.roundId == (int)ROUNDS.KNOCK_OUT) {
            int steps = 6;
            for (int k = 0; k < 6; k++) {
                timerGameDataList[k].gameObject.GetComponent<Text>().text =  SystemTimeUtility.ConvertSecToTime(steps * 20);
                steps--;
            }
        } else {
            // Builds "00:MM:SS" from the gameplay time, and the cast truncates, so 1 min 5.7 s
            // gives "00:01:05".
            string time = string.Format("{0:00}:{1:00}:{2:00}", 0,Globals.minutesGameplay, (int)Globals.secondsGameplay);
            System.DateTime date = SystemTimeUtility.GetDateFromString(time);
            

            for(int i = 0; i < timerGameDataList.Count; i++) {
                if (i < ranks) {
                    timerGameDataList[i].gameObject.GetComponent<Text>().text = Globals.timerStringPlayers[i];
                } else {
                    // The date advances by i times a random 1.1 to 2.5 s on top of earlier rows,
                    // so the gaps widen down the table. Formatting a float with "000" rounds it to
                    // an integer, so 12.6 prints as "013".
                    float fractionPlayer = Globals.fractionGameplay + (i * UnityEngine.Random.Range(1.1f, 2.5f));
                    date = date.AddSeconds(i * UnityEngine.Random.Range(1.1f, 2.5f));
                    timerGameDataList[i].gameObject.GetComponent<Text>().text = string.Format("{0:00}:{1:00}.{2:000}", date.Minute, date.Second, fractionPlayer);
                }
            }

            timerGameDataList[ranks-1].gameObject.GetComponent<Text>().text = Globals.playerTimerData;
        }

        if (Globals.roundId == (int)ROUNDS.TIME_TRIAL)
        {

                // Compares whole seconds, as in the rank calculation that ran in Awake before the
                // new best is saved here. A strictly faster run goes in row 0 with the old best in
                // row 1 and becomes the stored best. Otherwise the stored best takes row 0 and in
                // Globals.timerStringPlayers.
                int playerTimer = Globals.timetrialMinutes*60 + Globals.timetrialSecands;

                int userStoreTime = DataStorage.GetTimetrialSecands();

            print("time1Sec" + Globals.timetrialSecands + "min" + Globals.timetrialMinutes);

            if (playerTimer < userStoreTime)
                {
                    timerGameDataList[0].gameObject.GetComponent<Text>().text = Globals.playerTimerData;
                    timerGameDataList[1].gameObject.GetComponent<Text>().text = Statistics.ConvertSecToTime(userStoreTime);
                    DataStorage.SetTimetrialSecands(playerTimer);
                }
                else
                {
                    Globals.timerStringPlayers[0] = "" + Statistics.ConvertSecToTime(userStoreTime);
                    timerGameDataList[0].gameObject.GetComponent<Text>().text = Statistics.ConvertSecToTime(userStoreTime);
                    timerGameDataList[1].gameObject.GetComponent<Text>().text = Globals.playerTimerData;
                }
        }
      

    }

    /// <summary>
    /// Works like the panel's rank calculation, and also adds one trophy each time it runs: gold
    /// for a strictly faster time, silver otherwise.
    /// </summary>
    void TimeTrialSetRankCalculation()
    {
        
            int playerTimer = Globals.timetrialMinutes * 60 + Globals.timetrialSecands;
            int userStoreTime = DataStorage.GetTimetrialSecands();

            if (playerTimer < userStoreTime)
            {
            LevelController.instance.OnLevelCompletionLockUnlock();
            DataStorage.SetUserRank((CITIES)DataStorage.GetCurrentTrack(), (ROUNDS)Globals.roundId, Globals.levelId, 1);
                DataStorage.SetUserTrophy(TROPHY.GOLD, (DataStorage.GetUserTrophy(TROPHY.GOLD) + 1));
                Globals.currentUserRank = 1;
            }
            else
            {
                Globals.currentUserRank = 2;
                DataStorage.SetUserTrophy(TROPHY.SILVER, (DataStorage.GetUserTrophy(TROPHY.SILVER) + 1));
                int storeRank = DataStorage.GetUserRank((CITIES)DataStorage.GetCurrentTrack(), (ROUNDS)Globals.roundId, Globals.levelId);
                if (Globals.currentUserRank < storeRank)
                {
                    DataStorage.SetUserRank((CITIES)DataStorage.GetCurrentTrack(), (ROUNDS)Globals.roundId, Globals.levelId, 2);
                }
            }
          

    }
    
    /// <summary>
    /// Hides every row from aiPlayerNamesCount up to the length of playerNoList, so a count of 2
    /// with six rows hides rows 2 to 5. playerNameList needs at least as many entries as
    /// playerNoList.
    /// </summary>
    void SetRoundAIPlayers() {
      
        int currentSelectiveRound = Globals.roundId;
        if ( currentSelectiveRound == (int)ROUNDS.CUP_ROUND) {
            aiPlayerNamesCount = 6;
        } else if (currentSelectiveRound == (int)ROUNDS.KNOCK_OUT) {
            aiPlayerNamesCount = 6;
        } else if (currentSelectiveRound == (int)ROUNDS.TIME_TRIAL){
            aiPlayerNamesCount = 2;
        } else if (currentSelectiveRound == (int)ROUNDS.PINK_SLIP){
            aiPlayerNamesCount = 2;
        }

        for(int i = aiPlayerNamesCount;i<playerNoList.Count;i++) {
            playerNameList[i].gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Draws once per call. A duplicate adds nothing, so reaching six values can take more than six
    /// calls.
    /// </summary>
    public void GenerateRandomNo() {
        int random = UnityEngine.Random.Range(0, 6);
        if (randomNoList.Count < 6) {
            if (!randomNoList.Contains(random)) {
                randomNoList.Add(random);
            }
        }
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

    public void showFadePanel() {
        ExtensionMethods.ActivateGameObject(fadePanel, true);
    }

    /// <summary>
    /// Sets the round's scene flag and starts loading its scene in the background. isRaceStart ends
    /// up true only for time trial and pink slip. The progress bar is reset before the polling
    /// coroutine starts.
    /// </summary>
    public void OnClickRetry() {
        showFadePanel();
        Globals.isRaceStart = false;
        if (Globals.roundId == (int)ROUNDS.CUP_ROUND) {
            Globals.cupRound = true;
            fasync = Application.LoadLevelAsync("CupRound");
        } else if (Globals.roundId == (int)ROUNDS.KNOCK_OUT) {
            Globals.eliminationRound = true;
            fasync = Application.LoadLevelAsync("KnockoutRound");
        } else if (Globals.roundId == (int)ROUNDS.TIME_TRIAL) {
            Globals.TimeTrial = true;
            fasync = Application.LoadLevelAsync("TimeTrial");
            Globals.isRaceStart = true;
            
        } else if (Globals.roundId == (int)ROUNDS.PINK_SLIP) {
            Globals.pinkSlipRound = true;
            fasync = Application.LoadLevelAsync("PinkSlipRound");
            Globals.isRaceStart = true;
        }
        filledProcess.fillAmount = 0;
        StartCoroutine("ShowProcess");
    }

    /// <summary>
    /// yield return 0 waits one frame, so the bar copies the load progress once per frame until the
    /// operation is done.
    /// </summary>
    IEnumerator ShowProcess() {
        while (!fasync.isDone) {
            filledProcess.fillAmount = fasync.progress;
            yield return 0;
        }
    }
}

/*
 * Fills a profile screen's text fields once, at Start, with the stored player name, statistics
 * totals, driver level, delivered-car count and trophy counts. The money-earned, money-spent and
 * gold fields are hidden when their total is zero or less, but their text is still written.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProfileDataHandler : MonoBehaviour {

    public Text totalTimePlayed;
    public Text totalEarnings;
    public Text moneySpent;
    public Text goldEarned;
    public Text driverLevel;
    public Text carsUnlocked;
    public Text goldTrophy;
    public Text silverTrophy;
    public Text bronzeTrophy;
    public Text playerNameTxt;
    public GameObject rsIcon,rsIconTotalEarnings,goldIcon;
    // Use this for initialization
    void Start () {
        SetProfileData ();
    }
    
    // Update is called once per frame
    void Update () {
	
	}

    /// <summary>
    /// Reads every value at the moment of the call. The Statistics getters fall back to 0, or to
    /// "00:00.00" for play time, when nothing is stored, so a fresh profile shows zeros with the
    /// three money fields hidden.
    /// </summary>
    void SetProfileData(){
		playerNameTxt.text = DataStorage.GetPlayerName();
        totalTimePlayed.text = Statistics.GetTotalGamePlayTime ();
        totalEarnings.gameObject.SetActive (Statistics.GetGameMoney () > 0);
        totalEarnings.text = "" + Utility.GetFormatedNumer(Statistics.GetGameMoney ()) ;

        // Read once and reused for both the visibility test and the text, so both use the same
        // value.
        int moneySpend = Statistics.GetGameMoneySpend ();
        moneySpent.gameObject.SetActive (moneySpend  > 0);
        moneySpent.text = "" + Utility.GetFormatedNumer(moneySpend);
        goldEarned.gameObject.SetActive (Statistics.GetGameGold () > 0);
        goldEarned.text = "" + Utility.GetFormatedNumer(Statistics.GetGameGold ());
        driverLevel.text = "" + DriverLevelData.GetDriverLevel ();
        carsUnlocked.text = "" + DataStorage.GetTotalCarDeliverd ();
        goldTrophy.text = "" + DataStorage.GetUserTrophy (TROPHY.GOLD);
        silverTrophy.text = "" + DataStorage.GetUserTrophy (TROPHY.SILVER);
        bronzeTrophy.text = "" + DataStorage.GetUserTrophy (TROPHY.BRONZE);
    }
}

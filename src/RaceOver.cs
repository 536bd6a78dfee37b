/*
 * Runs the end-of-race screen. Start takes the player's rank, and SetFame picks a fame amount,
 * stores it in Globals and loads the driver's level progress. LevelUpProgress starts a repeating
 * tick. Each tick moves one fame point into the saved level progress. When progress reaches the
 * level's point total, the tick stops, the level rises and the level-up panel opens.
 * HideLevelUpPanel collects the reward and resumes. Once fame runs out, the results popup replaces
 * the race-over panel. Update redraws the progress bar and handles Escape.
 */
using UnityEngine;
using UnityEngine.UI;

public class RaceOver : MonoBehaviour
{
	public Image filledDriverProgress;
	public GameObject driverLevelProgress;

	public Text scoreText;
	public Text scoreDataText;

	public GameObject levelUpPanel;
	public GameObject raceOverRsPopup;
	public GameObject raceOverPanel;


	private int fame;
	int approxFame;
	float currentProgress;
	float totalProgress;
	AsyncOperation fasync;
	/// <summary>
	/// Start overwrites this default with Globals.currentUserRank.
	/// </summary>
	int rank = 2;

	public static RaceOver instance;

	public GameObject storePanel;

	void Awake ()
	{
		instance = this;
	}

	void Start ()
	{
		// Set before SetFame, which raises or lowers the fame by this race's rank.
		rank = Globals.currentUserRank;
		SetFame ();
	}

	void PlayButtonClickSound ()
	{
		SoundManager.instance.PlayButtonClickSound ();
	}

	public void LevelUpProgress(){

		scoreDataText.text = "" + (approxFame);
		InvokeRepeating ("DecreaseFame", 0.5f, 0.005f);
	}

	void Update ()
	{
		// The bar is redrawn every frame from the progress fields, which DecreaseFame updates.
		filledDriverProgress.fillAmount = currentProgress / totalProgress;
		// Escape closes the topmost layer first. The level-up panel is closed through
		// HideLevelUpPanel, so its reward is also collected. The store comes next. Otherwise the
		// car service scene is loaded.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (levelUpPanel.activeSelf) {
				HideLevelUpPanel ();
			} else if (storePanel.activeSelf) {
				storePanel.SetActive (false);
			} else if (raceOverPanel.activeSelf) {
				OnNextCarService ();
			}
		}
	}

	void SetFame(){
	
		approxFame = 0;

		// Base fame by round: a cup round gives 300, a knockout round 500, any other round 200; the
		// second cup round check is never reached.
		if (Globals.roundId == (int)ROUNDS.CUP_ROUND) {
			approxFame = 300;
		} else if (Globals.roundId == (int)ROUNDS.CUP_ROUND)
		{
			approxFame = 400;
		} else if (Globals.roundId == (int)ROUNDS.KNOCK_OUT)
		{
			approxFame = 500;
		} else
		{
			approxFame = 200;
		}

		// Adds or removes 0 to 49 fame; for example a knockout round with rank 2 gives 500 to 549.
		if (rank > 3) {
			approxFame -= Random.Range (0, 50);
		} else {
			approxFame += Random.Range (0, 50);
		}

		scoreDataText.text = "" + Utility.GetFormatedNumer (approxFame);

		Globals.approxFame = approxFame;


		currentProgress = DriverLevelData.GetDriverLevelProgress ();
		int level = DriverLevelData.GetDriverLevel ();
		totalProgress = DriverLevelData.GetDriverLevelPoint (level);
	}

	void DecreaseFame(){
	
		if (approxFame > 0) {
			approxFame--;
			scoreDataText.text = "" + approxFame;

			// Progress is read back from storage and saved again on each tick. For example, 99 of
			// 100 points becomes 100, which meets the total and triggers a level-up.
			currentProgress = DriverLevelData.GetDriverLevelProgress () + 1;
			DriverLevelData.SetDriverLevelProgress ((int)currentProgress);
			
			int level = DriverLevelData.GetDriverLevel ();
			totalProgress = DriverLevelData.GetDriverLevelPoint (level);

			// The remaining fame is kept and resumes draining when HideLevelUpPanel restarts the
			// tick. Progress restarts at 0 for the new level.
			if (currentProgress >= totalProgress) {
				UpdateDriverLevel ();
				CancelInvoke ("DecreaseFame");
				DriverLevelData.SetDriverLevelProgress (0);
			}
		} else {
			CancelInvoke ("DecreaseFame");
		}

		// This check also runs on the tick that reaches zero and again on the next tick, which
		// cancels. ShowRaceOverRsPanel may therefore be scheduled twice, and a repeat gives the
		// same result.
		if(approxFame <= 0){
			Invoke ("ShowRaceOverRsPanel", 1f);
		}

	}

	void UpdateDriverLevel(){

		DriverLevelData.UpdateDriverLevel ();
		// The level text lives on RaceOverPanelScript's singleton, so that script's instance must
		// exist.
		RaceOverPanelScript.instance.driverLevelData_Text.GetComponent<Text>().text = DriverLevelData.GetDriverLevel().ToString();
		levelUpPanel.SetActive (true);
	}

	public void HideLevelUpPanel(){
		levelUpPanel.GetComponent<LevelUpPanelScript> ().AddRewardToCollection ();
		levelUpPanel.SetActive (false);
		// Draining resumes after 0.1 seconds with the fame left over from before the level-up.
		InvokeRepeating ("DecreaseFame", 0.1f, 0.005f);
	}

	void ShowRaceOverRsPanel(){
		raceOverRsPopup.SetActive (true);
		raceOverPanel.SetActive (false);
	}

	public void OnNextCarService ()
	{
		PlayButtonClickSound ();
		// The scene is loaded asynchronously by name, so "CarService" must be in the build's scene
		// list.
		fasync = Application.LoadLevelAsync ("CarService");
	}

	public void OnStoreClicked ()
	{
		PlayButtonClickSound ();
		storePanel.SetActive (true);
	}

	public void OnStoreBack ()
	{
		PlayButtonClickSound ();
		storePanel.SetActive (false);
	}
}

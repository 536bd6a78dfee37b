/*
 * Fills the pre-race player list. Awake first sets the number of AI opponents from the round type.
 * It then gives slots 0 onward distinct random AI names and the flags that match them, and records
 * each name id in Globals.playersNamesIdList. Last, it writes the player's own name and flag into
 * slot 5, and also into slot 0 or 1 for time trial and pink slip rounds. SetCityImages turns on
 * the image for the current track.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Racestart_PanelScript : MonoBehaviour {

	public static Racestart_PanelScript instance;

	public Image[] countryImagesGame;
	public Text[] playerNameGame;
	public Sprite[] countryFlags;
	/// <summary>
	/// Only SetRoundAIPlayers sets this. For a round type it doesn't match, the value stays 0 and
	/// no AI slots are filled.
	/// </summary>
	private int aiPlayerNamesCount;

	public List<int> nameNumbersList;
	public List<GameObject> cityImageList = new List<GameObject>();

	int ranks;

	void Awake(){

		instance = this;

		// This must run before SetUpPlayerData, which loops over the count it sets.
		SetRoundAIPlayers ();

		SetUpPlayerData ();

	}



	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetCityImages(){
		// Track numbers start at 1, so track 1 turns on element 0.
		cityImageList [DataStorage.GetCurrentTrack () - 1].SetActive (true);
	}
	public void SetUpPlayerData(){
		nameNumbersList = new List<int>();
		Globals.playersNamesIdList = new List<int>();

		// The pool holds name ids shifted up by one, so N names give the values 1..N.
		for (int i = 0; i < PlayerNames.GetAiNameListLength(); i++) {
			nameNumbersList.Add(i + 1);
		}

		int flagIndex = 0, nameCounterIndex = 0;
		// This count must not exceed the pool size or the number of name and flag slots.
		for (int i = 0; i < aiPlayerNamesCount; i++) {
			
			// For example, if the random pick lands on the value 14, nameId is 13, the flag index
			// is 1 and the value 14 is removed, so no later slot gets that name.
			int ranIndex = Random.Range(0, nameNumbersList.Count);
			int nameId = nameNumbersList[ranIndex] - 1;
			playerNameGame[nameCounterIndex].text = Utility.TrimPlayerName(PlayerNames.GetAIName(nameId), 13);
			// Flags follow the tens digit of the name id: ids 0–9 use flag 0 and ids 10–19 use
			// flag 1. countryFlags therefore needs one entry for each group of ten names.
			flagIndex = Mathf.Abs (nameId / 10);
			countryImagesGame[nameCounterIndex].sprite = countryFlags[flagIndex];
			Globals.playersNamesIdList.Add(nameId);
			// Remove matches by value, so it takes out the shifted id just drawn and not the
			// element at ranIndex's position.
			nameNumbersList.Remove(nameId + 1);
			nameCounterIndex++;
		}

		// The player is placed in slot 5 always; time trial and pink slip rounds also write the
		// player into slot 0 or 1.
		playerNameGame[5].text = DataStorage.GetPlayerName ().ToString();
		countryImagesGame [5].sprite = countryFlags [DataStorage.GetPlayerFlagId()];
		int currentRoundType = Globals.roundId;
		if (currentRoundType == (int)ROUNDS.TIME_TRIAL) {
			playerNameGame[0].text = DataStorage.GetPlayerName ().ToString();
			countryImagesGame [0].sprite = countryFlags [DataStorage.GetPlayerFlagId()];
		} else if (currentRoundType == (int)ROUNDS.PINK_SLIP) {
			playerNameGame[1].text = DataStorage.GetPlayerName().ToString();
			countryImagesGame [1].sprite = countryFlags [DataStorage.GetPlayerFlagId()];
		}else
		{
			playerNameGame[5].text = DataStorage.GetPlayerName ().ToString();
			countryImagesGame [5].sprite = countryFlags [DataStorage.GetPlayerFlagId()];
		}
	}

	void SetRoundAIPlayers(){

		int currentRoundType = Globals.roundId;

		if (currentRoundType == (int)ROUNDS.CUP_ROUND) {
			aiPlayerNamesCount = 5;
		} else if (currentRoundType == (int)ROUNDS.KNOCK_OUT) {
			aiPlayerNamesCount = 5;
		} else if (currentRoundType == (int)ROUNDS.TIME_TRIAL) {
			aiPlayerNamesCount = 0;
		} else if (currentRoundType == (int)ROUNDS.PINK_SLIP) {
			aiPlayerNamesCount = 1;
		}

	}
}

/*
 * Sets up a race scene's cars and keeps their live standings. Awake activates the chosen player
 * car, spawns the round's AI cars unless testing, and gathers every active car into rankManager;
 * Start then sets AI top speeds, lighting and result rows. Each frame ChaeckRank reorders
 * rankManager and writes names and ranks to the UI. In elimination rounds the EleminationRound
 * coroutine calls Elemination every 20 seconds to remove the last-placed car, record results and
 * charge service wear to the player's car. Globals.elemintadAiList, filled from
 * Globals.playersNamesIdList in Start, holds the names of AI cars still racing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


public class AICarManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so other objects can reach the manager from their Start onward.
	/// </summary>
	public static AICarManager instance;
	/// <summary>
	/// Hand-placed scene cars; those active at Awake join rankManager behind the spawned AI cars.
	/// </summary>
	public List<GameObject> objects=new List<GameObject>();
	public GameObject mainLight;
	public List<string> timerForAllCar=new List<string>(); 

	/// <summary>
	/// The four text row lists are indexed by rank position, so each needs at least as many entries
	/// as there are ranked cars.
	/// </summary>
	public List<GameObject> listForResultText=new List<GameObject>();
	public List<GameObject> listForTimerText=new List<GameObject>();
	public List<GameObject> listForPlayerNameText=new List<GameObject>();
	public List<GameObject> listForPlayerRankText=new List<GameObject>();

	public float playerSpeed=20;
	/// <summary>
	/// Live standings with index 0 in first place; built in Awake and reordered every frame by
	/// ChaeckRank.
	/// </summary>
	public List<GameObject> rankManager;

	public List<GameObject> playerCarPrefabsList=new List<GameObject>();
	/// <summary>
	/// Filled by CreateAiCar in spawn order; an AI car's index here also picks its name from
	/// Globals.playersNamesIdList.
	/// </summary>
	public List<GameObject> aiCarPrefabsList=new List<GameObject> ();
	public List<Transform> aiCarPositionsList=new List<Transform> ();
	/// <summary>
	/// Prefabs drawn at random for AI cars, from index 0 up to Globals.lockedCarId.
	/// </summary>
	public List<GameObject> aiCarPrefabsMainList=new List<GameObject> ();
	public List<GameObject> waypointsRight=new List<GameObject>();
	public List<GameObject> waypointsLeft=new List<GameObject>();

	GameObject activeObject;
	public bool isEliminationRound;
	private float aiCarSpeed;

	int elimatedCounter;
	int eliminatedIndex;
	/// <summary>
	/// Gate for Elemination; cleared after each AI knockout and set again 10 seconds later by
	/// EliminatedTrue.
	/// </summary>
	bool isAiEliminaed=true;



	void OnEnable()
	{
	} 
	void Awake()
	{  
		rankManager = new List<GameObject>();
		instance = this;
		// Each pass sets up the same selected car; the waypoint lists are indexed by track number
		// minus one, so track 1 uses entry 0.
		for (int i = 0; i < playerCarPrefabsList.Count; i++) {
			playerCarPrefabsList [DataStorage.GetUserSelectedCar()].SetActive(true);
			playerCarPrefabsList [DataStorage.GetUserSelectedCar()].gameObject.GetComponent<CarAiScript> ().waypointContainer = waypointsLeft [DataStorage.GetCurrentTrack () - 1];
			playerCarPrefabsList [DataStorage.GetUserSelectedCar()].gameObject.GetComponent<CarAiScript> ().waypointContainer1 = waypointsRight [DataStorage.GetCurrentTrack () - 1];
		}
		playerSpeed=DataStorage.GetCarMaxSpeed(DataStorage.GetUserSelectedCar());
		// The time trial creates no AI cars, so no AI speed is looked up.
		if(Globals.roundId!=(int)ROUNDS.TIME_TRIAL)
		{
			aiCarSpeed= AICarSpeedData.GetAiCarSpeed(DataStorage.GetCurrentTrack()-1,Globals.roundId,Globals.levelId);
		}
		if(!Globals.isTesting)
		{
			AssignRoundsCars ();
		}

		// Runs after spawning, so hand-placed cars rank behind the spawned AI cars until
		// ChaeckRank reorders them.
		for (int i = 0; i < objects.Count; i++) {
			if (objects [i].activeSelf) {
				rankManager.Add (objects[i]);
			}
		}
		// New list per race; Start fills it.
		Globals.elemintadAiList=new List<int> ();

	}
	void Start()
	{
		Camera.main.GetComponent<RCCCarCamera> ().playerCar.GetComponent<CarAiScript> ().eliminationMsgObject.gameObject.SetActive (false);
		// A copy, so names can be removed as AI cars are knocked out while
		// Globals.playersNamesIdList stays intact for lookups.
		for (int i = 0; i < Globals.playersNamesIdList.Count; i++) {
			Globals.elemintadAiList.Add (Globals.playersNamesIdList[i]);
		}

		if (DataStorage.GetCurrentTrack() == (int)CITIES.MUMBAI) {
			mainLight.GetComponent<Light> ().intensity = 1.3f;
		} else if (DataStorage.GetCurrentTrack() == (int)CITIES.DUBAI) {
			mainLight.GetComponent<Light> ().intensity = 1.1f;
		} else if (DataStorage.GetCurrentTrack() == (int)CITIES.LA) {
			mainLight.GetComponent<Light> ().intensity = 1.1f;
		}

		if(Globals.roundId!=(int)ROUNDS.TIME_TRIAL)
		{
			for (int i = 0; i < aiCarPrefabsList.Count; i++) {
				// Each later car is 15 slower: with aiCarSpeed 200, five cars get 200, 185, 170,
				// 155 and 140.
				aiCarPrefabsList [i].transform.gameObject.GetComponent<RCCCarControllerV2> ().maxspeed =aiCarSpeed-15*i;
			}	
		}
		// One row per AI car plus one for the player, so listForResultText needs at least
		// aiCarPrefabsList.Count+1 entries.
		for (int i = 0; i < aiCarPrefabsList.Count+1; i++) {
			listForResultText [i].SetActive (true);
		}
	}

	public void CreateRandomCars(int numOfCars)
	{
		for(int i=0;i<numOfCars;i++)
		{
			// Integer Random.Range excludes its upper bound, so the +1 lets the draw include
			// lockedCarId: with lockedCarId 3 the index is 0 to 3.
			int randomNo=Random.Range(0,Globals.lockedCarId+1);
			// Car i takes spawn point i, so numOfCars must not exceed aiCarPositionsList.Count.
			CreateAiCar (aiCarPositionsList [i], randomNo,i);


		}

	}
	public void AssignRoundsCars()
	{
		// Rounds not listed below leave this at 0 and spawn no AI car.
		int noOfAi=0;
		if(Globals.roundId==(int)ROUNDS.CUP_ROUND)
		{
			noOfAi=5;
		}
		if (Globals.roundId == (int)ROUNDS.KNOCK_OUT)
		{
			noOfAi=5;
		}
		if(Globals.roundId==(int)ROUNDS.TIME_TRIAL)
		{
			noOfAi=0;
		}
		if(Globals.roundId==(int)ROUNDS.PINK_SLIP)
		{
			noOfAi=1;
		}
		// Testing overrides the round's count with five.
		if(Globals.isTesting)
		{
			noOfAi=5;
		}
		CreateRandomCars (noOfAi);
	}
	public void CreateAiCar(Transform position, int randomNo,int posNo)
	{
		// Placement comes from aiCarPositionsList[posNo]; the position argument does not affect
		// it.
		GameObject aiCar = Instantiate (aiCarPrefabsMainList[randomNo], aiCarPositionsList [posNo].transform.position, aiCarPositionsList [posNo].transform.rotation);	
		aiCarPrefabsList.Add (aiCar);
		rankManager.Add (aiCar);
		aiCar.GetComponent<CarAiScript> ().waypointContainer = waypointsLeft [DataStorage.GetCurrentTrack () - 1];
		aiCar.GetComponent<CarAiScript> ().waypointContainer1 = waypointsRight [DataStorage.GetCurrentTrack () - 1];
		// Spawn points 1, 3 and 4 clear isLeftWay; the other points keep the prefab's value.
		if(posNo==1||posNo==3||posNo==4)
		{
			aiCar.GetComponent<CarAiScript> ().isLeftWay=false;
		}
		aiCar.transform.parent=aiCarPositionsList [posNo].parent;

	}

	void Update()
	{
		ChaeckRank ();
	}
	void LateUpdate()
	{
		
	}

	public void ChaeckRank()
	{
		// Drops destroyed cars before sorting.
		for (int i = 0; i < rankManager.Count; i++) {
			if (rankManager [i] == null) {
				rankManager.Remove (rankManager [i]);
			}
		}
		// A car at i swaps with a later car j only if it has passed no more waypoints, no more
		// laps and has a smaller closestObjectDist; e.g. i at 10 waypoints, 2 laps, 3.0 and j at
		// 12, 2, 5.0 swap, while a car ahead on waypoints stays put.
		for (int i = 0; i < rankManager.Count; i++) {
			for (int j = i + 1; j < rankManager.Count; j++) {
				GameObject car;
				if (rankManager [i].gameObject!=null && rankManager [i].gameObject.GetComponent<CarAiScript> ().totalWaypointPassed <= rankManager [j].gameObject.GetComponent<CarAiScript> ().totalWaypointPassed && rankManager [i].gameObject.GetComponent<CarAiScript> ().completedLaps <= rankManager [j].gameObject.GetComponent<CarAiScript> ().completedLaps && rankManager [i].gameObject.GetComponent<CarAiScript> ().closestObjectDist < rankManager [j].gameObject.GetComponent<CarAiScript> ().closestObjectDist) {
					car = rankManager [i];
					rankManager [i] = rankManager [j];
					rankManager [j] = car;
				}

			}
		}

		// Writes each car's position back to it and labels the row: "Player" for the player car,
		// the object's name for AI cars.
		for (int i = 0; i < rankManager.Count; i++) {
			rankManager [i].gameObject.GetComponent<CarAiScript> ().rankOfPlayer = i;
			if (rankManager [i].gameObject.GetComponent<CarAiScript> ().gameObject.tag == "Player") {
				listForPlayerNameText [i].gameObject.GetComponent<Text> ().text = "Player";
			}
			if (rankManager [i].gameObject.GetComponent<CarAiScript> ().gameObject.tag == "AI") {
				listForPlayerNameText[i].gameObject.GetComponent<Text>().text = rankManager[i].gameObject.name;
			}
			// Rank numbers are shown only in cup rounds, counting from 1.
			if(Globals.cupRound)
			{
				listForPlayerRankText[i].gameObject.GetComponent<Text>().text = (rankManager[i].gameObject.GetComponent<CarAiScript>().rankOfPlayer+1).ToString() ;
			}
		} 
	}


	/// <summary>
	/// Every 20 seconds the last-placed car is knocked out; the routine restarts itself by name
	/// while the round goes on, and ends once the player is knocked out or has won, or no car is left.
	/// </summary>
	public IEnumerator EleminationRound()
	{ 
		// The player's time field is set to 20, matching the wait below.
		RCCCarCamera.instance.playerCar.gameObject.GetComponent<CarAiScript> ().time = 20f;	
		yield return new WaitForSeconds(20f);
	
		if(rankManager.Count>0)
		{
			Elemination ();

		}
		else if(rankManager.Count==0)
		{
			
			StopCoroutine ("EleminationRound");
			yield break;
		}
		if(Globals.eliminationRound)
		{
			// Restarted by name, since StopCoroutine with a string only stops coroutines started
			// with that string.
			StartCoroutine ("EleminationRound");
		}
	}

	public void Elemination()
	{ 
		// For 10 seconds after an AI knockout the call does nothing, not even the popup.
		if(!isAiEliminaed)
		{
			return;
		}

		// Six empty timer slots are reset only while more than five cars remain.
		if (rankManager.Count > 5) {
			Globals.timerStringPlayers = new List<string> () {
				null,
				null,
				null,
				null,
				null,
				null
			};
		}
		// Last place is the player: the player's race ends here and the routine stops restarting.
		if (rankManager[rankManager.Count-1].gameObject.GetComponent<CarAiScript> ().gameObject.tag == "Player") {
			Camera.main.GetComponent<RCCCarCamera> ().playerCar.GetComponent<CarAiScript> ().SaveTotalTime ();
			rankManager [rankManager.Count - 1].gameObject.GetComponent<CarAiScript> ().isEliminated = true;
			rankManager.RemoveAt (rankManager.Count - 1);
			GamePlayUI.instance.eleminationInfoPanel.SetActive(false);
			Camera.main.GetComponent<RCCCarCamera> ().playerCar.GetComponent<CarAiScript> ().eliminationMsgObject.text = "You Are Eliminated";
			Camera.main.GetComponent<RCCCarCamera> ().playerCar.GetComponent<CarAiScript> ().RaceOverSetRank();
			Globals.playerTimerData = Camera.main.GetComponent<RCCCarCamera> ().playerCar.GetComponent<CarAiScript> ().timerString;
			// A knockout costs 40 service points, clamped at 0: 70 drops to 30, while 30 drops to
			// -10, is set to 0 and triggers ServiceCarDamageEffect.
			if (Globals.eliminationRound&&DataStorage.GetCarServicePer(DataStorage.GetUserSelectedCar()) >=0) {
				DataStorage.SetCarServicePer (DataStorage.GetUserSelectedCar (), DataStorage.GetCarServicePer (DataStorage.GetUserSelectedCar ()) - 40f);
				if (DataStorage.GetCarServicePer (DataStorage.GetUserSelectedCar ()) <= 0f) {
					DataStorage.SetCarServicePer (DataStorage.GetUserSelectedCar (), 0f);
					ServiceCarDamageEffect ();
				}
			}
			StopCoroutine("EleminationRound");
			Globals.eliminationRound = false;
		} else if (!rankManager [rankManager.Count-1].gameObject.GetComponent<CarAiScript> ().isEliminated) {
			// The last car's name is the one drawn at the start for its place in aiCarPrefabsList.
			eliminatedIndex = Globals.elemintadAiList.IndexOf (Globals.playersNamesIdList [aiCarPrefabsList.IndexOf (rankManager [rankManager.Count-1])]);
			// The name is read before the entry is removed from Globals.elemintadAiList below.
			Camera.main.GetComponent<RCCCarCamera> ().playerCar.GetComponent<CarAiScript> ().eliminationMsgObject.text =PlayerNames.GetAIName (Globals.elemintadAiList[eliminatedIndex])+"  Is Eliminated";
			rankManager [rankManager.Count-1].gameObject.GetComponent<CarAiScript> ().isEliminated = true;
			// The knocked-out AI car is hidden and leaves both the standings and the name list.
			rankManager [rankManager.Count-1].gameObject.SetActive(false);
			rankManager.RemoveAt (rankManager.Count-1);
			Globals.elemintadAiList.RemoveAt (eliminatedIndex);
			elimatedCounter++;
			Globals.eleminationCounter = elimatedCounter;
			 isAiEliminaed=false;
			// Reopens the gate 10 seconds later.
			Invoke("EliminatedTrue",10f);

		}
		// Checked after the knockout, so removing the second-to-last AI car ends the race with a
		// win in the same call.
		if (rankManager.Count == 1 && rankManager [0].gameObject.GetComponent<CarAiScript> ().gameObject.tag == "Player") {
			Camera.main.GetComponent<RCCCarCamera> ().playerCar.GetComponent<CarAiScript> ().eliminationMsgObject.text = "You Win Race!" ;
			LevelController.instance.OnLevelCompletionLockUnlock ();
			Camera.main.GetComponent<RCCCarCamera> ().playerCar.GetComponent<CarAiScript> ().SaveTotalTime ();
			Camera.main.GetComponent<RCCCarCamera> ().playerCar.GetComponent<CarAiScript> ().RaceOverSetRank ();
			Globals.playerTimerData = Camera.main.GetComponent<RCCCarCamera> ().playerCar.GetComponent<CarAiScript> ().timerString;
			if (Globals.eliminationRound ) {
				// Winning an elimination round costs 30 service points, clamped at 0 as a knockout's are.
				DataStorage.SetCarServicePer (DataStorage.GetUserSelectedCar (), DataStorage.GetCarServicePer (DataStorage.GetUserSelectedCar ()) - 30f);
				if (DataStorage.GetCarServicePer (DataStorage.GetUserSelectedCar ()) <= 0f) {
					DataStorage.SetCarServicePer (DataStorage.GetUserSelectedCar (), 0f);
					ServiceCarDamageEffect ();
				}
			}
			rankManager [0].gameObject.GetComponent<CarAiScript> ().isEliminated = true;
			// Stops EleminationRound from starting again.
			Globals.eliminationRound= false;
		}
		// The popup runs after either branch, or when neither applies.
		StartCoroutine ("ShowPopUp");

	}

	public IEnumerator ShowPopUp(){
		Camera.main.GetComponent<RCCCarCamera> ().playerCar.GetComponent<CarAiScript> ().eliminationMsgObject.gameObject.SetActive (true);
		// The message stays visible for 2 seconds.
		yield return new WaitForSeconds (2f);
		Camera.main.GetComponent<RCCCarCamera> ().playerCar.GetComponent<CarAiScript> ().eliminationMsgObject.gameObject.SetActive (false);
		StopCoroutine ("ShowPopUp");
	}
	public void ServiceCarDamageEffect()
	{
		int carId=DataStorage.GetUserSelectedCar();
		// Applies only at 0 service while the damage flag is 0; setting the flag to 1 keeps the
		// four stat cuts from repeating on later knockouts.
		if(DataStorage.GetCarServicePer(carId)==0 &&DataStorage.GetCarServiceDamageFixed(carId)==0){
			DataStorage.SetCarMaxSpeed(carId,DataStorage.GetCarMaxSpeed(carId)-Constants.serviceCarMaxSpeedDiffrence[carId]);
			DataStorage.SetCarMaxDistance(carId,DataStorage.GetCarMaxDistance(carId)-Constants.serviceCarDistance[carId]);
			DataStorage.SetCarMaxTime(carId,DataStorage.GetCarMaxTime(carId)-Constants.serviceCarTime[carId]);
			DataStorage.SetCarMaxwheelGrip(carId,DataStorage.GetCarMaxwheelGrip(carId)-Constants.serviceCarWheelGrip[carId]);
			DataStorage.SetCarServiceDamageFixed(carId,1);
		}
	}
	private void EliminatedTrue(){
		// Called by Invoke from Elemination 10 seconds after an AI knockout.
		isAiEliminaed=true;
	}
}

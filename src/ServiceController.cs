/*
 * Runs the service screen for the selected car. When the screen is enabled it reads that car's
 * stored service state and does one of three things: it shows the price, resumes a countdown from
 * the saved start time, or finishes a service whose time has already passed. Starting a service
 * charges coins, stores the start date and lowers ServiceTime once a second through
 * InvokeRepeating. The ServiceTime setter redraws the clock and calls CompleteService once the
 * value drops below zero. The damage and repair methods lower and restore the car's stored stats,
 * and a stored flag of 1 or 0 keeps each from being applied twice in a row.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class ServiceController : MonoBehaviour {
	#region Public properites
	/// <summary>
	/// Assigned in Awake, so it points at the most recently awakened screen.
	/// </summary>
	public static ServiceController instance;

	/// <summary>
	/// Holds the remaining service time in seconds. Setting it redraws the clock and the skip
	/// price, and a negative value ends the service. Example: 125 gives minutes 2 and seconds 5,
	/// shown as "02m 05s" with a skip price of 3 gold.
	/// </summary>
	public int ServiceTime {
		get {return _serviceTime;}
		set {
			_serviceTime = value;
			if (_serviceTime >= 0) {
				minutes = _serviceTime / 60;
				seconds = _serviceTime % 60;
				string time = string.Empty;
				if (minutes >= 0) {
					time = string.Format ("{0:00}m {1:00}s", minutes, seconds);
				} else {
					time = string.Format ("{1:00}s", seconds);
				}
				txtServiceCoin.text = string.Empty + time;
				rsText.gameObject.SetActive (false);
				// The skip price is the whole minutes left plus one, so even the last few seconds
				// cost 1 gold; SkipService charges the same minutes + 1.
				txtServiceSkipGold.text = string.Empty + (minutes + 1);
			} else {
				CompleteService ();
			}
		}
	}
	#endregion

	#region Public Component
	public Text txtServiceCoin;
	public Text txtServiceTime;
	public Text txtServiceStatus;
	public Text txtServiceSkipGold;
	public Text statusMessage;

	public GameObject serviceDetail;
	public GameObject skipButton;
	public GameObject requiredTimeLable;
	public GameObject rsText;

	public FillingService fillingService;

	public List<GameObject> allCarList = new List<GameObject>();
	public Button serviceButton;


	public Text speedText;
	public Text timeText;
	public Text distanceText;
	public Text gripText;

	#endregion

	#region Local veriables
	/// <summary>
	/// These hold the split from the latest ServiceTime set, and SkipService reads minutes from
	/// here to price a skip.
	/// </summary>
	private int minutes;
	private int seconds;
	private int _serviceTime;
	#endregion

	#region public variables
	public GameObject fadePanel;
	public Image filledProcess;
	public CarDetailController carDetailController;
	public GameObject notEnoughPopup;
	public Text notEnoughLabel;
	public Text notEnoughText;
	public GameObject inappPanel;
	#endregion

	#region private variables
	AdmobManager admobManager = null;
	private int carId;
	private AsyncOperation fasync = null;
	private int bHour = 0,bMinute=0,bSecond=0,bday=0;
	#endregion

	#region Behaviour
	void PlayButtonClickSound()
	{
		SoundManager.instance.PlayButtonClickSound();
	}
	void Awake () {
		instance=this;
		// carId indexes allCarList and every per-car array in Constants, so it must be a valid
		// index into all of them.
		carId = DataStorage.GetUserSelectedCar ();
		// Only the selected car's model is switched on here, which relies on the list order
		// matching the stored car ids.
		allCarList [carId].SetActive (true);
		DisplayDamageMaxSpeed ();
	}
	void OnEnable () {
		// Looks the object up by name each time the screen is enabled, so the scene needs an
		// object called "AdmobManager".
		admobManager = GameObject.Find ("AdmobManager").GetComponent<AdmobManager> ();
		admobManager.ShowInterstitial ();
		if (!DataStorage.IsCarInService (carId)) {
			txtServiceTime.text = string.Empty + Constants.serviceTime [carId] + "m";
			txtServiceCoin.text = string.Empty + Utility.GetFormatedNumer (Constants.serviceCoins [carId]);
			txtServiceSkipGold.text = string.Empty + Constants.serviceGolds [carId];
			// At 100 percent the car needs no service, so the status message shows and the button
			// is disabled. Between 1 and 99 the message shows and the button stays enabled.
			if(fillingService.serviceInPer==100){
				ActivatePopupMessgae(true);
				EnableServiceButton (false);
			}
			if (fillingService.serviceInPer< 100) {
				if(fillingService.serviceInPer<=0){
					ActivatePopupMessgae (false);
					EnableServiceButton (true);
					// The damage effect lands only when the stored percent reads 0 and the damage
					// flag is 0, so enabling the screen again does not stack the penalty.
					ServiceCarDamageEffect ();
				}
				else{
					ActivatePopupMessgae(true);
					EnableServiceButton(true);
				}
			}
		} else {
			// Both dates are strings that are parsed back before subtracting, so the result is the
			// number of seconds elapsed since the service began.
			int totalSecondsDiff = SystemTimeUtility.GetTotalSecondsDiffBetweenTwoDate (SystemTimeUtility.GetLocalTime (), DataStorage.GetServiceBeganDate (carId));
			// Example: a 5 minute service allows 300 seconds; at 301 or more the car is marked
			// done, repaired and set to 100 percent without running the countdown.
			if (totalSecondsDiff > (Constants.serviceTime [carId] * 60)) {
				DataStorage.SetCarInService (false, carId); 
				DataStorage.SetTotalCarServiced ();
				ServiceRepairCarDamageEffect ();
				DataStorage.SetCarServicePer (carId, 100);
				ActivatePopupMessgae(true);
				EnableServiceButton (true);
			}
			else {
				// Resumes from the time left. Example: a 5 minute service with 120 seconds elapsed
				// restarts at 180.
				ServiceTime = (Constants.serviceTime [carId] * 60) - totalSecondsDiff;
				statusMessage.gameObject.SetActive (false);
				EnableServiceButton (false);
				StartService ();
				// With a zero delay the first tick runs at once, so one second comes off
				// immediately.
				InvokeRepeating ("SetTimer", 0.0f, 1f);
			}
		}
	}

	/// <summary>
	/// Subtracts the per-car penalty from the four stored maxima and sets the damage flag to 1. It
	/// reads the selected car id again rather than using carId.
	/// </summary>
	public void ServiceCarDamageEffect(){
		int id=DataStorage.GetUserSelectedCar ();
		if (DataStorage.GetCarServicePer (id) == 0.0f && DataStorage.GetCarServiceDamageFixed (id) == 0) {
			DataStorage.SetCarMaxSpeed (id, DataStorage.GetCarMaxSpeed (id) - Constants.serviceCarMaxSpeedDiffrence [id]);
			DataStorage.SetCarMaxDistance (id, DataStorage.GetCarMaxDistance (id) - Constants.serviceCarDistance [id]);
			DataStorage.SetCarMaxTime (id, DataStorage.GetCarMaxTime (id) - Constants.serviceCarTime [id]);
			DataStorage.SetCarMaxwheelGrip (id, DataStorage.GetCarMaxwheelGrip (id) - Constants.serviceCarWheelGrip [id]);
			DataStorage.SetCarServiceDamageFixed (id, 1);
		}
	}
	/// <summary>
	/// Passing true shows the status message and hides the service details; passing false does the
	/// reverse.
	/// </summary>
	void ActivatePopupMessgae(bool state){
		statusMessage.gameObject.SetActive (state);
		serviceDetail.SetActive (!state);
	}
	void Update () {

		// Escape, which Unity also raises for the Android back key, closes the store panel if it
		// is open and otherwise leaves the screen.
		if(Input.GetKeyDown(KeyCode.Escape)) {
			if(inappPanel.activeSelf){
			inappPanel.SetActive (false);
			}
			else{
				ClickOnBackButton();
			}
		}
	}
	void EnableServiceButton(bool state){
		// Turning off Button.enabled blocks clicks, and the colour gives a matching cue: orange
		// when enabled, grey when disabled.
		serviceButton.enabled = state;
		if (state) {
			serviceButton.GetComponent<Image> ().color = new Color32 (220, 160, 0, 255);
		} else {
			serviceButton.GetComponent<Image> ().color =  new Color32(150, 150, 150, 255);
		}
	}
	public void OnClickService () {
		PlayButtonClickSound ();
		// Only cars below 100 percent can be serviced, and having exactly the price in money is
		// enough.
		if (DataStorage.GetCarServicePer(carId) < 100) {
			int returnValues;
			int coins = Constants.serviceCoins [carId];

			int Money = DataStorage.GetMoney ();

			if (coins <= Money) {
				EnableServiceButton (false);
				Debug.Log ("Start Service");
				// StartService changes only the UI. SetServiceBegenDetail then saves the
				// in-service flag, sets the full time and starts the timer, and only after that is
				// the money taken.
				StartService ();
				SetServiceBegenDetail ();
				returnValues = Money - coins;
				DataStorage.SetMoney (returnValues);
				Statistics.UpdateGameMoneySpend (coins);
				HeaderController.instance.UpdateCoins ();
			} else {
				notEnoughPopup.SetActive(true);
				notEnoughLabel.text="Not Enough Money!";
				notEnoughText.text="Do You Want To Purchase Money?";
			}
		}
	}
	public void OnSkipService () {
		SkipService ();
	}
	void StartService () {
		txtServiceStatus.text = "SERVICING";
		serviceDetail.SetActive (false);
		requiredTimeLable.SetActive (false);
		ActivateSkipButton (true);
		fillingService.StartServicingAnimation ();
	}
	void ActivateSkipButton (bool state) {
		skipButton.SetActive (state);
	}
	void SetServiceBegenDetail () {
		DataStorage.SetCarInService (true, carId);
		// Sets the full duration in seconds, for example 5 minutes becomes 300.
		ServiceTime = Constants.serviceTime [carId] * 60;
		InvokeRepeating ("SetTimer", 0.0f, 1f);
		// Saves the start as a local time string so that OnEnable can work out the elapsed time
		// when the screen opens again.
		DataStorage.SetServiceBeganDate (SystemTimeUtility.GetLocalTime (),carId);
	}
	void SetTimer () {
		// Each tick goes through the setter; going from 0 to -1 calls CompleteService, which
		// cancels this repeating call.
		ServiceTime--;
	}
	/// <summary>
	/// Stops the timer, restores the idle UI and the price text, repairs the damage, notifies the
	/// filling display and the detail panel, clears the in-service flag and adds one to the count
	/// of serviced cars.
	/// </summary>
	void CompleteService () {
		CancelInvoke ("SetTimer");
		statusMessage.gameObject.SetActive (true);
		requiredTimeLable.SetActive (true);
		rsText.gameObject.SetActive (true);
		ActivatePopupMessgae (true);
		EnableServiceButton (false);
		fillingService.StopFillingAnimation ();
		txtServiceCoin.text = string.Empty + Utility.GetFormatedNumer (Constants.serviceCoins [carId]); 
		ServiceRepairCarDamageEffect ();
		fillingService.CompleteService ();
		carDetailController.HideDetailOnService ();
		ServiceRepairCarDamageEffect ();
		// The flag may already be false here, because SkipService clears it before calling this
		// method.
		if (DataStorage.IsCarInService (carId)) {
			DataStorage.SetCarInService (false, carId);
		}
		DataStorage.SetTotalCarServiced ();
	}
	public void SkipService () {
		int skipGold = minutes + 1;
		int dGold = DataStorage.GetGold ();
		int returnValues = 0;
		// Gold equal to the price is enough, leaving zero.
		if (skipGold <= dGold) {
			returnValues = dGold - skipGold;
			DataStorage.SetGold (returnValues);
			DataStorage.SetCarInService (false, carId);
			Statistics.UpdateGameGoldSpend (skipGold);
			HeaderController.instance.UpdateGolds ();
			CompleteService ();
			// CompleteService leaves the status text and the skip button alone, so both are reset
			// here.
			txtServiceStatus.text = "SERVICE";
			ActivateSkipButton (false);
		} else {
			notEnoughPopup.SetActive(true);
			notEnoughLabel.text="Not Enough Gold!";
			notEnoughText.text="Do You Want To Purchase Gold?";
		}
	}
	#endregion

	#region Control
	public void ClickOnBackButton () {
		PlayButtonClickSound ();
		// View-only mode always goes straight to the CarSelectionMain scene.
		if (Globals.isOnlyView) {
			LoadCarSelctionScene ();
		} else {
			LoadCarSelection ();
		}
	}
	public void LoadCarSelection () {
		// Outside the five listed race modes it returns to "Car_UI_New" and records that the scene
		// was loaded from car selection; in any of those modes it goes to CarSelectionMain
		// instead.
		if (!Globals.trialRound && !Globals.TimeTrial && !Globals.cupRound && !Globals.eliminationRound && !Globals.pinkSlipRound) {
			DataStorage.SetSceneLoadFromCarSelection (true);
			showFadePanel ();
			fasync = Application.LoadLevelAsync ("Car_UI_New");
			filledProcess.fillAmount = 0.0f;
			StartCoroutine ("ShowProcess");
			Globals.isRaceStart = false;
		} else {
			LoadCarSelctionScene ();
		}
	}
	void LoadCarSelctionScene () {
		showFadePanel ();
		fasync = Application.LoadLevelAsync ("CarSelectionMain");
		filledProcess.fillAmount = 0.0f;
		StartCoroutine ("ShowProcess");
	}
	void UnlockCity () {
		// Unlocks the cities at indexes 0, 1 and 2.
		for (int i=0;i<3;i++)
		{
			DataStorage.UnlockCity (EnumData.GetCIty (i));
		}
	}
	/// <summary>
	/// Copies the load progress into the fill bar every frame until the load is done; both loaders
	/// set fasync before starting this coroutine.
	/// </summary>
	IEnumerator ShowProcess () {
		while (!fasync.isDone) {
			filledProcess.fillAmount = fasync.progress;
			yield return 0;
		}
	}
	public void showFadePanel(){
		fadePanel.ActivateGameObject (true);
	}
	#endregion
	/// <summary>
	/// Adds back the same four amounts the damage effect removed and clears the flag, but only
	/// while the percent is below 100 and the flag is 1.
	/// </summary>
	public void ServiceRepairCarDamageEffect(){
	
		if (DataStorage.GetCarServicePer (carId) < 100 && DataStorage.GetCarServiceDamageFixed (carId) == 1) {
			DataStorage.SetCarMaxSpeed (carId, DataStorage.GetCarMaxSpeed (carId) + Constants.serviceCarMaxSpeedDiffrence [carId]);
			DataStorage.SetCarMaxDistance (carId, DataStorage.GetCarMaxDistance (carId) + Constants.serviceCarDistance [carId]);
			DataStorage.SetCarMaxTime (carId, DataStorage.GetCarMaxTime (carId) + Constants.serviceCarTime [carId]);
			DataStorage.SetCarMaxwheelGrip (carId, DataStorage.GetCarMaxwheelGrip (carId) + Constants.serviceCarWheelGrip [carId]);
			DataStorage.SetCarServiceDamageFixed (carId, 0);

		}
		
	}

	/// <summary>
	/// The same repair for a service that ends away from this screen, in car selection or on the
	/// menu: it gives back what the damage effect took, once.
	/// </summary>
	public static void RepairCarDamage(int id){
		if (DataStorage.GetCarServiceDamageFixed (id) == 1) {
			DataStorage.SetCarMaxSpeed (id, DataStorage.GetCarMaxSpeed (id) + Constants.serviceCarMaxSpeedDiffrence [id]);
			DataStorage.SetCarMaxDistance (id, DataStorage.GetCarMaxDistance (id) + Constants.serviceCarDistance [id]);
			DataStorage.SetCarMaxTime (id, DataStorage.GetCarMaxTime (id) + Constants.serviceCarTime [id]);
			DataStorage.SetCarMaxwheelGrip (id, DataStorage.GetCarMaxwheelGrip (id) + Constants.serviceCarWheelGrip [id]);
			DataStorage.SetCarServiceDamageFixed (id, 0);
		}
	}

	/// <summary>
	/// While the damage flag is set, it shows each per-car penalty with its unit and asks the
	/// detail controller to show the changes.
	/// </summary>
	public void DisplayDamageMaxSpeed () {
		if (DataStorage.GetCarServiceDamageFixed (carId) == 1) {
			speedText.text=Constants.serviceCarMaxSpeedDiffrence [carId].ToString()+"mph";
			distanceText.text=Constants.serviceCarDistance [carId].ToString()+"ft";
			timeText.text=Constants.serviceCarTime [carId].ToString()+"s";
			gripText.text=Constants.serviceCarWheelGrip [carId].ToString()+"g";
			print("diffrance"+Constants.serviceCarMaxSpeedDiffrence [carId].ToString());
			carDetailController.ShowIncDetailOnService ();
		}
	}

	public void OpenInappStore () {
		PlayButtonClickSound ();
		inappPanel.SetActive (true);
	}
	public void OnInappBack () {
		inappPanel.SetActive (false);
	}

	/// <summary>
	/// Closes the popup and opens the store in one step.
	/// </summary>
	public void OnContinueClick(){
		notEnoughPopup.SetActive (false);
		OpenInappStore ();
	}

	public void OnNotEnoughCancel(){
		notEnoughPopup.SetActive (false);
	}
}

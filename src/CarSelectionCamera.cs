/*
 * Drives the car-selection camera. The camera's scene position is the spot for car 0, and each
 * further index lowers x by diff and z by diffZ. Swipes or buttons step moveVector by one car, and
 * Update glides the camera toward it. Each step saves the index through DataStorage, then
 * refreshes the stat texts, the lock image, the buy button and the service, upgrade and delivery
 * panels. isMoving locks input for one second per glide and during race loads, and isMove holds
 * back the idle sway for two seconds. Scene changes show the fade panel and start an async load
 * that ShowProcess tracks in filledProcess.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class CarSelectionCamera : MonoBehaviour {


	/// <summary>
	/// Target position for the current car. Update eases x and z toward it, and the idle sway is
	/// measured from its x.
	/// </summary>
	private Vector3 moveVector;
	public Text speedText;
	public Text gripText;
	public Text prText;
	public Text carName;
	public Text sText;
	public Text ftText;

    public GameObject fadePanel;
	public Image filledProcess; 

	// handle objects
	public List<GameObject> allCarsList = new List<GameObject> ();
	
	public CarSelectionController carSelectionController;
	public List<GameObject> carPositionStart = new List<GameObject>();
	public List<GameObject> carPositionEnd = new List<GameObject>();

	public Button buyNowButton;

	// Internal Variables
	private float diff=1.6f;
	private float diffZ = 3.1f;
    private int carId;
    private int totalCar;
	private int lockedCarId;

	/// <summary>
	/// Input lock. It is true for one second after each swipe and stays true once a race load
	/// starts, and while it is set OnMoveRight and OnMoveLeft return early.
	/// </summary>
	private bool isMoving;

	/// <summary>
	/// The load most recently started; ShowProcess reads its progress.
	/// </summary>
	AsyncOperation fasync;
    public int activeCarId;
	/// <summary>
	/// True for two seconds after each swipe; while it is set, Update skips the idle sway.
	/// </summary>
	private bool isMove;

	public GameObject storePanel;
    
	void Awake()
	{
		// With stored car 2 the camera starts with x lowered by 3.2 and z lowered by 6.2 from its
		// scene position.
		moveVector = transform.position;
        carId = DataStorage.GetUserSelectedCar();
		lockedCarId = DataStorage.GetUnlockedCar ();

		moveVector.x -= diff * carId;
		moveVector.z -= diffZ * carId;


        transform.position = moveVector;
		
		SetText(carId);
        
		// totalCar bounds OnMoveRight, so allCarsList must hold one entry per selectable car
		// index.
		totalCar = allCarsList.Count;

		CarLockUnlock ();

        activeCarId = 0;
		carSelectionController.UpdatePriseTextBuyNewBtn ();

        // This runs after CarLockUnlock, so for a car in delivery the buy button ends up
        // non-interactable even when the car is unlocked.
        ButtonDisable();
    }

    void PlayButtonClickSound()
    {
        SoundManager.instance.PlayButtonClickSound();
    }

    /// <summary>
    /// In time trial the selected car becomes the level id, and it is written to storage. Only
    /// carId and storage change here; the camera position and stat texts are not updated.
    /// </summary>
    public void GetActiveCarForTimeTrial()
    {
        if (Globals.TimeTrial)
        {
            carId = Globals.levelId;
            DataStorage.SetUserSelectedCar(carId);
        }
    }

	public void OnStoreClicked()
    {
        PlayButtonClickSound();
        storePanel.SetActive(true);
    }

	public void OnStoreBack()
    {
        PlayButtonClickSound();
        storePanel.SetActive(false);
    }

	// Update is called once per frame
	void Update () {

        // Escape, which Unity also raises for the Android back key, goes through the same layered
        // back handling as the on-screen button.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            ClickOnBackButton();
        }

		if(isMoving)
		{
			// Each frame closes 5 × deltaTime of the remaining x and z gap, about a twelfth at 60
			// fps, so the glide slows as it nears the target.
			float tempX = Mathf.Lerp(transform.position.x, moveVector.x, Time.deltaTime * 5);
			float tempZ= Mathf.Lerp(transform.position.z, moveVector.z, Time.deltaTime * 5);

			transform.position = new Vector3 (tempX, transform.position.y, tempZ);
		}

		// Same x and z as now, with the height of the first end marker.
		Vector3 endPos = new Vector3 (transform.position.x,carPositionEnd[0].transform.position.y,transform.position.z);


		// Below 0.01 the camera counts as settled in height and may sway. Otherwise it eases
		// toward the end marker's height each frame.
		if(transform.position.y < 0.01f)
		{
            if(!isMove)
            {
                // PingPong runs from 0 up to 0.1 and back, and with Time.time divided by 20 each
                // one-way swing takes 2 seconds. The sway sets x from moveVector.x, not from the
                // current x.
                float swayX = Mathf.PingPong(Time.time / 20, 0.1f);
                transform.position = new Vector3(moveVector.x + swayX, transform.position.y, transform.position.z);
            }
		}
		else
		{
			// The whole position eases by deltaTime of the gap, but endPos keeps the current x and
			// z, so only y changes.
			transform.position = Vector3.Lerp(transform.position,endPos,Time.deltaTime);
		}
	}

	/// <summary>
	/// Steps to the next car index. While a glide runs the call is ignored, so the car changes at
	/// most once per second.
	/// </summary>
	public void OnMoveRight()
    {
		if (isMoving)
			return;

        if (carId < totalCar - 1)
        {
            carId += 1;
            moveVector.x -= diff;
			moveVector.z -= diffZ;
            
            // The index goes through storage and is read back, so carId, the texts and every later
            // GetUserSelectedCar call agree on one car before the panels refresh.
            DataStorage.SetUserSelectedCar(carId);
            SetText(carId);
            carId = DataStorage.GetUserSelectedCar();

			CheckService ();
			CheckUpgrade ();
			CarDeliveryController.instance.CheckDelivery ();
			carSelectionController.UpdatePriseTextBuyNewBtn ();

            // This runs before CarLockUnlock below, so on this path the lock check decides last
            // whether the buy button is interactable.
            ButtonDisable();
        }
		// This runs even at the last car, so an edge swipe still sets the one-second lock and the
		// two-second sway pause without moving.
		CarLockUnlock ();
		isMoving = true;

		isMove = true;
		// The glide flag clears after 1 s and the sway flag after 2 s. For the second in between,
		// neither the glide nor the sway moves the camera on x.
		Invoke ("StopMoving", 1f);
		Invoke ("StopMove", 2f);
	}

	/// <summary>
	/// Mirror of OnMoveRight: it steps back one index and adds diff and diffZ. At index 0 it only
	/// sets the locks.
	/// </summary>
	public void OnMoveLeft()
    {
		if (isMoving)
			return;

        if (carId > 0)
        {
            carId -= 1;
            moveVector.x +=  diff;
			moveVector.z +=  diffZ;

            DataStorage.SetUserSelectedCar(carId);
            SetText(carId);
            carId = DataStorage.GetUserSelectedCar();

			CheckService ();
			CheckUpgrade ();
			CarDeliveryController.instance.CheckDelivery ();
			carSelectionController.UpdatePriseTextBuyNewBtn ();

            ButtonDisable();
        }
		CarLockUnlock ();
		isMoving = true;

		isMove = true;
		Invoke ("StopMoving", 1f);
		Invoke ("StopMove", 2f);
	}

	/// <summary>
	/// Shows every car, then compares the selected index with the highest unlocked index. With 3
	/// unlocked, car 4 is locked (buy button off, lock image on) and car 3 is not.
	/// </summary>
	public void CarLockUnlock()
	{
		for (int i = 0; i < allCarsList.Count; i++) {
			allCarsList [i].SetActive (true);
		}

		// if car is locked
		if (DataStorage.GetUserSelectedCar () > DataStorage.GetUnlockedCar ()) {
			buyNowButton.interactable = false;
			carSelectionController.lockImage.gameObject.SetActive (true);
		} else {
			buyNowButton.interactable = true;
			carSelectionController.lockImage.gameObject.SetActive (false);
		}

	}

	/// <summary>
	/// Shows the service panel only when the selected car is stored as in service.
	/// ActivateServicePanel also refreshes the bar and the race button.
	/// </summary>
	private void CheckService()
	{
		if(DataStorage.IsCarInService(DataStorage.GetUserSelectedCar()))
		{
            carSelectionController.ActivateServicePanel (true);
		}
		else
		{
            carSelectionController.ActivateServicePanel (false);
		}
	}

	private void CheckUpgrade()
	{
		carSelectionController.CheckUpgrade ();
	}

	private void StopMoving()
	{
		isMoving = false;
	}

	private void StopMove()
	{
		isMove = false;
	}

	public void OnGoButtonClicked()
	{
        PlayButtonClickSound();
        // Only a delivered car starts a race. For each track the mode flags are tested in order,
        // and the first one set picks the scene; isMoving then blocks swipes while it loads.
        if (DataStorage.GetCarDeliverd(DataStorage.GetUserSelectedCar()))
        {
            if (DataStorage.GetCurrentTrack() == (int)CITIES.MUMBAI)
            {
                isMoving = true;
                DataStorage.SetSceneLoadFromCarSelection(false);
                showFadePanel();
                if(Globals.cupRound)
                {
                    fasync = Application.LoadLevelAsync ("CupRound");
                }
                else if(Globals.eliminationRound)
                {
                    fasync = Application.LoadLevelAsync("KnockoutRound");
                }
                else if (Globals.pinkSlipRound)
				{
					fasync = Application.LoadLevelAsync("PinkSlipRound");
					Globals.isRaceStart = true;
				}
				else if(Globals.TimeTrial)
				{
					fasync = Application.LoadLevelAsync("TimeTrial");
					Globals.isRaceStart = true;
				}
                filledProcess.fillAmount = 0;
                StartCoroutine("ShowProcess");

            }
            else if (DataStorage.GetCurrentTrack() == (int)CITIES.LA)
            {
                isMoving = true;
                DataStorage.SetSceneLoadFromCarSelection(false);
                showFadePanel();
                // On this track the time-trial flag is tested before the elimination and pink-slip
                // flags. When several flags are set, it can pick a different scene than the other
                // two tracks.
                if(Globals.cupRound)
				{
					fasync = Application.LoadLevelAsync ("CupRound");
				}
				else if(Globals.TimeTrial)
				{
					fasync = Application.LoadLevelAsync("TimeTrial");
					Globals.isRaceStart = true;
				}
				else if(Globals.eliminationRound)
				{
					fasync = Application.LoadLevelAsync("KnockoutRound");
				}
				else if (Globals.pinkSlipRound)
				{
					fasync = Application.LoadLevelAsync("PinkSlipRound");
					Globals.isRaceStart = true;
				}
                filledProcess.fillAmount = 0;
                StartCoroutine("ShowProcess");



            }
            else if (DataStorage.GetCurrentTrack() == (int)CITIES.DUBAI)
            {
                isMoving = true;
                DataStorage.SetSceneLoadFromCarSelection(false);
                
                showFadePanel();
                if(Globals.cupRound)
                {
					fasync = Application.LoadLevelAsync ("CupRound");
				}
                else if(Globals.eliminationRound)
                {
                    fasync = Application.LoadLevelAsync("KnockoutRound");
                }
                else if (Globals.pinkSlipRound)
				{
					fasync = Application.LoadLevelAsync("PinkSlipRound");
					Globals.isRaceStart = true;
				}
				else if(Globals.TimeTrial)
				{
					fasync = Application.LoadLevelAsync("TimeTrial");
					Globals.isRaceStart = true;
				}
                filledProcess.fillAmount = 0;
                StartCoroutine("ShowProcess");

            }
        }
	}

    /// <summary>
    /// Leaves for the service scene with the race-start steps (storage flag, fade panel, async
    /// load, bar reset to zero, progress coroutine), but without setting the input lock.
    /// </summary>
    public void LoadService()
    {
        PlayButtonClickSound();
        DataStorage.SetSceneLoadFromCarSelection(false);
        showFadePanel();
		fasync = Application.LoadLevelAsync ("CarService");
        filledProcess.fillAmount = 0;
        StartCoroutine("ShowProcess");

    }

	public void LoadUpgrade()
	{
        PlayButtonClickSound();
        DataStorage.SetSceneLoadFromCarSelection(false);
        showFadePanel();
        fasync = Application.LoadLevelAsync ("UpgradeCars");
        filledProcess.fillAmount = 0;
        StartCoroutine("ShowProcess");

	}

    public void LoadCarCustomization()
    {
        PlayButtonClickSound();
        DataStorage.SetSceneLoadFromCarSelection(false);
        showFadePanel();
        fasync = Application.LoadLevelAsync("CarCustomization");
        filledProcess.fillAmount = 0;
        StartCoroutine("ShowProcess");

    }

    /// <summary>
    /// Copies the load's 0-to-1 progress into the bar once per frame until the load reports done;
    /// yield return 0 waits one frame.
    /// </summary>
    IEnumerator ShowProcess()
    {
        while (!fasync.isDone)
        {
            filledProcess.fillAmount = fasync.progress;
            yield return 0;
        }
        
    }

    /// <summary>
    /// The stored flag is set to the inverse of isOnlyView before anything closes. Then only the
    /// topmost layer goes: the store panel first, else the purchase pop-up (whose own OnBackButton
    /// also runs), else the scene itself.
    /// </summary>
    public void ClickOnBackButton()
    {
        PlayButtonClickSound();
        DataStorage.SetSceneLoadFromCarSelection(!Globals.isOnlyView);
        if (storePanel.activeSelf)
        {
            storePanel.SetActive(false);
        }
        else if (carSelectionController.PurchaseCarPopUpPanel.activeSelf)
        {
            carSelectionController.PurchaseCarPopUpPanel.SetActive(false);
            carSelectionController.PurchaseCarPopUpPanel.gameObject.GetComponent<PurchaseCarPanelScript>().OnBackButton();
        }
        else
        {
            OnBACKButtonClicked();
        }
    }


	/// <summary>
	/// Leaves for Car_UI_New and clears every race-mode flag, so the next visit starts with no mode
	/// selected.
	/// </summary>
	public void OnBACKButtonClicked()
	{
        showFadePanel();
        fasync = Application.LoadLevelAsync("Car_UI_New");
        filledProcess.fillAmount = 0;
        StartCoroutine("ShowProcess");

        Globals.isRaceStart = false;
        Globals.trialRound = false;
        Globals.TimeTrial = false;
        Globals.cupRound = false;
        Globals.eliminationRound = false;
        Globals.pinkSlipRound = false;
        

    }

    /// <summary>
    /// Same load as OnBACKButtonClicked, but it leaves the race-mode flags as they are.
    /// </summary>
    private void LoadCarSelctionScene()
    {
        showFadePanel();
        fasync = Application.LoadLevelAsync("Car_UI_New");
        filledProcess.fillAmount = 0;
        StartCoroutine("ShowProcess");
    }

    public void showFadePanel()
    {
        ExtensionMethods.ActivateGameObject(fadePanel, true);
    }

	/// <summary>
	/// Fills four stat texts for the given index, rounding grip and time to two places, so a grip
	/// of 1.2345 shows as 1.23g. prText and carName are not touched.
	/// </summary>
	private void SetText(int carId)
	{
        speedText.text = string.Empty + DataStorage.GetCarMaxSpeed(carId) + "mph";
        gripText.text = string.Empty + Math.Round(DataStorage.GetCarMaxwheelGrip(carId), 2) + "g";
        sText.text = string.Empty + Math.Round(DataStorage.GetCarMaxTime(carId), 2) + "s";
        ftText.text = string.Empty + DataStorage.GetCarMaxDistance(carId) + "ft";
    }

	public void BuyCar()
	{

        Debug.Log ("car" + DataStorage.GetUserSelectedCar());
        StartTimerForCarPurchase();
    }




    /// <summary>
    /// Pays from HeaderController's Money only when it covers the price of carId; a price of 5000
    /// with 8000 money leaves 3000. Otherwise nothing changes, and the price is cast to int before
    /// subtracting.
    /// </summary>
    public void StartTimerForCarPurchase()
	{
        if (DataStorage.GetCarPrize(carId) <= HeaderController.instance.Money)
        {
            HeaderController.instance.Money -= (int)DataStorage.GetCarPrize(carId);
            Debug.Log("buy car");
        }
	}




	private void CompleteDeliveryService()
	{
		CancelInvoke ("SetDeliveryTimer");
	}


	public void EnableBuyButton(bool state)
	{
		buyNowButton.interactable = state;
	}


	/// <summary>
	/// The buy button is non-interactable while the selected car is in delivery. CarLockUnlock
	/// writes the same property, so whichever runs last decides.
	/// </summary>
	public void ButtonDisable()
	{
		if(DataStorage.IsCarInDelivery(DataStorage.GetUserSelectedCar()))
		{
			EnableBuyButton (false);
		}
		else
		{
			EnableBuyButton (true);
		}
	}
}

/*
 * Runs the car-selection panels for whichever car DataStorage marks as selected: service and
 * upgrade countdowns, resuming a running delivery, the upgrade count text and the buy flow. Timers
 * are rebuilt from stored start dates by comparing the seconds elapsed with the required seconds.
 * An overdue job completes at once; otherwise the remainder is assigned and InvokeRepeating ticks
 * it down once per second. The ServiceTime and UpgradeTime setters redraw their texts each tick
 * and complete the job once the value drops below zero. Skip methods charge gold, cancel the tick
 * and complete straight away.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
public class CarSelectionController : MonoBehaviour {

	public GameObject servicePanel;
	public Text txtServiceTime;
	public Text txtServiceGold;
	public Image serviceProcessBar;
	public Button raceButton;
	public GameObject bottomPanel;
	public GameObject buyNowPanel;
	public Text buyNowPriceText;

	public GameObject upgradePanel;
	public Text txtUpgradeTime;
	public Text txtUpgradeGold;
	public Text txtUpgradeMessage;

	public GameObject PurchaseCarPopUpPanel;

	/// <summary>
	/// Both the service and the upgrade setters write these, so they hold whichever timer ticked
	/// last.
	/// </summary>
	int minutes;
	int seconds;

	public Image lockImage;

	/// <summary>
	/// Restores each screen state once, in this order. The final line sets the bar to the stored
	/// service percentage (75 gives 0.75), replacing any fill the service timer set.
	/// </summary>
	void Start()
	{
		SetTitle();
		SetServiceIfRunning();
		SetUpgardeButtonDetail();
		SetUpgradeIsRunning();
		SetCarDeliveryRunning();
		serviceProcessBar.fillAmount = DataStorage.GetCarServicePer(DataStorage.GetUserSelectedCar()) / 100f;
	}

	/// <summary>
	/// The race button is hidden, not just disabled, when the screen is opened only to view cars.
	/// </summary>
	void OnEnable()
	{
		raceButton.gameObject.SetActive(!Globals.isOnlyView);
	}

	void SetTitle()
	{
		HeaderController.instance.SetTilte("Select Car");
	}

	void Update()
	{
	}

	#region Service
	/// <summary>
	/// serviceReqTime must be set before ServiceTime is assigned, since the setter divides by it;
	/// SetServiceIfRunning sets it before calling StartService.
	/// </summary>
	int serviceReqTime;
	int deliveryReqTime;
	float timeFactor;
	private int _serviceTime;
	/// <summary>
	/// Part and level whose upgrade takes longest; SetUpgradeIsRunning picks them and StartUpgrade
	/// times against them.
	/// </summary>
	int partId;
	int timerPartLevel;
	/// <summary>
	/// Remaining service seconds. At 125 the text reads Servicing...02 m 05 s and the skip price
	/// shows 3 (minutes plus one); below one minute only seconds show. Any value under zero stops
	/// the tick and completes the service.
	/// </summary>
	public int ServiceTime
	{
		get
		{
			return _serviceTime;
		}
		set
		{
			_serviceTime=value;

			TimeSpan span = TimeSpan.FromSeconds(_serviceTime);
			if(_serviceTime>=0)
			{
				minutes = span.Minutes;
				seconds = span.Seconds;

				txtServiceTime.text=string.Empty + (minutes > 0 ? "Servicing..." + string.Format("{0:00} m {1:00} s",minutes,seconds) : "Servicing..." + string.Format("{0:00} s",seconds));

				// Fraction done: with 600 required and 450 left, the bar fills to 0.25.
				serviceProcessBar.fillAmount = (serviceReqTime - _serviceTime)/(float)serviceReqTime;
				txtServiceGold.text = string.Empty + (minutes + 1);
			}
			else
			{
				CancelInvoke("SetTimer");
				CompleteService();
			}
		}
	}

	/// <summary>
	/// Required time is the per-car minutes times 60. With 10 minutes (600 s), 650 s elapsed
	/// completes the service now, and 200 s elapsed resumes it with 400 left.
	/// </summary>
	public void SetServiceIfRunning ()
	{
		if(DataStorage.IsCarInService(DataStorage.GetUserSelectedCar()))
		{
			int diff =SystemTimeUtility.GetTotalSecondsDiffBetweenTwoDate(SystemTimeUtility.GetLocalTime(),DataStorage.GetServiceBeganDate(DataStorage.GetUserSelectedCar()));
			serviceReqTime = Constants.serviceTime[DataStorage.GetUserSelectedCar()] * 60;
			if(diff > serviceReqTime)
			{
				Debug.Log("Stop service");
				CompleteService();
				UpdateCarOnServiceComplete();
			}
			else
			{
				StartService();
			}
		}
	}
	
	/// <summary>
	/// Same check for a car in delivery, but the finish or the remaining seconds go to
	/// CarDeliveryController, which runs the delivery countdown.
	/// </summary>
	public void SetCarDeliveryRunning()
	{
		if(DataStorage.IsCarInDelivery(DataStorage.GetUserSelectedCar()))
		{
			int diff =SystemTimeUtility.GetTotalSecondsDiffBetweenTwoDate(SystemTimeUtility.GetLocalTime(),DataStorage.GetCarDeliveryBeganDate(DataStorage.GetUserSelectedCar()));
			deliveryReqTime = Constants.deliveryTime[DataStorage.GetUserSelectedCar()] * 60;
			if(diff > deliveryReqTime)
			{
				Debug.Log("Stop service");
				CarDeliveryController.instance.CompleteDelivery();
			}
			else
			{
				CarDeliveryController.instance.DeliveryTime = Constants.deliveryTime[DataStorage.GetUserSelectedCar()]  * 60 - diff;
			}
		}
	}


	/// <summary>
	/// Repairs the car, clears its service flag and stores its condition as 100 percent.
	/// </summary>
	public void UpdateCarOnServiceComplete ()
	{
		ServiceController.RepairCarDamage(DataStorage.GetUserSelectedCar());
		DataStorage.SetCarInService(false, DataStorage.GetUserSelectedCar());
		DataStorage.SetCarServicePer(DataStorage.GetUserSelectedCar(), 100.0f);
	}
	
	/// <summary>
	/// Shows the panel, assigns the remaining seconds through the setter, then starts a one-second
	/// tick that decrements ServiceTime.
	/// </summary>
	void StartService()
	{
		ActivateServicePanel(true);
		int diff =SystemTimeUtility.GetTotalSecondsDiffBetweenTwoDate(SystemTimeUtility.GetLocalTime(),DataStorage.GetServiceBeganDate(DataStorage.GetUserSelectedCar()));
		ServiceTime = Constants.serviceTime[DataStorage.GetUserSelectedCar()] * 60 - diff;
		// Overwrites the minutes-plus-one price the setter just wrote; the first SetTimer tick
		// writes minutes plus one again.
		txtServiceGold.text = string.Empty + Constants.serviceGolds[DataStorage.GetUserSelectedCar()];
		InvokeRepeating("SetTimer",0f,1f);
	}
	
	void SetTimer()
	{
		ServiceTime--;
	}

	/// <summary>
	/// Also refreshes the bar from the stored percentage. The race button's component is off while
	/// the panel shows and on again when it is hidden.
	/// </summary>
	public void ActivateServicePanel(bool state)
	{
		servicePanel.SetActive(state);
		serviceProcessBar.fillAmount = DataStorage.GetCarServicePer(DataStorage.GetUserSelectedCar()) / 100f;
		raceButton.enabled = !state;
	}

	void CompleteService()
	{
		Debug.Log("click");
		UpdateCarOnServiceComplete();
		ActivateServicePanel(false);
	}

	public void OnInstantService()
	{
		SkipService();
		
	}

	/// <summary>
	/// Shows the selected car's price, then the bottom panel for an owned car or the buy panel for
	/// one not yet bought.
	/// </summary>
	public void UpdatePriseTextBuyNewBtn()
	{
		buyNowPriceText.text = string.Empty + Utility.GetFormatedNumer((int)DataStorage.GetCarPrize(DataStorage.GetUserSelectedCar()));

		if (DataStorage.GetCarPurchased(DataStorage.GetUserSelectedCar ()))
		{
			bottomPanel.SetActive(true);
			buyNowPanel.SetActive(false);
		}
		else
		{
			bottomPanel.SetActive(false);
			buyNowPanel.SetActive(true);
		}
	}

	
	public void SkipService()
	{
		// The price shown for the service: its own whole minutes left plus one (minutes is shared
		// with the upgrade timer).
		int reqGold = TimeSpan.FromSeconds(ServiceTime).Minutes + 1;
		int pGold = DataStorage.GetGold();
		int nGold = 0;

		if(reqGold <= pGold)
		{
			nGold = pGold - reqGold;
			DataStorage.SetGold(nGold);
			DataStorage.SetCarInService(false,DataStorage.GetUserSelectedCar());
			Statistics.UpdateGameGoldSpend(reqGold);

			HeaderController.instance.UpdateGolds();
			CompleteService();
			CancelInvoke("SetTimer");
		}
		else
		{
			Debug.Log("In APP");
		}
	}
	#endregion service


	//	Upgrade

	int upgradeReqTime;
	int upgradeRequiredGold;
	private int _upgradeTime;
	
	/// <summary>
	/// Remaining upgrade seconds. Unlike ServiceTime it redraws only the time text, and under zero
	/// it stops SetUpgradeTimer and completes the upgrade.
	/// </summary>
	public int UpgradeTime
	{
		get
		{
			return _upgradeTime;
		}
		set
		{
			_upgradeTime=value;
			
			TimeSpan span = TimeSpan.FromSeconds(_upgradeTime);
			if(_upgradeTime >= 0)
			{
				minutes = span.Minutes;
				seconds = span.Seconds;
				
				txtUpgradeTime.text=string.Empty + (minutes > 0 ? "Upgrading.. \n" + string.Format("{0:00} m {1:00} s",minutes,seconds) : "Upgrading.. \n" + string.Format("{0:00} s",seconds));
			}
			else
			{
				CancelInvoke("SetUpgradeTimer");
				CompleteUpgrade();
			}
		}
	}
	
	/// <summary>
	/// Sums the skip cost of every part of the selected car in upgrade and keeps the longest one
	/// for the timer. With part times 5, 8 and 8, part 1 wins, because a tie does not replace it.
	/// No timer starts when no part is in upgrade.
	/// </summary>
	public void SetUpgradeIsRunning ()
	{
		int maxPartTime = 0;
		upgradeRequiredGold = 0;
		
		for(int i=0;i<UpgradeData.UPGRADABLE_PARTS;i++)
		{
			int currL = UpgradeData.GetUpgradeLevel(DataStorage.GetUserSelectedCar(),i);
			if(UpgradeData.IsPartInUpgrade(i,DataStorage.GetUserSelectedCar(),currL))
			{
				int partTime = UpgradeData.GetTimeForUpgrade(DataStorage.GetUserSelectedCar(),currL,i);
				if(partTime>maxPartTime)
				{
					maxPartTime = partTime;
					partId = i;
					timerPartLevel = currL; 
				}
				upgradeRequiredGold+=UpgradeData.GetGoldForSkipUpgrade(DataStorage.GetUserSelectedCar(),currL,i);
			}
		}
		
		if(maxPartTime > 0)
		{
			StartUpgrade();
			txtUpgradeGold.text = string.Empty + upgradeRequiredGold;
		}
	}
	/// <summary>
	/// Shows the upgrade panel if any part is in upgrade, then refreshes the level text.
	/// </summary>
	public void CheckUpgrade ()
	{
			if (IsAnyPartInUpgrade()) 
			{
				upgradePanel.SetActive (true);
			} 
			else 
			{
				upgradePanel.SetActive (false);
			}

		SetUpgardeButtonDetail ();
	}

	private bool IsAnyPartInUpgrade()
	{
		for (int i = 0; i < UpgradeData.UPGRADABLE_PARTS; i++) {
			int partLevel = UpgradeData.GetUpgradeLevel (DataStorage.GetUserSelectedCar (), i);
			if (UpgradeData.IsPartInUpgrade (i, DataStorage.GetUserSelectedCar (), partLevel)) {
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Shows, for example, 3 / 10, or Fully Upgrade once the summed level reaches the car's total.
	/// </summary>
	public void SetUpgardeButtonDetail()
	{
		int tlevel = UpgradeData.GetTotalUpgradeLevel (DataStorage.GetUserSelectedCar ());
		int totalLevel = UpgradeData.CAR_TOTAL_UPGRADES [DataStorage.GetUserSelectedCar ()];

		if (tlevel >= totalLevel) {
			txtUpgradeMessage.text = "Fully Upgrade";
		} else {
			txtUpgradeMessage.text = tlevel + " / " + totalLevel;
		}
	}

	/// <summary>
	/// Uses the chosen part's own start date and its time in minutes times 60. If that time is
	/// already over it completes at once; otherwise it stores the full span and ticks the rest
	/// down.
	/// </summary>
	void StartUpgrade()
	{
		ActivateUpgradePanel(true);
		
		int diff =SystemTimeUtility.GetTotalSecondsDiffBetweenTwoDate(SystemTimeUtility.GetLocalTime(),UpgradeData.GetUpgradeBeganDate(partId,DataStorage.GetUserSelectedCar()));
		int maxUpgradeTime=UpgradeData.GetTimeForUpgrade(DataStorage.GetUserSelectedCar(),timerPartLevel,partId) * 60;
		if(diff > maxUpgradeTime)
		{
			CompleteUpgrade();
		}
		else
		{
			upgradeReqTime = maxUpgradeTime;
			UpgradeTime = maxUpgradeTime - diff;
			InvokeRepeating("SetUpgradeTimer",0f,1f);
		}
	}

	public void ActivateUpgradePanel(bool state)
	{
		upgradePanel.SetActive(state);
	}
	
	
	
	/// <summary>
	/// Finishes every part in upgrade, raising each one level and the car's summed level by one.
	/// </summary>
	void CompleteUpgrade()
	{
		for (int i = 0; i < UpgradeData.UPGRADABLE_PARTS; i++)
		{
			int currL = UpgradeData.GetUpgradeLevel(DataStorage.GetUserSelectedCar(),i);
			
			if(UpgradeData.IsPartInUpgrade(i,DataStorage.GetUserSelectedCar(),currL))
			{
				// The static level cap is set per part just before use: 4 for part 0, 3 for the
				// others.
				UpgradeData.TotalUpgradeLevel = i == 0 ? 4 : 3;

				// Below cap minus one the level just rises. At cap minus one it rises once more
				// and the part is marked fully upgraded; for example, part 1 at level 2 goes to 3.
				// A part already marked keeps its level.
				if(currL < UpgradeData.TotalUpgradeLevel - 1)
				{
					UpgradeData.SetUpgradeLevel(DataStorage.GetUserSelectedCar(),i,currL + 1);
					
					UpgradeData.SetTotalUpgradeLevel(DataStorage.GetUserSelectedCar(),UpgradeData.GetTotalUpgradeLevel(DataStorage.GetUserSelectedCar()) + 1);
				}
				else if (!UpgradeData.IsPartFullyUpgrade (i, DataStorage.GetUserSelectedCar()))
				{
					UpgradeData.SetUpgradeLevel(DataStorage.GetUserSelectedCar(),i,currL + 1);
					
					UpgradeData.SetTotalUpgradeLevel(DataStorage.GetUserSelectedCar(),UpgradeData.GetTotalUpgradeLevel(DataStorage.GetUserSelectedCar()) + 1);

					UpgradeData.SetPartAsFullyUpgrade(true, i, DataStorage.GetUserSelectedCar());
				}

				// Stats are applied for every part in upgrade, including one whose level was not
				// raised above.
				UpdateCarDetailOnUpgradeComplete (i);
				
			}
		}
		
		upgradePanel.SetActive(false);
	}
	
	/// <summary>
	/// Part 0 adds speed and cuts time, part 1 cuts distance and grip, part 2 cuts time and grip,
	/// each by the step of the stage just finished, the one below the raised level.
	/// </summary>
	void UpdateCarDetailOnUpgradeComplete(int partId)
	{
		int currCarId = DataStorage.GetUserSelectedCar();
		int stage = UpgradeData.GetUpgradeLevel(currCarId,partId) - 1;
		
		if(partId == 0)
		{
			float ms= DataStorage.GetCarMaxSpeed(currCarId);
			float nms =  ms  + UpgradeData.GetSpeedUpgrade(currCarId,stage);
			
			DataStorage.SetCarMaxSpeed(currCarId,nms);
			
			float ftime= DataStorage.GetCarMaxTime(currCarId);
			// The time cut is looked up with the raised level, not with stage as the other steps
			// are.
			float nTime = UpgradeData.GetPickupTimeUpgradeOnWheelUpgrade(currCarId,UpgradeData.GetUpgradeLevel(currCarId,0));
			nTime = ftime - nTime;
			DataStorage.SetCarMaxTime(currCarId,nTime);
			
		}
		else if (partId == 1)
		{
			float fdis = DataStorage.GetCarMaxDistance(currCarId);
			float ndis = fdis - UpgradeData.GetDistanceForBrackUpgrade(currCarId,stage);
			
			DataStorage.SetCarMaxDistance(currCarId,ndis);
			
			float fGrip = DataStorage.GetCarMaxwheelGrip(currCarId);
			float nGrip = fGrip - UpgradeData.GetGripForBrackUpgrade(currCarId,stage);
			
			DataStorage.SetCarMaxwheelGrip(currCarId,nGrip);
		}
		else if(partId==2)

		{
			
			float ftime= DataStorage.GetCarMaxTime(currCarId);
			float nTime = UpgradeData.GetPickupTimeUpgradeOnWheelUpgrade(currCarId,UpgradeData.GetUpgradeLevel(currCarId,2));
			nTime = ftime - nTime;
			DataStorage.SetCarMaxTime(currCarId,nTime);
			
			float fGrip = DataStorage.GetCarMaxwheelGrip(currCarId);
			float nGrip = fGrip - UpgradeData.GetGripForWheelUpgrade(currCarId,stage);
			
			DataStorage.SetCarMaxwheelGrip(currCarId,nGrip);
			
		}
		SetUpgardeButtonDetail();
	}
	
	
	/// <summary>
	/// One tick per second from the InvokeRepeating in StartUpgrade.
	/// </summary>
	void SetUpgradeTimer()
	{
		UpgradeTime --;
	}
	

	
	/// <summary>
	/// Pays the cost last summed by SetUpgradeIsRunning. With too little gold nothing happens and
	/// the timer keeps running.
	/// </summary>
	public void OnSkipUpgrade()
	{
		int pGold = DataStorage.GetGold();
		int nGold = 0;
		
		if(upgradeRequiredGold <= pGold)
		{
			nGold = pGold - upgradeRequiredGold;
			DataStorage.SetGold(nGold);
			
			HeaderController.instance.UpdateGolds();
			
			Statistics.UpdateGameGoldSpend(upgradeRequiredGold);
			CancelInvoke("SetUpgradeTimer");
			CompleteUpgrade();
		}

	}

    /// <summary>
    /// Opens the purchase pop-up only for a car that is not yet bought, not in delivery and not
    /// past the highest unlocked index.
    /// </summary>
    public void BuyCar()
    {
		int currentCarId = DataStorage.GetUserSelectedCar();
        if (!DataStorage.GetCarPurchased(currentCarId) && !DataStorage.IsCarInDelivery(currentCarId))
        {
			if (DataStorage.GetUserSelectedCar () > DataStorage.GetUnlockedCar ()) {
				print ("car is Locked");
			} else {
				PurchaseCarPopUpPanel.SetActive (true);
				PurchaseCarPopUpPanel.GetComponent<PurchaseCarPanelScript> ().PurchaseCarPopUp ();
			}
        }

    }
    
}

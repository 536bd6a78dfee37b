/*
 * Shows the selected car's speed, pickup time, distance and grip as text and filled bars, with a
 * second overlay bar per stat for a previewed value. Each property setter stores its value and
 * redraws its own UI at once, so assigning a property is the only way the display changes. Start
 * loads the stored stats and then empties the overlays; callers later push preview values through
 * SetUpgradeCarDetail or ShowIncDetailOnService.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarDetailController : MonoBehaviour {

	public Text txtSpeed;
	public Text txtTime;
	public Text txtDistance;
	public Text txtGrip;
	public Text txtPR;

	public Image imgFillSpeed;
	public Image imgFillTime;
	public Image imgFillDistance;
	public Image imgFillGrip;

	public Image imgIncSpeed;
	public Image imgIncTime;
	public Image imgIncDistance;
	public Image imgIncGrip;

	/// <summary>
	/// Bar scales for each stat; Unity clamps fillAmount to 0..1, so a stat past its limit shows as
	/// a full or empty bar.
	/// </summary>
	private  const float CAR_MAX_SPEED = 400f;
	private  const float CAR_PICKUP_MAX = 10f;
	private  const float CAR_DISTANCE_MAX = 170f;
	private  const float CAR_GRIP_MAX = 3f;
	
	
	private float fSpeed;
	private float fTime;
	private float fDistance;
	private float fGrip;
	
	private float _incSpeed;
	private float _incTime;
	private float _incDistance;
	private float _incGrip;
	

	
	public float Speed
	{
		get
		{
			return fSpeed;
		}
		set
		{
			fSpeed = value;
			
			txtSpeed.text = string.Empty + fSpeed + "mph";
			
			// Higher speed fills more, e.g. 200 gives 200 / 400 = 0.5.
			imgFillSpeed.fillAmount = fSpeed /  CAR_MAX_SPEED;
			
		}
	}

	public float Time
	{
		get
		{
			return fTime;
		}
		set
		{
			fTime = value;
			
			txtTime.text = string.Empty + System.Math.Round(fTime,2)+"s";
			
			// Inverted because a shorter time is better: 4 s gives (10 - 4) / 10 = 0.6, and 10 s
			// or more shows empty.
			imgFillTime.fillAmount =  (CAR_PICKUP_MAX - fTime)/ CAR_PICKUP_MAX;
			
		}
	}


	public float Distance
	{
		get
		{
			return fDistance;
		}
		set
		{
			fDistance = value;
			
			txtDistance.text = string.Empty + fDistance+"ft";
			
			// Inverted like Time: 85 ft gives (170 - 85) / 170 = 0.5.
			imgFillDistance.fillAmount =  (CAR_DISTANCE_MAX -fDistance) / CAR_DISTANCE_MAX;
			
		}
	}


	public float Grip
	{
		get
		{
			return fGrip;
		}
		set
		{
			fGrip = value;
			
			txtGrip.text = string.Empty + System.Math.Round(fGrip, 2)+"g";
			
			imgFillGrip.fillAmount =  fGrip / CAR_GRIP_MAX;
			
		}
	}



	public float incSpeed
	{
		get
		{
			return _incSpeed;
		}
		set
		{
			_incSpeed = value;
			imgIncSpeed.fillAmount = _incSpeed /  CAR_MAX_SPEED;
			
		}
	}
	

	public float incTime
	{
		get
		{
			return _incTime;
		}
		set
		{
			_incTime = value;
			imgIncTime.fillAmount =  (CAR_PICKUP_MAX - _incTime)/ CAR_PICKUP_MAX;
			
		}
	}
	
	
	public float incDistance
	{
		get
		{
			return _incDistance;
		}
		set
		{
			_incDistance = value;
			imgIncDistance.fillAmount =  (CAR_DISTANCE_MAX - _incDistance)/ CAR_DISTANCE_MAX;
			
		}
	}
	
	
	
	public float incGrip
	{
		get
		{
			
			return _incGrip;
		}
		set
		{
			_incGrip = value;
			
			imgIncGrip.fillAmount =  _incGrip / CAR_GRIP_MAX;
			
		}
	}
	
	
	
	
	// Use this for initialization
	void Start () {
		
		SetCurrentDetails();
		HideIncDetail ();
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
	}




	public void SetCurrentDetails()
	{
		int carId = DataStorage.GetUserSelectedCar();
		
		
		
		Distance = DataStorage.GetCarMaxDistance(carId);
		
		Speed = DataStorage.GetCarMaxSpeed(carId);
		
		Grip = DataStorage.GetCarMaxwheelGrip(carId);
		
		Time = DataStorage.GetCarMaxTime(carId);
		
	}

	public void HideIncDetail()
	{
		incSpeed = 0;
		// Time and distance bars are inverted, so their overlays are emptied by their maximum
		// (fill 0), while speed and grip are emptied by 0.
		incTime = CAR_PICKUP_MAX;
		incDistance = CAR_DISTANCE_MAX;
		incGrip = 0;
	}
	
	/// <summary>
	/// Needs at least four values in the order speed, time, distance, grip; a shorter array throws
	/// IndexOutOfRangeException.
	/// </summary>
	public void SetUpgradeCarDetail(float[] cardetails)
	{
		incSpeed = cardetails[0];
		incTime = cardetails[1];
		incDistance = cardetails[2];
		incGrip = cardetails[3];

	}




	public void ShowIncDetailOnService()
	{
		
		int carId = DataStorage.GetUserSelectedCar();
		
		Speed = DataStorage.GetCarMaxSpeed(carId);
		
		Time = DataStorage.GetCarMaxTime(carId);
		
		Distance = DataStorage.GetCarMaxDistance(carId);
		
		Grip = DataStorage.GetCarMaxwheelGrip(carId);
		
		// Each preview is the stored stat plus the car's entry in the matching Constants table,
		// indexed by carId.
		incSpeed = DataStorage.GetCarMaxSpeed(carId) + Constants.serviceCarMaxSpeedDiffrence[carId];
		
		incTime = DataStorage.GetCarMaxTime(carId) + Constants.serviceCarTime[carId];
		
		incDistance = DataStorage.GetCarMaxDistance(carId) + Constants.serviceCarDistance[carId];
		
		incGrip = DataStorage.GetCarMaxwheelGrip(carId)+ Constants.serviceCarWheelGrip[carId];




	}
	
	public void HideDetailOnService()
	{
		
		HideIncDetail();
		SetCurrentDetails();
	}
}

/*
 * One panel serves two messages for the selected car: a purchase confirmation and a delivery
 * notice. Each popup method rewrites the title and message. It then shows the matching button
 * group and hides the other, so only one group is visible at a time. OnBackButton hides the panel,
 * refreshes the price text on the car selection controller and turns the camera's buy button back
 * on.
 */
using UnityEngine;
using UnityEngine.UI;

public class PurchaseCarPanelScript : MonoBehaviour {

	public CarSelectionController carSelectionController;
	public CarSelectionCamera carSelectionCamera;
	public static PurchaseCarPanelScript instance;
	public  Text panelTitleText;
	public  Text panelMsgText;
	public GameObject purchaseCarButtons;
	public GameObject deliverdCarButtons;
	void Awake(){
		instance = this;
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void UpdateText()
	{
			  
	}
	public void PurchaseCarPopUp(){
		int carIndex = DataStorage.GetUserSelectedCar ();
		panelTitleText.text = "PURCHASE CAR";
		// The selected car index also indexes Constants.deliveryTime, so that array needs an entry
		// for every car. The price is cast to int before formatting, which drops any fraction.
		panelMsgText.text = "Purchase the " + DataStorage.GetCarName (carIndex) + " Car ? This car costs S$ " + Utility.GetFormatedNumer((int)DataStorage.GetCarPrize (carIndex))  + " and Will take " + Constants.deliveryTime [carIndex] + "m to deliver";

		deliverdCarButtons.SetActive (false);
		purchaseCarButtons.SetActive (true);
	}

	public void DeliverCarPopUp(){
		int carIndex = DataStorage.GetUserSelectedCar ();
		panelTitleText.text = "CAR DELIVERD";
		panelMsgText.text = "Your " + DataStorage.GetCarName (carIndex) + " has been deliverd";
		
		deliverdCarButtons.SetActive (true);
		purchaseCarButtons.SetActive (false);
	}

	public void OnBackButton(){
		// The price text is refreshed before the panel is hidden and the buy button is enabled
		// again.
		carSelectionController.UpdatePriseTextBuyNewBtn ();
		transform.gameObject.SetActive (false);
		carSelectionCamera.EnableBuyButton (true);
	}
}

/*
 * Drives the upgrade screen: it switches between the parts list (mainPanel) and one part's details
 * (subPanel), opens the store and the not-enough-currency popup, and loads the car selection scene
 * with a progress bar. Start publishes the component through the static instance and shows an
 * interstitial. Escape and the back button share LoadCarSelection, which closes the innermost open
 * layer first.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

using System.Collections.Generic;


public class UpgradeManager : MonoBehaviour {


	public GameObject mainPanel,subPanel;

	public CarDetailController carDetailController;

	public GameObject fadePanel;
	public Image filledProcess;

	public GameObject storePanel;

	public static UpgradeManager instance;

	AsyncOperation fasync;

	public GameObject notEnoughPopup;

	public Text titleText;
	public Text descriptionText;


	AdmobManager admobManager;


	void Start () {
		instance = this;
		// Needs a scene object named AdmobManager with that component; GameObject.Find returns
		// null otherwise and GetComponent then throws.
		admobManager = GameObject.Find("AdmobManager").GetComponent<AdmobManager>();
		admobManager.ShowInterstitial();
		
		
	}


	void Update () {

		if(Input.GetKeyDown(KeyCode.Escape))
		{
			LoadCarSelection();
		}

	}



	void PlayButtonClickSound()
	{
		SoundManager.instance.PlayButtonClickSound ();
	}




	/// <summary>
	/// Raises the store clicked event.
	/// </summary>
	public void OnStoreClicked()
	{
		PlayButtonClickSound ();
		storePanel.SetActive (true);
	}
	
	/// <summary>
	/// Raises the store back event.
	/// </summary>
	public void OnStoreBack()
	{
		
		storePanel.SetActive (false);
	}




	public void OnClickPart(int id)
	{

		PlayButtonClickSound ();

		// Shared selection is written before the panels switch and the progress bars refresh.
		UpgradeData.partId = id;
		UpgradeData.TotalUpgradeLevel = UpgradeData.GetNumOfLevel(id);

		mainPanel.SetActive (false);
		subPanel.SetActive (true);




		// Only ids 0 to 2 set a title; any other id keeps the previous one.
		if(id == 0)
			HeaderController.instance.SetTilte ("Engine");
		if(id == 1)
			HeaderController.instance.SetTilte ("Brake");
		if(id == 2)
			HeaderController.instance.SetTilte ("Tyre");




		PropertyInfoScript.instance.UpdateProgressBars ();



	}
	
	
	public void UpdateUpgradeCarDetailInHeader(float[] cardetails)
	{
		carDetailController.SetUpgradeCarDetail (cardetails);
	}
	



	public void LoadCarSelection()
	{

		PlayButtonClickSound ();
		// An open store is closed first, the main panel leaves the scene, and only from the sub
		// panel does it return to the main panel.
		if(storePanel.activeSelf)
		{
			storePanel.SetActive (false);
		}
		else if(mainPanel.activeSelf)
		{
			showFadePanel ();
			// The load is kept so ShowProcess can poll it; the bar resets to 0 before the
			// coroutine starts.
			fasync = Application.LoadLevelAsync("CarSelectionMain");

			filledProcess.fillAmount = 0;
			StartCoroutine("ShowProcess");



		}
		else
		{
			if(subPanel.activeSelf && !mainPanel.activeSelf)
			{
				PropertyInfoScript.instance.UpdateData ();
				mainPanel.SetActive (true);
				subPanel.SetActive (false);
				HeaderController.instance.SetTilte ("Upgrade");
			}
		}
	}



	public void OpenNotEnoughMoneyPopup()
	{
		notEnoughPopup.SetActive (true);
		titleText.text = "Not Enough Money!";
		descriptionText.text = "Would You Like to Purchase Money?";
	}

	public void OpenNotEnoughGoldPopup()
	{
		notEnoughPopup.SetActive (true);
		titleText.text = "Not Enough Gold!";
		descriptionText.text = "Would You Like to Purchase Gold?";
	}

	public void OnPurchaseClicked()
	{
		storePanel.SetActive (true);
	}


	public void OnCancelClicked()
	{
		notEnoughPopup.SetActive (false);
	}


	public void showFadePanel()
	{
		fadePanel.ActivateGameObject (true);
	}



	
	IEnumerator ShowProcess()
	{
		// Copies progress into the bar once per frame until the load finishes.
		while(!fasync.isDone)
		{
			filledProcess.fillAmount = fasync.progress;
			yield return 0;
		}
	}


}

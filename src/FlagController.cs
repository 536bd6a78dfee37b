/*
 * Shows one country's flag and name, looked up by flagId in FlagSelectionController on Start; when
 * chosen, it saves flagId as the player's flag and then notifies that controller.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlagController : MonoBehaviour {

    public int flagId;
    public Image flagImage;
    public Text countryName;

    void Start()
	{
        SetFlagAndName();
	}

    void Update()
	{
	
	}

	void SetFlagAndName()
	{
        flagImage.sprite = FlagSelectionController.instance.GetCountryFlag(flagId);
        countryName.text = FlagSelectionController.instance.GetCountryName(flagId);
	}

    public void SaveFlagId()
	{
        DataStorage.SetPlayerFlagId(flagId);
        FlagSelectionController.instance.OnSelectCountry();
	}
}

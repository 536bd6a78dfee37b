/*
 * On Start it shows the driver's level and that level's gold reward. It then asks the header to
 * refresh gold.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelUpPanelScript : MonoBehaviour {

	public Text driverLevelData_Text;
	public Text levelUpRewardData_Text;
	int reward;
	void Start () {
		driverLevelData_Text.text = DriverLevelData.GetDriverLevel ().ToString();
		reward = DriverLevelData.GetReward(DriverLevelData.GetDriverLevel ());
		levelUpRewardData_Text.text = reward.ToString();
		HeaderController.instance.UpdateGolds ();
	}
	/// <summary>
	/// RaceOver calls this before it hides the panel. It uses the reward computed in Start, so
	/// Start must already have run.
	/// </summary>
	public void AddRewardToCollection(){
		DataStorage.SetGold(DataStorage.GetGold()+reward);
		Statistics.UpdateGameGold (reward);
	}

	// Update is called once per frame
	void Update () {
	
	}
}

/*
 * Keeps the header's money and gold figures in step with DataStorage. Each setter saves the value,
 * then writes it formatted into its text field. A static instance lets other scripts, such as the
 * level-up panel, ask for a refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeaderController : MonoBehaviour {

	public Text txtMoney;
	public Text txtGold;
	public Text txtTitle;
	int _money;
	int _gold;
	
	public int Money {
		get {
			return _money;
		}
		set {
			_money = value;
			DataStorage.SetMoney(_money);
			txtMoney.text = ""+ Utility.GetFormatedNumer(_money);
		}
	}
	
	public int Gold {
		get {
			return _gold;
		}
		set {
			_gold = value;
			DataStorage.SetGold(_gold);
			txtGold.text = ""+ Utility.GetFormatedNumer(_gold);
		}
	}

	public static HeaderController instance;
	void Awake(){
		instance = this;
		Money = DataStorage.GetMoney();
		Gold = DataStorage.GetGold ();
	}
	
	void Start () {
		UpdateCoins ();
		UpdateGolds ();
	}

	public void UpdateCoins(){
		Money = DataStorage.GetMoney();
	}

	public void UpdateGolds(){
		Gold = DataStorage.GetGold();

		// This replaces the formatted text the Gold setter just wrote with plain digits.
		txtGold.text = Gold.ToString ();
	}

	public void SetTilte( string title){
		txtTitle.text = "" + title;
	}
}

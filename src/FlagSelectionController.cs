using UnityEngine;
using UnityEngine.UI;

public class FlagSelectionController : MonoBehaviour {

    public GameObject countrySelctionPanel;
    public InputField enterNameField; //Stores user name

    public Sprite[] flags; //Stores flags for each country

    public Image currentFlag; //Flag that is displayed suring user name entry

    public Text countryName; //Name of the Country

    public static FlagSelectionController instance; //Object of this class

    private int flagId; //Id of the flag that is selected

    public GameObject enterValidNameMsg; //GameObject to show invalid input/s

    //Array to store default country names
    private string[] defaultCountryName = new string[] {"India", "China", "France", "Maxico", "Canada", "UK", "Germany", "Colombia",
                                                        "Usa", "Spain", "Japan", "Italy", "Brazil", "Russia", "Korea", "Australia",
                                                        "Netherlands", "Turkey", "Denmark", "Switzerland", "Belgium", "Argentina",
                                                        "Saudi", "Malaysia", "Portugal", "Finland", "Czech-Republic", "Thailand"};

    //Awake is called at the very beginning
    void Awake() {
        // The last instance to wake replaces any earlier one. Other scripts reach this screen
        // through it.
        instance = this; //Initializes itself
    }

    //Start is called just before first frame update
    void Start() {
        UpdateFlag(); //Updates the flag dispalyed during user name entry
    }

    //Returns country name of a flag by taking flag ID
    public string GetCountryName(int flagId) {
        // The index must be 0–27, the length of defaultCountryName, and must follow the same order
        // as flags.
        return defaultCountryName[flagId];
    }

    //Returns flag sprite by taklin flag ID
    public Sprite GetCountryFlag(int flagId) {
        return flags[flagId];
    }

    //Saves user name after successfull validation
    public void SaveName() {
        string userName = enterNameField.text.ToString(); //User entered input
        // A null char array makes TrimStart and TrimEnd remove whitespace, so input of only spaces
        // ends up empty and is rejected.
        userName = userName.TrimStart((char[])null); //Removing leading whitespace
        userName = userName.TrimEnd((char[])null); //Removing trailing whitespace
        
        //If the string length is >0 after trimming whitespace from both ends then user gets access to proceed further in the game
        if(userName.Length > 0) {
            enterValidNameMsg.SetActive(false); //"Enter valid name" message disabled
            // The name is saved before the scene change so the next scene can read it.
            DataStorage.SetPlayerName(userName); //Saves name in PlayerPrefs
            UiManager.instance.LoadInstructionScene(); //Loads next scene i.e. Instruction Scene
        }
        else {
            enterValidNameMsg.SetActive(true); //"Enter valid name" message enabled
        }
    }

    //Methos called when flag is clicked to show country selection panel
    public void OnCountrySelectButton() {
        countrySelctionPanel.SetActive(true);
    }

    //Method called to hid the country selection panel
    public void OnHideCountry() {
        countrySelctionPanel.SetActive(false);
    }

    //Methos called when the button to select a country is pressed
    public void OnSelectCountry() {
        countrySelctionPanel.SetActive(false);
        // The flag id is read back from DataStorage, so SetPlayerFlagId must already hold the
        // choice. Otherwise the previous flag stays shown.
        UpdateFlag();
    }

    //Method to update the shown flag depending on clicked flag
    private void UpdateFlag() {
        flagId = DataStorage.GetPlayerFlagId(); //Gets flag ID saved in PlayerPrefs
        // Both flags and defaultCountryName must have an entry for the stored id, including the
        // default 0.
        currentFlag.sprite = flags[flagId]; //Updated flag
        countryName.text = GetCountryName(flagId); //Updated country name to Text Object
    }
}

/*
 * Each time the panel is enabled, it tints every colour button with the selected car's colour for
 * its list index, and the official button with the official colour.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ClassicColorPanelScript : MonoBehaviour {

    public Image officalColourButton;
	public List<Image> colourButtonList = new List<Image>();

    void OnEnable () 
	{
		for(int i = 0; i < colourButtonList.Count ; i++)
		{
			colourButtonList[i].color = CarData.GetCarButtonColour(i, DataStorage.GetUserSelectedCar());
		}

        officalColourButton.color = CarData.GetOfficialColor();
		
	}
	
	void Start () 
	{
	
	}

	void Update ()
	{

	}
}

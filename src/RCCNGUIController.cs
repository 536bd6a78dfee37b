/*
 * Turns a press-and-hold into an analog value: input rises by sensitivity per second while held,
 * falls at the same rate after release, and stays between 0 and 1.
 */
using UnityEngine;

public class RCCNGUIController : MonoBehaviour {

	public float sensitivity = 3f;
	public float input;

	bool pressing;
	
	void Start () {
		
	}

	void OnPress (bool isPressed)
	{
		if(isPressed) {pressing = true; } else {pressing = false; }
		
	}

	void Update () {

		// With sensitivity 3, going from 0 to 1 takes about a third of a second.
		if(pressing)input = input + Time.deltaTime * sensitivity; else input = input - Time.deltaTime * sensitivity;
		
		if(input < 0)input = 0;
		if(input > 1)input = 1;
		
	}
}

/*
 * Turns the Up Arrow key into a smooth throttle value. Input rises while the key is held and falls
 * after release, by sensitivity per second, and is clamped to 0..1.
 */
using UnityEngine;

public class InputManager : MonoBehaviour {

    public float input;
    bool pressing;
    public  float sensitivity = 3;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        if (Input.GetKey(KeyCode.UpArrow))
        {
            pressing = true;
        }
        else
        {
            pressing = false;
        }

        if (pressing)
        {
            // With sensitivity 3, going from 0 to 1 takes about a third of a second.
            input = input + Time.deltaTime * sensitivity;
        }
        else
        {
            input = input - Time.deltaTime * sensitivity;
        }

        if (input < 0)
        {
            input = 0;
        }

        if (input > 1)
        {
            input = 1;
        }


	}
}

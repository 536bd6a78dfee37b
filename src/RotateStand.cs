using UnityEngine;

public class RotateStand : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		
	}

	// Update is called once per frame
	void Update ()
	{
		// Turns 20 degrees per second about local up, against the positive direction.
		transform.Rotate (-20f*Vector3.up*Time.deltaTime);
	}
}

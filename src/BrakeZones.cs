/*
 * Trigger volume that caps a car's speed as it enters: it cuts the car's current speed by a random
 * percentage near brakeZonePer and stores the result as the car's brakeZoneSpeedLimit.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BrakeZones : MonoBehaviour {
	public int brakeZonePer;
	private int finalSpeed;
	private int percentage;
	void Start(){
	}
	void Update () {
	
	}
		
	void OnTriggerEnter(Collider Other)
	{	
		// The car's tagged root sits two levels above the collider that enters.
		if(Other.transform.parent.parent.gameObject.CompareTag ("Player") || Other.transform.parent.parent.gameObject.CompareTag ("AI"))
		{
			// Integer Random.Range excludes its upper bound: brakeZonePer 30 gives 25 to 29.
			percentage =(Random.Range(brakeZonePer-5,brakeZonePer));
			// At speed 100 and 27 percent the limit is 73; the result is truncated to an int.
			finalSpeed=(int)(Other.transform.parent.parent.gameObject.GetComponent<RCCCarControllerV2>().speed -	Other.transform.parent.parent.gameObject.GetComponent<RCCCarControllerV2>().speed 
			* (percentage)/100);
			Other.transform.parent.parent.gameObject.GetComponent<CarAiScript>().brakeZoneSpeedLimit=finalSpeed;
		}
	}
	void OnTriggerStay(Collider Other)
	{
	}
	    
}

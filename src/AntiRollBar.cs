/*
 * Anti-roll bar for one axle: each physics step it measures how far each wheel's suspension is
 * extended and pushes the car's two sides in opposite directions in proportion to the difference,
 * resisting body roll.
 */
using UnityEngine;

public class AntiRollBar : MonoBehaviour
{

	public WheelCollider wheelL;
	public WheelCollider wheelR;
	public float antiRollVal = 5000f;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Runs once per physics step, as the forces it adds are.
	void FixedUpdate ()
	{
		WheelHit hit;
		// 1.0 means fully extended, the value kept for a wheel off the ground.
		float travelL = 1.0f;
		float travelR = 1.0f;

		bool groundedL = wheelL.GetGroundHit (out hit);
		// Travel fraction is the contact point's depth below the wheel centre minus the radius,
		// divided by suspensionDistance, so 0 is fully compressed.
		if (groundedL)
			travelL = (-wheelL.transform.InverseTransformPoint (hit.point).y - wheelL.radius) / wheelL.suspensionDistance;

		bool groundedR = wheelR.GetGroundHit (out hit);
		if (groundedR)
			travelR = (-wheelR.transform.InverseTransformPoint (hit.point).y - wheelR.radius) / wheelR.suspensionDistance;

		// With travelL 0.2 and travelR 0.6 the force is -2000 at 5000, lifting the compressed left
		// side by 2000 and pressing the right side down by 2000.
		float antiRollForce = (travelL - travelR) * antiRollVal;

		if (groundedL)
			this.gameObject.GetComponent<Rigidbody> ().AddForceAtPosition (wheelL.transform.up * -antiRollForce,
				wheelL.transform.position);
		if (groundedR)
			this.gameObject.GetComponent<Rigidbody> ().AddForceAtPosition (wheelR.transform.up * antiRollForce,
				wheelR.transform.position);
	}
}

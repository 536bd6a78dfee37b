/*
 * Orbits this camera around a target using mouse movement. Yaw and pitch add up frame by frame,
 * pitch is clamped, and the camera sits distance units behind the target along that rotation.
 * Start takes its first angles from the current rotation, so the view does not snap at the first
 * frame.
 */
using UnityEngine;
 
public class RCCCameraOrbit : MonoBehaviour {
	public Transform  target;
 
	public float distance = 10.0f;
	public float xSpeed = 250.0f;
	public float ySpeed = 120.0f;
	public float yMinLimit = -20f;
	public float yMaxLimit = 80f;
	
 	float x = 0.0f;
    float y = 0.0f;

	void Start () 
	{
	    Vector3 angles = transform.eulerAngles;
        x = angles.y;
        y = angles.x;
 
		// Make the rigid body not change rotation
 	  	if (GetComponent<Rigidbody>())
			GetComponent<Rigidbody>().freezeRotation = true; 
			
	
		}
	
	void LateUpdate () 
	{
		if (target) 
		{	

		            x +=Input.GetAxis("Mouse X")  * xSpeed * 0.02f;
		            y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f  ;

		        y = ClampAngle(y, yMinLimit, yMaxLimit);
		 
		        Quaternion rotation = Quaternion.Euler(y, x, 0);
		        // Example: with distance 10 and no rotation, the camera sits at target.position
		        // plus (0, 0, -10).
		        Vector3 position = rotation * new Vector3(0.0f, 0.0f, -distance) + target.position; 
 
		        transform.rotation = rotation;
		        transform.position = position;					

			}
		}
		
	/// <summary>
	/// Wraps the angle once past ±360 and then clamps it, so -370 becomes -10, which already lies
	/// within -20..80.
	/// </summary>
	static float ClampAngle (float angle , float min  , float max){
		if (angle < -360)
		angle += 360;
		if (angle > 360)
		angle -= 360;
		return Mathf.Clamp (angle, min, max);
	}

}

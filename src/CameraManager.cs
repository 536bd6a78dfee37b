/*
 * Moves the camera it sits on toward one of several preset viewpoints, easing position and
 * rotation each frame; pressing C advances to the next viewpoint and wraps to the first.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;


public class CameraManager : MonoBehaviour
{
	public static CameraManager instance;
	public List<GameObject> cameraStartPosList=new List<GameObject>();
	/// <summary>
	/// One-based viewpoint number; Update reads cameraStartPosList[Switch-1], so the list must not
	/// be empty.
	/// </summary>
	int Switch = 1;


	public void Awake()
	{
		

	}
	void Start()
	{
		// Set in Start, so it is still null for code running in another object's Awake.
		instance = this;
	}
	public void CameraSwitch()
	{
		if(Input.GetKeyDown(KeyCode.C))
		{
			Switch = Switch + 1;
			if(Switch > cameraStartPosList.Count)
			{
				Switch = 1;
			}
		}
	}
	void Update()
	{
		CameraSwitch ();
		// The lerp factor is deltaTime, so each frame covers about that share of the remaining
		// gap, roughly 1/60 at 60 fps.
		transform.position = Vector3.Lerp(transform.position, cameraStartPosList[Switch-1].gameObject.transform.position, Time.deltaTime * 1f);
		transform.rotation = Quaternion.Lerp (transform.rotation,cameraStartPosList[Switch-1].gameObject.transform.rotation, Time.deltaTime * 1f);
	}

}

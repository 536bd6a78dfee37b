/*
 * Makes the TextMesh on the same object flash by switching its MeshRenderer on and off every half
 * second from a coroutine started in Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;


public class BlinkEffect : MonoBehaviour
{
	private int counter;
	private bool blink;
	TextMesh textMesh;
	bool isBlinking=true;
	int blinkSpeed=5;

	
	void Start()
	{
		textMesh = this.transform.GetComponent<TextMesh> ();
		StartCoroutine (BlinkImage ());
	}
	
	void Update()
	{
	}

	public IEnumerator BlinkImage(){
		// isBlinking is not cleared in this class, so the loop runs until the object is disabled
		// or destroyed.
		while(isBlinking)
		{
			textMesh.GetComponent<MeshRenderer>().enabled = true;
			yield return new WaitForSeconds(0.5f);
			textMesh.GetComponent<MeshRenderer>().enabled = false;
			yield return new WaitForSeconds(0.5f);

		} 
	}

}

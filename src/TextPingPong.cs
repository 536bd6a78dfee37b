using UnityEngine;

/// <summary>
/// Pulses the scale between 1 and 1.1. With timeStamp 10, one full cycle takes 2 s.
/// </summary>
public class TextPingPong : MonoBehaviour {

    float baseScale = 1f;
    public float timeStamp = 10;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        float t = Mathf.PingPong(Time.time / timeStamp, 0.1f);
        this.transform.localScale = new Vector3(baseScale + t, baseScale + t, this.transform.localScale.z);
    }
}

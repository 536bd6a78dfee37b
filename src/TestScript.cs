using UnityEngine;

/// <summary>
/// Holds a target reference only; it has no behavior.
/// </summary>
public class TestScript : MonoBehaviour {

    public GameObject target;

	// Use this for initialization
	void Start () {
    }
    
    // Update is called once per frame
    void Update () {
	}
}

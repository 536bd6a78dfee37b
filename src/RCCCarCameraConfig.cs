/*
 * Each time it is enabled, it pushes its own distance and height onto the main camera's
 * RCCCarCamera, and every frame it casts a ray backward from its transform.
 */
using UnityEngine;

public class RCCCarCameraConfig : MonoBehaviour {

    public float distance = 10.0f;
    public float height = 5.0f;

    public float hitDistance;
    int hitLayer;

    void Start () {
        // NameToLayer returns -1 when no layer has this name.
        hitLayer = LayerMask.NameToLayer("SideWall");
    }

    /// <summary>
    /// Runs on every enable, so toggling the object reapplies these values.
    /// </summary>
    void OnEnable () {

        Camera camera = Camera.main;

        if (!camera)
            return;

        if (camera.GetComponent<RCCCarCamera>()) {
            camera.GetComponent<RCCCarCamera>().distance = distance;
            camera.GetComponent<RCCCarCamera>().height = height;
        }

    }
	
	void Update () {

        CheckSideWall();

    }

    void CheckSideWall () {

        // DrawLine takes an end point: one unit behind, along the ray cast below.
        Debug.DrawLine(transform.position, transform.position - transform.forward);

        RaycastHit hit;
        if (Physics.Raycast(transform.position, -transform.forward, out hit)) {

        }

    }

}

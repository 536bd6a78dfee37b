/*
 * At start, copies the stored top speed for the car index into the car controller and into
 * maxSpeed. After each frame, it mirrors currentWaypoint and closestObjectDist from CarAiScript.
 */
using UnityEngine;

public class PlayerCarData : MonoBehaviour
{

    public int car;
    public float maxSpeed;
    public int currentWaypoint;
    public int closestWaypoint;

    // Use this for initialization
    void Start()
    {
        DataStorage.SetCarMaxSpeed(car, DataStorage.GetCarMaxSpeed(car));
        gameObject.GetComponent<RCCCarControllerV2>().maxspeed = DataStorage.GetCarMaxSpeed(car);
        maxSpeed = DataStorage.GetCarMaxSpeed(car);
    }

    // Update is called once per frame
    void Update()
    {
    }

    void LateUpdate()
    {
        currentWaypoint = gameObject.GetComponent<CarAiScript>().currentWaypoint;
        closestWaypoint = gameObject.GetComponent<CarAiScript>().closestObjectDist;
    }
}

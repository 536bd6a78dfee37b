// Stand-in for the car-controller asset: a plain model of a car, not a physics engine. Each physics
// step it moves its car from what the game gives it: the throttle (CarAiScript.inputTorque), the
// steering (CarAiScript.inputSteer for AI cars; the tilt of the device, or the arrow keys, for the
// player's car), and the rear wheels' brake torque. Speed is in km/h and stays under maxspeed.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    /// <summary>Metres per second gained each second at full throttle.</summary>
    const float Acceleration = 6f;
    /// <summary>Metres per second lost each second at full brake, and coasting.</summary>
    const float Braking = 14f, Rolling = 1f;
    /// <summary>Radians of turn per metre driven at full steer (one unit of steering input).</summary>
    const float TurnPerMetre = 0.05f;
    /// <summary>Top speed backwards, in km/h.</summary>
    const float ReverseSpeed = 25f;

    public bool canControl = true;
    public float maxspeed = 150f;
    public float speed;
    public float steerInput;
    public bool reversing;
    public RCCUIController brakePedalUI;
    public WheelCollider RearLeftWheelCollider;
    public WheelCollider RearRightWheelCollider;

    float velocity, stuckTime;
    CarAiScript carAiScript;

    void Awake()
    {
        carAiScript = GetComponent<CarAiScript>();
    }

    void FixedUpdate()
    {
        float dt = Time.deltaTime;
        bool isPlayer = carAiScript.controlType == CarAiScript.ControlType.PlayreCar;
        float torque = canControl ? Mathf.Clamp(carAiScript.inputTorque, -1f, 1f) : 0f;
        steerInput = isPlayer ? Mathf.Clamp(Input.acceleration.x + Input.GetAxis("Horizontal"), -1f, 1f) : carAiScript.inputSteer;

        if (torque > 0f) velocity += (velocity < 0f ? Braking : Acceleration) * torque * dt;
        else if (torque < 0f) velocity += (velocity > 0f ? Braking : Acceleration) * torque * dt;
        else velocity = Mathf.MoveTowards(velocity, 0f, Rolling * dt);
        float brake = (RearLeftWheelCollider ? RearLeftWheelCollider.brakeTorque : 0f) + (RearRightWheelCollider ? RearRightWheelCollider.brakeTorque : 0f);
        velocity = Mathf.MoveTowards(velocity, 0f, brake * 0.002f * dt);
        velocity = Mathf.Clamp(velocity, -ReverseSpeed / 3.6f, maxspeed / 3.6f);

        // Half the turn before the move and half after keeps a steady steer on a steady circle.
        float turn = velocity * dt * steerInput * TurnPerMetre * Mathf.Rad2Deg;
        float yaw = transform.eulerAngles.y + turn * 0.5f;
        transform.rotation = Quaternion.Euler(0f, yaw, 0f);
        transform.position += transform.forward * velocity * dt;
        transform.rotation = Quaternion.Euler(0f, yaw + turn * 0.5f, 0f);

        speed = Mathf.Abs(velocity) * 3.6f;
        reversing = velocity < -0.5f;
        if (GetComponent<Rigidbody>()) GetComponent<Rigidbody>().velocity = transform.forward * velocity;
        if (speed >= 5f) stuckTime = 0f;
    }

    /// <summary>A car that has stood still for three seconds while it may drive is turned back
    /// onto its way, facing its next waypoint.</summary>
    public void ResetCar()
    {
        if (!canControl || speed >= 5f) return;
        stuckTime += Time.deltaTime;
        if (stuckTime < 3f) return;
        stuckTime = 0f;
        if (carAiScript.controlType == CarAiScript.ControlType.PlayreCar) carAiScript.SetUpRightRotationForPlayer();
        else carAiScript.SetUpRightRotation();
    }

    /// <summary>Slows the car while it scrapes along a wall or another car.</summary>
    public void SideWayBrakingSyatem()
    {
        velocity *= 0.98f;
    }

    /// <summary>Hands the car back to the player once the tutorial ends.</summary>
    public void OnInstruction()
    {
        canControl = true;
    }
}

/// <summary>An on-screen pedal: input is how far it is pressed, 0 to 1.</summary>
public class RCCUIController : MonoBehaviour
{
    public float input;
}

/// <summary>The dashboard canvas of the car-controller asset.</summary>
public class RCCDashboardInputs : MonoBehaviour { }

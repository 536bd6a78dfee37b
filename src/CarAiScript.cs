/*
 * Drives one race car per instance: it steers an AI car along one of two waypoint paths, or it
 * auto-accelerates the player's car, and it also keeps the race clock, the rank label, the
 * wrong-way indicator and the end-of-race results. Start loads both waypoint arrays. Each frame
 * while Globals.isRaceStart holds, Update routes by controlType, isPlayerAutoControl, isEliminated
 * and isRaceOverForCar to the navigation, sensor and timer methods. Trigger callbacks set
 * brake-zone flags and flip between the main path and the shortcut. At "EndLine" they count laps
 * and write results to Globals, DataStorage and PlayerPrefs before loading "RaceOverScene". Time
 * trials compare the finished time against the best stored under the PlayerPrefs keys "minutes",
 * "seconds" and "fraction".
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class CarAiScript : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start by every instance, so with several cars in a scene it refers to whichever
    /// car's Start ran last.
    /// </summary>
    public static CarAiScript instance;

    public GameObject cameraAnglesObject;
    #region ai Features
    /// <summary>
    /// Selects which branches of Update run for this car; the player-only displays and results need
    /// PlayreCar, and the waypoint steering and sensors need AiCar.
    /// </summary>
    public enum ControlType
    {
        PlayreCar,
        AiCar
    };

    /// <summary>
    /// Once true, Update skips navigation and timing and instead forces inputTorque to -1 every
    /// frame, even after Globals.isRaceStart is cleared.
    /// </summary>
    public bool isEliminated;

    public ControlType controlType;

    public GameObject timerLabel;
    /// <summary>
    /// Built by TimeCalculations as "mm:ss.fff" and copied into the finish lists,
    /// Globals.playerTimerData and the on-screen labels.
    /// </summary>
    public string timerString;
    /// <summary>
    /// Counts down in elimination rounds and up in all others; minutes, seconds and fraction are
    /// recomputed from it each timed frame.
    /// </summary>
    public float time;
    /// <summary>
    /// Seeded from DataStorage.GetTotalSeconds in Start and written back every timed frame, so the
    /// stored total keeps growing across races rather than restarting at zero.
    /// </summary>
    float raceTimer;

    int totalSeconds;

    public GameObject speedText;
    public GameObject rankText;
    public GameObject wrongwayIndicator;
    bool isWrongWay;
    /// <summary>
    /// Supplies the waypoints array, used by NavigateTowardsWaypointLeft and by the player when not
    /// on the shortcut; the second container supplies waypoints1 for the right-hand path and the
    /// shortcut.
    /// </summary>
    public GameObject waypointContainer;
    public GameObject waypointContainer1;

    public Transform[] waypoints;
    public Transform[] waypoints1;

    /// <summary>
    /// One index shared by whichever path is active; every advance wraps it back to 0 at the end of
    /// that path's array.
    /// </summary>
    public int currentWaypoint = 0;

    /// <summary>
    /// Never wraps, unlike currentWaypoint: it gates the rank display (more than 2) and the finish
    /// line (below 10 ignored, above 100 counted).
    /// </summary>
    public int totalWaypointPassed;
    public int completedLaps;

    public float inputSteer;
    public float inputTorque;
    bool isTimerOn = true;

    /// <summary>
    /// Inside a brake zone, dropping below this speed clears isBrakeZone and allows throttle again;
    /// at or above it, full brake is applied.
    /// </summary>
    public float brakeZoneSpeedLimit = 150.0f;
    public float brakeZoneSpeedMaxLimit = 100.0f;
    /// <summary>
    /// Set by entering a "BrakeTrigger"; isBrakeZone is also cleared by slowing below the limit,
    /// while isInBrakeZone is cleared only when leaving a trigger.
    /// </summary>
    public bool isBrakeZone;
    public bool isInBrakeZone;

    public float carSpeed;

    float minutes;
    float seconds;
    float fraction;

    /// <summary>
    /// Reset at the start of each Sensors call; flag counts the wall hits and avoidSensitivity adds
    /// -0.2 for each right-side hit and +0.2 for each left-side hit.
    /// </summary>
    public int flag;
    public float avoidSensitivity;
    /// <summary>
    /// Flipped each time the car leaves a "WaypointSwitch" trigger; while true, AutoAcceleration
    /// and GetPlayerWayDirection use waypoints1 instead of waypoints.
    /// </summary>
    private bool isShortcut = false;
    /// <summary>
    /// Ray geometry for Sensors: sensorLength is the forward reach, frontSensorStart is how far
    /// ahead the rays start, frontSensorSideDist is the sideways offset of the front corner rays,
    /// frontSensorAngle is their outward turn in degrees, and sidewaySensorLength is the reach of
    /// the pure sideways rays.
    /// </summary>
    public float sensorLength = 5.0f;
    public float frontSensorStart = 5.0f;
    public float frontSensorSideDist = 5.0f;
    public float frontSensorAngle = 30.0f;
    public float sidewaySensorLength = 5.0f;

    public bool boostNitro;
    public bool isCarBrakeOn = false;

    /// <summary>
    /// Read as a zero-based place (0 = first) and used as an index into Globals.timerStringPlayers
    /// and listForTimerText; RaceOverSetRank and LevelFaildTimeTrial turn it one-based before
    /// storing it.
    /// </summary>
    public int rankOfPlayer;
    /// <summary>
    /// Brake torque put on both rear wheel colliders whenever the front centre ray hits something.
    /// </summary>
    public float decreesSpeed = 50.0f;

    float distance;
    private Vector3 previousPosition;

    /// <summary>
    /// Set by AssignPlayerControl for pink-slip and time-trial starts; Update clears it once the
    /// player car reaches speed 45, after which the manual branch runs.
    /// </summary>
    public bool isPlayerAutoControl = false;

    public bool isRaceOverForCar;


    /// <summary>
    /// Chooses NavigateTowardsWaypointLeft (waypoints) when true and NavigateTowardsWaypointRight
    /// (waypoints1) when false; ChangeSideWay toggles it.
    /// </summary>
    public bool isLeftWay = true;

    public string firstLapTime;

    public TextMesh lapDetailObject;
    private RCCCarControllerV2 rccCarControllerV2;
    /// <summary>
    /// Each scan loop keeps the last index within range, so it ends as the highest-numbered nearby
    /// waypoint; if none is in range it keeps its old value.
    /// </summary>
    public int closestObjectDist;

    /// <summary>
    /// Set to closestObjectDist - 1 on every waypoint advance in AutoAcceleration, so it becomes -1
    /// when closestObjectDist is 0.
    /// </summary>
    public int lastClosestObjectDist;

    #endregion


    #region player features
    public GameObject CarDetail;
    public TextMesh eliminationMsgObject;
    #endregion
    /// <summary>
    /// Awake runs before every Start; in a time trial it preloads the stored best time into
    /// minutes, seconds and fraction, which last only until the first TimeCalculations recomputes
    /// them from time.
    /// </summary>
    private void Awake()
    {
        if (Globals.roundId == (int)ROUNDS.TIME_TRIAL)
        {
            GetLowestTimeForRace();
        }

        // Update and every navigation method dereference this, so the RCCCarControllerV2 must sit
        // on the same GameObject.
        rccCarControllerV2 = gameObject.GetComponent<RCCCarControllerV2>();
    }
    void Start()
    {
        instance = this;
        // Both containers must carry a WaypointScript; the arrays are taken once here, and later
        // index checks use their lengths.
        waypoints = waypointContainer.gameObject.GetComponent<WaypointScript>().pathPositions;
        waypoints1 = waypointContainer1.gameObject.GetComponent<WaypointScript>().pathPositions;
        // In pink-slip and time-trial rounds the player's car starts in auto-control, which Update
        // hands back to the player at speed 45.
        if (controlType == ControlType.PlayreCar)
        {
            if ((Globals.pinkSlipRound || Globals.TimeTrial))

            {
            	print("abc");
                AssignPlayerControl();

            }
        }
        if (controlType == ControlType.PlayreCar)
        {
            // Caps the player's controller at the stored maximum speed for the selected car; AI
            // cars keep whatever maxspeed the controller already has.
            rccCarControllerV2.maxspeed = DataStorage.GetCarMaxSpeed(DataStorage.GetUserSelectedCar());
        }
        // Resumes the running play-time total rather than starting at zero.
        raceTimer = DataStorage.GetTotalSeconds();
        // In cup rounds outside instruction mode the player's lap label shows only for lap races;
        // in every other round it is hidden, and in cup-round instruction mode it is left as it
        // is.
        if (Globals.roundId == (int)ROUNDS.CUP_ROUND)
        {
            if (!GameManager.instance.isInstrution)
            {
                if (controlType == ControlType.PlayreCar)
                {
                    if (Globals.lapRound)
                    {
                        lapDetailObject.gameObject.SetActive(true);
                    }
                    else
                    {
                        lapDetailObject.gameObject.SetActive(false);

                    }
                }
            }
        }
        else
        {
            if (controlType == ControlType.PlayreCar)
            {
                lapDetailObject.gameObject.SetActive(false);
            }

        }
    }
    void FixedUpdate()
    {

    }

    void Update()
    {


        // Copied before any branch so that the navigation and the speed label read this frame's
        // speed.
        carSpeed = rccCarControllerV2.speed;

        if (controlType == ControlType.PlayreCar)
        {
            // The handover check runs before the auto-control branch below, so on the frame speed
            // reaches 45 the manual branch already runs.
            if (rccCarControllerV2.speed >= 45)
            {
                if (isPlayerAutoControl)
                {
                    isPlayerAutoControl = false;
                    GamePlayUI.instance.pinkSlipLoadingPanel.SetActive(false);

                }
            }
        }


        // Only a PlayreCar does anything in this branch; here TimeCalculations runs before
        // AssignCurrentTimer, so the Globals copies get this frame's time.
        if (isPlayerAutoControl)
        {
            if (!isRaceOverForCar)
            {
                if (Globals.isRaceStart)
                {
                    if (controlType == ControlType.PlayreCar)
                    {

                        TimeCalculations();
                        AssignCurrentTimer();

                        AutoAcceleration();
                        DisplayPlayerRank();
                        speedText.GetComponent<TextMesh>().text = ((int)carSpeed).ToString();
                    }

                }

            }





        }
        else
        {


            // Manual branch: it needs a car that is not eliminated, not finished, and a race in
            // progress.
            if (isEliminated == false)
            {
                if (isRaceOverForCar == false)
                {
                    if (Globals.isRaceStart)
                    {
                        if (controlType == ControlType.AiCar)
                        {
                            // For AI cars AssignCurrentTimer runs before TimeCalculations, so the
                            // Globals copies lag by one frame.
                            AssignCurrentTimer();
                            TimeCalculations();
                            if (isLeftWay)
                            {
                                NavigateTowardsWaypointLeft();
                            }
                            else
                            {
                                NavigateTowardsWaypointRight();
                            }
                            // Sensors may overwrite inputSteer through AvoidSteer; skipping it
                            // while reversing keeps the reverse steer set by the navigation
                            // method.
                            if (!rccCarControllerV2.reversing)
                            {
                                Sensors();


                            }
                        }

                        if (controlType == ControlType.PlayreCar)
                        {

                            // The player's car in manual mode gets throttle handling from
                            // AutoAcceleration but steers itself; AutoAcceleration never sets
                            // inputSteer.
                            AutoAcceleration();
                            TimeCalculations();
                            AssignCurrentTimer();
                        }

                    }

                }

            }

        }
        // Runs after both branches and does not depend on Globals.isRaceStart, so an eliminated
        // car keeps braking until it is disabled.
        if (isEliminated)
        {
            if (controlType == ControlType.PlayreCar)
            {
                DisplayPlayerRank();
                speedText.GetComponent<TextMesh>().text = ((int)carSpeed).ToString();
                inputTorque = -1.0f;
            }

            if (controlType == ControlType.AiCar)
            {
                inputTorque = -1.0f;
            }
        }

    }



    /// <summary>
    /// Does nothing in instruction mode. Until more than two waypoints are passed, the player is
    /// shown in last place. Example with 6 cars and rankOfPlayer 1 in a knock-out round: "2/6";
    /// other rounds show "2" plus Utility.GetDigitFollow's suffix.
    /// </summary>
    void DisplayPlayerRank()
    {
        if (GameManager.instance.isInstrution)
        {
            return;
        }
        if (totalWaypointPassed > 2)
        {
            if (Globals.roundId == (int)ROUNDS.KNOCK_OUT)
            {
                rankText.GetComponent<TextMesh>().text = (rankOfPlayer + 1).ToString() + "/" + AICarManager.instance.rankManager.Count.ToString();
            }
            else
            {
                rankText.GetComponent<TextMesh>().text = ((rankOfPlayer + 1).ToString()) + Utility.GetDigitFollow((rankOfPlayer + 1));
            }
        }
        else
        {
            if (Globals.roundId == (int)ROUNDS.KNOCK_OUT)
            {
                rankText.GetComponent<TextMesh>().text = AICarManager.instance.rankManager.Count.ToString() + "/" + AICarManager.instance.rankManager.Count.ToString();
            }
            else
            {
                rankText.GetComponent<TextMesh>().text = ((AICarManager.instance.rankManager.Count).ToString()) + Utility.GetDigitFollow(AICarManager.instance.rankManager.Count);
            }

        }


    }


    /// <summary>
    /// The target is moved to the car's own height before it is turned into local space, so
    /// relative.x is the sideways offset and relative.z the forward offset on flat ground.
    /// </summary>
    void NavigateTowardsWaypointLeft()
    {
        Vector3 relative = transform.InverseTransformPoint(new Vector3(waypoints[currentWaypoint].position.x, transform.position.y, waypoints[currentWaypoint].position.z));
        if (!rccCarControllerV2.reversing)
        {
            if (rccCarControllerV2.speed > 5)
            {
                // Steering is twice the sine of the bearing to the target: a waypoint 45° to the
                // right gives 2 × 0.707 ≈ 1.41. Below speed 5 the previous steer value is kept.
                inputSteer = Mathf.Clamp(relative.x * 2 / relative.magnitude, -5, 5);
            }
        }
        else
        {
            // Clamping the constant leaves -1, so reversing always steers fully one way.
            inputSteer = Mathf.Clamp(-1.0f, -2, 2);
        }


        if (isRaceOverForCar)
        {
            inputTorque = -0.5f;
        }
        else
        {
            // A car going slower than 10 is reset through the controller and given full throttle
            // on every such frame.
            if (carSpeed < 10)
            {
                rccCarControllerV2.ResetCar();
                inputTorque = 1.0f;
            }
        }

        // In a brake zone, once speed falls below the limit the flag is cleared and the throttle
        // becomes relative.z / magnitude (the cosine of the bearing, 1 straight ahead). While
        // steer is 0.7 or more, inputTorque keeps its previous value.
        if (isBrakeZone)
        {
            if (rccCarControllerV2.speed < brakeZoneSpeedLimit)
            {
                isBrakeZone = false;
            }
            if (rccCarControllerV2.speed < brakeZoneSpeedLimit)
            {
                if (Mathf.Abs(inputSteer) < 0.7f)
                {
                    inputTorque = relative.z / relative.magnitude;
                }
            }
            else
            {
                inputTorque = -1.0f;
            }

        }

        else
        {

            // Outside brake zones the same cosine throttle applies below maxspeed; at or above
            // maxspeed the throttle is cut to 0.
            if (rccCarControllerV2.speed < rccCarControllerV2.maxspeed)
            {
                if (Mathf.Abs(inputSteer) < 0.7f)
                {
                    inputTorque = relative.z / relative.magnitude;
                }

            }
            else
            {
                inputTorque = 0.0f;
            }
        }

        // A waypoint counts as reached within 20 units; totalWaypointPassed keeps growing while
        // currentWaypoint wraps.
        if (relative.magnitude < 20)
        {
            currentWaypoint++;
            totalWaypointPassed++;

            if (currentWaypoint >= waypoints.Length)
            {
                currentWaypoint = 0;

            }
        }

        // Scans the whole path every frame; this costs one distance check per waypoint.
        for (int i = 0; i < waypoints.Length; i++)
        {
            if (Vector3.Distance(this.transform.position, waypoints[i].transform.position) < 20f)
            {
                closestObjectDist = i;
            }
        }


    }

    /// <summary>
    /// Same steering, throttle and advance rules as NavigateTowardsWaypointLeft, applied to
    /// waypoints1 with the same shared currentWaypoint.
    /// </summary>
    void NavigateTowardsWaypointRight()
    {
        Vector3 relative = transform.InverseTransformPoint(new Vector3(waypoints1[currentWaypoint].position.x, transform.position.y, waypoints1[currentWaypoint].position.z));
        if (!rccCarControllerV2.reversing)
        {
            if (rccCarControllerV2.speed > 5)
            {
                inputSteer = Mathf.Clamp(relative.x * 2 / relative.magnitude, -5, 5);
            }
        }
        else
        {
            inputSteer = Mathf.Clamp(-1.0f, -2, 2);
        }


        if (isRaceOverForCar)
        {
            inputTorque = -0.5f;
        }
        else
        {
            if (carSpeed < 10)
            {
                rccCarControllerV2.ResetCar();
                inputTorque = 1.0f;
            }
        }

        if (isBrakeZone)
        {
            if (rccCarControllerV2.speed < brakeZoneSpeedLimit)
            {
                isBrakeZone = false;
            }
            if (rccCarControllerV2.speed < brakeZoneSpeedLimit)
            {

                if (Mathf.Abs(inputSteer) < 0.7f)
                {
                    inputTorque = relative.z / relative.magnitude;
                }
            }
            else
            {
                inputTorque = -1.0f;
            }

        }

        else
        {

            if (rccCarControllerV2.speed < rccCarControllerV2.maxspeed)
            {
                if (Mathf.Abs(inputSteer) < 0.7f)
                {
                    inputTorque = relative.z / relative.magnitude;
                }

            }
            else
            {
                inputTorque = 0.0f;
            }
        }

        if (relative.magnitude < 20)
        {
            currentWaypoint++;
            totalWaypointPassed++;

            if (currentWaypoint >= waypoints1.Length)
            {
                currentWaypoint = 0;
            }

        }

        for (int i = 0; i < waypoints1.Length; i++)
        {
            if (Vector3.Distance(this.transform.position, waypoints1[i].transform.position) < 20f)
            {
                closestObjectDist = i;
            }
        }
    }

    /// <summary>
    /// Player throttle logic: a non-zero brake-pedal input always wins and becomes negative torque
    /// of the same size. Otherwise throttle is all-or-nothing, depending on speed and how hard the
    /// car is steering. It also refreshes the rank and speed labels.
    /// </summary>
    void AutoAcceleration()
    {

        DisplayPlayerRank();
        speedText.GetComponent<TextMesh>().text = ((int)carSpeed).ToString();
        if (isRaceOverForCar)
        {

            // This -0.5 lasts only if none of the branches below assigns inputTorque in the same
            // call.
            inputTorque = -0.5f;
        }

        if (isShortcut)
        {
            // The index carries over from the main path; past the shortcut's end it starts again.
            if (currentWaypoint >= waypoints1.Length)
            {
                currentWaypoint = 0;
            }
            // Here relative is used only to decide when the waypoint is reached, because the
            // player steers by hand.
            Vector3 relative = transform.InverseTransformPoint(new Vector3(waypoints1[currentWaypoint].position.x, transform.position.y, waypoints1[currentWaypoint].position.z));

            // Inside a brake zone full throttle needs steer below 0.4; outside one the threshold
            // is 0.5.
            if (isBrakeZone)
            {
                if (rccCarControllerV2.brakePedalUI.input == 0)
                {
                    if (rccCarControllerV2.speed < brakeZoneSpeedLimit)
                    {
                        isBrakeZone = false;
                    }
                    if (rccCarControllerV2.speed < brakeZoneSpeedLimit)
                    {
                        if (Mathf.Abs(inputSteer) < 0.4f)
                        {
                            inputTorque = 1.0f;
                        }
                        else
                        {
                            inputTorque = 0.0f;
                        }
                    }
                    else
                    {
                        inputTorque = -1.0f;
                    }
                }
                else
                {
                    inputTorque = -rccCarControllerV2.brakePedalUI.input;
                }

            }

            else
            {
                // On the shortcut, steer of 0.5 or more leaves inputTorque unchanged from the last
                // frame, whereas the main-path branch below sets it to 0.
                if (rccCarControllerV2.brakePedalUI.input == 0)
                {
                    if (rccCarControllerV2.speed < rccCarControllerV2.maxspeed)
                    {
                        if (Mathf.Abs(inputSteer) < 0.5f)
                        {
                            inputTorque = 1.0f;
                        }
                    }
                    else
                    {
                        inputTorque = 0.0f;
                    }
                }
                else
                {
                    inputTorque = -rccCarControllerV2.brakePedalUI.input;
                }
            }

            // The player's reach radius is 40 units, twice the AI's 20.
            if (relative.magnitude < 40)
            {
                currentWaypoint++;
                totalWaypointPassed++;
                lastClosestObjectDist = closestObjectDist - 1;
                if (currentWaypoint >= waypoints1.Length)
                {
                    currentWaypoint = 0;
                }
            }

            // The nearby-waypoint scan on the shortcut uses 30 units, and the main-path scan uses
            // 20.
            for (int i = 0; i < waypoints1.Length; i++)
            {
                if (Vector3.Distance(this.transform.position, waypoints1[i].transform.position) < 30f)
                {
                    closestObjectDist = i;
                }
            }
        }
        else
        {
            Vector3 relative = transform.InverseTransformPoint(new Vector3(waypoints[currentWaypoint].position.x, transform.position.y, waypoints[currentWaypoint].position.z));

            if (isBrakeZone)
            {
                if (rccCarControllerV2.brakePedalUI.input == 0)
                {
                    if (rccCarControllerV2.speed < brakeZoneSpeedLimit)
                    {
                        isBrakeZone = false;
                    }
                    if (rccCarControllerV2.speed < brakeZoneSpeedLimit)
                    {
                        if (Mathf.Abs(inputSteer) < 0.4f)
                        {
                            inputTorque = 1.0f;
                        }
                        else
                        {
                            inputTorque = 0.0f;
                        }
                    }
                    else
                    {
                        inputTorque = -1.0f;
                    }
                }
                else
                {
                    inputTorque = -rccCarControllerV2.brakePedalUI.input;
                }

            }

            else
            {
                if (rccCarControllerV2.brakePedalUI.input == 0)
                {
                    if (rccCarControllerV2.speed < rccCarControllerV2.maxspeed)
                    {
                        if (Mathf.Abs(inputSteer) < 0.5f)
                        {
                            inputTorque = 1.0f;
                        }
                        else
                        {
                            inputTorque = 0.0f;
                        }
                    }
                    else
                    {
                        inputTorque = 0.0f;
                    }
                }
                else
                {
                    inputTorque = -rccCarControllerV2.brakePedalUI.input;
                }
            }

            if (relative.magnitude < 40)
            {
                currentWaypoint++;
                totalWaypointPassed++;
                lastClosestObjectDist = closestObjectDist - 1;
                if (currentWaypoint >= waypoints.Length)
                {
                    currentWaypoint = 0;
                }
            }


            for (int i = 0; i < waypoints.Length; i++)
            {
                if (Vector3.Distance(this.transform.position, waypoints[i].transform.position) < 20f)
                {
                    closestObjectDist = i;
                }
            }

        }
        // Runs after closestObjectDist is refreshed, so the direction check uses this frame's
        // nearest waypoint.
        GetPlayerWayDirection();
    }

    void OnCollisionEnetr(Collision Other)
    {
    }

    void OnTriggerStay(Collider Other)
    {

    }

    /// <summary>
    /// Both car types get the same brake-zone flags from a "BrakeTrigger".
    /// </summary>
    void OnTriggerEnter(Collider Other)
    {
        #region AI Navigation Logic.

        if (Other.transform.gameObject.tag == "BrakeTrigger")
        {
            if (controlType == ControlType.AiCar)
            {
                isBrakeZone = true;
                isInBrakeZone = true;
            }
            if (controlType == ControlType.PlayreCar)
            {
                isBrakeZone = true;
                isInBrakeZone = true;
            }
        }

        #endregion

    }

    void OnTriggerExit(Collider Other)
    {
        #region AI Navigation Logic.
        // Leaving any trigger clears both brake flags, whatever its tag.
        isBrakeZone = false;
        isInBrakeZone = false;

        // Each exit flips the flag, so the shortcut is entered at one switch and left at the next.
        if (Other.transform.gameObject.tag == "WaypointSwitch")
        {
            if (isShortcut)
            {
                isShortcut = false;
            }
            else
            {
                isShortcut = true;
            }
        }

        // Leaving the instruction course's end line stops the race, marks the player name as set
        // and loads "Car_UI_New".
        if (Other.transform.gameObject.tag == "InsEndLine")
        {
            Globals.isRaceStart = false;
            DataStorage.SetIsPlayerNameSet(true);
            Application.LoadLevel("Car_UI_New");
        }
        #endregion
        #region Player Effects.

        // Crossings with fewer than 10 waypoints passed are ignored. From 10 to 100, only the
        // gameplay time is copied to Globals and no lap is counted.
        if (Other.transform.gameObject.tag == "EndLine")
        {
            if (totalWaypointPassed < 10)
                return;
            // The first finisher replaces the list with six empty slots, and each finisher then
            // writes at its own rank index, so ranks 0 to 5 fit.
            if (rankOfPlayer == 0)
            {
                Globals.timerStringPlayers = new List<string>() { null, null, null, null, null, null };
            }
            Globals.minutesGameplay = minutes;
            Globals.secondsGameplay = seconds;
            Globals.fractionGameplay = fraction;
            if (totalWaypointPassed > 100)
            {
                Globals.timerStringPlayers[rankOfPlayer] = timerString;

                // A car flagged as going the wrong way gets no lap and no result from this
                // crossing.
                if (!isWrongWay)
                {
                    completedLaps++;
                    if (Globals.isRaceStart)
                    {
                        if (gameObject.tag == "Player")
                        {
                            CarServiceDamageRounds();

                            AICarManager.instance.listForTimerText[rankOfPlayer].gameObject.GetComponent<Text>().text = timerString;

                            // Fills times for every place behind the player. It builds "00:mm:ss"
                            // from the player's time, parses it with SystemTimeUtility, adds 2 × i
                            // seconds, and shows that minute and second with fraction + 2 × i.
                            // Example: fraction 437 gives 439 at i = 1 and 441 at i = 2.
                            for (int i = (rankOfPlayer + 1); i < AICarManager.instance.rankManager.Count; i++)
                            {
                                string playerTimeText = string.Format("{0:00}:{1:00}:{2:00}", 0, minutes, (int)seconds);
                                float rankFraction = fraction + (i * 2);
                                DateTime rankTime = SystemTimeUtility.GetDateFromString(playerTimeText);
                                rankTime = rankTime.AddSeconds(i * 2);
                                AICarManager.instance.listForTimerText[i].gameObject.GetComponent<Text>().text = string.Format("{0:00}:{1:00}.{2:000}", rankTime.Minute, rankTime.Second, rankFraction);
                            }

                            // In a cup lap race the race ends when completedLaps equals
                            // Globals.noOfLaps; otherwise the lap label is set to "Lap 2/2".
                            // Non-lap cup races and other rounds end at the first counted
                            // crossing.
                            if (Globals.cupRound)
                            {
                                if (Globals.lapRound)
                                {

                                    if (Globals.noOfLaps == completedLaps)
                                    {
                                        if (Globals.isRaceStart)
                                        {
                                            isRaceOverForCar = true;
                                            Globals.cupRound = false;
                                            isTimerOn = false;

                                            RaceOverSetRank();
                                        }

                                        Globals.isRaceStart = false;

                                    }
                                    else
                                    {
                                        lapDetailObject.text = "Lap 2/2";
                                    }

                                }
                                else
                                {
                                    
                                    SetRaceOverInCupRound();
                                    Globals.cupRound = false;

                                }
                            }
                            else
                            {
                                SetRaceOverInCupRound();

                            }
                            // A time trial goes straight to the results scene with the integer
                            // minutes and seconds.
                            if (Globals.roundId == (int)ROUNDS.TIME_TRIAL)
                            {
                                ChackTimeTrialResults();

                            }
                            if (Globals.pinkSlipRound)
                            {
                                // The pink slip is won only when the first entry in rankManager is
                                // the player's car.
                                if (AICarManager.instance.rankManager[0].gameObject.tag == "Player")
                                {
                                    GamePlayUI.instance.winLoseText.gameObject.GetComponent<Text>().text = "You Win Race";

                                    print("pinkslip completed");

                                    LevelController.instance.OnLevelCompletionLockUnlock();

                                }
                                else
                                {
                              

                                    GamePlayUI.instance.winLoseText.gameObject.GetComponent<Text>().text = "You Lose Race";
                                    print("pinkslip faild");
                                }
                            }
                            if (Globals.trialRound)
                            {
                                Globals.trialRound = false;
                                int carId = DataStorage.GetUserSelectedCar();
                                // The trial round takes 10 off the service percentage. At 0 it
                                // drops to -10, is reset to 0 and plays the damage effect again.
                                if (DataStorage.GetCarServicePer(carId) >= 0)
                                {
                                    DataStorage.SetCarServicePer(carId, DataStorage.GetCarServicePer(carId) - 10);
                                    if (DataStorage.GetCarServicePer(carId) <= 0)
                                    {
                                        DataStorage.SetCarServicePer(carId, 0);
                                        AICarManager.instance.ServiceCarDamageEffect();
                                    }
                                }
                            }

                        }
                        // Outside time trials, AI finishers record their time through CheckForAI
                        // (in lap races only on the last lap), and non-lap rounds go to
                        // RaceOverSetRank, which acts only for the player.
                        if (Globals.roundId != (int)ROUNDS.TIME_TRIAL)
                        {
                            if (Globals.cupRound)
                            {
                                if (Globals.lapRound)
                                {

                                    if (Globals.noOfLaps == completedLaps)
                                    {
                                        CheckForAI();

                                    }


                                }
                                else
                                {
                                    CheckForAI();
                                }
                            }
                            else
                            {
                                CheckForAI();
                            }
                            if (!Globals.lapRound)
                            {
                                RaceOverSetRank();
                            }
                        }

                    }


                }


            }



        }

        #endregion
    }


    /// <summary>
    /// Marks this car finished and stops its timer only while the race is running; it always clears
    /// the global isRaceStart, which halts the race branch of every car's Update.
    /// </summary>
    void SetRaceOverInCupRound()
    {
        if (Globals.isRaceStart)
        {
            isRaceOverForCar = true;
            Globals.cupRound = false;
            isTimerOn = false;
        }

        Globals.isRaceStart = false;
    }
    /// <summary>
    /// An AI car finishing during a race writes its time into the finish list at its rank and stops
    /// racing.
    /// </summary>
    void CheckForAI()
    {
        if (gameObject.tag == "AI")
        {
            if (Globals.isRaceStart)
            {
                AICarManager.instance.listForTimerText[rankOfPlayer].gameObject.GetComponent<Text>().text = timerString;

                isRaceOverForCar = true;
            }

        }
    }

    /// <summary>
    /// Stops the elimination music for any car; for the player it makes the rank one-based, keeps
    /// the lower (better) stored rank for this track, round and level, and adds one trophy of that
    /// rank. Example: rankOfPlayer 0 becomes 1 and replaces a stored 3. It saves play time unless
    /// it is an elimination round, then loads "RaceOverScene".
    /// </summary>
    public void RaceOverSetRank()
    {
        SoundManager.instance.StopEliminationMusic();
        if (gameObject.tag == "Player")
        {

            rankOfPlayer = rankOfPlayer + 1;

            int pastRank = DataStorage.GetUserRank((CITIES)DataStorage.GetCurrentTrack(), (ROUNDS)Globals.roundId, Globals.levelId);

            if (rankOfPlayer < pastRank)
            {
                DataStorage.SetUserRank((CITIES)DataStorage.GetCurrentTrack(), (ROUNDS)Globals.roundId, Globals.levelId, rankOfPlayer);
            }
            DataStorage.SetUserTrophy((TROPHY)rankOfPlayer, DataStorage.GetUserTrophy((TROPHY)rankOfPlayer) + 1);
            Globals.currentUserRank = rankOfPlayer;
            if (!Globals.eliminationRound)
            {
                SaveTotalTime();
                Globals.playerTimerData = timerString;

            }
            Application.LoadLevel("RaceOverScene");


        }
    }

    /// <summary>
    /// The amount taken off comes from Utility.GetNearByRandom(per). A car already at 0 only plays
    /// the damage effect; otherwise the amount is subtracted with a floor of 0, so service 15
    /// against a cut of 20 ends at 0 and triggers the effect.
    /// </summary>
    void DecreseServicePer(int per)
    {
        int carId = DataStorage.GetUserSelectedCar();
        int percent =Utility.GetNearByRandom(per);
        if (DataStorage.GetCarServicePer(carId) == 0)
        {
            AICarManager.instance.ServiceCarDamageEffect();
        }
        else
        {
            float servicePer = DataStorage.GetCarServicePer(carId);
            if (servicePer >= percent)
            {
                DataStorage.SetCarServicePer(carId, servicePer - percent);
            }
            else
            {
                DataStorage.SetCarServicePer(carId, 0);
                AICarManager.instance.ServiceCarDamageEffect();
            }
        }
    }

    /// <summary>
    /// Cup rounds unlock the next level when the player is first and take about 20; time trials
    /// take about 10; pink slips take about 20. The flags are checked separately, so more than one
    /// cut can apply.
    /// </summary>
    void CarServiceDamageRounds()
    {
        int carId = DataStorage.GetUserSelectedCar();
        if (Globals.cupRound)
        {
            if (AICarManager.instance.rankManager[0].gameObject.tag == "Player")
            {
                LevelController.instance.OnLevelCompletionLockUnlock();

            }
            DecreseServicePer(20);
        }
        if (Globals.TimeTrial)
        {
            DecreseServicePer(10);
        }

        if (Globals.pinkSlipRound)
        {
                DecreseServicePer(20);
        }



    }








    #region AI Methods



    void Sensors()
    {

        flag = 0;
        avoidSensitivity = 0.0f;
        Vector3 sensorStartPos;
        RaycastHit hit;
        hit = new RaycastHit();

        // Positive angles about transform.up turn forward to the right, so with 30 these are the
        // forward direction turned 30° right and 30° left.
        Vector3 rightSensorPos = Quaternion.AngleAxis(frontSensorAngle, transform.up) * transform.forward;
        Vector3 leftSensorPos = Quaternion.AngleAxis(-frontSensorAngle, transform.up) * transform.forward;
        // front center sensor
        sensorStartPos = transform.position;
        sensorStartPos += transform.forward * frontSensorStart;

        // The centre ray starts frontSensorStart units ahead of the car's pivot, and any hit
        // within sensorLength puts decreesSpeed brake torque on both rear wheels.
        if (Physics.Raycast(sensorStartPos, transform.forward, out   hit, sensorLength))
        {
            if (hit.collider != null)
            {


                rccCarControllerV2.RearLeftWheelCollider.brakeTorque = decreesSpeed;
                rccCarControllerV2.RearRightWheelCollider.brakeTorque = decreesSpeed;



                Debug.DrawLine(sensorStartPos, hit.point, Color.red);
            }
            else
            {
                rccCarControllerV2.RearLeftWheelCollider.brakeTorque = 0.0f;
                rccCarControllerV2.RearRightWheelCollider.brakeTorque = 0.0f;
            }
        }


        // A second, 3-unit centre ray calls the controller's sideways braking only when the thing
        // directly ahead belongs to an AI-tagged car.
        if (Physics.Raycast(sensorStartPos, transform.forward, out   hit, 3f))
        {

            // The collider's third ancestor is what gets checked; a collider with fewer than three
            // parents has none, and counts as no car.
            if (hit.collider.transform.parent?.parent?.parent?.gameObject.CompareTag("AI") == true)
            {
                if (hit.collider != null)
                {
                    print("left forward" + hit.collider.transform.parent.parent.parent.gameObject.name);
                    rccCarControllerV2.SideWayBrakingSyatem();
                }
            }
        }

        // right front sensor
        sensorStartPos += transform.right * frontSensorSideDist;
        if (Physics.Raycast(sensorStartPos, transform.forward, out  hit, sensorLength))
        {
            Debug.DrawLine(sensorStartPos, hit.point, Color.red);

            // Wall checks read the tag of the collider's third ancestor, so a wall collider must
            // sit three levels below the object tagged "SideWalls"; one nested less deep is no
            // wall. The angled ray below is cast only when this straight ray hits nothing at all.
            if (hit.collider.transform.parent?.parent?.parent?.gameObject.CompareTag("SideWalls") == true)
            {


                rccCarControllerV2.SideWayBrakingSyatem();
                flag++;
                avoidSensitivity -= 0.2f;

            }

        }

        // right angle  sensor
        else if (Physics.Raycast(sensorStartPos, rightSensorPos, out hit, sensorLength))
        {

            // The angled ray starts from the same right-front point, turned frontSensorAngle
            // degrees outward.
            if (hit.collider.transform.parent?.parent?.parent?.gameObject.CompareTag("SideWalls") == true)
            {


                rccCarControllerV2.SideWayBrakingSyatem();
                flag++;
                avoidSensitivity -= 0.2f;

            }
        }

        // right side sensor
        if (Physics.Raycast(transform.position, transform.right, out hit, sidewaySensorLength))
        {

            // The sideways ray starts at the car's pivot, is cast along transform.right for
            // sidewaySensorLength, and adds a third possible right-side hit.
            if (hit.collider.transform.parent?.parent?.parent?.gameObject.CompareTag("SideWalls") == true)
            {


                rccCarControllerV2.SideWayBrakingSyatem();
                flag++;
                avoidSensitivity -= 0.2f;


            }

        }


        //// left sensor

        sensorStartPos = transform.position;
        // The start point is rebuilt from the pivot because sensorStartPos was already shifted
        // right; the left rays mirror the right ones.
        sensorStartPos += transform.forward * frontSensorStart;
        sensorStartPos -= transform.right * frontSensorSideDist;
        // left front sensor
        if (Physics.Raycast(sensorStartPos, transform.forward, out hit, sensorLength))
        {

            // Left-side wall hits push avoidSensitivity positive, the opposite sign to the right
            // side.
            if (hit.collider.transform.parent?.parent?.parent?.gameObject.CompareTag("SideWalls") == true)
            {


                rccCarControllerV2.SideWayBrakingSyatem();
                flag++;
                avoidSensitivity += 0.2f;
            }

        }
        // left angle sensor 
        else if (Physics.Raycast(sensorStartPos, leftSensorPos, out hit, sensorLength))
        {

            if (hit.collider.transform.parent?.parent?.parent?.gameObject.CompareTag("SideWalls") == true)
            {


                rccCarControllerV2.SideWayBrakingSyatem();
                flag++;
                avoidSensitivity += 0.2f;

            }
        }


        // left side sensor
        if (Physics.Raycast(transform.position, -transform.right, out hit, sidewaySensorLength))
        {

            if (hit.collider.transform.parent?.parent?.parent?.gameObject.CompareTag("SideWalls") == true)
            {


                rccCarControllerV2.SideWayBrakingSyatem();
                flag++;
                avoidSensitivity += 0.2f;
            }

        }



        // Steering is changed only after at least one wall hit. Equal hits on both sides cancel,
        // so two right hits and one left give -0.2.
        if (flag != 0)
        {
            AvoidSteer(avoidSensitivity);
        }


    }
    /// <summary>
    /// Eases from the controller's current steer input toward 25 × Sensitivity at a rate of
    /// Time.deltaTime. Example: -0.4 aims at -10, and one 0.02 s step from 0 gives -0.2.
    /// </summary>
    private void AvoidSteer(float Sensitivity)
    {
        inputSteer = Mathf.Lerp(rccCarControllerV2.steerInput, 25.0f * Sensitivity, Time.deltaTime);
    }

    void AutoReverce()
    {
        rccCarControllerV2.reversing = true;
    }

    void AutoReverceFalse()
    {
        rccCarControllerV2.reversing = false;


    }

    /// <summary>
    /// Slerp's factor is clamped to 1, so the car snaps to face its current waypoint at once. The
    /// look vector keeps the height difference, so the car can pitch as well.
    /// </summary>
    public void SetUpRightRotation()
    {


        if (isLeftWay)
        {
            Vector3 waypoint = waypoints[currentWaypoint].transform.position - transform.position;
            Quaternion rotation = Quaternion.LookRotation(waypoint);
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, 2f);
        }
        else
        {
            Vector3 waypoint = waypoints1[currentWaypoint].transform.position - transform.position;
            Quaternion rotation = Quaternion.LookRotation(waypoint);
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, 2f);
        }

    }

    public void SetUpRightRotationForPlayer()
    {


        // Uses the waypoint after the nearest one on the main path; the modulo wraps the last
        // index to 0.
        Vector3 waypoint = waypoints[(closestObjectDist + 1) % waypoints.Length].transform.position - transform.position;
        Quaternion rotation = Quaternion.LookRotation(waypoint);
        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, 2f);

    }

    /// <summary>
    /// Only draws the centre ray for debugging and resets flag and avoidSensitivity; it changes no
    /// steering or throttle.
    /// </summary>
    void SensorsForPlayer()
    {

        flag = 0;
        avoidSensitivity = 0.0f;
        Vector3 sensorStartPos;
        RaycastHit hit;
        hit = new RaycastHit();

        Vector3 rightSensorPos = Quaternion.AngleAxis(frontSensorAngle, transform.up) * transform.forward;
        Vector3 leftSensorPos = Quaternion.AngleAxis(-frontSensorAngle, transform.up) * transform.forward;
        // front center sensor
        sensorStartPos = transform.position;
        sensorStartPos += transform.forward * frontSensorStart;

        if (Physics.Raycast(sensorStartPos, transform.forward, out hit, sensorLength))
        {


            Debug.DrawLine(sensorStartPos, hit.point, Color.red);
            if (hit.collider != null)
            {
                Debug.DrawLine(sensorStartPos, hit.point, Color.red);


            }
        }
    }
    #endregion


    /// <summary>
    /// The next Update uses the other path with the same currentWaypoint value.
    /// </summary>
    public void ChangeSideWay()
    {
        if (isLeftWay)
        {
            isLeftWay = false;
        }
        else
        {

            isLeftWay = true;
        }
    }


    public void GetPlayerWayDirection()
    {
        // The waypoint's own forward axis marks the track direction, on the path closestObjectDist
        // was found on. A positive dot product means the car faces the right way, so it is flagged
        // only when reversing above 31. Facing backwards is flagged above 45.
        float product = Vector3.Dot((isShortcut ? waypoints1 : waypoints)[closestObjectDist].transform.forward, transform.forward);
        if (product > 0)
        {
            SetWrongWay((rccCarControllerV2.reversing && rccCarControllerV2.speed > 31));
        }
        else
        {
            SetWrongWay((rccCarControllerV2.speed > 45));
        }
    }

    /// <summary>
    /// isWrongWay also blocks lap counting at the finish line, not just the indicator.
    /// </summary>
    void SetWrongWay(bool state)
    {
        wrongwayIndicator.SetActive(state);
        isWrongWay = state;
    }

    public void ActivateCarDetail()
    {
        CarDetail.SetActive(true);
    }

    #region Timer Logic
    /// <summary>
    /// raceTimer accumulates whenever the timer is on. In elimination rounds the countdown stops
    /// updating once time reaches 0, so the labels freeze at their last value.
    /// </summary>
    void TimeCalculations()
    {
        if (isTimerOn)
        {
            raceTimer += Time.deltaTime;
            DataStorage.UpdateTotalSeconds(raceTimer);
            if (Globals.eliminationRound)
            {
                if (time > 0)
                {
                    time -= Time.deltaTime;
                    // Counting down: time = 65.437 gives minutes 1, seconds 5.437 and fraction
                    // 437, the thousandths shown with three digits.
                    minutes = Mathf.Floor(time / 60);
                    seconds = time % 60;
                    fraction = Mathf.Floor((time * 1000) % 1000);
                    // The last countdown step can take time just below zero, which makes fraction
                    // negative; it is shown as 000 instead.
                    if (fraction < 0)
                    {
                        fraction = 0;
                    }
                    timerString = string.Format("{0:00}:{1:00}.{2:000}", minutes, (int)seconds, fraction);


                    // Only the player's car writes its labels; the blinking warning is skipped
                    // while the game is paused.
                    if (gameObject.tag == "Player")
                    {
                        timerLabel.GetComponent<TextMesh>().text = timerString;
                        if (Globals.TimeTrial)
                        {
                            GamePlayUI.instance.currentTimer.GetComponent<Text>().text = timerString;

                        }
                        if (!Globals.isPause)
                        {
                            DisplayBlinkingTimer();

                        }

                    }
                }
            }
            else
            {
                time += Time.deltaTime;

                // Counting up: time = 125.5 gives minutes 2, seconds 5.5 and fraction 500.
                minutes = Mathf.Floor(time / 60);
                seconds = time % 60;
                fraction = Mathf.Floor((time * 1000) % 1000);
                timerString = string.Format("{0:00}:{1:00}.{2:000}", minutes, (int)seconds, fraction);


                if (gameObject.tag == "Player")
                {
                    timerLabel.GetComponent<TextMesh>().text = timerString;
                    if (Globals.TimeTrial)
                    {
                        GamePlayUI.instance.currentTimer.GetComponent<Text>().text = timerString;

                    }
                }


            }
        }
    }

    /// <summary>
    /// PlayerPrefs.GetFloat returns 0 for a missing key, so with no stored record all three targets
    /// are 0.
    /// </summary>
    public void GetLowestTimeForRace()
    {
        Globals.minutesTarget = PlayerPrefs.GetFloat("minutes");
        Globals.secondsTarget = PlayerPrefs.GetFloat("seconds");
        Globals.fractionTarget = PlayerPrefs.GetFloat("fraction");
        minutes = Globals.minutesTarget;
        seconds = Globals.secondsTarget;
        fraction = Globals.fractionTarget;
    }

    /// <summary>
    /// A stored value greater than the current one means the current run was faster. Seconds keeps
    /// its fractional part, so stored 5.4 against current 5.3 is already a win on seconds, and
    /// fraction is compared only when seconds match exactly.
    /// </summary>
    public void SetTargetTimeForRace()
    {
        if (PlayerPrefs.GetFloat("minutes") > minutes)
        {
            SetTimePreference();
            GamePlayUI.instance.SetWinLossText("You Win", true, true);
            // Goes on to unlock and rank only if winAndLoseTimerText reads "You Win" after
            // SetWinLossText.
            if (GamePlayUI.instance.winAndLoseTimerText.text == "You Win")
            {
                LevelController.instance.OnLevelCompletionLockUnlock();
                RaceOverSetRank();
            }


        }
        else
        {
            if (PlayerPrefs.GetFloat("minutes") == minutes)
            {
                if (PlayerPrefs.GetFloat("seconds") > seconds)
                {
                    SetTimePreference();
                    LevelController.instance.OnLevelCompletionLockUnlock();

                    GamePlayUI.instance.SetWinLossText("You Win", true, true);
                }

                else
                {
                    if (PlayerPrefs.GetFloat("seconds") == seconds)
                    {
                        if (PlayerPrefs.GetFloat("fraction") > fraction)
                        {
                            SetTimePreference();
                            LevelController.instance.OnLevelCompletionLockUnlock();
                            GamePlayUI.instance.SetWinLossText("You Win", true, true);
                        }
                        else
                        {
                            // An all-zero stored time means no record yet; the current run is
                            // saved and labelled "New Record", with "You Lose" passed to
                            // SetWinLossText with false as its second argument.
                            if (PlayerPrefs.GetFloat("minutes") == 0 && PlayerPrefs.GetFloat("seconds") == 0 && PlayerPrefs.GetFloat("fraction") == 0)
                            {
                                GamePlayUI.instance.winAndLoseTimerText.text = "New Record";
                                LevelController.instance.OnLevelCompletionLockUnlock();
                                SetTimePreference();
                                GamePlayUI.instance.SetWinLossText("You Lose", false, true);

                            }
                            else
                            {
                                GamePlayUI.instance.SetWinLossText("You Lose", true, true);

                            }
                        }


                    }
                    else
                    {
                        CheckInLose();

                    }
                }


                // A win on seconds or on the fraction sets the rank here, once.
                if (GamePlayUI.instance.winAndLoseTimerText.text == "You Win")
                {

                    LevelController.instance.OnLevelCompletionLockUnlock();
                    RaceOverSetRank();

                }
                else
                {
                    // Only the equal-minutes path reaches this on a loss; a loss decided on
                    // minutes stops at CheckInLose without loading a scene.
                    LevelFaildTimeTrial();

                }
            }
            else
            {
                CheckInLose();
            }
        }
    }

    /// <summary>
    /// Same scene change and time saving as RaceOverSetRank, but no rank or trophy is stored.
    /// </summary>
    private void LevelFaildTimeTrial()
    {
        if (gameObject.tag == "Player")
        {

            rankOfPlayer = rankOfPlayer + 1;
            if (!Globals.eliminationRound)
            {
                SaveTotalTime();
                Globals.playerTimerData = timerString;
            }
            Application.LoadLevel("RaceOverScene");


        }
    }

    /// <summary>
    /// Hands the integer minutes and seconds and the formatted time to Globals, then loads the
    /// results scene at once.
    /// </summary>
    private void ChackTimeTrialResults()
    {
        Globals.timetrialSecands = (int)seconds;
        Globals.timetrialMinutes = (int)minutes;
        Globals.playerTimerData = timerString;
        Application.LoadLevel("RaceOverScene");
    }
    /// <summary>
    /// Without a stored record the current time is saved and shown as "New Record"; otherwise it is
    /// a plain loss.
    /// </summary>
    private void CheckInLose()
    {
        if (PlayerPrefs.GetFloat("minutes") == 0 && PlayerPrefs.GetFloat("seconds") == 0 && PlayerPrefs.GetFloat("fraction") == 0)
        {
            GamePlayUI.instance.winAndLoseTimerText.text = "New Record";
            SetTimePreference();
            GamePlayUI.instance.SetWinLossText("You Lose", false, true);

        }
        else
        {
            GamePlayUI.instance.SetWinLossText("You Lose", true, true);

        }
    }
    /// <summary>
    /// Overwrites the stored best with the current minutes, seconds and fraction; callers decide
    /// whether the run was better.
    /// </summary>
    private void SetTimePreference()
    {
        PlayerPrefs.SetFloat("minutes", minutes);
        PlayerPrefs.SetFloat("seconds", seconds);
        PlayerPrefs.SetFloat("fraction", fraction);

    }
    #endregion


    #region Delcar GameObject

    /// <summary>
    /// Copies the clock into Globals, so whatever reads those copies sees the order this is called
    /// in relative to TimeCalculations.
    /// </summary>
    public void AssignCurrentTimer()
    {
        Globals.minutesCurrent = minutes;
        Globals.secondsCurrent = seconds;
        Globals.fractionCurrent = fraction;
    }
    public void AssignPlayerControl()
    {
        isPlayerAutoControl = true;
    }

    public void RemovePlayerControl()
    {
        isPlayerAutoControl = false;
    }

    /// <summary>
    /// Formats the stored total play seconds as hours, minutes, seconds and milliseconds: 3725.5
    /// gives "01:02:05.500". TimeSpan.Hours leaves out whole days.
    /// </summary>
    public void SaveTotalTime()
    {
        TimeSpan timeSpan = TimeSpan.FromSeconds(DataStorage.GetTotalSeconds());
        string totalPlayTime = string.Format("{0:D2}:{1:D2}:{2:D2}.{3:D3}",
            timeSpan.Hours,
            timeSpan.Minutes,
            timeSpan.Seconds,
            timeSpan.Milliseconds);
        Statistics.SetTotalGamePlayTime(totalPlayTime);
    }

    /// <summary>
    /// The warning shows only while the player holds last place (rankOfPlayer + 1 equals the car
    /// count, for example 5 of 6 cars) and 10 seconds or fewer remain. Otherwise blinking stops,
    /// the text turns white and visible again, and the music stops.
    /// </summary>
    private void DisplayBlinkingTimer()
    {
        if (AICarManager.instance.rankManager.Count == (rankOfPlayer + 1))
        {
            if (time <= 10)
            {


                SoundManager.instance.PlayEliminationMusic();
                timerLabel.GetComponent<BlinkEffect>().enabled = true;
                timerLabel.GetComponent<TextMesh>().color = new Color32(255, 0, 0, 255);
            }
            else
            {
                timerLabel.GetComponent<BlinkEffect>().enabled = false;

                timerLabel.GetComponent<BlinkEffect>().StopAllCoroutines();
                timerLabel.GetComponent<MeshRenderer>().enabled = true;
                timerLabel.GetComponent<TextMesh>().color = new Color32(255, 255, 255, 255);
                SoundManager.instance.StopEliminationMusic();
            }
        }
        else
        {
            SoundManager.instance.StopEliminationMusic();
            timerLabel.GetComponent<BlinkEffect>().enabled = false;

            timerLabel.GetComponent<BlinkEffect>().StopAllCoroutines();
            timerLabel.GetComponent<MeshRenderer>().enabled = true;
            timerLabel.GetComponent<TextMesh>().color = new Color32(255, 255, 255, 255);

        }
    }
    #endregion
}

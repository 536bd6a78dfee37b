/*
 * Drives a chase camera that trails the player's car, plus a scripted intro fly-through and a
 * start-light countdown. Start finds the player's CarAiScript and, on three tracks in elimination
 * or cup rounds, launches StartCameraView. That coroutine steps Switch through cameraStartPosList
 * between fades, then chains into RaceStartCountdown. LateUpdate reads Switch: 0 follows the car,
 * and any other value n moves toward cameraStartPosList[n - 1]. While introStart is set, a click
 * or arrow key calls SkipIntroInstant, which stops the intro and goes straight to the countdown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RCCCarCamera : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, not Awake, so it stays null until this component's Start has run.
    /// </summary>
    public static RCCCarCamera instance;
    public Transform playerCar;
    public Rigidbody playerRigid;
    private Camera cam;
    private float defaultHeight;
    private float tiltAngle;
    /// <summary>
    /// True only while the intro runs; it gates the click and arrow-key skip in LateUpdate.
    /// </summary>
    private bool introStart = false;
    /// <summary>
    /// Switch value n uses entry n - 1, so the intro's Switch 5 needs at least five entries.
    /// </summary>
    public List<GameObject> cameraStartPosList = new List<GameObject>();
    /// <summary>
    /// countdownLights and countdownTextures are indexed together; countdownMaterials needs three
    /// entries: 0 at reset, 1 for the red steps, 2 for green.
    /// </summary>
    public List<Light> countdownLights = new List<Light>();
    public List<MeshRenderer> countdownTextures = new List<MeshRenderer>();
    public List<Material> countdownMaterials = new List<Material>();
    public float distance = 10.0f;
    public float height = 5.0f;
    public float heightOffset = 0.75f;
    /// <summary>
    /// Damping times deltaTime is the per-frame lerp factor; for example, rotationDamping 3 at 60
    /// fps closes 5% of the gap each frame.
    /// </summary>
    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;
    public float minimumFOV = 50f;
    public float maximumFOV = 70f;
    public float maximumTilt = 15f;


    public float countDownWaitTime = 0.75f;

    /// <summary>
    /// 0 means follow the car; 1 and up select an intro waypoint.
    /// </summary>
    int Switch;
    /// <summary>
    /// True eases toward the waypoint by smoothDeltaTime * 0.5 per frame; false snaps there in one
    /// frame.
    /// </summary>
    bool isSlow = true;
    public GameObject signalLights;
    private CarAiScript carAiScript;
    public GameObject playerCarObject;
    /// <summary>The race goal text (the RaceTargetTextPopupHandler's object).</summary>
    public GameObject raceGoal;
    private void Awake()
    {
    }
    void Start()
    {



        // In instruction mode the car is playerCarObject; otherwise it is the selected car inside
        // AICarManager.objects.
        if (GameManager.instance.isInstrution)
        {
            carAiScript = playerCarObject.GetComponent<CarAiScript>();
        }
        else
        {
            carAiScript = AICarManager.instance.objects[DataStorage.GetUserSelectedCar()].GetComponent<CarAiScript>();
        }

        instance = this;

  

        // The intro, and through it the countdown, only runs for these tracks in elimination or
        // cup rounds.
        if (DataStorage.GetCurrentTrack() == (int)CITIES.MUMBAI || DataStorage.GetCurrentTrack() == (int)CITIES.DUBAI || DataStorage.GetCurrentTrack() == (int)CITIES.LA)
        {
            if (Globals.eliminationRound || Globals.cupRound)
            {
                StartCoroutine("StartCameraView");
            }
        }
        // These modes skip the countdown: control is enabled now, and the goal text is hidden
        // after 8 s through a by-name Invoke, so renaming the method breaks it silently.
        if (Globals.TimeTrial || Globals.pinkSlipRound)
        {
            AICarManager.instance.objects[DataStorage.GetUserSelectedCar()].GetComponent<CarAiScript>().ActivateCarDetail();

            for (int i = 0; i < AICarManager.instance.aiCarPrefabsList.Count; i++)
            {
                AICarManager.instance.aiCarPrefabsList[i].GetComponent<RCCCarControllerV2>().canControl=true;
            }
            Invoke("DesiableGoalText", 8);
        }


        // Without a playerCar, playerRigid and cam stay unset here; Update re-checks them every
        // frame.
        if (!playerCar)
            return;

        playerRigid = playerCar.GetComponent<Rigidbody>();
        cam = GetComponent<Camera>();

    }

    /// <summary>
    /// Invoked 8 s after a time trial or pink slip starts: hides the race goal text.
    /// </summary>
    void DesiableGoalText()
    {
        raceGoal.SetActive(false);
    }

    void Update()
    {
        if (!playerCar)
            return;

        // Refetches the Rigidbody whenever playerCar is pointed at a different car.
        if (playerRigid != playerCar.GetComponent<Rigidbody>())
            playerRigid = playerCar.GetComponent<Rigidbody>();

        if (!cam)
            cam = GetComponent<Camera>();

        // Speed in m/s times 3, over 150; Lerp clamps t at 1, so FOV peaks at 50 m/s. For example,
        // 25 m/s gives t 0.5, so 60 with the defaults.
        cam.fieldOfView = Mathf.Lerp(minimumFOV, maximumFOV, (playerRigid.velocity.magnitude * 3.0f) / 150.0f);
    }
    void LateUpdate()
    {

        if (Input.GetKeyDown(KeyCode.C))
        {
            Switch++;
            // Switch cycles 0 through Count; with five waypoints, presses give 1, 2, 3, 4, 5, then
            // 0.
            if (Switch > cameraStartPosList.Count)
            {
                Switch = 0;
            }

        }
        if (Input.GetMouseButtonDown(0) && introStart)
        {
            SkipIntroInstant();
        }

        if (Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.DownArrow))
        {
            if (introStart)
            {
                SkipIntroInstant();
            }

        }
        if (Switch == 0)
        {

            // A set initialInput asks for one frame that looks at the car; it is cleared once used.
            if (GameManager.instance.initialInput == true)
            {
                transform.LookAt(playerCar);
                GameManager.instance.initialInput = false;
            }
            else
            {
                if (!playerCar)
                    return;

                if (!playerRigid)
                    return;

                // The local z component is signed forward speed, negative when reversing, scaled
                // by 3 like the FOV.
                float speed = playerRigid.transform.InverseTransformDirection(playerRigid.velocity).z * 3.0f;

                float wantedRotationAngle = playerCar.eulerAngles.y;
                float wantedHeight = playerCar.position.y + height;

                float currentRotationAngle = transform.eulerAngles.y;
                float currentHeight = transform.position.y;

                // Reversing faster than the threshold turns the target yaw by 180 degrees, so the
                // camera swings to the car's front.
                if (speed < -2f)
                {
                    wantedRotationAngle = playerCar.eulerAngles.y + 180f;
                }

                // CarDetail hides below 5 and only reappears once the race has started.
                if (speed < 5f)
                {
                    carAiScript.CarDetail.SetActive(false);
                }
                else
                {
                    if (Globals.isRaceStart == true)
                    {
                        carAiScript.CarDetail.SetActive(true);

                    }
                }



                currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
                currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

                Quaternion currentRotation = Quaternion.Euler(0.0f, currentRotationAngle, 0.0f);

                // Only yaw and height are damped: x and z snap each frame to distance behind the
                // car along the smoothed yaw, then y is replaced by the smoothed height.
                transform.position = playerCar.position;
                transform.position -= currentRotation * Vector3.forward * distance;
                transform.position = new Vector3(transform.position.x, currentHeight + defaultHeight, transform.position.z);

                // Aims heightOffset above the car's pivot rather than at the pivot itself.
                transform.LookAt(new Vector3(playerCar.position.x, playerCar.position.y + heightOffset, playerCar.position.z));
            }

        }
        else
        {

            if (isSlow)
            {
                transform.position = Vector3.Lerp(transform.position, cameraStartPosList[Switch - 1].gameObject.transform.position, Time.smoothDeltaTime * 0.5f);

            }
            else
            {
                // A factor of 1 lands exactly on the waypoint; rotation below always snaps this
                // way.
                transform.position = Vector3.Lerp(transform.position, cameraStartPosList[Switch - 1].gameObject.transform.position, 1f);

            }
            transform.rotation = Quaternion.Lerp(transform.rotation, cameraStartPosList[Switch - 1].gameObject.transform.rotation, 1f);
        }

    }



    public void SkipIntroInstant()
    {
        // Waypoint 5 shows briefly until SkipIntro resets Switch to 0.
        Switch = 5;
        print("switch" + Switch);
        StartCoroutine("SkipIntro");

    }

    /// <summary>
    /// Timeline: waypoint 1 for 2 s, 2 for 3 s, 3 for 0.1 s, 4 for about 4.1 s, 5 for 4 s, then the
    /// follow view and the countdown, about 13.3 s in all.
    /// </summary>
    IEnumerator StartCameraView()
    {

        introStart = true;
        Switch = 1;
        SceneFadeInOut.instance.FadeOut();
        yield return new WaitForSeconds(1);
        SceneFadeInOut.instance.FadeIn();
        yield return new WaitForSeconds(1);
        SceneFadeInOut.instance.FadeOut();
        Switch = 2;
        yield return new WaitForSeconds(1.5f);
        SceneFadeInOut.instance.FadeIn();
        yield return new WaitForSeconds(1.5f);
        SceneFadeInOut.instance.FadeOut();
        // A 0.1 s window with isSlow false makes the camera jump to the next waypoint, then slow
        // drifting resumes.
        isSlow = false;
        Switch = 3;
        yield return new WaitForSeconds(0.1f);
        isSlow = true;
        Switch = 4;
        yield return new WaitForSeconds(2);
        SceneFadeInOut.instance.FadeIn();
        yield return new WaitForSeconds(2);
        SceneFadeInOut.instance.FadeOut();
        isSlow = false;
        // Switch is already 4; this only triggers a second snap onto waypoint 4.
        Switch = 4;
        yield return new WaitForSeconds(0.1f);
        isSlow = true;
        Switch = 5;
        yield return new WaitForSeconds(2);
        SceneFadeInOut.instance.FadeIn();
        yield return new WaitForSeconds(2);
        SceneFadeInOut.instance.FadeOut();
        Switch = 0;
        // The intro is over: a tap from here on no longer skips it into a second countdown.
        introStart = false;
        yield return new WaitForSeconds(0.1f);
        StartCoroutine("RaceStartCountdown");
    }



    IEnumerator SkipIntro()
    {

        // Cleared first, so further taps during the wait cannot start another SkipIntro.
        introStart = false;
        yield return new WaitForSeconds(0.001f);
        Switch = 0;
        print("switch" + Switch);
        // Stopping by name works because StartCameraView was started by name.
        StopCoroutine("StartCameraView");
        StartCoroutine("RaceStartCountdown");


    }
    /// <summary>
    /// stating countdown after camera view.
    /// </summary>
    IEnumerator RaceStartCountdown()
    {


        signalLights.SetActive(true);

        // Resets every light; countdownLights must have at least as many entries as
        // countdownTextures.
        for (int i = 0; i < countdownTextures.Count; i++)
        {
            countdownTextures[i].material = countdownMaterials[0];
            countdownLights[i].gameObject.SetActive(false);
        }

        // With countDownWaitTime 0.75, red lights 0, 1 and 2 come on at 0.75, 1.5 and 2.25 s, all
        // turn green at 3.25 s, and the race starts at 4.25 s.
        yield return new WaitForSeconds(countDownWaitTime);

        //player car
        AICarManager.instance.objects[DataStorage.GetUserSelectedCar()].GetComponent<RCCCarControllerV2>().canControl = true;



        for (int i = 0; i < AICarManager.instance.aiCarPrefabsList.Count; i++)
        {
            AICarManager.instance.aiCarPrefabsList[i].GetComponent<RCCCarControllerV2>().canControl = true;
        }
        SoundManager.instance.PlayCountDownSound();
        SetLightDetail(new Color(255f, 0, 0, 255f), 0, countdownMaterials[1]);

        yield return new WaitForSeconds(countDownWaitTime);
        SetLightDetail(new Color(255f, 0, 0, 255f), 1, countdownMaterials[1]);

        yield return new WaitForSeconds(countDownWaitTime);
        SetLightDetail(new Color(255f, 0, 0, 255f), 2, countdownMaterials[1]);
        yield return new WaitForSeconds(1f);
        SetLightDetail(new Color(0, 255f, 0, 255f), 0, countdownMaterials[2]);
        SetLightDetail(new Color(0, 255f, 0, 255f), 1, countdownMaterials[2]);
        SetLightDetail(new Color(0, 255f, 0, 255f), 2, countdownMaterials[2]);
        yield return new WaitForSeconds(1f);
        signalLights.SetActive(false);
        AICarManager.instance.objects[DataStorage.GetUserSelectedCar()].GetComponent<RCCCarControllerV2>().canControl = true;

        AICarManager.instance.objects[DataStorage.GetUserSelectedCar()].GetComponent<CarAiScript>().ActivateCarDetail();
        for (int i = 0; i < AICarManager.instance.aiCarPrefabsList.Count; i++)
        {
            AICarManager.instance.aiCarPrefabsList[i].GetComponent<RCCCarControllerV2>().canControl = true;
        }
        if (Globals.eliminationRound)
        {
            // Started on AICarManager, so the coroutine runs on that object rather than on the
            // camera.
            AICarManager.instance.StartCoroutine("EleminationRound");
        }

        // Setting this lets LateUpdate show CarDetail once speed passes 5.
        Globals.isRaceStart = true;
        introStart = false;
    }

    /// <summary>
    /// id must be a valid index in both countdownLights and countdownTextures; the countdown uses 0
    /// to 2.
    /// </summary>
    void SetLightDetail(Color _color, int id, Material _material)
    {

        countdownLights[id].gameObject.SetActive(true);
        countdownLights[id].color = _color;
        countdownTextures[id].material = _material;
    }

}

/*
 * Builds the race scenes, the tutorial drive and the results screen in code. Tracks are laid out
 * by OnTrack, which turns an angle from the start line into a point on a circle. Place and Facing
 * turn a distance along the centre line into a position and a heading that follow that circle.
 * Race builds three city tracks, each with two lane paths, end line and brake zones, plus a start
 * grid, five hidden player cars and five AI cars made into prefabs. The stored car selection picks
 * the camera's car. Instruction uses a straight road instead, and RaceOver builds results panels
 * only.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Layout;

/// <summary>
/// The race scenes, the tilt tutorial and the results. Every track is a circle of radius
/// TrackRadius, driven clockwise from the start line at (-TrackRadius, 0, 0), which is also the
/// finish line: a car held at a steady tilt of 0.1 to the right follows it all the way round.
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// The lanes run Lane either side of the centre line: the left lane at radius 204, the right at
    /// 196.
    /// </summary>
    const float TrackRadius = 200f, Lane = 4f;
    /// <summary>
    /// With 126 waypoints a lap, points lie about 10.2 apart on the 204 lane and 9.8 apart on the
    /// 196 lane.
    /// </summary>
    const int Waypoints = 126;

    /// <summary>A point on the track's circle at the given angle (radians) from the start line.</summary>
    static Vector3 OnTrack(float angle, float radius)
    {
        // Angle 0 gives (-r, 0, 0) on the start line, π/2 gives (0, 0, r), and π gives (r, 0, 0)
        // on the far side.
        return new Vector3(-radius * Mathf.Cos(angle), 0f, radius * Mathf.Sin(angle));
    }

    /// <summary>A place on the track at the given distance along it from the start line (behind it
    /// when negative), facing the way the cars drive.</summary>
    static GameObject Place(string name, GameObject parent, float along, float radius)
    {
        // The distance becomes an angle on the centre line (along / 200), so a place at any radius
        // sits level with the centre-line point at that distance; along = -8 gives -0.04 rad.
        var place = Obj(name, parent, OnTrack(along / TrackRadius, radius));
        place.transform.rotation = Facing(along);
        return place;
    }

    /// <summary>
    /// The yaw in degrees equals the angle round the circle, which is the tangent: at angle θ the
    /// track runs along (sin θ, 0, cos θ), the forward vector of yaw θ. At along 0 the heading is
    /// +z.
    /// </summary>
    static Quaternion Facing(float along) { return Quaternion.Euler(0f, along / TrackRadius * Mathf.Rad2Deg, 0f); }

    static GameObject Path(string name, GameObject parent, float radius)
    {
        var path = Make<WaypointScript>(name, parent).gameObject;
        // Waypoint i sits at angle (i + 1)·2π/126, so the first lies one step past the start and
        // Waypoint125 closes the lap back on the start line.
        for (int i = 0; i < Waypoints; i++) Obj("Waypoint" + i, path, OnTrack((i + 1) * 2 * Mathf.PI / Waypoints, radius));
        return path;
    }

    static GameObject Trigger(string name, string tag, GameObject parent, Vector3 position, Vector3 size)
    {
        // The size and trigger flag are then set on the same BoxCollider that Make added.
        var trigger = Make<BoxCollider>(name, parent).gameObject;
        trigger.transform.position = position;
        trigger.tag = tag;
        trigger.GetComponent<BoxCollider>().size = size;
        trigger.GetComponent<BoxCollider>().isTrigger = true;
        return trigger;
    }

    /// <summary>A car: its body collider two levels down (where the brake zones look for the car),
    /// the controller stand-in, the driving script and, for the player's car, the HUD.</summary>
    static CarAiScript Car(string name, string tag, GameObject parent, bool canControl, RCCUIController brakePedal)
    {
        var car = Obj(name, parent);
        car.tag = tag;
        car.AddComponent<Rigidbody>();
        var controller = car.AddComponent<RCCCarControllerV2>();
        controller.canControl = canControl;
        controller.brakePedalUI = brakePedal;
        controller.RearLeftWheelCollider = Make<WheelCollider>("RearLeftWheel", car);
        controller.RearRightWheelCollider = Make<WheelCollider>("RearRightWheel", car);
        // The collider sits under Body, two levels below the car, and measures 2 wide, 1.5 high
        // and 4.5 long.
        Make<BoxCollider>("Collider", Obj("Body", car)).size = new Vector3(2f, 1.5f, 4.5f);
        var driver = car.AddComponent<CarAiScript>();
        // Only the Player tag gives the player control type; any other tag gives AiCar.
        driver.controlType = tag == "Player" ? CarAiScript.ControlType.PlayreCar : CarAiScript.ControlType.AiCar;
        driver.CarDetail = Obj("CarDetail", car, false);
        driver.speedText = Make<TextMesh>("Speed", driver.CarDetail).gameObject;
        driver.rankText = Make<TextMesh>("Rank", driver.CarDetail).gameObject;
        driver.timerLabel = Make<TextMesh>("Timer", driver.CarDetail).gameObject;
        // Only the timer label gets an explicit MeshRenderer, and its BlinkEffect is added
        // disabled.
        driver.timerLabel.AddComponent<MeshRenderer>();
        driver.timerLabel.AddComponent<BlinkEffect>().enabled = false;
        driver.lapDetailObject = Make<TextMesh>("Lap", driver.CarDetail, false);
        // The lap text starts as Lap 1/2, on a hidden object.
        driver.lapDetailObject.text = "Lap 1/2";
        // The wrong-way warning is a UI Text on the car itself and starts hidden.
        driver.wrongwayIndicator = Label("WrongWay", car, "WRONG WAY").gameObject;
        driver.wrongwayIndicator.SetActive(false);
        driver.eliminationMsgObject = Make<TextMesh>("Message", car, false);
        return driver;
    }

    static void Countdown(RCCCarCamera view)
    {
        view.signalLights = Obj("StartLights", null, false);
        // Three lamp materials, off, red and green, given names only.
        view.countdownMaterials = List(new[] { "LampOff", "LampRed", "LampGreen" }.Select(n => new Material { name = n }));
        for (int i = 0; i < 3; i++)
        {
            var lamp = Obj("Lamp" + (i + 1), view.signalLights);
            // Each lamp adds one renderer and one hidden light, in lamp order.
            view.countdownTextures.Add(lamp.AddComponent<MeshRenderer>());
            view.countdownLights.Add(Make<Light>("Light", lamp, false));
        }
    }

    static void Race(string scene)
    {
        // Only cup and knockout rounds count down, and their player cars are built with canControl
        // off.
        bool countdown = scene == "CupRound" || scene == "KnockoutRound";
        var canvas = Common();
        var view = Camera.main.gameObject.AddComponent<RCCCarCamera>();
        Camera.main.gameObject.AddComponent<RCCReset_Scene>();
        Make<GUITexture>("Fade").gameObject.AddComponent<SceneFadeInOut>();
        Make<GameManager>("GameManager");
        Make<LevelController>("LevelController");
        var cars = Make<AICarManager>("AICarManager");
        var tracks = Make<TrackController>("Tracks");
        cars.mainLight = Make<Light>("Sun").gameObject;

        string[] cities = { "MumbaiTrack", "LosAngelesTrack", "DubaiTrack" };
        // Track i, its sky material and its two waypoint paths share one index: Mumbai 0, Los
        // Angeles 1, Dubai 2.
        tracks.tracks = cities.Select(city => Obj(city, tracks.gameObject)).ToArray();
        tracks.skyboxMatirialsList = cities.Select(city => new Material { name = city + "Sky" }).ToArray();
        foreach (var track in tracks.tracks)
        {
            cars.waypointsLeft.Add(Path("LeftLane", track, TrackRadius + Lane));
            cars.waypointsRight.Add(Path("RightLane", track, TrackRadius - Lane));
            // Knockout tracks get no end line. Elsewhere it crosses the start at (-200, 1, 0),
            // spanning x from -215 to -185 over both lanes, and is 2 deep in the direction of
            // travel.
            if (scene != "KnockoutRound") Trigger("EndLine", "EndLine", track, new Vector3(-TrackRadius, 1, 0), new Vector3(30, 4, 2));
            // The two brake zones sit a quarter and three quarters of the way round, at (0, 1,
            // 200) and (0, 1, -200), about 314 and 942 along from the start line.
            Trigger("BrakeZone", "BrakeTrigger", track, new Vector3(0, 1, TrackRadius), new Vector3(40, 4, 30)).AddComponent<BrakeZones>().brakeZonePer = 20;
            Trigger("BrakeZone", "BrakeTrigger", track, new Vector3(0, 1, -TrackRadius), new Vector3(40, 4, 30)).AddComponent<BrakeZones>().brakeZonePer = 20;
        }
        // These are copied once all three tracks are built, so each array holds one path per track
        // in track order.
        tracks.waypointsLeft = cars.waypointsLeft.ToArray();
        tracks.waypointsRight = cars.waypointsRight.ToArray();

        var ui = Make<CarUIManager>("CarUI", canvas);
        ui.brakePedal_Image = Make<RCCUIController>("BrakePedal", canvas);
        var grid = Obj("Grid");
        for (int i = 0; i < 5; i++)
        {
            // Slots pair up in rows 8 apart behind the line. Because i / 2 is integer division,
            // slots 0 and 1 are at along -8, 2 and 3 at -16, and 4 at -24; even slots take the
            // left lane (radius 204), odd slots the right (196).
            cars.aiCarPositionsList.Add(Place("GridSlot" + i, grid, -8f - 8f * (i / 2), TrackRadius + (i % 2 == 0 ? Lane : -Lane)).transform);
        }
        var playerCars = Obj("PlayerCars");
        for (int i = 0; i < 5; i++)
        {
            var car = Car("PlayerCar" + i, "Player", playerCars, !countdown, ui.brakePedal_Image);
            // Every player car starts on the centre line at along -32, one row behind the last
            // grid slot, facing the direction of travel.
            car.transform.position = OnTrack(-32f / TrackRadius, TrackRadius);
            car.transform.rotation = Facing(-32f);
            car.gameObject.SetActive(false);
            cars.playerCarPrefabsList.Add(car.gameObject);
        }
        cars.objects = cars.playerCarPrefabsList.ToList();
        // objects is a new list copied from the player car list, and the stored selection indexes
        // it, so that value must lie between 0 and 4.
        var player = cars.objects[DataStorage.GetUserSelectedCar()];
        view.playerCar = player.transform;
        view.playerCarObject = player;
        // AI cars are built as roots and made into prefabs, which takes them out of the scene.
        // Only in the pink-slip round do they start with canControl set.
        for (int i = 0; i < 5; i++) cars.aiCarPrefabsMainList.Add(Prefab(Car("AICar" + i, "AI", null, scene == "PinkSlipRound", null).gameObject));
        for (int i = 0; i < 5; i++)
            view.cameraStartPosList.Add(Obj("CameraView" + (i + 1), null, new Vector3(-TrackRadius + 20 - 10 * i, 6, -40 + 10 * i)));
        Countdown(view);

        var start = Make<Racestart_PanelScript>("RaceStart", canvas);
        ui.raceStartPanel = start.gameObject;
        start.countryFlags = Sprites("flag", 28);
        start.playerNameGame = Enumerable.Range(0, 6).Select(i => Label("Driver" + (i + 1), start.gameObject)).ToArray();
        start.countryImagesGame = start.playerNameGame.Select(name => Make<Image>("Flag", name.gameObject)).ToArray();
        // City images are named by removing Track (Mumbai, LosAngeles, Dubai), start hidden, and
        // follow track order.
        start.cityImageList = List(cities.Select(city => Make<Image>(city.Replace("Track", ""), start.gameObject, false).gameObject));
        var goal = Make<RaceTargetTextPopupHandler>("RaceGoal", canvas);
        goal.msgText = Label("Goal", goal.gameObject);
        view.raceGoal = goal.gameObject;

        var standings = Obj("Standings", canvas);
        // Six standing rows start hidden, and each of the four lists gets one entry per row, so
        // index i in every list refers to place i + 1.
        for (int i = 0; i < 6; i++)
        {
            var row = Obj("Place" + (i + 1), standings, false);
            cars.listForResultText.Add(row);
            cars.listForPlayerRankText.Add(Label("Rank", row).gameObject);
            cars.listForPlayerNameText.Add(Label("Name", row).gameObject);
            cars.listForTimerText.Add(Label("Time", row).gameObject);
        }

        var play = Make<GamePlayUI>("GamePlay", canvas);
        play.rccCancas = Obj("Controls", canvas);
        // Pause and Resume both call PlayPauseBtn. Pause sits under Controls, and Resume sits in
        // the hidden pause panel.
        play.pauseBtn = Button(Obj("Pause", play.rccCancas), play.PlayPauseBtn).gameObject;
        play.pausePanel = Obj("PausePanel", canvas, false);
        play.playBtn = Button(Obj("Resume", play.pausePanel), play.PlayPauseBtn).gameObject;
        Button(Obj("Quit", play.pausePanel), play.OnQuitGame);
        play.levelQuitPopup = Obj("QuitPopup", canvas, false);
        Button(Obj("QuitYes", play.levelQuitPopup), play.OnBack);
        Button(Obj("QuitNo", play.levelQuitPopup), play.OnLevelQuitNo);
        play.winLoseText = Label("WinLose", canvas).gameObject;
        play.timerText = Label("BestTime", canvas);
        play.timerText.gameObject.SetActive(false);
        play.currentTimer = Label("CurrentTime", canvas);
        play.pinkSlipLoadingPanel = Label("GetReady", canvas, "Get ready").gameObject;
        // The Get ready label shows only in pink-slip and time-trial rounds.
        play.pinkSlipLoadingPanel.SetActive(scene == "PinkSlipRound" || scene == "TimeTrial");
    }

    static void Instruction()
    {
        var canvas = Common();
        var view = Camera.main.gameObject.AddComponent<RCCCarCamera>();
        Make<GameManager>("GameManager").isInstrution = true;
        var road = Make<WaypointScript>("Road").gameObject;
        // A straight road with waypoints every 10 along +z, from z = 10 to z = 400.
        for (int i = 1; i <= 40; i++) Obj("Waypoint" + i, road, new Vector3(0, 0, 10f * i));
        // The tutorial's end line crosses the road at z = 300, 200 wide, short of the last
        // waypoint.
        Trigger("InsEndLine", "InsEndLine", null, new Vector3(0, 1, 300), new Vector3(200, 4, 2));
        var car = Car("PlayerCar", "Player", Obj("PlayerCars"), false, Make<RCCUIController>("BrakePedal"));
        // Both waypoint containers point at the one road.
        car.waypointContainer = car.waypointContainer1 = road;
        car.gameObject.SetActive(false);
        view.playerCar = car.transform;
        view.playerCarObject = car.gameObject;
        view.cameraStartPosList.Add(Obj("CameraView1", null, new Vector3(0, 6, -20)));

        var tutorial = Make<InstructionManager>("Tutorial", canvas);
        tutorial.car = car.gameObject;
        tutorial.rccCarCamera = view;
        var popup = Make<InstrutionPopupHandler>("Popup", canvas, false);
        tutorial.popup = popup.gameObject;
        tutorial.instrutionPopupHandler = popup;
        tutorial.desc = Label("Message", popup.gameObject);
        popup.tapText = Label("TapToContinue", popup.gameObject, "Tap to continue").gameObject;
        // tapPopup is the Text on the same TapToContinue object that the popup holds as tapText.
        tutorial.tapPopup = popup.tapText.GetComponent<Text>();
        tutorial.titlIcon = Make<Image>("TiltIcon", canvas, false).gameObject;
    }

    static void RaceOver()
    {
        var canvas = Common();
        Header(canvas);
        Make<LevelController>("LevelController");
        var over = Make<RaceOver>("RaceOver", canvas);
        var share = Make<GeneralSharing>("Sharing", canvas);
        over.driverLevelProgress = Obj("DriverLevel", canvas, false);
        over.filledDriverProgress = Make<Image>("DriverLevelBar", over.driverLevelProgress);

        var panel = Make<RaceOverPanelScript>("Results", canvas);
        over.raceOverPanel = panel.gameObject;
        over.scoreDataText = Label("Fame", panel.gameObject);
        panel.rank_Text = Label("Rank", panel.gameObject).gameObject;
        panel.timerData_Text = Label("Time", panel.gameObject).gameObject;
        panel.money_text = Label("MoneyLabel", panel.gameObject, "Money").gameObject;
        panel.moneyData_Text = Label("MoneyWon", panel.gameObject).gameObject;
        panel.score_Text = Label("ScoreLabel", panel.gameObject, "Score").gameObject;
        panel.scoreData_Text = Label("Score", panel.gameObject).gameObject;
        panel.driverLevelData_Text = Label("DriverLevelNumber", over.driverLevelProgress).gameObject;
        panel.trophyImages = Sprites("trophy", 4);
        Button(Obj("Next", panel.gameObject), over.OnNextCarService);

        var levelUp = Make<LevelUpPanelScript>("LevelUp", canvas, false);
        over.levelUpPanel = levelUp.gameObject;
        Button(Obj("Collect", levelUp.gameObject), over.HideLevelUpPanel);

        var popup = Make<RaceOverRsPopUpScript>("Standings", canvas, false);
        over.raceOverRsPopup = popup.gameObject;
        popup.rank_Text = Label("Rank", popup.gameObject).gameObject;
        popup.scoreData_Text = Label("Fame", popup.gameObject).gameObject;
        popup.rsData_Text = Label("Money", popup.gameObject).gameObject;
        popup.countryFlags = Sprites("flag", 28);
        popup.trophyImages = Sprites("trophy", 4);
        // Six rows, Place1 to Place6, each get a number label 1 to 6, a name, a flag and a time.
        // They are added in row order, so all the lists line up.
        var rows = Enumerable.Range(0, 6).Select(i => Obj("Place" + (i + 1), popup.gameObject)).ToList();
        popup.playerNameList = rows;
        popup.playerNoList = List(rows.Select((row, i) => Label("Number", row, "" + (i + 1))));
        popup.playerNameGame = rows.Select(row => Label("Name", row)).ToArray();
        popup.countryImagesGame = rows.Select(row => Make<Image>("Flag", row)).ToArray();
        popup.timerGameDataList = List(rows.Select(row => Label("Time", row)));
        popup.fadePanel = Loading(canvas, out popup.filledProcess);
        Button(Obj("Retry", popup.gameObject), popup.OnClickRetry);
        // Next in the results panel and Next in the standings popup both call OnNextCarService.
        Button(Obj("Next", popup.gameObject), over.OnNextCarService);
        Button(Obj("Share", popup.gameObject), share.OnAndroidTextSharingClick);
        over.storePanel = Store(canvas, over.OnStoreBack);
    }
}

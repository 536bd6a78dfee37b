using UnityEngine;

/// <summary>
/// Saving data and playerPrefs related work
/// </summary>
public static class DataStorage{
    #region PlayerPref Keywords
    /// <summary>
    /// Plyaer pref keyword for SFX toggle
    /// </summary>
    static string kSFXToggle = "SFX_Toggle";

    /// <summary>
    /// Plyaer pref keyword for music toggle
    /// </summary>
    static string kMusicToggle = "MusicToggle";

    /// <summary>
    /// Plyaer pref keyword to store display settings status
    /// </summary>
    static string kDisplaySettings = "DisplaySettings";

    /// <summary>
    /// Plyaer pref keyword to store control settings used
    /// </summary>
    static string kControlSettings = "ControlSettings";

    /// <summary>
    /// Plyaer pref keyword to store tilt sensitivity values
    /// </summary>
    static string tiltSensititvity = "TiltControlSensitivity";

    /// <summary>
    /// Plyaer pref keyword to store manual sensitivity values
    /// </summary>
    static string manualSensititvity = "ManualControlSensitivity";

    /// <summary>
    /// Plyaer pref keyword to view/hide HUD
    /// </summary>
    static string HUDControl = "HUDControl";

    /// <summary>
    /// Plyaer pref keyword to MPH or KPH
    /// </summary>
    static string speedFormatToggle = "SpeedFormatToggle";

    /// <summary>
    /// Plyaer pref keyword to store selected track details
    /// </summary>
    static string UserSelectedTrack = "UserSelectedTrack"; 

    /// <summary>
    /// Plyaer pref keyword to store user selected car details
    /// </summary>
    static string UserSelectedCar = "UserSelectedCar";

    /// <summary>
    /// Plyaer pref keyword to store maximum car speed of all cars
    /// </summary>
    static string sCarMaxSpeed = "CarMaxSpeed";

    /// <summary>
    /// Plyaer pref keyword to store max wheel grip values of alll cars
    /// </summary>
    static string sCarMaxWhellGrip = "CrMaxWheelGrip";

    /// <summary>
    /// Plyaer pref keyword to store PR values of all cars
    /// </summary>
    static string sCarMaxPR = "CarMaxPR";

    /// <summary>
    /// Plyaer pref keyword to store car names
    /// </summary>
    static string sCarName = "CarName";

    /// <summary>
    /// Plyaer pref keyword to store all cars time value in miniparking scene
    /// </summary>
    static string sCarMaxTime = "CarMaxTime";

    /// <summary>
    /// Plyaer pref keyword to store distances of every car in miniparking scene
    /// </summary>
    static string sCarMaxDistance = "CarMaxDistance";

    /// <summary>
    /// Plyaer pref keyword to store car speed differnec of all cars
    /// </summary>
    static string sCarMaxSpeedDifference = "CarMaxSpeedDifference";

    /// <summary>
    /// Plyaer pref keyword to store all cars' car service percentage
    /// </summary>
    static string sGetCarServicePer = "GetCarServicePer";

    /// <summary>
    /// Plyaer pref keyword to store all cars' fixing status
    /// </summary>
    static string carMaxSpeedDamageFixed = "CarMaxSpeedDamageFixed";
    #endregion PlayerPref Keywords

    #region Hardcoded input for default cars
    //Default distance values for all the cars
    static float[] defaultCarDistance = { 115f, 113.4f, 111.2f, 109.1f, 105.6f };

    //Default time noted of all the cars
    static float[] defaultCarTime = { 5.1f, 5.5f, 5.2f, 5.1f, 4.9f };

    //Default speed value of all the cars
    static float[] defaultCarSpeed = { 151f, 158f, 164f, 174f, 180f };

    //Default wheel grip values of all the cars
    static float[] defaultCarWheelGrip = { 1.2f, 1.15f, 1.01f, 1f, 0.98f };

    //Default PR values
    static float[] defaultCarPR = { 10f, 12f, 15f, 19f, 21f };

    //Default car names
    static string[] defaultCarName = { "Audian T3 Cabrio", "Chevellet Camergo", "Drudge Rebell FRT-13", "Jagvoura XR Brava", "Rodd Mustingue" };

    //Default service percentage for all the cars
    static int defaultCarServicePer = 100;
    /// <summary>
    /// This holds one price per car id, ordered like the other default car arrays. Only GetCarPrize
    /// reads it.
    /// </summary>
    static float[] defaultCarPrise = { 25000, 55000, 95000, 135000, 210000 };
    #endregion Hardcoded input for default cars

    //Total levels available in a round
    public static int[] defaultRoundLevels = new int[] {5, 7, 5, 3};

    //Unlocking a city based on its ID
    static string kUnlockedCity = "kUnlockedCity";

    /// <summary>
    /// Storing car currently selected for race track
    /// </summary>
    static string kSeletedCar = "kSelectedCar";

    /// <summary>
    /// Checking whether scene is loaded from car selection scene
    /// </summary>
    public static string kSceneLoadFromCarSelection = "kSceneLoadFromCarSelection";

    /// <summary>
    /// Total money of the user to be displayed in car showroom
    /// </summary>
    static string kTotalMoney = "kTotalMoney";

    /// <summary>
    /// Total gold of the user to be displaye in CS, CD, MP, TT
    /// </summary>
    static string kTotalGold = "kTotalGold";

    /// <summary>
    /// Check whether car in service based on survice ID
    /// </summary>
    public static string kIsCarInService = "kIsCarInService";

    /// <summary>
    /// Check date id service began on a specific car ID
    /// </summary>
    public static string kServiceBeganDate = "kServiceBeganDate";

    /// <summary>
    /// Check  whether the car is under delivery based on car ID
    /// </summary>
    public static string kCarInDelivery = "kCarInDelivery";
    /// <summary>
    /// This is a per-car key prefix: the car id is appended, as with the in-delivery flag.
    /// </summary>
    public static string kCarDeliveryBeganDate = "kCarDeliveryBeganDate";

    /// <summary>
    /// Check whether the car is delivered based on the given ID
    /// </summary>
    public static string KCarDeliverd = "KCarDeliverd";

    /// <summary>
    /// Check whether the car is purchased or not
    /// </summary>
    public static string IsCarPurchased = "IsCarPurchased";

    /// <summary>
    /// Total roudns that user has to unlock
    /// </summary>
    static string kTotalRoundsUnlocked = "kTotalRoundsUnlocked";

    /// <summary>
    /// Specific sub level unlock in a round
    /// </summary>
    public static string kIsSubLevelUnlocked = "kIsSubLevelUnclocked";

    /// <summary>
    /// Round unlock
    /// </summary>
    public static string kIsRoundUnlocked = "kIsRoundUnlocked";

    /// <summary>
    /// Current level associated with a round
    /// </summary>
    static string kUserSelectedLevel = "kUserSelectedLevel";

    /// <summary>
    /// Total levels user has to complete unlock in a city
    /// </summary>
    static string kLevelsCompletedInCity = "kLevelsCompletedInCity";

    /// <summary>
    /// Completed levels in a city
    /// </summary>
    static string kLevelCompleted = "kLevelCompleted";

    /// <summary>
    /// Storing a global variable of the number of cars that the user can select
    /// </summary>
    static string kUnlockedCarNo = "kUnlockedCarNo";

    /// <summary>
    /// Shows the user rank in that particular level
    /// </summary>
    static string KUserRank = "KUserRank";

    /// <summary>
    /// Storing unlocked trophy based on trophy ID
    /// </summary>
    static string KUserTrophy = "KUserTrophy";

    /// <summary>
    /// Total number of levels user has to complete in that ROUND
    /// </summary>
    static string kLevelsCompletedInRounds = "kLevelsCompletedInRounds";

    /// <summary>
    /// Total user's time spend
    /// </summary>
    static string kTotalSeconds = "kTotalSeconds";

    /// <summary>
    /// Total cars painted
    /// </summary>
    static string kTotalCarsPainted = "kTotalCarsPainted";

    /// <summary>
    /// Total cars woned in a raw
    /// </summary>
    static string kTotalRaceWinInaRow = "kTotalRaceWinInaRow";

    /// <summary>
    /// Enire number of rims that maybe purchases in single player race
    /// </summary>
    static string kTotalRimPurchased = "kTotalRimPurchased";

    /// <summary>
    /// Total number of cars serviced
    /// </summary>
    static string kTotalCarServiced = "kTotalCarServiced";

    /// <summary>
    /// Player name stroing key
    /// </summary>
    public static string kPlayerName = "kPlayerName";

    /// <summary>
    /// Player flag ID storing Key
    /// </summary>
    public static string kPlayerFlagId = "kPlayerFlagId";

    /// <summary>
    /// Check whether the player name keeping player gto the next screen is set
    /// </summary>
    public static string IsPlayerNameSet = "IsPlayerNameSet";

    /// <summary>
    /// Ket to store current round selection, Round - 2 or forn for the first time always round 2 is selected if not alrady unlocked in the HUD
    /// </summary>
    public static string kCurrentRoundSelection = "kCurrentRoundSelection";

    /// <summary>
    /// Store key to check whether the gold has already been set
    /// </summary>
    public static string IsGoldSet = "IsGoldSet";

    /// <summary>
    /// Keywodr to stroe the Date time seconds
    /// </summary>
    public static string kTimetrialSecands = "kTimetrialSecands";


    /// <summary>
    /// Stores total trucks delivered in a Race
    /// </summary>
    public static string KTotalCarDeliverd = "KTotalCarDeliverd";
    #region SFX Toggle
    /// <summary>
    /// Setting On or Off game SFX
    /// </summary>
    /// <param name="state">Game SFX ON/OFF</param>
    public static void SetSFXSound(bool state)
    {
        // Every bool setting is written as 1 for true and 0 for false, and the getters treat only
        // 1 as true.
        PlayerPrefs.SetInt(kSFXToggle, (state) ? 1 : 0);
    }

    /// <summary>
    /// Checking whether SFX toggle is ON (returning TRUE)
    /// </summary>
    /// <returns>If Game SFX is ON</returns>
    public static bool IsSFXOn()
    {
        // The default 1 makes SFX on for a fresh install.
        return (PlayerPrefs.GetInt(kSFXToggle, 1) == 1) ? true : false;
    }
    #endregion SFX Toggle

    #region Music Toggle
    /// <summary>
    /// Setting On or Off game music
    /// </summary>
    /// <param name="state">Game music ON/OFF</param>
    public static void SetMusic(bool state)
    {
        PlayerPrefs.SetInt(kMusicToggle, (state) ? 1 : 0);
    }

    /// <summary>
    /// Checking whether music toggle is ON (returning TRUE)
    /// </summary>
    /// <returns>If Game music is ON</returns>
    public static bool IsMusicOn()
    {
        // Music also defaults to on until a 0 is stored.
        return (PlayerPrefs.GetInt(kMusicToggle, 1) == 1) ? true : false;
    }
    #endregion Music Toggle

    #region HUD
    /// <summary>
    /// Setting On or Off game HUD
    /// </summary>
    /// <param name="state">Game HUD ON/OFF</param>
    public static void SetHUD(bool state)
    {
        PlayerPrefs.SetInt(HUDControl, (state) ? 1 : 0);
    }

    /// <summary>
    /// Checking whether HUD toggle is ON(spped measurements) (returning TRUE)
    /// </summary>
    /// <returns>If Game HUD is ON</returns>
    public static bool IsHUDOn()
    {
        // The HUD is shown by default until SetHUD(false) stores 0.
        return (PlayerPrefs.GetInt(HUDControl, 1) == 1) ? true : false;
    }
    #endregion HUD

    #region Speed Format
    /// <summary>
    /// Setting On or Off speed measurement as either MPH or KPH.
    /// </summary>
    /// <param name="state">Game speed kph/mph.</param>
    public static void SetSpeedFormat(bool state)
    {
        PlayerPrefs.SetInt(speedFormatToggle, (state) ? 1 : 0);
    }

    /// <summary>
    /// Whether or not the game uses the KPH measurement for speed.
    /// </summary>
    /// <returns>TRUE if the game is in 
    /// KPH. FALSE for MPH.</returns>
    public static bool IsKPHFormate()
    {
       // An unset value reads as 1, so KPH is the fresh-install format. A stored 0 means MPH.
       return (PlayerPrefs.GetInt(speedFormatToggle, 1) == 1) ? true : false;
    }
    #endregion

    //Setting the currently selected track
    public static void SetCurrentTrack(int currentTrack)
    {
        PlayerPrefs.SetInt(UserSelectedTrack, currentTrack);
    }

    public static int GetCurrentTrack()
    {
        // Track 1, not 0, is returned before any selection is saved.
        return PlayerPrefs.GetInt(UserSelectedTrack, 1);
    }

    /// <summary>
    /// Unlocking a specific city
    /// </summary>
    /// <param name="city"></param>
    public static void UnlockCity(CITIES city)
    {
        // The CITIES value is appended by its member name, not its number, so the saved key
        // depends on the enum spelling.
        PlayerPrefs.SetInt(kUnlockedCity + city, 1); 
    }

    /// <summary>
    /// Chcking whether the city is unlocked or not
    /// </summary>
    /// <param name="city"></param>
    public static bool IsCityUnlock(CITIES city)
    {
        return (PlayerPrefs.GetInt(kUnlockedCity + city, 0) == 1) ? true : false;
    }


    #region DisplaySettings
    /// <summary>
    /// Getting state stored on PlayerPrefs related to Display Settings selection button.
    /// </summary>
    /// <returns>TRUE if is shown. FALSE otherwise.</returns>
    public static bool IsDisplaySeetingsShown()
    {
        // Display settings count as shown until a 0 is stored.
        return (PlayerPrefs.GetInt(kDisplaySettings, 1) == 1) ? true : false;
    }

    /// <summary>
    /// Setting state of Display Settings selection
    /// </summary>
    /// <param name="state">TRUE if Display Settings are shown. FALSE otherwise</param>
    public static void SetDisplaySettings(bool state)
    {
        PlayerPrefs.SetInt(kDisplaySettings, (state) ? 1 : 0);
    }
    #endregion DisplaySettings

    #region CarControls & Sensitivity
    /// <summary>
    /// Getting state stored on PlayerPrefs related to Control Settings selection button.
    /// </summary>
    /// <returns>TRUE if tilt control is active. FALSE otherwise.</returns>
    public static bool IsTiltControlActive()
    {
        // Tilt control is active by default until SetControlSettings(false) stores 0.
        return (PlayerPrefs.GetInt(kControlSettings, 1) == 1) ? true : false;
    }

    /// <summary>
    /// Setting state of Control Settings selection
    /// </summary>
    /// <param name="state">TRUE if tilt control is active. FALSE otherwise</param>
    public static void SetControlSettings(bool state)
    {
        PlayerPrefs.SetInt(kControlSettings, (state) ? 1 : 0);
    }

    /// <summary>
    /// Sets the tilt sensitivity value across sessions.
    /// </summary>
    /// <param name="sensitivity">Tilt sensitivity value</param>
    public static void SetTiltSensitivity(float sensitivity)
    {
        PlayerPrefs.SetFloat(tiltSensititvity, sensitivity);
    }

    /// <summary>
    /// Gets the tilt sensitivity across sessions as set by the user.
    /// </summary>
    /// <returns>The tilt sensitivity value the user has set.</returns>
    public static float GetTiltSensitivity()
    {
        // No default is passed, so PlayerPrefs returns 0 until SetTiltSensitivity has run. Callers
        // must cope with a zero sensitivity.
        return PlayerPrefs.GetFloat(tiltSensititvity);
    }

    /// <summary>
    /// Sets the manual steering contorl sensitivity across session.
    /// </summary>
    /// <param name="sensitivity">Manual steering sensitivity value</param>
    public static void SetmanualSensitivity(float sensitivity)
    {
        PlayerPrefs.SetFloat(manualSensititvity, sensitivity);
    }

    /// <summary>
    /// Gets the manual sensitivity value the user had set.
    /// </summary>
    /// <param name="minSens">minSens starts the default manul sensitivity value.</param>
    public static float GetManualSensitivity(float minSens)
    {
        // minSens is returned only while nothing is saved. Once a value is set, the stored value
        // comes back even if it is below minSens.
        return PlayerPrefs.GetFloat(manualSensititvity, minSens);
    }
    #endregion CarControls & Sensitivity

    #region User Selected Car
    /// <summary>
    /// Gettting Car Max speed on PlayerPrefs with specific Car Id
    /// </summary>
    /// <param name="car"></param>
    public static float GetCarMaxSpeed(int car)
    {
        // The default array is indexed before PlayerPrefs is consulted, so car must be 0–4 even
        // when a value was saved under a higher id. A saved value always takes precedence over the
        // default.
        return PlayerPrefs.GetFloat(sCarMaxSpeed + car, defaultCarSpeed[car]);
    }

    //Setting car max speed with specific car id
    public static void SetCarMaxSpeed(int car, float maxSpeed)
    {
        PlayerPrefs.SetFloat(sCarMaxSpeed + car, maxSpeed);
    }

    public static float GetCarPrize(int carId)
    {
        // This reads only the hard-coded table and never PlayerPrefs, so prices cannot be changed
        // at runtime. A carId outside 0–4 throws.
        return defaultCarPrise[carId];
    }
    /// <summary>
    /// Gettting Car Max Servce percent with specific Car Id
    /// </summary>
    /// <param name="car"></param>
    public static float GetCarServicePer(int car)
    {
        // The int default 100 is passed as 100f. There is no array lookup, so any car id returns
        // 100 until a value is stored.
        return PlayerPrefs.GetFloat(sGetCarServicePer + car, defaultCarServicePer);
    }

    //Setting Car Max Servce percent with specific Car Id
    public static void SetCarServicePer(int car, float CarServicePer)
    {
        PlayerPrefs.SetFloat(sGetCarServicePer + car, CarServicePer);
    }

    public static int GetCarServiceDamageFixed(int car)
    {
        // The value 0 means nothing was stored for this car. The meaning of other status values is
        // left to callers.
        return PlayerPrefs.GetInt(carMaxSpeedDamageFixed + car, 0);
    }

    //Setting Car damage fixed status with specific Car Id
    public static void SetCarServiceDamageFixed(int car, int status)
    {
        PlayerPrefs.SetInt(carMaxSpeedDamageFixed + car, status);
    }

    //Gettting Car Max wheel grip on PlayerPrefs with specific Car Id
    public static float GetCarMaxwheelGrip(int car)
    {
        // This has the same rule as GetCarMaxSpeed: car must index the five-entry default grip
        // array.
        return PlayerPrefs.GetFloat(sCarMaxWhellGrip + car, defaultCarWheelGrip[car]);
    }

    //Setting Car Max wheel grip with specific Car Id
    public static void SetCarMaxwheelGrip(int car, float maxWheelGrip)
    {
        PlayerPrefs.SetFloat(sCarMaxWhellGrip + car, maxWheelGrip);
    }

    //Gettting Car Max PR rate on PlayerPrefs with specific Car Id
    public static float GetCarMaxPR(int car)
    {
        // car must be 0–4 because the default PR array is indexed on every call.
        return PlayerPrefs.GetFloat(sCarMaxPR + car, defaultCarPR[car]);
    }

    //Setting Car Max Pr with specific Car Id
    public static void SetCarMaxPR(int car, float pr)
    {
        PlayerPrefs.SetFloat(sCarMaxPR + car, pr);
    }

    public static float GetCarMaxDistance(int car)
    {
        // car must be 0–4 because the default distance array is indexed on every call.
        return PlayerPrefs.GetFloat(sCarMaxDistance + car, defaultCarDistance[car]);
    }

    //Setting Car Max distance with specific Car Id
    public static void SetCarMaxDistance(int car, float ft)
    {
        PlayerPrefs.SetFloat(sCarMaxDistance + car, ft);
    }

    public static float GetCarMaxTime(int car)
    {
        // car must be 0–4 because the default time array is indexed on every call.
        return PlayerPrefs.GetFloat(sCarMaxTime + car, defaultCarTime[car]);
    }

    //Setting Car Max time with specific Car Id
    public static void SetCarMaxTime(int car, float s)
    {
        PlayerPrefs.SetFloat(sCarMaxTime + car, s);
    }

    //Get CarName set arrording to the value set on ID
    public static string GetCarName(int car)
    {
        // car must be 0–4 because the default name array is indexed on every call. A saved name
        // overrides the default.
        return PlayerPrefs.GetString(sCarName + car, defaultCarName[car]);
    }

    //Setting CarName arrording to the value set on ID
    public static void SetCarName(int car, string cname)
    {
        PlayerPrefs.SetString(sCarName + car, cname);
    }

    //Getting the user car selection ID
    public static int GetUserSelectedCar()
    {
        // Car 0 is the selection until one is saved.
        return PlayerPrefs.GetInt(UserSelectedCar, 0);
    }

    //Setting the user car selection ID to be get for the next update
    public static void SetUserSelectedCar(int userCarId)
    {
        PlayerPrefs.SetInt(UserSelectedCar, userCarId);
    }
    #endregion User Selected Car

    /// <summary>
    /// This method will activate the bool key.
    /// </summary>
    /// <param name="state">state of enabling(high) the bool key</param>
    public static void SetSceneLoadFromCarSelection(bool state)
    {
        PlayerPrefs.SetInt(kSceneLoadFromCarSelection, (state) ? 1 : 0);
    }

    //This method will provide if the scene has been loaded from car selection scene
    public static bool IsSceneLoadFromCarSelection()
    {
        // This defaults to false. Once set, it persists across sessions until
        // SetSceneLoadFromCarSelection(false) clears it.
        return (PlayerPrefs.GetInt(kSceneLoadFromCarSelection, 0) == 1) ? true : false;
    }

    //Getting user money
    public static int GetMoney()
    {
        // 30000 is returned until SetMoney runs. Reading never writes, so the starting amount is
        // not stored by this call.
        return PlayerPrefs.GetInt(kTotalMoney, 30000);
    }
    //Setting user money to be gotted in the future
    public static void SetMoney(int money)
    {
        // Unity writes PlayerPrefs to disk on a normal quit. Without a PlayerPrefs.Save call, a
        // crash before then can lose this write.
        PlayerPrefs.SetInt(kTotalMoney, money);
    }

    //Getting user gold
    public static int GetGold()
    {
        // 10 gold is returned until SetGold runs. As with money, reading does not store the
        // default.
        return PlayerPrefs.GetInt(kTotalGold, 10);
    }
    //Setting user gold to be gotted in the future
    public static void SetGold(int gold)
    {
        PlayerPrefs.SetInt(kTotalGold, gold);
    }

    //Setting Car is under service or not. true, false value based on id
    public static void SetCarInService(bool state, int carId)
    {
        PlayerPrefs.SetInt(kIsCarInService + carId, (state) ? 1 : 0);
    }

    //Get Car is under service or not. true, false value based on id
    public static bool IsCarInService(int carId)
    {
        // The numeric car id is appended to the prefix, e.g. prefix + "2". A missing key means the
        // car is not in service.
        return (PlayerPrefs.GetInt(kIsCarInService + carId, 0) == 1) ? true : false;
    }
    //Getting  servic began Date/ Time
    public static string GetServiceBeganDate(int carId)
    {
        // string.Empty is returned when no start time was stored. The text format is whatever the
        // caller passed to SetServiceBeganDate.
        return PlayerPrefs.GetString(kServiceBeganDate + carId, string.Empty);
    }

    //Storing  servic began Date/ Time
    public static void SetServiceBeganDate(string val, int
        carId)
    {
        PlayerPrefs.SetString(kServiceBeganDate + carId, val);
    }

    //Setting if car is under delivery
    public static void SetCarInDelivery(bool state, int
        carId)
    {
        PlayerPrefs.SetInt(kCarInDelivery + carId, (state) ? 1 : 0);
    }


    //Get if car is under delivery
    public static bool IsCarInDelivery(int carId)
    {
        // An unset key reads as not in delivery.
        return (PlayerPrefs.GetInt(kCarInDelivery + carId, 0) == 1) ? true : false;
    }

    //Getting  delivery began Date/ Time
    public static string GetCarDeliveryBeganDate(int carId)
    {
        // string.Empty is returned when no delivery start was stored.
        return
            PlayerPrefs.GetString(kCarDeliveryBeganDate + carId, string.Empty);                   }

    //Storing  delivery began Date/ Time
    public static void SetCarDeliveryBeganDate(string val,
        int carId)
    {
        PlayerPrefs.SetString(kCarDeliveryBeganDate + carId, val);
    }



    //Gettting if the car is delivered
    public static bool GetCarDeliverd(int carId)
    {
        // This reads false until SetCarDeliverd(true, carId) stores 1.
        return (PlayerPrefs.GetInt(KCarDeliverd + carId, 0) ==1) ? true : false;
    }

    //Setting car delivered info
    public static void SetCarDeliverd(bool state, int carId)
    {
        PlayerPrefs.SetInt(KCarDeliverd + carId, (state) ? 1 : 0);
    }

    //Getting status that car is purchased or not
    public static bool GetCarPurchased(int carId)
    {
        // Every car reads as not purchased until a 1 is stored for its id.
        return (PlayerPrefs.GetInt(IsCarPurchased + carId, 0) == 1) ? true : false;
    }

    //Setting car is purchased or not
    public static void SetCarPurchased(bool state, int carId)
    {
        PlayerPrefs.SetInt(IsCarPurchased + carId, (state) ? 1 : 0);
    }

    //Getting total rounds un locked value
    public static int GetTotalRoundsUnlocked()
    {
        return PlayerPrefs.GetInt(kTotalRoundsUnlocked, -1);
    }

    //Setting total rounds unlocked. By increasing the value by one every time
    public static void SetTotalRoundsUnlocked()
    {
        // An unset count reads as -1, so the first call stores 0, and each later call adds one up
        // to 3. Example: -1 → 0 → 1 → 2 → 3, and further calls leave 3. The count does not record
        // which round was unlocked.
        PlayerPrefs.SetInt(kTotalRoundsUnlocked, Mathf.Clamp(GetTotalRoundsUnlocked() + 1, 0, 3));
    }

    /// <summary>
    /// Unlocking a sub level in a round that needs to be completed
    /// </summary>
    public static void UnlockSubLevel(bool state, CITIES cityId, ROUNDS roundId, int levelId)
    {
        // The key is the prefix, then the enum member names, then the level number, with no
        // separator, e.g. prefix + city name + round name + "2". The stored key text is what saved
        // progress is found under, so renaming an enum member or respelling the prefix hides
        // existing values.
        PlayerPrefs.SetInt(kIsSubLevelUnlocked + cityId + roundId + levelId,
            (state) ? 1 : 0);
    }

    /// <summary>
    /// Checking whether the specific sub level is unlocked
    /// </summary>
    public static bool IsSubLevelUnclocked(CITIES cityId, ROUNDS roundId, int levelId)
    {
        // This must build the key exactly as UnlockSubLevel does. A missing key or any stored
        // value other than 1 reads as locked.
        return (PlayerPrefs.GetInt(kIsSubLevelUnlocked + cityId + roundId + levelId, 0) == 1) ? true : false;
    }



    /// <summary>
    /// Unlock the next round
    /// </summary>
    public static void UnlockRound(bool state, CITIES cityId, 
        ROUNDS roundId)
    {
        // Only a round that this call newly unlocks raises the total, up to its cap of 3.
        if (state && !IsRoundUnlocked(cityId, roundId))
        {
            SetTotalRoundsUnlocked();
        }
        PlayerPrefs.SetInt(kIsRoundUnlocked + cityId + roundId,
            (state) ? 1 : 0);
    }

    /// <summary>
    /// Check whether the round is unlocked
    /// </summary>
    public static bool IsRoundUnlocked(CITIES cityId, ROUNDS
        roundId)
    {
        return (PlayerPrefs.GetInt(kIsRoundUnlocked + cityId +
            roundId, 0) == 1) ? true : false;
    }

    /// <summary>
    /// Get user selected level
    /// </summary>
    public static int GetUserSelectedLevel()
    {
        // Level 0 is returned before any selection is saved.
        return PlayerPrefs.GetInt(kUserSelectedLevel, 0);
    }

    /// <summary>
    /// Setting user selected level
    /// </summary>
    public static void SetUserSelectedLevel(int level)
    {
        PlayerPrefs.SetInt(kUserSelectedLevel, level);
    }

    /// <summary>
    /// Getting level completed in city
    /// </summary>
    public static int GetLevelsCompletedInCity(CITIES cityId)
    {
        // This returns 0 for a city with nothing stored. The enum member name is part of the key.
        return PlayerPrefs.GetInt(kLevelsCompletedInCity + cityId, 0);
    }

    /// <summary>
    /// Setting the number of levels to be completed in a city in order to unlock the city
    /// </summary>
    //Receiving the city Id and user completed reaching the city with specific level 
    public static void SetLevelsCompletedInCity(CITIES cityId, int level)
    {
        PlayerPrefs.SetInt(kLevelsCompletedInCity + cityId, level);
    }

    /// <summary>
    /// Checking whether the level is complted
    /// </summary>
    //Checking is the specified level is complete or not
    public static bool IsLevelCompleted(CITIES cityId, ROUNDS
        round, int level)
    {
        return (PlayerPrefs.GetInt(kLevelCompleted + cityId + round +
            level, 0) == 1) ? true : false;
    }

    /// <summary>
    /// Set level as completed
    /// </summary>
    //Setting the level as completed
    public static void SetLevelAsCompleted(CITIES cityId,
        ROUNDS round, int level)
    {
        // This only ever stores 1. Nothing here clears a completed level.
        PlayerPrefs.SetInt(kLevelCompleted + cityId + round +
            level, 1);
    }

    /// <summary>
    /// Getting the unlocked car count
    /// </summary>
    public static int GetUnlockedCar()
    {
        // This defaults to 1, so one car counts as unlocked on a fresh install. The stored value
        // is a count.
        return PlayerPrefs.GetInt(kUnlockedCarNo, 1);
    }

    /// <summary>
    /// Setting the unloxked car numbers
    /// </summary>
    //Setting up car unlocked count
    public static void SetUnlockedCar(int carId)
    {
        // This overwrites the count with the given value rather than adding to it.
        PlayerPrefs.SetInt(kUnlockedCarNo, carId);
    }

    //Getting the rank achieved in that particular level
    public static int GetUserRank(CITIES cityId, ROUNDS round,
        int level)
    {
        // 7 is returned for a level with no stored rank.
        return PlayerPrefs.GetInt(KUserRank + cityId + round + level, 7);
    }

    //Setting the rank achieved in that particular level
    public static void SetUserRank(CITIES cityId, ROUNDS round,
        int level, int rank)
    {
        PlayerPrefs.SetInt(KUserRank + cityId + round + level, rank);
    }

    #region GettingTrophy
    //Get users trophy 0 for easy, 1 for medium 2 for hard
    public static int GetUserTrophy(TROPHY trophyId)
    {
        // This returns 0 when nothing is stored for this trophy. The TROPHY member name forms part
        // of the key.
        return PlayerPrefs.GetInt(KUserTrophy + trophyId, 0);
    }

    //Set users trophy 0 for easy, 1 for medium 2 for hard
    public static void SetUserTrophy(TROPHY trophyId, int rankId)
    {
        PlayerPrefs.SetInt(KUserTrophy + trophyId, rankId);
    }
    #endregion

    //Getting the total number of levels to be completed in that round of that city
    public static int GetLevelsCompletedInRounds(CITIES cityId,
        ROUNDS roundId)
    {
        // This returns 0 until a value is stored for this city and round pair.
        return PlayerPrefs.GetInt(kLevelsCompletedInRounds + cityId + roundId, 0);
    }

    //Setting the total number of levels to be completed in that round of that city
    public static void SetLevelsCompletedInRounds(CITIES cityId,
        ROUNDS roundId, int level)
    {
        PlayerPrefs.SetInt(kLevelsCompletedInRounds + cityId +
            roundId, level);
    }

    #region Statistics

    //Getting total time played
    public static float GetTotalSeconds()
    {
        return PlayerPrefs.GetFloat(kTotalSeconds, 0.0f);
    }

    //Updating the float based on the time played
    public static void UpdateTotalSeconds(float seconds)
    {
        // This overwrites the stored total rather than adding to it, so callers must pass the
        // running total. Example: 120 stored plus 30 played means passing 150.
        PlayerPrefs.SetFloat(kTotalSeconds, seconds);
    }

    // Getting the Number of cars painted by the user which means total car painted
    public static int GetTotalCarsPainted()
    {
        return PlayerPrefs.GetInt(kTotalCarsPainted, 0);
    }

    /// Increasing the number of cars painted by one
    public static void SetTotalCarsPainted()
    {
        // This is a read-modify-write, so each call adds exactly one, e.g. 4 becomes 5.
        PlayerPrefs.SetInt(kTotalCarsPainted, GetTotalCarsPainted() + 1);
    }

    //Getting total race in a raw won, in single player
    public static int GetTotalRaceWinInaRow()
    {
        return PlayerPrefs.GetInt(kTotalRaceWinInaRow, 0);
    }

    //Setting total race in a raw won, in single player
    public static void SetTotalRaceWinInaRow(bool isFirst)
    {
        // A first-place finish extends the streak, and any other result resets it. Example: 3 then
        // true gives 4, then false gives 0.
        if (isFirst)
        {
            PlayerPrefs.SetInt(kTotalRaceWinInaRow, GetTotalRaceWinInaRow() + 1);
        }
        else
        {
            PlayerPrefs.SetInt(kTotalRaceWinInaRow, 0);
        }
    }

    //Getting total rims purchased, in single player
    public static int GetTotalRimPurchased()
    {
        return PlayerPrefs.GetInt(kTotalRimPurchased, 0);
    }

    //Increasing total rims purchased by one, in single player
    public static void SetTotalRimPurchased()
    {
        // Each call adds one to the stored rim count.
        PlayerPrefs.SetInt(kTotalRimPurchased, GetTotalRimPurchased() + 1);
    }


    //Getting total cars serviced, in single player
    public static int GetTotalCarServiced()
    {
        return PlayerPrefs.GetInt(kTotalCarServiced, 0);
    }

    //Increasing total cars serviced by one, in single player
    public static void SetTotalCarServiced()
    {
        // Each call adds one to the stored service count.
        PlayerPrefs.SetInt(kTotalCarServiced, GetTotalCarServiced() + 1);
    }



    #endregion Statistics

    #region Player Name Open Flag Selection
    /// <summary>
    /// It is used to save user name entered by the user in the game storage
    /// </summary>
    /// <param name="val">User name</param>
    public static void SetPlayerName(string val)
    {
        PlayerPrefs.SetString(kPlayerName, val);
    }

    /// <summary>
    /// It is used to get user name saved in the game storage as per the requirement
    /// </summary>
    /// <returns>Saved user name</returns>
    public static string GetPlayerName()
    {
        // This fixed name is returned until SetPlayerName stores one. It does not show that a name
        // was entered; IsPlayerNameSet holds that separately.
        return PlayerPrefs.GetString(kPlayerName, "Prilatix");
    }

    /// <summary>
    /// It is used to save user flag ID selected by the user in the game storage
    /// </summary>
    /// <param name="val">Flag ID</param>
    public static void SetPlayerFlagId(int val)
    {
        PlayerPrefs.SetInt(kPlayerFlagId, val);
    }

    /// <summary>
    /// It is used to get user flag ID saved in the game storage as per the requirement
    /// </summary>
    /// <returns>Saved user flag ID</returns>
    public static int GetPlayerFlagId()
    {
        // Flag 0 is returned before any selection. FlagSelectionController indexes its sprite and
        // name arrays with this value.
        return PlayerPrefs.GetInt(kPlayerFlagId, 0);
    }

    /// <summary>
    /// It is used to get state of user name when the user enters in the game for first time after installation
    /// </summary>
    /// <returns> true if players name is set
    ///  false if player name is not set </returns>
    public static bool GetIsPlayerNameSet()
    {
        // This reads false until SetIsPlayerNameSet(true) stores 1.
        return (PlayerPrefs.GetInt(IsPlayerNameSet, 0) == 1) ? true : false;
    }

    /// <summary>
    /// It is used to change state of user name when the user enters in the game for only first time after installation
    /// </summary>
    /// <param name="state">TRUE if player name is set, FALSE if player name is not set</param>
    public static void SetIsPlayerNameSet(bool state)
    {
        PlayerPrefs.SetInt(IsPlayerNameSet, (state) ? 1 : 0);
    }

    #endregion

    #region Current Round Selection
    /// <summary>
    /// It us used to get the current round if a player entered for the first time in the race scene so that it
    /// can be displayed on the GUI
    /// </summary>
    /// <returns>Current round</returns>
    public static int GetCurrentRoundSelection()
    {
        // 0 is returned before any round selection is stored.
        return PlayerPrefs.GetInt(kCurrentRoundSelection, 0);
    }

    /// <summary>
    /// It is used to save the current round that the player bought first time in the application, so that it
    /// can be used further
    /// </summary>
    /// <param name="val">Round number between R1 and R4</param>
    public static void SetCurrentRoundSelection(int val)
    {
        PlayerPrefs.SetInt(kCurrentRoundSelection, val);
    }

    /// <summary>
    /// It returns the state whether the user got the gold for the first time
    /// </summary>
    /// <returns>TRUE if already set, FALSE if not set</returns>
    public static bool GetGoldFirstTime()
    {
        // This reads false until SetIsGoldFirstTime(true) stores 1.
        return (PlayerPrefs.GetInt(IsGoldSet, 0) == 1) ? true : false;
    }

    /// <summary>
    /// It is used to change state of first time gold setting
    /// </summary>
    /// <param name="state">TRUE if already set, FALSE if not set</param>
    public static void SetIsGoldFirstTime(bool state)
    {
        PlayerPrefs.SetInt(IsGoldSet, (state) ? 1 : 0);
    }
    #endregion

    #region TimeTrial
    /// <summary>
    /// Getting the seconds that saved in kTimetrialSecands key. 
    /// </summary>
    /// <returns></returns>
    public static int GetTimetrialSecands()
    {
        // 600 seconds is returned until a value is saved.
        return PlayerPrefs.GetInt(kTimetrialSecands, 600);
    }

    /// <summary>
    /// Saving the time trial seconds in kTimetrialSecands key
    /// </summary>
    /// <param name="val"></param>
    public static void SetTimetrialSecands(int val)
    {
        PlayerPrefs.SetInt(kTimetrialSecands, val);
    }
    #endregion

    //Getting the total cars Delivered
    public static int GetTotalCarDeliverd()
    {
        return PlayerPrefs.GetInt(KTotalCarDeliverd, 0);
    }

    /// Setting the total number of cars delivered
    public static void SetTotalCarDeliverd(int counter)
    {
        // This overwrites the count with counter. Unlike the statistics counters, it does not
        // increment.
        PlayerPrefs.SetInt(KTotalCarDeliverd, counter);
    }
}

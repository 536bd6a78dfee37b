/*
 * Builds and tracks a race level from Inspector data: tracks with their prefabs, start positions,
 * sub-missions and obstacle types. Start sets the static instance, turns the per-track sub-mission
 * counts into running totals and finds the UI canvas. MissionsStart then fills AI start positions
 * around the player position for every track and spawns obstacles for the chosen sub-mission. Each
 * frame, destroyed bike clones are dropped from the race list and obstacles are shown or hidden by
 * their distance from the player. SubMissionComp writes sub-mission completion to PlayerPrefs, and
 * Unlocked reads it back into the track data.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class LevelsManager : MonoBehaviour
{

    public static LevelsManager instance;

    [Header("Set Bike Spawn List Value..!")]
    public GameObject adMobManager;

    /// <summary>
    /// This is the number of AI start positions that SetUpAiBikePosition appends to each track per
    /// call.
    /// </summary>
    public int noOfTotalAiBikesPositionList;
    public GameObject currentLevel;
    public GameObject ObstaclesForLevel;
    [HideInInspector] public GameObject uimanager;

    [Header("Set The Value Of TrackNo..!")]
    public int loadLevelNo;

    [Header("Set The Value Of SubMission..!")]
    public int subMissionNo;

    public int subMissionTarget;
    public GameObject startZonePrefab;
    /// <summary>
    /// SubMissionCounter fills these running totals: entry i is the number of sub-missions in
    /// tracks 0 through i.
    /// </summary>
    public List<int> levelSubMissionCountList = new List<int>();

    public int killedEnemys;
    public int onstacleDestroyed;

    private float minutes;
    private float seconds;
    private float miliseconds;

    public GameObject PlayerClone;
    [HideInInspector] public GameObject AiClone;
    public GameObject StartZoneClone;
    /// <summary>
    /// Update shows or hides these obstacles by distance to PlayerClone. PlayerClone must be set
    /// whenever this list is not empty.
    /// </summary>
    public List<GameObject> ObstacleList = new List<GameObject>();

    [Header("Game Over Screen Values..!")]
    public int driverKillReward;

    public int obstacleDestroyReward;
    public int vehicleDestroyReward;
    public int missionBonus;
    public int missionFailBonus;

    [Header("Screen Values..!")]
    public int driverKillRewardMain;

    public int obstacleDestroyRewardMain;
    public int vehicleDestroyRewardMain;
    public int mainTotal;

    bool adCalled;

    public enum MissionType
    {
        firstRank,
        killNoOfRider,
        noOfObstacleDestroy,
        raceWithOutDestroyObstacle,
        killNoOfRiderWithMacineGun,
        RankOneTwoThree
    }

    /// <summary>
    /// Wraps the track list so it appears as one group in the Inspector. Tracks are indexed by
    /// loadLevelNo and trackNo.
    /// </summary>
    [System.Serializable]
    public class LevelsClass
    {
        [Header("Configure Tracks..!")]
        public List<LevelsTracks> levelsTracks = new List<LevelsTracks>();
    }

    public LevelsClass levelsClass;

    /// <summary>
    /// One track's Inspector setup. SetUpAiBikePosition fills AiBikeStartPositions from
    /// PlayerBikePosition.
    /// </summary>
    [System.Serializable]
    public class LevelsTracks
    {
        public int LevelNo;
        public string LevelName;
        public GameObject LevelPrefab;
        public Vector3 PlayerBikePosition;
        public Vector3 StartZonePosition;
        public List<Vector3> AiBikeStartPositions = new List<Vector3>();
        public List<Missions> subMissions = new List<Missions>();
        public List<GameObject> ObstacleTypes = new List<GameObject>();
    }

    /// <summary>
    /// One sub-mission. missionNo is the PlayerPrefs key suffix, and isMissionComplete selects
    /// whether SubMissionComp saves it.
    /// </summary>
    [System.Serializable]
    public class Missions
    {
        public int missionNo;
        public MissionType missionType;
        public int missionTarget;
        public string msg;
        public bool isMissionStart;
        public bool isMissionComplete;
        /// <summary>
        /// MissionsStart passes this value to SpawnObstacles for the sub-mission whose missionNo
        /// matches.
        /// </summary>
        public int ObstacleProbability = 50;

        public List<int> BikePowerOfAiBike = new List<int>();
    }

    [System.Serializable]
    public class ConfigureBikes
    {
        [Header("Select Player Bike by number..!")]
        public int SelectedBikeForPlayer;

        /// <summary>
        /// These are the ranges for the random X and Z offsets in SetUpAiBikePosition. Random.Range
        /// with ints leaves out the max, so a min of 2 and a max of 5 give 2, 3 or 4.
        /// </summary>
        public int bikeMinValX;
        public int bikeMaxValX;
        public int bikeMinValZ;
        public int bikeMaxValZ;
    }

    /// <summary>
    /// Run-time lists of the race. Update prunes bikeCloneList, and AddBikeForRanks appends to
    /// rankOfBikes.
    /// </summary>
    [System.Serializable]
    public class RaceInformations
    {
        public List<GameObject> bikeCloneList = new List<GameObject>();
        public List<GameObject> rankOfBikes = new List<GameObject>();
        public List<GameObject> killedRiders = new List<GameObject>();
    }

    [System.Serializable]
    public class TrafficInformations
    {
    }

    public ConfigureBikes configureBikes;
    public RaceInformations raceInformations;
    public TrafficInformations trafficInformations;

    [Header("Coin Prefabs..!")]
    public GameObject CoinPrefab;

    [Header("Sparks Prefabs..!")]
    public GameObject sparksPrefab;

    [System.Serializable]
    public class Rewards
    {
        public GameObject typeRewards;
        /// <summary>
        /// GenerateReward lowers this by one each time it spawns this entry.
        /// </summary>
        public int spawnRewards;
        public int amount;
    }

    public List<Rewards> rewardsList = new List<Rewards>();

    // Use this for initialization
    void Start()
    {
        // The instance must be set before SubMissionCounter, which reads the lists through it.
        instance = this;
        adCalled = false;

        SubMissionCounter();
        uimanager = GameObject.Find("CanvasUI");

        Invoke("StartGamesss", 0.05f);
    }

    public void StartGamesss()
    {
    }

    public void MissionsStart()
    {
        SetUpAiBikePosition();
        GeneratePlayerBike(loadLevelNo, configureBikes.SelectedBikeForPlayer);
        GetActiveAiBikes(loadLevelNo);
        GenerateAiBike(loadLevelNo);
        // Every sub-mission of the loaded track whose missionNo equals subMissionNo spawns
        // obstacles, so duplicate numbers spawn more than once.
        for (int j = 0; j < levelsClass.levelsTracks[loadLevelNo].subMissions.Count; j++)
        {
            if (levelsClass.levelsTracks[loadLevelNo].subMissions[j].missionNo == subMissionNo)
            {
                SpawnObstacles(levelsClass.levelsTracks[loadLevelNo].subMissions[j].ObstacleProbability);
            }
        }
    }

    public void tapToPlayGame()
    {
    }

    public void StartAiPlayerMovement()
    {
        for (int i = 0; i < raceInformations.bikeCloneList.Count; i++)
        {
        }
    }

    public void setUpStartZone(int trackNo)
    {
        StartZoneClone = Instantiate(startZonePrefab, levelsClass.levelsTracks[trackNo].StartZonePosition, Quaternion.identity);
    }

    public void SubMissionCounter()
    {
        int subMissionCount = 0;

        // Tracks with 3, 2 and 4 sub-missions give 3, 5 and 9. The list is appended to, so a
        // second call adds another set after the first.
        for (int i = 0; i < instance.levelsClass.levelsTracks.Count; i++)
        {
            subMissionCount = 0;
            for (int j = 0; j < instance.levelsClass.levelsTracks[i].subMissions.Count; j++)
            {
                subMissionCount++;
            }
            if (i < 1)
            {
                instance.levelSubMissionCountList.Add(subMissionCount);
            }
            else
            {
                instance.levelSubMissionCountList.Add(instance.levelSubMissionCountList[i - 1] + subMissionCount);
            }
        }
    }

    public void GenerateLevel(int trackNo)
    {
        currentLevel = Instantiate(levelsClass.levelsTracks[trackNo].LevelPrefab, Vector3.zero, Quaternion.identity);
        // This empty object is parented under the level instance, so the obstacles grouped in it
        // are destroyed along with the level.
        ObstaclesForLevel = new GameObject();
        ObstaclesForLevel.name = "Obstacles";

        ObstaclesForLevel.transform.parent = currentLevel.transform;
    }

    public void GeneratePlayerBike(int trackNo, int bikeNo)
    {
    }

    public void GetActiveAiBikes(int trackNo)
    {
    }

    public void GenerateAiBike(int trackNo)
    {
    }

    // Update is called once per frame

    void Update()
    {
        // Unity's == treats destroyed objects as null, so bike clones destroyed since the last
        // frame are removed here.
        for (int i = 0; i < raceInformations.bikeCloneList.Count; i++)
        {
            if (raceInformations.bikeCloneList[i] == null)
            {
                raceInformations.bikeCloneList.RemoveAt(i);
            }
        }

        for (int i = 0; i < ObstacleList.Count; i++)
        {
            float dist = Vector3.Distance(PlayerClone.transform.position, ObstacleList[i].transform.position);
            // The check uses a strict less-than, so an obstacle at 499.9 units is active and one
            // at 500 is inactive.
            if (dist < 500)
            {
                ObstacleList[i].transform.gameObject.SetActive(true);
            }
            else
            {
                ObstacleList[i].transform.gameObject.SetActive(false);
            }
        }
    }

    public void SpawnOtherBikes()
    {
    }

    public void GenerateReward(Vector3 Position, int j)
    {
        // Spawns one rewardsList[j].typeRewards at Position; j must be a valid index into
        // rewardsList.
        Instantiate(rewardsList[j].typeRewards, Position, Quaternion.identity);
        rewardsList[j].spawnRewards--;
    }

    public void BikeFreeForRun()
    {
    }

    public void SetUpAiBikePosition()
    {
        int offsetZ = 0;
        int offsetX = 0;
        // The loop covers every track, not only loadLevelNo, and appends, so each call adds
        // noOfTotalAiBikesPositionList positions per track.
        for (int i = 0; i < levelsClass.levelsTracks.Count; i++)
        {
            for (int j = 0; j < noOfTotalAiBikesPositionList; j++)
            {
                offsetX = Random.Range(configureBikes.bikeMinValX, configureBikes.bikeMaxValX);
                offsetZ = Random.Range(configureBikes.bikeMinValZ, configureBikes.bikeMaxValZ);
                // Even slots go left and odd slots go right, and they pair up in rows. With the
                // player at the origin, offsetX 2 and offsetZ 5 on every roll, j=0 to 3 give
                // (-2,0,5), (2,0,5), (-2,0,15) and (2,0,15). Each slot rolls its own offsets.
                if (j % 2 == 0)
                {
                    Vector3 setPosition = new Vector3(levelsClass.levelsTracks[i].PlayerBikePosition.x - offsetX,
                                              levelsClass.levelsTracks[i].PlayerBikePosition.y,
                                              levelsClass.levelsTracks[i].PlayerBikePosition.z + (j + 1) * offsetZ);
                    levelsClass.levelsTracks[i].AiBikeStartPositions.Add(setPosition);
                }
                if (j % 2 == 1)
                {
                    Vector3 setPosition = new Vector3(levelsClass.levelsTracks[i].PlayerBikePosition.x + offsetX,
                                              levelsClass.levelsTracks[i].PlayerBikePosition.y,
                                              levelsClass.levelsTracks[i].PlayerBikePosition.z + (j) * offsetZ);
                    levelsClass.levelsTracks[i].AiBikeStartPositions.Add(setPosition);
                }
            }
        }
    }

    public void selectedLevel(int levelNo)
    {
        // This sets the track index that MissionsStart uses.
        loadLevelNo = levelNo;
    }

    public void DesableBulletSound()
    {
    }

    public void EnableBulletSound()
    {
    }

    public void completeMission(int obj)
    {
    }

    public void SetMissionTargetMsg()
    {
    }

    public void SetMissionTargetMsgPausePanel()
    {
    }

    public void selectedMission(int obj)
    {
    }

    public void HideMissionInfoText()
    {
    }

    /// <summary>
    /// Records sub-mission missionNumber as completed in PlayerPrefs, keyed by that number, and stores
    /// it as the last completed one.
    /// </summary>
    public void SubMissionComp(int missionNumber)
    {
        print("obj" + missionNumber);
        // The loop scans all tracks, so every sub-mission with this missionNo is checked.
        for (int i = 0; i < levelsClass.levelsTracks.Count; i++)
        {
            for (int j = 0; j < levelsClass.levelsTracks[i].subMissions.Count; j++)
            {
                if (levelsClass.levelsTracks[i].subMissions[j].missionNo == missionNumber)
                {
                    if (levelsClass.levelsTracks[i].subMissions[j].isMissionComplete)
                    {
                        // A missing key reads as 0, so a first completion with missionNumber of 0 or more is
                        // saved.
                        if (PlayerPrefs.GetInt("Mission" + missionNumber) <= missionNumber)
                        {
                            PlayerPrefs.SetInt("Mission" + missionNumber, missionNumber);
                            PlayerPrefs.SetInt("LastCompleted",missionNumber);
                        }
                    }
                    else if (!levelsClass.levelsTracks[i].subMissions[j].isMissionComplete)
                    {
                    }
                }
                // This print runs once for each sub-mission scanned, whether or not it matched.
                print("get missions" + PlayerPrefs.GetInt("Mission" + missionNumber));
            }
        }
    }

    public void Unlocked()
    {
        for (int i = 0; i < levelsClass.levelsTracks.Count; i++)
        {
            for (int j = 0; j < levelsClass.levelsTracks[i].subMissions.Count; j++)
            {
                // Only stored values above 0 count, so a mission numbered 0 saves 0 and is not
                // marked complete here.
                if (PlayerPrefs.GetInt("Mission" + levelsClass.levelsTracks[i].subMissions[j].missionNo) > 0)
                {
                    levelsClass.levelsTracks[i].subMissions[j].isMissionComplete = true;
                }
            }
        }
    }

    public void DestroyAllObjects()
    {
    }

    public void AddBikeForRanks(GameObject bike)
    {
        // Bikes are appended in call order; adding the same bike twice lists it twice.
        raceInformations.rankOfBikes.Add(bike);
    }

    public void AddKilledRider(GameObject obj)
    {
    }

    public void StartTimer()
    {
    }

    public void StopTimer()
    {
    }
}

/*
 * Holds upgrade tables for five cars and persists each car's upgrade progress in PlayerPrefs. Part
 * ids are 0 engine, 1 brake and 2 tyre; the engine has four levels and the others three. Every
 * table is read as [carId][level] with no range check, so an out-of-range id throws
 * IndexOutOfRangeException. PlayerPrefs keys are a prefix with ids appended as text and no
 * separator, so each getter must append them in the same order as its setter.
 */
using UnityEngine;


/// <summary>
/// Contain all data related to the upgrade.
/// 
///          Array Index 0 = CarId, Array Index 1 = CarLevelID
/// 
/// 
/// </summary>
public static class UpgradeData {

	/// <summary>
	/// Selection shared across screens; UpgradeManager.OnClickPart writes partId and sets
	/// TotalUpgradeLevel from GetNumOfLevel.
	/// </summary>
	public static int partId = 0;
	public static int levelId = 0;
	public static int TotalUpgradeLevel = 0;

	public static int[] CAR_TOTAL_UPGRADES = new int[]{10,10,10,10,10}; 

	/// <summary>
	/// Level counts per part id, matching GetNumOfLevel.
	/// </summary>
	public static int[] noOfUpgradeLevel = new int[]  {4, 3, 3};

	public  const float CAR_MAX_SPEED = 400f;
	public  const float CAR_PICKUP_MAX = 10f;
	public  const float CAR_DISTANCE_MAX = 170f;
	public  const float CAR_GRIP_MAX = 4f;
	public const int UPGRADABLE_PARTS = 3;

	/// <summary>
	/// Rows of speedUpgrades have four entries, one per engine level.
	/// </summary>
	public static float GetSpeedUpgrade(int carId,int level)
	{
		return speedUpgrades[carId][level];
	}

	/// <summary>
	/// Reads the five-entry pickuptimeUpgradesForWheel rows, whereas GetPickupTimeForWheelUpgrade
	/// reads the three-entry pickUpTimeForUpgradeWheel table.
	/// </summary>
	public static float GetPickupTimeUpgradeOnWheelUpgrade(int carId,int level)
	{
		return pickuptimeUpgradesForWheel[carId][level];
	}

	public static float GetDistanceForBrackUpgrade(int carId,int level)
	{
		return distanceForUpgradeBrack[carId][level];
	}

	public static float GetGripForBrackUpgrade(int carId,int level)
	{
		return gripForUpgradeBrack[carId][level];
	}

	public static float GetPickupTimeForWheelUpgrade(int carId,int level)
	{
		return pickUpTimeForUpgradeWheel[carId][level];
	}

	public static float GetGripForWheelUpgrade(int carId,int level)
	{
		return gripForUpgradeWheel[carId][level];
	}

	/// <summary>
	/// Any partId other than 0 or 1 falls through to the tyre table, so engine accepts levels 0 to
	/// 3 and the other parts 0 to 2.
	/// </summary>
	public static int GetMoneyForUpgrade(int carId,int level,int partId)
	{
		if(partId == 0)
			return engineUpgradeMoney[carId][level];
		else if(partId == 1)
			return brackUpgradeMoney[carId][level];
		else
			return WheelUpgradeMoney[carId][level];
	}

	/// <summary>
	/// Times are in minutes, indexed [carId][level] like the other tables (five cars).
	/// </summary>
	public static int GetTimeForUpgrade(int carId,int level,int partId)
	{
		if(partId == 0)
			return timeForUpgradeEngine[carId][level];
		else if(partId == 1)
			return timeForUpgradeBrack[carId][level];
		else
			return timeForUpgradeWheel[carId][level];
	}

	/// <summary>
	/// Gold price from the finish tables, chosen by part the same way as GetMoneyForUpgrade.
	/// </summary>
	public static int GetGoldForSkipUpgrade(int carId,int level,int partId)
	{
		if(partId == 0)
			return finishEngineUpgradeGold[carId][level];
		else if(partId == 1)
			return finishBrackUpgradeGold[carId][level];
		else
			return finishWheelUpgradeGold[carId][level];

	}



	private static string upgradeLevel = "upgradeLevel";
	public static int GetUpgradeLevel(int carId,int partId)
	{
		// Key is the prefix, then carId, then partId, e.g. car 1 part 2 reads "upgradeLevel12"; an
		// unset key gives level 0.
		return PlayerPrefs.GetInt (upgradeLevel + carId+partId, 0);
	}

	public static void SetUpgradeLevel(int carId,int partId, int level)
	{
		PlayerPrefs.SetInt (upgradeLevel + carId+partId, level);
	}




	public static string kIsPartInUpgrade = "kIsPartInUpgrade";
	public static void SetPartInUpgrade(bool state,int partId,int carId,int level)
	{
		// Key order here is partId, carId, level, unlike the level key; the flag is stored as 1 or
		// 0.
		PlayerPrefs.SetInt (kIsPartInUpgrade + partId+carId+level, state? 1:0);
	}

	public static bool IsPartInUpgrade(int partId,int carId,int level)
	{
		// Only a stored 1 reads as true, and a missing key defaults to 0, so a part never marked
		// reports false.
		return PlayerPrefs.GetInt (kIsPartInUpgrade + partId+carId+level, 0) == 1? true : false;
	}



	public static string kUpgradeBeganDate = "kUpgradeBeganDate";
	public static string GetUpgradeBeganDate(int partId,int carId)
	{
		// Key order is carId then partId, so one date is kept per part and car, not per level.
		return PlayerPrefs.GetString(kUpgradeBeganDate + carId + partId, string.Empty);
	}
	public static void SetUpgradeBeganDate(int partId,int carId, string val)
	{
		PlayerPrefs.SetString(kUpgradeBeganDate + carId + partId, val);
	}




	public static string kIsPartFullyUpgrade = "kIsPartFullyUpgrade";
	/// <summary>
	/// This flag is kept per part and car, as the part's level is.
	/// </summary>
	public static void SetPartAsFullyUpgrade(bool state,int partId,int carId)
	{
		PlayerPrefs.SetInt (kIsPartFullyUpgrade + partId+carId, state? 1:0);

	}
	public static bool IsPartFullyUpgrade(int partId,int carId)
	{
		return PlayerPrefs.GetInt (kIsPartFullyUpgrade + partId+carId, 0) == 1? true : false;
	}





	private static string totalUpgradeLevel = "totalUpgradeLevel";

	public static int GetTotalUpgradeLevel(int carId)
	{
		return PlayerPrefs.GetInt (totalUpgradeLevel+carId, 0);
	}


	private static string totalCarsFullyUpgraded = "totalCarsFullyUpgraded";

	static void SetTotalCarsFullyUpgraded ()
	{
		// Reads the counter, writes it back plus one, then reads again so SetCarFullyUpgradeValue
		// gets the new count, e.g. 2 becomes 3.
		PlayerPrefs.SetInt (totalCarsFullyUpgraded, GetTotalCarsFullyUpgraded () + 1);
		SetCarFullyUpgradeValue (GetTotalCarsFullyUpgraded ());
	}

	static int GetTotalCarsFullyUpgraded ()
	{
		return PlayerPrefs.GetInt (totalCarsFullyUpgraded, 0);
	}

	static void SetCarFullyUpgradeValue (int cars)
	{
	}


	public static void SetTotalUpgradeLevel(int carId,int level)
	{
		PlayerPrefs.SetInt (totalUpgradeLevel + carId, level);


	}


	public static int GetNumOfLevel(int upgradeId)
	{
		// Engine (id 0) has four levels; any other id is treated as three.
		if(upgradeId == 0)
			return 4;
		else
			return 3;
		
	}


	public static string GetNameOfUpgradeItem(int upgradeId)
	{
		string name = string.Empty;
		// Ids other than 0 and 1 are named Tyre, the same fallback the cost lookups use.
		if(upgradeId == 0)
			name = "Engine";
		else if(upgradeId == 1)
			name = "Brake";
		else
			name = "Tyre";
		return name;
	}


	private  static float[][] speedUpgrades = new float[][]{
//		CAR_MAX_SPEED : 400
		new float[]{4,3,3,3},
		new float[]{5,3,4,3},
		new float[]{3,2,3,4},
		new float[]{5,4,3,2},
		new float[]{3,4,5,5},
	};


	/// <summary>
	/// Rows here have five entries, one more than any part's level count.
	/// </summary>
	private static  float[][] pickuptimeUpgradesForWheel = new float[][]{
//		CAR_PICKUP_MAX : 10
		new float[]{0.02f,0.02f,0.02f,0.02f,0.02f},
		new float[]{0.02f,0.02f,0.02f,0.02f,0.02f},
		new float[]{0.02f,0.02f,0.02f,0.02f,0.02f},
		new float[]{0.02f,0.02f,0.02f,0.02f,0.02f},
		new float[]{0.02f,0.02f,0.02f,0.02f,0.02f},
	};


	private static int[][] finishEngineUpgradeGold = new int[][]{
		new int[]{1,1,1,2},
		new int[]{1,1,2,2},
		new int[]{1,2,2,3},
		new int[]{2,2,3,4},
		new int[]{2,3,4,5},
	};

	private static int[][] engineUpgradeMoney = new int[][]{
		new int[]{4500,7500,10000,15000},
		new int[]{7500,10500,13500,18500},
		new int[]{11500,13500,16500,20500},
		new int[]{14500,17500,20500,24500},
		new int[]{17500,20500,23500,28500},
	};

	private static int[][] timeForUpgradeEngine = new int[][]{
		new int[]{2,5,10,15},
		new int[]{5,7,12,17},
		new int[]{7,10,14,20},
		new int[]{10,15,20,25},
		new int[]{12,17,22,27}
	};






	/// <summary>
	/// Brake tables each have five rows of three levels.
	/// </summary>
	private static float[][] distanceForUpgradeBrack = new float[][]{
//		CAR_DISTANCE_MAX : 170
		new float[]{2.2f,3.1f,2.5f},
		new float[]{2.4f,2.2f,2.1f},
		new float[]{2.2f,2.5f,2.1f},
		new float[]{3,2.7f,2.5f},
		new float[]{3.1f,3.2f,2.9f},
		
	};
	
	private static  float[][] gripForUpgradeBrack = new float[][]{
//		CAR_GRIP_MAX : 4
		new float[]{0.02f,0.01f,0.015f},
		new float[]{0.024f,0.026f,0.015f},
		new float[]{0.025f,0.014f,0.023f},
		new float[]{0.014f,0.026f,0.025f},
		new float[]{0.023f,0.025f,0.035f},
	};
	
	
	private static int[][] finishBrackUpgradeGold = new int[][]{
		new int[]{1,1,2},
		new int[]{1,2,2},
		new int[]{1,2,3},
		new int[]{2,2,3},
		new int[]{2,3,4},
	};
	
	private static int[][] brackUpgradeMoney = new int[][]{
		new int[]{2500,3000,4000},
		new int[]{3200,3800,4200},
		new int[]{3700,4400,5000},
		new int[]{4500,5500,6800},
		new int[]{5000,6200,7500},
	};
	
	private static int[][] timeForUpgradeBrack = new int[][]{
		new int[]{2,5,8},
		new int[]{3,6,9},
		new int[]{4,8,12},
		new int[]{6,10,15},
		new int[]{8,13,20},
	};








	/// <summary>
	/// Tyre tables follow the brake layout; the tyre money, gold and time tables are separate
	/// arrays with the same numbers as the brake ones, so editing one leaves the other unchanged.
	/// </summary>
	private static  float[][] pickUpTimeForUpgradeWheel = new float[][]{
//		CAR_PICKUP_MAX : 10
		new float[]{0.03f,0.02f,0.04f},
		new float[]{0.04f,0.03f,0.04f},
		new float[]{0.03f,0.05f,0.04f},
		new float[]{0.038f,0.055f,0.054f},
		new float[]{0.063f,0.052f,0.064f},
	};
	
	private static float[][] gripForUpgradeWheel = new float[][]{
//		CAR_GRIP_MAX : 4
		new float[]{0.05f,0.04f,0.05f},
		new float[]{0.04f,0.06f,0.05f},
		new float[]{0.05f,0.04f,0.03f},
		new float[]{0.04f,0.06f,0.05f},
		new float[]{0.03f,0.05f,0.05f},
	};
	
	
	private static int[][] finishWheelUpgradeGold = new int[][]{
		new int[]{1,1,2},
		new int[]{1,2,2},
		new int[]{1,2,3},
		new int[]{2,2,3},
		new int[]{2,3,4},
	};
	
	private static int[][] WheelUpgradeMoney = new int[][]{
		new int[]{2500,3000,4000},
		new int[]{3200,3800,4200},
		new int[]{3700,4400,5000},
		new int[]{4500,5500,6800},
		new int[]{5000,6200,7500},
	};
	
	private static int[][] timeForUpgradeWheel = new int[][]{
		new int[]{2,5,8},
		new int[]{3,6,9},
		new int[]{4,8,12},
		new int[]{6,10,15},
		new int[]{8,13,20},
	};










}

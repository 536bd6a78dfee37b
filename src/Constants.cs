using UnityEngine;

/// <summary>
/// Class that contains the constant values used throughout the game.
/// </summary>
public static class Constants
{
    /// <summary>
    /// Road side tag.
    /// </summary>
    public const string TAG_SIDE_ROAD = "SideRoad";

    /// <summary>
    /// Gold maximum to be taken into consideration to fix maximum speed.
    /// Needs to be an increasing order
    /// </summary>
    public static int[] serviceGolds = new int[] { 5, 10, 15, 20, 25 };

    /// <summary>
    /// Maximum coins discount to be taken into consideration to fix maximum speed.
    /// Needs to be a decreasing order
    /// </summary>
    public static int[] serviceCoins = new int[] { 2500, 3500, 5000, 7500, 9500 };

    /// <summary>
    /// Maximum time taken to service in seconds to be taken into consideration to fix maximum speed.
    /// Needs to be a decreasing order
    /// </summary>
    public static int[] serviceTime = new int[] { 5, 10, 15, 20, 25 };

    /// <summary>
    /// Maximum speed difference to take into account in order to fix the maximum speed.
    /// Needs to be an increasing order
    /// </summary>
    public static int[] serviceCarMaxSpeedDiffrence = new int[] { 20, 21, 22, 23, 24 };


 
    /// <summary>
    /// Precisoin distance parking placeholder maximum distance taken into account
    /// </summary>
    public static float[] serviceCarDistance = new float[] { 20f, 21f, 22f, 23f, 24f };

    /// <summary>
    /// Precisoin distance parking placeholder time taken to complete.
    /// </summary>
    public static float[] serviceCarTime = new float[] { 1f, 1.1f, 1.2f, 1.3f, 1.4f };

    /// <summary>
    /// Precisoin distance parking placeholder wheel grip value to be as complete
    /// </summary>
    public static float[] serviceCarWheelGrip = new float[] { 0.1f, 0.2f, 0.3f, 0.4f, 0.5f };



    /// <summary>
    /// Maximum delivery time allowed based on the current speed, wheel grip, wheel rebound and rim rotation.
    /// </summary>
    public static int[] deliveryTime = new int[] { 5, 10, 15, 20, 25 };

    /// <summary>
    /// Gold that can be earned based on the current average speed.
    /// </summary>
    public static int[] deliveryGolds = new int[] { 5, 10, 15, 20, 25 };

    /// <summary>
    /// Coins that is given as reward in single player
    /// </summary>
    public static int rewordMoney = 500;
}

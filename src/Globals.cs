using System.Collections.Generic;

/// <summary>
/// Race state shared between the menu, car selection and gameplay scenes.
/// </summary>
public static class Globals
{
    /// <summary>
    /// Selected round type: 0 cup, 1 elimination, 2 time trial, 3 pink slip (see ROUNDS).
    /// </summary>
    public static int roundId;

    /// <summary>
    /// Selected level inside the round, counted from 0.
    /// </summary>
    public static int levelId;

    //Round type flags, set by the round buttons and cleared when a race is left
    public static bool cupRound;
    public static bool eliminationRound;
    public static bool TimeTrial;
    public static bool pinkSlipRound;
    public static bool trialRound;
    public static bool lapRound;

    /// <summary>
    /// True when the car selection scene is opened only to look at the cars, not to race.
    /// </summary>
    public static bool isOnlyView;
    public static bool isRaceStart;
    public static bool isPause;
    public static bool isTesting;

    /// <summary>
    /// The player's finishing rank in the last race, counted from 1.
    /// </summary>
    public static int currentUserRank;

    /// <summary>
    /// Laps in a lap level of the cup round.
    /// </summary>
    public static int noOfLaps = 2;

    /// <summary>
    /// Highest AI car prefab index that may be picked, so AI cars are drawn from 0..lockedCarId.
    /// </summary>
    public static int lockedCarId = 4;

    /// <summary>
    /// Number of AI cars eliminated so far in the elimination round.
    /// </summary>
    public static int eleminationCounter;

    //Rewards of the last race, shown on the result popup
    public static int approxMoney;
    public static int approxFame;

    //Player's time in the last time trial
    public static int timetrialMinutes;
    public static int timetrialSecands;

    //Time trial target time (best saved time)
    public static float minutesTarget;
    public static float secondsTarget;
    public static float fractionTarget;

    //Time trial time of the run in progress
    public static float minutesCurrent;
    public static float secondsCurrent;
    public static float fractionCurrent;

    //Time at which the leading car crossed the finish line
    public static float minutesGameplay;
    public static float secondsGameplay;
    public static float fractionGameplay;

    /// <summary>
    /// The player's race time as shown on the result screens.
    /// </summary>
    public static string playerTimerData = string.Empty;

    /// <summary>
    /// Finish times by rank, one slot for each of the six cars.
    /// </summary>
    public static List<string> timerStringPlayers = new List<string>() { null, null, null, null, null, null };

    /// <summary>
    /// Name ids (see PlayerNames) of the AI drivers in the current race.
    /// </summary>
    public static List<int> playersNamesIdList = new List<int>();

    /// <summary>
    /// Name ids of the AI drivers still in the elimination round.
    /// </summary>
    public static List<int> elemintadAiList = new List<int>();
}

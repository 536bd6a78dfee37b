/*
 * Holds the race goal sentences in order of round id. GetRaceGoalText returns the sentence at that
 * index, so only ids 0 to 3 are valid, and any other id throws IndexOutOfRangeException.
 */
using UnityEngine;

public static class RaceGoalTextData  {

    static string[] raceGoalData = { "Don’t lower your speed,beat five opponents and win the race with 1st position.", 
                                    "Don’t lose hope, drive forward and kick your opponents in regular interval.", 
                                    "improve you skills by beating your own time.", 
                                    "Two cars on one track,tackle your opponent and win the trophy." };

    public static string GetRaceGoalText(int roundId)
    {
        return raceGoalData[roundId];
    }
}

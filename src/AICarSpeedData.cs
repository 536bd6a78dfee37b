/// <summary>
/// Top speed of the leading AI car; each AI car after it is 15 km/h slower (see AICarManager).
/// </summary>
public static class AICarSpeedData
{
    /// <summary>
    /// Track is counted from 0 (0..2), roundId 0..3 and levelId 0..6. Starts at 135 km/h for the
    /// first level of the first city, so the first car (151 km/h) can win, and adds 15 per track,
    /// 5 per round and 3 per level, up to 198 km/h.
    /// </summary>
    public static float GetAiCarSpeed(int track, int roundId, int levelId)
    {
        return 135f + 15f * track + 5f * roundId + 3f * levelId;
    }
}

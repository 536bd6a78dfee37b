using UnityEngine;

/// <summary>
/// The driver level and the fame points collected toward the next one, saved in PlayerPrefs.
/// </summary>
public static class DriverLevelData
{
    /// <summary>
    /// Player pref keyword to store the driver level
    /// </summary>
    static string kDriverLevel = "kDriverLevel";

    /// <summary>
    /// Player pref keyword to store the points collected in the current level
    /// </summary>
    static string kDriverLevelProgress = "kDriverLevelProgress";

    /// <summary>
    /// Starts at 1.
    /// </summary>
    public static int GetDriverLevel()
    {
        return PlayerPrefs.GetInt(kDriverLevel, 1);
    }

    /// <summary>
    /// Raises the driver level by one; the progress is reset by the caller.
    /// </summary>
    public static void UpdateDriverLevel()
    {
        PlayerPrefs.SetInt(kDriverLevel, GetDriverLevel() + 1);
    }

    public static int GetDriverLevelProgress()
    {
        return PlayerPrefs.GetInt(kDriverLevelProgress, 0);
    }

    public static void SetDriverLevelProgress(int progress)
    {
        PlayerPrefs.SetInt(kDriverLevelProgress, progress);
    }

    /// <summary>
    /// Points needed to finish the given level: 1000 for level 1, then 500 more per level. Never 0,
    /// since callers divide by it.
    /// </summary>
    public static int GetDriverLevelPoint(int level)
    {
        return 1000 + 500 * Mathf.Max(0, level - 1);
    }

    /// <summary>
    /// Gold paid for reaching the given level.
    /// </summary>
    public static int GetReward(int level)
    {
        return level * 2;
    }
}

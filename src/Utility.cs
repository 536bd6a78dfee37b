using System.Globalization;
using UnityEngine;

/// <summary>
/// Small text and number helpers used by the UI.
/// </summary>
public static class Utility
{
    /// <summary>
    /// Groups the digits in threes with commas, e.g. 30000 gives "30,000" and -1500 gives "-1,500".
    /// </summary>
    public static string GetFormatedNumer(int number)
    {
        return number.ToString("N0", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Ordinal suffix for a number: 1 "st", 2 "nd", 3 "rd", 11 to 13 "th", 21 "st".
    /// </summary>
    public static string GetDigitFollow(int number)
    {
        int lastTwoDigits = Mathf.Abs(number) % 100;
        if (lastTwoDigits >= 11 && lastTwoDigits <= 13)
        {
            return "th";
        }
        switch (lastTwoDigits % 10)
        {
            case 1:
                return "st";
            case 2:
                return "nd";
            case 3:
                return "rd";
            default:
                return "th";
        }
    }

    /// <summary>
    /// The name cut to at most length characters; a null name gives an empty string.
    /// </summary>
    public static string TrimPlayerName(string name, int length)
    {
        if (string.IsNullOrEmpty(name))
        {
            return string.Empty;
        }
        if (name.Length <= length)
        {
            return name;
        }
        return name.Substring(0, length);
    }

    /// <summary>
    /// A random value from value - 5 to value + 5, never below 0.
    /// </summary>
    public static int GetNearByRandom(int value)
    {
        return Mathf.Max(0, Random.Range(value - 5, value + 6));
    }
}

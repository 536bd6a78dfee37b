/*
 * Translates integer ids from inspector fields and saved data into the ROUNDS, CITIES and TROPHY
 * enums and into city display names. The enum mappers fall back to a fixed value for unknown ids
 * instead of failing.
 */
using UnityEngine;

public static class  EnumData  {

    public static ROUNDS GetRoundType(int id)
    {
        // Ids outside 0-3 return KNOCK_OUT.
        ROUNDS _round = ROUNDS.KNOCK_OUT;
        switch (id)
        {
            case 0:
                _round = ROUNDS.CUP_ROUND;
                break;
            case 1:

                _round = ROUNDS.KNOCK_OUT;
                break;
            case 2:

                _round = ROUNDS.TIME_TRIAL;
                break;
            case 3:

                _round = ROUNDS.PINK_SLIP;
                break;

            default:
                break;
        }
        return _round;
    }

    public static CITIES GetCIty(int id)
    {
        // City ids are 1-based: 1 to 3 map to MUMBAI, LA and DUBAI, and 0 or any other id yields
        // MUMBAI.
        CITIES _city = CITIES.MUMBAI;
        switch (id)
        {
            case 1:
                _city = CITIES.MUMBAI;
                break;
            case 2:
                _city = CITIES.LA;
                break;
            case 3:
                _city = CITIES.DUBAI;
                break;
            default:
                break;
        }

        return _city;
    }

    public static TROPHY GetTrophy(int id )
    {
        TROPHY _trophy = TROPHY.GOLD;
        switch (id)
        {
            case 1:
                _trophy = TROPHY.GOLD;
                break;
            case 2:
                _trophy = TROPHY.SILVER;
                break;
            case 3:
                _trophy = TROPHY.BRONZE;
                break;
            default:
                break;
        }
        return _trophy;
    }

    static string[] defaultCityNames = { "Mumbai", "Los Angeles", "Dubai" };
    /// <summary>
    /// Unlike GetCIty, this index is 0-based: 0 gives "Mumbai" and 2 gives "Dubai"; any other value
    /// throws IndexOutOfRangeException.
    /// </summary>
    public static string GetCityName(int CityId)
    {
        return defaultCityNames[CityId];
    }
}

using UnityEngine;

/// <summary>
/// Per car paint and rim choices, saved in PlayerPrefs. Id -1 means the car's official paint or
/// rim; ids 0..4 are the "more" paints and rims.
/// </summary>
public static class CarData
{
    /// <summary>
    /// Player pref keyword to store the paint id of each car
    /// </summary>
    static string kCarPaintId = "kCarPaintId";

    /// <summary>
    /// Player pref keyword to store the rim id of each car
    /// </summary>
    static string kCarRimId = "kCarRimId";

    /// <summary>
    /// Official colour of each car, indexed by car id 0..4.
    /// </summary>
    static Color32[] officialColors = new Color32[]
    {
        new Color32(235, 235, 235, 255),
        new Color32(255, 190, 0, 255),
        new Color32(190, 20, 20, 255),
        new Color32(0, 85, 55, 255),
        new Color32(20, 60, 160, 255)
    };

    /// <summary>
    /// Colours of the five "more" paint buttons, indexed by paint id 0..4; the same for every car.
    /// </summary>
    static Color32[] paintColors = new Color32[]
    {
        new Color32(25, 25, 25, 255),
        new Color32(190, 190, 195, 255),
        new Color32(255, 110, 0, 255),
        new Color32(110, 40, 160, 255),
        new Color32(0, 175, 200, 255)
    };

    public static string GetCarName(int carId)
    {
        return DataStorage.GetCarName(carId);
    }

    public static int GetCarPaintId(int carId)
    {
        return PlayerPrefs.GetInt(kCarPaintId + carId, -1);
    }

    public static void SetCarPaintId(int carId, int paintId)
    {
        PlayerPrefs.SetInt(kCarPaintId + carId, paintId);
    }

    public static int GetCarRimId(int carId)
    {
        return PlayerPrefs.GetInt(kCarRimId + carId, -1);
    }

    public static void SetCarRimId(int carId, int rimId)
    {
        PlayerPrefs.SetInt(kCarRimId + carId, rimId);
    }

    /// <summary>
    /// Colour for paint id colourId: -1 gives the official colour of carId, 0..4 the paint
    /// button colours.
    /// </summary>
    public static Color GetCarButtonColour(int colourId, int carId)
    {
        if (colourId == -1)
        {
            return officialColors[carId];
        }
        return paintColors[colourId];
    }

    /// <summary>
    /// Official colour of the car selected in DataStorage.
    /// </summary>
    public static Color GetOfficialColor()
    {
        return officialColors[DataStorage.GetUserSelectedCar()];
    }
}

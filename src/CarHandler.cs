using UnityEngine;

/// <summary>
/// On each car of the customisation scene; shows the rim chosen for it.
/// </summary>
public class CarHandler : MonoBehaviour
{
    /// <summary>
    /// The car's official rims, shown for rim id -1.
    /// </summary>
    public GameObject officialRim;

    /// <summary>
    /// One object per rim id 0..4, each holding that rim on all the car's wheels.
    /// </summary>
    public GameObject[] rims;

    /// <summary>
    /// Shows the car's saved rim. Only the selected car is shown in the scene, so this is that car.
    /// </summary>
    void Start()
    {
        ChangeRim(CarData.GetCarRimId(DataStorage.GetUserSelectedCar()));
    }

    /// <summary>
    /// Shows the rims for rimId (-1 for the official one) and hides the others.
    /// </summary>
    public void ChangeRim(int rimId)
    {
        officialRim.SetActive(rimId == -1);
        for (int i = 0; i < rims.Length; i++)
        {
            rims[i].SetActive(i == rimId);
        }
    }
}

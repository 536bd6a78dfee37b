using UnityEngine;

/// <summary>
/// Holds the upgrade rows (UpgradePartDetail) of the selected part, two levels below it.
/// </summary>
public class UpgradeScrollView : MonoBehaviour
{
    /// <summary>
    /// Called when an upgrade stage completes. Re-enables the active row of the newly saved level,
    /// so its OnEnable unlocks it.
    /// </summary>
    public void EnableNextLevel()
    {
        int nextLevel = UpgradeData.GetUpgradeLevel(DataStorage.GetUserSelectedCar(), UpgradeData.partId);
        foreach (UpgradePartDetail row in GetComponentsInChildren<UpgradePartDetail>())
        {
            if (row.level == nextLevel)
            {
                row.gameObject.SetActive(false);
                row.gameObject.SetActive(true);
            }
        }
    }
}

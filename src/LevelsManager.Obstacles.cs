using UnityEngine;

public partial class LevelsManager
{
    /// <summary>
    /// Each obstacle type of the loaded track is placed with the given chance in percent, at its
    /// own position and rotation, under ObstaclesForLevel, and added to ObstacleList.
    /// </summary>
    public void SpawnObstacles(int probability)
    {
        foreach (GameObject obstacle in levelsClass.levelsTracks[loadLevelNo].ObstacleTypes)
        {
            if (Random.Range(0, 100) < probability)
            {
                GameObject obstacleClone = Instantiate(obstacle, obstacle.transform.position, obstacle.transform.rotation);
                obstacleClone.transform.parent = ObstaclesForLevel.transform;
                ObstacleList.Add(obstacleClone);
            }
        }
    }
}

/*
 * Collects this object's children in order as path points and turns each point to face the next
 * one.
 */
using UnityEngine;

public class WaypointScript : MonoBehaviour
{
    public Transform[] pathPositions;

    private void Start()
    {
        pathPositions = new Transform[transform.childCount];
        for (int i = 0; i < transform.childCount; i++)
        {
            pathPositions[i] = transform.GetChild(i);
        }

        // The last point keeps its own rotation because no point follows it.
        for(int i = 0; i < pathPositions.Length - 1; i++)
        {
            pathPositions[i].transform.LookAt(pathPositions[i + 1].transform.position);
        }
    }

    private void Update()
    {
    }
}

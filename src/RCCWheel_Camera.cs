/*
 * Component whose Start and Update are empty, so attaching it adds no behaviour.
 */
using UnityEngine;

public class RCCWheel_Camera : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }
}

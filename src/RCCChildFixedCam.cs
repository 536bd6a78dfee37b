/*
 * Turns this object every frame to face player, which is hidden from the Inspector and has to be
 * set from code.
 */
using UnityEngine;

public class RCCChildFixedCam : MonoBehaviour
{
    [HideInInspector]
    public Transform player;

    private void Start()
    {
    }

    private void Update()
    {
        transform.LookAt(player);
    }
}

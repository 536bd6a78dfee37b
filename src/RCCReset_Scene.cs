/*
 * Reloads the current scene when R is released, which restarts it.
 */
using UnityEngine;

public class RCCReset_Scene : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
        if (Input.GetKeyUp(KeyCode.R))
        {
            Application.LoadLevel(Application.loadedLevel);
        }
    }
}

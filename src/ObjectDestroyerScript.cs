using UnityEngine;

public class ObjectDestroyerScript : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Destroys the object as soon as it is disabled, so deactivating it removes it for good.
    /// </summary>
    void OnDisable()
    {
        print("on desiable called");
        Destroy(transform.gameObject);
        print("Down desiable called");
    }
}

/*
 * Halves this car's Rigidbody velocity when it collides with an object tagged AI, but only if its
 * first child is named ColliderPlayer. GetChild(0) needs the car to have at least one child.
 */
using UnityEngine;

public class CarCollision : MonoBehaviour
{
    public Rigidbody rigidbodyObject;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.gameObject.CompareTag("AI"))
        {
            if (transform.GetChild(0).gameObject.name == "ColliderPlayer")
            {
                print("into Ai");
                transform.gameObject.GetComponent<Rigidbody>().velocity = transform.gameObject.GetComponent<Rigidbody>().velocity / 2;
            }
        }
    }
}

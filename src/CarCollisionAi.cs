/*
 * Halves this car's Rigidbody velocity when its trigger meets an object tagged Player or AI, but
 * only if the car's first child is named ColliderAI. A contact with a Player also prints a
 * message.
 */
using UnityEngine;

public class CarCollisionAi : MonoBehaviour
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

    void OnTriggerEnter(Collider Other)
    {
        if (Other.transform.gameObject.CompareTag("Player"))
        {
            if (transform.GetChild(0).gameObject.name == "ColliderAI")
            {
                print("into Player");
                transform.gameObject.GetComponent<Rigidbody>().velocity = transform.gameObject.GetComponent<Rigidbody>().velocity / 2;
            }
        }

        // This is a separate check rather than an else, but one object carries one tag, so each
        // contact halves the velocity at most once. For example, a velocity of 20 becomes 10.
        if (Other.transform.gameObject.CompareTag("AI"))
        {
            if (transform.GetChild(0).gameObject.name == "ColliderAI")
            {
                transform.gameObject.GetComponent<Rigidbody>().velocity = transform.gameObject.GetComponent<Rigidbody>().velocity / 2;
            }
        }
    }

    void OnCollisionEnter(Collision collision)
    {
    }
}

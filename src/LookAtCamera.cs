/*
 * Keeps a sprite turned toward the main camera every frame. It blinks the sprite, shown for half a
 * second and then hidden for half a second, for as long as isBlinking stays true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LookAtCamera : MonoBehaviour
{
    public Transform target;

    SpriteRenderer image;
    int counter = 0;
    bool blink = false;
    int blinkSpeed = 5;
    bool isBlinking = true;

    // Use this for initialization
    void Start()
    {
        // This replaces any target set in the Inspector.
        target = Camera.main.transform;
        image = transform.GetComponent<SpriteRenderer>();
        StartCoroutine(BlinkImage());
    }

    // Update is called once per frame
    void Update()
    {
        transform.LookAt(target);
    }

    public IEnumerator BlinkImage()
    {
        while (isBlinking)
        {
            image.enabled = true;
            yield return new WaitForSeconds(0.5f);
            image.enabled = false;
            yield return new WaitForSeconds(0.5f);
        }
    }
}

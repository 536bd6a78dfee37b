using UnityEngine;

public class MyScript : MonoBehaviour
{

    /// <summary>
    /// Infinity means there is no previous distance yet, so the first two-finger frame only records
    /// the distance.
    /// </summary>
    float lastZoomDistance = float.PositiveInfinity;
    float maxZoomOut = 200;
    float maxZoomIn = 50;
    float zoomSpeed = 2;
    Vector3 zoomCenter = Vector3.zero;
    void Update()
    {
        // If there are two touches on the device...
        if (Input.touchCount >= 2)
        {
            // Store both touches.
            Vector2 touch1, touch2;

            Vector2 v2Pos = new Vector2(this.transform.position.x, this.transform.position.y);
            touch1 = Input.GetTouch(0).position - v2Pos;
            touch2 = Input.GetTouch(1).position - v2Pos;
            // The world point under the middle of the two fingers, at the camera's own depth.
            zoomCenter = GetComponent<Camera>().ScreenToWorldPoint((Input.GetTouch(0).position + Input.GetTouch(1).position) / 2);
            zoomCenter.z = transform.position.z;

            // Find the difference in the distances between each frame.
            float zoomDistance = Vector2.Distance(touch1, touch2);
            if (lastZoomDistance == float.PositiveInfinity)
            {
                lastZoomDistance = zoomDistance;
            }
            else
            {
                // Spreading the fingers raises orthographicSize by a fixed 2 per frame, however
                // far they spread. A step is skipped if it would leave the 50 to 200 range, so a
                // size of 199 stays 199.
                if (zoomDistance > lastZoomDistance && GetComponent<Camera>().orthographicSize + zoomSpeed <= maxZoomOut)
                {
                    GetComponent<Camera>().orthographicSize = GetComponent<Camera>().orthographicSize + zoomSpeed;
                    // Each step moves the camera a Time.deltaTime fraction toward zoomCenter.
                    transform.position = Vector3.Lerp(transform.position, zoomCenter, Time.deltaTime);
                }

                else if (zoomDistance < lastZoomDistance && GetComponent<Camera>().orthographicSize - zoomSpeed >= maxZoomIn)
                {

                    GetComponent<Camera>().orthographicSize = GetComponent<Camera>().orthographicSize - zoomSpeed;

                    transform.position = Vector3.Lerp(transform.position, zoomCenter, Time.deltaTime);
                }
            }
            lastZoomDistance = zoomDistance;
        }
    }
}

/*
 * Moves a UI element in an endless loop through the anchored positions of pathParent's children,
 * which Start caches in child order and FixedUpdate follows.
 */
using UnityEngine;

public class FlareMove : MonoBehaviour
{
	public GameObject pathParent;
	Vector2[] pathPoints;
	int nextPathCounter;
	RectTransform myRect;
	Vector3 refVector;

	public float speed = 10;

	// Use this for initialization
	void Start ()
	{
		refVector = Vector3.zero;
		myRect = GetComponent<RectTransform> ();
		// Point 0 is where the element starts, so the first target is point 1.
		nextPathCounter = 1;
		int pointCount = pathParent.transform.childCount;
		pathPoints = new Vector2[ pointCount ];
		for ( int i = 0 ; i < pointCount ; i++ )
		{
			pathPoints[ i ] = pathParent.transform.GetChild( i ).GetComponent<RectTransform>().anchoredPosition;
		}

		myRect.anchoredPosition = pathPoints[ 0 ];
	}

	private void FixedUpdate ()
	{
		myRect.anchoredPosition = Vector3.MoveTowards( myRect.anchoredPosition , pathPoints[ nextPathCounter ] , Time.smoothDeltaTime * speed );
		// The target advances within 50 units, before the element reaches it exactly.
		if ( Vector3.Distance( myRect.anchoredPosition , pathPoints[ nextPathCounter ] ) < 50 )
		{
			nextPathCounter++;
		}

		// After the last point, the path wraps back to point 0.
		if ( nextPathCounter == pathPoints.Length ) nextPathCounter = 0;
		
	}
}

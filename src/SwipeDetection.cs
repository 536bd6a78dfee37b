/*
 * Turns a left-button drag into a swipe and passes right and left swipes to the CarSelectionCamera
 * on the same object. iTouchStateFlag is 0 when idle, 1 while tracking from the press point and 2
 * once a swipe fires. Each tracking frame classifies the current pointer against the press point.
 * The first non-Null result fires once and drops back to idle, so one press gives at most one
 * swipe.
 */
using UnityEngine;

public class SwipeDetection : MonoBehaviour {
	
	private CarSelectionCamera carSelectionCamera;
	
	private float fInitialX;	
	private float fInitialY;		
	private float fFinalX;
	private float fFinalY;
	private float inputX;
	private float inputY;
	private float slope;
	private float fDistance;
	private float iTouchStateFlag;
	private float fSensitivity = 15; //Change this value to change the sensitivity of the swipe
	private SwipeDirection sSwipeDirection;
	
	public enum SwipeDirection
	{
		Null, Duck, Jump, Right, Left
	};
	

	
	// Use this for initialization
	void Start () {
		
		carSelectionCamera = transform.GetComponent<CarSelectionCamera>();
		
		fInitialX = 0;
		fInitialY = 0;	
		fFinalX = 0;
		fFinalY = 0;
		inputX = 0;
		inputY = 0;
		iTouchStateFlag = 0;
		sSwipeDirection = SwipeDirection.Null;
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		//Script works for both desktop and mobile. Use left mouse button for Desktop testing
		if (iTouchStateFlag == 0 && Input.GetMouseButtonDown(0)) 
		{
			fInitialX = Input.mousePosition.x;
			fInitialY = Input.mousePosition.y;
			sSwipeDirection = SwipeDirection.Null;
			iTouchStateFlag = 1;
		}
		if(iTouchStateFlag == 1)
		{
			fFinalX = Input.mousePosition.x;
			fFinalY = Input.mousePosition.y;
			sSwipeDirection = swipeDirection();
			
			if(sSwipeDirection == SwipeDirection.Right)
			{
				carSelectionCamera.OnMoveRight();
			}
			else if (sSwipeDirection == SwipeDirection.Left)
			{
				carSelectionCamera.OnMoveLeft();
			}
			if (sSwipeDirection != SwipeDirection.Null)
				iTouchStateFlag = 2;
		}
		
		//Incase swipe conditions are not met
		if(iTouchStateFlag == 2 || Input.GetMouseButtonUp(0))
		{	
			iTouchStateFlag = 0;
		}
		
	}
	
	/// <summary>
	/// Hands out the last direction once and clears it, so a second call returns Null until a new
	/// swipe is classified.
	/// </summary>
	public SwipeDirection getSwipeDirection(){
		if (sSwipeDirection != SwipeDirection.Null)
		{
			SwipeDirection localSwipeDir = sSwipeDirection;
			sSwipeDirection = SwipeDirection.Null;
			return localSwipeDir;
		}
		else
			return SwipeDirection.Null;
	}
	
	SwipeDirection swipeDirection()
	{
		inputX = fFinalX - fInitialX;
		inputY = fFinalY - fInitialY;
		
		// Flatter than 45 degrees gives Right or Left by the sign of inputX; steeper gives Jump
		// upward or Duck downward. A vertical upward drag has inputX 0 and an infinite slope, so
		// it is Jump. Exactly 45 degrees, such as 10 by 10, matches no branch and stays Null.
		slope = inputY/inputX;
		fDistance = Mathf.Sqrt(Mathf.Pow(fFinalY - fInitialY,2) + Mathf.Pow(fFinalX - fInitialX, 2));
		
		
		// Drags no longer than a fifteenth of the screen width count as nothing, and tracking
		// continues. On a 1080-pixel-wide screen that threshold is 72 pixels.
		if(fDistance <= Screen.width/fSensitivity)
		{
			return SwipeDirection.Null;
		}
		else if( inputX >= 0 && inputY > 0 && slope > 1)
		{
			return SwipeDirection.Jump;	
		}
		else if( inputX <= 0 && inputY > 0 && slope < -1)
		{
			return SwipeDirection.Jump;
		}
		else	if( inputX > 0 && inputY >= 0 && slope < 1 && slope >= 0)
		{
			return SwipeDirection.Right;	
		}
		else if( inputX > 0 && inputY <= 0 && slope > -1 && slope <= 0)
		{
			return SwipeDirection.Right;	
		}
		else if( inputX < 0 && inputY >= 0 && slope > -1 && slope <= 0)
		{
			return SwipeDirection.Left;
		}
		else if( inputX < 0 && inputY <= 0 && slope >= 0 && slope < 1)
		{
			return SwipeDirection.Left;
		}
		else if( inputX >= 0 && inputY < 0 && slope < -1)
		{
			return SwipeDirection.Duck;
		}
		else if( inputX <= 0 && inputY < 0 && slope > 1)
		{
			return SwipeDirection.Duck;
		}

		return SwipeDirection.Null;
		
	}
}

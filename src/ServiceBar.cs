/*
 * Drives one service bar's Image in a fixed green. The colour's alpha shows how full the bar is.
 * StartAnimation waits the given delay, then sets the bar to the stored opacity and fades its
 * alpha to 0 over 0.8 seconds. StopDecreasingOpacity cancels a pending fade and shows the bar
 * solid.
 */
using UnityEngine;
using UnityEngine.UI;

public class ServiceBar : MonoBehaviour {

	Image _image;

	public void SetBarThickness (float ratio)
	{
		_image.color = new Color (88 / 255f, 167 / 255f, 88 / 255f, ratio);
	}

	void Awake ()
	{
		_image = GetComponent<Image> ();
	}

	float opacity;

	public void StartAnimation (float time)
	{
		opacity = 1;
		Invoke ("InvokeDecreaseOpacity", time);
	}

	void InvokeDecreaseOpacity ()
	{
		SetBarThickness (opacity);

		// CrossFadeAlpha fades the CanvasRenderer's alpha, which is separate from Image.color.
		// This zero-length cross-fade resets that layer, so each pass starts from full visibility.
		_image.CrossFadeColor (new Color (88 / 255f, 167 / 255f, 88 / 255f, 1), 0, false, true);
		_image.CrossFadeAlpha (0f, 0.8f, false);
	}

	public void StopDecreasingOpacity ()
	{
		CancelInvoke ("InvokeDecreaseOpacity");
		_image.CrossFadeColor (new Color (88 / 255f, 167 / 255f, 88 / 255f, 1), 0, true, true);
		SetBarThickness (1);
	}



	// Update is called once per frame
	void Update ()
	{

	}
}

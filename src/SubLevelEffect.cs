/*
 * Shows a pressed sprite while the mouse is held on this object and restores the sprite saved at
 * Start when the button is released.
 */
using UnityEngine;
using UnityEngine.UI;

public class SubLevelEffect : MonoBehaviour
{
	public Image bgImage;
	public Sprite pressedSprite;
	Sprite normalSprite;
	void Start () {
		normalSprite = bgImage.GetComponent<Image> ().sprite;
	}
	void Update () {
		
	}
	/// <summary>
	/// Unity calls this only when the object has a collider.
	/// </summary>
	void OnMouseDown () {
		Debug.Log ("Mouse Moving");
		bgImage.sprite = pressedSprite;
	}
	void OnMouseUp () {
		bgImage.sprite = normalSprite;
	}
}

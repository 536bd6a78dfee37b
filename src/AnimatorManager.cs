/*
 * Holds animators for the home-screen and settings buttons and exposes them through a static
 * instance, which is set in Start, so other scripts can reach them.
 */
using UnityEngine;

public class AnimatorManager : MonoBehaviour {
	#region PUBLIC VARS
	public static AnimatorManager instance;

	public Animator homePlayBtnAnim;
	public Animator homeStoreBtnAnim;
	public Animator homeSettingsBtnAnim;

	public Animator settingsAudioBtnAnim;
	public Animator settingsControlsBtnAnim;
	public Animator settingsBottomBtnAnim;
	#endregion

	#region UNITY DELGATES
	void Start () {
		instance = this;
	}

	void Update () {
	
	}
	#endregion
}

using UnityEngine;

/// <summary>
/// Full screen GUITexture fade, driven each frame by the starting and ending flags.
/// </summary>
public class SceneFadeInOut : MonoBehaviour {

	public static SceneFadeInOut instance;
	public float fadeSpeed=1.5f;          
	public bool sceneStarting;      // Indicates whether the scene is starting or ending.
	public bool sceneEnding;

	void Awake ()
	{
		instance = this;
		// Stretches the texture to the screen size at load; a later resize is not followed.
		GetComponent<GUITexture>().pixelInset = new Rect( 0, 0, Screen.width, Screen.height );
	}

	// Use this for initialization
	void Start () {
		
	}
	// Update is called once per frame
	void	Update ()
	{
		// If the scene is starting...
		if(sceneStarting && !sceneEnding)
			StartScene();
		// If both flags are true or both false, no fade runs.
		if (sceneEnding && !sceneStarting)
			EndScene();
	}

	public void FadeToClear(){
		// Lerp the colour of the texture between itself and transparent.
		GetComponent<GUITexture>().color = Color.Lerp(GetComponent<GUITexture>().color, Color.clear, fadeSpeed * Time.deltaTime);
	}

	public void FadeToBlack(){
		// Lerp the colour of the texture between itself and black.
		GetComponent<GUITexture>().color = Color.Lerp(GetComponent<GUITexture>().color, Color.black, fadeSpeed * Time.deltaTime);
	}


	public void StartScene()
	{
		// Fade the texture to clear.
		FadeToClear();
		
		// If the texture is almost clear...
		if(GetComponent<GUITexture>().color.a <= 0.05f)
		{
			// ... set the colour to clear.
			GetComponent<GUITexture>().color = Color.clear;
		}
	}
	
	public void EndScene()
	{
		// Start fading towards black.
		FadeToBlack();
	}

	public void FadeInOut(){
		// Between 5% and 95% alpha neither branch runs, so this only starts a fade at either end.
		if(GetComponent<GUITexture>().color.a <= 0.05f){
			FadeToBlack();
		}

		if(GetComponent<GUITexture>().color.a >= 0.95f){
			FadeToClear();
		}
	}

	public void FadeIn(){
		// Despite the name, this fades to black.
		instance.sceneStarting = false;
		instance.sceneEnding = true;
	}

	public void FadeOut(){
		instance.sceneStarting = true;
		instance.sceneEnding = false;
	}
}

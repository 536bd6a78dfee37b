/*
 * Shares the player's rank as plain text on Android. It builds an ACTION_SEND Intent through
 * Unity's JNI wrappers and starts it from Unity's current activity, so Android lets the player
 * pick an app to handle it.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class GeneralSharing : MonoBehaviour {

   
    [DllImport("__Internal", EntryPoint = "sampleTextMethod")]
    private static extern void sampleTextMethod(string message);
  
    public void OnAndroidTextSharingClick()
    {
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");

        // Must run before the message text is built, because playerRank is read from the field
        // this call fills.
        GetRank();

        // The Intent setters return the Intent itself, which is why each one is called with an
        // AndroidJavaObject return type.
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
    
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
  
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TITLE"), "Score Sharing ");
    
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "Can You Beat My Score? I Got " + playerRank + "Rank in Speedster.\nhttps://play.google.com/store/apps/details?id=com.prilatix.speedster");
        
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObject);

    }

    private string playerRank;

    public void GetRank()
    {
        int rank = DataStorage.GetUserRank((CITIES)DataStorage.GetCurrentTrack(), (ROUNDS)Globals.roundId, Globals.levelId);
        // Stores the rank digits followed by the suffix Utility.GetDigitFollow returns for that
        // rank.
        playerRank = rank.ToString() + Utility.GetDigitFollow(rank);
    }

    // Use this for initialization
    void Start () {
    
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}

using System;
using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Persistent interstitial ad player on the object named "AdmobManager"; Awake keeps one instance
/// across scene loads and destroys later duplicates.
/// </summary>
public class AdmobManager : MonoBehaviour
{
    public string interstitialAdUnitId = "PROVIDE_YOUR_AD_UNIT_ID_HERE";

    public static AdmobManager instance;

    InterstitialAd interstitial;

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Shows the interstitial if one is loaded; otherwise asks for one.
    /// </summary>
    public void ShowInterstitial()
    {
        if (interstitial != null && interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
            RequestInterstitial();
        }
    }

    void RequestInterstitial()
    {
        if (interstitial != null)
        {
            interstitial.Destroy();
        }
        interstitial = new InterstitialAd(interstitialAdUnitId);
        interstitial.OnAdClosed += HandleAdClosed;
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    /// <summary>
    /// Each shown interstitial is used once, so the next one is asked for straight away.
    /// </summary>
    void HandleAdClosed(object sender, EventArgs args)
    {
        RequestInterstitial();
    }
}

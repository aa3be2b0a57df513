using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Kept from scene to scene: asks the ad service for the banner and the interstitial shown at the end of a game.
/// </summary>
public class AdsManager : MonoBehaviour
{
    public static AdsManager instance;

    public string bannerPlacement = "banner";
    public string interstitialPlacement = "video";

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    public void RequestBanner()
    {
        Advertisement.Banner.Show(bannerPlacement);
    }

    public void ShowInterstitial()
    {
        Advertisement.Show(interstitialPlacement);
    }
}

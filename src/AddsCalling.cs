/*
 * Routes ad requests to AdmobScript, InterstitialAdTest, AdViewTest and NativeAdTest. Most of
 * these requests are gated on the PlayerPrefs int isAdsoff. Level, Pause, LevelFailed,
 * LevelCompleted and RewardedVideo all delegate to Play, so each of them shows the same
 * interstitial.
 */
using UnityEngine;

public class AddsCalling : MonoBehaviour {

    public static void Play()
    {
       
            // GetInt returns 0 for a key that was never saved, so ads show by default until
            // isAdsoff holds a nonzero value.
            if (PlayerPrefs.GetInt("isAdsoff") == 0)
            {
            
                InterstitialAdTest.instance.ShowInterstitial();
            }

    }

    public static void Level()
    {
        Play();
    }
    public static void Pause()
    {
        Play();
    }
    public static void LevelFailed()
    {
        Play();
    }
    public static void LevelCompleted()
    {
        Play();
    }
    public static void RewardedVideo()
    {
        Play();
    }
    public static void LoadFbInterstitial()
    {
        if (PlayerPrefs.GetInt("isAdsoff") == 0)
        {
            InterstitialAdTest.instance.LoadInterstitial();
        }
    }

    public static void BannerAtTop()
    {
        if (PlayerPrefs.GetInt("isAdsoff") == 0)
        {
            AdmobScript.BannerTR();
        }
    }
    public static void BannerAtPannels()
    {
        if (PlayerPrefs.GetInt("isAdsoff") == 0)
        {
            AdmobScript.BannerBL();
        }
    }
    public static void ShowFbNative()
    {
        if (PlayerPrefs.GetInt("isAdsoff") == 0)
        {
            NativeAdTest.instance.LoadAd();
        }
    }
    public static void HideFbNative()
    {
        if (PlayerPrefs.GetInt("isAdsoff") == 0)
        {
            NativeAdTest.instance.OnDestroy();
        }
    }
    /// <summary>
    /// Unlike the other methods, this one skips the isAdsoff check; it shows both top banners and
    /// then hides both in the same call.
    /// </summary>
    public static void BannerAds()
    {
        AdmobScript.BannerTR();
        AdViewTest.instance.ShowBannerTop();
        AdmobScript.Hidee();
        AdViewTest.instance.Hidee();
    }
    /// <summary>
    /// Opens the store page with no ad check.
    /// </summary>
    public static void ShowRating()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.pet.care");
    }
}

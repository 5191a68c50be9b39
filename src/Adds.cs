/*
 * Sets up the ad SDKs at startup and exposes parameterless public methods that forward to
 * AdmobScript banner positions or to AddsCalling. Start keeps the object across scene loads, stops
 * the screen from sleeping, caches a Chartboost interstitial, and initialises AdMob and
 * IronSource. Every AddsCalling method reached from here ends in the same interstitial request.
 */
using UnityEngine;

using UnityEngine.UI;
using ChartboostSDK;

public class Adds:MonoBehaviour {
	// Use this for initialization
	void Start () {
		DontDestroyOnLoad (transform.gameObject);
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Chartboost.cacheInterstitial (CBLocation.Default);
        AdmobScript.instance.initAdmob();
		// IronSource is initialised with the app key before the interstitial load below is
		// requested.
		IronSource.Agent.init(AddIds.Appkey);
		IronSource.Agent.loadInterstitial();
    }
	public void BannerTopLeft()
	{
		AdmobScript.BannerTL ();
	}
	public void BannerTopRight()
	{
		AdmobScript.BannerTR ();
	}
	public void BannerTopCenter()
	{
		AdmobScript.BannerTC ();
	}
	public void BannerBottomLeft()
	{
		AdmobScript.BannerBL ();
	}
	public void BannerBottomRight()
	{
		AdmobScript.BannerBR ();
	}
	public void BannerBottomCenter()
	{
		AdmobScript.BannerBC ();
	}
	/// <summary>
	/// Besides hiding the banner, this also requests an interstitial through
	/// AddsCalling.RewardedVideo.
	/// </summary>
	public void HideAdmobBannerAd()
	{
		AdmobScript.Hidee ();
		AddsCalling.RewardedVideo ();
	}
	public void ShowAdmobInterstitialAd()
	{
		AddsCalling.Play();
	
	}
	public void LogGoogleAnalytics()
	{
			AddsCalling.Level ();
	}
	public void ShowChartboost()
	{
			AddsCalling.Pause ();
	  
	}
	public void ShowUnityAd()
	{
		AddsCalling.LevelFailed ();
	
	}
	public void AdmobReward()
	{
			AddsCalling.LevelCompleted ();
	 
	}
}

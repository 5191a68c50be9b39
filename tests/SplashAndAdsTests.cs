/*
 * Checks the splash screen's connectivity-gated load of MainMenu and the ad layer: SDK start-up,
 * banner placement, and the isAdsoff switch that gates every ad call. Reachability is set before
 * Splash loads, because the splash decides on start whether to load or to show its alert. Ad
 * results are read back from the AdmobScript, InterstitialAdTest and NativeAdTest instances and
 * from log lines. The rating test checks the store links that are opened and the saved RateUs
 * flag.
 */
using System;
using UnityEngine;
using Xunit;

public class SplashAndAdsTests : GameTest
{
    [Fact]
    public void Online_the_splash_loads_MainMenu_after_three_seconds_with_the_bar_filled()
    {
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Load("Splash");
        var splash = UnityEngine.Object.FindObjectOfType<Splash>();
        // While online, the splash waits about three seconds before loading, with its loading
        // panel hidden until then.
        Engine.Run(2.9f);
        Assert.Equal("Splash", ActiveScene);
        Assert.False(splash.Loading.activeSelf);

        Engine.Run(0.2f);
        Assert.Equal("MainMenu", ActiveScene);
        // By the time MainMenu is active the bar is full and reads "100%", and no alert was shown.
        Assert.Equal(1, splash.LoadingSlider.fillAmount);
        Assert.Equal("100%", splash.LoadingText.text);
        Assert.False(splash.Alert.activeSelf);
    }

    [Fact]
    public void Offline_the_splash_shows_the_alert_and_loads_once_the_connection_returns()
    {
        Application.internetReachability = NetworkReachability.NotReachable;
        Load("Splash");
        var splash = UnityEngine.Object.FindObjectOfType<Splash>();
        Engine.Run(5);
        Assert.True(splash.Alert.activeSelf);
        Assert.Equal("Splash", ActiveScene);

        // Once reachability returns, MainMenu loads within 3.2 seconds, and the single log entry
        // shows that it loads only once.
        Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
        Engine.Run(3.2f);
        Assert.Equal("MainMenu", ActiveScene);
        Assert.Single(Log, line => line == "Loaded scene MainMenu");
    }

    [Fact]
    public void Adds_start_initialises_the_ad_sdks_and_keeps_its_object_across_a_load()
    {
        Load("Splash");
        var adds = UnityEngine.Object.FindObjectOfType<Adds>();
        // Adds' start-up initialises each ad SDK, queues the first interstitial and sets the
        // screen never to sleep.
        Assert.True(AdmobScript.instance.initialised);
        Assert.Contains("Chartboost: cache interstitial at Default", Log);
        Assert.Contains("ironSource: init " + AddIds.Appkey, Log);
        Assert.Contains("ironSource: load interstitial", Log);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);

        Load("Shop");
        // Unity's bool conversion is true only for objects that were not destroyed, so both
        // objects survived the load of Shop.
        Assert.True(adds);
        Assert.True(AdmobScript.instance);
    }

    [Fact]
    public void Banner_handlers_ask_for_their_corners_and_hiding_the_banner_shows_an_interstitial()
    {
        Load("Splash");
        var adds = UnityEngine.Object.FindObjectOfType<Adds>();
        // Pairs each banner handler with the corner name it should request.
        var corners = new (Action, string)[]
        {
            (adds.BannerTopLeft, "top-left"), (adds.BannerTopRight, "top-right"), (adds.BannerTopCenter, "top-center"),
            (adds.BannerBottomLeft, "bottom-left"), (adds.BannerBottomRight, "bottom-right"), (adds.BannerBottomCenter, "bottom-center"),
        };
        foreach (var (show, corner) in corners)
        {
            show();
            Assert.Equal(corner, AdmobScript.instance.banner);
        }

        // Hiding the banner clears it and shows an interstitial in its place.
        adds.HideAdmobBannerAd();
        Assert.Null(AdmobScript.instance.banner);
        Assert.True(InterstitialAdTest.instance.shown);
    }

    [Fact]
    public void Ads_show_only_while_isAdsoff_is_0()
    {
        Load("Splash");
        var adds = UnityEngine.Object.FindObjectOfType<Adds>();
        // Any value other than 0 turns ads off, so with 1 no entry point may show, load or place
        // an ad.
        PlayerPrefs.SetInt("isAdsoff", 1);
        Action[] entries =
        {
            AddsCalling.Play, AddsCalling.Level, AddsCalling.Pause, AddsCalling.LevelFailed, AddsCalling.LevelCompleted,
            AddsCalling.RewardedVideo, adds.ShowAdmobInterstitialAd, adds.LogGoogleAnalytics, adds.ShowChartboost,
            adds.ShowUnityAd, adds.AdmobReward,
        };
        foreach (var entry in entries)
            entry();
        AddsCalling.LoadFbInterstitial();
        AddsCalling.ShowFbNative();
        AddsCalling.BannerAtTop();
        Assert.False(InterstitialAdTest.instance.shown);
        Assert.False(InterstitialAdTest.instance.loaded);
        Assert.False(NativeAdTest.instance.shown);
        Assert.Null(AdmobScript.instance.banner);

        PlayerPrefs.SetInt("isAdsoff", 0);
        foreach (var entry in entries)
        {
            // The shown flag is reset before each entry, so each entry point is checked on its own
            // and not left true by the previous one.
            InterstitialAdTest.instance.shown = false;
            entry();
            Assert.True(InterstitialAdTest.instance.shown);
        }
        AddsCalling.LoadFbInterstitial();
        Assert.True(InterstitialAdTest.instance.loaded);
        AddsCalling.ShowFbNative();
        Assert.True(NativeAdTest.instance.shown);
        AddsCalling.HideFbNative();
        Assert.False(NativeAdTest.instance.shown);
        // BannerAtTop places the banner top-right and BannerAtPannels places it bottom-left.
        AddsCalling.BannerAtTop();
        Assert.Equal("top-right", AdmobScript.instance.banner);
        AddsCalling.BannerAtPannels();
        Assert.Equal("bottom-left", AdmobScript.instance.banner);
    }

    [Fact]
    public void Rating_opens_the_store_addresses()
    {
        Load("Gameplay");
        // The opened store link is observed through the log.
        AddsCalling.ShowRating();
        Assert.Contains("Application.OpenURL: https://play.google.com/store/apps/details?id=com.example.pet.care", Log);

        UIManager.Instance.Rate = "https://example.com/rate";
        // RateUs opens the link set in Rate and saves RateUs as 1.
        UIManager.Instance.RateUs();
        Assert.Contains("Application.OpenURL: https://example.com/rate", Log);
        Assert.Equal(1, PlayerPrefs.GetInt("RateUs"));
    }
}

// Stand-ins for the ad SDKs that the scripts call (Chartboost, ironSource, the AdMob script and the
// Facebook Audience Network sample scripts). There is no network and no ad: each call logs what the
// SDK would load or show, and the ad objects keep what is up, so a run shows what the game asked for.
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");
        readonly string location;
        CBLocation(string location) { this.location = location; }
        public override string ToString() => location;
    }

    public static class Chartboost
    {
        public static void cacheInterstitial(CBLocation location)
        {
            Debug.Log("Chartboost: cache interstitial at " + location);
        }
    }
}

public class IronSource
{
    public static IronSource Agent { get; } = new IronSource();

    public void init(string appKey) => Debug.Log("ironSource: init " + appKey);
    public void loadInterstitial() => Debug.Log("ironSource: load interstitial");
}

public class AdmobScript : MonoBehaviour
{
    public static AdmobScript instance;
    public bool initialised;
    /// <summary>The corner of the banner that is up, or null.</summary>
    public string banner;

    void Awake() => instance = this;

    public void initAdmob()
    {
        initialised = true;
        Debug.Log("AdMob: init");
    }

    public static void BannerTL() => Show("top-left");
    public static void BannerTR() => Show("top-right");
    public static void BannerTC() => Show("top-center");
    public static void BannerBL() => Show("bottom-left");
    public static void BannerBR() => Show("bottom-right");
    public static void BannerBC() => Show("bottom-center");

    public static void Hidee()
    {
        instance.banner = null;
        Debug.Log("AdMob: hide banner");
    }

    static void Show(string corner)
    {
        instance.banner = corner;
        Debug.Log("AdMob: show banner at " + corner);
    }
}

public class InterstitialAdTest : MonoBehaviour
{
    public static InterstitialAdTest instance;
    public bool loaded, shown;

    void Awake() => instance = this;

    public void LoadInterstitial()
    {
        loaded = true;
        Debug.Log("Audience Network: load interstitial");
    }

    public void ShowInterstitial()
    {
        shown = true;
        Debug.Log("Audience Network: show interstitial");
    }
}

public class NativeAdTest : MonoBehaviour
{
    public static NativeAdTest instance;
    public bool shown;

    void Awake() => instance = this;

    public void LoadAd()
    {
        shown = true;
        Debug.Log("Audience Network: show native ad");
    }

    public void OnDestroy()
    {
        shown = false;
        Debug.Log("Audience Network: close native ad");
    }
}

public class AdViewTest : MonoBehaviour
{
    public static AdViewTest instance;
    public bool shown;

    void Awake() => instance = this;

    public void ShowBannerTop()
    {
        shown = true;
        Debug.Log("Audience Network: show banner at top");
    }

    public void Hidee()
    {
        shown = false;
        Debug.Log("Audience Network: hide banner");
    }
}

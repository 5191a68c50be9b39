/*
 * Holds the ad network identifiers as static members that other classes read; Adds passes Appkey
 * to IronSource when it initialises.
 */
using UnityEngine;
public class AddIds : MonoBehaviour
{
	public static string AdmobBannerId = "YOUR_ADMOB_BANNER_ID";
	public static string AdmobInterstitialId = "YOUR_ADMOB_INTERSTITIAL_ID";

 


	/// <summary>
	/// The two Chartboost values are const, so they are fixed at compile time, unlike the static
	/// strings around them.
	/// </summary>
	public const string ChartbostApp = "YOUR_CHARTBOOST_APP_ID";
	public const string ChartboostSig = "YOUR_CHARTBOOST_APP_SIGNATURE";
	public static string Appkey = "YOUR_IRONSOURCE_APP_KEY";

	public static string FBInit     = "YOUR_FB_INTERSTITIAL_PLACEMENT_ID";

	public static string FBBanner = "YOUR_FB_BANNER_PLACEMENT_ID";
	public static string FBNative = "YOUR_FB_NATIVE_PLACEMENT_ID";
 

}

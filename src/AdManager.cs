/*
 * Static wrapper around the AdMob and ChartBoost Android plugins. Init must run first: it
 * registers both SDKs, starts ChartBoost and pre-caches its more-apps page. After that, the banner
 * and interstitial calls can be made from any scene. A failed interstitial receive logs the error
 * and calls RequestInterstitial again; the other interstitial handlers only log.
 */
using UnityEngine;

[System.Serializable]
public class AdManager : MonoBehaviour {
	
	[System.NonSerialized]
	private static  string publisherId = "YOUR_ADMOB_PUBLISHER_ID";
	
	public static  void  Init() {
		AdMobAndroid.init(publisherId);
		ChartBoostAndroid.init("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE") ;
		ChartBoostAndroid.onStart();
		ChartBoostAndroid.cacheMoreApps();
	}
	
	public static  void  ShowAd() {
		// The banner size is chosen by pixel width, so a 1080-wide screen gets the 728x90 tablet
		// banner and a 720-wide one gets the 320x50 phone banner.
		if (Screen.width >= 1000)
			// 728
		{
			AdMobAndroid.createBanner(AdMobAndroidAd.tablet_728x90, AdMobAdPlacement.BottomCenter);
		}
		else
			// 320
		{
			AdMobAndroid.createBanner(AdMobAndroidAd.phone_320x50, AdMobAdPlacement.BottomCenter);
		}
	}
	
	public static  void  HideAd() {
		AdMobAndroid.destroyBanner();
	}
	
	public static  void  RequestInterstitial() {
		// Caching is skipped when an interstitial is already cached, so repeated calls don't start
		// extra loads.
		if (!(ChartBoostAndroid.hasCachedInterstitial(null)) )
		{
			ChartBoostAndroid.cacheInterstitial(null);
		}
	}
	
	public static  void  ShowInterstitial() {
		ChartBoostAndroid.showInterstitial(null);
	}

	public static void ShowMoreGame() {
		ChartBoostAndroid.showMoreApps();
	}
	
	public static void  interstitialDismissingScreen() {
		Debug.Log( "interstitialDismissingScreenEvent" );
	}
	
	public static  void  interstitialFailedToReceiveAd(string error) {
		Debug.Log( "interstitialFailedToReceiveAdEvent: " + error );
		RequestInterstitial();
	}
	
	public static  void  interstitialLeavingApplication() {
		Debug.Log( "interstitialLeavingApplicationEvent" );
	}
	
	public static void  interstitialPresentingScreen() {
		Debug.Log( "interstitialPresentingScreenEvent" );
	}
	public static void  interstitialReceivedAd() {
		Debug.Log( "interstitialReceivedAdEvent" );
	}
	public virtual void  Main() {
	}
}

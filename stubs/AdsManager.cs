// Stand-in for the ad networks (AdMob, Unity Ads, Chartboost) and their analytics: each call logs
// what it would show. A rewarded video finishes at once and grants its reward.
using UnityEngine;

public static class AdsManager {
	public static void LogLevelStart (int level) { Debug.Log ("[Ads] analytics: level " + level + " started"); }
	public static void ChartBoostAds () { Debug.Log ("[Ads] Chartboost interstitial"); }
	public static void UnityAds () { Debug.Log ("[Ads] Unity Ads video"); }
	public static void InitializeAdmobInterstitialMethod () { Debug.Log ("[Ads] AdMob interstitial requested"); }
	public static void ShowAdmobInterstitialMethod () { Debug.Log ("[Ads] AdMob interstitial"); }

	public static void WatchAdmobRewardedVideo () {
		Debug.Log ("[Ads] AdMob rewarded video watched");
		Object.FindObjectOfType<GameController> ().AddTime ();
	}
}

using UnityEngine;

/// <summary>
/// Asks MoPub for ads, unless all levels are unlocked or the ad-free item was bought.
/// </summary>
public class AdsManager : SingeltonBase<AdsManager> {

	public void RequestForMopubAd () {
		if (!UserPrefs.unlockAllCheck && !UserPrefs.isIgnoreAds) {
			Debug.Log ("++++ <<<Request Interstital Ad>>>> +++++");
			MoPubAndroid.requestInterstitalAd (UserPrefs._interstitialAdUnitId);
		}
	}
}

/*
 * At scene start, requests a MoPub ad from the AdsManager singleton and counts one more play.
 */
using UnityEngine;

	public class LoadAds : MonoBehaviour {
	
		void Start () {
		SingeltonBase<AdsManager>.Instance.RequestForMopubAd();
		UserPrefs.playCounter++;
		}
	}

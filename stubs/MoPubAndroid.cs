// Stand-in for the MoPub ad SDK: no ad is fetched or shown; each call is kept in a list.
using System.Collections.Generic;

public static class MoPubAndroid
{
	public static List<string> calls = new List<string>();
	public static void requestInterstitalAd(string adUnitId) { calls.Add("requestInterstitalAd " + adUnitId); }
	public static void showInterstitalAd() { calls.Add("showInterstitalAd"); }
	public static void reportApplicationOpen() { calls.Add("reportApplicationOpen"); }
}

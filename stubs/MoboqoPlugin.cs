// Stand-in for the Moboqo ad plugin: no ad is fetched or shown; each call is kept in a list.
using System.Collections.Generic;

public static class MoboqoPlugin
{
	public static List<string> calls = new List<string>();
	public static void initAd(int appId) { calls.Add("initAd " + appId); }
	public static void loadAd() { calls.Add("loadAd"); }
	public static void showAd() { calls.Add("showAd"); }
}

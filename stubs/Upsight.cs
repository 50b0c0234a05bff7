// Stand-in for the Upsight ad and rewards SDK: calls are kept in a list and no content is shown.
// Its purchase and reward events fire only when a test calls them.
using System;
using System.Collections.Generic;

public static class Upsight
{
	public static List<string> calls = new List<string>();
	public static void init(string appToken, string appSecret, string gcmProjectNumber) { calls.Add("init " + appToken); }
	public static void requestAppOpen() { calls.Add("requestAppOpen"); }
	public static void sendContentRequest(string placementID, bool showsOverlayImmediately, bool shouldAnimate, object dimensions) { calls.Add("sendContentRequest " + placementID); }
}

public static class UpsightManager
{
	public static Action<UpsightPurchase> makePurchaseEvent;
	public static Action<UpsightReward> unlockedRewardEvent;
}

public class UpsightPurchase { public string productIdentifier; }

public class UpsightReward { public int quantity; }

// Stand-in for the Google Play in-app billing plugin: no store is reached and nothing is ever
// paid for; each call is kept in a list.
using System.Collections.Generic;

public static class GoogleIAB
{
	public static List<string> calls = new List<string>();
	public static void init(string publicKey) { calls.Add("init"); }

	/// <summary>Answers unpaid: the purchase is only recorded, never granted.</summary>
	public static void purchaseProduct(string sku) { calls.Add("purchaseProduct " + sku + " unpaid"); }
}

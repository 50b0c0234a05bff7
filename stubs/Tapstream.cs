// Stand-in for the Tapstream tracking SDK: nothing is sent; each session created is kept in a list.
using System.Collections.Generic;

public class Tapstream
{
	public static List<string> calls = new List<string>();

	public class Config { }

	public static void Create(string accountName, string developerSecret, Config config) { calls.Add("Create " + accountName); }
}

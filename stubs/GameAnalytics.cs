// Stand-in for the GameAnalytics SDK: design events are kept in a list instead of being sent.
using System.Collections.Generic;

public static class GA
{
	public static class API
	{
		public static class Design
		{
			public static List<string> events = new List<string>();
			public static void NewEvent(string eventName) { events.Add(eventName); }
		}
	}
}

// Stand-in for the GameAnalytics SDK (GameAnalyticsSDK), an analytics service: it prints each event.
using UnityEngine;

namespace GameAnalyticsSDK
{
	public static class GameAnalytics
	{
		public static void NewDesignEvent(string eventName, float eventValue)
		{
			Debug.Log("GameAnalytics: design event " + eventName + " " + eventValue.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
		}
	}
}

// Stand-in for the GameAnalytics SDK: a design event prints "ANALYTICS: <event>".
using UnityEngine;

namespace GameAnalyticsSDK
{
	public static class GameAnalytics
	{
		public static void NewDesignEvent (string eventName)
		{
			Debug.Log ("ANALYTICS: " + eventName);
		}
	}
}

// Stand-in for the Chartboost SDK (ChartboostSDK), an ad service: an interstitial caches at once; showing it
// prints a line and uses it up.
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation HomeScreen = new CBLocation("Home Screen");
		string name;

		CBLocation(string name)
		{
			this.name = name;
		}

		public override string ToString()
		{
			return name;
		}
	}

	public static class Chartboost
	{
		static HashSet<CBLocation> cached = new HashSet<CBLocation>();

		public static void cacheInterstitial(CBLocation location)
		{
			cached.Add(location);
		}

		public static bool hasInterstitial(CBLocation location)
		{
			return cached.Contains(location);
		}

		public static void showInterstitial(CBLocation location)
		{
			if (cached.Remove(location)) Debug.Log("Chartboost: showing interstitial at " + location);
		}
	}
}

// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api), an ad service: an interstitial loads at once;
// showing it prints a line, uses it up and closes it, as a viewer would.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		internal List<string> testDevices;

		public class Builder
		{
			List<string> testDevices = new List<string>();

			public Builder AddTestDevice(string deviceId)
			{
				testDevices.Add(deviceId);
				return this;
			}

			public AdRequest Build()
			{
				return new AdRequest { testDevices = testDevices };
			}
		}
	}

	public class InterstitialAd
	{
		string adUnitId;
		bool loaded;

		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<EventArgs> AdClosed;

		public InterstitialAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			loaded = true;
			Debug.Log("AdMob: interstitial " + adUnitId + " loaded; test devices: " + string.Join(", ", request.testDevices));
			AdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void Show()
		{
			if (!loaded) return;
			loaded = false;
			Debug.Log("AdMob: showing interstitial " + adUnitId);
			AdClosed?.Invoke(this, EventArgs.Empty);
		}

		public void Destroy()
		{
			loaded = false;
		}
	}
}

// Stands in for the AdColony plug-in (namespace AdColony): configuring answers at once, a requested interstitial
// loads at once, an ad that is shown opens and plays to its end (closes) at once; nothing is shown.
using System;
using System.Collections.Generic;

namespace AdColony
{
	public enum AdOrientationType { AdColonyOrientationAll = 2 }

	public enum AdsIAPEngagementType { }

	public class AppOptions
	{
		public string UserId { get; set; }
		public AdOrientationType AdOrientation { get; set; }
	}

	public class AdOptions { }

	public class Zone
	{
		internal string Identifier;
	}

	public class InterstitialAd
	{
		internal InterstitialAd(string zoneId) { ZoneId = zoneId; }

		public string ZoneId { get; private set; }
	}

	public static class Ads
	{
		static List<string> zones;

		public static event Action<List<Zone>> OnConfigurationCompleted;
		public static event Action<InterstitialAd> OnRequestInterstitial;
		public static event Action OnRequestInterstitialFailed;
		public static event Action<InterstitialAd> OnOpened;
		public static event Action<InterstitialAd> OnClosed;
		public static event Action<InterstitialAd> OnExpiring;
		public static event Action<InterstitialAd, string, AdsIAPEngagementType> OnIAPOpportunity;
		public static event Action<string, string> OnCustomMessageReceived;

		public static void Configure(string appId, AppOptions appOptions, params string[] zoneIds)
		{
			zones = new List<string>(zoneIds);
			if (OnConfigurationCompleted != null)
				OnConfigurationCompleted(zones.ConvertAll(z => new Zone { Identifier = z }));
		}

		// a zone that was configured loads its ad
		public static void RequestInterstitialAd(string zoneId, AdOptions adOptions)
		{
			if (zones != null && zones.Contains(zoneId))
			{
				if (OnRequestInterstitial != null) OnRequestInterstitial(new InterstitialAd(zoneId));
			}
			else if (OnRequestInterstitialFailed != null) OnRequestInterstitialFailed();
		}

		public static void ShowAd(InterstitialAd ad)
		{
			if (ad == null) return;
			if (OnOpened != null) OnOpened(ad);
			if (OnClosed != null) OnClosed(ad);
		}
	}
}

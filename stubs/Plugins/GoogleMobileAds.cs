// Stands in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): a requested ad loads at once,
// a rewarded video that is shown plays to its end at once and rewards; nothing is shown.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public enum AdPosition { Bottom = 1 }

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class Reward : EventArgs
	{
		public string Type { get; set; }
		public double Amount { get; set; }
	}

	public class BannerView
	{
		bool loaded, shown;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

		public void LoadAd(AdRequest request) { loaded = true; shown = true; }
		public void Show() { shown = loaded; }
		public void Hide() { shown = false; }
	}

	public class InterstitialAd { }

	public class RewardBasedVideoAd
	{
		static readonly RewardBasedVideoAd instance = new RewardBasedVideoAd();
		bool loaded;

		RewardBasedVideoAd() { }

		public static RewardBasedVideoAd Instance { get { return instance; } }

		public event EventHandler<Reward> OnAdRewarded;
		public event EventHandler<EventArgs> OnAdClosed;

		public void LoadAd(AdRequest request, string adUnitId) { loaded = true; }
		public bool IsLoaded() { return loaded; }

		// plays to its end: the reward is given, the ad is used up and closes
		public void Show()
		{
			if (!loaded) return;
			loaded = false;
			if (OnAdRewarded != null) OnAdRewarded(this, new Reward { Type = "Reward", Amount = 1 });
			if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
		}
	}
}

/*
 * Configures the AdColony SDK for a single interstitial zone, registers its event handlers and
 * requests a first ad, in that order, at Start. The field Ad holds the ad the SDK delivers and is
 * cleared when that ad closes, so GetAd returning null means nothing can be shown. Each close
 * requests the next ad and reports a finished view to the shop menu.
 */
using UnityEngine;
using System.Collections.Generic;


using AdColony;

public class ScAdColony : MonoBehaviour
{
	public  static ScAdColony gAdColony = null;

	private  const string APP_ID = "YOUR_ADCOLONY_APP_ID";
	private  const string ZONE_ID = "YOUR_ADCOLONY_ZONE_ID";

	/// <summary>
	/// Set by OnRequestInterstitial and cleared in OnClosed; null means no ad is ready to show.
	/// </summary>
	InterstitialAd Ad = null;

	void Start()
	{
		gAdColony = this;

		ConfigureAds();

		initializeEventHandlers();

		RequestAd();
	}

	void ConfigureAds()
	{
		AppOptions appOptions = new AppOptions();

		appOptions.UserId = "foo";
		appOptions.AdOrientation = AdOrientationType.AdColonyOrientationAll;
		// Configure AdColony
		string[] zoneIds = new string[] { ZONE_ID };

		Ads.Configure(APP_ID, appOptions, zoneIds);
	}

	void initializeEventHandlers()
	{
		Ads.OnConfigurationCompleted += (
			List<Zone> zones_) => {
		};
		
		Ads.OnRequestInterstitial += (
			InterstitialAd ad_) => {
			Ad = ad_;
		};
		Ads.OnRequestInterstitialFailed += () => {

		};
		Ads.OnOpened += (
			InterstitialAd ad_) => {

			};
		Ads.OnClosed += (
			InterstitialAd ad_) => {
			Ad = null;
			// Requests a new ad for the closed ad's zone, so Ad can be filled again before the
			// next ShowAd call.
			Ads.RequestInterstitialAd(ad_.ZoneId, null);
			// 広告完走
			ScShopMenu.gShopMenu.ResultWatchAd();


			};
		Ads.OnExpiring += (
			InterstitialAd ad_) => {

			};

		Ads.OnIAPOpportunity += (
			InterstitialAd ad_,
			string iapProductId_,
			AdsIAPEngagementType engagement_) => {

			};

		Ads.OnCustomMessageReceived += (
			string type,
			string message) => {

		};
	}

	void RequestAd()
	{
		Ads.RequestInterstitialAd(ZONE_ID, null);
	}

	public void ShowAd()
	{
		// Passes Ad as it stands; ScAdMgr checks GetAd for null before calling this.
		Ads.ShowAd(Ad);
	}

	/// <summary>
	/// 広告が見れるかどうかを返すメソッド
	/// </summary>
	/// <returns>nullだったら，見れない</returns>
	public InterstitialAd GetAd()
	{
		return Ad;
	}


}

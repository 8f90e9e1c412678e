using UnityEngine;
using UnityEngine.Advertisements;

// Unity Ads 보상형 광고
public class ScUnityAdsHelper : MonoBehaviour
{
	public static ScUnityAdsHelper gUnityAdsHelper;

	void Awake()
	{
		gUnityAdsHelper = this;
	}

	public void ShowRewardedAd()
	{
		ShowOptions options = new ShowOptions();
		options.resultCallback = HandleShowResult;
		Advertisement.Show("rewardedVideo", options);
	}

	/// <summary>
	/// Skipped or failed views give nothing; only a finished view calls ResultWatchAd.
	/// </summary>
	private void HandleShowResult(ShowResult result)
	{
		// 광고 완주
		if (result == ShowResult.Finished)
		{
			ScShopMenu.gShopMenu.ResultWatchAd();
		}
	}
}

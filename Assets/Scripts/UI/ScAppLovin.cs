using UnityEngine;

// AppLovin 보상형 광고
public class ScAppLovin : MonoBehaviour
{
	public static ScAppLovin gAppLovin;

	void Awake()
	{
		gAppLovin = this;

		// Only event strings containing REWARDAPPROVEDINFO grant the shop reward; all other events
		// are ignored.
		AppLovin.onAppLovinEventReceived += (string ev) => {
			// 보상 승인
			if (ev.Contains("REWARDAPPROVEDINFO"))
			{
				ScShopMenu.gShopMenu.ResultWatchAd();
			}
		};
	}

	public void ShowRewardedInterstitial()
	{
		AppLovin.ShowRewardedInterstitial();
	}
}

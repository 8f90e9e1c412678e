// Stands in for the AppLovin plug-in: its rewarded ("incentivized") interstitial is always loaded.
public class AppLovin
{
	public static bool IsIncentInterstitialReady() { return true; }

	// the plug-in's event names ("REWARDAPPROVEDINFO" when the reward is given)
	public static event System.Action<string> onAppLovinEventReceived;

	// plays to its end at once
	public static void ShowRewardedInterstitial()
	{
		if (onAppLovinEventReceived != null) onAppLovinEventReceived("REWARDAPPROVEDINFO");
	}
}

using UnityEngine;

// Vungle 보상형 광고
public class ScVungle : MonoBehaviour
{
	public static ScVungle gVungle;

	void Awake()
	{
		gVungle = this;

		// Only a fully watched ad grants the reward; skipped views give nothing.
		Vungle.onAdFinishedEvent += (AdFinishedEventArgs args) => {
			// 광고 완주
			if (args.IsCompletedView)
			{
				ScShopMenu.gShopMenu.ResultWatchAd();
			}
		};
	}

	public void ShowAd()
	{
		Vungle.playAd();
	}
}

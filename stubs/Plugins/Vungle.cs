// Stands in for the Vungle plug-in: its ads load by themselves, so an ad is always available.
public class Vungle
{
	public static bool isAdvertAvailable() { return true; }

	public static event System.Action<AdFinishedEventArgs> onAdFinishedEvent;

	// plays to its end at once
	public static void playAd()
	{
		if (onAdFinishedEvent != null) onAdFinishedEvent(new AdFinishedEventArgs { IsCompletedView = true });
	}
}

public class AdFinishedEventArgs
{
	public bool IsCompletedView { get; set; }
}

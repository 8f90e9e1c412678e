// Stands in for the Unity Ads package (UnityEngine.Advertisements): its ads load by themselves, so every placement is ready.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool IsReady(string placementId) { return true; }

		// plays to its end at once
		public static void Show(string placementId, ShowOptions options)
		{
			if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}
	}

	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public System.Action<ShowResult> resultCallback { get; set; }
	}
}

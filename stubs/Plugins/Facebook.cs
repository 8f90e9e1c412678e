// Stands in for the Facebook SDK for Unity (Facebook.Unity), only what ScFacebook calls. Nothing reaches Facebook:
// a share answers as a player who shares (not cancelled).
namespace Facebook.Unity
{
	public delegate void FacebookDelegate<T>(T result);

	public class ShareResult
	{
		public bool Cancelled { get; internal set; }
	}

	public static class FB
	{
		public static void FeedShare(string link, FacebookDelegate<ShareResult> callback)
		{
			ShareResult r = new ShareResult { Cancelled = false };
			callback(r);
		}
	}
}

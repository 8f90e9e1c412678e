// Stands in for the Facebook SDK for Unity (Facebook.Unity), only what ScFacebook calls. Nothing reaches Facebook:
// a share answers "cancelled" (not shared); only a test's own call to FB.SetTestShared(true) makes shares succeed.
namespace Facebook.Unity
{
	public delegate void FacebookDelegate<T>(T result);

	public class ShareResult
	{
		public bool Cancelled { get; internal set; }
	}

	public static class FB
	{
		static bool s_IsTestShared;

		// for tests only: shares succeed from now on
		public static void SetTestShared(bool isShared) { s_IsTestShared = isShared; }

		public static void FeedShare(string link, FacebookDelegate<ShareResult> callback)
		{
			ShareResult r = new ShareResult { Cancelled = !s_IsTestShared };
			callback(r);
		}
	}
}

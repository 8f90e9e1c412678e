using UnityEngine;
using System.Collections;
using Facebook.Unity;

// 페이스북 공유
public class ScFacebook : MonoBehaviour
{
	public static ScFacebook gFacebook;

	void Awake()
	{
		gFacebook = this;
	}

	// 피드 공유 (공식 사이트)
	public void FeedShare()
	{
		FB.FeedShare(ScGData.gData.strOfficialSiteURL, ShareCallback);
	}

	// 공유되면 서버에 알린다
	private void ShareCallback(ShareResult result)
	{
		// A cancelled share sends nothing, so the server call below only follows a share that was
		// not cancelled.
		if (result.Cancelled)
		{
			return;
		}

		ScNetMgr.guNetMgr.SetNetCallData(ScClientSaveData.gSaveData.nClientSaveData[2, 13] + "=0=0=0=" + ScGData.gData.strUserSeq + "=" + ScGData.gData.strUserID + "=", true, 10302);
		ScNetMgr.guNetMgr.StartCoroutine("NetSendData");
		StartCoroutine(ResultFeedShare());
	}

	private IEnumerator ResultFeedShare()
	{
		while (!ScNetMgr.guNetMgr.GetIsServerComplete())
		{
			yield return null;
		}

		if (ScNetMgr.guNetMgr.GetNetResultDataStr()[0] == "ok")
		{
			// The local flag and top bar refresh only when the server answers "ok".
			ScUserData.gUserData.nFacebookFeed = 1;
			StartCoroutine(ScTopMenu.gTopMenu.SetTopMoneyCash());
		}
	}
}

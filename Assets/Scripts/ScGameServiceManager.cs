using UnityEngine;
using UnityEngine.UI;

// 게임 서비스 (구글 플레이 게임) 로그인
public class ScGameServiceManager : MonoBehaviour
{
	public static ScGameServiceManager gGameServiceManager;

	void Awake()
	{
		gGameServiceManager = this;
	}

	// 로그인 되면 게임 서비스 ID 로 게임에 로그인 (없는 ID 면 ScLoading 이 닉네임을 받아 가입)
	public void Signin()
	{
		UM_GameServiceManager.Instance.Connect();

		// Only a non-empty player ID moves the loading flow on. Otherwise both states stay as they
		// were.
		if (UM_GameServiceManager.Instance.Player.PlayerId != string.Empty)
		{
			ScLoading.guLoading.LoginWindow.transform.FindChild("field_ID").GetComponent<InputField>().text = UM_GameServiceManager.Instance.Player.PlayerId;
			ScLoading.guLoading.nLoadingState = 6;
			ScLoading.guLoading.nLoginState = 1;
		}
	}
}

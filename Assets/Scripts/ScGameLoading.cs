using UnityEngine;
using UnityEngine.UI;
using System.Collections;

// 씬 전환 로딩 화면 (빈 씬 → 대상 씬, 대상 씬이 준비되면 닫는다)
public class ScGameLoading : MonoBehaviour
{
	public static ScGameLoading gGameLoading;

	public GameObject objLoadingUI;										// 로딩 화면
	public int nloadInfoCnt;											// 로딩 진행 수
	public int nMaxAssetCnt;											// 로딩 전체 수
	public bool isSetting;												// 씬 준비 끝
	public bool IsError;												// 씬 준비 실패

	private Image _imgBG;
	private Image _imgLoadingBar;
	private Text _txTip;

	void Awake()
	{
		gGameLoading = this;

		objLoadingUI = transform.FindChild("GameLoading UI").gameObject;
		_imgBG = objLoadingUI.transform.FindChild("img_BG").GetComponent<Image>();
		_imgLoadingBar = objLoadingUI.transform.FindChild("img_LoadingBar").GetComponent<Image>();
		_txTip = objLoadingUI.transform.FindChild("tx_Tip").GetComponent<Text>();
		objLoadingUI.SetActive(false);
	}

	// 로딩 화면 배경 (로딩 어셋)
	public IEnumerator SetLoadingUI()
	{
		for (int i = 0; i < ScLoadAsset.gAsset.pfLoading.Length; i++)
		{
			yield return StartCoroutine(ScLoadAsset.gAsset.DownloadAssetBundle(3, i));
		}
	}

	// 로딩 시작 (fTime: 최소 표시 시간)
	public IEnumerator LoadingStart(float fTime, string strSceneName, AsyncOperation ao)
	{
		// Real time ignores Time.timeScale, so the minimum display time still counts when the game
		// is paused or slowed.
		float fStartTime = Time.realtimeSinceStartup;

		isSetting = false;
		IsError = false;
		nloadInfoCnt = 0;
		// The bar shows nloadInfoCnt divided by this count, so it must stay above zero: with 3 of
		// 6 done, the bar is half full.
		nMaxAssetCnt = 6;												// 마을 유저 데이터 (ScUserData.SetUserData)

		// pfLoading is empty while its bundles are still downloading, and then the previous
		// background sprite stays.
		GameObject pfBG = ScLoadAsset.gAsset.pfLoading.Length > 0 ? ScLoadAsset.gAsset.pfLoading[Random.Range(0, ScLoadAsset.gAsset.pfLoading.Length)] : null;
		if (pfBG != null)											// 타이틀에서 받는 중이면 아직 없다
		{
			_imgBG.sprite = pfBG.GetComponent<Image>().sprite;
		}
		_txTip.text = ScGData.gData.strTip[Random.Range(0, ScGData.gData.strTip.Length)];
		_imgLoadingBar.fillAmount = 0f;
		objLoadingUI.SetActive(true);

		// The target scene is loaded only after the empty scene passed in has finished.
		while (!ao.isDone)												// 빈 씬
		{
			yield return null;
		}

		ao = Application.LoadLevelAsync(strSceneName);
		while (!ao.isDone)
		{
			yield return null;
		}

		// Only the target scene's own setup ends this wait, by setting isSetting or IsError. An
		// error also closes the screen.
		while (!isSetting && !IsError)									// 씬 준비 대기
		{
			_imgLoadingBar.fillAmount = (float)nloadInfoCnt / nMaxAssetCnt;
			yield return null;
		}
		_imgLoadingBar.fillAmount = 1f;

		// Time is counted from the start, loads included, so fTime is a floor: with fTime 2 and
		// loads taking 1.5 s, this waits 0.5 s more.
		while (Time.realtimeSinceStartup - fStartTime < fTime)
		{
			yield return null;
		}

		// MenuDepth needs at least one entry here. Its last entry is the menu to open.
		if (strSceneName == "SnMainMenu")
		{
			// 마을 화면, 전투 결과에서 고른 메뉴면 그 메뉴 (MenuDepth 의 끝, 예: 미션 선택 3)
			ScMainMenu.gMainMenu.SetMenuActive(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);
			ScTopMenu.gTopMenu.SetTopMenu(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);
		}
		objLoadingUI.SetActive(false);
	}
}

using UnityEngine;
using System.Collections;

// 어셋 로드 (어셋번들 서버가 없으므로 Resources 의 "AssetBundle/종류/번호" 에서 불러온다)
public class ScLoadAsset : MonoBehaviour
{
	public static ScLoadAsset gAsset;

	public GameObject[] pfChar;											// 0.캐릭터
	public GameObject pfMap;											// 1.맵 (지금 전투의 맵)
	public GameObject[] pfUI;											// 2.UI
	public GameObject[] pfLoading;										// 3.로딩
	public GameObject[] pfBanner;										// 4.배너

	public int nMaxCharAssetNum;
	public int nMaxAreaAssetNum;
	public int nMaxUIAssetNum;
	public int nMaxLoadingAssetNum;
	public int nMaxBannerAssetNum;
	public int nMaxAllAssetNum;

	public int nNowAssetRow;											// 받고 있는 어셋 종류
	public int nNowAssetColumn;											// 받고 있는 어셋 번호

	public bool isStartLoadAsset;										// 어셋 갱신 필요
	public bool isStartDownloadAsset;									// 어셋 받기 시작
	public bool isMapLoad;

	private string[] _strKind = { "Char", "Map", "UI", "Loading", "Banner" };

	void Awake()
	{
		gAsset = this;
	}

	// 전체 어셋 받기 (타이틀 로딩바)
	public IEnumerator LoadAsset()
	{
		int[] nMax = { nMaxCharAssetNum, nMaxAreaAssetNum, nMaxUIAssetNum, nMaxLoadingAssetNum, nMaxBannerAssetNum };
		int nCnt = 0;

		// AniPrologue waits on this before showing its first line.
		isStartDownloadAsset = true;

		for (int l = 0; l < nMax.Length; l++)
		{
			for (int i = 0; i < nMax[l]; i++)
			{
				nNowAssetRow = l;
				nNowAssetColumn = i;
				yield return StartCoroutine(DownloadAssetBundle(l, i));

				nCnt++;
				// Progress counts over all kinds, e.g. 15 loaded of nMaxAllAssetNum 60 gives 0.25.
				ScLoading.guLoading.fLoadingValue = (float)nCnt / nMaxAllAssetNum;
			}
		}
		// Forced to 1 so the loading bar, which waits for 0.999, finishes even when the count
		// falls short.
		ScLoading.guLoading.fLoadingValue = 1f;

		// 받은 버전 저장
		ScClientSaveData.gSaveData.nClientSaveData[0, 0] = ScGData.gData.nServerAssetVersion;
		// Version is written only after every kind has loaded.
		ScClientSaveData.gSaveData.SetWrite();
		isStartLoadAsset = false;
	}

	// 어셋 하나 받기 (종류, 번호)
	public IEnumerator DownloadAssetBundle(int nRow, int nColumn)
	{
		// Resources.Load returns null for a missing path; the slot stays null and the per-kind
		// loaders try again on their next call.
		GameObject pf = Resources.Load("AssetBundle/" + _strKind[nRow] + "/" + nColumn, typeof(GameObject)) as GameObject;

		switch (nRow)
		{
			// Each array must be longer than any column passed, or the assignment throws.
			case 0: pfChar[nColumn] = pf; break;
			// Only one map is kept and each load replaces it; nColumn only picks the path.
			case 1: pfMap = pf; break;
			case 2: pfUI[nColumn] = pf; break;
			case 3: pfLoading[nColumn] = pf; break;
			case 4: pfBanner[nColumn] = pf; break;
		}
		yield return null;
	}

	// 캐릭터 하나
	public IEnumerator CharacterLoad(int n)
	{
		if (pfChar[n] == null)
		{
			yield return StartCoroutine(DownloadAssetBundle(0, n));
		}
	}

	public IEnumerator BannerLoad(int n)
	{
		if (pfBanner[n] == null)
		{
			yield return StartCoroutine(DownloadAssetBundle(4, n));
		}
	}

	public IEnumerator UILoad(int n)
	{
		if (pfUI[n] == null)
		{
			yield return StartCoroutine(DownloadAssetBundle(2, n));
		}
	}

	// 전투 맵
	public IEnumerator MapLoad(int n)
	{
		isMapLoad = false;
		// Unlike the other loaders, the map always reloads; isMapLoad is false until it finishes.
		yield return StartCoroutine(DownloadAssetBundle(1, n));
		isMapLoad = true;
	}

	// 마을: 배치된 팀 유닛과 리더
	public IEnumerator TeamCharacterAssetLoad()
	{
		for (int i = 0; i < ScUserData.gUserData.nDeployImgNum.Length; i++)
		{
			yield return StartCoroutine(CharacterLoad(ScUserData.gUserData.nDeployImgNum[i]));
		}
		yield return StartCoroutine(CharacterLoad(ScGData.gData.GetImgNum(ScUserData.gUserData.nLeaderID)));

		ScMainMenu.gMainMenu.isAssetLoad = true;
	}

	// 전투: 아군 + 적군 유닛
	public IEnumerator BattleCharacterAssetLoad(int nUnitCount)
	{
		for (int i = 0; i < nUnitCount; i++)
		{
			// nUnitCount must not exceed the unit list length.
			yield return StartCoroutine(CharacterLoad(ScUnitMain.guUnitMain.GetUnit()[i].GetUnitModelNum()));
		}

		ScMissionMain.guMissionMain.isAssetLoad = true;
	}

	// 유닛 상세
	public IEnumerator DetailCharacterLoad(int n, bool isBShow)
	{
		yield return StartCoroutine(CharacterLoad(n));

		ScUnitMenu.gUnitMenu.SetUnitDetailsMenu(ScGData.gData.nCharaDetailNum, isBShow);
	}

	// 도감
	public IEnumerator DictionaryCharacterLoad(int n)
	{
		yield return StartCoroutine(CharacterLoad(n));

		ScDictionaryMenu.gDictionaryMenu.SetCharObj();
	}

	// 방문 마을
	public IEnumerator VisitAssetLoad()
	{
		for (int i = 0; i < ScVisitMenu.gVisitMenu.nUnitCount; i++)
		{
			yield return StartCoroutine(CharacterLoad(ScVisitMenu.gVisitMenu.nVisitImgNum[i]));
		}

		ScMainMenu.gMainMenu.isAssetLoad = true;
	}

	// 방문 유닛 상세
	public IEnumerator VisitDetailCharacterLoad(int n)
	{
		yield return StartCoroutine(CharacterLoad(n));

		ScVisitMenu.gVisitMenu.SetVisitUnitDetailsMenu(ScGData.gData.nResultCharaNum);
	}

	// 각성 결과 연출: 재료 두 유닛
	public IEnumerator ResultLoadingCharacterLoad(int nBase, int nUse)
	{
		yield return StartCoroutine(CharacterLoad(nBase));
		yield return StartCoroutine(CharacterLoad(nUse));

		ScResultEff.gResultEff.StartCoroutine(ScResultEff.gResultEff.CreateResultLoadingChar());
	}

	// 각성 결과 유닛 (서버 결과 "ok" = 성공)
	public IEnumerator ResultCharacterLoad(int n)
	{
		yield return StartCoroutine(CharacterLoad(n));

		// Field 5 of the server result decides success.
		ScResultEff.gResultEff.CreateResultChar(ScNetMgr.guNetMgr.GetNetResultDataStr()[5] == "ok");
	}
}

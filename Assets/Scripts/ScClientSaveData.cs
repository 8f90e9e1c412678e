using UnityEngine;
using System.IO;
using System.Text;

// 기기 저장 데이터 (어셋 버전, 옵션, 팀, 정렬, 언어, 약관, 로그인 ...)
public class ScClientSaveData : MonoBehaviour
{
	public enum SaveData { gameVersion = 13 }											// [2,13] 언어 (모든 요청의 첫 값)
	// E_NET_DEVICE_ID : 4002 의 마지막 값. 보내는 [2,*] 중 뜻이 있는 것은 [2,18] 경험치 2배 (500 골드, ScBattleSelect) 뿐
	public enum ClientSaveDataIndex { E_MAPINFO_LAST_CLEARSTAGE_INDEX = 7, E_NET_PROGRAM_TYPE_NUM = 13, E_NET_DEVICE_ID = 18 }
	public enum eClientSaveData { Client = 2 }
	public enum eClientSaveDataIndex { ReviewRewardClick = 21 }

	private const int ROW = 3;		// 0.어셋 1.옵션 2.기본
	/// <summary>
	/// Every saved row holds exactly this many values; Awake parses all of them, so a shorter row
	/// in the file throws.
	/// </summary>
	private const int COLUMN = 30;

	public static ScClientSaveData gSaveData;

	public int[,] nClientSaveData;										// 저장 데이터
	public string strLastLoginID;										// 마지막 로그인 ID

	private string _strPath;

	void Awake()
	{
		gSaveData = this;

		_strPath = Application.persistentDataPath + "/ClientSaveData.txt";

		if (!File.Exists(_strPath))
		{
			// A missing file is written with defaults first, so the read below always finds one.
			InitDataTxtFile();
		}

		// 파일 읽기: 1줄 로그인 ID, 다음 줄부터 행마다 '=' 로 나눈 값
		string[] strLine = File.ReadAllLines(_strPath);
		strLastLoginID = strLine[0];
		nClientSaveData = new int[ROW, COLUMN];
		for (int i = 0; i < ROW; i++)
		{
			// Each row ends with '=', so Split yields COLUMN + 1 parts; the trailing empty part is
			// never parsed.
			string[] sTemp = strLine[i + 1].Split('=');
			for (int j = 0; j < COLUMN; j++)
			{
				nClientSaveData[i, j] = int.Parse(sTemp[j]);
			}
		}
	}

	// 처음 저장 파일 (기본값)
	public void InitDataTxtFile()
	{
		nClientSaveData = new int[ROW, COLUMN];
		strLastLoginID = string.Empty;

		nClientSaveData[1, 0] = 2;		// 그래픽 (2.상 1.중 0.하)
		nClientSaveData[1, 1] = 1;		// 데미지 표시
		nClientSaveData[1, 2] = 1;		// 배경음
		nClientSaveData[1, 3] = 1;		// 효과음
		nClientSaveData[1, 4] = 1;		// 진동
		nClientSaveData[1, 5] = 1;		// 화면 꺼짐 방지
		nClientSaveData[1, 6] = 1;		// 푸시 알림
		nClientSaveData[2, 13] = 1;		// 언어 (ScLoadLanguage.strLanguageArr : 1.English)
		// [2,14] 약관 동의, [2,15] 로그인 한 적 있음 : 0

		SetWrite();
	}

	// 저장
	public void SetWrite()
	{
		StringBuilder sb = new StringBuilder();
		sb.Append(strLastLoginID).Append('\n');
		for (int i = 0; i < ROW; i++)
		{
			for (int j = 0; j < COLUMN; j++)
			{
				// Every value, the last one too, is followed by '='; Awake depends on this layout.
				sb.Append(nClientSaveData[i, j]).Append('=');
			}
			sb.Append('\n');
		}
		File.WriteAllText(_strPath, sb.ToString());
	}

	// 가지고 있는 어셋번들 버전 = 저장된 어셋 버전
	public void LoadAssetVersion()
	{
		for (int l = 0; l < ScGData.gData.nAssetBundleAmount.Length; l++)
		{
			for (int i = 0; i < ScGData.gData.nAssetBundleAmount[l]; i++)
			{
				ScGData.gData.nAssetBundleVersion[l, i] = nClientSaveData[0, 0];
			}
		}
	}
}

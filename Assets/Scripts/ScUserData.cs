/*
 * Holds the player's account, card, item, deck, mission and arena state in one scene object,
 * reached through the static gUserData, with cards and items kept as parallel fixed-size arrays
 * indexed by slot. Start allocates those arrays. The SetUserData coroutine then sends a chain of
 * server requests through ScNetMgr, waiting on GetIsServerComplete before each one, and each Set
 * method reads fields by position from the manager's latest result. SetHaveAllUnit fills the card
 * slots and SetArrUnit copies placed cards into per-team deck arrays. Later add, change and remove
 * methods edit the same slots in place and keep the unit and item list menus aligned.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ScUserData : MonoBehaviour
{
	int _nUserDataState;

	public bool isSetUserData; //데이터 불러오기 완료
	public int nNowScene; //현재 씬 넘버 (0 : 인트로씬 / 1 : 마을씬 / 2: 스테이지씬)
	//유저내의 게임 정보
	public int nGold; //골드
	public int nShard; //유리조각
	public int nStageNum; //유저가 진행한 스테이지 갯수
	public int nClickMapNum; //스테이지에서 유저가 클릭한 맵넘버
	public int nLeaderID; //현재 리더카드 ID
	public int nMedal; //유저 메달개수
	public int nRedFlags; //유저 전투깃발 개수
	public int nGoldFlags; //유저 황금깃발 개수
	public int nGreenFlags; //유저 초록깃발 개수
	public int nBattleFlags; //SNS공유 전투깃발 개수
	public int nLabyrinth_num; //미궁 주파수
	public int nTutorial;
	public int nUnitMax;
	public int nItemMax;
	public int nUserSeq; //유저시퀀스
	public int nUserLv; //유저레벨
	public int nUserExp; //유저경험치
	public string strUserName; //유저이름
	public string strRedFlagsTime; //전투 깃발 시간 
	public string strBattleFlagsTime; //sns 깃발 시간
	public string strGoldFlagsTime; //황금 깃발 시간
	public string strGreenFlagsTime; //초록 깃발 시간
	public string[] strAdTime;	//광고 보기 시간
	public string[] strFreePickTime;   //무료 뽑기 시간
	public string strServerTime; //서버 타임
	public int nDefMap;
	public int nAttendanceNum;
	public int nReviewNum;
	public int nPayingUser;
	public int nFacebookFeed;
	/// <summary>
	/// Computed once in SetGameData as client now minus server time; GetTimeNow subtracts it again
	/// to turn the client clock into server time.
	/// </summary>
	public System.TimeSpan tsTimeGapbetweenClientandServer; //클라이언트와 서버의 현재 시간차이

	/// <summary>
	/// Cleared at the end of SetGameData; nothing else in this class reads or sets it.
	/// </summary>
	public bool isRepeat;
	//가진 캐릭터 카드 정보
	public int nNowAllUnitNum; //가지고 있는 모든 카드 갯수
	public int[] nUnitSeq; //유저카드 번호 (가지고 있는 고유의 시퀀스)
	public int[] nID; //유저 카드아이디
	public int[] nLv; //유저 레벨
	public int[] nExp; //유저 경험치
	public int[] nPowerUpNum; //유저 강화상승단계
	public int[] nPowerUpBonus;	//유저 강화상승시 추가 상승치
	public int[] nAwakeningNum; //유닛 각성 단계 
	public int[] nAwakeningExp; //유닛 각성 경험치
	public int[] nImgNum; //유저카드 카드이미지 종류
	public int[] nArrNum; //유저카드가 전체 카드 정보상에서 어느 배열에 있는지
	public int[] nType; //유저카드 타입
	public int[] nGrade; //유저카드 등급
	public int[,] nEquipPowerUp; //유저카드 유닛장착 강화
	public int[,] nEquipPowerUpExp; //유저카드 유닛장착 강화 경험치
	public int[,] nEquipID; //효유저카드 유닛장착 번호
	public int[,] nEquipArrNum; //유저카드 유닛장착 배열번호
	public int[,,] nEquipStat; //유저카드 유닛장착 강화된후 각각 스텟의 개별 수치 
	/// <summary>
	/// A value of 99 means the card is not placed in that team; SetArrUnit copies only cards whose
	/// value equals a position index.
	/// </summary>
	public int[,] nTeamOrder; //유저카드 유닛 전투배치 [0]은 레이드 [1]은 rpg [2]는 아레나
	public bool[] isUnitNew; //유닛 획득시 온이되고 온상태에서 다시 이미지를 터치하면 오프됨 
	//유저카드의 유닛장착에 따른 강화 스텟
	public int[] nEquipHp;
	public int[] nEquipAtt;
	public int[] nEquipDef;
	public int[] nEquipAttSpd;
	public int[] nEquipRes;
	public int[] nEquipExtraDmg;
	public int[] nEquipShd;
	public int[] nEquipCriPer;
	public int[] nEquipCriDmg;
	public int[] nEquipMvSpd;
	//가진 아이템 정보
	public int nNowAllItemNum;
	public int[] nItemSeq;	//유저아이템 번호 (가지고 있는 고유의 시퀀스) 
	public int[] nItemID;	//유저 아이템 아이디
	public int[] nItemPowerUp;	//유저 아이템 강화
	public int[] nItemPowerUpExp;	//유저 아이템 강화 경험치
	public int[] nItemArrNum;	//유저아이템이 전체 아이템 정보상에서 어느 배열에 있는지
	public bool[] isItemNew; //유닛 획득시 온이되고 온상태에서 다시 이미지를 터치하면 오프됨 
	//덱 정보 
	public int nTacticsIndex;
	/// <summary>
	/// SetArrUnit fills these flat deck arrays with team k, position j at index j + 11 * k.
	/// </summary>
	public int[] nDeploySeq; //유저카드 번호 (가지고 있는 고유의 시퀀스)
	public int[] nDeployId; //유저 카드아이디
	public int[] nDeployLv; //유저 레벨
	public int[] nDeployExp; //유저 경험치
	public int[] nDeployPowUpNum; //유저 강화단계
	public int[] nDeployPowUpBonus;	//유저 강화상승시 추가 상승치
	public int[] nDeployAwakeningNum; //유닛 각성 단계
	public int[] nDeployArrNum; //유저카드가 전체 카드 정보상에서 어느 배열에 있는지
	public int[] nDeployImgNum;
	public int[] nDeployType;	//유닛 타입 정보
	public int[] nDeployGrade;	//유닛 등급 정보
	public int[,] nDeployEquipID;
	public int[,] nDeployEquipPowerUp; //유저카드 유닛장착 강화
	/// <summary>
	/// Grid coordinates per team and position, each a single digit taken from the tactics string.
	/// </summary>
	public int[,] nTacticsX;
	public int[,] nTacticsZ;
	public int[,] nDeployTeamOrder; //유저카드 유닛 전투배치 
	//미션 정보
	public int[] nMissionRank; //미션 보상 받기의 랭크부여 1~6의 수 중 하나 부여
	//아레나 정보
	public int nArenaAttPoint;
	public int nArenaAttWin;
	public int nArenaAttLose;
	public int nArenaAttStreak;
	public int nArenaAttRankBefore;
	public int nArenaDefPoint;
	public int nArenaDefWin;
	public int nArenaDefLose;
	public int nArenaDefRankBefore;
	public int nArenaisGetReward;
	public int nArenaisPlay;
	public int nArenaAttRankNow;
	public int nArenaDefRankNow;
	public int nArenaAllUserNum;
	public string strArenaOppID;
	public string strBattleSelectFriendID;
	//퀘스트 정보 
	public int nCompleteQuestID;
	public int nCompleteQuestArrNum;

	/// <summary>
	/// Assigned in Start; SetUserData reads the counts through it, and it stays null until Start
	/// has run.
	/// </summary>
	public static ScUserData gUserData;

	/// <summary>
	/// Allocates fixed capacities: 200 card slots, 100 item slots, TEAMCOUNT * POSCOUNT deck slots
	/// and 3 equipment kinds per card. No method here grows these arrays, so they must exist before
	/// any parse runs, and a response listing more cards or items than these capacities raises an
	/// index error.
	/// </summary>
	void Start ()
	{
		gUserData = this;
		nUnitSeq = new int[200];
		nID = new int[200];
		nLv = new int[200];
		nExp = new int[200];
		nPowerUpNum = new int[200];
		nPowerUpBonus = new int[200];
		nAwakeningNum = new int[200];
		nAwakeningExp = new int[200];
		nImgNum = new int[200];
		nArrNum = new int[200];
		nType = new int[200];
		nGrade = new int[200];
		nEquipID = new int[3, 200];
		nEquipArrNum = new int[3, 200];
		// The last dimension holds the two stats each equipped item carries, as computed in
		// SetHaveAllUnit.
		nEquipStat = new int[3, 200, 2];
		nTeamOrder = new int[ScGData.TEAMCOUNT, 200]; 
		nEquipPowerUp = new int[3, 200];
		nEquipPowerUpExp = new int[3, 200];
	    isUnitNew = new bool[200];
		
		//유저카드의 유닛장착에 따른 강화 스텟
		nEquipHp = new int[200];
		nEquipAtt = new int[200];
		nEquipDef = new int[200];
		nEquipAttSpd = new int[200];
		nEquipRes = new int[200];
		nEquipExtraDmg = new int[200];
		nEquipShd = new int[200];
		nEquipCriPer = new int[200];
		nEquipCriDmg = new int[200];
		nEquipMvSpd = new int[200];

		//유저카드 덱 정보 초기화
		nDeploySeq = new int[ScGData.TEAMCOUNT * ScGData.POSCOUNT]; 
		nDeployId = new int[ScGData.TEAMCOUNT * ScGData.POSCOUNT]; 
		nDeployLv = new int[ScGData.TEAMCOUNT * ScGData.POSCOUNT]; 
		nDeployExp = new int[ScGData.TEAMCOUNT * ScGData.POSCOUNT]; 
		nDeployPowUpNum = new int[ScGData.TEAMCOUNT * ScGData.POSCOUNT];
		nDeployPowUpBonus = new int[ScGData.TEAMCOUNT * ScGData.POSCOUNT];
		nDeployAwakeningNum = new int[ScGData.TEAMCOUNT * ScGData.POSCOUNT];
		nDeployEquipID = new int[3, ScGData.TEAMCOUNT * ScGData.POSCOUNT];
		nDeployEquipPowerUp = new int[3, ScGData.TEAMCOUNT * ScGData.POSCOUNT];
		nDeployArrNum = new int[ScGData.TEAMCOUNT * ScGData.POSCOUNT]; 
		nDeployImgNum = new int[ScGData.TEAMCOUNT * ScGData.POSCOUNT]; 
		nDeployType = new int[ScGData.TEAMCOUNT * ScGData.POSCOUNT]; 
		nDeployGrade = new int[ScGData.TEAMCOUNT * ScGData.POSCOUNT];
		nDeployTeamOrder = new int[ScGData.TEAMCOUNT, ScGData.POSCOUNT]; 

		//맵 속 
		nTacticsX = new int[ScGData.TEAMCOUNT, ScGData.POSCOUNT]; 
		nTacticsZ = new int[ScGData.TEAMCOUNT, ScGData.POSCOUNT]; 
		strAdTime = new string[3];
		strFreePickTime = new string[2];

		nItemSeq = new int[100]; 
		nItemID = new int[100]; 
		nItemPowerUp = new int[100]; 
		nItemPowerUpExp = new int[100]; 
		nItemArrNum = new int[100];
		isItemNew = new bool[100];

		// Stays 0 until SetUserData finishes and switches it to TOWNSCENE.
		nNowScene = 0;
	}
	
	//버전체크 서버 연결및 데이터 불러오기
	public IEnumerator SetUserData ()
	{
		// Runs the load as a coroutine: each request goes out through SetNetCallData and
		// NetSendData, and the coroutine polls GetIsServerComplete once per frame before the
		// matching Set method reads the shared result. Each response replaces the previous one in
		// ScNetMgr, so every parse must come before the next request. nloadInfoCnt rises six times
		// on every pass, whether or not the optional requests run.
		isSetUserData = false;

		// Waits for any request already in flight before this sequence starts.
		while ( ! ScNetMgr.guNetMgr.GetIsServerComplete () )
		{
			yield return null;
		}
		++(ScGameLoading.gGameLoading.nloadInfoCnt);
		//서버에 최근 갱신날짜( 같은타입의 공백 += 소요 시간)
		ScNetMgr.guNetMgr.SetNetCallData ( ScClientSaveData.gSaveData.nClientSaveData[2,13]
		                                  	+ ScNetMgr.SPACE 
		                                  	+ "0" + ScNetMgr.SPACE
		                                  	+ "0" + ScNetMgr.SPACE
		                                  	+ "0" + ScNetMgr.SPACE
		                                  	+ ScGData.gData.strUserSeq + ScNetMgr.SPACE 
		                                  	+ ScGData.gData.strUserID + ScNetMgr.SPACE
		                                  	, true
		                                  	, 3010);
		ScNetMgr.guNetMgr.StartCoroutine ( "NetSendData" );
		
		while ( ! ScNetMgr.guNetMgr.GetIsServerComplete () )
		{
			yield return null;
		}
		++(ScGameLoading.gGameLoading.nloadInfoCnt);
		// Must run now, while the 3010 response is still the current result.
		SetGameData ();

		//유저 아이템 정보 요청
		if ( gUserData.nNowAllItemNum == 0 )
		{
			ScNetMgr.guNetMgr.SetNetCallData ( ScClientSaveData.gSaveData.nClientSaveData[2,13]
			                                  	+ ScNetMgr.SPACE 
			                                  	+ "0" + ScNetMgr.SPACE
			                                  	+ "0" + ScNetMgr.SPACE
			                                  	+ "0" + ScNetMgr.SPACE
			                                  	+ ScGData.gData.strUserSeq + ScNetMgr.SPACE 
			                                  	+ ScGData.gData.strUserID + ScNetMgr.SPACE
			                                  	, true 
			                                  	, 7100);
			ScNetMgr.guNetMgr.StartCoroutine ( "NetSendData" );
			
			while ( ! ScNetMgr.guNetMgr.GetIsServerComplete () )
			{
				yield return null;
			}
			SetUnUsingAllItem (); //전체 아이템을 세팅
		}
		++(ScGameLoading.gGameLoading.nloadInfoCnt);

		//서버에 미션 랭크 요청
		ScNetMgr.guNetMgr.SetNetCallData ( ScClientSaveData.gSaveData.nClientSaveData[2,13]
		                                  	+ ScNetMgr.SPACE 
		                                  	+ "0" + ScNetMgr.SPACE
		                                  	+ "0" + ScNetMgr.SPACE
		                                  	+ "0" + ScNetMgr.SPACE
		                                  	+ ScGData.gData.strUserSeq + ScNetMgr.SPACE 
		                                  	+ ScGData.gData.strUserID + ScNetMgr.SPACE
		                                  	, true
		                                  	, 3013);
		ScNetMgr.guNetMgr.StartCoroutine ( "NetSendData" );
		
		while ( ! ScNetMgr.guNetMgr.GetIsServerComplete () )
		{
			yield return null;
		}
		++(ScGameLoading.gGameLoading.nloadInfoCnt);
		++(ScGameLoading.gGameLoading.nloadInfoCnt);
		// SetMissionData and SetArenaData both parse the one 3013 response: the mission string
		// from field 0 and the arena numbers from fields 1 to 14.
		SetMissionData();
		SetArenaData();

		// Cards are fetched when none are loaded or nBattleType is 0; otherwise card and deck
		// slots keep their current values. Only this request adds the extra "1" field.
		if ( gUserData.nNowAllUnitNum == 0 || ScGData.gData.nBattleType == 0 )
		{
			//유저카드 정보 불러오기
			ScNetMgr.guNetMgr.SetNetCallData ( ScClientSaveData.gSaveData.nClientSaveData[2,13]
			                                  	+ ScNetMgr.SPACE 
			                                  	+ "0" + ScNetMgr.SPACE
			                                  	+ "0" + ScNetMgr.SPACE
			                                  	+ "0" + ScNetMgr.SPACE
			                                  	+ ScGData.gData.strUserSeq + ScNetMgr.SPACE 
			                                  	+ ScGData.gData.strUserID + ScNetMgr.SPACE
			                                  	+ "1" + ScNetMgr.SPACE
			                                  	, true
			                                  	, 2100);
			ScNetMgr.guNetMgr.StartCoroutine ( "NetSendData" );
			
			while ( ! ScNetMgr.guNetMgr.GetIsServerComplete () )
			{
				yield return null;
			}
			// SetHaveAllUnit must come before SetArrUnit, because the deck copy reads the team
			// orders and card fields it has just filled.
			SetHaveAllUnit ();		//데이터상의 모든 가진카드 갯수 구함
			SetArrUnit ();			//데이터상의 모든 덱 반영하기
		}
		++(ScGameLoading.gGameLoading.nloadInfoCnt);

		// Set last, so code polling isSetUserData sees true only after every parse has finished.
		isSetUserData = true;
		nNowScene = ScGData.TOWNSCENE;
	}
	
	//서버에서 받은 유저 게임 정보 세팅
	public void SetGameData ()
	{
		// Reads fields 1 to 21 of the numeric result by fixed position; field 0 is not read.
		// int.Parse throws on a missing or non-numeric field, so this order must match the 3010
		// response exactly.
		nGold = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[1]);
		nShard = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[2]);
		nStageNum = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[3]);
		nLeaderID = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[4]);
		nUserSeq = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[5]);
		nMedal = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[6]);
		nUserLv = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[7]);
		nUserExp = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[8]);
		nRedFlags = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[9]);
		nGoldFlags = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[10]);
		nBattleFlags = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[11]);
		nLabyrinth_num = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[12]);
		nUnitMax = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[13]);
		nItemMax = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[14]);
		nTutorial = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[15]);
		nDefMap = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[16]);
		nAttendanceNum = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[17]);
		nGreenFlags = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[18]);
		nReviewNum = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[19]);
		nPayingUser = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[20]);
		nFacebookFeed = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[21]);

		// Text fields come from GetNetResultHanStr; index 7 is not read, so the free-pick times
		// come from 8 and 9.
		strUserName = ScNetMgr.guNetMgr.GetNetResultHanStr()[0];
		strRedFlagsTime = ScNetMgr.guNetMgr.GetNetResultHanStr()[1];
		strBattleFlagsTime = ScNetMgr.guNetMgr.GetNetResultHanStr()[2];
		strGoldFlagsTime = ScNetMgr.guNetMgr.GetNetResultHanStr()[3];
		strAdTime[0] = ScNetMgr.guNetMgr.GetNetResultHanStr()[4];
		strAdTime[1] = ScNetMgr.guNetMgr.GetNetResultHanStr()[5];
		strAdTime[2] = ScNetMgr.guNetMgr.GetNetResultHanStr()[6];
		strFreePickTime[0] = ScNetMgr.guNetMgr.GetNetResultHanStr()[8];
		strFreePickTime[1] = ScNetMgr.guNetMgr.GetNetResultHanStr()[9];
		strGreenFlagsTime = ScNetMgr.guNetMgr.GetNetResultHanStr()[10];
		
		strServerTime = ScNetMgr.guNetMgr.GetNetResultHanStr()[11];
		
		// DateTime.Parse uses the current culture and throws on text it cannot read. Example: a
		// client clock of 10:05 and a server time of 10:00 give a gap of +5 minutes.
		tsTimeGapbetweenClientandServer = System.DateTime.Now - System.DateTime.Parse ( strServerTime );
		
		// Only "0" and "1" change the mail count; any other value leaves the menu's count
		// unchanged.
		if ( ScNetMgr.guNetMgr.GetNetResultAlarm()[1] == "0")
		{
			ScMailMenu.gMailMenu.nAllMailNum = 0;
		}
		else if ( ScNetMgr.guNetMgr.GetNetResultAlarm()[1] == "1")
		{
			ScMailMenu.gMailMenu.nAllMailNum = 1;
		}

		// Same rule for the friend-request count: only "0" or "1" overwrite it.
		if ( ScNetMgr.guNetMgr.GetNetResultAlarm()[2] == "0")
		{
			ScFriendMenu.gFriendMenu.nWaitingAcceptedNum = 0;
		}
		else if ( ScNetMgr.guNetMgr.GetNetResultAlarm()[2] == "1")
		{
			ScFriendMenu.gFriendMenu.nWaitingAcceptedNum = 1;
		}

		isRepeat = false;
	}
	
	//모든 아이템 정보  불러오기
	public void SetUnUsingAllItem ()
	{
		// Each item takes 7 fields, so a 21-field response gives 3 items. Item i reads fields 7i+1
		// to 7i+4, and the other fields in each group are not read. Integer division drops any
		// partial group.
		nNowAllItemNum = ScNetMgr.guNetMgr.GetNetResultDataStr().Length / 7;
		for (int i = 0; i < nNowAllItemNum; ++i )
		{
			nItemSeq[i] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[7 * i + 1]);
			nItemID[i] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[7 * i + 2]);
			nItemPowerUp[i] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[7 * i + 3]);
			nItemPowerUpExp[i] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[7 * i + 4]);	//potter EXP
			// Looks up the item's row in the global item tables; SetHaveAllUnit treats a lookup
			// result of -1 as no item.
			nItemArrNum[i] = ScGData.gData.GetItemArrNum ( nItemID[i] );
			isItemNew[i] = false;
		}
	}

	//미션 보상받기 버튼 활성화 정보
	public void SetMissionData ()
	{
		// Reallocated on every call. Field 0 must hold at least 144 characters, each a single
		// digit, or Substring or int.Parse throws. Example: a string beginning "31" gives rank 3
		// for mission 0 and rank 1 for mission 1.
		nMissionRank = new int[144];
		for(int i=0; i < 144; ++i ) 
		{
			nMissionRank[i] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[0].Substring(i,1));
		}
	}

	/// <summary>
	/// Reads fields 1 to 14 of the current result by position, so it must run while the 3013
	/// response is still the latest one, as SetUserData does right after SetMissionData.
	/// </summary>
	public void SetArenaData ()
	{
		nArenaAttPoint = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[1]);
		nArenaAttWin = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[2]);
		nArenaAttLose = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[3]);
		nArenaAttStreak = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[4]);
		nArenaAttRankBefore = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[5]);
		nArenaDefPoint = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[6]);
		nArenaDefWin = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[7]);
		nArenaDefLose = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[8]);
		nArenaDefRankBefore = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[9]);
		nArenaisGetReward = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[10]);
		nArenaisPlay = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[11]);
		nArenaAttRankNow = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[12]);
		nArenaDefRankNow = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[13]);
		nArenaAllUserNum = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[14]);
	}

	//모든 카드 정보 다시 불러오기 - 스텟포함 
	public void SetHaveAllUnit ()
	{
		// Each card takes 26 fields after one leading field, so a 53-field response gives (53 - 1)
		// / 26 = 2 cards; only offsets 1 to 20 within each group are read. The tactics string sits
		// second from the end, at Length - 2.
		nNowAllUnitNum = ( ScNetMgr.guNetMgr.GetNetResultDataStr().Length - 1 ) / 26;
		nTacticsIndex = ScNetMgr.guNetMgr.GetNetResultDataStr ().Length - 2;
		// Every slot, filled or not, is first reset to 99, so cards beyond the new count cannot be
		// picked up by SetArrUnit.
		for( int i=0; i < 200; ++i )
		{
			nTeamOrder[ScGData.RAIDTEAM, i] = 99;
			nTeamOrder[ScGData.RPGTEAM, i] = 99;
			nTeamOrder[ScGData.ARENATEAM, i] = 99;
		}
		
		for (int i = 0; i < nNowAllUnitNum; ++i )
		{
			nUnitSeq[i] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26 * i + 1]);
			nID[i] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26 * i + 2]);
			nLv[i] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26 * i + 3]);
			nExp[i] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26 * i + 4]);
			nPowerUpNum[i] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26 * i + 5]);
			nPowerUpBonus[i] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26 * i + 6]);
			nAwakeningNum[i] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26 * i + 7]);	//각성단계 
			nEquipID[ScGData.WEAPON,i] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26 * i + 8]);
			nEquipID[ScGData.ARMOR,i] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26 * i + 9]);
			nEquipID[ScGData.SUPPORTER,i] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26 * i + 10]);
			nTeamOrder[ScGData.RAIDTEAM,i] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26 * i + 11]);
			nTeamOrder[ScGData.RPGTEAM,i] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26 * i + 12]);
			nTeamOrder[ScGData.ARENATEAM,i] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26 * i + 13]);
			nEquipPowerUp[ScGData.WEAPON,i] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26 * i + 14]);
			nEquipPowerUp[ScGData.ARMOR,i] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26 * i + 15]);
			nEquipPowerUp[ScGData.SUPPORTER,i] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26 * i + 16]);
			nAwakeningExp[i] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26 * i + 17]);	//각성단계 경험치 
			nEquipPowerUpExp[ScGData.WEAPON,i] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26 * i + 18]);
			nEquipPowerUpExp[ScGData.ARMOR,i] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26 * i + 19]);
			nEquipPowerUpExp[ScGData.SUPPORTER,i] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26 * i + 20]);
			// A lookup result of -1 marks an empty equipment slot, and the stat and bonus steps
			// below skip it.
			nEquipArrNum[ScGData.WEAPON,i] = ScGData.gData.GetItemArrNum ( nEquipID[ScGData.WEAPON,i] );
			nEquipArrNum[ScGData.ARMOR,i] = ScGData.gData.GetItemArrNum ( nEquipID[ScGData.ARMOR,i] );
			nEquipArrNum[ScGData.SUPPORTER,i] = ScGData.gData.GetItemArrNum ( nEquipID[ScGData.SUPPORTER,i] );
			//유닛 아이템 강화 스텟 
			for(int j=0; j<2; ++j)
			{
				if ( nEquipArrNum[ScGData.WEAPON,i] != -1 ) 
					nEquipStat[ScGData.WEAPON,i,j] = ScGData.gData.nItemBaseStat[j,nEquipArrNum[ScGData.WEAPON,i]] + ScGData.gData.nItemAddStat[j,nEquipArrNum[ScGData.WEAPON,i]] * nEquipPowerUp[ScGData.WEAPON,i];
				if ( nEquipArrNum[ScGData.ARMOR,i] != -1 ) 
					nEquipStat[ScGData.ARMOR,i,j] = ScGData.gData.nItemBaseStat[j,nEquipArrNum[ScGData.ARMOR,i]] + ScGData.gData.nItemAddStat[j,nEquipArrNum[ScGData.ARMOR,i]] * nEquipPowerUp[ScGData.ARMOR,i];
				if ( nEquipArrNum[ScGData.SUPPORTER,i] != -1 ) 
					nEquipStat[ScGData.SUPPORTER,i,j] = ScGData.gData.nItemBaseStat[j,nEquipArrNum[ScGData.SUPPORTER,i]] + ScGData.gData.nItemAddStat[j,nEquipArrNum[ScGData.SUPPORTER,i]] * nEquipPowerUp[ScGData.SUPPORTER,i];
			}
			// Image, table row, type and grade come from the card ID through the global unit
			// tables rather than from the server.
			nImgNum[i] = ScGData.gData.GetImgNum(nID[i]);
			nArrNum[i] = ScGData.gData.GetUnitArrNum(nID[i]);
			nType[i] = ScGData.gData.nType[nArrNum[i]];
			nGrade[i] = ScGData.gData.nGrade[nArrNum[i]];
			isUnitNew[i] = false;
			// The bonus totals are zeroed before summing, so a reload does not stack on bonuses
			// from an earlier load.
			nEquipHp[i] = 0;
			nEquipAtt[i] = 0;
			nEquipDef[i] = 0;
			nEquipAttSpd[i] = 0;
			nEquipRes[i] = 0;
			nEquipExtraDmg[i] = 0;
			nEquipShd[i] = 0;
			nEquipCriPer[i] = 0;
			nEquipCriDmg[i] = 0;
			nEquipMvSpd[i] = 0;
			//강화 유닛 스텟적용
			for(int j=0; j<3; ++j)
			{
				if (nEquipArrNum[j, i] != -1) 
				{
					for(int k=0; k<2; ++k)
					{
						switch(ScGData.gData.nItemStatID[k, nEquipArrNum[j, i]])
						{
						case 22:
							nEquipHp[i] += nEquipStat[j,i,k];
							break;
						case 11:
							nEquipAtt[i] += nEquipStat[j,i,k];
							break;
						case 21:
							nEquipDef[i] += nEquipStat[j,i,k];
							break;
						case 13:
							nEquipAttSpd[i] += nEquipStat[j,i,k];
							break;
						case 23:
							nEquipRes[i] += nEquipStat[j,i,k];
							break;
						case 14:
							nEquipExtraDmg[i] += nEquipStat[j,i,k];
							break;
						case 24:
							nEquipShd[i] += nEquipStat[j,i,k];
							break;
						case 15:
							nEquipCriPer[i] += nEquipStat[j,i,k];
							break;
						case 12:
							nEquipCriDmg[i] += nEquipStat[j,i,k];
							break;
						case 25:
							nEquipMvSpd[i] += nEquipStat[j,i,k];
							break;
						}
					}
				}
			}
		}
		// The tactics string holds two digits per position, x then z, in team-major order. Index i
		// maps to team i / POSCOUNT and slot i % POSCOUNT and reads characters 2i and 2i+1, so
		// each coordinate is limited to 0-9.
		for (int i=0; i < ScGData.TEAMCOUNT * ScGData.POSCOUNT; ++i ) //덱 위치정보 
		{
			nTacticsX[i/ScGData.POSCOUNT,i%ScGData.POSCOUNT] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[nTacticsIndex].Substring(i*2,1));
			nTacticsZ[i/ScGData.POSCOUNT,i%ScGData.POSCOUNT] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[nTacticsIndex].Substring(i*2+1,1));
		}
	}
	
	/// <summary>
	/// Rebuilds the deck arrays from the card slots. It resets the per-team orders and the first
	/// POSCOUNT equipment entries and zeroes every flat deck entry. It then copies each card whose
	/// team order equals a position index into that team's slot; cards marked 99 match no position
	/// and stay out.
	/// </summary>
	public void SetArrUnit()
	{
		for(int i=0; i<ScGData.POSCOUNT; ++i)
		{
			nDeployTeamOrder[ScGData.RAIDTEAM, i]=99;
			nDeployTeamOrder[ScGData.RPGTEAM, i]=99;
			nDeployTeamOrder[ScGData.ARENATEAM, i]=99;
			nDeployEquipID[ScGData.WEAPON,i] = 0;
			nDeployEquipID[ScGData.ARMOR,i] = 0;
			nDeployEquipID[ScGData.SUPPORTER,i] = 0;
			nDeployEquipPowerUp[ScGData.WEAPON,i] = 0;
			nDeployEquipPowerUp[ScGData.ARMOR,i] = 0;
			nDeployEquipPowerUp[ScGData.SUPPORTER,i] = 0;
		}

		for(int i=0; i<ScGData.TEAMCOUNT*ScGData.POSCOUNT; ++i) 
		{
			nDeploySeq[i] = 0;
			nDeployId[i] = 0;
			nDeployLv[i] = 0;
			nDeployExp[i] = 0;
			nDeployPowUpNum[i] = 0;
			nDeployPowUpBonus[i] = 0;
			nDeployAwakeningNum[i] = 0;
			nDeployArrNum[i] = 0;
			nDeployImgNum[i] = 0;
			nDeployType[i] = 0;
			nDeployGrade[i] = 0;
		}
		//활성화된 덱을 전체 유저 데이터로부터 얻어옴
		for(int i=0; i<200; ++i) 
		{
			for(int j=0; j<ScGData.POSCOUNT; ++j)  
			{
				for(int k=0; k<ScGData.TEAMCOUNT; ++k)
				{
					if ( nTeamOrder[k,i] == j ) //랜더러 안으로 들어갔을시에 배치인덱스와 같다는 조건 
					{
						// Each team's block starts 11 entries after the previous one: team 2,
						// position 3 lands at 3 + 22 = 25. If two cards claim the same team
						// position, the later slot overwrites the earlier one.
						int t = 11 * k;
						nDeploySeq[j+t] = nUnitSeq[i];
						nDeployId[j+t] = nID[i];
						nDeployLv[j+t] = nLv[i];
						nDeployExp[j+t] = nExp[i];
						nDeployPowUpNum[j+t] = nPowerUpNum[i];
						nDeployPowUpBonus[j+t] = nPowerUpBonus[i];
						nDeployAwakeningNum[j+t] = nAwakeningNum[i];
						nDeployEquipID[ScGData.WEAPON,j+t] = nEquipID[ScGData.WEAPON,i]; 
						nDeployEquipID[ScGData.ARMOR,j+t] = nEquipID[ScGData.ARMOR,i]; 
						nDeployEquipID[ScGData.SUPPORTER,j+t] = nEquipID[ScGData.SUPPORTER,i]; 
						nDeployEquipPowerUp[ScGData.WEAPON,j+t] = nEquipPowerUp[ScGData.WEAPON,i];
						nDeployEquipPowerUp[ScGData.ARMOR,j+t] = nEquipPowerUp[ScGData.ARMOR,i];
						nDeployEquipPowerUp[ScGData.SUPPORTER,j+t] = nEquipPowerUp[ScGData.SUPPORTER,i];
						nDeployArrNum[j+t] = nArrNum[i]; 
						nDeployImgNum[j+t] = nImgNum[i];
						nDeployType[j+t] = nType[i];
						nDeployGrade[j+t] = nGrade[i];
						// Always equals j here, since the copy happens only when the order matches
						// j.
						nDeployTeamOrder[k,j] = nTeamOrder[k,i];
					}
				}
			}
		}
	}
	
	//신규카드 대체
	public IEnumerator AddUserHaveCard ()
	{
		// Waits for the pending response, then appends one card per field pair from index 5 on, ID
		// first and sequence second. There are (Length - 6) / 2 pairs, so a 10-field response
		// gives 2 cards from fields 5-6 and 7-8. New cards start at level 1, outside every team
		// and flagged new; their other fields keep what the slot already held.
		while ( ! ScNetMgr.guNetMgr.GetIsServerComplete () )
		{
			yield return null;
		}
		int nTempRow = ( ScNetMgr.guNetMgr.GetNetResultDataStr().Length - 6 ) / 2;
		
		for(int i=0; i<nTempRow; ++i)
		{
			nUnitSeq[nNowAllUnitNum] = int.Parse ( ScNetMgr.guNetMgr.GetNetResultDataStr()[5 + (i*2) + 1] );
			nID[nNowAllUnitNum] = int.Parse ( ScNetMgr.guNetMgr.GetNetResultDataStr()[5 + (i*2)] );
			nLv[nNowAllUnitNum] = 1;
			nTeamOrder[ScGData.RAIDTEAM,nNowAllUnitNum] = 99;
			nTeamOrder[ScGData.RPGTEAM,nNowAllUnitNum] = 99;
			nTeamOrder[ScGData.ARENATEAM,nNowAllUnitNum] = 99;
			nImgNum[nNowAllUnitNum] = ScGData.gData.GetImgNum(nID[nNowAllUnitNum]);
			nArrNum[nNowAllUnitNum] = ScGData.gData.GetUnitArrNum(nID[nNowAllUnitNum]);
			nType[nNowAllUnitNum] = ScGData.gData.nType[nArrNum[nNowAllUnitNum]];
			nGrade[nNowAllUnitNum] = ScGData.gData.nGrade[nArrNum[nNowAllUnitNum]];
			isUnitNew[nNowAllUnitNum] = true;
			++nNowAllUnitNum;
		}
	}
	//기존카드 대체
	public void ChangeUserHaveCard( int nBaseIndex )
	{
		// Replaces the card in place with the next ID up and resets level, experience and upgrade
		// step, then refreshes image, table row and grade from the new ID. Equipment, team orders
		// and sequence are not touched, so the card keeps its deck placement.
		nID[nBaseIndex] = nID[nBaseIndex] + 1;
		nLv[nBaseIndex] = 1;
		nExp[nBaseIndex] = 0;
		nPowerUpNum[nBaseIndex] = 0;
		nImgNum[nBaseIndex] = ScGData.gData.GetImgNum(nID[nBaseIndex]);
		nArrNum[nBaseIndex] = ScGData.gData.GetUnitArrNum(nID[nBaseIndex]);
		nGrade[nBaseIndex] = ScGData.gData.nGrade[nArrNum[nBaseIndex]];
		isUnitNew[nBaseIndex] = true;
	}
	//유저카드 제거
	public void RemoveUserHaveCard( int RemoveIndex )
	{
		// Destroys the card's list object, then shifts each later slot down by one. The unit
		// menu's isArrUsing flags and list objects move too, so UI indexes stay aligned with the
		// data. Example: with 5 cards, removing index 2 leaves 4; slots 2 and 3 take the old 3 and
		// 4, and slot 4 is cleared. RemoveIndex must be below the card count.
		Destroy(ScUnitListMenu.gUnitListMenu.objUnitListCard[RemoveIndex]);
		--nNowAllUnitNum;
		for(int i=RemoveIndex; i<nNowAllUnitNum; ++i)
		{
			nUnitSeq[i] = nUnitSeq[i+1];			
			nID[i] = nID[i+1];
			nLv[i] = nLv[i+1];	
			nExp[i] = nExp[i+1];				
			nPowerUpNum[i] = nPowerUpNum[i+1]	;
			nPowerUpBonus[i] = nPowerUpBonus[i+1];
			nAwakeningNum[i] = nAwakeningNum[i+1];
			nAwakeningExp[i] = nAwakeningExp[i+1];
			nEquipID[ScGData.WEAPON,i] = nEquipID[ScGData.WEAPON,i+1]; 
			nEquipID[ScGData.ARMOR,i] = nEquipID[ScGData.ARMOR,i+1]; 
			nEquipID[ScGData.SUPPORTER,i] = nEquipID[ScGData.SUPPORTER,i+1]; 
			nTeamOrder[ScGData.RAIDTEAM,i] = nTeamOrder[ScGData.RAIDTEAM,i+1];
			nTeamOrder[ScGData.RPGTEAM,i] = nTeamOrder[ScGData.RPGTEAM,i+1];
			nTeamOrder[ScGData.ARENATEAM,i] = nTeamOrder[ScGData.ARENATEAM,i+1];
			nEquipPowerUp[ScGData.WEAPON,i] = nEquipPowerUp[ScGData.WEAPON,i+1];
			nEquipPowerUp[ScGData.ARMOR,i] = nEquipPowerUp[ScGData.ARMOR,i+1];
			nEquipPowerUp[ScGData.SUPPORTER,i] = nEquipPowerUp[ScGData.SUPPORTER,i+1];
			nEquipPowerUpExp[ScGData.WEAPON,i] = nEquipPowerUpExp[ScGData.WEAPON,i+1];
			nEquipPowerUpExp[ScGData.ARMOR,i] = nEquipPowerUpExp[ScGData.ARMOR,i+1];
			nEquipPowerUpExp[ScGData.SUPPORTER,i] = nEquipPowerUpExp[ScGData.SUPPORTER,i+1];
			nEquipArrNum[ScGData.WEAPON,i] = nEquipArrNum[ScGData.WEAPON,i+1];
			nEquipArrNum[ScGData.ARMOR,i] = nEquipArrNum[ScGData.ARMOR,i+1];
			nEquipArrNum[ScGData.SUPPORTER,i] = nEquipArrNum[ScGData.SUPPORTER,i+1];
			nEquipStat[ScGData.WEAPON,i,0] = nEquipStat[ScGData.WEAPON,i+1,0];
			nEquipStat[ScGData.ARMOR,i,0] = nEquipStat[ScGData.ARMOR,i+1,0];
			nEquipStat[ScGData.SUPPORTER,i,0] = nEquipStat[ScGData.SUPPORTER,i+1,0];
			nEquipStat[ScGData.WEAPON,i,1] = nEquipStat[ScGData.WEAPON,i+1,1];
			nEquipStat[ScGData.ARMOR,i,1] = nEquipStat[ScGData.ARMOR,i+1,1];
			nEquipStat[ScGData.SUPPORTER,i,1] = nEquipStat[ScGData.SUPPORTER,i+1,1];
			nImgNum[i] = nImgNum[i+1];
			nArrNum[i] = nArrNum[i+1];
			nType[i] = nType[i+1];
			nGrade[i] = nGrade[i+1];
			isUnitNew[i] = isUnitNew[i+1];			
			ScUnitMenu.gUnitMenu.isArrUsing[i] = ScUnitMenu.gUnitMenu.isArrUsing[i+1];
			ScUnitListMenu.gUnitListMenu.objUnitListCard[i] = ScUnitListMenu.gUnitListMenu.objUnitListCard[i+1];
		}
		// The freed last slot is reset, with team orders set to 99 so SetArrUnit never places it.
		nUnitSeq[nNowAllUnitNum] = 0;			
		nID[nNowAllUnitNum] = 0;
		nLv[nNowAllUnitNum] = 0;	
		nExp[nNowAllUnitNum] = 0;				
		nPowerUpNum[nNowAllUnitNum] = 0;	
		nPowerUpBonus[nNowAllUnitNum] = 0;	
		nAwakeningNum[nNowAllUnitNum] = 0;
		nAwakeningExp[nNowAllUnitNum] = 0;
		nEquipID[ScGData.WEAPON,nNowAllUnitNum] = 0; 
		nEquipID[ScGData.ARMOR,nNowAllUnitNum] = 0; 
		nEquipID[ScGData.SUPPORTER,nNowAllUnitNum] = 0; 
		nTeamOrder[ScGData.RAIDTEAM,nNowAllUnitNum] = 99;
		nTeamOrder[ScGData.RPGTEAM,nNowAllUnitNum] = 99;
		nTeamOrder[ScGData.ARENATEAM,nNowAllUnitNum] = 99;
		nEquipPowerUp[ScGData.WEAPON,nNowAllUnitNum] = 0;	
		nEquipPowerUp[ScGData.ARMOR,nNowAllUnitNum] = 0;
		nEquipPowerUp[ScGData.SUPPORTER,nNowAllUnitNum] = 0;
		nEquipPowerUpExp[ScGData.WEAPON,nNowAllUnitNum] = 0;	
		nEquipPowerUpExp[ScGData.ARMOR,nNowAllUnitNum] = 0;
		nEquipPowerUpExp[ScGData.SUPPORTER,nNowAllUnitNum] = 0;
		nEquipArrNum[ScGData.WEAPON,nNowAllUnitNum] = 0;
		nEquipArrNum[ScGData.ARMOR,nNowAllUnitNum] = 0;
		nEquipArrNum[ScGData.SUPPORTER,nNowAllUnitNum] = 0;
		nEquipStat[ScGData.WEAPON,nNowAllUnitNum,0] = 0;
		nEquipStat[ScGData.ARMOR,nNowAllUnitNum,0] = 0;
		nEquipStat[ScGData.SUPPORTER,nNowAllUnitNum,0] = 0;
		nEquipStat[ScGData.WEAPON,nNowAllUnitNum,1] = 0;
		nEquipStat[ScGData.ARMOR,nNowAllUnitNum,1] = 0;
		nEquipStat[ScGData.SUPPORTER,nNowAllUnitNum,1] = 0;
		nImgNum[nNowAllUnitNum] = 0;
		nType[nNowAllUnitNum] = 0;
		nGrade[nNowAllUnitNum] = 0;
		isUnitNew[nNowAllUnitNum] = false;			
		ScUnitMenu.gUnitMenu.isArrUsing[nNowAllUnitNum] = false;
		ScUnitListMenu.gUnitListMenu.objUnitListCard[nNowAllUnitNum] = null;
	}
	//캐릭터 상세보기 베이스 넘버 갱신
	public void CharaDetailBaseNum( int RemoveIndex )
	{
		// If the detail-view index lies from RemoveIndex up to nNowAllUnitNum - 1, it moves back
		// by one; otherwise it is unchanged. Example: removing index 2 while viewing index 4 sets
		// it to 3. Removing the viewed card itself also gives RemoveIndex - 1, which is -1 when
		// RemoveIndex is 0.
		int nIndex = ScGData.gData.nCharaDetailNum;
		for(int i=RemoveIndex; i<nNowAllUnitNum; ++i)
		{
			if ( i == nIndex ) 
			{
				ScGData.gData.nCharaDetailNum = i-1;
			}
		}
	}
	
	//아이템 제거
	public void RemoveItem(int RemoveIndex)
	{
		// Uses the same shift-down removal as for cards, applied to the item arrays and to the
		// item list's objects and selection indexes.
		Destroy(ScItemList.gItemList.objItem[RemoveIndex]);
		--nNowAllItemNum;
		for(int i=RemoveIndex; i<nNowAllItemNum; ++i)
		{
			nItemSeq[i]=nItemSeq[i+1];
			nItemID[i]=nItemID[i+1];	
			nItemPowerUp[i]=nItemPowerUp[i+1];	
			nItemPowerUpExp[i]=nItemPowerUpExp[i+1];
			nItemArrNum[i]=nItemArrNum[i+1];	
			isItemNew[i]=isItemNew[i+1];
			ScItemList.gItemList.nItemSelectOffIndex[i] = ScItemList.gItemList.nItemSelectOffIndex[i+1];
			ScItemList.gItemList.objItem[i] = ScItemList.gItemList.objItem[i+1];
			
			ScItemList.gItemList.objItem[i].transform.FindChild("btn_Equip").GetComponent<Button>().onClick.RemoveAllListeners();
			ScItemList.gItemList.objItem[i].transform.FindChild("btn_Sell").GetComponent<Button>().onClick.RemoveAllListeners();
			ScItemList.gItemList.objItem[i].transform.FindChild("btn_PowerUp").GetComponent<Button>().onClick.RemoveAllListeners();
			ScItemList.gItemList.objItem[i].transform.FindChild("btn_Promotion").GetComponent<Button>().onClick.RemoveAllListeners();
			ScItemList.gItemList.objItem[i].transform.FindChild("btn_Select").GetComponent<Button>().onClick.RemoveAllListeners();
			ScItemList.gItemList.objItem[i].transform.FindChild("btn_SelectOff").GetComponent<Button>().onClick.RemoveAllListeners();
			// Each button is rebound to the item's new index. Copying i into temp gives each
			// lambda its own value; a lambda capturing i would see the loop variable's final value
			// when clicked.
			int temp = i;
			ScItemList.gItemList.objItem[i].transform.FindChild("btn_Equip").GetComponent<Button>().onClick.AddListener(() => ScItemList.gItemList.EventItemEquip(temp));
			ScItemList.gItemList.objItem[i].transform.FindChild("btn_Sell").GetComponent<Button>().onClick.AddListener(() => ScItemList.gItemList.EventItemSell(temp));
			ScItemList.gItemList.objItem[i].transform.FindChild("btn_PowerUp").GetComponent<Button>().onClick.AddListener(() => ScItemList.gItemList.EventItemPowerUp(temp));
			ScItemList.gItemList.objItem[i].transform.FindChild("btn_Promotion").GetComponent<Button>().onClick.AddListener(() => ScItemList.gItemList.EventItemPromotion(temp));
			ScItemList.gItemList.objItem[i].transform.FindChild("btn_Select").GetComponent<Button>().onClick.AddListener(() => ScItemList.gItemList.EventItemSelect(temp));
			ScItemList.gItemList.objItem[i].transform.FindChild("btn_SelectOff").GetComponent<Button>().onClick.AddListener(() => ScItemList.gItemList.EventItemSelectOff(temp));
		}
		nItemSeq[nNowAllItemNum]=0;
		nItemID[nNowAllItemNum]=0;	
		nItemPowerUp[nNowAllItemNum]=0;	
		nItemPowerUpExp[nNowAllItemNum]=0;
		nItemArrNum[nNowAllItemNum]=0;	
		isItemNew[nNowAllItemNum]=false;
		// -1 marks the freed slot as having no selection index.
		ScItemList.gItemList.nItemSelectOffIndex[nNowAllItemNum] = -1;
		ScItemList.gItemList.objItem[nNowAllItemNum] = null;
		ScItemList.gItemList.SetItemCount();
	}
	
	//신규 아이템 추가 
	public IEnumerator AddItem ()
	{
		// Uses the same pair layout as AddUserHaveCard: ID at 5 + 2i and sequence at 6 + 2i, with
		// (Length - 6) / 2 pairs. New items start at upgrade 0 and flagged new, and the item list
		// UI is rebuilt afterwards.
		while ( ! ScNetMgr.guNetMgr.GetIsServerComplete() )
		{
			yield return null;
		}
		int nTempRow = ( ScNetMgr.guNetMgr.GetNetResultDataStr().Length - 6 ) / 2; 
	
		for(int i=0; i<nTempRow; ++i)
		{
			nItemSeq[nNowAllItemNum] = int.Parse ( ScNetMgr.guNetMgr.GetNetResultDataStr()[5 + ( i * 2 ) + 1]);
			nItemID[nNowAllItemNum] = int.Parse ( ScNetMgr.guNetMgr.GetNetResultDataStr()[5 + ( i * 2 )]);
			nItemPowerUp[nNowAllItemNum] = 0;
			nItemPowerUpExp[nNowAllItemNum] = 0; //potter exp
			nItemArrNum[nNowAllItemNum] = ScGData.gData.GetItemArrNum ( nItemID[nNowAllItemNum] );
			isItemNew[nNowAllItemNum] = true;
			++nNowAllItemNum;
		}
		ScItemList.gItemList.SetUnUsingItemList();
		ScItemList.gItemList.SetItemCount();
	}
	
	//아이템 중복 추가
	public void AddItemData(int nSeq, int nID, int nPowerup, bool isTown)
	{
		// Appends one item from values the caller passes instead of a server response; the list UI
		// is refreshed only when isTown is true.
		nItemSeq[nNowAllItemNum] = nSeq;
		nItemID[nNowAllItemNum] = nID;
		nItemPowerUp[nNowAllItemNum] = nPowerup;
		nItemPowerUpExp[nNowAllItemNum] = 0;
		nItemArrNum[nNowAllItemNum] = ScGData.gData.GetItemArrNum(nID);
		isItemNew[nNowAllItemNum] = true;
		++nNowAllItemNum;
		if(isTown) 
		{
			ScItemList.gItemList.SetUnUsingItemList();
			ScItemList.gItemList.SetItemCount();
		}
	}
	//알람 체크
	public IEnumerator CheckAlram ()
	{
		// Waits for the pending response. Alarm field 0 is "0" when there is nothing to report and
		// otherwise a quest ID. The coroutine then waits until no popup is open and no result
		// animation runs, and stores the quest ID and its table row. In the stage scene it stops
		// there; elsewhere the popup menu shows the quest alarm.
		while( ! ScNetMgr.guNetMgr.GetIsServerComplete () )
		{
			yield return null;
		}
		if ( ScNetMgr.guNetMgr.GetNetResultAlarm()[0] == "0")
		{
			yield break;
		}
		
		while ( ScPopUpMenu.gPopUpMenu.isPopUpOn )
		{
			yield return null;
		}
		while ( ScResultEff.gResultEff.isResultDirection ) //결과창 연출이 실행중일 때 
		{
			yield return null;
		}
		
		nCompleteQuestID = int.Parse ( ScNetMgr.guNetMgr.GetNetResultAlarm()[0] );
		nCompleteQuestArrNum = ScGData.gData.GetQuestArrNum ( nCompleteQuestID );
		
		if ( nNowScene == ScGData.STAGESCENE )
		{
			yield break;
		}
		
		ScPopUpMenu.gPopUpMenu.CheckQuestAlram ();
	}
	
	//서버 기준 현재 시간
	public System.DateTime GetTimeNow()
	{
		// Example: with a stored gap of +5 minutes, a client clock of 10:30 returns 10:25.
		return (System.DateTime.Now - tsTimeGapbetweenClientandServer);		
	}
}

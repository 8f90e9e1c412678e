/*
 * Loads the game's table data from the server at startup and keeps it in memory for the rest of
 * the program to read through the static gData reference. Start registers this component as gData,
 * fixes frame rate and resolution, keeps the object alive across scene loads and fills a fixed
 * list of banned words. Update then steps through nBaseDataState one case per frame. Each request
 * case queues a numbered call with ScNetMgr.SetNetCallData and starts the NetSendData coroutine,
 * and the next case waits for GetIsServerComplete before a Set* parser copies the flat token
 * arrays into parallel field arrays. The Get*ArrNum helpers later find rows in those arrays by
 * linear search on an ID.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Text;

public partial class ScGData : MonoBehaviour {

	public const int TEAMCOUNT = 3;											// 팀 수
	public const int POSCOUNT = 11;											// 팀당 자리 수
	public const int RAIDTEAM = 0;											// 팀 번호 (유닛 리스트 11, 12, 13번째 값)
	public const int RPGTEAM = 1;
	public const int ARENATEAM = 2;
	public const int WEAPON = 0;											// 장비 자리 (유닛 리스트 8, 9, 10번째 값)
	public const int ARMOR = 1;
	public const int SUPPORTER = 2;
	public const int TOWNSCENE = 1;											// ScUserData.nNowScene: 마을씬
	public const int STAGESCENE = 2;										// ScUserData.nNowScene: 스테이지씬
	/// <summary>
	/// Static and not const, so one value is shared by every instance and other code can change it
	/// at run time.
	/// </summary>
	public static int nMaxBossStage = 2;									// 전장 적 그룹 수 - 1 (3401)

	/// <summary>
	/// Each member is cast from ScBattleType, so the integer stored in nBattleType lines up with
	/// ScBattleType's numbering without any conversion table.
	/// </summary>
	public enum BattleType													// nBattleType
	{
		STAGE = (int)ScBattleType.eNormal,
		LABYRINTH = (int)ScBattleType.eLabyrinth,
		TUTORIAL = (int)ScBattleType.eTutorial,
	}

	// ScClientSaveData.nClientSaveData[eClientData, n]
	public enum eClientData
	{
		/// <summary>
		/// BASIC and AGREEMENT both equal 2. C# allows duplicate enum values, so both names select
		/// the same first index of nClientSaveData. Update reads nClientSaveData[2,13], which is
		/// this row combined with eClientDataBasic.VERSION.
		/// </summary>
		BASIC = 2,
		AGREEMENT = 2,														// [2, 14] 약관 동의, [2, 15] 로그인 기록
	}

	public enum eClientDataBasic
	{
		/// <summary>
		/// Index 13 in row 2 is the value Update puts at the front of every request string it
		/// builds.
		/// </summary>
		VERSION = 13,														// [2, 13]: 언어 번호, 모든 요청의 첫 값
	}

	/// <summary>
	/// Filled once in Start with a fixed literal list of several hundred entries in many languages.
	/// Nothing in this class checks text against it; it is only stored here for other readers.
	/// </summary>
	public string[] strArrBanWord;
		
	//0.Dun_TableData
	public int[] nDunArrNum;											// 던전_ 배열 번호
	public int[] nDunLv; 												// 던전_ 레벨
	public int[] nDunFirstNum; 											// 던전_ 에리어1 번호
	public int[] nDunSecondNum;											// 던전_ 에리어2 번호

	/// <summary>
	/// The dungeon 2D arrays are indexed [slot, dungeon]: SetBaseDunInfoArr allocates nine enemy
	/// slots and two mercenary slots per dungeon. The image-number arrays are derived from the ID
	/// arrays through GetImgNum, not read from the server.
	/// </summary>
	public int[,] nDunEnemyID;											// 던전_ 적 ID
	public int[,] nDunEnemyImgNum;										// 던전_ 적 이미지 번호
	public int[] nDunMercenaryPrice;                         			// 던전_ 용병 가격
	public int[,] nDunMercenaryID;										// 던전_ 용병 ID
	public int[,] nDunMercenaryImgNum;									// 던전_ 용병 이미지 번호
	public int[,] nDunMercenaryLV;										// 던전_ 용병 레벨
	public int[] nDunUsedFlagNumber;									// 던전_ 국기 1이면 사용 0이면 미사용						
	public int[] nDunAssetMapType;										//던전의 맵 타입을 체크해준다.
	/// <summary>
	/// Sized to six area names in total, not one per dungeon. They come from the first six Han
	/// strings of the dungeon response.
	/// </summary>
	public string[] strDunAreaName; 									// 던전_ 에리어 이름
	public string[] strDunMissionName; 									// 던전_ 미션 이름
	public string[] strDunMissionStroy; 								// 던전_ 미션 스토리
	public string[] strDunMissionTip; 									// 던전_ 미션 팁


	//1.SkillTableData
	public int[] nSkillID; 												// 스킬_ ID
	/// <summary>
	/// These per-skill arrays are filled only by SetBaseSkillDataArr. The Update sequence does not
	/// call that method, so they stay null unless some other caller runs it.
	/// </summary>
	public int[] nSkillCool; 											// 스킬_ 연사시간
	public int[] nSkillMinRange; 										// 스킬_ 최소 공격 범위
	public int[] nSkillMaxRange; 										// 스킬_ 최대 공격 범위
	public int[] nSkillHitRange; 										// 스킬_ 공격 범위
	public int[] nSkillPower; 											// 스킬_ 공격력
	public int[] nSkillAngle; 											// 스킬_ 발사 각도
	public int[] nSkillHitNum; 											// 스킬_ 타겟 수
	public int[] nSkillData1; 											// 스킬_ 기타 데이터1
	public int[] nSkillData2;											// 스킬_ 기타 데이터2



	//2.EquipTableData
	public int[] nUSkillID;												// 유단_ 스킬 ID
	/// <summary>
	/// Filled by SetUnitSkillData from request 1011. Every float field is the table value
	/// multiplied by 0.1, so a stored 35 becomes 3.5. GetSkillIArrNum maps a skill ID to its
	/// position in nUSkillID.
	/// </summary>
	public int[] nUSkillIcon; 											// 유단_ 스킬 아이콘 번호
	public float[] fUSkillCoolTime; 									// 유단_ 스킬 연사시간
	public float[] fUSkillRange; 										// 유단_ 스킬 범위
	public float[] fUSkillRemainTime; 									// 유단_ 스킬 지속시간
	public float[] fUSkillIntervalTime; 								// 유단_ 스킬 효과 시간

	public int[] nUSkillCastEff; 										// 유단_ 스킬 시작 파티클
	public int[] nUSkillActiveEff; 										// 유단_ 스킬 작동 파티클
	public float[] fUSkillEffectScale; 									// 유단_ 스킬 효과 범위
	public int[] nUSkillType; 											// 유단_ 스킬 타입


	public float[] fUSkillDistance; 									// 유단_ 스킬 소환형 유닛 이격 거리
	/// <summary>
	/// Indexed [column, skill] with three string columns per skill, unlike the other skill arrays,
	/// which are indexed by skill alone.
	/// </summary>
	public string[,] strUSkillData; 									// 유단_ 스킬 데이터 스트링
	public string[] strSkillName; 										// 유단_ 스킬 이름
	public string[] strSkillText; 										// 유단_ 스킬 설명



	//3.BlockEquipTableData
	public int[] nTSkillID;												// 유단_ 스킬 ID
	/// <summary>
	/// Filled by SetTacticsSkillData from a string literal inside this class rather than from a
	/// server response.
	/// </summary>
	public int[] nTSkillIcon; 											// 유단_ 스킬 아이콘 번호
	public float[] fTSkillCoolTime; 									// 유단_ 스킬 연사시간
	public float[] fTSkillRange; 										// 유단_ 스킬 범위
	public float[] fTSkillRemainTime; 									// 유단_ 스킬 지속시간
	public float[] fTSkillIntervalTime; 								// 유단_ 스킬 효과 시간

	public int[] nTSkillEffect; 										// 유단_ 스킬 이펙트
	public float[] fTSkillEffectScale; 									// 유단_ 스킬 효과 범위
	public string[] strTSkillData; 										// 유단_ 스킬 데이터 스트링


	//4.ChaTableData
	public int nMaxBaseUnitNum; 											// 캐릭터 총 갯수
	/// <summary>
	/// All character arrays have length nMaxBaseUnitNum and share one index per unit. nArrNum[i] is
	/// always set to i, so GetUnitArrNum effectively returns the row position of the matching ID.
	/// </summary>
	public int[] nID; 													// 기체 ID
	public int[] nArrNum; 												// 배열 번호
	public int[] nImgNum; 												// 이미지 번호
	public int[] nModelNum; 											// 모델링 파일 번호
	public int[] nType; 												// 유닛 형태
	public int[] nGrade; 												// 등급
	public int[] nHp; 													// 체력
	public int[] nAtt; 													// 공격력
	public int[] nDef; 													// 방어력
	public int[] nCriRate; 												// 치명타 확률
	public int[] nCriDmg; 												// 치명타 데미지
	public int[] nMvSpd; 												// 이동 속도
	public int[] nAttSpd; 												// 공격 속도
	public int[] nAttMaxRange; 											// 공격 거리
	public int[] nAttMinRange; 											// 최소 공격 거리
	public int[] nAttAngle; 											// 공격 각도
	public int[] nHitnum; 												// 타겟 수
	public int[] nSkillID1; 											// 스킬 ID1
	public int[] nSkillID2; 											// 스킬 ID2
	public int[] nSpeciality; 											// 특성
	public int[] nDictionary; 											// 도감
	public int[] nLvUpHp; 												// 레벨업 체력
	public int[] nLvUpAtt; 												// 레벨업 공격력
	public int[] nLvUpDef; 												// 레벨업 방어력

	/// <summary>
	/// SetBaseCharArr sets all five attack point times to zero for every unit. No server column is
	/// read for them.
	/// </summary>
	public float[] fAttPointTime1; 										// 공격 지점 시간 1
	public float[] fAttPointTime2; 										// 공격 지점 시간 2
	public float[] fAttPointTime3; 										// 공격 지점 시간 3
	public float[] fAttPointTime4; 										// 공격 지점 시간 4
	public float[] fAttPointTime5; 										// 공격 지점 시간 5
	public string[] strUnitName; 										// 유닛 이름
	public string[] strUnitTitle; 										// 유닛 명칭
	/// <summary>
	/// Set by SetSound to a fixed 35-row, 9-column table of integers.
	/// </summary>
	public int[,] UnitSound; 											// 유닛 사운드
	/// <summary>
	/// Set by SetUnitModelType to a fixed array of 35 integers, the same count as the UnitSound
	/// rows.
	/// </summary>
	public int[] nUnitModelType; 										// 유닛 모델 타입

	//5.UnitSystemTableData
	public int[] nMaxUserExp;											// 유저 최대 경험치
	/// <summary>
	/// Both experience tables come from sub-tables of the single system response parsed by
	/// SetSystemDataArr, one value per level step.
	/// </summary>
	public int[] nMaxUnitExp;											// 유닛 최대 경험치
	public int[] nUnitPowerUpGrade;										// 유닛 강화 등급
	/// <summary>
	/// The price table is indexed [column, row] with nine price columns. Rate and bonus are
	/// allocated as square nDataNum by nDataNum arrays, but only their first six first-index slots
	/// are written per row.
	/// </summary>
	public int[,] nUnitPowerUpPrice;									// 유닛 강화 가격
	public int[,] nUnitPowerUpRate;										// 유닛 강화 확률
	public int[,] nUnitPowerUpBonus;									// 유닛 강화 보너스
	public int[,] nUnitPowerUpAddDef;									// 유닛 강화 추가 방어력
	/// <summary>
	/// The three added-stat tables are fixed at [6, 4]. SetUnitPowerUpAddDataArr fills them from 24
	/// consecutive rows.
	/// </summary>
	public int[,] nUnitPowerUpAddAtt;									// 유닛 강화 추가 공격력
	public int[,] nUnitPowerUpAddHp;									// 유닛 강화 추가 체력
	/// <summary>
	/// SetUnitAwakeDataArr reads these four values from tokens 2 to 5 in the order Per2, Per1,
	/// Bonus2, Bonus1.
	/// </summary>
	public int nUnitAwakIDPer1;											// 유닛 각성 확률 1
	public int nUnitAwakIDPer2;											// 유닛 각성 확률 2
	public int nUnitAwakBonus1;											// 유닛 각성 보너스 1
	public int nUnitAwakBonus2;											// 유닛 각성 보너스 2
	public int[] nUnitAwakPrice;										// 유닛 각성 가격

	//6.ItemTableData
	public int nItemRow;												// 아이템 개수
	/// <summary>
	/// nItemRow holds the item count. Every item array below has that length and is filled by
	/// SetBaseItemArr from request 7000.
	/// </summary>
	public int[] nItemID;												// 아이템_ ID
	public int[] nItemArrNum;											// 아이템_ 배열 번호
	public int[] nItemImgNum;											// 아이템_ 이미지 번호
	public int[] nItemType;												// 아이템_ 타입
	public int[] nItemGrade;											// 아이템_ 등급
	/// <summary>
	/// The stat arrays hold two stat slots per item, indexed [slot, item]. strAddStatName is filled
	/// from nItemStatID through SetItemAddStatName.
	/// </summary>
	public int[,] nItemStatID;											// 아이템_ 능력치 ID
	public int[,] nItemBaseStat;										// 아이템_ 기본 능력치
	public int[,] nItemAddStat;											// 아이템_ 추가 능력치
	public string[] strItemName;										// 아이템_ 이름
	public string[,] strAddStatName;									// 아이템_ 추가 능력치 이름
	/// <summary>
	/// These price arrays come from different sub-tables of the system response: fusion, evolution
	/// and sell use fixed six-entry runs, and the item price arrays take their length from the
	/// sub-table's second header token.
	/// </summary>
	public int[] nUnitFusionPrice;										// 유닛 진화 가격
	public int[] nUnitEvolutionPrice;									// 유닛 승급 가격
	public int[] nUnitSellGradePrice;									// 유닛 등급별 판매 가격
	public int nUnitSellLvPrice;										// 유닛 레벨별 판매 가격
	public int[] nItemPowerUpPrice;										// 아이템 강화 가격
	public int[] nItemPromotionPrice;									// 아이템 승급 가격
	public int[] nItemSellPrice;										// 아이템 판매 가격
	public int[] nItemUnequipPrice;										// 아이템 해제 가격
	public int[] nItemRefinePrice;										// 아이템 제련 가격
	/// <summary>
	/// Indexed [row, column], with both sizes taken from the two header tokens of the item
	/// experience sub-table.
	/// </summary>
	public int[,] nItemExp;												// 아이템 경험치
	/// <summary>
	/// Each inventory tier pairs a capacity with its price at the same index, read two tokens at a
	/// time from rows of nRowNum tokens.
	/// </summary>
	public int[] nMaxItem;												// 아이템 인벤 최대 수
	public int[] nItemInvenPrice;										// 아이템 인벤 가격
	public int[] nMaxUnit;												// 유닛 인벤 최대 수
	public int[] nUnitInvenPrice;										// 유닛 인벤 가격

	//7.QuestTableData
	public int nQuestAllDataNum; 											// 퀘스트 전체 개수
	public int nNormalQuestNum; 											// 일반 퀘스트 개수
	public int nPeriodQuestNum; 											// 기간별 퀘스트 개수
	public int nDailyQuestNum; 												// 일간 퀘스트 개수
	public int nWeeklyQuestNum; 											// 주간 퀘스트 개수
	public int nMonthlyQuestNum; 											// 월간 퀘스트 개수
	/// <summary>
	/// All quest arrays have length nQuestAllDataNum and share one row index. GetQuestArrNum
	/// searches nQuestID to find that index.
	/// </summary>
	public int[] nQuestID; 												// 퀘스트_ ID
	public int[] nQuestArrNum; 											// 퀘스트_ 배열 번호
	public int[] nQuestImgNum; 											// 퀘스트_ 그림 번호
	public int[] nQuestGroupNum; 										// 퀘스트_ 그룹번호 (업적인지, 일일, 주간, 월간인지 판단 가능)
	public int[] nQuestType; 											// 퀘스트_ 타입
	public int[] nQusetStep; 											// 퀘스트_ 단계
	public int[] nQusetTargetCnt; 										// 퀘스트_ 목표수
	public int[] nQusetRewardID; 										// 퀘스트 보상 아이디
	public int[] nQusetRewardNum; 										// 퀘스트 보상 개수
	public int[] nQusetNextID; 											// 퀘스트_ 다음 단계 ID
	public string[] strQusetName; 										// 퀘스트_ 이름
	public string[] strQusetContent; 									// 퀘스트_ 내용


	//8.Data
	public int nBaseDataState; 												// 기본 데이터 Scene 변환 부분이 변함보군
	public int nLoadMapNum; 												// 씬 전환후 맵번호 
	/// <summary>
	/// Start resets this to 0 each time the component starts.
	/// </summary>
	public int nBattleType; 												// 0:쌓기, 1:굴리기, 2:던전, 3:에이전트 
	/// <summary>
	/// Token 0 of the 1001 response. SetAssetVerArr compares it with the saved value at
	/// nClientSaveData[0,0] to decide whether asset versions are reread from the server.
	/// </summary>
	public int nServerAssetVersion;											// 서버에서 받은 어셋 파일 버전

	//9.CharaDetailTableData
	public int nCharaDetailID;												// 캐릭터 배열 번호
	public int nCharaDetailNum;												// 캐릭터 디테일 자료 조회수
	public int nCharaUseNum; 												// 선택된 카드
	public int nResultCharaNum; 											// 전투 종료후 사용된 카드

	//10.Reward
	public int nRewardDataNum;												// 보상 개수
	/// <summary>
	/// nRewardDataNum is the slot count from request 7001. nRewardArrNum[i] is always i, so
	/// GetRewardArrNum returns the position of the matching ID.
	/// </summary>
	public int[] nRewardID; 											// 보상_ 아이템 ID
	public int[] nRewardImgNum; 										// 보상_ 그림 번호
	public int[] nRewardArrNum; 										// 보상_ 배열 번호
	public string[] strRewardName; 										// 보상_ 아이템 이름

	//11.Shop
	public int nAllShopItemCount;											// 상점 아이템 개수
	/// <summary>
	/// nAllShopItemCount, from token 0 of request 6000, is the length of every shop array below.
	/// </summary>
	public int[] nProductId; 											// 인앱 아이템 구분 번호
	public int[] nShopItemID; 											// 상점_ 아이템 ID
	public int[] nShopItemType; 										// 상점_ 아이템 분류 타입
	public int[] nShopItemMoneyType;									// 상점_ 아이템 금액 타입
	public int[] nShopItemPrice; 										// 상점_ 아이템 가격
	public int[] nShopItemImgNum;										// 상점_ 아이템 이미지 번호
	public string[] strShopItemNumber; 									// 상점_ 아이템 결제번호
	public string[] strShopItemName; 									// 상점_ 아이템 이름
	public string[] strShopItemContents; 								// 상점_ 아이템 내용
	public string[] strShopItemContentsDetails; 						// 상점_ 아이템 내용


	//12.BaseBlockTacticsTable
	public int[,] nBlockTacticsX;											// x 위치
	public int[,] nBlockTacticsZ;											// z 위치
	public int[,] nUnitTacticsX;											// x 위치
	public int[,] nUnitTacticsZ;											// z 위치
		
	//13.BaseTowerTacticsTable
	//스템플레이트 위치 정보는 한곳에 정리해둔 데이터를 사용 처리 및 관리한다.
	public int[,] nTowerTacticsX;											// x 위치
	public int[,] nTowerTacticsZ;											// z 위치

	//14.ArenaRank
	public int[] nArenaAttRankUserSeq;										// 서버에서 받아온 SeqNo
	/// <summary>
	/// The rank arrays always have ten slots. SetArenaRankData stops at the first slot whose
	/// sequence number is 0, so slots past nArenaAttRankArrSize keep default values (0 or null).
	/// </summary>
	public string[] strArenaAttRankUserID;									// 서버에서 받아온 유저 id
	public int[] nArenaAttRankPoint;										// 서버에서 받아온 계급포인트
	public int[] nArenaAttRankLeader1;										// 서버에서 받아온 리더 카드 1
	public int[] nArenaAttRankLeader2;										// 서버에서 받아온 리더 카드 2
	public int[] nArenaAttRankLeader3;										// 서버에서 받아온 리더 카드 3
	public string[] strArenaAttRankUserName;								// 서버에서 받아온 유저 이름
	/// <summary>
	/// The number of ranking rows actually filled. It is 10 when every one of the ten sequence
	/// numbers is non-zero.
	/// </summary>
	public int nArenaAttRankArrSize;										// 공격 랭크 보기 리스트 배열 번호

	//15.ArenaReward
	public int[,] nArenaRewardAttID;										// 플레이어 공격 아레나 보상 ID
	public int[,] nArenaRewardAttNum;										// 플레이어 공격 아레나 보상 개수
	public int[,] nArenaRewardDefID;										// 플레이어 방어 아레나 보상 ID
	public int[,] nArenaRewardDefNum;										// 플레이어 방어 아레나 보상 개수
	public int[,] nArenaRewardStreakID;										// 연승 아레나 보상 ID
	public int[,] nArenaRewardStreakNum;									// 연승 아레나 보상 개수
	/// <summary>
	/// The absolute token index just past the three arena sections of the 5001 response.
	/// SetAttendanceRewardData starts reading its own section there.
	/// </summary>
	public int nArenaRewardDataSize;										// 아레나 보상 데이터 size

	//16.Attendance
	public int[] nAttendanceRewardID;										// 출석 보상 ID
	public int[] nAttendanceRewardAmount;									// 출석 보상 개수
	public int nAttendanceReward;											// 출석 보상 개수

	//17.Labyrinth
	public int[] nLabyrinthIsBoss;											// 라비린스 보스유무	
	/// <summary>
	/// The six labyrinth arrays share one row index. Each row reads six fields from request 3300.
	/// </summary>
	public int[] nLabyrinthMapID;											// 라비린스 맵 번호
	public int[] nLabyrinthFirstRewardID;									// 라비린스 초회 보상 ID
	public int[] nLabyrinthFirstRewardAmount;								// 라비린스 초회 보상 개수
	public int[] nLabyrinthRepeatRewardID;									// 라비린스 반복 보상 ID
	public int[] nLabyrinthRepeatRewardAmount;								// 라비린스 반복 보상 개수
	public int nLabyrinthDataRow;											// 라비린스 데이터 행	
	public int nLabyrinthDataColumn;										// 라비린스 데이터 열

	//18.BattleField
	public int[] nBattleFieldMapID;											// 맵 ID	
	public int[,] nBattleFieldHeroID;										// 영웅 ID	
	public int[,] nBattleFieldReward;										// 스테이지 보상(각각 맵 클리어 다이아, 각성석 승급)	
	public string[] strBattleFieldName;										// 맵 이름
	public string[] strBattleFieldInfo;										// 맵 정보
	/// <summary>
	/// Start at 0 and are set only when SetBattleFieldData runs.
	/// </summary>
	public int nBattleFieldDataRow = 0;										// 배틀필드 데이터 행
	public int nBattleFieldDataColumn = 0;									// 배틀필드 데이터 열

	//19.DefMapBuff
	public int[] nDefMapBuffArrayNum;										// 배열 번호
	public int[] nDefMapBuffRate;											// 버프 확률
	public int[] nDefMapBuffType;                                           // 버프 스탯 종류
	public int[] nDefMapBuffBase;											// 버프 스탯 기본치

	//20.Notice
	public string strNotice;												// 공지사항
	public string[] strEventBannerURL;										// 슬라이드 배너 이벤트 URL
	public string[] strQuitBannerURL;										// 로비 종료 팝업창 배너 URL

	//21.느낌표 버튼 공지
	public string strSpecialEventURL; 				// 우상단 제일 첫번째
	public string strHelpURL; 						// 우상단 두 번째
	public string strArenaRewardInfoURL;			// 우하단 첫 번째
	public string strArenaPointInfoURL;				// 우하단 두 번쨰
	public string strOfficialSiteURL;				// 우하단 세 번째
	public string strFirstPayEventURL;				// 우하단 네 번째

	//22.Account Info
	public string strUserSeq;												// 유저 seq
	public string strUserID;												// 유저 ID
	public string strSuperID;												// supersonic ID
	public string strFriendID;												// 친구 유저 ID(검색용)
	public int nVisitIndex;													// 방문한 유저 배열
	/// <summary>
	/// Captured once in Start from that frame's Time.deltaTime and not updated afterwards.
	/// </summary>
	public float fDeltaTime;												// 업데이트 사이클
	/// <summary>
	/// Becomes true only in the last loading step, after both popups have been handed the arena and
	/// attendance data.
	/// </summary>
	public bool isGDataLoad;												// 데이터 load 완료 여부 

	//AssetBundle
	public int[] nAssetBundleAmount;										// 각각의 어셋번들 개수
	public int[,] nAssetBundleVersion;										// 어셋번들 버전 정보
	/// <summary>
	/// Built only when the server asset version is newer than the saved one. Entries within a group
	/// are joined with "=" and groups with "/".
	/// </summary>
	public StringBuilder strTempVersionText;								// 준비되면 저장할 텝스트버전

	/// <summary>
	/// Assigned in Start. Any reader that reaches it before Start has run sees null. SetUI reads
	/// the counts and arrays through this reference, which is this same instance.
	/// </summary>
	public static ScGData gData;
	
	

	public string strChangeScenesName;


	/// <summary>
	/// Start adds a single 0, so the list begins with one base entry.
	/// </summary>
	public List<int> MenuDepth = new List<int>();							//메뉴 깊이(depth)	


	/// <summary>
	/// Start sets this to false again.
	/// </summary>
	public bool isStart = false;
	public bool isStartGame;
	public bool isNormalQuestAchieve;										// 업적 달성 여부 
	public bool isPeriodQuestAchieve;										// 기간별 업적 달성 여부

	/// <summary>
	/// Both arrays have fifty entries, aligned by index. SetDetailUnitInfo fills them when Start
	/// runs.
	/// </summary>
	public Vector3[] vDetailUnisRotation;
	public Vector3[] vDetailUnisScale;
	/// <summary>
	/// SetSkillIconLoad always allocates 28 icons per kind, loaded by index from Resources.
	/// </summary>
	public Sprite[] spActiveSkillIcon;
	public Sprite[] spPassiveSkillIcon;
	/// <summary>
	/// Eight large and eight small speciality icons, plus eight names and eight descriptions, all
	/// indexed 0 to 7.
	/// </summary>
	public Sprite[] spSpecialityIconL;
	public Sprite[] spSpecialityIconS;
	public string[] strSpecialityName;
	public string[] strSpecialityInfo;

	public int nMaxCharArrNum;											// 유닛 수

	/// <summary>
	/// Float fields despite the n prefix. They hold the device's screen size as read before Start
	/// calls Screen.SetResolution.
	/// </summary>
	public float nDeviceResoultionWidth;								// ui변환을위한 실기기 resolution;
	public float nDeviceResoultionHeight;								// ui변환을위한 실기기 resolution;	

	/// <summary>
	/// SetStrTip fills sixteen tips from language keys tx_Tip_00 to tx_Tip_15.
	/// </summary>
	public string[] strTip;												// 힌트

	/// <summary>
	/// Keys are a fixed prefix plus an image number, for example "Reward" + 5 gives "Reward5".
	/// SetUI assigns through the indexer, so a repeated key overwrites the earlier entry instead of
	/// throwing.
	/// </summary>
	public Dictionary<string, Sprite> sp_UI = new Dictionary<string, Sprite>();

	/// <summary>
	/// SetSound fills keys 50 to 60 with clips taken from ScSound.guSound.AudClipSkill.
	/// </summary>
	public Dictionary<int, AudioClip> aud_BS_Skill= new Dictionary<int, AudioClip>();  //기지의 배경 사운드 이펙트 클립 설정

	public int nTemp=100;

	// Use this for initialization
	void Start () {
		// These resets run before gData is assigned. Start therefore leaves the same flags and IDs
		// each time the component starts.
		isStart = false;
		strUserID = string.Empty;
		strSuperID = string.Empty;




		// Must run before Update's first step. Every later parser and SetUI reach the shared data
		// through this static reference.
		gData = this;
		// Starting at 0 makes the first Update send request 1001.
		nBaseDataState = 0;
		// Records only this one frame's delta time.
		fDeltaTime = Time.deltaTime;
		// Unity ignores Application.targetFrameRate while vSync is on, so vSync is disabled first
		// to let the 30 fps cap apply.
		QualitySettings.vSyncCount = 0;  
		Application.targetFrameRate = 30;

		// Read before SetResolution below, so these keep the device's size rather than 1280 by
		// 720.
		nDeviceResoultionWidth = Screen.width;					// ui사이즈변환을 위한 실기기 resolution;
		nDeviceResoultionHeight = Screen.height;				// ui사이즈변환을 위한 실기기 resolution;
		// Requests a fullscreen 1280 by 720 resolution, whatever the device's real size.
		Screen.SetResolution(1280, 720, true);

		// Keeps this object, and with it all loaded tables and gData, alive when scenes change.
		DontDestroyOnLoad(gameObject);

		// Resets the battle type to 0.
		nBattleType=0;

		// Cleared here and set to true only by the final loading step.
		isGDataLoad = false;

		//유닛 도감 디테일 회전 스트링
		SetDetailUnitInfo();
		
		// Adds the base menu depth entry. The banned-word literal list follows.
		MenuDepth.Add(0);
		//비속어 문장
		strArrBanWord = new string[]{
			"10새", "10새기", "10새리", "10세리", "10쉐이", "10쉑", "10스", "10쌔", " 10쌔기", "10쎄", "10알", "10창", "10탱",
			"18것", "18넘", "18년", "18노", "18놈", "18뇬", "18럼", "18롬", "18새", "18새끼", "18색", "18세끼", "18세리", "18섹", "18쉑", "18스", "18아",
			"ㄱㅐ", "ㄲㅏ", "ㄲㅑ", "ㄲㅣ", "ㅅㅂㄹㅁ", "ㅅㅐ", "ㅆㅂㄹㅁ", "ㅆㅍ", "ㅆㅣ", "ㅆ앙", "ㅍㅏ", "凸",
			" 갈보", "갈보년", "강아지", "같은년", "같은뇬", "개같은", "개구라", "개년", "개놈", "개뇬", "개대중", "개독", "개돼중", "개랄", "개보지", "개뻥", "개뿔", "개새", "개새기", "개새끼",
			"개새키", "개색기", "개색끼", "개색키", "개색히", "개섀끼", "개세", "개세끼", "개세이", "개소리", "개쑈", " 개쇳기", "개수작", "개쉐", "개쉐리", "개쉐이", "개쉑", "개쉽",
			"개스끼", "개시키", "개십새기", " 개십새끼", "개쐑", "개씹", "개아들", "개자슥", "개자지", "개접", "개좆", "개좌식", "개허접",
			"걔새", "걔수작", "걔시끼", "걔시키", "걔썌", "걸레", "게색기", "게색끼", "광뇬", "구녕", "구라", "구멍", "그년", "그새끼",
			"냄비", "놈현", "뇬", "눈깔", "뉘미럴", "니귀미", "니기미", "니미", "니미랄", "니미럴", "니미씹", "니아배", "니아베", "니아비", "니어매", "니어메", "니어미", "닝기리", "닝기미",
			"대가리", "뎡신", "도라이", "돈놈", "돌아이", "돌은놈", "되질래", "뒈져", "뒈져라", "뒈진", "뒈진다", "뒈질", " 뒤질래",
			"등신", "디져라", "디진다", "디질래", "딩시", "따식", "때놈", "또라이", "똘아이", "똘아이", "뙈놈", "뙤놈", "뙨넘", "뙨놈", "뚜쟁", "띠바", "띠발", "띠불", "띠팔",
			"메친넘", "메친놈", "미췬", " 미췬", "미친", "미친넘", "미친년", "미친놈", "미친새끼", "미친스까이", "미틴", "미틴넘", "미틴년", " 미틴놈",
			"바랄년", "병자", "뱅마", "뱅신", "벼엉신", "병쉰", "병신", "부랄", "부럴", "불알", "불할", "붕가", "붙어먹", "뷰웅", "븅", "븅신", "빌어먹", "빙시", "빙신", "빠가", "빠구리", "빠굴", "빠큐", "뻐큐", "뻑큐", "뽁큐",
			"상넘이", "상놈을", "상놈의", "상놈이", "새갸", "새꺄", "새끼", "새새끼", "새키", "색끼", "생쑈", "세갸", "세꺄", "세끼", "섹스", "쇼하네", "쉐", "쉐기", "쉐끼", "쉐리", "쉐에기", "쉐키", "쉑", "쉣", "쉨", "쉬발", "쉬밸", "쉬벌", "쉬뻘", "쉬펄", "쉽알",
			"스패킹", "스팽", "시궁창", "시끼", "시댕", "시뎅", "시랄", "시발", "시벌", "시부랄", "시부럴", "시부리", "시불", "시브랄", "시팍", "시팔", "시펄", "신발끈", "심발끈", "심탱",
			"십8", "십라", "십새", "십새끼", "십세", "십쉐", "십쉐이", "십스키", "십쌔", "십창", "십탱", "싶알",
			"싸가지", "싹아지", "쌉년", "쌍넘", "쌍년", "쌍놈", "쌍뇬", "쌔끼", " 쌕", "쌩쑈", "쌴년", "썅", "썅년", "썅놈", "썡쇼", "써벌", "썩을년", "썩을놈", "쎄꺄", "쎄엑", " 쒸벌", "쒸뻘", "쒸팔", "쒸펄",
			"쓰바", "쓰박", "쓰발", "쓰벌", "쓰팔", "씁새", "씁얼", "씌파", "씨8", " 씨끼", "씨댕", "씨뎅", "씨바", "씨바랄", "씨박", "씨발", "씨방", "씨방새", "씨방세", "씨밸", "씨뱅", "씨벌", "씨벨", "씨봉", "씨봉알", "씨부랄", "씨부럴", "씨부렁", "씨부리", "씨불", "씨붕", "씨브랄",
			" 씨빠", "씨빨", "씨뽀랄", "씨앙", "씨파", "씨팍", "씨팔", "씨펄", "씸년", "씸뇬", "씸새끼", "씹같", "씹년",
			"씹뇬", "씹보지", "씹새", "씹새기", "씹새끼", "씹새리", "씹세", "씹쉐", "씹스키", "씹쌔", "씹이", "씹자지", "씹질", "씹창", "씹탱", "씹퇭", "씹팔", "씹할", "씹헐",
			"아가리", "아갈", "아갈이", "아갈통", "아구창", "아구통", "아굴",
			"얌마", "양넘", "양년", "양놈", "엄창", "엠병", "여물통", "염병", "엿같", "옘병", "옘빙", "오입", "왜년",
			"왜놈", "욤병", "육갑", "은년", "을년", "이년", "이새끼", "이새키", "이스끼", "이스키", "임마", "자슥", "잡것", "잡넘", "잡년", "잡놈",
			"저년", "저새끼", "접년", "젖밥", "조까", "조까치", "조낸", "조또", "조랭", "조빠", "조쟁이", "조지냐", "조진다", "조찐", "  조질래",
			"존나", "존나게", "존니", "존만", " 존만한", "좀물", "좁년", "좆", "좁밥", "좃까", "좃또", "좃만", "좃밥", "좃이", "좃찐", "좆같", "좆까", "좆나", "좆또", "좆만", "좆밥", "좆이", "좆찐",
			"좇같", "좇이", "좌식", "주글", "주글래", "주데이", "주뎅", "주뎅이", "주둥아리", "주둥이", "주접", "주접떨", "죽고잡", "죽을래", "죽통",
			"쥐랄", "쥐롤", "쥬디", "지랄", "지럴", "지롤", "지미랄", "짜식", "짜아식",
			"쪼다", "쫍빱", "찌랄", "창녀", "캐년", "캐놈", "캐스끼", "캐스키", "캐시키", "탱구", "팔럼", "퍽큐",
			"호로", "호로놈", "호로새끼", "호로색", "호로쉑", "호로스까이", "호로스키", "후라들", "후래자식", "후레", "후뢰", "씨ㅋ발", "ㅆ1발", "씌발",
			"띠발", "띄발", "뛰발", "띠ㅋ발", "뉘뮈", "aambei", "aars", "aarsatleet", "aarslik", "aarslikker", "aarsneg", "aarsridder",
			"abafapalhinha", "abcdiät", "abcdiet", "abcgroupdiet", "abortus", "abruti", "abrutie", "abspritzer", "achterlijk", "admin", "adolffan", "adolfverehrer", "affanculo", "after",
			"afterlecker", "afterlutscher", "aftrekken", "afvalturk", "afzuig", "agilipolla", "agilipollado", "aids", "aidslijer", "alkoholiker", "amaricona", "amariconado", "ameisenficker", "anaal",
			"anaalkabaal", "anaalridder", "anaandmia", "anabelief", "anabeliefs", "anabook", "anabootcamp", "anabootcampdiet", "anadiction", "anal",
			"analfick", "analficker", "analfrosch", "analingus", "analintruder", "analsex", "anamia", "anaymia", "anaymía", "anilingus",
			"anorexia", "anulingus", "anus", "anusacrobaat", "anuslik", "anuslikker", "anussap", "apollarda", "apollardado", "apollardao", "aputadatuairma", "aputadatuairmã", "aputadatuamae", "aputadatuamãe",
			"arier", "arsch", "arschbratze",
			"arschficker", "arschgeburt", "arschgefickteseichhörnchen", "arschgeige", "arschgesicht", "arschlecker", "arschloch", "arschlutscher", "arschnase", "arse", "arsebandit", "arsehole", "arsewipe", "asphyxiophilia", "asshole", "asswipe", "atte", "auschwitz", "ausgeleiertefotze", "ausgeleiertevotze",
			"b17ch", "b1tch", "babaca", "bádw", "bàdw", "badword", "badwordc", "badworde", "badwordj", "badwordk", "badwordp", "badwordt",
			"baffen", "bafkoning", "bagasce", "bagasche", "bagascia", "bagascione", "baisable", "baise", "baisé", "baisée", "baiser", "baiseur", "baiseuse",
			"bajarsealpilón", "baldracca", "baldraccacce", "baldraccaccia", "baldracche", "baldraccona", "baldraccone",
			"ballbag", "ballenlikker", "balls", "ballsac", "ballsack", "baltringue", "balzak", "bardajona", "bareback", "bariledimerda", "baseado",
			"bastard", "bastarda", "bastardacce", "bastardacci", "bastardaccia", "bastardaccio", "bastardamadonna",
			"bastarde", "bastardi", "bastardo", "bastardona", "bastardone", "bastardoni", "batard", "baterpunheta", "baterumapívea", "baterumapivia",
			"battona", "battone", "battyboy", "battyman", "bawbag", "bbwczh", "bbween", "bbwees", "bbwefr", "bbwept", "bbwjja", "bbwkko", "bbwpde", "bbwpen", "bbwpes", "bbwpfr", "bbwpit", "bbwpnl", "bbwppt", "bbwpru", "bbwten", "bbwtzh",
			"bcet", "bcetiuãaoõ", "beastiality", "beaver", "bedave", "bédave", "bédo", "beefcurtains",
			"beffen", "befkoning", "beflap", "beflapje", "befslet", "beftekkel", "bellend", "besonegro", "bestiality", "bettnässer", "bettnässerin",
			"bi7ch", "biba", "bich", "bicha", "bichinha", "bichona", "bico", "bicot", "bignews", "bijbal", "bilau", "bimbo",
			"bint", "biroute", "bistouquette", "bitch", "bite", "bitzkrieg", "bixa", "bixinha", "bixona", "blasfotze", "blasmöse",
			"blasvotze", "blödian", "blödmann", "bloedpoeper", "bloody", "blowjob", "bltch", "blunt", "boabie", "bobo", "bóbó", "bocchinara", "bocchinare", "bocchinari",
			"bocchinaro", "boceta", "bocetão", "bocetinha", "bocetuda", "boche", "boerenlul", "boiola", "boket",
			"bokkelul", "bollera", "bollo", "bollocks", "bollox", "bolud", "boluda", "boner", "bong", "boobies", "boobjob", "boobs", "boquet", "boquete",
			"bordadacona", "bordasdacona", "borderline", "borracha", "borracho", "bosta", "bouffemerde", "bougnoul", "bougnoule", "bougnoulle", "bouillave", "boule", "boules",
			"bounioul", "bouyave", "branler", "branlette", "branletter", "branleur", "branleuse", "branquelo", "breezah",
			"breezerslet", "broche", "brochista", "broekschijt", "broekschijter", "bronha", "buceta", "bucetão", "bucetinha", "bucetuda",
			"bückstück", "budellodidio", "bufa", "buftie", "bugger", "buggery", "bujarra", "bujarron", "bujarrón", "bukake", "bukkak", "bukkake", "bulimia", "bullshit", "bumbandit", "bumchum",
			"bumsen", "bumser", "bumsklumpen", "bumsmatratze", "bumsmaus", "bunda", "bundão", "bundona", "bunduda", "buocet", "burne", "burnes", "burro", "buscona", "bustadipiscio", "buttfucker", "buttnugget", "buttplug", "bwcz", "bwkk", "bwte", "bwtz",
			"cabr[oó]n", "cabra", "cabrao", "cabrão", "cabron", "cabrón", "cabrona", "cabronazo", "cabroncete", "cacaminchia", "cacare","cacasotto", "cacete", "cack", "caga", "cagacazzo", "cagada", "cagadeira", "cagadeiro", "cagalhão", "cagalhona", "cagalhoto", "cagaminchia", "caganita", "caganito", "cagapadentro", "cagapradentro", "cagar", "cagare", "cagarro", "cagasotto",
			"cagatório", "cago", "caguei", "cagueira", "cagueiro", "caillera", "calice", "câlice", "calicer", "câlicer", "caliqueño", "calisse", "câlisse", "calisser", "câlisser", "camelcunt", "cameltoe", "campamentodeana", "campamentoproana", "camslet", "canacciodidio", "canagliadidio", "caned'allah", "caned'eva", "canedidio",
			"canhola", "canholeiro", "canhoteiro", "cannabis", "capper", "capulla", "capullo", "caraculo", "caradebufa", "caradecabrao", "caradecaralhao", "caradecaralhão", "caradecaralho", "caradecatane", "caradecatano",
			"caradecona", "caradecu", "caradocaralho", "caraj[oó]", "carajo", "caralhã", "caralhao", "caralhão", "caralheta", "caralhinh", "caralhito", "caralho", "caralhõ", "caramierda",
			"carapedo", "carpetmuncher", "casposa", "casposo", "casseburnes", "cassecouilles", "catin", "cayera", "cazz", "cazzacci", "cazzaccio", "cazzata", "cazzate", "cazzetti", "cazzetto", "cazzi", "cazzissimo", "cazzo",
			"cazzona", "cazzone", "cazzoni", "cazzuta", "cazzute", "cazzuti", "cazzutissimo", "cazzuto", "cdjp", "cenaita", "censor", "cerdaca",
			"cerdaco", "cesso", "chapero", "chatroulette", "chatte", "chaudasse", "chebs", "checca", "checche", "chenolle", "chenolles", "chiante", "chiasse", "chiatique", "chiavare", "chiavata", "chiavate", "chiavatona", "chiavatone", "chibre", "chichi", "chichis", "chickswithdicks", "chiennasse", "chienne", "chiensale", "chier", "chieur", "chieuse", "chifruda", "chifrudo", "chinaliberal", "chinamz", "chinesenewsnet", "ching", "ching[f]", "chingada", "chingado", "chingar", "chingaso", "chingazo", "chink", "choad", "choch", "chochazo", "chochete", "chocho", "chocoprins", "chode", "chorra", "chumi", "chumino",
			"chupa", "chupabufa", "chupabufas", "chupacoños", "chupaculos", "chupador", "chupadora", "chupameapiça", "chupameapicha",
			"chupameapixa", "chúpameelnabo", "chúpameelrabo", "chúpamela", "chúpamelapolla", "chúpameloshuevos", "chupameoolhodocu", "chupameopescoço", "chupameupau",
			"chupanabos", "chupão", "chupapichas", "chupapollas", "chupaputas", "chupar", "chuparrabos", "chupetinha", "chupona", "ciganodemerda", "cipote", "cipotón", "ciucciamelo", "ciucciapalle", "claquemerde", "clit", "clito", "clitoris", "clunge", "clusterfuck", "cocaína", "cocaine", "coçameocolhão", "coçameoscolhões", "cock", "cockend", "cockgoblin", "cockmuncher", "cocknose", "cockring", "cocksuck", "cocksucka", "cocksucker", "cocô", "cog[ei]", "coger", "cogliona", "coglionaggine", "coglionare", "coglionata", "coglionate", "coglionatore", "coglionatrice", "coglionatura", "coglionature", "coglionazzi", "coglionazzo", "coglioncelli", "coglioncello", "coglioncini", "coglioncino", "coglione", "coglioneria", "coglionerie", "coglioni", "cojón", "cojonazos", "cojonear", "cojones", "cojonines", "cojonudo", "cokehead",
			"colhanito", "colhao", "colhão", "colhoes", "colhões", "colocado", "comechichi", "comechichis", "comechochos", "comecoños", "comefelpudos", "comelefa",
			"cómemeelchichi", "cómemeelchocho", "cómemeelcoño", "cómemeelnabo", "cómemeelpotorro", "cómemeelrabo", "cómemelapolla", "cómemelaverga",
			"comemierda", "comenabos", "comepollas", "comernocu", "comerrabos", "comesemen", "comevergas", "comexixi",
			"cona", "conaça", "conassa", "coñazo", "concha", "conchatumadre", "coneira", "coneiro", "conejocachondo", "conil", "connard", "connasse", "conne", "connerie", "conneries",
			"coño", "coñoardiente", "coñocachondo",
			"coon", "coprofaga", "coprofagia", "coprofago", "coprofila", "coprofilia", "coprofilo", "corno", "cornudo", "cornutoilpapa", "correrse", "corridon",
			"corridón", "couill", "couille", "couilleo", "couilles", "couillon", "couillonne", "couillonné", "couillonner", "crackhead", "crackhoer", "crackwhore", "crap",
			"creampie", "credoana", "cretin", "cretinetti", "cretino", "crevard", "crevure", "crica", "crika", "crioula", "crioulo", "crisse", "crisser",
			"cristodecapitato", "cristod'undio", "cristoincroce",
			"crossage", "crosser", "crosseu?r", "crosseur", "crosseuse", "crouill", "crouilla", "crouillat", "crouille", "crouillebi", "crouya", "cuca", "culatton", "culattone", "culattoni",
			"culera", "culero", "culhão", "culhões", "culi", "culirott", "culo", "culoabierto",
			"culona", "culone", "culorott", "cumshot", "cumstain", "cunilingus", "cunni", "cunnilingus", "cunt", "cuntflaps", "curoto", "cuzão", "cuzinha", "cuzinho", "cuzona",
			"cybersex", "cyberslet", "dago", "damn", "damnit", "darkie", "darmtoerist", "darporculo", "darporelculo", "darporelojete", "dauerkiffer", "dauerkifferin", "debiel",
			"débilmental", "deficiente", "dégobillage", "dégobiller", "dégueuler", "dégueulis", "dekslet", "delculo", "depp", "desvirgar", "diaf", "dick", "dickcheese", "dickhead",
			"dicknose", "dietaabc", "dietaana", "dietaanabootcamp", "dietabootcamp", "dietadell'abc", "dike", "dikzak", "dildo", "diobastardo", "diobestia", "diobestiazza",
			"dioboia", "diocan", "diocane", "diocannaiolo", "diocapra", "diocoglione", "diocomunista", "diocrasto", "diocristo", "dioculattone", "diofa", "diofarabutto", "diofascista",
			"diofinocchio", "dioflagellato", "dioimpestato", "dioimpiccato", "dioladro", "diolebbroso", "diolobotomizzato", "diolurido", "diomaiale", "diomaledetto", "diomerda", "diominchione",
			"dionegro", "dioporco", "diopoveraccio", "diopovero", "diorotto", "diorottoinculo", "diorutto", "diosbudellato", "dioschifoso", "dioseppellito", "dioserpente", "diostracane",
			"diostramerda", "diostronzo", "diosventrato", "dioverme", "dipshit", "dirne", "disney.ne.jp", "dobber", "docomo.ne.jp", "doggiestyle", "doggystyle", "dönergesicht", "doublepenetration",
			"douche", "douchebag", "douchefag", "drecksack", "drecksarsch", "drecksau", "drecksbastard", "drecksfotze", "dreckshure", "drecksjude", "dreckskanacke", "dreckslesbe",
			"drecksluder", "drecksneger", "drecksnutte", "drecksschlampe", "dreckstück", "drecksvotze", "dreckswichser", "dreckswixer", "drogenabhängige", "drogenabhängiger",
			"drogensüchtige", "drogensüchtiger", "drol", "drollendeuker", "drolleneuker", "droogkloot", "droplul", "dschihad", "duce", "ducon", "dummenuss",
			"dummfotze", "dummkopf", "dummsau", "dummvotze", "dunecoon", "dünnpfiff", "dünnschiss", "dyke",
			"echarunkiki", "echarunpolvazo", "echarunpolvo", "echarunquiqui", "ednos", "eichel", "eikel", "eikelbijt", "eikelbijter", "ejaculação", "ejacular", "ejaculate", "éjaculateur", "éjaculation", "éjaculé", "éjaculer", "ejakulat", "ejakulieren", "ejakulierer",
			"elcacas", "elkakas", "emnet.ne.jp", "empurracocos", "empurracocós", "empurracócos", "empurracócós", "encabronar", "encavar", "encul", "enculador", "encular",
			"encule", "enculé", "enculée", "enculéeao", "enculer", "enculeur", "enculeuse", "enculo", "enflure", "enfoiré", "enfoirée", "enrabada", "enrabado", "enrabar", "ereção", "érection", "escarreta",
			"escroto", "esgalhame", "esgalhamo", "esgalhamu", "esporra", "esporrada", "esporrado", "esporrar", "estoyhastaelrabo", "estoyhastalapolla", "estoyhastaloscojones", "estoyhastalosgüevos",
			"estoyhastaloshuevos", "estupido", "estupro", "etarra", "etterbak", "eunuchimneoprenanzug", "euthanasie", "evolutionsbremse", "eyaculador", "ezweb.ne.jp",
			"facciadaculo", "facciadimerda", "facho", "fadge", "faggot", "fanculo", "fandan", "fanny", "fart", "faschist", "fascho", "fascist", "fatma", "fazergaiolas", "fazerumbobó", "fazmeumbroche", "fcuk", "fdendo", "fder", "fdid", "fdida", "fdidinh", "fdido", "feck", "felatio", "felch", "fellate",
			"fellatio", "fellation", "feltch", "feltching", "fenian", "fettarsch", "fettesau", "fettesschwein", "fettgondel", "fettsau", "fettwanst", "feuj", "fica", "ficata",
			"ficate", "fichett", "fichetta", "fichette", "fichetti", "fichetto", "ficker", "fickfehler", "fickfotze", "fickfresse", "ficki", "fickmaschine", "fickmatratze", "fickritze",
			"ficksau", "fickschlitz", "fickvotze", "ficky", "ficon", "ficona", "ficone", "figa", "figat", "figata", "figate", "fighe", "fighett", "fighetta", "fighette", "fighetti", "fighetto",
			"figliadicane", "figliadimignotta", "figliadiputtana", "figliaditroia", "figlidicani", "figlidimignotta", "figlidiputtana", "figliditroia", "figliedicani",
			"figliedimignotta", "figliediputtana", "figlieditroia", "figliodicane", "figliodimignotta", "figliodiputtana", "figlioditroia", "figon", "figona", "figone",
			"figoni", "filhadaputa", "filhodaputa", "filhodeumagrandeputa", "filhodeumavaca", "filhodumacadela", "filhodumaputa", "filhodumavaca", "filhodumboi", "filsdepute",
			"fingerbang", "fingerfuck", "fion", "fiote", "fiotte", "fister", "fistfucking", "fisting", "fixer", "flachwichser", "flachwixer", "flapkut", "flikker", "flittchen", "flubberkut",
			"fluffer", "foad", "foda", "fodace", "fodas", "fodase", "fodass", "fodaxe", "fode", "fodemaricas", "fodeme", "fodepaneleiro", "fodeputas", "foder", "fodete", "fodeu",
			"fodevacas", "fodid", "fodida", "fodido", "fodilhao", "fodilhão", "foll", "follada", "follado", "follador", "folladorenmascarado", "folladornato", "follagays", "follamaris",
			"follaniñas",
			"follaniños", "follaputas", "follar", "folle", "follé", "folleteo", "follo", "fook", "fooraap", "foorwijf", "foreskin", "fornicador", "fornicar", "fotaç", "fotass",
			"fotasse", "fottere", "fottiti", "fottuta", "fottute", "fottuti", "fottutissima", "fottutissime", "fottutissimi", "fottutissimo", "fottuto", "fotze", "fotzengesicht",
			"fotzenkäse", "fotzenkruste", "fotzenlecker", "fotzenlutscher", "fotzenrotz", "fotzenschleim", "fourre", "fourrer", "fourreur", "fourreuse", "foutre", "freechina",
			"fregna", "fresse", "freudenmädchen", "frocetto", "froci", "frociara", "frociaro", "frociarola", "frociarolo", "frocio", "frocione", "frocioni", "frocissimo", "froschfotze",
			"froschvotze", "fucc", "fuccd", "fucced", "fuccer", "fucces", "fuccing", "fuccs", "fuck", "fucker", "fuckface", "fuckhure", "fucking", "fucktard",
			"fuckwit", "fuct", "fude", "fuder", "fudgepacker", "fudida", "fudido", "fudilhao", "fudilhão", "fufa", "fugly", "fulana", "funbags", "fundillo", "fuodendo", "fuoder", "fuodida",
			"fuodidinh", "fuodido", "furcia", "furz", "furzbirne", "furzer", "furzerin", "furzfresse", "furzkopf", "futjucken", "futlappen", "futtjucken", "futtlapp", "futtlappen",
			"fvck",
			"gangbang", "gangrape", "ganja", "ganza", "garce", "gaskammer", "gatslet", "gaylord", "gaytard", "gayzolas", "geheimestaatspolizei",
			"geil", "geiledrecksau", "geilesau", "geitenneuker", "genitalherpes", "genitalien", "gerbe", "geschiss", "geschissene", "geschissener", "gesichtsfotze", "gesichtsvotze",
			"gestapo",
			"gesùcristaccio",
			"gesùesorcizzato", "gesùhandicappato", "gesùimpasticcato", "gesùmalandato", "gesùradioattivo", "gesùsieropositivo", "gesùstordito", "gesùzozzo", "gili", "gilip",
			"gilipichis", "gilipollas", "gilipuertas",
			"gimp", "gitan", "gizzum", "glandu", "glatze", "gloryhole", "gmail.com", "goatse", "gobshite", "goddammit", "goddamn", "godver", "godverdomme", "goebbels", "goebbelsfan",
			"goebbelsverehrer", "gogolle", "golfa", "gollywog", "gonads", "gooch", "gook", "goolies", "goorlap", "gordoseboso", "gortlap", "gortzak", "gosse", "gosses",
			"gostosa", "gostoso", "goudou", "gouinasse", "gouine", "grafkut", "gratenkut", "greppeldel", "grognasse", "grougnasse",
			"gruppensex", "guarra", "guarrilla", "guarrillo", "guarro", "gueulard", "gueularde", "gueule", "güevos", "guido", "gummifotze", "gummivotze", "gypo", "gyppo", "gスポツト",
			"hackfresse", "hafendirne", "hafenhure", "hafennutte", "hafenprostituierte", "halbidiot", "handfick", "handficken", "handficker", "handfickfotze",
			"handfickvotze", "handjob", "hängetitte", "hängetitten", "hardcorekiffer", "hardcorekifferin", "hardgay", "hardon", "heilHitler!",
			"heilhitler", "hell", "hentai", "heroinabhängige", "heroinabhängiger", "herrenrasse", "hijadelachingada", "hijadelagranputa", "hijadep", "hijadeperra", "hijadeputa",
			"hijaperra", "hijaputa", "hijasdep", "hijodelachingada", "hijodelagranputa", "hijodep", "hijodeperra", "hijodeputa", "hijoperra", "hijoputa", "hijosdep",
			"himmler", "himmlerfan", "himmlerverehrer", "hirnfotze", "hirni", "hitler", "hitlerfan", "hitlerverehrer", "hoden", "hodenbeißer", "hodenlutscher", "hoer",
			"hoere", "hoereloper", "hoerenloper", "hoerenpoeper", "hoerenzoon", "hoerezoon", "holocaust", "homo", "homobumser", "homoficker", "homofiel", "homohasser", "homokiller",
			"homomörder", "homostecher", "hondelul", "hooker", "hoor", "hoormister", "hosenkacker", "hosenpiesler", "hosenpisser", "hosenscheißer", "hostia", "hostiaputa",
			"hostiaza", "hostiazo", "hostion", "hostión", "hotmail.co.jp", "hrichina", "huanet", "huevon", "huevón", "hühnerarsch", "hühnerficker", "hundeficker", "hundsfott",
			"huppelkut",
			"huppeltrut", "hure", "hurensohn", "hypermart",
			"i.softbank.jp", "idiot", "idiota", "idiotin", "imbeciel", "imbecil", "imbécil", "imbecille", "impotent", "incazzare", "incazzata", "incazzate", "incazzati",
			"incazzatissima", "incazzatissime", "incazzatissimi", "incazzatissimo", "incazzato", "incest", "incesto", "inculare", "inculata", "inculate", "infrociato", "intercourse",
			"irparaocaralho", "irparaocaralhoquetefoda", "ische", "j[óo]d", "jackass", "jackingoff", "jackoff", "jamrag", "japseye", "jap'seye", "jaysis", "jaysus",
			"jeanfoutre", "jerkingoff", "jerkoff", "jesussucks", "jetslet", "jezus", "jiangdongriji", "jiggaboo", "jihad", "jili", "jilip", "jilipichis", "jilipollas", "jilipuertas", "jism",
			"jizm", "jizz", "jock", "jodenneuker", "joder", "jodete", "jódete", "jodida", "jodido", "joint", "joputa", "joto", "judensau", "judenschwein", "julai", "julandr",
			"kackdreck", "kacke", "kackfass", "kackhaufen", "kaffer", "kaffir",
			"kaillera", "kakfretter", "kamelenkut", "kamper", "kanack", "kanacke", "kanackenmörder", "kanackenmörderin", "kanker", "kankergeil", "kankerhard", "kankerlijer", "kankernep", "kapotje",
			"karalhã", "karalhinh", "karalho", "karalhõ", "karalhu", "kastrat", "kastrieren", "kastrierer", "katzenficker", "kayera", "keech", "kenga", "kenker", "kiffbirne", "kiffer", "kifferin", "kiffnase", "kifi", "kike",
			"kiki", "kinderficker", "kinderfickerin", "kinderporn", "kinderporno", "kinderpornografie", "kinderpornographie", "kinderschänder", "kinderschänderin",
			"kittelaar", "kitzler", "klitoris", "klojo", "kloothommel", "klootviool", "klootzak", "klote", "klöte", "kloten", "klugscheißer", "klugscheißerin", "klunge", "knackarsch", "knackers", "knob", "knobend", "knobhead", "knobjockey",
			"kont", "kontboor", "kontkruip", "kontkruiper", "kontlik", "kontlikker", "kontneuker", "kontrid", "kontridder", "kontvocht", "konzentrationslager",
			"koon", "kopkaas", "kotfresser", "kotfresserin", "kotnascher", "kotnascherin", "kotzbrocken", "kotzfresse", "kotztüte", "kralhã", "kralhinh", "kralho", "kralhõ", "krapuul", "kraut",
			"kringspier", "kringspiermusketier", "kringspierofficier", "kristallnacht", "kübler", "kunt", "kuthoer", "kutjanus", "kutje", "kutlul", "kutmadam", "kutmarokkaan",
			"kuttekind", "kuttekop", "kutwijf", "kuzão", "kyke",
			"lambecus", "lambemeoregodocu", "lamberacrica", "lamberoscolhões", "lamechichis", "lamecoños", "lameculos", "lameojetes", "lamlul", "lamzak", "langonha",
			"lapzwans", "lardarse", "lardass", "larila", "larilas", "laternenschlampe", "leccacazzi", "leccaculi", "leccaculo", "leccafica", "leccafiga", "leccafighe", "leccapalle",
			"lefa", "lefero", "leichenficker", "leichenschänder", "leichenschänderin", "lesbenfotze", "lesbenhasser", "lesbenmörder", "lesbensau", "lesbo", "levrette", "lezbo", "lezzer",
			"lezzie", "lijer", "lijkenneuker", "lluviablanca", "lluviadorada", "lolas", "lopette", "loquemesaledelapolla", "loquemesaledelaraja", "loquemesaledelcoño",
			"loquemesaledeloscojones", "loquemesaledelosgüevos", "loquemesaledeloshuevos", "loquemesaledelrabo", "lude", "luder", "luldebehanger", "lulhannes", "lulletje",
			"lullezuiger", "lümmeltüte", "m[ea]rde?", "machorra", "maconha", "maconheiro", "madonnaassassinata", "madonnacane", "madonnaimpestata", "madonnaisterica",
			"madonnalurida", "madonnamaiala", "madonnamongoloide", "madonnanegra", "madonnaputtana", "madonnaschiava", "madonnastregaccia", "madonnasudicia", "madonnasuicida",
			"madonnasurgelata", "madonnatroia", "madonnaviolentata", "madrazo", "makak", "malnacido", "malparida", "malparido", "mamabicho", "mamacallos", "mamada", "mamador",
			"mamahuevo", "mamalhuda", "mamame", "mámame", "mamamela", "mámamela", "mamar", "mamarracho", "mamas", "mamon", "mamón", "mamona", "mangalho", "mannaggiacristo",
			"mannaggiadio", "mannaggiailbattesimo", "mannaggiailclero", "mannaggiaisanti", "mannaggialabibbia", "mannaggialadiocesi", "mannaggialamadonna", "mannaggialaputtana", "mannaggial'arcangelo",
			"mannaggiapadrepio", "mannaggiasangiuseppe", "maquerelle", "maric[oó]", "marica", "maricaloca", "maricamala", "maricas", "maricon", "maricón", "maricona", "mariconazo",
			"mariconcete", "mariconchi", "mariconco", "mariconço", "mariconeta", "mariconso", "mariconzón", "mariliendre", "mariquinha", "mariquita", "másputaque", "másputaquelasgallinas",
			"masterbate", "masterbation", "masturbação", "masturbando", "masturbar", "masturbat", "masturbate", "masturbateur", "masturbating", "masturbation", "masturbatrice", "masturber",
			"masturbieren", "masturbierer", "matagays", "matamaricas", "matanegros", "matenaaier", "matennaaier", "meatspin", "mecagoen", "mecagoendios", "mecagoenlahostia",
			"mecagoenlaostia", "mecagoenlaputadeoros", "mecagoenlaputahostia", "mecagoenlaputaostia", "mecagoenlavirgen", "mecagoentuestampa", "mecagoentuputamadre", "mecagoentusmuertos",
			"meco", "meencabronan", "meimportaunamierda", "meimportaunaputamierda", "meita", "melkmaschine", "mellevalachingada", "merda", "merdacce", "merdaccia", "merdamalcagata",
			"merdasse", "merdata", "merdate", "merde", "merdeuse", "merdeux", "merdier", "merdina", "merdine", "merdinha", "merdolina", "merdoline", "merdona", "merdone",
			"merdosa", "merdose", "merdosi", "merdoso", "merdoza", "merdozo", "meteteloporelculo", "metieneshastalapolla", "metieneshastaloscojones", "metieneshastalosgüevos",
			"metieneshastaloshuevos", "mezzasega", "mezzeseghe", "miaandana", "miaddiction", "miadiction", "mierda", "mierdero", "mierdosa", "mierdoso", "mierenneuker", "mietje",
			"mignotta", "mignotte", "mijada", "mijado", "mijao", "mijão", "mijar", "milf", "minchia", "minchiadura", "minchiaduro", "minchiata", "minchiate", "minchie", "minchione",
			"minchioni", "minete", "minga", "minge", "minger", "missgeburt", "mistkerl", "miststück", "mistvieh", "moederneuker", "moffen", "mofo", "molest", "mona", "mong",
			"mongola", "mongólic", "mongolo", "mongoloid", "mongoloide", "mongool", "mongui", "monsterschwanz", "mörder", "mörderin", "morodemierda", "moromierda", "moron", "möse",
			"mösenficker", "mösenlecker", "mota", "motherfucker", "moukère", "mouquère", "mowdie", "muerdealmohadas", "muff", "mujerzuela", "munter", "muschi", "muschirotz", "mussolini", "mutha",
			"muthafucka", "mutterficker", "muzzo",
			"n[èeé]gre", "naadhopper", "nacb", "namerda", "narço", "narso", "narsso", "nazi", "nazifan", "nazinalsozialistin", "nazionalsozialist", "naziverehrer",
			"necrofiel", "negão", "neger", "negers", "negona", "negra", "negraca", "negraccia", "negraccio", "negraco", "negrata", "negraza", "negrazo", "nègre", "négresse",
			"negro", "négro", "negrona", "negrone", "neonazi", "neonazionalsozialist", "neonazionalsozialistin", "nerchia", "neuk", "neuken", "neuker", "nhenha", "niaiserie", "niaiseries", "niak",
			"niakoué", "niaquoué", "nibards", "nichons", "niga", "nigga", "nigger", "nignog", "nikker", "nique", "niquer", "niqueur", "nmis", "nobhead", "nomejodas", "nometoqueselchichi",
			"nometoqueselchocho", "nometoqueselcoño", "nometoqueselnabo", "nometoqueselrabo", "nometoqueslapolla", "nometoqueslaverga", "nometoquesloscojones", "nometoqueslosgüevos",
			"nometoquesloshuevos", "nometoqueslosovarios", "nonce", "numpty", "nutsack", "nutte", "nuttenschlampe",
			"ojete", "olhodocu", "oludo", "omfg", "onanierfaust", "opkankeren", "oprotten", "optyfen", "oralsex", "orgasm", "orgie", "orgy", "ostia", "ostiaputa", "ostiaza",
			"ostión", "ovarios",
			"p0rn", "paardenlul", "pachacha", "päderast", "pädophil", "pädophile", "pädophiler", "paedo", "paedofile", "paedophile", "paja", "pajero", "pajillero", "pajote", "paki", "panasca",
			"paneleira", "paneleiro", "panocha", "papzak", "parracha", "parraxa", "parreca", "partouze", "pasivaza", "pasivazo", "patareca", "patonza", "patonze", "paxaxa", "paxona",
			"pecker", "peda", "pédale", "pedazodeinútil", "pédé", "pederast", "pédéraste", "pedete", "pedo", "pedofiel", "pedofil", "pedofile", "pedófilo", "pedophile", "pédophile",
			"pedorra", "pedorreta", "pedorro", "pedrado", "pêga", "pêgas", "peichacha", "peidar", "peido", "peidosa", "peidoso", "peitão", "peitos", "peituda", "peixaxa", "peixota",
			"pelandusca", "pelote", "pelotudo", "pendej", "pendeja", "pendejo", "pendejodemierda", "pendóndesorejao", "pene", "penetração", "penetrar", "penetrieren", "penetrierer",
			"penis", "pénis", "pênis", "penislecker", "penislikker", "penislutscher", "penispijper", "penner", "pentelho", "pepa", "péquenaud", "péquenot", "perra", "perracachonda", "perrasarnosa",
			"perrosarnoso", "pervers", "perverse", "perverser", "pestarsch", "pestbeule", "petasse", "pétasse", "pêteuse", "pêteux", "pferdearsch", "pferdepenis", "pferdepimmel",
			"phallique", "phallus", "phuk", "pica",
			"piçada", "picarabo", "picarabos", "picha", "pichabrava", "pichacorta", "pichafloja", "pichota", "piço", "piçudo", "piçudu", "piemel", "piesler", "pigliacazzi",
			"pija", "pijo", "pijpbek", "pijpen", "pikey",
			"pikje", "pikkenpijper", "pikomhoog", "pila", "pilila", "pillermann", "pimmel", "pimmelbär", "pimmellecker", "pimmelleckerin", "pimmellutscher", "pimmellutscherin",
			"pimmelwichser", "pimmelwixer", "pimp", "pimperperle", "pinar", "pinche", "pincheculero", "pincheidiota", "pincheputa",
			"pincho", "pine", "piner", "pinga", "pintelho", "pintelhu", "pinto", "pipe", "pipian", "piroca", "pirona", "piruja", "pirujo", "pirulón", "pisciare", "pisciasotto",
			"pisciata", "pisciatina", "pisciato", "pisciatona", "piscio", "pisciona", "piscione", "piscioni", "pisnicht", "piss", "pissada",
			"pissbacke", "pisse", "pisser", "pisserin",
			"pisseuse", "pissflaps", "pissflitsche", "pisshead", "pisso", "pissu", "pissudo", "pissudu", "pisswichser", "pisswixer", "pitareca", "pivia",
			"pívia", "pleures", "pleuris", "plote", "plotte", "poches", "poenani", "poep", "poepchinees", "poepkop", "poepslet", "pokke",
			"pokketeef", "pokkewijf", "polacke", "polla", "pollaardiente", "pollacachonda", "pollaza", "pollazo", "pollon", "pollón", "polvazo", "polvete", "pompinara", "pompinare", "pompini",
			"pompino", "ponce", "poof", "poofter", "poon", "poonanie", "poontang",
			"popel", "popelnase", "popler", "poplerin", "popoklatscher", "popoklatscherin", "porcamadonna", "porcaputtana", "porcodidio", "porcodio", "porcoilclero", "porcoilsignore",
			"porculera", "porculero", "porculo", "porelculo", "porloscojones", "pormiscojones", "porn", "porno", "pornô", "pornográfico", "porr(a|as|inha|inhas)", "porra", "portosse",
			"potenram",
			"potenrammen", "potorro", "pottsau", "poucav", "poucave", "pouf", "poufe", "pouffiasse", "poufiasse", "pouilleuse", "pouilleux", "pr0n", "preut", "preutelik", "preutelikker",
			"prick", "pringaillo", "pringaíllo", "pringao", "proana", "proanamia", "proanarexia", "proanarexic", "proano", "proanoresia", "proanoressia", "proanorexia",
			"proanorexic", "proanorexie", "proboulimie", "probul", "probulemia", "probulemic", "probulimia", "probulimic", "probulimie", "proed", "proednos", "promagersucht", "promia", "promía", "pron", "proselfinjury", "prosi", "prostipega",
			"prostituierte", "prostiuierter", "provinzschlampe", "provulimia", "pube", "pubes", "puceau", "pucelle", "púdreteenelinfierno",
			"puffbesucher", "pugnetta", "pugnette", "puñal", "punani", "puñeta", "punhet(a|inh|eir|er|ã|ona)", "punheta", "punhetaça", "punhetassa",
			"punheteiro", "puntadelapolla", "puntadelnabo", "puntadelrabo", "puntalapolla", "puntalaverga", "puntalnabo", "puntalrrabo", "puppa", "puppamela", "puppamelo", "puppare",
			"puppe", "pussy", "put(a|as|o|os)", "put(a|o|inh|ão|ões)", "puta", "putada", "putain", "putaktepariu", "putamadre", "putamierda", "putanheiro", "putão", "putaquetepariu", "putasse",
			"putazo", "pute", "putear", "puteiro", "puti", "puticlub", "putiferio", "putilla", "putinha", "putinho", "putita", "puto", "putoamo",
			"putobaboso", "putocabrón", "putoidiota", "putoimbécil", "putón", "putona", "putónverbenero", "puttana", "puttanacce", "puttanaccia", "puttanaeva", "puttanamadonna", "puttanata", "puttanate",
			"puttane", "puttanella", "puttanelle", "puttaniere", "puttanieri", "puttano", "puttanona", "puttanone",
			"quadratarsch", "quadratarschloch", "queca", "quechingados", "queef", "queer", "quenga", "queteden", "quetedenporculo", "quetedenporelcoño", "quetedenporelculo", "quetedenporelojete",
			"quetefollen", "quetefolleunpez", "quetejodan", "queue", "quickie", "quim", "quiqui",
			"rabaco", "rabazo", "rabeta", "rabo", "rabza", "racaille", "radasse", "raghead", "rameira", "ramera", "rammler", "rampetamp", "rampetampen", "randdebiel", "raparig(a|ona)", "rapariga",
			"rape", "rapidinha", "raping", "rapist", "raspone", "rasponi", "rata", "ratonnade", "ratonner", "ratonneur", "raveteef", "rectaal", "rectum", "reefteef", "reetkever", "reetridder",
			"regodocu", "relnicht",
			"rentboy", "resmenga", "retard", "retardada", "retardado", "retarded", "retrasadomental", "revientacoños", "revientaculos", "revolcón",
			"ricchione", "ricchioni", "riesenlümmel", "riesenpimmel", "riesenschwanz", "riesentitte", "riesentitten", "rimjob", "rimmen", "rimming", "rimpelkut", "rincoglionito", "ringpiece",
			"rizzacazzi", "roetmop", "rôla", "rollobollo", "rompecoños", "rompeculos", "rompicazzi", "rompicazzo", "rompicoglioni", "rosette", "rosettendehner", "rosettenficker",
			"rosettenlecker", "rosettenlutscher", "rottinculo", "rotzak", "rotze", "roubignole", "roubignoles", "roulure", "roupette", "roupettes", "rouston", "roustons", "rubbernicht",
			"rugmuncher", "rugridder", "ruilnicht", "rukeend", "rukker", "rülps", "rülpser", "rülpserin",
			"s1ut", "s1utd", "sacabicos", "sackarsch", "saco", "sadomaso", "sadomasoquista", "safeweb", "saftarsch", "salace", "salaud", "saligaud", "salop", "salopard",
			"salope", "saloperie", "sambo", "samenerguss", "sandnigger", "sapat(a|ona|ão)", "sapata", "sapatão", "sapatona", "sarasa", "säufer", "sauficker", "saufkopf", "saufnase", "saukerl",
			"sausack", "sauschwein", "sbocchinare", "sbocchinato", "sbocchiniamolo", "sborra", "sborrare", "sborrata", "sborrate", "sborrato", "sborratona", "sburra", "sburrare",
			"scassacazzo", "scassacoglioni", "scassaminchia", "scat", "scazzare", "scazzata", "scazzate", "scazzati", "scazzato", "schaamlui", "schaamluis", "schafficker", "schamhaarschädel",
			"scheisendreck", "scheiss", "scheißdreck", "scheisse", "scheißeficker", "scheißendreck", "scheißer", "scheißhaufen", "schickse", "schijt", "schijten", "schijterd", "schijtluis",
			"schijtzak", "schlampe", "schleimhaufen", "schleimscheißer", "schlemiel", "schleu", "schlick", "schlong", "schnapsdrossel", "schorem",
			"schpountz", "schurft", "schurfthoofd", "schutzstaffel", "schwanz", "schwanzarsch", "schwanzgesicht", "schwanzlecker", "schwanzlutscher", "schwanzuslongus", "schwein",
			"schweineficker", "schweinehund", "schwuchtel", "schwuledrecksau", "schwulesau", "schwulette", "schwuli", "scopare", "scopata", "scopate", "scoregg", "scorregg", "screw",
			"scrote", "scrotum", "secreet", "segaiolo", "seins", "sekreet", "seks", "selvanegra", "semen", "sêmen", "semental", "senaita", "sexdiener",
			"sexdienerin", "sexgott", "sexgöttin", "sexo", "sexoduro", "sexoguarro", "sexorgie", "sexslet", "sexsüchtige", "sexsüchtiger", "sexvideo", "shag", "shagged", "sheepshagger", "shirtlifter",
			"shit", "shitcunt", "shite", "shithead", "sidosa", "sidoso", "siegheil", "siegheil!", "signorebastardo", "siriri[ck]", "siririca", "sittenstrolch", "skank", "skinhead", "skinnybitch",
			"slag", "slapper", "slemiel", "slet", "slettebak", "sloerie", "slut", "smeg", "smegma", "snatch", "snikkel", "snol", "soab", "sodding", "sodomia", "sodomie", "sodomise", "sodomiser",
			"sodomist", "sodomit", "sodomita", "sodomite", "sodomy", "softbank.ne.jp",
			"sonofabitch", "soplanucas", "soplapollas", "soputa", "spacca", "spaccer", "spack", "spacken", "spas", "spast", "spasti", "spastic", "spastiker",
			"spastisch", "spaz", "sperm", "sperma", "spermacontainer", "spermarutsche", "spermaspons", "sperme", "spermien", "spic", "spick", "spik", "spinner", "spleetoog", "spliff",
			"splooge", "spompinare", "spompinata", "spompinato", "spompiniamolo", "spunk", "ßädw", "stfu", "stiffy", "stinkfotze", "stinkhoer", "stinkschwanz", "stinktier", "stinkvotze",
			"stoephoer", "straathoer", "strapon", "stricher", "strichjunge", "stripper", "stripperin", "striptease", "stront", "stronzata", "stronzate", "stronzetta", "stronzette",
			"stronzetti", "stronzetto", "stronzina", "stronzine", "stronzini", "stronzino", "stronzo", "stronzoli", "stronzolo", "stronzomalcagato", "stronzona", "stronzone", "stronzoni",
			"struller", "strullermann", "sturmabteilung", "subno", "súbnor", "subnormal", "succhiacazzi", "succhiamelo", "succhiaminchia", "succhiapalle",
			"sucer", "suceu?r", "suceur", "suceuse", "sucka", "sudaca", "sudacademierda", "suffkopp", "suicdebmbr", "suicide", "superflittchen",
			"superschlampe", "svdc", "swaffel", "swaffelen", "swinger", "syfilis",
			"tabarn", "tabarnac", "tabarnak", "tabarnaque", "tabernacle", "tafiole", "tafoder", "tafuder", "taig", "takkenwijf", "takkewijf", "tampeloer", "tamzak", "tantouse",
			"tantouze", "tapette", "tarado", "tard",
			"tarlouse", "tarlouze", "tart", "tarzanelli", "tarzanello", "taubenuss", "teabagged", "teabagging", "teef", "teelbal", "tentslet", "teppichluder", "tering",
			"teringlijer", "teringwijf", "terron", "terrorist", "terroristin", "tesão", "teso", "testes", "testicle", "testicules", "tesuda", "tesudo", "teta", "tetalhuda", "tetas", "tetazas",
			"tétons", "tetorras", "tetta", "tette", "tettekop", "tetten", "tettenkop", "tettina", "tettine", "tettona", "tettone", "tetuda", "teub", "teube", "thighgap", "thinspiration",
			"thinspo", "tíaguarra", "tíaputa",
			"tíazorra", "tibetalk", "tierficker", "tierfickerin", "tiet", "tieten", "tietenneuker", "tietje", "tits", "titten", "titties", "titty", "titwank", "tócameelcoño",
			"tócameelnabo", "tócameelrabo", "tócamelapolla", "tócamelaverga", "tocamelrabo", "tocamenocaralho", "tocamenopifaro", "tocamenopífaro",
			"tocameógadanho", "tócateloscojones", "tócateloshuevos", "toges", "togus", "tokes", "tokus", "tollie", "tomarnocu", "tontadelculo", "tontadelhaba", "tontalculo",
			"tontalhaba", "tontodelculo", "tontodelhaba", "tontolculo", "tontolhaba", "tortillera", "tosser", "tosspot", "totons", "towelhead",
			"tragaleche", "tragalefa", "tragamierda", "tragasable", "tragasemen", "trannie", "tranny", "transar", "transe", "transsex", "transsexeulle", "transsexeuller", "transsexueel", "trave(co|cão|cona|quinh|ca)", "traveca", "traveco", "travelo", "travestiet", "trektiet", "trepar", "triangleboy",
			"trincapiças", "troia", "troiacce", "troiaccia", "troiamadonna", "troie", "troietta", "troiette", "troio", "troiona", "troioncella", "troioncelle", "troione", "trombada", "trombare",
			"trombata", "trombatona", "trottel", "troud[eu]cul", "troud'balle", "troud'cul", "troudeballe", "troudecul", "trouduc", "trouducul", "truchón", "trut", "trutje", "tubgirl", "tucke", "tugjob", "tuputamadre", "turd", "turdburglar", "türkensau",
			"türkenschwein", "turkentrek", "turkentrekker", "tuttebel", "twat", "tyfes", "tyfus",
			"unixbox", "ustibet",
			"v[ei]ad(o|os)",	"vacadocaralho", "vacarrona", "vaccamadonna", "vacoila", "vadge", "vaffanculo", "vagin", "vagina", "vaiamerda", "vaiàmerda", "vaiapanharnocu", "vaicomernocu", "vaisefuder",
			"vaitefoder", "venusheuvel", "verdammterarsch", "verdammtesarschloch", "verdomme", "verg(a|as|on|ón)", "verga", "vergalhão", "vergalho", "vergasung", "verge", "vergewaltigen", "vergewaltiger", "vergewaltigte",
			"vergewaltigter", "verkracht",
			"verkrachten", "vetealamierda", "vetealaverga", "vetealavergaguey", "vetealavergaruco/ruca", "veteatomarpor", "veteatomarporculo", "veteatomarporelculo", "vetklep",
			"vetzak", "viadinho", "viado", "vibrator", "virme", "viswijf", "vivaduce", "vivailduce", "volldepp", "vollidiot", "vollspacken", "volltrottel",
			"voorhuid", "vortzak", "votze", "votzengesicht", "votzenkäse", "votzenkruste", "votzenlecker", "votzenlutscher", "votzenrotz", "votzenschleim", "vulva",
			"waffenss", "wank", "wanker", "wankshaft", "wankstain", "warmerbruder", "wduce", "weed", "whore", "wichser", "wichspisser", "wiet", "wiicom.com",
			"wilduce", "willcom.com", "windowlicker", "wischsarsch", "wixer", "wixpisser", "wixxer",
			"xota", "xoxota", "xxne.jp",
			"yahoo.co.jp", "yeule", "youpin", "youpine", "yunamierda", "yunapolla", "yunoscojones", "yunoshuevos",
			"zaadhoer", "zaadslikker", "zakkenwasser", "zboub", "zeik", "zeiken", "zeikerd", "zeikstraal", "zeikwijf", "zgeg", "zicke", "zimtzicke", "zinne", "zipfelklatscher", "zobbi", "zobby",
			"zobi", "zoby", "zoccola", "zoeloelip", "zoophilia", "zorra",
			"zorron", "zorrón", "zuhälter", "zuipen", "zwaffelen", "zwartje", "zwartjoek", "zwartjoekel", "zyklonb",
			"абассака", "азербон", "азербот", "алканавт", "алкаш", "америкос", "анально", "анаша", "анус", "армяшка", "ахуеть", "балда", "беспесды", "бздеть", "бзднуть",
			"бздун", "блин", "бляд", "бляхамуха", "болван", "буфера", "бухарик", "бухать", "бухло", "быдло", "вагина", "вафлер",
			"вафлёр", "вафлёрка", "вмандячить", "въебать", "выебнулся", "гавно", "газенваген", "ганджа", "ганджубас", "гандон", "гашиш", "героин", "гнида", "говно", "говнюк", "гомик",
			"гомосек", "гомосятина", "гондон", "гунявый", "давалка", "дебил", "дерьмо", "дойки", "долбоеб", "драть", "дрочер", "дрочить", "дрючить", "дрянь", "дура", "дурак",
			"ебака", "ебало", "ебальник", "ебанат", "ебанашка", "ебанный", "ебанутый", "ебаный", "ебань", "ебанько", "ебарь", "ебатня", "ебаторий", "ебать", "ебашить", "ебись",
			"ебическаясила", "еблан", "ебля", "ебнутый", "ебонат", "еботня", "ебошить", "ебун", "ебырь", "едрить", "елда", "епти", "ёпти", "жлоб", "задница", "задрот", "заеб",
			"залуп", "засранец", "идиот", "иннах", "ипаться", "ипацца", "какать", "какашка", "каннабис", "китаеза", "китаёза", "клитор", "кобель", "кокаин", "кретин", "кунка", "курва",
			"лесбианка", "лесбиянка", "лошара", "лягавый", "макаронщик", "манда", "мандёжник", "мандохаться", "марихуана", "мерзавец", "минет", "москаль", "мохнатка", "мразь", "мудак",
			"муде", "муди", "мудоеб", "мудозвон", "мудохать", "мурло", "мусор", "наеб", "нахер", "нахуй", "нацист", "недомерок", "недоносок", "недоумок", "немчура", "нехуй", "нигга", "ниггер",
			"ниибацца", "ниибет", "ниибёт", "ниипет", "ниипёт", "нихера", "обалдуй", "оболтус", "обоссака",
			"олух", "опездал", "орально", "оргазм", "остолоп", "отмудохать", "отсос", "оттопыриваться", "отыбись", "охуеть", "падла", "пархатый", "паскуда", "паскудец", "педераст",
			"педик", "педофил", "педрила", "педрило", "пелотка", "пендос", "пендостан", "пенис", "пердануть", "пердёж", "пердеть", "перднуть", "пёрднуть", "пердун", "песда", "пидар",
			"пидераст", "пидор", "пидорас", "пидрила", "пизд", "пиндос", "пипец", "писька", "подлец", "подонок", "подъебнуть", "поеб", "порево", "порн", "потаскуха", "похуист", "придурок",
			"проститутка", "проституция", "простодырка", "прошмандовка", "пукать",
			"разеб", "разъеб", "рожа", "рыло", "сволочь", "секс", "сиськи", "скотина", "сперма", "срака", "срань", "срать", "срачь", "ссать", "старпер", "старпёр", "стерва", "сука", "сучка", "сцать",
			"сцука", "сцукко", "сцуко", "титьки", "трахать",
			"ублюдок", "узкоглазый", "урод", "ушлепок", "ушлёпок", "фаллос", "фашист", "харя", "хезать", "хмырь", "хохол", "хрен", "хули",
			"целка", "целочка", "черножопый", "черномазый", "черт", "член", "чурек", "чурка", "чучмек", "чучмо",
			"шалава", "шалашовка", "шалошовка", "шваль", "шлюха",
			"япошка"};

	}

	//유닛 도감 디테일 회전, 크기 정보
	void SetDetailUnitInfo()
	{
		// Fifty Euler rotations, one per unit dictionary slot and read by index. Some slots hold
		// only zero vectors.
		vDetailUnisRotation = new Vector3[]{
			new Vector3(9.97f, 176.07f, 0.726f), new Vector3(9.9f, 175.6f, 0.6f), new Vector3(9.9f, 180.3f, 1.5f), new Vector3(10f, 176f, 0.7f), new Vector3(9.522f, 189.7f, 3.043f),
			new Vector3(9.9f, 164.5f, 358.7f), new Vector3(8.244f, 137.22f, 354.34f), new Vector3(9.91f, 179.1f, 1.25f), new Vector3(0f, 0f, 0f), new Vector3(9.6f, 187.9f, 2.8f),
			new Vector3(10f, 174.8f, 0.5f), new Vector3(9.5f, 154.3f, 357f), new Vector3(9.9f, 178f, 1.1f), new Vector3(9.984799f, 169.7616f, 359.6316f), new Vector3(9.965216f, 167.6842f, 359.2717f),
			new Vector3(9.934676f, 178.0622f, 1.069698f), new Vector3(9.984799f, 169.7616f, 359.6316f), new Vector3(9.965216f, 167.6842f, 359.27f), new Vector3(9.8f, 183.04f, 1.923712f), new Vector3(9.666108f, 186.6923f, 2.541374f),
			new Vector3(9.945886f, 166.3513f, 359.0413f), new Vector3(9.98968f, 170.7739f, 359.8072f), new Vector3(9.708198f, 185.6971f, 2.373919f), new Vector3(9.266634f, 149.7229f, 356.2473f), new Vector3(5f, 128.199f, 355f),
			new Vector3(9.990986f, 171.2841f, 359.8957f), new Vector3(9.899153f, 164.0096f, 358.6377f), new Vector3(9.656448f, 156.8596f, 357.4219f), new Vector3(0f, 0f, 0f), new Vector3(9.84f, 162f, 358f),
			new Vector3(9.75f, 185f, 2.2f), new Vector3(9.8f, 184f, 2.1f), new Vector3(10f, 173.5f, 0f), new Vector3(9.80099f, 183.2043f, 1.951506f), new Vector3(9.895959f, 179.8962f, 1.385525f),
			new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f),
			new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f),
			new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f)
		};

		// Fifty scales aligned by index with the rotations above. Most entries are zero vectors,
		// and only a few slots hold uniform scales such as 2, 2.2 or 2.75.
		vDetailUnisScale = new Vector3[]{
			new Vector3(2f, 2f, 2f), new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), new Vector3(2.2f, 2.2f, 2.2f), new Vector3(0f, 0f, 0f),
			new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f),
			new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f),
			new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), new Vector3(2.75f, 2.75f, 2.75f),
			new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f),
			new Vector3(0f, 0f, 0f), new Vector3(2.2f, 2.2f, 2.2f), new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), new Vector3(2.2f, 2.2f, 2.2f),
			new Vector3(0f, 0f, 0f), new Vector3(2.2f, 2.2f, 2.2f), new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), new Vector3(2.75f, 2.75f, 2.75f),
			new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f),
			new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f),
			new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f)
		};
	}

	// Update is called once per frame
	void Update () {
		// One case runs per frame. Request cases queue a call and advance at once. Wait cases stay
		// put until GetIsServerComplete is true, then parse and advance, so each response is read
		// before the next request replaces it. The order carries dependencies: the dungeon parser
		// uses the character table from step 8, SetUI in step 21 uses counts from steps 8 to 20,
		// and attendance parsing uses the offset set by arena reward parsing in step 29.
		switch( nBaseDataState )
		{
		// Case 0 asks for version and asset data. The message is the value at
		// nClientSaveData[2,13] followed by "="-separated fields, with the saved asset version in
		// the sixth field. For example, a language value L and an asset version V give
		// "L=0=0=0=0=V=0=".
		case 0:		
			ScNetMgr.guNetMgr.SetNetCallData ( ScClientSaveData.gSaveData.nClientSaveData[2,13] + "=0=0=0=0=" + ScClientSaveData.gSaveData.nClientSaveData[0,0] + "=0=", true, 1001);
			ScNetMgr.guNetMgr.StartCoroutine ("NetSendData");

			// The counter advances without waiting because NetSendData runs as a coroutine. Case 1
			// polls for its result on later frames.
			nBaseDataState++;
			break;

		case 1:
			// SetAssetVerArr runs before the version check. Asset counts are therefore pushed to
			// ScLoadAsset even when the check then stops loading.
			if ( ScNetMgr.guNetMgr.GetIsServerComplete() )
			{
				//어셋번들 리스트 초기화
				SetAssetVerArr();

				// 게임 버전확인 받은값 저장
				if( CheckGameVer() < 0 ) //false가 반환 되었다는건 버전이 맞지 않는다는 뜻이므로 정지함
				{
					// -1 falls through to the default case, so Update stops loading. The popup
					// raised by CheckGameVer is left to handle the user.
					nBaseDataState = -1;
					break;
				}
				// The fourth Han string of the 1001 response goes to ScNetMgr as its alternative
				// server string. CheckGameVer has already read strings 0 to 2.
				ScNetMgr.guNetMgr.SetStrServerAlternative( ScNetMgr.guNetMgr.GetNetResultHanStr()[3] );
				nBaseDataState++;
			}
			break;

		// Case 2 makes no request: it applies the saved sound and sleep options and moves on in
		// the same frame.
		case 2:
			// 옵션 셋팅
			SetOption();
			nBaseDataState++;			
			break;

		// Case 3 sends request 1002 with the same message layout as case 0. Its answer is one
		// packed string that SetSystemDataArr splits into 13 sub-tables.
		case 3:
			// 옵션에 관련된 시스템 저장 데이터 요청.
			ScNetMgr.guNetMgr.SetNetCallData ( ScClientSaveData.gSaveData.nClientSaveData[2,13] + "=0=0=0=0=" + ScClientSaveData.gSaveData.nClientSaveData[0,0] + "=0=", true, 1002);
			ScNetMgr.guNetMgr.StartCoroutine ("NetSendData");
			
			nBaseDataState++;
			break;

		case 4:			
			// Parsing waits here until 1002 completes. Every system table, from power-up prices to
			// inventory sizes, is built in this one call.
			if ( ScNetMgr.guNetMgr.GetIsServerComplete() )
			{
				//가져온 파일 배열로 변환.
				SetSystemDataArr();
				nBaseDataState++;
			}
			break;
		// Request 1003 fetches the notice text and URLs.
		case 5:
			// This message carries only zeros after the language value, with no saved asset
			// version field.
			ScNetMgr.guNetMgr.SetNetCallData ( ScClientSaveData.gSaveData.nClientSaveData[2,13] + "=0=0=0=0=0=0=", true, 1003 );
			ScNetMgr.guNetMgr.StartCoroutine ("NetSendData");
			
			nBaseDataState++;
			break;
		case 6:
			if ( ScNetMgr.guNetMgr.GetIsServerComplete() )
			{
				SetNoticeEventData();
				nBaseDataState++;
			}
			break;		
			//캐릭터 베이스 정보정리
		case 7:
			// Request 1010 for the character table. Its message has one fewer "=0" field than the
			// other table requests.
			ScNetMgr.guNetMgr.SetNetCallData ( ScClientSaveData.gSaveData.nClientSaveData[2,13] + "=0=0=0=0=0=", true, 1010 );
			ScNetMgr.guNetMgr.StartCoroutine ("NetSendData");
			
			nBaseDataState++;
			break;
		case 8:
			if ( ScNetMgr.guNetMgr.GetIsServerComplete() )
			{
				// Must finish before the dungeon step, because SetBaseDunInfoArr resolves enemy
				// and mercenary image numbers through GetImgNum, which searches nID and nImgNum.
				SetBaseCharArr();
				nBaseDataState++;
			}
			break;
			//유단 패시브 스킬 정보 정리
		case 9:
			// Request 1011 loads the unit skill table parsed by SetUnitSkillData.
			ScNetMgr.guNetMgr.SetNetCallData ( ScClientSaveData.gSaveData.nClientSaveData[2,13] + "=0=0=0=0=0=0=", true, 1011 );
			ScNetMgr.guNetMgr.StartCoroutine ("NetSendData");
			
			nBaseDataState++;
			break;
		case 10:
			if ( ScNetMgr.guNetMgr.GetIsServerComplete() )
			{
				SetUnitSkillData();
				nBaseDataState++;
			}
			break;

			//던전 정보 정리
		case 11:
			// Request 4001 loads the dungeon table. Its parser reads numbers and text alike from
			// the Han string array.
			ScNetMgr.guNetMgr.SetNetCallData ( ScClientSaveData.gSaveData.nClientSaveData[2,13] + "=0=0=0=0=0=0=", true, 4001 );
			ScNetMgr.guNetMgr.StartCoroutine ("NetSendData");
			
			nBaseDataState++;
			break;
		case 12:
			if ( ScNetMgr.guNetMgr.GetIsServerComplete() )
			{
				// Depends on the character arrays filled in case 8.
				SetBaseDunInfoArr();
				nBaseDataState++;
			}
			break;

		case 13:
			// Request 7000 loads the item table with two stat slots per item.
			ScNetMgr.guNetMgr.SetNetCallData ( ScClientSaveData.gSaveData.nClientSaveData[2,13] + "=0=0=0=0=0=0=", true, 7000 );
			ScNetMgr.guNetMgr.StartCoroutine ("NetSendData");
			
			nBaseDataState++;
			break;

		case 14:
			if ( ScNetMgr.guNetMgr.GetIsServerComplete() )
			{
				SetBaseItemArr();
				nBaseDataState++;
			}
			break;

		case 15:
			// Request 8000 loads quests. The counts set here are later used by SetUI to load quest
			// icons.
			ScNetMgr.guNetMgr.SetNetCallData ( ScClientSaveData.gSaveData.nClientSaveData[2,13] + "=0=0=0=0=0=0=", true, 8000 );
			ScNetMgr.guNetMgr.StartCoroutine ("NetSendData");
			
			nBaseDataState++;
			break;
		case 16:
			if ( ScNetMgr.guNetMgr.GetIsServerComplete() )
			{
				SetBaseQuestArr();
				nBaseDataState++;
			}
			break;
			
		case 17:
			// Request 7001 loads the reward slots used for reward icons and GetRewardArrNum.
			ScNetMgr.guNetMgr.SetNetCallData ( ScClientSaveData.gSaveData.nClientSaveData[2,13] + "=0=0=0=0=0=0=", true, 7001 );
			ScNetMgr.guNetMgr.StartCoroutine ("NetSendData");
			
			nBaseDataState++;
			break;
		case 18:
			if ( ScNetMgr.guNetMgr.GetIsServerComplete() )
			{
				SetRewardData();
				nBaseDataState++;
			}
			break;
		
			// 인앱 상점
		case 19:
			// Request 6000 loads the in-app shop list.
			ScNetMgr.guNetMgr.SetNetCallData ( ScClientSaveData.gSaveData.nClientSaveData[2,13] + "=0=0=0=0=0=0=", true, 6000 );
			ScNetMgr.guNetMgr.StartCoroutine ("NetSendData");
			nBaseDataState++;
			break;
			
		case 20:
			if ( ScNetMgr.guNetMgr.GetIsServerComplete() )
			{
				// Only SetShopData reads the 6000 response. SetBlockData and SetTacticsSkillData
				// parse strings built inside this class, so their place in the sequence does not
				// depend on the response.
				SetShopData();
				SetBlockData();
				SetTacticsSkillData();
				nBaseDataState++;
			}
			break;

		case 21:
			// Case 21 makes no request. It loads sprites and text that need the counts from the
			// earlier table steps and language strings from ScLoadLanguage.
			SetUI();
			SetSkillIconLoad();
			SetSound();
			SetUnitModelType();
			SetUnitSpeciality();
			SetStrTip();
			nBaseDataState++;
			break;

		case 22:	//미궁 데이터
			// Request 3300 loads the labyrinth table.
			ScNetMgr.guNetMgr.SetNetCallData(ScClientSaveData.gSaveData.nClientSaveData[2, 13] + "=0=0=0=0=0=0=", true, 3300);
			ScNetMgr.guNetMgr.StartCoroutine("NetSendData");
			nBaseDataState++;
			break;

		case 23:
			if(ScNetMgr.guNetMgr.GetIsServerComplete())
			{
				SetLabyrinthData();
				nBaseDataState++;
			}
			break;

		case 24:	//배틀 필드 데이터
			// Request 3400 loads the battle field table.
			ScNetMgr.guNetMgr.SetNetCallData(ScClientSaveData.gSaveData.nClientSaveData[2, 13] + "=0=0=0=0=0=0=", true, 3400);
			ScNetMgr.guNetMgr.StartCoroutine("NetSendData");
			nBaseDataState++;
			break;

		case 25:
			if(ScNetMgr.guNetMgr.GetIsServerComplete())
			{
				SetBattleFieldData();
				nBaseDataState++;
			}
			break;

		case 26:
			// Request 5013 loads the arena attack ranking list of up to ten rows.
			ScNetMgr.guNetMgr.SetNetCallData ( ScClientSaveData.gSaveData.nClientSaveData[2,13] + "=0=0=0=0=0=0=", true, 5013 );
			ScNetMgr.guNetMgr.StartCoroutine ("NetSendData");	
			nBaseDataState++;
			break;

		case 27:
			if ( ScNetMgr.guNetMgr.GetIsServerComplete() )
			{
				SetArenaRankData();
				nBaseDataState++;
			}
			break;

		case 28:
			// Request 5001 returns the arena rewards followed by attendance rewards in one token
			// array.
			ScNetMgr.guNetMgr.SetNetCallData ( ScClientSaveData.gSaveData.nClientSaveData[2,13] + "=0=0=0=0=0=0=", true, 5001 );
			ScNetMgr.guNetMgr.StartCoroutine ("NetSendData");	
			nBaseDataState++;
			break;

		case 29:
			if ( ScNetMgr.guNetMgr.GetIsServerComplete() )
			{
				// SetArenaRewardData must run first, because it sets nArenaRewardDataSize, the
				// offset where SetAttendanceRewardData begins reading.
				SetArenaRewardData();
				SetAttendanceRewardData();
				ScPopUpMenu.gPopUpMenu.SetArenaRewardPopUpData();
				ScPopUpMenu.gPopUpMenu.SetAttendancePopUpData();
				// The popups are filled before this flag is raised, so anything waiting on
				// isGDataLoad sees complete reward data.
				isGDataLoad = true;
				// Ends the sequence. Update takes the default branch on every later frame.
				nBaseDataState = -1;
			}
			break;

		// Covers -1 after success or a failed version check, and any value past 29.
		default:
			break;
		}
	}

	/// <summary>
	/// Two header tokens give the row count and the row width. Each row starts at 2 + i * column
	/// and its first six fields are read. For example, with column 6, row 1 uses tokens 8 to 13.
	/// </summary>
	public void SetLabyrinthData()
	{
		int row = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr()[0].ToString() );
		int column = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr()[1].ToString() );

		nLabyrinthIsBoss = new int[row];
		nLabyrinthMapID = new int[row];
		nLabyrinthFirstRewardID = new int[row];
		nLabyrinthFirstRewardAmount = new int[row];
		nLabyrinthRepeatRewardID = new int[row];
		nLabyrinthRepeatRewardAmount = new int[row];
		nLabyrinthDataRow = row;
		nLabyrinthDataColumn = column;

		// A row count of 0 leaves all six arrays empty. Any column value under 6 makes rows
		// overlap, because six fields are always read per row.
		for(int i=0; i<row; i++)
		{
			nLabyrinthIsBoss[i] = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr()[(2 + i * column) + 0 ].ToString() );
			nLabyrinthMapID[i] = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr()[(2 + i * column) + 1 ].ToString() );
			nLabyrinthFirstRewardID[i] = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr()[(2 + i * column) + 2 ].ToString() );
			nLabyrinthFirstRewardAmount[i] = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr()[(2 + i * column) + 3 ].ToString() );
			nLabyrinthRepeatRewardID[i] = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr()[(2 + i * column) + 4 ].ToString() );
			nLabyrinthRepeatRewardAmount[i] = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr()[(2 + i * column) + 5 ].ToString() );
		}
	}


	/// <summary> 배틀필드 데이터 세팅 </summary>
	public void SetBattleFieldData()
	{
		//0번-배틀필드 행, 1번-배틀필드 열, 2번-한글 열
		//3번-맵 정보 시작인덱스
		int strID = 0;

		// Three header tokens: row count, tokens per data row, and Han strings per row. Data rows
		// start at token 3.
		int row 	= int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr()[strID+0].ToString() );
		int column 	= int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr()[strID+1].ToString() );
		int hanSize	= int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr()[strID+2].ToString() );

		nBattleFieldDataRow = row;
		nBattleFieldDataColumn = column;

		nBattleFieldMapID 	= new int[row];
		// The second dimensions fixed here drive the inner loops, so every row reads nine hero IDs
		// and two rewards whatever the column value says.
		nBattleFieldHeroID 	= new int[row, 9];	/// 영웅 카드는 최대 구성 9개로 해둠, 6개가 기본 상황이지만 확장성을 가정 
		nBattleFieldReward 	= new int[row, 2];	/// 보상은 최대 구성 2개로 다이아, 각성 등급 증가 수치 아이템

		strBattleFieldName = new string[row];
		strBattleFieldInfo = new string[row];
		

		for(int i=0; i<row; i++ )
		{
			// Row i starts at 3 + i * column with its map ID. Heroes follow at offsets 1 to 9 and
			// rewards at 10 and 11. For example, with column 12, row 1 has the map at 15, heroes
			// at 16 to 24 and rewards at 25 and 26.
			nBattleFieldMapID[i] = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr()[ 3 + i*column ].ToString() );

			// HeroID
			for(int j=0; j<nBattleFieldHeroID.GetLength(1); j++ )
			{
				nBattleFieldHeroID[i, j] = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr()[ 3 + i*column + 1 + j ].ToString() );
			}

			/// Reward
			for(int j=0; j<nBattleFieldReward.GetLength(1); j++ )
			{
				// The reward offset skips the map ID and the nine hero slots, both taken from the
				// array length rather than from column.
				nBattleFieldReward[i, j] = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr()[ 3 + i*column + nBattleFieldHeroID.GetLength(1) + 1 + j ].ToString() );
			}

			// Each row owns hanSize Han strings: the name at offset 0 and the info at offset 1.
			strBattleFieldName[i] = ScNetMgr.guNetMgr.GetNetResultHanStr()[ i*hanSize + 0 ].ToString();
			strBattleFieldInfo[i] = ScNetMgr.guNetMgr.GetNetResultHanStr()[ i*hanSize + 1 ].ToString();
		}
	}


	public void SetArenaRankData()
	{
		// The layout has no header: ten fixed records of six tokens each, in the order sequence
		// number, user ID, point and three leader values.
		int _nMaxCount	= 10;	// 랭크 데이터의 배열의 총 개수
		int _nDataCount	= 6;	// RankDataPacket의 개수(List)

		nArenaAttRankArrSize	= _nMaxCount;
		nArenaAttRankUserSeq	= new int[_nMaxCount];
		strArenaAttRankUserID	= new string[_nMaxCount];
		nArenaAttRankPoint		= new int[_nMaxCount];
		nArenaAttRankLeader1	= new int[_nMaxCount];
		nArenaAttRankLeader2	= new int[_nMaxCount];
		nArenaAttRankLeader3	= new int[_nMaxCount];
		strArenaAttRankUserName = new string[_nMaxCount];

		for(int i=0; i<_nMaxCount; i++ )
		{
			// Record i starts at token i * 6, so record 3 starts at 18.
			nArenaAttRankUserSeq[i]  = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr()[ i*_nDataCount + 0 ] );

			// A sequence number of 0 marks the end of the list. The count is set to i and the
			// remaining slots keep default values.
			if(nArenaAttRankUserSeq[i] == 0)	/// 데이터가 없으면 여기까지만 사용
			{
				nArenaAttRankArrSize = i;
				break;
			}

			strArenaAttRankUserID[i] = ScNetMgr.guNetMgr.GetNetResultDataStr()[ i*_nDataCount + 1 ];
			
			nArenaAttRankPoint[i]	 = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr()[ i*_nDataCount + 2 ] );
			nArenaAttRankLeader1[i]  = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr()[ i*_nDataCount + 3 ] );
			nArenaAttRankLeader2[i]  = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr()[ i*_nDataCount + 4 ] );
			nArenaAttRankLeader3[i]  = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr()[ i*_nDataCount + 5 ] );

			// User names come from the Han string array at index i, one string per record.
			strArenaAttRankUserName[i] = ScNetMgr.guNetMgr.GetNetResultHanStr()[ i ].ToString();
		}
	}


	public void SetArenaRewardData()
	{
		// The attack section's header sits at tokens 0 and 1, and its rows start at token 2.
		int rowAttack 		= int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr()[0] );
		int columnAttack 	= int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr()[1] );
		// The absolute index of the defence header: attack rows times columns plus the two header
		// tokens. For example, 3 rows of 4 columns put the defence header at 14.
		int beginIndex_Def 	= rowAttack*columnAttack + 2;

		// The defence rows begin two tokens after its header, at beginIndex_Def + 2.
		int rowDefence 		= int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr()[beginIndex_Def + 0] );
		int columnDefence 	= int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr()[beginIndex_Def + 1] );
		// The length of the defence section, header included, not an absolute index. The streak
		// header sits at beginIndex_Def + beginIndex_Streak. Continuing the example, 2 rows of 4
		// give 10, so the streak header is at 24.
		int beginIndex_Streak = rowDefence*columnDefence + 2;

		// Both sections before it are added to locate the streak header. Its rows then start two
		// tokens later.
		int rowStreak 			= int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr()[beginIndex_Def + beginIndex_Streak + 0] );
		int columnStreak 		= int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr()[beginIndex_Def + beginIndex_Streak + 1] );
		int beginIndex_StreakMax= rowStreak*columnStreak + 2;


		// The total length of the three sections, which is the absolute index where the attendance
		// section begins. With a streak section of 5 rows by 4 columns (22 tokens), the example
		// gives 14 + 10 + 22 = 46.
		nArenaRewardDataSize= beginIndex_Def + beginIndex_Streak + beginIndex_StreakMax;

		/// [Array의 열] column은 [ID, 보상, ID2, 보상2] 4개로 구성되어 있음

		nArenaRewardAttID		= new int[rowAttack, 2];					// 공격 보상 아이템 ID
		nArenaRewardAttNum		= new int[rowAttack, 2];					// 공격 보상 아이템 개수

		nArenaRewardDefID		= new int[rowDefence, 2];					// 방어 보상 아이템 ID
		nArenaRewardDefNum		= new int[rowDefence, 2];					// 방어 보상 아이템 개수

		nArenaRewardStreakID	= new int[rowStreak, 2];					// 연승 보상 아이템 ID
		nArenaRewardStreakNum	= new int[rowStreak, 2];					// 연승 보상 아이템 개수		

		// Only the first four columns of each row are read, as ID, count, second ID and second
		// count. Any extra columns are skipped because the row start uses columnAttack as the
		// stride.
		for(int i=0; i<rowAttack; i++ )
		{
			nArenaRewardAttID[i, 0]	  = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr()[ i*columnAttack + 0 + 2 ] );		// 공격 보상 아이템 ID
			nArenaRewardAttNum[i, 0]  = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr()[ i*columnAttack + 1 + 2 ] );		// 공격 보상 아이템 개수
			nArenaRewardAttID[i, 1]	  = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr()[ i*columnAttack + 2 + 2 ] );		// 공격 보상 아이템 ID
			nArenaRewardAttNum[i, 1]  = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr()[ i*columnAttack + 3 + 2 ] );		// 공격 보상 아이템 개수
		}

		for(int i=0; i<rowDefence; i++ )
		{
			// The same four-column read, shifted by the defence data start at beginIndex_Def + 2.
			nArenaRewardDefID[i, 0]  = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr()[ i*columnDefence + 0 + beginIndex_Def + 2 ] );	// 방어 보상 아이템 ID
			nArenaRewardDefNum[i, 0] = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr()[ i*columnDefence + 1 + beginIndex_Def + 2 ] );	// 방어 보상 아이템 개수
			nArenaRewardDefID[i, 1]  = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr()[ i*columnDefence + 2 + beginIndex_Def + 2 ] );	// 방어 보상 아이템 ID
			nArenaRewardDefNum[i, 1] = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr()[ i*columnDefence + 3 + beginIndex_Def + 2 ] );	// 방어 보상 아이템 개수
		}

		for(int i=0; i<rowStreak; i++ )
		{
			// The streak data starts at beginIndex_Def + beginIndex_Streak + 2, which is 26 in the
			// running example.
			nArenaRewardStreakID[i, 0]	= int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr()[ i*columnStreak + 0 + beginIndex_Def + beginIndex_Streak + 2 ] );		// 연승 보상 아이템 ID
			nArenaRewardStreakNum[i, 0]	= int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr()[ i*columnStreak + 1 + beginIndex_Def + beginIndex_Streak + 2 ] );		// 연승 보상 아이템 개수
			nArenaRewardStreakID[i, 1]	= int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr()[ i*columnStreak + 2 + beginIndex_Def + beginIndex_Streak + 2 ] );		// 연승 보상 아이템 ID
			nArenaRewardStreakNum[i, 1]	= int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr()[ i*columnStreak + 3 + beginIndex_Def + beginIndex_Streak + 2 ] );		// 연승 보상 아이템 개수
		}
	}

	/// <summary>
	/// Needs nArenaRewardDataSize from SetArenaRewardData on the same 5001 response. Called without
	/// it, the method would read arena tokens as its header.
	/// </summary>
	public void SetAttendanceRewardData()
	{
		// The attendance header is the count and the row width, at the first two tokens after the
		// arena sections. In the running example these are tokens 46 and 47.
		int size	= int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr()[ nArenaRewardDataSize + 0 ] );
		int column	= int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr()[ nArenaRewardDataSize + 1 ] );

		nAttendanceRewardID		= new int[size];					// 출석 보상 아이템 ID
		nAttendanceRewardAmount	= new int[size];					// 출석 보상 아이템 개수


		for(int i=0; i<size; i++ )
		{
			// Each row contributes an ID and an amount from its first two columns. Rows start at
			// nArenaRewardDataSize + 2 + column * i.
			nAttendanceRewardID[i]		= int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr()[ column*i + 0 + nArenaRewardDataSize + 2 ] );		// 출석 보상 아이템 ID
			nAttendanceRewardAmount[i]	= int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr()[ column*i + 1 + nArenaRewardDataSize + 2 ] );		// 출석 보상 아이템 개수
		}
	}

	// 스프라이트만 게임 진행중에 로드하는 경우 한곳에 모음
	public void SetUI()
	{	
		// gData is this same instance, set in Start. Each loop pairs a key prefix with a Resources
		// path built from the same image number. Resources.Load returns null when the path is
		// missing, so a missing sprite is stored as a null entry rather than failing.
		for ( int i = 0; i < gData.nRewardDataNum; i ++ ) 
		{
			// Two reward slots sharing an image number write the same key twice with the same
			// sprite.
			sp_UI [ "Reward" + gData.nRewardImgNum[i].ToString() ] = Resources.Load ("Images/00_Icon/Reward/Reward" + gData.nRewardImgNum[i].ToString(), typeof(Sprite)) as Sprite;		
		}
		for ( int i = 0; i < gData.nQuestAllDataNum; i ++ ) 
		{
			sp_UI [ "Q" + gData.nQuestImgNum[i].ToString() ] = Resources.Load ("Images/00_Icon/Quest/Q" + gData.nQuestImgNum[i].ToString(), typeof(Sprite)) as Sprite;		
		}
		for ( int i = 0; i < gData.nAllShopItemCount; i ++ ) 
		{
			sp_UI [ "I" + gData.nShopItemImgNum[i].ToString() ] = Resources.Load ("Images/ShopUI/ItemImg/I" + gData.nShopItemImgNum[i].ToString(), typeof(Sprite)) as Sprite;		
		}
		for ( int i = 0; i < gData.nItemRow; i ++ ) 
		{
			sp_UI [ "Item" + gData.nItemImgNum[i].ToString() ] = Resources.Load ("Images/00_Icon/Item/Item" + gData.nItemImgNum[i].ToString(), typeof(Sprite)) as Sprite;		
		}
		// Both face sizes are keyed by image number, for example UnitFaceS12 and UnitFaceL12 for
		// image 12.
		for ( int i = 0; i < gData.nMaxBaseUnitNum; i ++ ) 
		{
			sp_UI [ "UnitFaceS" + gData.nImgNum[i].ToString() ] = Resources.Load ("Images/00_Icon/UnitFaceS/" + gData.nImgNum[i].ToString(), typeof(Sprite)) as Sprite;		
			sp_UI [ "UnitFaceL" + gData.nImgNum[i].ToString() ] = Resources.Load ("Images/00_Icon/UnitFaceL/" + gData.nImgNum[i].ToString(), typeof(Sprite)) as Sprite;		
		}
		// Loads six item grade backgrounds, keyed ItemBack0 to ItemBack5.
		for ( int i = 0; i < 6; i ++ ) 
		{
			sp_UI [ "ItemBack" + i.ToString() ] = Resources.Load ("Images/EquipUI/ItemGradBackUI/" + i.ToString(), typeof(Sprite)) as Sprite;
		}

		// Loads nine in-use card order backgrounds, Order0 to Order8, with the same index in the
		// file name.
		for ( int i = 0; i < 9; i ++ )
		{
			sp_UI ["Order" + i] = Resources.Load ("Images/UnitInfoUI/" + "Img_BG_InUseCard"+i, typeof(Sprite)) as Sprite;
		}

		// The two outline keys match GetUnitCardOutlineNum, which returns 0 for n below 3 and 1
		// otherwise.
		sp_UI ["Outline0"] = Resources.Load ("Images/UnitInfoUI/Img_BG_InUseCardOutline0", typeof(Sprite)) as Sprite;
		sp_UI ["Outline1"] = Resources.Load ("Images/UnitInfoUI/Img_BG_InUseCardOutline1", typeof(Sprite)) as Sprite;


		sp_UI ["SortBtnLow"] = Resources.Load ("Images/VisitUI/Img_BTN_SortGrade_01", typeof(Sprite)) as Sprite;
		sp_UI ["SortBtnHigh"] = Resources.Load ("Images/VisitUI/Img_BTN_SortGrade_02", typeof(Sprite)) as Sprite;

		// 그래픽 상세 옵션 버튼들
		sp_UI ["Btn_High0"] = Resources.Load ("Images/OptionUI/Img_BTN_High0", typeof(Sprite)) as Sprite;
		// Each option button has two sprites suffixed 0 and 1, loaded from matching file names.
		sp_UI ["Btn_High1"] = Resources.Load ("Images/OptionUI/Img_BTN_High1", typeof(Sprite)) as Sprite;

		sp_UI ["Btn_Middle0"] = Resources.Load ("Images/OptionUI/Img_BTN_Middle0", typeof(Sprite)) as Sprite;
		sp_UI ["Btn_Middle1"] = Resources.Load ("Images/OptionUI/Img_BTN_Middle1", typeof(Sprite)) as Sprite;

		sp_UI ["Btn_Low0"] = Resources.Load ("Images/OptionUI/Img_BTN_Low0", typeof(Sprite)) as Sprite;
		sp_UI ["Btn_Low1"] = Resources.Load ("Images/OptionUI/Img_BTN_Low1", typeof(Sprite)) as Sprite;

		sp_UI ["Btn_On0"] = Resources.Load ("Images/OptionUI/Img_BTN_On0", typeof(Sprite)) as Sprite;
		sp_UI ["Btn_On1"] = Resources.Load ("Images/OptionUI/Img_BTN_On1", typeof(Sprite)) as Sprite;

		sp_UI ["Btn_Off0"] = Resources.Load ("Images/OptionUI/Img_BTN_Off0", typeof(Sprite)) as Sprite;
		sp_UI ["Btn_Off1"] = Resources.Load ("Images/OptionUI/Img_BTN_Off1", typeof(Sprite)) as Sprite;

		sp_UI ["Btn_Option0"] = Resources.Load ("Images/OptionUI/Img_BTN_Option0", typeof(Sprite)) as Sprite;
		sp_UI ["Btn_Option1"] = Resources.Load ("Images/OptionUI/Img_BTN_Option1", typeof(Sprite)) as Sprite;

		sp_UI ["Btn_Info0"] = Resources.Load ("Images/OptionUI/Img_BTN_Info0", typeof(Sprite)) as Sprite;
		sp_UI ["Btn_Info1"] = Resources.Load ("Images/OptionUI/Img_BTN_Info1", typeof(Sprite)) as Sprite;


		// 파워업 결과 이미지
		sp_UI ["PowerUpS00"] = Resources.Load ("Images/UnitMenu/Img_TXT_Success0", typeof(Sprite)) as Sprite;
		// The two-digit result keys do not follow the file numbers in order. PowerUpS00 to S11 use
		// Success0 to 3, Fusion uses 11 to 14, Evolution uses 9, 10, 15 and 16, and the plain
		// Success keys use 4 to 7.
		sp_UI ["PowerUpS01"] = Resources.Load ("Images/UnitMenu/Img_TXT_Success1", typeof(Sprite)) as Sprite;
		sp_UI ["PowerUpS10"] = Resources.Load ("Images/UnitMenu/Img_TXT_Success2", typeof(Sprite)) as Sprite;
		sp_UI ["PowerUpS11"] = Resources.Load ("Images/UnitMenu/Img_TXT_Success3", typeof(Sprite)) as Sprite;
		// 진화 결과 이미지
		sp_UI ["FusionS00"] = Resources.Load ("Images/UnitMenu/Img_TXT_Success11", typeof(Sprite)) as Sprite;
		sp_UI ["FusionS01"] = Resources.Load ("Images/UnitMenu/Img_TXT_Success12", typeof(Sprite)) as Sprite;
		sp_UI ["FusionS10"] = Resources.Load ("Images/UnitMenu/Img_TXT_Success13", typeof(Sprite)) as Sprite;
		sp_UI ["FusionS11"] = Resources.Load ("Images/UnitMenu/Img_TXT_Success14", typeof(Sprite)) as Sprite;
		// 승급 결과 이미지
		sp_UI ["EvolutionS00"] = Resources.Load ("Images/UnitMenu/Img_TXT_Success9", typeof(Sprite)) as Sprite;
		sp_UI ["EvolutionS01"] = Resources.Load ("Images/UnitMenu/Img_TXT_Success10", typeof(Sprite)) as Sprite;
		sp_UI ["EvolutionS10"] = Resources.Load ("Images/UnitMenu/Img_TXT_Success15", typeof(Sprite)) as Sprite;
		sp_UI ["EvolutionS11"] = Resources.Load ("Images/UnitMenu/Img_TXT_Success16", typeof(Sprite)) as Sprite;
		// 일반 결과 이미지
		sp_UI ["Success00"] = Resources.Load ("Images/UnitMenu/Img_TXT_Success4", typeof(Sprite)) as Sprite;
		sp_UI ["Success01"] = Resources.Load ("Images/UnitMenu/Img_TXT_Success5", typeof(Sprite)) as Sprite;
		sp_UI ["Success10"] = Resources.Load ("Images/UnitMenu/Img_TXT_Success6", typeof(Sprite)) as Sprite;
		sp_UI ["Success11"] = Resources.Load ("Images/UnitMenu/Img_TXT_Success7", typeof(Sprite)) as Sprite;

		// 파워업 실패 이미지
		sp_UI ["PowerUpF0"] = Resources.Load ("Images/UnitMenu/Img_TXT_Failure0", typeof(Sprite)) as Sprite;
		// The power-up failure keys use Failure0 and 1, and the general failure keys below use
		// Failure2 and 3.
		sp_UI ["PowerUpF1"] = Resources.Load ("Images/UnitMenu/Img_TXT_Failure1", typeof(Sprite)) as Sprite;

		// 일반 결과 실패
		sp_UI ["Failure0"] = Resources.Load ("Images/UnitMenu/Img_TXT_Failure2", typeof(Sprite)) as Sprite;
		sp_UI ["Failure1"] = Resources.Load ("Images/UnitMenu/Img_TXT_Failure3", typeof(Sprite)) as Sprite;
		// 빈카드
		sp_UI ["Empty"] = Resources.Load ("Images/DictionaryUI/Img_BG3", typeof(Sprite)) as Sprite;
	}

	public void SetSkillIconLoad()
	{
		// Both arrays always hold 28 icons. Icon i is loaded from a file named by its index, so a
		// skill's icon number must be below 28.
		spActiveSkillIcon = new Sprite[28];
		spPassiveSkillIcon = new Sprite[28];

		for( int i=0; i<spActiveSkillIcon.Length; i++ )
		{
			spActiveSkillIcon[i] = Resources.Load ("Images/00_Icon/Skill/Active/" + i.ToString(), typeof(Sprite)) as Sprite;
			spPassiveSkillIcon[i] = Resources.Load ("Images/00_Icon/Skill/Passive/" + i.ToString(), typeof(Sprite)) as Sprite;
		}
	}

	/// <summary>
	/// Builds a fixed 35-row, 9-column sound table, then maps skill audio keys 50 to 60 to clips in
	/// ScSound.guSound.AudClipSkill. The dictionary indexer overwrites, so running this twice
	/// causes no error.
	/// </summary>
	public void SetSound()
	{		

		//사운드 셋팅 - 테이블로 관리 가능 - 유닛 타입값을 이용하여 테이블 자료 불러와 쓰기 가능/몬스터도 쓰기 가능
		UnitSound = new int[,] { {4, 4, 7, 0, -1, 0, 0, 0, 0},
			{1, 1, 5, 1, -1, 0, 0, 0, 0},
			{4, 4, 0, -1, 2, 0, 0, 0, 0},
			{3, 3, 7, 3, -1, 0, 0, 0, 0},
			{2, 2, 6, 4, -1, 0, 0, 0, 0},
			{3, 3, 6, 5, -1, 0, 0, 0, 0},
			{0, 0, 8, -1, -1, 0, 0, 0, 0},
			{9, 10, 4, 6, -1, 0, 0, 0, 0},
			{1, 8, 9, 7, -1, 0, 0, 0, 0},
			// ------------------------------
			{1, 1, 6, 8, -1, 0, 0, 0, 0},
			{5, 5, 10, 9, -1, 0, 0, 0, 0},
			{0, 0, 4, 10, -1, 0, 0, 0, 0},
			{8, 8, 0, -1, -1, 0, 0, 0, 0},
			{1, 1, 1, -1, -1, 0, 0, 0, 0},
			{0, 0, 2, -1, -1, 0, 0, 0, 0},
			{8, 8, 0, -1, -1, 0, 0, 0, 0},
			{1, 1, 1, -1, -1, 0, 0, 0, 0},
			{0, 0, 2, -1, -1, 0, 0, 0, 0},
			// ------------------------------
			{5, 5, 10, 11, -1, 0, 0, 0, 0},
			{3, 3, 4, 12, -1, 0, 0, 0, 0},
			{4, 4, 5, 13, -1, 0, 0, 0, 0},
			{6, 6, 9, -1, 14, 0, 0, 0, 0},
			{4, 4, 3, 15, -1, 0, 0, 0, 0},
			{1, 1, 6, 16, -1, 0, 0, 0, 0},
			{2, 2, 6, 17, -1, 0, 0, 0, 0},
			{7, 7, 6, -1, 18, 0, 0, 0, 0},
			{3, 3, 4, 19, -1, 0, 0, 0, 0},
			// ------------------------------
			{5, 5, 5, 20, -1, 0, 0, 0, 0},
			{3, 3, 4, 21, -1, 0, 0, 0, 0},
			{1, 1, 8, 12, -1, 0, 0, 0, 0},
			{4, 4, 8, -1, -1, 0, 0, 0, 0},
			{7, 7, 6, 22, -1, 0, 0, 0, 0},
			{4, 4, 8, -1, -1, 0, 0, 0, 0},
			{3, 3, 9, 0, -1, 0, 0, 0, 0},
			{1, 1, 9, 8, -1, 0, 0, 0, 0},
		};

		//해당 던전의 몬스터 조합에 따라서 달라지는 배경의 볼륨값은 설정후 30%로 볼륨값을 유지할수 있도록 한다

		aud_BS_Skill [50] = ScSound.guSound.AudClipSkill[13];
		// The rest of this run maps keys 51 to 60. Keys 51, 52 and 58 all point to clip index 3.
		aud_BS_Skill [51] = ScSound.guSound.AudClipSkill[3];
		aud_BS_Skill [52] = ScSound.guSound.AudClipSkill[3];
		aud_BS_Skill [53] = ScSound.guSound.AudClipSkill[5];		

		aud_BS_Skill [54] = ScSound.guSound.AudClipSkill[20];
		aud_BS_Skill [55] = ScSound.guSound.AudClipSkill[19];
		aud_BS_Skill [56] = ScSound.guSound.AudClipSkill[11];

		aud_BS_Skill [57] = ScSound.guSound.AudClipSkill[2];
		aud_BS_Skill [58] = ScSound.guSound.AudClipSkill[3];
		aud_BS_Skill [59] = ScSound.guSound.AudClipSkill[22];
		aud_BS_Skill [60] = ScSound.guSound.AudClipSkill[4];
	}

	public void SetUnitModelType()
	{
		// A fixed list of 35 integers in rows of five.
		int[] arrType = new int[]{
			5, 2, 0, 4, 3,
			2, 1, 2, 2, 2,
			1, 2, 1, 0, 1,
			1, 0, 1, 1, 2,
			4, 2, 0, 2, 2,
			4, 4, 2, 2, 4,
			0, 4, 1, 2, 1
		};
		// A fresh literal array is created on each call, so callers do not share a modified
		// earlier copy.
		nUnitModelType = arrType;
	}

	//특성 아이콘 로드
	public void SetUnitSpeciality()
	{
		// Loads the icons first and then the texts. Both use eight fixed slots, 0 to 7.
		SetUnitSpecialityIconLoad();
		SetUnitSpecialityInfo();
	}
	//특성 아이콘
	public void SetUnitSpecialityIconLoad()
	{
		// Slot i loads Img_IconL_i and Img_IconS_i from Resources/Images/00_Icon/Speciality.
		spSpecialityIconL = new Sprite[8];
		spSpecialityIconS = new Sprite[8];
		
		for( int i=0; i<8; i++ ) {
			spSpecialityIconL[i] = Resources.Load ("Images/00_Icon/Speciality/Img_IconL_" + i.ToString(), typeof(Sprite)) as Sprite;	
			spSpecialityIconS[i] = Resources.Load ("Images/00_Icon/Speciality/Img_IconS_" + i.ToString(), typeof(Sprite)) as Sprite;
		}
	}
	//특성 텍스트
	public void SetUnitSpecialityInfo()
	{
		strSpecialityName = new string [ 8 ];
		strSpecialityInfo = new string [ 8 ];
		for( int i=0; i<8; i++ )
		{
			// The name key has no underscore before the number and the info key has one. For
			// example, i = 3 reads tx_Speciality_Name3 and tx_Speciality_Info_3.
			strSpecialityName [ i ] = ScLoadLanguage.gLoadLanguage.getString ( "tx_Speciality_Name" + i );	
			strSpecialityInfo [ i ] = ScLoadLanguage.gLoadLanguage.getString ( "tx_Speciality_Info_" + i );
		}
	}

	public void SetStrTip()
	{
		strTip = new string[16];
		for(int i=0; i<strTip.Length; i++)
		{
			// The "00" format pads to two digits, so i = 7 reads tx_Tip_07 and i = 15 reads
			// tx_Tip_15.
			strTip[i] = ScLoadLanguage.gLoadLanguage.getString("tx_Tip_" + i.ToString("00"));
		}
	}

	//유닛 패시브 스킬 정보
	public void SetUnitSkillData()
	{
		// Three header tokens: skill count, data tokens per skill (named nExcelRow), and Han
		// strings per skill (named nExcelColumn). Skill data starts at token 3.
		int nMaxUserActiveSkill = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr ()[ 0 ].ToString () );	// 갯수
		int nExcelRow = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr ()[ 1 ].ToString () ); 			// 행
		int nExcelColumn = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr ()[ 2 ].ToString () ); 			// 열
		this.nUSkillID = new int[ nMaxUserActiveSkill ];
		this.nUSkillIcon = new int[ nMaxUserActiveSkill ];
		this.fUSkillCoolTime = new float[ nMaxUserActiveSkill ];
		this.fUSkillRange = new float[ nMaxUserActiveSkill ];
		this.fUSkillRemainTime = new float[ nMaxUserActiveSkill ];
		this.fUSkillIntervalTime = new float[ nMaxUserActiveSkill ];
		
		this.nUSkillCastEff = new int[ nMaxUserActiveSkill ];
		this.nUSkillActiveEff = new int[ nMaxUserActiveSkill ];
		this.fUSkillEffectScale = new float[ nMaxUserActiveSkill ];
		this.nUSkillType = new int[ nMaxUserActiveSkill ];

		this.fUSkillDistance = new float[ nMaxUserActiveSkill ];
		// Allocated as [3, count] so the loop below can write data columns 11 to 13 into rows 0 to
		// 2.
		this.strUSkillData = new string[ 3, nMaxUserActiveSkill ];		
		this.strSkillName = new string[ nMaxUserActiveSkill ];
		this.strSkillText = new string[ nMaxUserActiveSkill ];
		
		for ( int i = 0; i < nMaxUserActiveSkill; i ++ )
		{
			// Skill i starts at 3 + i * nExcelRow and has 14 fields at offsets 0 to 13. For
			// example, with a stride of 14, skill 2 uses tokens 31 to 44.
			this.nUSkillID[ i ] = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr ()[ 3 + (i * nExcelRow) + 0 ] );					// 0: ID
			this.nUSkillIcon[ i ] = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr ()[ 3 + (i * nExcelRow) + 1 ] );					// 1: 아이콘 번호
			// Every float column is scaled by 0.1 after parsing, so a table cool time of 25
			// becomes 2.5.
			this.fUSkillCoolTime[ i ] = float.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr ()[ 3 + (i * nExcelRow) + 2 ] ) * 0.1f;		// 2: 쿨 타임
			this.fUSkillRange[ i ] = float.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr ()[ 3 + (i * nExcelRow) + 3 ] ) * 0.1f;			// 3: 범위
			this.fUSkillRemainTime[ i ] = float.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr ()[ 3 + (i * nExcelRow) + 4 ] ) * 0.1f;		// 4: 지속 시간
			this.fUSkillIntervalTime[ i ] = float.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr ()[ 3 + (i * nExcelRow) + 5 ] ) * 0.1f;	// 5: 데미지 간격

			this.nUSkillCastEff[ i ] = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr ()[ 3 + (i * nExcelRow) + 6 ] );				// 6: 시전 파티클
			this.nUSkillActiveEff[ i ] = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr ()[ 3 + (i * nExcelRow) + 7 ] );			// 7: 작동 파티클
			this.fUSkillEffectScale[ i ] = float.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr ()[ 3 + (i * nExcelRow) + 8 ] ) * 0.1f;	// 8: 범위	
			this.nUSkillType[ i ] = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr ()[ 3 + (i * nExcelRow) + 9 ] );					// 9: 타입

			this.fUSkillDistance[ i ] = float.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr ()[ 3 + (i * nExcelRow) + 10 ] ) * 0.1f;	// 10: 이격 거리	
			this.strUSkillData[ 0, i ] = ScNetMgr.guNetMgr.GetNetResultDataStr ()[ 3 + (i * nExcelRow) + 11 ];								//11: 데이터 1
			this.strUSkillData[ 1, i ] = ScNetMgr.guNetMgr.GetNetResultDataStr ()[ 3 + (i * nExcelRow) + 12 ];								//12: 데이터 2
			this.strUSkillData[ 2, i ] = ScNetMgr.guNetMgr.GetNetResultDataStr ()[ 3 + (i * nExcelRow) + 13 ];								//13: 데이터 3
			
			// Each skill has nExcelColumn Han strings: the name at offset 0 and the description at
			// offset 1.
			this.strSkillName[ i ] = ScNetMgr.guNetMgr.GetNetResultHanStr ()[ (i * nExcelColumn) + 0 ];										// 0: 스킬명
			this.strSkillText[ i ] = ScNetMgr.guNetMgr.GetNetResultHanStr ()[ (i * nExcelColumn) + 1 ];										// 1: 스킬설명
		}
	}

	//유닛 전술 스킬 정보
	public void SetTacticsSkillData()
	{
		// Four records of nine "="-separated fields each. The ninth field is a "-"-joined group
		// that stays one string. A "=" is appended after every record, including the last.
		string str = "0=0=50=50=0=0=11=10=0-1-3000-40-0-0-0-0-0-0-0-0--";
		////////////////////////////0				1				2				3					4				5			6		7		8		9			10		11			12			13		14		15		16
		str += "=";
		str += "1=1=50=50=0=0=14=10=1-0-100-10-0-0-14-10-1000-0-0-0--";
		str += "=";
		
		str += "1=1=50=50=0=0=14=10=0-0-300-40-0-0-1-0-0-0-0-0--";
		str += "=";
		
		str += "2=2=50=50=100=20=31=10=1-1-80-10-26-0-6-10-1000-0-0-0--";
		str += "=";
		
		// Splitting on "=" gives 36 fields plus one empty string after the trailing separator, 37
		// entries in total.
		string[] sTemp = str.Split('=');

		// Integer division drops the trailing empty entry: 37 / 9 gives 4 records.
		int nInfoNum = sTemp.Length / 9;
		this.nTSkillID    = new int[nInfoNum];
		this.nTSkillIcon  = new int[nInfoNum];
		this.fTSkillCoolTime = new float[nInfoNum];
		this.fTSkillRange = new float[nInfoNum];
		this.fTSkillRemainTime = new float[nInfoNum];
		this.fTSkillIntervalTime = new float[nInfoNum];
		
		this.nTSkillEffect = new int[nInfoNum];
		this.fTSkillEffectScale = new float[nInfoNum];
		this.strTSkillData = new string[nInfoNum];
		
		for (int i = 0; i < nInfoNum; i++)
		{
			// Record i occupies entries i * 9 to i * 9 + 8. For example, record 3 starts at entry
			// 27.
			this.nTSkillID[i] = int.Parse(sTemp[(i * 9) + 0]);
			this.nTSkillIcon[i] = int.Parse(sTemp[(i * 9) + 1]);
			this.fTSkillCoolTime[i] = float.Parse(sTemp[(i * 9) + 2]) * 0.1f;
			this.fTSkillRange[i] = float.Parse(sTemp[(i * 9) + 3]) * 0.1f;
			this.fTSkillRemainTime[i] = float.Parse(sTemp[(i * 9) + 4]) * 0.1f;
			this.fTSkillIntervalTime[i] = float.Parse(sTemp[(i * 9) + 5]) * 0.1f;
			
			this.nTSkillEffect[i] = int.Parse(sTemp[(i * 9) + 6]);
			this.fTSkillEffectScale[i] = float.Parse(sTemp[(i * 9) + 7]) * 0.1f;
			// The ninth field is stored whole, with its "-"-joined values not parsed here.
			this.strTSkillData[i] = sTemp[(i * 9) + 8];
		}
	}

	//캐릭터 설치 가능 지역
	public void SetBlockData( )
	{
		// The literal string below is ten maps of 41 X,Z pairs: 30 block slots, then 11 unit
		// slots.
		int mapNum = 10; 	//맵의 종류
		int nBlockNum = 30; 	//블록타일 배치 가능수
		int nUnitNum = 11;		//유닛타일 배치 가능수 
		// Each map spans 41 pairs, which is 82 tokens. That is the per-map stride used in the
		// index math below.
		int nRowNum = nBlockNum+nUnitNum;	//행갯수 	
		// Each appended line is one map's 82 tokens, each ending with "=". The whole string
		// therefore has 820 tokens plus one empty entry after the split.
		string a = "0=2=0=1=0=0=1=0=2=0=3=0=3=1=3=2=5=2=5=1=5=0=6=0=7=0=8=0=8=1=8=2=3=5=3=4=4=4=5=4=5=5=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=1=2=2=2=6=2=7=2=1=1=2=1=6=1=7=1=4=5=7=5=8=5=";//0번맵
		a += "2=0=3=0=5=0=6=0=2=1=6=1=2=2=6=2=2=3=6=3=2=4=6=4=2=5=6=5=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=3=5=5=5=3=3=5=3=3=2=5=2=3=1=5=1=4=0=7=5=8=5=";//1번맵
		a += "0=5=0=4=0=3=0=2=0=1=0=0=1=0=2=0=3=0=4=0=5=0=6=0=6=1=6=2=6=3=5=3=4=3=2=5=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=1=3=2=3=3=3=2=2=3=2=4=2=5=2=4=1=5=1=6=5=7=5=";//2번맵
		a += "1=1=1=2=2=2=3=2=4=2=5=2=6=2=7=2=8=1=8=2=8=3=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=1=3=2=3=3=3=5=3=6=3=7=3=3=1=4=1=5=1=7=0=8=0=";//3번맵
		a += "8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=3=5=4=5=5=5=5=4=4=4=3=4=3=3=4=3=5=3=7=5=8=5=";//4번맵//더미
		a += "1=0=2=0=3=0=4=0=5=0=7=0=8=0=0=2=1=2=3=2=4=2=6=2=7=2=6=4=5=4=2=4=1=4=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=2=1=5=1=2=2=5=2=1=3=4=3=6=3=1=5=6=5=7=5=8=5=";//5번맵
		a += "2=0=5=0=0=1=1=1=2=1=5=1=6=1=7=1=8=1=8=2=8=3=8=4=6=3=5=3=4=3=3=3=2=3=0=2=0=3=0=4=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=1=4=7=4=6=4=5=4=2=4=3=4=4=4=4=5=3=5=6=5=7=5=";//6번맵	
		a += "0=0=1=0=2=0=3=0=4=0=4=1=0=1=0=2=2=2=3=2=0=3=0=4=5=4=5=3=6=3=7=3=8=3=8=4=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=1=3=1=2=4=4=2=1=3=1=6=4=7=4=6=5=7=5=2=5=1=5=";//7번맵
		a += "6=0=5=0=4=0=3=0=2=0=2=1=2=2=2=3=2=4=5=2=5=3=6=3=7=3=8=3=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=7=0=8=0=8=1=7=1=4=1=3=1=4=2=3=2=3=3=7=5=8=5=";//8번맵
		a += "1=0=2=0=3=0=4=0=5=0=4=2=5=2=6=2=7=2=8=2=0=4=1=4=2=4=3=4=4=4=5=4=6=4=7=4=8=4=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=8=0=5=8=5=1=5=7=5=2=5=6=5=3=5=5=5=4=5=0=3=0=2=";//9번맵 더미
		
		
		// Splitting on "=" yields the flat token list. Each pair of tokens is an X value followed
		// by a Z value.
		string[] sTemp = a.Split('=');
		nBlockTacticsX = new int[mapNum,nBlockNum];
		nBlockTacticsZ = new int[mapNum,nBlockNum];
		
		nUnitTacticsX = new int[mapNum,nUnitNum];
		nUnitTacticsZ = new int[mapNum,nUnitNum];
		
		for ( int y = 0; y < mapNum; y ++)
		{
			for ( int x = 0; x < nBlockNum; x ++ )
			{
				// Block slot x of map y is at token y * 82 + 2x, with Z right after it. For
				// example, map 1, block 5 reads tokens 92 and 93.
				nBlockTacticsX[y,x] = int.Parse(sTemp[(y*nRowNum*2)+(x*2)+0]);
				nBlockTacticsZ[y,x] = int.Parse(sTemp[(y*nRowNum*2)+(x*2)+1]);
			}
			
			for ( int x = 0; x < nUnitNum; x ++ )
			{
				// Unit slots follow the 30 block pairs, so unit x of map y is at y * 82 + 60 + 2x.
				// For example, map 1, unit 0 reads tokens 142 and 143.
				nUnitTacticsX[y,x] = int.Parse(sTemp[(y*nRowNum*2)+((nBlockNum+x)*2)+0]);
				nUnitTacticsZ[y,x] = int.Parse(sTemp[(y*nRowNum*2)+((nBlockNum+x)*2)+1]);
			}
		}
	}
	//인게임 상점
	public void SetShopData( )
	{
		// Three header tokens: item count, data tokens per item, and Han strings per item.
		int i = 0;
		
		// The count is also stored in nAllShopItemCount, which SetUI later loops over for shop
		// icons.
		this.nAllShopItemCount = int.Parse ( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 0 ].ToString () );		// 갯수
		int nRow = int.Parse ( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 1 ].ToString () );					// 행
		int nExcel = int.Parse ( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 2 ].ToString () );					// 한글 엑셀 열 
		this.nProductId =new int[ this.nAllShopItemCount ];
		this.nShopItemID = new int[ this.nAllShopItemCount ];			
		this.nShopItemType = new int[ this.nAllShopItemCount ];			
		this.nShopItemMoneyType = new int[ this.nAllShopItemCount ];
		this.nShopItemPrice = new int[ this.nAllShopItemCount ];		
		this.nShopItemImgNum = new int[ this.nAllShopItemCount ];		
		this.strShopItemNumber = new string [ this.nAllShopItemCount ];				
		this.strShopItemName = new string [ this.nAllShopItemCount ];				
		this.strShopItemContents = new string [ this.nAllShopItemCount ];		
		this.strShopItemContentsDetails = new string [ this.nAllShopItemCount ];		
		
		
		for ( i = 0; i < this.nAllShopItemCount; i ++ )
		{		
		
			// Fields are read by offset from the row start 3 + i * nRow: 0 product ID, 2 type, 3
			// image, 4 item ID, 5 payment number, 6 money type, 7 price. Offset 1 is not read. For
			// example, with nRow 8, item 1's price is at token 18.
			this.strShopItemNumber [ i ] = ScNetMgr.guNetMgr.GetNetResultDataStr () [ 3 + (i * nRow) + 5 ].ToString();		
			this.nShopItemPrice[ i ] = int.Parse ( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 3 + (i * nRow) + 7 ].ToString() );
			this.nProductId [ i ] = int.Parse ( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 3 + (i * nRow) + 0 ].ToString() );
			this.nShopItemImgNum [ i ] = int.Parse ( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 3 + (i * nRow) + 3 ].ToString() );
			this.nShopItemID[ i ] = int.Parse ( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 3 + (i * nRow) + 4 ].ToString() );
			this.nShopItemType[ i ] = int.Parse ( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 3 + (i * nRow) + 2 ].ToString() );
			this.nShopItemMoneyType[ i ] = int.Parse ( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 3 + (i * nRow) + 6 ].ToString() );
			// Each shop item has nExcel Han strings: name, contents and detailed contents at
			// offsets 0 to 2.
			this.strShopItemName [ i ] = ScNetMgr.guNetMgr.GetNetResultHanStr () [ (i * nExcel) + 0 ].ToString();
			this.strShopItemContents [ i ] = ScNetMgr.guNetMgr.GetNetResultHanStr () [ (i * nExcel) + 1 ].ToString();
			this.strShopItemContentsDetails [ i ] = ScNetMgr.guNetMgr.GetNetResultHanStr () [ (i * nExcel) + 2 ].ToString();
			
			
			
		}	
		
		
	}
	//보상 슬롯 테이블 세팅
	public void SetRewardData ( )
	{
		// Three header tokens: slot count, data tokens per slot, and Han strings per slot. Only
		// the first two data columns are read.
		int i = 0;
		int nMaxReward = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr ()[ 0 ].ToString () );	// 보상 슬롯 최대 갯수
		int nRow = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr ()[ 1 ].ToString () );			// 행
		int nExcel = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr ()[ 2 ].ToString () );		// 한글 행
		this.nRewardDataNum = nMaxReward;
		
		this.nRewardID = new int[ nMaxReward ];
		this.nRewardImgNum = new int[ nMaxReward ];	
		this.nRewardArrNum = new int[ nMaxReward ];
		this.strRewardName = new string [ nMaxReward ];
		
		//보상 슬롯
		for ( i = 0; i < nMaxReward; i ++ )
		{
			this.nRewardID[ i ] = int.Parse ( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 3 + (i * nRow) + 0 ].ToString() );
			this.nRewardImgNum[ i ] = int.Parse ( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 3 + (i * nRow) + 1 ].ToString() );				// 이미지 번호
			this.strRewardName [ i ] = ScNetMgr.guNetMgr.GetNetResultHanStr () [ (i * nExcel) + 0 ].ToString();				// 각 보상 슬롯 한글
			// The array number equals the row position. GetRewardArrNum returns that position on a
			// match.
			this.nRewardArrNum[ i ] = i;
		}
	}
	//시스템 관련 테이블 세팅
	public void SetSystemDataArr()
	{
		// Only the first original string of the 1002 response is used. It is passed through
		// ScNetMgr's GetNetResultDecrypt before splitting.
		string[] temp = ScNetMgr.guNetMgr.GetNetResultOriginalStr ();
		string szFileData = ScNetMgr.guNetMgr.GetNetResultDecrypt ( temp [ 0 ] );
		// Splitting on "&" must give at least 13 sub-tables. Each is handed to its own parser by
		// fixed position, so reordering the server packet reassigns the tables.
		string[] tableArr = szFileData.Split ( '&' );
		SetUnitPowerUpDataArr ( tableArr [ 0 ] );	//유닛 파워업 테이블
		SetUnitPowerUpAddDataArr ( tableArr [ 1 ] ); // 유닛 파워업 증가치
		SetUnitFusionDataArr ( tableArr [ 2 ] );	//유닛 진화 테이블
		SetUnitAwakeDataArr ( tableArr [ 3 ] );		//유닛 각성 테이블
		SetUnitSell ( tableArr [ 4 ] );				//유닛 판매 테이블
		SetItemPriceData ( tableArr [ 5 ] );
		SetItemExpData ( tableArr [ 6 ] );
		SetItemInvenData ( tableArr [ 7 ] );
		SetUnitInvenData ( tableArr [ 8 ] );
		SetUnitMaxExp ( tableArr [ 9 ] );
		SetUserMaxExp ( tableArr [ 10 ] );
		SetUnitEvolutionDataArr ( tableArr [ 11 ] );
		SetDefMapBuffData( tableArr [ 12 ] );
	}
	//공지사항 관련 테이블 세팅
	public void SetNoticeEventData ( )
	{
		// Split with StringSplitOptions.None keeps empty entries. A banner string without "=="
		// becomes a one-element array, and an empty string becomes one empty entry.
		string[] separater = {"=="};
		
		// Nine original strings are used by position. Index 0 is the notice, 1 and 2 are the
		// banner lists, and 3 to 8 are single URLs.
		strNotice = ScNetMgr.guNetMgr.GetNetResultOriginalStr () [ 0 ];
		string szArrEventBannerURL = ScNetMgr.guNetMgr.GetNetResultOriginalStr () [ 1 ];
		string szArrQuitBannerURL = ScNetMgr.guNetMgr.GetNetResultOriginalStr () [ 2 ];
		strSpecialEventURL = ScNetMgr.guNetMgr.GetNetResultOriginalStr () [ 3 ];
		strHelpURL = ScNetMgr.guNetMgr.GetNetResultOriginalStr () [ 4 ];
		strArenaRewardInfoURL = ScNetMgr.guNetMgr.GetNetResultOriginalStr () [ 5 ];
		strArenaPointInfoURL = ScNetMgr.guNetMgr.GetNetResultOriginalStr () [ 6 ];
		strOfficialSiteURL = ScNetMgr.guNetMgr.GetNetResultOriginalStr () [ 7 ];
		strFirstPayEventURL = ScNetMgr.guNetMgr.GetNetResultOriginalStr () [ 8 ];

		// Each "=="-separated piece becomes one banner URL entry, in the same order as in the
		// string.
		strEventBannerURL = szArrEventBannerURL.Split( separater, System.StringSplitOptions.None );
		strQuitBannerURL =szArrQuitBannerURL.Split( separater, System.StringSplitOptions.None );
	}
	//유닛 최대 경험치	
	public void SetUnitMaxExp(string str)
	{
		// The sub-table is "="-separated: the value count at token 0, a second header at token 1,
		// then the values one per token from token 2.
		int i = 0;
		int nDataNum = 0;
		int nRowNum = 0;
		string[] sTemp = str.Split('=');
		
		nDataNum = int.Parse(sTemp[0]);
		nRowNum = int.Parse(sTemp[1]);
		
		
		this.nMaxUnitExp = new int[nDataNum];
		
		for (i = 0; i < nDataNum; i++)
		{
			// Entry i is token i + 2. For example, the fourth level value is token 5.
			this.nMaxUnitExp[i] = int.Parse(sTemp[i + 2]);
		}
	}
	//유저 최대 경험치
	public void SetUserMaxExp(string str)
	{
		// Same layout as SetUnitMaxExp, read into the user experience table.
		int i = 0;
		int nDataNum = 0;
		int nRowNum = 0;
		string[] sTemp = str.Split('=');
		
		nDataNum = int.Parse(sTemp[0]);
		nRowNum = int.Parse(sTemp[1]);
		
		this.nMaxUserExp = new int[nDataNum];
		
		for (i = 0; i < nDataNum; i++)
		{
			this.nMaxUserExp[i] = int.Parse(sTemp[i + 2]);
		}
	}
	//유닛 강화
	public void SetUnitPowerUpDataArr ( string str )
	{
		// Header: row count at token 0, tokens per row at token 1. Row i starts at nRowNum * i + 2
		// with the grade, then nine prices, then six rates, then six bonuses.
		int i = 0;
		int j = 0;
		int nDataNum = 0;
		int nRowNum = 0;
		string[] sTemp = str.Split ( '=' );
		
		nDataNum = int.Parse ( sTemp [ 0 ] );
		nRowNum = int.Parse ( sTemp [ 1 ] );
		
		// The rate and bonus writes use first index j from 0 to 5, so nDataNum must be at least 6
		// to stay in range.
		this.nUnitPowerUpGrade = new int[ nDataNum ];
		this.nUnitPowerUpPrice = new int[ 9, nDataNum ];
		this.nUnitPowerUpRate = new int[ nDataNum, nDataNum ];
		this.nUnitPowerUpBonus = new int[ nDataNum, nDataNum ];

		for ( i = 0; i < nDataNum; i ++ ) 
		{
			// For example, with nRowNum 24, row 1 starts at token 26.
			this.nUnitPowerUpGrade [ i ] = int.Parse ( sTemp [ ( nRowNum * i ) + 2 ] );
			for ( j = 0; j < 9; j ++ )
			{
				// Prices are stored transposed, [price column, row], from row offsets 1 to 9.
				this.nUnitPowerUpPrice [ j, i ] = int.Parse ( sTemp [ ( nRowNum * i ) + ( 3 + j ) ] );
			}
			
			for ( j = 0; j < 6; j ++ ) 
			{
				// Rates come from row offsets 10 to 15.
				this.nUnitPowerUpRate [ j, i ] = int.Parse ( sTemp [ ( nRowNum * i ) + ( 3 + 9 + j ) ] );
				// The bonus offset is based on nDataNum rather than a fixed six. With nDataNum 6
				// the bonuses sit at row offsets 16 to 21, right after the rates.
				this.nUnitPowerUpBonus [ j, i ] = int.Parse ( sTemp [ ( nRowNum * i ) + ( 3 + 9 + nDataNum + j ) ] );
			}
		}
	}
	//유닛 강화 추가 증가량
	public void SetUnitPowerUpAddDataArr ( string str )
	{
		// Reads 24 consecutive rows as four groups of six. n counts rows across both loops. Row
		// n's columns 2, 3 and 4 after the two header tokens become HP, attack and defence.
		int i = 0;
		int j = 0;
		int n = 0;
		int nDataNum = 0;
		int nRowNum = 0;
		string[] sTemp = str.Split ( '=' );
		
		nDataNum = int.Parse ( sTemp [ 0 ] );
		nRowNum = int.Parse ( sTemp [ 1 ] );
		
		// The first index is the slot within a group of six and the second is the group.
		this.nUnitPowerUpAddHp = new int[ 6, 4 ];		// 캐릭터 추가 체력
		this.nUnitPowerUpAddAtt = new int[ 6, 4 ];		// 캐릭터 추가 공격력
		this.nUnitPowerUpAddDef = new int[ 6, 4 ];		// 캐릭터 추가 방어력
		
		for ( i = 0; i < 4; i ++ ) 
		{
			// j runs downward, so the first row of each group fills slot 5 and the sixth fills
			// slot 0. For example, i = 1, j = 5 reads row n = 6.
			for ( j = 5; j >= 0; j -- ) 
			{
				// Token nRowNum * n + 4 is the header's two tokens plus column 2 of row n. For
				// example, with nRowNum 7, row 1's HP is token 11.
				this.nUnitPowerUpAddHp[ j, i ] = int.Parse ( sTemp [ ( nRowNum * n ) + 4 ] );
				this.nUnitPowerUpAddAtt[ j, i ] = int.Parse ( sTemp [ ( nRowNum * n ) + 5 ] );
				this.nUnitPowerUpAddDef[ j, i ] = int.Parse ( sTemp [ ( nRowNum * n ) + 6 ] );
				
				n ++;
			}
		}
	}
	//유닛 합성 테이블
	public void SetUnitFusionDataArr ( string str )
	{
		// The two header tokens are parsed, then six prices are read from tokens 2 to 7 whatever
		// the header says.
		int i = 0;
		
		int nDataNum = 0;
		int nRowNum = 0;
		
		string[] sTemp = str.Split ( '=' );
		
		nDataNum = int.Parse ( sTemp [ 0 ] );
		nRowNum = int.Parse ( sTemp [ 1 ] );
		
		this.nUnitFusionPrice = new int[ 6 ];		// 진화 가격
		
		for ( i = 0; i < 6; i ++ ) 
		{
			// Price i is token i + 2.
			this.nUnitFusionPrice [ i ] = int.Parse ( sTemp [ i + 2 ] );
		}
	}
	//유닛 승급 테이블
	public void SetUnitEvolutionDataArr ( string str )
	{
		// Same layout as the fusion table: six prices from tokens 2 to 7.
		int i = 0;
		
		int nDataNum = 0;
		int nRowNum = 0;
		
		string[] sTemp = str.Split ( '=' );
		
		nDataNum = int.Parse ( sTemp [ 0 ] );
		nRowNum = int.Parse ( sTemp [ 1 ] );
		
		this.nUnitEvolutionPrice = new int[ 6 ];		// 승급 가격
		
		for ( i = 0; i < 6; i ++ ) 
		{
			this.nUnitEvolutionPrice [ i ] = int.Parse ( sTemp [ i + 2 ] );
		}
	}
	//맵 보상 테이블 추가 버프!!
	void SetDefMapBuffData ( string str )
	{
		// Header: count and row width. Each row's first four columns are array number, rate, type
		// and base, starting at token i * nRowNum + 2.
		int i = 0;
		int nDataNum = 0;
		int nRowNum = 0;
		
		string[] sTemp = str.Split ( '=' );
		
		nDataNum = int.Parse ( sTemp [ 0 ] );
		nRowNum = int.Parse ( sTemp [ 1 ] );
		
		this.nDefMapBuffArrayNum = new int[ nDataNum ];
		this.nDefMapBuffRate = new int[ nDataNum ];
		this.nDefMapBuffType = new int[ nDataNum ];
		this.nDefMapBuffBase = new int[ nDataNum ];
		
		for ( i = 0; i < nDataNum; i ++ )
		{
			// For example, with nRowNum 4, row 2's columns are tokens 10 to 13.
			this.nDefMapBuffArrayNum[ i ] = int.Parse ( sTemp [ ( i * nRowNum ) + 2 ] );
			this.nDefMapBuffRate[ i ] = int.Parse ( sTemp [ ( i * nRowNum ) + 2 + 1 ] );
			this.nDefMapBuffType[ i ] = int.Parse ( sTemp [ ( i * nRowNum ) + 2 + 2 ] );
			this.nDefMapBuffBase[ i ] = int.Parse ( sTemp [ ( i * nRowNum ) + 2 + 3 ] );
		}
	}
	
	
	//유닛 각성
	public void SetUnitAwakeDataArr ( string str )
	{
		// Four single values follow the header, then a run of prices starting at token 6.
		int i = 0;
		int j = 0;
		int nDataNum = 0;
		int nRowNum = 0;
		
		string[] sTemp = str.Split ( '=' );
		
		nDataNum = int.Parse ( sTemp [ 0 ] );
		nRowNum = int.Parse ( sTemp [ 1 ] );

		this.nUnitAwakPrice = new int[ 6 ];
		
		// The order is Per2, Per1, Bonus2, Bonus1, so token 2 belongs to the second percentage,
		// not the first.
		this.nUnitAwakIDPer2 = int.Parse ( sTemp [ 2 ] );
		this.nUnitAwakIDPer1 = int.Parse ( sTemp [ 3 ] );
		this.nUnitAwakBonus2 = int.Parse ( sTemp [ 4 ] );
		this.nUnitAwakBonus1 = int.Parse ( sTemp [ 5 ] );
		
		// Price i is token i + 6, for i from 0 to 4, which reads tokens 6 to 10.
		for ( i = 0; i < 5; i ++ ) 
		{
			this.nUnitAwakPrice [ i ] = int.Parse ( sTemp [ i + 6 ] );
		}
	}
	//유닛 판매
	public void SetUnitSell ( string str )
	{
		// Six grade prices come from tokens 2 to 7, and the per-level price is the single token 8.
		int i = 0;
		int j = 0;
		int nDataNum = 0;
		int nRowNum = 0;
		
		string[] sTemp = str.Split ( '=' );
		
		nDataNum = int.Parse ( sTemp [ 0 ] );
		nRowNum = int.Parse ( sTemp [ 1 ] );
		
		this.nUnitSellGradePrice = new int[ 6 ];
		
		// The level price is read before the grade loop. Neither read depends on the other.
		this.nUnitSellLvPrice = int.Parse ( sTemp [ 8 ] );
		
		for ( i = 0; i < 6; i ++ ) 
		{
			this.nUnitSellGradePrice [ i ] = int.Parse ( sTemp [ i + 2 ] );
		}
	}
	//아이템 가격 세팅
	public void SetItemPriceData ( string str )
	{
		// Five price kinds are stored as consecutive runs of nRowNum tokens each, after the two
		// header tokens. All five arrays have length nRowNum.
		int i = 0;
		int j = 0;
		int nDataNum = 0;
		int nRowNum = 0;
		
		string[] sTemp = str.Split ( '=' );
		
		nDataNum = int.Parse ( sTemp [ 0 ] );
		nRowNum = int.Parse ( sTemp [ 1 ] );
		
		this.nItemPowerUpPrice = new int[ nRowNum ];
		this.nItemPromotionPrice = new int[ nRowNum ];
		this.nItemSellPrice = new int[ nRowNum ];
		this.nItemUnequipPrice = new int[ nRowNum ];
		this.nItemRefinePrice = new int[ nRowNum ];
		
		for ( i = 0; i < nRowNum; i ++ )
		{
			// For example, with nRowNum 6: power-up prices are tokens 2 to 7, promotion 8 to 13,
			// sell 14 to 19, unequip 20 to 25 and refine 26 to 31.
			this.nItemPowerUpPrice [ i ] = int.Parse ( sTemp [ i + 2 ] );
			this.nItemPromotionPrice [ i ] = int.Parse ( sTemp [ i + nRowNum + 2 ] );
			this.nItemSellPrice [ i ] = int.Parse ( sTemp [ i + (nRowNum * 2) + 2 ] );
			this.nItemUnequipPrice [ i ] = int.Parse ( sTemp [ i + (nRowNum * 3) + 2 ] );
			this.nItemRefinePrice [ i ] = int.Parse ( sTemp [ i + (nRowNum * 4) + 2 ] );
		}
	}
	//아이템 경치
	public void SetItemExpData ( string str )
	{
		// A row-major grid of nDataNum rows by nRowNum columns, stored right after the header.
		int i = 0;
		int j = 0;
		int nDataNum = 0;
		int nRowNum = 0;
		
		string[] sTemp = str.Split ( '=' );
		
		nDataNum = int.Parse ( sTemp [ 0 ] );
		nRowNum = int.Parse ( sTemp [ 1 ] );
		
		this.nItemExp = new int[ nDataNum, nRowNum ];
		
		for ( i = 0; i < nDataNum; i ++ )
		{
			for ( j = 0; j < nRowNum; j ++ ) 
			{
				// Cell [i, j] is token nRowNum * i + j + 2. For example, with 5 columns, cell [2,
				// 3] is token 15.
				this.nItemExp [ i, j ] = int.Parse ( sTemp [ (nRowNum * i) + j + 2 ] );
			}
		}
	}
	//아이템 인벤
	public void SetItemInvenData ( string str )
	{
		// Each tier row starts at i * nRowNum + 2, with its capacity at offset 0 and its price at
		// offset 1.
		int i = 0;
		int j = 0;
		int nDataNum = 0;
		int nRowNum = 0;
		
		string[] sTemp = str.Split ( '=' );
		
		nDataNum = int.Parse ( sTemp [ 0 ] );
		nRowNum = int.Parse ( sTemp [ 1 ] );
		
		this.nMaxItem = new int[ nDataNum ];
		this.nItemInvenPrice = new int[ nDataNum ];
		
		for ( i = 0; i < nDataNum; i ++ )
		{
			// For example, with nRowNum 2, tier 3 reads tokens 8 and 9.
			this.nMaxItem [ i ] = int.Parse ( sTemp [ i * nRowNum + 2 ] );
			this.nItemInvenPrice [ i ] = int.Parse ( sTemp [ i * nRowNum + 3 ] );
		}
	}
	//유닛 인벤
	public void SetUnitInvenData ( string str )
	{
		// Same layout as the item inventory table: a capacity and a price per tier row.
		int i = 0;
		
		int nDataNum = 0;
		int nRowNum = 0;
		
		string[] sTemp = str.Split ( '=' );
		
		nDataNum = int.Parse ( sTemp [ 0 ] );
		nRowNum = int.Parse ( sTemp [ 1 ] );
		
		this.nMaxUnit = new int[ nDataNum ];
		this.nUnitInvenPrice = new int[ nDataNum ];
		
		for ( i = 0; i < nDataNum; i ++ )
		{
			this.nMaxUnit [ i ] = int.Parse ( sTemp [ i * nRowNum + 2 ] );
			this.nUnitInvenPrice [ i ] = int.Parse ( sTemp [ i * nRowNum + 3 ] );
		}
	}
	
	//--------------------------------------------어셋번들-----------------------------------------------------
	// 어셋 번들 버전
	public void SetAssetVerArr()
	{
		// Token 0 is the server asset version. Token 1 sizes the group array, and tokens 2 to 6
		// are the bundle counts of five groups, so token 1 must be at least 5.
		nServerAssetVersion = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 0 ].ToString () );
		
		// 각각의 어셋번들 개수 설정 //
		nAssetBundleAmount = new int[ int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 1 ].ToString () ) ];
		// Group 0 gives the character bundles, 1 area, 2 UI, 3 loading and 4 banner, as copied
		// into ScLoadAsset below.
		nAssetBundleAmount[ 0 ] = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 2 ].ToString () );
		nAssetBundleAmount[ 1 ] = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 3 ].ToString () );
		nAssetBundleAmount[ 2 ] = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 4 ].ToString () );
		nAssetBundleAmount[ 3 ] = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 5 ].ToString () );
		nAssetBundleAmount[ 4 ] = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 6 ].ToString () );
		
		// ScLoadAsset receives each group's count and, on the last line, their sum. The version
		// table is then sized with one row per group and as many columns as group 0 has bundles.
		ScLoadAsset.gAsset.nMaxCharAssetNum     = nAssetBundleAmount[ 0 ];
		ScLoadAsset.gAsset.nMaxAreaAssetNum     = nAssetBundleAmount[ 1 ];
		ScLoadAsset.gAsset.nMaxUIAssetNum       = nAssetBundleAmount[ 2 ];
		ScLoadAsset.gAsset.nMaxLoadingAssetNum  = nAssetBundleAmount[ 3 ];
		ScLoadAsset.gAsset.nMaxBannerAssetNum   = nAssetBundleAmount[ 4 ];
		// For example, counts 10, 4, 3, 2 and 1 give a total of 20.
		ScLoadAsset.gAsset.nMaxAllAssetNum      = nAssetBundleAmount[ 0 ] + nAssetBundleAmount[ 1 ] + nAssetBundleAmount[ 2 ] + nAssetBundleAmount[ 3 ] + nAssetBundleAmount[ 4 ];
		
		// 어셋번들 버전 //
		nAssetBundleVersion = new int[ nAssetBundleAmount.Length , nAssetBundleAmount[ 0 ] ];
		
		// 갱신시 전체 다운로드
		if( ScClientSaveData.gSaveData.nClientSaveData [ 0, 0 ] < nServerAssetVersion )
		{
			// Runs only when the saved version at nClientSaveData[0,0] is lower than the server's.
			// Versions are read in order from token 7, with nVarTemp_ running on across groups.
			strTempVersionText = new StringBuilder ();
			int nVarTemp_ = 0;
			
			for( int l = 0; l < nAssetBundleAmount.Length ; l ++ )
			{
				for( int i = 0; i < nAssetBundleAmount[ l ] ; i ++ )
				{
					nAssetBundleVersion[ l, i ] = int.Parse ( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 7 + nVarTemp_ ].ToString () );
					
					strTempVersionText.Append ( nAssetBundleVersion[ l, i ] );
					// "=" separates versions inside a group and "/" separates groups. For example,
					// counts 2 and 1 with versions a, b and c build "a=b/c".
					if( i + 1 < nAssetBundleAmount[ l ] ) strTempVersionText.Append ( "=" );
					
					nVarTemp_++;
				}
				// No "/" is added after the last group, so the text has exactly one fewer "/" than
				// there are groups.
				if( l + 1 < nAssetBundleAmount.Length ) strTempVersionText.Append ( "/" );
			}
			
			// Tells ScLoadAsset that bundles need loading because the server version is newer.
			ScLoadAsset.gAsset.isStartLoadAsset = true;
		}
		else
		{
			// When the saved version is equal or newer, tokens 7 onward are not read.
			// ScClientSaveData.LoadAssetVersion is called and loading is marked as not needed.
			ScClientSaveData.gSaveData.LoadAssetVersion ();
			ScLoadAsset.gAsset.isStartLoadAsset = false;
		}
		
		// Prefab arrays are sized for groups 0, 2, 3 and 4. Group 1 gets no array here.
		ScLoadAsset.gAsset.pfChar      = new GameObject[ nAssetBundleAmount[ 0 ] ];
		ScLoadAsset.gAsset.pfUI        = new GameObject[ nAssetBundleAmount[ 2 ] ];
		ScLoadAsset.gAsset.pfLoading   = new GameObject[ nAssetBundleAmount[ 3 ] ];
		ScLoadAsset.gAsset.pfBanner    = new GameObject[ nAssetBundleAmount[ 4 ] ];
	}
	//--------------------------------------------어셋번들-----------------------------------------------------
	//인터넷 체크
	public void CheckInternet()
	{
		// Only a local-area connection starts ScLoadAsset.LoadAsset as a coroutine on this
		// component. A carrier data connection shows a confirm popup instead, and no connection
		// does nothing.
		switch( Application.internetReachability )
		{
			// The coroutine is owned by this object, which DontDestroyOnLoad keeps across scene
			// changes.
			case NetworkReachability.ReachableViaLocalAreaNetwork	: StartCoroutine( ScLoadAsset.gAsset.LoadAsset() );
				break;
			// Passes the LOAD_BANNER message type and 0 to the confirm popup.
			case NetworkReachability.ReachableViaCarrierDataNetwork : ScPopUpMenu.gPopUpMenu.SetConfirmPopUp( (int)ScPopUpMenu.MSG_POPUP.LOAD_BANNER, 0 );
				break;
			case NetworkReachability.NotReachable 					: 
				break;
			default													: 
				break;
		}
	}
	//유저 버전 체크
	public int CheckGameVer()
	{
		// Returns 0 when loading may go on and -1 when a popup has been shown and loading must
		// stop. Server version takes priority over the maintenance flag.
		int nReturn = 0;
		
		// 게임의 버전과 서버의 버전 비교
		string sClient = string.Empty;

		// Client_Ver is split on "." and the pieces are joined with no separator, so "1.0.1"
		// becomes "101" and then the number 101.
		string[] cltVer = Variable.Client_Ver.Split ( '.' );
		foreach ( var i in cltVer ) sClient += i; // 1.0.1 버전을 101로 바꿔서 저장
		
		// Han string 0 of the 1001 response is the server version in the same joined form.
		int n1 = int.Parse ( ScNetMgr.guNetMgr.GetNetResultHanStr () [ 0 ] ); // 서버 버전
		int n2 = int.Parse ( sClient ); // 클라 버전
		
		// Only a server number higher than the client's asks for an update. A client newer than
		// the server passes.
		if( n1 > n2 ) // 게임 다시 시작하라고 보냄
		{
			ScPopUpMenu.gPopUpMenu.SetMessagePopUp( ScLoadLanguage.gLoadLanguage.getString ( "tx_PopUp_Title_Message" ), ScLoadLanguage.gLoadLanguage.getString ( "tx_PopUp_Msg_NeedUpdate" ), (int)ScPopUpMenu.MSG_POPUP.NEED_UPDATE );
			nReturn = -1;
		}
		else if( int.Parse ( ScNetMgr.guNetMgr.GetNetResultHanStr () [ 1 ] ) > 0 ) // 점검으로 보냄
		{
			// A positive value in Han string 1 means maintenance. Han string 2 supplies the
			// message text shown in the popup.
			ScPopUpMenu.gPopUpMenu.SetMessagePopUp( ScLoadLanguage.gLoadLanguage.getString ( "tx_PopUp_Title_Message" ), ScNetMgr.guNetMgr.GetNetResultHanStr () [ 2 ], (int)ScPopUpMenu.MSG_POPUP.CHECK_SERVER );
			nReturn = -1;
		}
		// Still 0 when neither check fired.
		return nReturn;
	}
	//옵션 세팅
	public void SetOption()
	{
		//bgm 온
		if(ScClientSaveData.gSaveData.nClientSaveData[1,2]==1)ScSound.guSound.Audio[0].mute = false;
		else	ScSound.guSound.Audio[0].mute = true;
		//효과음 온
		if(ScClientSaveData.gSaveData.nClientSaveData[1,3]==1)
		{
			// The BGM check uses slot [1,2] for Audio[0], and this one uses [1,3] for effect
			// sources Audio[1] to Audio[3]. Any saved value other than 1 mutes.
			ScSound.guSound.Audio[1].mute = false;
			ScSound.guSound.Audio[2].mute = false;
			ScSound.guSound.Audio[3].mute = false;
		}
		else
		{
			ScSound.guSound.Audio[1].mute = true;
			ScSound.guSound.Audio[2].mute = true;
			ScSound.guSound.Audio[3].mute = true;
		}

		// A value of 1 in slot [1,5] keeps the screen awake. Anything else returns to the system
		// sleep setting.
		if(ScClientSaveData.gSaveData.nClientSaveData[1,5]==1)Screen.sleepTimeout = SleepTimeout.NeverSleep;
		else Screen.sleepTimeout = SleepTimeout.SystemSetting;
	}
	/// <summary>
	/// Reads the whole dungeon table, numbers included, from the Han string array of the 4001
	/// response.
	/// </summary>
	public void SetBaseDunInfoArr()
	{
		int i = 0;
		
		// Data token 0 is the dungeon count and token 1 is the number of Han entries per dungeon.
		int nDungeon = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 0 ].ToString () );
		int nExcel = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 1 ].ToString () );
		
		this.nDunArrNum = new int[ nDungeon ];										// 배열 번호
		this.nDunLv = new int[ nDungeon ];										// 레벨
		this.nDunFirstNum = new int[ nDungeon ];										// 에리어1 번호
		this.nDunSecondNum = new int[ nDungeon ];										// 에리어2 번호
		this.nDunMercenaryPrice = new int[ nDungeon ];
		this.nDunUsedFlagNumber = new int[ nDungeon ];								// 국기 1이면 사용 0이면 미사용
					
		this.nDunAssetMapType = new int[nDungeon];
					
		this.nDunEnemyID = new int[ 9, nDungeon ];										// 적 ID
		this.nDunEnemyImgNum = new int[ 9, nDungeon ];								// 적 이미지 번호
		this.nDunMercenaryID = new int[ 2, nDungeon ];								// 용병 ID
		this.nDunMercenaryImgNum = new int[ 2, nDungeon ];							// 용병 이미지 번호
		this.nDunMercenaryLV = new int[ 2, nDungeon ];								// 용병 레벨
					
		// The first six Han strings are always area names. Dungeon rows start after them at index
		// 6.
		this.strDunAreaName = new string[ 6 ];										// 에리어 이름
		this.strDunMissionName = new string[ nDungeon ];								// 미션 이름
		this.strDunMissionStroy = new string [ nDungeon ];							// 미션 스토리
		this.strDunMissionTip = new string [ nDungeon ];								// 미션 팁
		
		// Reads Han strings 0 to 5 into the six area names.
		for ( i = 0; i < 6; i ++ )
		{
			this.strDunAreaName [ i ] = ScNetMgr.guNetMgr.GetNetResultHanStr () [ i ].ToString 		();
		}
		
		for ( i = 0; i < nDungeon; i ++ )
		{
			// Dungeon i starts at Han index 6 + i * nExcel. For example, with nExcel 25, dungeon 1
			// starts at 31.
			this.nDunArrNum [ i ] = int.Parse( ScNetMgr.guNetMgr.GetNetResultHanStr () [ 6 + (i * nExcel) + 0 ].ToString () );
			this.nDunLv [ i ] = int.Parse( ScNetMgr.guNetMgr.GetNetResultHanStr () [ 6 + (i * nExcel) + 1 ].ToString () );
			this.nDunFirstNum [ i ] = int.Parse( ScNetMgr.guNetMgr.GetNetResultHanStr () [ 6 + (i * nExcel) + 2 ].ToString () );
			this.nDunSecondNum [ i ] = int.Parse( ScNetMgr.guNetMgr.GetNetResultHanStr () [ 6 + (i * nExcel) + 3 ].ToString () );
			this.nDunUsedFlagNumber [ i ] = int.Parse ( ScNetMgr.guNetMgr.GetNetResultHanStr () [ 6 + (i * nExcel) + 4 ].ToString () );
			
			this.nDunEnemyID [ 0, i ] = int.Parse( ScNetMgr.guNetMgr.GetNetResultHanStr () [ 6 + (i * nExcel) +  5 ].ToString () );
			this.nDunEnemyID [ 1, i ] = int.Parse( ScNetMgr.guNetMgr.GetNetResultHanStr () [ 6 + (i * nExcel) +  6 ].ToString () );
			this.nDunEnemyID [ 2, i ] = int.Parse( ScNetMgr.guNetMgr.GetNetResultHanStr () [ 6 + (i * nExcel) +  7 ].ToString () );
			this.nDunEnemyID [ 3, i ] = int.Parse( ScNetMgr.guNetMgr.GetNetResultHanStr () [ 6 + (i * nExcel) +  8 ].ToString () );
			this.nDunEnemyID [ 4, i ] = int.Parse( ScNetMgr.guNetMgr.GetNetResultHanStr () [ 6 + (i * nExcel) +  9 ].ToString () );
			this.nDunEnemyID [ 5, i ] = int.Parse( ScNetMgr.guNetMgr.GetNetResultHanStr () [ 6 + (i * nExcel) + 10 ].ToString () );
			this.nDunEnemyID [ 6, i ] = int.Parse( ScNetMgr.guNetMgr.GetNetResultHanStr () [ 6 + (i * nExcel) + 11 ].ToString () );
			this.nDunEnemyID [ 7, i ] = int.Parse( ScNetMgr.guNetMgr.GetNetResultHanStr () [ 6 + (i * nExcel) + 12 ].ToString () );
			this.nDunEnemyID [ 8, i ] = int.Parse( ScNetMgr.guNetMgr.GetNetResultHanStr () [ 6 + (i * nExcel) + 13 ].ToString () );
			
			this.nDunMercenaryPrice [ i ] = int.Parse( ScNetMgr.guNetMgr.GetNetResultHanStr () [ 6 + (i * nExcel) + 14 ].ToString () );
			
			// Mercenary fields alternate ID and level at offsets 15 to 18. Offsets 19 and 20 are
			// not read.
			this.nDunMercenaryID [ 0, i ] = int.Parse( ScNetMgr.guNetMgr.GetNetResultHanStr () [ 6 + (i * nExcel) + 15 ].ToString () );
			this.nDunMercenaryLV [ 0, i ] = int.Parse( ScNetMgr.guNetMgr.GetNetResultHanStr () [ 6 + (i * nExcel) + 16 ].ToString () );
			this.nDunMercenaryID [ 1, i ] = int.Parse( ScNetMgr.guNetMgr.GetNetResultHanStr () [ 6 + (i * nExcel) + 17 ].ToString () );
			this.nDunMercenaryLV [ 1, i ] = int.Parse( ScNetMgr.guNetMgr.GetNetResultHanStr () [ 6 + (i * nExcel) + 18 ].ToString () );
			
			// The map type is at offset 21, which is Han index 52 for dungeon 1 with nExcel 25.
			this.nDunAssetMapType [ i ] = int.Parse( ScNetMgr.guNetMgr.GetNetResultHanStr () [ 6 + (i * nExcel) + 21 ].ToString () );
			
			// The mission name, story and tip are the last three fields at offsets 22 to 24, so
			// nExcel must be at least 25.
			this.strDunMissionName [ i ] = ScNetMgr.guNetMgr.GetNetResultHanStr () [ 6 + (i * nExcel) + 22 ].ToString ();
			this.strDunMissionStroy [ i ] = ScNetMgr.guNetMgr.GetNetResultHanStr () [ 6 + (i * nExcel) + 23 ].ToString ();
			this.strDunMissionTip [ i ] = ScNetMgr.guNetMgr.GetNetResultHanStr () [ 6 + (i * nExcel) + 24 ].ToString ();
			
			
			// Image numbers come from GetImgNum on the character table. Any enemy or mercenary ID
			// not found in nID gets -1.
			this.nDunEnemyImgNum [ 0, i ] = GetImgNum( this.nDunEnemyID [ 0, i ] );
			this.nDunEnemyImgNum [ 1, i ] = GetImgNum( this.nDunEnemyID [ 1, i ] );
			this.nDunEnemyImgNum [ 2, i ] = GetImgNum( this.nDunEnemyID [ 2, i ] );
			this.nDunEnemyImgNum [ 3, i ] = GetImgNum( this.nDunEnemyID [ 3, i ] );
			this.nDunEnemyImgNum [ 4, i ] = GetImgNum( this.nDunEnemyID [ 4, i ] );
			this.nDunEnemyImgNum [ 5, i ] = GetImgNum( this.nDunEnemyID [ 5, i ] );
			this.nDunEnemyImgNum [ 6, i ] = GetImgNum( this.nDunEnemyID [ 6, i ] );
			this.nDunEnemyImgNum [ 7, i ] = GetImgNum( this.nDunEnemyID [ 7, i ] );
			this.nDunEnemyImgNum [ 8, i ] = GetImgNum( this.nDunEnemyID [ 8, i ] );
			
			this.nDunMercenaryImgNum [ 0, i ] = GetImgNum( this.nDunMercenaryID [ 0, i ] );
			this.nDunMercenaryImgNum [ 1, i ] = GetImgNum( this.nDunMercenaryID [ 1, i ] );
		}
	}
	/// <summary>
	/// Header: skill count and row width. Rows start at token 2 with ten integer columns. Unlike
	/// most parsers here there is no third header token.
	/// </summary>
	public void SetBaseSkillDataArr()
	{
		int i = 0;
		
		// The count sizes all ten skill arrays.
		int nSKill = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 0 ].ToString () );
		int nExcel = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 1 ].ToString () );
		
		this.nSkillID = new int[ nSKill ];											// ID
		this.nSkillCool = new int[ nSKill ];										// 연사시간
		this.nSkillMinRange = new int[ nSKill ];									// 최소 공격 범위
		this.nSkillMaxRange = new int[ nSKill ];									// 최대 공격 범위
		this.nSkillHitRange = new int[ nSKill ];									// 공격 범위
		this.nSkillPower = new int[ nSKill ];										// 공격력
		this.nSkillAngle = new int[ nSKill ];										// 발사 각도
		this.nSkillHitNum = new int[ nSKill ];										// 타겟 수
		this.nSkillData1 = new int[ nSKill ];										// 기타 데이터1
		this.nSkillData2 = new int[ nSKill ];										// 기타 데이터2
		
		for ( i = 0; i < nSKill; i ++ )
		{
			// Skill i's column k is token 2 + i * nExcel + k. For example, with nExcel 10, skill
			// 3's power is token 37.
			this.nSkillID[ i ] = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 2 + (i * nExcel)  + 0 ].ToString () );
			this.nSkillCool[ i ] = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 2 + (i * nExcel) + 1 ].ToString () );
			this.nSkillMinRange[ i ] = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 2 + (i * nExcel) + 2 ].ToString () );
			this.nSkillMaxRange[ i ] = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 2 + (i * nExcel) + 3 ].ToString () );
			this.nSkillHitRange[ i ] = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 2 + (i * nExcel) + 4 ].ToString () );
			this.nSkillPower[ i ] = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 2 + (i * nExcel) + 5 ].ToString () );
			this.nSkillAngle[ i ] = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 2 + (i * nExcel) + 6 ].ToString () );
			this.nSkillHitNum[ i ] = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 2 + (i * nExcel) + 7 ].ToString () );
			this.nSkillData1[ i ] = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 2 + (i * nExcel) + 8 ].ToString () );
			this.nSkillData2[ i ] = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 2 + (i * nExcel) + 9 ].ToString () );
		}
	}
	/// <summary>
	/// Three header tokens: unit count, tokens per unit, and Han strings per unit. Unit rows start
	/// at token 3.
	/// </summary>
	public void SetBaseCharArr()
	{
		int i = 0;
		
		// The count is kept as nMaxBaseUnitNum, the bound for GetUnitArrNum, GetImgNum and the
		// face sprite loop in SetUI.
		int nChara = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 0 ].ToString () );		// 캐릭터 총 갯수
		int nExcel = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 1 ].ToString () );		// 행
		int nHanExcel = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 2 ].ToString () );	// 한글 열
		
		this.nMaxBaseUnitNum = nChara;
		this.nID = new int[ nChara ];												// ID
		this.nImgNum = new int[ nChara ];											// 이미지 번호
		this.nModelNum = new int[ nChara ];											// 모델링 파일 번호
		this.nArrNum = new int[ nChara ];											// 배열 번호
		this.nType = new int[ nChara ];												// 유닛 형태
		this.nGrade = new int[ nChara ];											// 등급
		this.nHp = new int[ nChara ];												// 체력
		this.nAtt = new int[ nChara ];												// 공격력
		this.nDef = new int[ nChara ];												// 방어력
		this.nCriRate = new int[ nChara ];											// 치명타 확률
		this.nCriDmg = new int[ nChara ];											// 치명타 데미지
		this.nMvSpd = new int[ nChara ];											// 이동 속도
		this.nAttSpd = new int[ nChara ];											// 공격 속도
		this.nAttMinRange = new int[ nChara ];										// 최소 공격 거리
		this.nAttMaxRange = new int[ nChara ];										// 공격 거리
		this.nAttAngle = new int[ nChara ];											// 공격 각도
		this.nHitnum = new int[ nChara ];											// 타겟 수
		this.nSkillID1 = new int[ nChara ];											// 스킬 ID1
		this.nSkillID2 = new int[ nChara ];											// 스킬 ID2
		this.nSpeciality = new int[ nChara ];										// 특성
		this.nDictionary = new int[ nChara ];										// 도감
		this.nLvUpAtt = new int[ nChara ];											// 레벨업 공격력
		this.nLvUpDef = new int[ nChara ];											// 레벨업 방어력
		this.nLvUpHp = new int[ nChara ];											// 레벨업 체력
		this.fAttPointTime1 = new float[ nChara ];									// 공격 지점 시간 1
		this.fAttPointTime2 = new float[ nChara ];									// 공격 지점 시간 2
		this.fAttPointTime3 = new float[ nChara ];									// 공격 지점 시간 3
		this.fAttPointTime4 = new float[ nChara ];									// 공격 지점 시간 4
		this.fAttPointTime5 = new float[ nChara ];									// 공격 지점 시간 5
		this.strUnitName = new string[ nChara ];									// 유닛 이름
		this.strUnitTitle = new string[ nChara ];									// 유닛 명칭

		for ( i = 0; i < nChara; i ++ )
		{
			// The array number equals the row position, which GetUnitArrNum returns for a matching
			// ID.
			this.nArrNum [ i ] = i;													// 0: 배열 번호
			this.nID[ i ] = int.Parse ( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 3 + (i * nExcel) + 0 ].ToString () );				// 1: ID
			this.nGrade[ i ] = int.Parse ( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 3 + (i * nExcel) + 1 ].ToString () );				// 2: 등급
			this.nType[ i ] = int.Parse ( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 3 + (i * nExcel) + 2 ].ToString () );					// 3: 타입
			// Column 3 of each unit row is skipped. The image number is at column 4.
			this.nImgNum[ i ] = int.Parse ( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 3 + (i * nExcel) + 4 ].ToString () );				// 4: 이미지 번호
			this.nModelNum[ i ] = int.Parse ( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 3 + (i * nExcel) + 5 ].ToString () );			// 5: 모델링 파일 목록
			this.nHp[ i ] = int.Parse ( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 3 + (i * nExcel) + 6 ].ToString () );					// 6: 체력
			this.nAtt[ i ] = int.Parse ( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 3 + (i * nExcel) + 7 ].ToString () );					// 7: 공격력
			this.nDef[ i ] = int.Parse ( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 3 + (i * nExcel) + 8 ].ToString () );					// 8: 방어력
			this.nLvUpHp[ i ] = int.Parse ( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 3 + (i * nExcel) + 9 ].ToString () );				// 9: 레벨업 체력
			this.nLvUpAtt[ i ] = int.Parse ( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 3 + (i * nExcel) + 10 ].ToString () );			// 10: 레벨업 공격력
			this.nLvUpDef[ i ] = int.Parse ( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 3 + (i * nExcel) + 11 ].ToString () );			// 11: 레벨업 방어력
			this.nAttSpd[ i ] = int.Parse ( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 3 + (i * nExcel) + 12 ].ToString () );			// 12: 공격 속도
			this.nCriRate[ i ] = int.Parse ( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 3 + (i * nExcel) + 13 ].ToString () );			// 13: 치명타 확률
			this.nCriDmg[ i ] = int.Parse ( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 3 + (i * nExcel) + 14 ].ToString () );			// 14: 치명타 데미지
			this.nMvSpd[ i ] = int.Parse ( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 3 + (i * nExcel) + 15 ].ToString () );				// 15: 이동 속도
			this.nAttMinRange[ i ] = int.Parse ( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 3 + (i * nExcel) + 16 ].ToString () );		// 16: 최소 공격 거리
			this.nAttMaxRange[ i ] = int.Parse ( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 3 + (i * nExcel) + 17 ].ToString () );		// 17: 공격 거리
			this.nAttAngle[ i ] = int.Parse ( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 3 + (i * nExcel) + 18 ].ToString () );			// 18: 공격 각도
			this.nHitnum[ i ] = int.Parse ( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 3 + (i * nExcel) + 19 ].ToString () );				// 19: 타겟 수
			this.nSkillID1[ i ] = int.Parse ( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 3 + (i * nExcel) + 20 ].ToString () );			// 20: 스킬 ID1
			// Column 23 holds the second skill ID, after speciality at 21 and dictionary at 22.
			// With nExcel 24, unit 2's second skill is token 74.
			this.nSkillID2[ i ] = int.Parse ( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 3 + (i * nExcel) + 23 ].ToString () );			// 23: 스킬 ID2
			this.nSpeciality[ i ] = int.Parse ( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 3 + (i * nExcel) + 21 ].ToString () );		// 21: 특성
			this.nDictionary[ i ] = int.Parse ( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 3 + (i * nExcel) + 22 ].ToString () );		// 22: 도감
			// Each unit has nHanExcel Han strings: the title at offset 0 and the name at offset 1.
			this.strUnitTitle[ i ] = ScNetMgr.guNetMgr.GetNetResultHanStr () [ (i * nHanExcel) + 0 ].ToString ();						// 유닛 명칭
			this.strUnitName[ i ] = ScNetMgr.guNetMgr.GetNetResultHanStr () [ (i * nHanExcel) + 1 ].ToString ();						// 유닛 이름

			// The attack point times are always zero after parsing.
			this.fAttPointTime1[ i ] = 0;
			this.fAttPointTime2[ i ] = 0;
			this.fAttPointTime3[ i ] = 0;
			this.fAttPointTime4[ i ] = 0;
			this.fAttPointTime5[ i ] = 0;
		}
	}
	// 7000: data = 개수=행=한글 열=[ID=이미지=타입=등급=능력치ID1=기본1=추가1=능력치ID2=기본2=추가2]..., 한글 = [이름]...
	public void SetBaseItemArr()
	{
		// Rows start at token 3 after the three header tokens. With nExcel 10, item 1's ID is
		// token 13 and its second stat ID is token 20.
		int i = 0;
		int j = 0;
		
		// Stored as nItemRow, which bounds GetItemArrNum and the item sprite loop in SetUI.
		this.nItemRow = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 0 ].ToString () );		// 아이템 개수
		int nExcel = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 1 ].ToString () );		// 행
		int nHanExcel = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 2 ].ToString () );	// 한글 열
		
		this.nItemID = new int[ nItemRow ];										// ID
		this.nItemArrNum = new int[ nItemRow ];									// 배열 번호
		this.nItemImgNum = new int[ nItemRow ];									// 이미지 번호
		this.nItemType = new int[ nItemRow ];									// 타입 (0.무기 1.방어구 2.서포터)
		this.nItemGrade = new int[ nItemRow ];									// 등급
		this.nItemStatID = new int[ 2, nItemRow ];								// 능력치 ID
		this.nItemBaseStat = new int[ 2, nItemRow ];							// 기본 능력치
		this.nItemAddStat = new int[ 2, nItemRow ];								// 강화당 추가 능력치
		this.strItemName = new string[ nItemRow ];								// 이름
		this.strAddStatName = new string[ 2, nItemRow ];						// 능력치 이름
		
		for ( i = 0; i < nItemRow; i ++ )
		{
			// The array number equals the row position, which GetItemArrNum returns on a match.
			this.nItemArrNum [ i ] = i;																										// 배열 번호
			this.nItemID [ i ] = int.Parse ( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 3 + (i * nExcel) + 0 ].ToString () );			// 0: ID
			this.nItemImgNum [ i ] = int.Parse ( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 3 + (i * nExcel) + 1 ].ToString () );		// 1: 이미지 번호
			this.nItemType [ i ] = int.Parse ( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 3 + (i * nExcel) + 2 ].ToString () );			// 2: 타입
			this.nItemGrade [ i ] = int.Parse ( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 3 + (i * nExcel) + 3 ].ToString () );		// 3: 등급
			for ( j = 0; j < 2; j ++ )
			{
				// Stat slot j uses three columns starting at 4 + 3j: ID, base and added value.
				this.nItemStatID [ j, i ] = int.Parse ( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 3 + (i * nExcel) + 4 + (j * 3) ].ToString () );		// 4,7: 능력치 ID
				this.nItemBaseStat [ j, i ] = int.Parse ( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 3 + (i * nExcel) + 5 + (j * 3) ].ToString () );	// 5,8: 기본 능력치
				this.nItemAddStat [ j, i ] = int.Parse ( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 3 + (i * nExcel) + 6 + (j * 3) ].ToString () );	// 6,9: 추가 능력치
				// Fills the display name for this slot from its stat ID, through the ref
				// parameter.
				SetItemAddStatName ( this.nItemStatID [ j, i ], ref this.strAddStatName [ j, i ] );
			}
			this.strItemName [ i ] = ScNetMgr.guNetMgr.GetNetResultHanStr () [ (i * nHanExcel) + 0 ].ToString ();						// 이름
		}
	}
	/// <summary>
	/// Three header tokens: quest count, tokens per quest, and Han strings per quest. Quest rows
	/// start at token 3 with ten integer columns.
	/// </summary>
	public void SetBaseQuestArr()
	{
		int i = 0;
		
		this.nQuestAllDataNum = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 0 ].ToString () );
		int nRow = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 1 ].ToString () );
		int nExcel= int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 2 ].ToString () );
		// These two counts are fixed at 14 rather than read. The loop below adds one to the daily,
		// weekly or monthly count for each quest whose group number matches ScMenu.QUEST_GROUP,
		// and quests of other groups are not counted.
		this.nNormalQuestNum = 14;
		this.nPeriodQuestNum = 14;
		
		this.nQuestID = new int[ nQuestAllDataNum ];									// ID
		this.nQuestArrNum = new int[ nQuestAllDataNum ];								// 배열 번호
		this.nQuestImgNum = new int[ nQuestAllDataNum ];								// 그림 번호
		this.nQuestGroupNum = new int[ nQuestAllDataNum ];								// 그룹번호 (업적인지, 일일, 주간, 월간인지 판단 가능)					
		this.nQuestType = new int[ nQuestAllDataNum ];									// 타입
		this.nQusetStep = new int[ nQuestAllDataNum ];									// 단계
		this.nQusetTargetCnt = new int[ nQuestAllDataNum ];								// 목표수
		this.nQusetRewardID = new int[ nQuestAllDataNum ];								// 보상 아이디
		this.nQusetRewardNum = new int[ nQuestAllDataNum ];								// 보상 개수
		this.nQusetNextID = new int[ nQuestAllDataNum ];								// 다음 단계 ID
		this.strQusetName = new string[ nQuestAllDataNum ];								// 이름
		this.strQusetContent = new string[ nQuestAllDataNum ];
		
		for ( i = 0; i < nQuestAllDataNum; i ++ )
		{
			// Quest i's column k is token 3 + i * nRow + k. For example, with nRow 10, quest 2's
			// next ID is token 32.
			this.nQuestID[ i ] = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 3 + (i * nRow) + 0 ].ToString () );
			this.nQuestArrNum [ i ] = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 3 + (i * nRow) + 1 ].ToString () );
			this.nQuestImgNum[ i ] = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 3 + (i * nRow) + 2 ].ToString () );
			this.nQuestGroupNum[ i ] = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 3 + (i * nRow) + 3 ].ToString () );
			this.nQuestType[ i ] = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 3 + (i * nRow) + 4 ].ToString () );
			this.nQusetStep[ i ] = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 3 + (i * nRow) + 5 ].ToString () );
			this.nQusetTargetCnt[ i ] = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 3 + (i * nRow) + 6 ].ToString () );
			this.nQusetRewardID[ i ] = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 3 + (i * nRow) + 7 ].ToString () );
			this.nQusetRewardNum[ i ] = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 3 + (i * nRow) + 8 ].ToString () );
			this.nQusetNextID[ i ] = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr () [ 3 + (i * nRow) + 9 ].ToString () );
			this.strQusetName[ i ] = ScNetMgr.guNetMgr.GetNetResultHanStr () [ (i * nExcel) + 0 ].ToString();
			this.strQusetContent[ i ] = ScNetMgr.guNetMgr.GetNetResultHanStr () [ (i * nExcel) + 1 ].ToString();
			
			//퀘스트 개수 세기
			if(this.nQuestGroupNum[i]==(int)ScMenu.QUEST_GROUP.DAILY)	this.nDailyQuestNum++;
			else if(this.nQuestGroupNum[i]==(int)ScMenu.QUEST_GROUP.WEEKLY)	this.nWeeklyQuestNum++;
			else if(this.nQuestGroupNum[i]==(int)ScMenu.QUEST_GROUP.MONTH)	this.nMonthlyQuestNum++;
		}
	}
	//유닛 스킬 번호 받아서 배열 번호 반환
	public int GetSkillIArrNum( int nID )
	{
		// The array length is read once and the first matching position is returned. Duplicate IDs
		// resolve to the earliest row.
		for ( int i = 0, j = nUSkillID.Length; i < j; i ++ ) 
		{
			if( nID == this.nUSkillID[ i ] ) 
			{
				return i;
			}
		}
		
		// -1 means the ID is not in nUSkillID. Callers indexing with it must check first.
		return -1;
	}
	
	//퀘스트 아이디값 받아서 배열 번호 반환
	public int GetQuestArrNum( int ID )
	{
		// The search is bounded by the parsed count rather than the array length, and the first
		// match wins.
		for ( int i = 0; i < nQuestAllDataNum; i ++ )
		{
			if( ID == this.nQuestID[ i ] )
			{
				return i;
			}
		}
		// -1 for an ID not in the quest table.
		return -1;
	}
	// 장비의 능력치 이펙트, 번호 반환
	public void SetItemAddStatName( int statId, ref string str )
	{	
		// Stat IDs 11 to 16, 21 to 26, 31 and 32 each select one language key. The ref string is
		// assigned on every path.
		switch ( statId )
		{
		case 11	: str = ScLoadLanguage.gLoadLanguage.getString ( "tx_List_Att" );
			break;
		case 12	: str = ScLoadLanguage.gLoadLanguage.getString ( "tx_List_CriDmg" );
			break;
		case 13	: str = ScLoadLanguage.gLoadLanguage.getString ( "tx_List_AttSpd" );
			break;
		case 14	: str = ScLoadLanguage.gLoadLanguage.getString ( "tx_List_ExtraDmg" );
			break;
		case 15	: str = ScLoadLanguage.gLoadLanguage.getString ( "tx_List_CriRate2" );
			break;
		case 16	: str = ScLoadLanguage.gLoadLanguage.getString ( "tx_List_FriendAtt" );
			break;	  
		case 21	: str = ScLoadLanguage.gLoadLanguage.getString ( "tx_List_Def" );
			break;
		case 22	: str = ScLoadLanguage.gLoadLanguage.getString ( "tx_List_Hp" );
			break;
		case 23	: str = ScLoadLanguage.gLoadLanguage.getString ( "tx_List_Res" );
			break;
		case 24	: str = ScLoadLanguage.gLoadLanguage.getString ( "tx_List_Shd" );
			break;
		case 25	: str = ScLoadLanguage.gLoadLanguage.getString ( "tx_List_MvSpd" );
			break;
		case 26	: str = ScLoadLanguage.gLoadLanguage.getString ( "tx_List_FreindDef" );
			break;		
		case 31	: str = ScLoadLanguage.gLoadLanguage.getString ( "tx_List_DecreaseSkillCoolTime" );
			break;
		case 32	: str = ScLoadLanguage.gLoadLanguage.getString ( "tx_List_SkillDamage" );
			break;
		// Any other ID, 0 included, gets the tx_List_Null text rather than leaving the string
		// unchanged.
		default	: str = ScLoadLanguage.gLoadLanguage.getString ( "tx_List_Null" );
			break;
		}
	}
	/// <summary>
	/// Takes an int, so it overloads rather than replaces object.GetType(), which stays callable
	/// with no arguments. Types 0 to 3 map to their own keys, and everything else to
	/// tx_List_TypeComplex.
	/// </summary>
	public string GetType( int type )
	{
		switch ( type )
		{
		case 0 	: return ScLoadLanguage.gLoadLanguage.getString ( "tx_List_TypeDef" );
		case 1 	: return ScLoadLanguage.gLoadLanguage.getString ( "tx_List_TypeAtt" );
		case 2 	: return ScLoadLanguage.gLoadLanguage.getString ( "tx_List_TypeLongRange" );
		case 3 	: return ScLoadLanguage.gLoadLanguage.getString ( "tx_List_TypeSupport" );
		// Negative values and values above 3 both land here.
		default	: return ScLoadLanguage.gLoadLanguage.getString ( "tx_List_TypeComplex" );
		}
	}
	// SeqNo를 받아서 배열 번호 반환
	public int GetUnitArrNum( int nTempID )
	{
		// Returns -1 when no unit has the ID. The loop stops at the first match.
		int nTemp = -1;
		for ( int i = 0; i < this.nMaxBaseUnitNum; i ++ )
		{
			if( this.nID [ i ] == nTempID )
			{
				// Since nArrNum[i] is always i, this is the row position of the match.
				nTemp = this.nArrNum [ i ];
				break;
			}
		}
		// Holds -1 unless a match replaced it.
		return nTemp;
	}
	/// <summary>
	/// Same search as GetUnitArrNum, but returns the unit's image number. SetBaseDunInfoArr uses
	/// it, so it needs the character table loaded first.
	/// </summary>
	public int GetImgNum( int nTempID )
	{
		// -1 when the ID is not found. This becomes the image number stored for unknown dungeon
		// units.
		int nTemp = -1;
		for ( int i = 0; i < this.nMaxBaseUnitNum; i ++ )
		{
			if( this.nID [ i ] == nTempID )
			{
				nTemp = this.nImgNum [ i ];
				break;
			}
		}
		return nTemp;
	}
	// 아이템 아이디 받아서 배열 번호 반환
	public int GetItemArrNum( int tempID )	//받은 아이템 ID 값에서 0~99 배열 숫자로 변환
	{
		// The initial 0 is never returned: a match returns the array number directly.
		int nTemp = 0;
		for ( int i = 0; i < this.nItemRow; i ++ )
		{
			if( this.nItemID [ i ] == tempID )
			{
				nTemp = this.nItemArrNum [ i ];
				return nTemp;
			}
		}
		// -1 when no item has the ID.
		return -1;
	}
	public int GetRewardArrNum( int nTempID )
	{
		// The 0 start value is what comes back when no match is found. A missing ID therefore
		// returns the same result as a match at position 0, unlike the other lookups here, which
		// return -1.
		int nTemp = 0;
		for ( int i = 0; i < this.nRewardDataNum; i ++ )	//대상 캐릭터의 아이디값 좇아서 기체들의 아이디 값을 대조 (결과 : nTemp)	this.nCharaNum <-	nTemp->	i
		{
			if( this.nRewardID [ i ] == nTempID )				//받아온 기체 Num값에서 SelChar SeqNo 값과 일치하는 값이 있는지 확인
			{
				nTemp = this.nRewardArrNum [ i ];
				break;
			}
		}
		
		// The position of the first matching reward, or 0.
		return nTemp;
	}

	public int GetUnitCardOutlineNum( int n )
	{
		// Splits card values into two outline groups at 3: 0, 1 and 2 (and negatives) give 0, and
		// 3 or more gives 1. The result picks the Outline0 or Outline1 sprite.
		int nReturn;
		// For example, n = 2 gives 0 and n = 5 gives 1.
		if( n < 3 ) nReturn = 0;
		else nReturn = 1;

		return nReturn;
	}

	public string SetWordBreak( string str )
	{
		// A null argument throws on IndexOf. A string with no "(" comes back unchanged.
		int nIndex = str.IndexOf ("(");
		if( nIndex < 0 ) return str;
		// A newline goes in before the first "(" only, so "Name(Rare)(x)" becomes "Name" followed
		// by a line break and "(Rare)(x)". Assigning to the str parameter has no effect outside
		// the method.
		return str = str.Insert ( nIndex, "\n" );
	}
	
}

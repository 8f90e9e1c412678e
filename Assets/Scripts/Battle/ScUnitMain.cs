/*
 * Declares the state of a Unity MonoBehaviour and nothing else: integer button constants, a small
 * enum whose values are tied to two of those constants, and fields for cameras, units, blocks,
 * timers, skill cooldowns, scenario text and result popups. Public fields are serialized by Unity
 * and can be filled in the Inspector. Private fields start at C# defaults (0, false, null) until
 * assigned. The static guUnitMain field holds one ScUnitMain reference shared by every instance.
 * Multidimensional arrays are never serialized, whether public or private.
 */
using UnityEngine;
using UnityEngine.UI;
using EpPathFinding.cs;

public partial class ScUnitMain : MonoBehaviour
{

    /// <summary>
    /// Values 0 to 12 run without gaps through btn_Repeat, so an array indexed by all of them needs
    /// at least 13 entries; the same numbers are reused by the two later constant groups.
    /// </summary>
    public	const  int 		btn_Tactics1	= 0;
    public	const  int 		btn_Tactics2	= 1;
    public	const  int 		btn_Tactics3	= 2;
    public	const  int 		btn_GameSpeed	= 3;
    public	const  int 		btn_AutoSkill	= 4;
    public	const  int 		btn_TacticsSkill	= 5;
    public	const  int 		btn_GameStart	= 6;
    public	const	int		btn_TacticsSkip	= 7;
    public	const  int 		btn_GameStop	= 8;
    public	const  int 		btn_EnemyView	= 9;
    public	const  int 		btn_HeroView	= 10;
    public	const  int 		btn_ShowDamage	= 11;
    public	const  int 		btn_Repeat		= 12;
    /// <summary>
    /// Public arrays are serialized, so their length and contents come from the Inspector; if fewer
    /// than 13 buttons are assigned, indexing with btn_Repeat (12) throws IndexOutOfRangeException.
    /// </summary>
    public UnityEngine.UI.Button[] btn;
    public UnityEngine.UI.Button[] btnPopUpStop;
    public UnityEngine.UI.Button[] btnResult;
    /// <summary>
    /// This group skips 2 and 3: btn_MainMenu is 0, btn_GiveUp 1, btn_Set 4 and btn_Continue 5, so
    /// an array indexed by btn_Continue needs at least 6 entries even though only four constants
    /// are named.
    /// </summary>
    public	const  int 		btn_MainMenu	= 0;
    public	const	int 		btn_GiveUp		= 1;
    public	const  int 		btn_Set			= 4;
    public	const  int 		btn_Continue	= 5;
    /// <summary>
    /// btn_Main through btn_NextBattle are 0 to 3, overlapping both groups above; btn_Main,
    /// btn_MainMenu and btn_Tactics1 are all 0, so each constant only has meaning with the array it
    /// is used on.
    /// </summary>
    public	const  int 		btn_Main		= 0;
    public	const  int 		btn_BattleSelect	= 1;
    public	const  int 		btn_ReGame		= 2;
    public	const  int 		btn_NextBattle	= 3;
	// 웨이브 상태(100: 전투 중, 100 초과: 결과)와 그 상태에서 쓰는 버튼 번호
	public enum ProcWaveState
	{
		eBattle_Ready_Action		= 1,				// 전투 시작 연출 중
		/// <summary>
		/// The value is taken from btn_GameStop, so it is 8 and follows that constant; editing
		/// btn_GameStop silently changes this member and every int compared against it.
		/// </summary>
		eBattleUIBtn_State_Exit		= btn_GameStop,		// EventBattleUIBtn: 일시정지 메뉴 열기
		/// <summary>
		/// Bound to btn_Continue in the same way, so it equals 5; the members are 1, 8 and 5, and
		/// they stay distinct only while those two constants keep values different from 1 and from
		/// each other.
		/// </summary>
		ePause_State_PauseMenuClose	= btn_Continue,		// EventPauseBtn: 일시정지 메뉴 닫기
	}
    //사람 고르기
    UnityEngine.UI.Button[] _btnHeroSelect;
    UnityEngine.UI.Image[] _imgHeroSelect;
    GameObject[] _SelectHeroEff;
    GameObject _objHeroSelectUI;
    GameObject[] _objHeroSelect;
    int _nSelectHero;
    int _nStateHeroMoveSel;
    public bool _isReadyGo;
    public bool isHeroView;
    public bool isEnemyView;
    private bool _isBattleResult;

    /// <summary>
    /// These three public floats are serialized, so they start from whatever the Inspector holds (0
    /// on a new component), not from a value set in code here.
    /// </summary>
    public float fBattleDeltaTime;
    public float fBattleSpeed;
    public float fPassDeltaTime;
    int _nMoveLayer;
    Vector3 _vTempCameraPos;
    Vector3 _vTargetCameraPos = Vector3.zero;
    Vector3 _vBulletTargetPos;

    int _nAllEnemyCount;
    int _nAllFriendCount;
    int _nSupporterStartNum;
    int _nAllUnitCount;

    int _nCameraCount;

    int _nAllBlockCount;

    int _nSkillEnableCnt; // 사용가능유닛수 확인용

    int _nMathBlockCount;
    /// <summary>
    /// A rectangular two-dimensional Vector2 array; it is null until allocated, and its bounds are
    /// fixed when it is created.
    /// </summary>
    Vector2[,] _nMathBlockXY;

    int _nBlockArrayAmount;

    int _nDefMap;

    bool _isProcUnit;
    bool _isGamePlay;
    bool _isGameStart;
    bool _isBossOn;
    bool _isScenario;
    bool _isUserLvUp;

    bool _isCameraMove;
    int _nCameraState;//	0: 적,	1: 아군
    bool _isUserCard;

    /// <summary>
    /// Held as a plain int, so comparing it with ProcWaveState members needs a cast, for example
    /// (int)ProcWaveState.eBattle_Ready_Action, which is 1.
    /// </summary>
    int _nProcWaveState;
    int _nCntLine;
    int _nLastEnemyIndex;
    int _nLastFriendIndex;

    int _nProcResultState;
    int _nResultMin;
    int _nResultMax;
    int _nUnitMax;

    bool _nisResultWin;

    int _nEnemyLiveCount;
    int _nFriendLiveCount;

    int _nTutorialState;

    int _nProcBlockState;

    int _nNowWaveNum; //현재 진행중인 웨이브 넘버
    int _nMaxWaveNum; //현재 맵에 설치된 웨이브 수
    int _nTacticsNum; // 웨이브 전술 넘버
    int _nNowWaveEnemyNum; //현재 진행하고 있는 웨이브의 몬스터 총합
    int _nNowWaveDeadNum; //현재 진행중인 웨이브에서 죽은 몬스터 수
    int _nNowFriendLiveNum; //현재 진행하고 있는 웨이브의 유저 전력 수
    int _nKillNum; //현재까지 킬그룹의 유닛을 몇마리 죽였는지 확인한다.
    int _nNowFriendTacticsFinishNum; //현재 유저 전력 전황의 목표치

    int _nGridMaxNumX;
    int _nGridMaxNumY;

    bool _isWaveStart; //웨이브가 시작했는지 알려준다. 

    int _nIsPlaySpeed; //게임 스피드 상태 체크 용 
    bool _isReturnCamera; // 적 뷰로 카메라가 돌아감. 끝나면 자동 전투 시작
    bool _isResult;

    int _nUserSkillCntSpeed;
    int _nAutoSkillActivate; //자동스킬 활성화
    int _nSkillIndex;
    int _nBoseKill;
    int _nCash;
    int _nFlyUnitNum;

    float _fCameraZoomInSpeed;
    float _fTimeDeltaTime;
    /// <summary>
    /// Array fields in this class have no initializer, so each is null until allocated, and reading
    /// an element before that throws NullReferenceException.
    /// </summary>
    int[] _nUserSkillCoolUICnt;
    int[] _nUserSkillCoolTime;
    int[] _nSerchTargetIndex;
    float[] _fSerchTargetRange;

    int[] _nDeathMatchTeamCount;
    int[] _nDeathMatchRanking;

    int[] _nTeamFriendNum;
    int[] _nTeamBaseUnitNum;
    string[] _strPvpName;
    public string strGameTime;
    public float fPlayTime;

    int[] _nFlyUnit;

    /// <summary>
    /// Two-dimensional arrays like this one are rectangular: every row has the same length, taken
    /// from the bounds given when the array is created.
    /// </summary>
    int[,] _nLeaderUnit;

    public GameObject pfTestCube;
    /// <summary>
    /// Public, but a multidimensional array, which Unity does not serialize, so it never shows in
    /// the Inspector and stays null until set in code.
    /// </summary>
    public GameObject[,] objArrTestCube;

    public GameObject pfRegCircle;
    public GameObject pfTouchPoint;
    public GameObject objRegCircle;
    public GameObject objTouchPoint;

    public GameObject objSkillCircle2;
    public GameObject objSkillCircle3;

    public GameObject pfSAttBGLine;
    public GameObject pfSAttMagicCircle;
    public GameObject[] objSAttMagicCircle;

    public GameObject pfFriendCircle;
    public GameObject pfEnemyCircle;

    public float fRegCircle;
    Vector3 v3DragMoveStartPos;
    public int nDragMoveStep;

    Vector3[] _vFriendTacticsPos;
    Vector3[] _vMoveTargetPos;

    Vector3[] _vBlockTacticsPos;
    Vector2[,] _vTacticsPosAll;

    Transform[] _objTacticsCard;

    bool _isDoneReadyGo;

    /// <summary>
    /// RaycastHit is a struct, so this field holds its own copy of the hit data and keeps the last
    /// written values until overwritten.
    /// </summary>
    RaycastHit _hitInfo;

    GameObject _pfExclamationMark;
    GameObject _objBattleFieldAlarm;

    bool _isBattleFieldUnitLoadReady;

    int nBattleFieldDataRow;
    int nBattleFieldDataColumn;
    int nBattleFieldGroupMemberNum;

    int nBattleFieldProtectUnitID;
    int nBattleFieldProtectUnitLv;
    int nBattleFieldProtectUnitPowerUp;

    /// <summary>
    /// These four tables are allocated separately, so nothing ties their bounds together; reading
    /// the same [row, column] from each relies on them having equal dimensions.
    /// </summary>
    int[,] nBattleFieldEnemyGroup;
    int[,] nBattleFieldEnemyLv;
    int[,] nBattleFieldEnemyPowerUp;
    int[,] nBattleFieldEnemyDeploy;
    int[] nBattleFieldEnemyDeployType;

    Vector3 _vBattleFieldCameraPos;
    Vector3 _vBattleFieldCenterPos;
    Quaternion _qBattleFieldCameraQuaternion;

    GameObject _objBattleFieldEnemyTacticsBoard;
    GameObject[] _objBattleFieldEnemyTacticsCard;
    string[] _strBattleFieldEnemyTacticsTypePos;
    Vector3[] _vBattleFieldSpawnPos;
    Vector3[] _vBattleFieldSpawnAlarmPos;

    int[] _nBattleFieldUnitGroupStartIndex;

    int _nNowBattleFieldUnitGroup;

    // BattleField UI 관련 //
    GameObject _BattleFieldUI;
    GameObject _BattleFieldWaveInfo;
    GameObject _BattleFieldHpUI;
    GameObject _BattleFieldBreakInUI;
    UnityEngine.UI.Image _imgBattlelFieldHp;
    /// <summary>
    /// Max and current values are both ints, so a ratio computed as int divided by int truncates:
    /// 30/40 gives 0, and a float cast is needed to get 0.75.
    /// </summary>
    int _nBattleFieldMaxHp;
    int _nBattleFieldNowHp;
    UnityEngine.UI.Text _tx_BattleFieldHp;
    UnityEngine.UI.Text _tx_BattleFieldHpShadow;
    UnityEngine.UI.Text _tx_BattleFieldWaveNum;

    bool _isBattleField;
    int _nBattleFieldRating;

    GameObject _BattleFieldResultPopUp;
    GameObject _BattleFieldPopUp;
    GameObject _BattleFieldRewardGroup;
    GameObject _BattleFieldBtnGroup;
    GameObject _BattleFieldTextGroup;
    GameObject _BattleFieldStarGroup;
    GameObject[] _BattleFieldStar;

    UnityEngine.UI.Button _btnBattleFieldAgain;
    UnityEngine.UI.Button _btnBattleFieldMainMenu;
    UnityEngine.UI.Button _btnBattleFieldConfirm;

    Sprite[] _spBattleFieldWaveNum;

    Sprite[] _spBattleFieldStar;
    

    GameObject _pfBattleTacticsBoard;
    GameObject _objBattleTacticsBoard;
    GameObject _objMoveBattleUI;
    GameObject _objFixedBattleUI;
    GameObject _objResultPopUp;
    /// <summary>
    /// Unlike the private _objResultPopUp above, this one is public and serialized, so it can be
    /// assigned in the Inspector.
    /// </summary>
    public GameObject _objResultPopUp2;
    GameObject _objUnitSkillUI;
    GameObject _objResultRank;
    GameObject _objResultUserLvUp;
    GameObject _PopUpStop;

    GameObject _tempStartCard;

    GameObject _MainCamera;

    GameObject _objSkiilFocusEff;
    GameObject _objSkillName;
    UnityEngine.UI.Text _txSkillName;
    GameObject _objRepeat;

    GameObject _btnTactics;
    GameObject _btnGameStart;
    GameObject _btnTacticsSkill;
    GameObject _btnEnemyView;
    GameObject _btnHeroView;
    GameObject _btnShowDamage;

    GameObject _btnGameSpeedActivateEff;
    GameObject _btnAutoSkillActivateEff;
    GameObject _btnHeroViewActivateEff;
    GameObject _btnTacticsSkipActivateEff;
    GameObject _btnEnemyViewActivateEff;
    GameObject _btnShowDamageActivateEff;

    GameObject[] _objUnitSkill;
    UnityEngine.UI.Button[] _btnUnitSkill;
    UnityEngine.UI.Button _btnNextBattle;


    GameObject _pfHpbar;
    GameObject _pfMoveDir;
    GameObject _pfBlankObj;
    public GameObject _pfDamage;
    public GameObject _pfDamageBlock;
    /// <summary>
    /// Prefab arrays are public and serialized; their lengths are set in the Inspector and are not
    /// checked here.
    /// </summary>
    public GameObject[] _pfHit;
    public GameObject[] _pfEff;
    public GameObject[] _pfNormalAttEffect;
    public GameObject[] _pfBulletEffect;
    public GameObject[] _pfBuffEffect;
    public GameObject[] _pfSkillCast;

    Sprite[] _spResult;
    /// <summary>
    /// Private two-dimensional sprite table; it is neither serialized nor shown in the Inspector,
    /// so it has to be built in code before use.
    /// </summary>
    Sprite[,] _spRank;
    ScUnit[] _uUnit;
    ScBlock[] _uBlock;
    /// <summary>
    /// Written with its full namespace even though EpPathFinding.cs is imported above; Unity
    /// serializes it only if JumpGo is a type Unity can serialize.
    /// </summary>
    public EpPathFinding.cs.JumpGo objJumpGo;

    /// <summary>
    /// A static field belongs to the type rather than to one component, so every ScUnitMain sees
    /// this single reference, and Unity does not serialize it.
    /// </summary>
    public static ScUnitMain guUnitMain;

    public Sprite _spMissDamageYellow;
    public Sprite _spMissDamageRed;
    public Sprite _spCriDamageYellow;
    public Sprite _spCriDamageRed;
    /// <summary>
    /// Four public sprite arrays; each gets its element count from the Inspector, and the counts
    /// may differ from one another.
    /// </summary>
    public Sprite[] _spDamageNumRed;
    public Sprite[] _spDamageNumWhite;
    public Sprite[] _spDamageNumYellow;
    public Sprite[] _spDamageNumGreen;

    Sprite[] _spLeader;
    Sprite _spSupporterLeader;
    Sprite _spFriendHP;
    Sprite _spRepeatMission;
    Sprite _spRepeatLabyrinth;

    /// <summary>
    /// Public, but as multidimensional arrays neither this nor strTemp is serialized by Unity, so
    /// both are null until built in code.
    /// </summary>
    public int[,] aScenarioArray;
    public string[,] strTemp;
    GameObject _objScenarioUI;
    GameObject _objEffectGroup;
    GameObject _objScenarioNameLeft;
    GameObject _objScenarioNameRight;
    GameObject _objScenarioCharaLeft;
    GameObject _objScenarioCharaRight;
    GameObject _objScenarioLines;
    GameObject _objTouchSign;
    GameObject _objScreenEffect;

    GameObject _objSkip;
    UnityEngine.UI.Button _btnSkipScript;
    UnityEngine.UI.Text _txNameLeft;
    UnityEngine.UI.Text _txNameRight;
    UnityEngine.UI.Text _txScenarioLines;
    UnityEngine.UI.Image _imgCharaLeft;
    UnityEngine.UI.Image _imgCharaRight;
    UnityEngine.UI.Image _imgScreenEffectBG;
    UnityEngine.UI.Image _imgScreenEffect;

    Sprite[] _spCharaImage;

    int _nTotalLines;
    int _nScenarioID;
    bool _isPrintLine;
    public bool isEffectPlay;


    /// <summary>
    /// Unit skill timing is held in three parallel float tables; because they are separate arrays,
    /// they must be allocated with matching bounds to be indexed together.
    /// </summary>
    float[,] _fUnitSkillCoolTime;//스킬 재사용시간

    float[,] _fUnitSkillMaxTime;
    float[,] _fUnitSkillNowTime;
    /// <summary>
    /// The troop skill keeps the same three kinds of timing value as single floats instead of
    /// tables.
    /// </summary>
    float _fTroopSkillCoolTime;//스킬 재사용시간
    float _fTroopSkillMaxTime;
    float _fTroopSkillNowTime;

    UnityEngine.UI.Image[] _imgUnitSkillCoolTime;
    UnityEngine.UI.Image _imgTroopSkillCoolTime;

    /// <summary>
    /// Three public ints serialized by Unity; their start values come from the Inspector, 0 on a
    /// new component.
    /// </summary>
    public int nSummonUnitStartNum;
    public int nSummonUnitEndNum;
    public int nSummonUnitNowNum;

    // Arena Result
    GameObject _ArenaResultPopUp;
    GameObject _ArenaResult1;
    GameObject _ArenaResult2;
    GameObject _ResultTacticsBoard;
    GameObject _UnitListContents;
    GameObject _UnitListScroll;
    GameObject _ResultInfo;
    GameObject _StreakBonus;
    GameObject _objImg_StreakMedal;
    GameObject[] _ResultTacticsArr;
    GameObject[] _objImg_MyTacticsArr_Rating;
    GameObject _pfResultList;
    GameObject[] _ResultUnitList;
    GameObject _objTacticsBoard;
    GameObject _objTopInfo;
    GameObject _objUnitList;
    GameObject _objBtnGroup;
    GameObject _objStreak;
    GameObject _objRewardGroup;
    GameObject _objAttPoint;
    GameObject _objReward;

    UnityEngine.UI.Button _btn_Opp;
    UnityEngine.UI.Button _btn_MainMenu;
    UnityEngine.UI.Button _btn_Confirm;

    UnityEngine.UI.Text _tx_AttPoint1;
    UnityEngine.UI.Text _tx_AttMedalNum1;
    UnityEngine.UI.Text _tx_StreakMedalNum1;
    UnityEngine.UI.Text _tx_AttPoint2;
    UnityEngine.UI.Text _tx_AttMedalNum2;
    UnityEngine.UI.Text _tx_Streak2;
    UnityEngine.UI.Text _tx_StreakMedalNum2;
    UnityEngine.UI.Text[] _tx_ResultUnitListHpPercent;
    UnityEngine.UI.Text[] _tx_ResultUnitListKillPoint;
    UnityEngine.UI.Text[] _tx_ResultUnitListGetMedalNum;

    UnityEngine.UI.Image _img_AttMedal;
    UnityEngine.UI.Image[] _img_MyTacticsArr_Outline;
    UnityEngine.UI.Image[] _img_MyTacticsArr_Face;
    UnityEngine.UI.Image[] _img_ResultUnitListFace;
    UnityEngine.UI.Image[] _img_ResultUnitListRating;
    UnityEngine.UI.Image _imgResultText;
    UnityEngine.UI.Image[] _imgStreakNum;
    UnityEngine.UI.Image _imgStreak;
    Sprite[] _spArrRating;
    Sprite[] _spLight;
    Sprite[] _spResultText;
    Sprite[,] _spStreakNum;
    Sprite[] _spStreakText;


    /// <summary>
    /// Per-unit result values sit in parallel arrays of different element types, so an index has to
    /// refer to the same unit in each of them.
    /// </summary>
    float[] _fUnitListHpPercent;
    int[] _nUnitListHpPoint;
    int[] _nUnitListKillPoint;
    int[] _nUnitListGetMedalNum;
    int _nUnitListGetAllMedalNum;
    int _nGetPoint;
    int _nGetMedalNum;
    int _nNowStreak;
    int _nStreakBonus;
    bool _isStreak;
    bool _isArenaDataSet;

    GameObject _ArenaInfo;
    GameObject _ArenaInfoUser;
    GameObject _ArenaInfoOpponent;
    UnityEngine.UI.Image _imgArenaInfoUserFace;
    UnityEngine.UI.Image _imgArenaInfoOpponentFace;
    UnityEngine.UI.Text _txArenaInfoUserName;
    UnityEngine.UI.Text _txArenaInfoOpponentname;

    // Labyrinth Result
    GameObject _LabyrinthResultPopUp;
    GameObject _LabyrinthFloor;
    GameObject _LabyrinthRewardPopUp;
GameObject _LabyrinthBtnGroup;

    UnityEngine.UI.Image _imgLabyrinthReward;
    UnityEngine.UI.Text _txLabyrinthFloorNum;
    UnityEngine.UI.Text _txLabyrinthRewardAmount;
    
    UnityEngine.UI.Button _btnLabyrinthAgain;
    UnityEngine.UI.Button _btnLabyrinthMainMenu;
    UnityEngine.UI.Button _btnLabyrinthConfirm;
    UnityEngine.UI.Button _btnLabyrinthNextFloor;

    GameObject _LabyrinthFloorNum;
    GameObject _objimgLabyrinthUnderGround;

    UnityEngine.UI.Image _imgLabyrinthFloor0;
    UnityEngine.UI.Image _imgLabyrinthFloor1;
    UnityEngine.UI.Image _imgLabyrinthFloor2;

    // Timer
    GameObject _Timer;
    UnityEngine.UI.Image _imgMinute0;
    UnityEngine.UI.Image _imgMinute1;
    UnityEngine.UI.Image _imgSecond0;
    UnityEngine.UI.Image _imgSecond1;

    int _nTotalSeconds; //총 시간, 매 프레임마다 갱신하고 바로 밑에 있는 계산법으로 시간을 계산함.
    int _nMinutes; //분
    int _nSeconds; //초
    int _nMinuteNum0;
    int _nMinuteNum1;
    int _nSecondNum0;
    int _nSecondNum1;

    /// <summary>
    /// A float beside the int time counters, so it can hold fractional seconds that those int
    /// fields cannot.
    /// </summary>
    float _fSeconds;

    Sprite[] _spTimerNum;

    bool _isTimeOver;

    // Boss HP
    GameObject _BossUI;
    GameObject _BossHp;
    UnityEngine.UI.Image _imgBossHpAni;
    UnityEngine.UI.Image _imgBossHp;
    UnityEngine.UI.Text _txBossHp;

    // Boss Stage
    GameObject _StageNum;
    UnityEngine.UI.Image _img_FirstNum;
    UnityEngine.UI.Image _img_SecondNum;


    // Result
    GameObject _BattleResult;
    //Win
    GameObject _ResultWin;
    GameObject _ResultBackLight;
    GameObject _ResultLaurel;
    GameObject _ResultFlag;
    GameObject _objResultTextWin;
    GameObject[] _ResultTextWin;
    Sprite[] _spResultFlag;
    Sprite[] _spResultLaurel;
    /// <summary>
    /// Rectangular sprite table, private and therefore unserialized, like _spRank and _spStreakNum.
    /// </summary>
    Sprite[,] _spResultTextWin;
    //Lose
    GameObject _ResultLose;
    GameObject _ResultBlood;
    GameObject _ResultSword;
    GameObject _ResultWhiteFlag;
    GameObject _objResultTextLose;
    GameObject[] _ResultTextLose;
    Sprite[] _ResultspSword;
    Sprite[] _ResultspWhiteFlag;
    GameObject _objHotTime;
    bool _isResultAniPlay;
    
    int[] _tempX;
    int[] _tempY;
    /// <summary>
    /// nTemp here and ntemp below differ only in letter case; C# names are case-sensitive, so they
    /// are two separate fields with separate values.
    /// </summary>
    int nTemp;

    Vector3 _CameraLookPos;

    
    int ntemp;

    /// <summary>
    /// Plain ints, so any frame-rate figure stored here is whole frames per second with no
    /// fraction.
    /// </summary>
    int testFPS;
    int tempFps;
}

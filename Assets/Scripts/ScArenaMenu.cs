/*
 * Drives the arena screens: the ranking and record panel, and the pre-battle screen that shows
 * your tactic board, five opponents and the chosen opponent's board. Start must run first. It
 * caches UI objects from the hierarchy, creates the rank rows, opponent rows and block pool from
 * prefabs, and wires button listeners. SetArenaStart then draws your chosen tactic. On its first
 * run it asks the server for opponents and fills the list through SetOpponentList. Later clicks go
 * through EventBtn and EventOppBtn, which redraw the boards from the shared per-opponent arrays
 * and _nTacticsNum.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ScArenaMenu : MonoBehaviour
{
	#region Button
	/// <summary>
	/// Indices into _btn, which is sized 13. Slots 1, 3 and 5 are never filled, so only these ten
	/// constants may be used with it.
	/// </summary>
	private const int btn_RankAtt = 0;
	private const int btn_RecordAtt = 2;
	private const int btn_RewardList = 4;
	private const int btn_Select = 6;
	private const int btn_Tactics1 = 7;
	private const int btn_Tactics2 = 8;
	private const int btn_TacticsMgr = 9;
	private const int btn_BattleStart = 10;
	private const int btn_PointInfo = 11;
	private const int btn_TestMe = 12;
	#endregion
	#region GameObject
	private GameObject _ArenaMenuUI;

	private GameObject _ArenaRank;
	private GameObject _ArenaRecord;

	private GameObject _RankScroll;
	private GameObject _ContentAtt;
	private GameObject _RecordAtt;
	private GameObject[] _RankAtt;

	private GameObject _pfRankList;

	private GameObject _objBtnAttRankSelect;
	private GameObject _objBtnDefRankSelect;
	private GameObject _objBtnAttRecordSelect;
	private GameObject _objBtnDefRecordSelect;

	private GameObject _ArenaStartUI;

	private GameObject _MyTacticsBoard;
	private GameObject _OppTacticsBoard;

	private GameObject _OppListContents;
	private GameObject[] _MyTacticsArr;
	private GameObject[] _OppTacticsArr;
	private GameObject[] _OppList;
	private GameObject _pfOpponent;
	private GameObject[] _objOppImgSelect;
	private GameObject[] _objOppSelect;
	private GameObject[] _objOppClear;
	private GameObject[] _objBloackArr;
	private GameObject _pfBlock;
	private GameObject[] _objBtnTacticSelect;


	#endregion

	#region Var
	/// <summary>
	/// Set by SetMyTacticsArrImg when at least one unit sits on the current tactic board.
	/// CheckBattleStart refuses to start while it is false.
	/// </summary>
	private bool _isCanBattleStart = false;
	/// <summary>
	/// Set once by CheckVeil. From then on SetOppSelect stops redrawing the opponent board.
	/// </summary>
	private bool _isVeil = false;

	/// <summary>
	/// Raised when the player leaves for the tactics manager, so other menus can tell that the
	/// arena start screen must be rebuilt on return.
	/// </summary>
	public bool isSetArenaStart = false;

	/// <summary>
	/// Opponent data filled by SetOpponentList. Each array has five entries indexed by display row,
	/// not by server record order.
	/// </summary>
	private int[] _nOppSeq;
	private string[] _strOppID;
	private int[] _nOppAttPoint;
	private int[] _nOppLeader1;
	private int[] _nOppLeader2;
	private int[] _nOppLeader3;
	private int[] _nOppBlockFormation;
	private int[,] _nOppTacticsX;
	private int[,] _nOppTacticsZ;

	/// <summary>
	/// Keeps SetArenaStart from requesting and rebuilding the opponent list more than once per
	/// instance.
	/// </summary>
	private bool _isSetOppList = false;

	/// <summary>
	/// The selected tactic, 0 or 1. It indexes the first dimension of the user's team and position
	/// tables and _objBtnTacticSelect.
	/// </summary>
	private int _nTacticsNum = 0;
	#endregion

	#region Image
	private Image[] _img_MyTacticsArr_Outline;
	private Image[] _img_MyTacticsArr_Face;

	private Image[] _img_OppTacticsArr_Outline;
	private Image[] _img_OppTacticsArr_Face;
	#endregion
	#region Sprite
	private Sprite[] _spRankNum;
	#endregion
	#region Botton
	private Button[] _btn;
	private Button[] _btnAttVisit;
	private Button[] _btnOppSelect;
	private Button[] _btnOppClear;
	#endregion
	#region Text
	private Text _txAttDefPoint;
	private Text _txAttDefRankNow;
	private Text _txAttDefRankNowPercent;
	private Text _txWarmUp;
	private Text _txAttDefScore;
	private Text _txStreakSituation;
	private Text _txDefSuccessReward;
	private Text _txCountDown;
	#endregion

	public static ScArenaMenu gArenaMenu;

	void Start()
	{
		// The static instance is set before anything else, so other scripts can reach this menu
		// once Start has run.
		gArenaMenu = this;
		_btn = new Button[13];
		_spRankNum = new Sprite[10];
		// Rank rows and their visit buttons are sized from game data, not fixed, so the list
		// length follows nArenaAttRankArrSize.
		_RankAtt = new GameObject[ScGData.gData.nArenaAttRankArrSize];
		_btnAttVisit = new Button[ScGData.gData.nArenaAttRankArrSize];
		_OppList = new GameObject[5];
		_objOppImgSelect = new GameObject[5];
		_objOppSelect = new GameObject[5];
		_objOppClear = new GameObject[5];
		_btnOppSelect = new Button[5];
		_btnOppClear = new Button[5];
		_MyTacticsArr = new GameObject[ScGData.POSCOUNT];
		_OppTacticsArr = new GameObject[ScGData.POSCOUNT];
		_img_MyTacticsArr_Outline = new Image[ScGData.POSCOUNT];
		_img_MyTacticsArr_Face = new Image[ScGData.POSCOUNT];
		_img_OppTacticsArr_Outline = new Image[ScGData.POSCOUNT];
		_img_OppTacticsArr_Face = new Image[ScGData.POSCOUNT];
		_objBtnTacticSelect = new GameObject[2];
		_isSetOppList = false;
		_ArenaMenuUI = ScMainMenu.gMainMenu.ArenaMenu.transform.FindChild("ArenaMenu UI").gameObject;
		_ArenaRank = _ArenaMenuUI.transform.FindChild("ArenaRank").gameObject;
		_ArenaRecord = _ArenaMenuUI.transform.FindChild("ArenaRecord").gameObject;
		_RankScroll = _ArenaRank.transform.FindChild("RankScroll").gameObject;
		_ContentAtt = _RankScroll.transform.FindChild("ContentAtt").gameObject;
		_RecordAtt = _ArenaRecord.transform.FindChild("RecordAtt").gameObject;

		// Prefabs are loaded from Resources by path. A missing asset yields null, and the
		// Instantiate calls below would then fail.
		_pfRankList = Resources.Load("Prefebs/SnMenu/"+"pfArenaRank") as GameObject;

		_ArenaStartUI = ScMainMenu.gMainMenu.ArenaStart.transform.FindChild("ArenaStart UI").gameObject;
		_MyTacticsBoard = _ArenaStartUI.transform.FindChild("TacticsInfo/MyTacticsBoard").gameObject;
		_OppTacticsBoard = _ArenaStartUI.transform.FindChild("TacticsInfo/OpponentTacticsBoard").gameObject;
		_OppListContents = _ArenaStartUI.transform.FindChild("OpponentList/OpponentListScroll/Contents").gameObject;

		_pfOpponent = Resources.Load("Prefebs/SnMenu/"+"pfArenaOpponent") as GameObject;

		_objBtnTacticSelect[0] = _ArenaStartUI.transform.FindChild("TacticsInfo/btn_Tactics1_Select").gameObject;
		_objBtnTacticSelect[1] = _ArenaStartUI.transform.FindChild("TacticsInfo/btn_Tactics2_Select").gameObject;

		// Ten rank-number sprites, Img_BG_Rank0 to Img_BG_Rank9. SetArenaRank uses them by rank
		// row index.
		for(int i = 0; i < 10; i++)
		{
			_spRankNum[i] = Resources.Load("Images/ArenaMenuUI/" + "Img_BG_Rank"+i, typeof(Sprite)) as Sprite;
		}

		for(int i = 0; i < ScGData.gData.nArenaAttRankArrSize; i++)
		{
			_RankAtt[i] = (GameObject)Instantiate(_pfRankList);
			_RankAtt[i].transform.SetParent(_ContentAtt.transform);
			_RankAtt[i].transform.localScale = Vector3.one;
			_RankAtt[i].transform.localPosition = Vector3.zero;
			_RankAtt[i].name = "RANK" + i;

			_btnAttVisit[i] = _RankAtt[i].transform.FindChild("btn_Visit").GetComponent<Button>();
			// Copying i into a fresh local gives each lambda its own index. Capturing i directly
			// would leave every button using the loop's final value. The user ID is read from game
			// data when the button is clicked, not when the listener is added.
			int n = i;
			_btnAttVisit[n].onClick.AddListener(() => { StartCoroutine(ScFriendMenu.gFriendMenu.Visit(n, ScGData.gData.strArenaAttRankUserID[n])); });
		}

		for(int i = 0; i < 5; i++)
		{
			_OppList[i] = (GameObject)Instantiate(_pfOpponent);
			_OppList[i].transform.SetParent(_OppListContents.transform);
			_OppList[i].transform.localScale = Vector3.one;
			_OppList[i].transform.localPosition = Vector3.zero;
			_OppList[i].name = "Opp" + i;
			// Opponent rows stay hidden until SetOpponentList fills them with data.
			_OppList[i].SetActive(false);
			_objOppImgSelect[i] = _OppList[i].transform.FindChild("img_BG_Select").gameObject;
			_objOppSelect[i] = _OppList[i].transform.FindChild("btn_Select").gameObject;
			_objOppClear[i] = _OppList[i].transform.FindChild("btn_Clear").gameObject;

			_btnOppSelect[i] = _objOppSelect[i].GetComponent<Button>();
			_btnOppClear[i] = _objOppClear[i].GetComponent<Button>();

			int n = i;
			_btnOppSelect[n].onClick.AddListener(() => { EventOppBtn("btn_Select",n); });
			_btnOppClear[n].onClick.AddListener(() => { EventOppBtn("btn_Clear",n); });
		}

		for(int i = 0; i < ScGData.POSCOUNT; i++)
		{
			// Board cells are named by column and row digits. For example, i = 3 gives k = 3, j =
			// 0 and the path "img_Space30/u3". Each unit object is looked up under its starting
			// cell and later reparented to the cell its tactic names.
			int k = i % 9;
			int j = i / 9;
			string btnname = "img_Space"+k.ToString()+j.ToString()+"/u"+i.ToString();
			_MyTacticsArr[i] = _MyTacticsBoard.transform.FindChild(btnname).gameObject;
			_img_MyTacticsArr_Outline[i] = _MyTacticsArr[i].transform.FindChild("img_Outline").GetComponent<Image>();
			_img_MyTacticsArr_Face[i] = _MyTacticsArr[i].transform.FindChild("img_Face").GetComponent<Image>();

			_OppTacticsArr[i] = _OppTacticsBoard.transform.FindChild(btnname).gameObject;
			_img_OppTacticsArr_Outline[i] = _OppTacticsArr[i].transform.FindChild("img_Outline").GetComponent<Image>();
			_img_OppTacticsArr_Face[i] = _OppTacticsArr[i].transform.FindChild("img_Face").GetComponent<Image>();

			_MyTacticsArr[i].SetActive(false);
			_OppTacticsArr[i].SetActive(false);
		}

		_pfBlock = Resources.Load("Prefebs/SnMenu/"+"pfBlock") as GameObject;
		// A fixed pool of 30 obstacle objects for the opponent board. SetOppTacticsArrBlockObj
		// places or hides each one per formation, so none are created at run time.
		_objBloackArr = new GameObject[30];
		for(int i = 0; i < 30; i++)
		{
			_objBloackArr[i] = (GameObject)Instantiate(_pfBlock);
			_objBloackArr[i].name = ("block00000" + i);
			_objBloackArr[i].transform.SetParent(_OppTacticsBoard.transform);
			_objBloackArr[i].transform.localPosition = new Vector3(0,0,-1);
			_objBloackArr[i].transform.localScale = Vector3.one;
			_objBloackArr[i].SetActive(false);
		}
		_objBtnAttRankSelect = _ArenaRank.transform.FindChild("btn_Att_Select").gameObject;
		_objBtnDefRankSelect = _ArenaRank.transform.FindChild("btn_Def_Select").gameObject;

		_objBtnAttRecordSelect = _ArenaRecord.transform.FindChild("btn_Att_Select").gameObject;
		_objBtnDefRecordSelect = _ArenaRecord.transform.FindChild("btn_Def_Select").gameObject;

		_btn[btn_RankAtt] = _ArenaRank.transform.FindChild("btn_Att").GetComponent<Button>();
		_btn[btn_RecordAtt] = _ArenaRecord.transform.FindChild("btn_Att").GetComponent<Button>();
		_btn[btn_RewardList] = _ArenaMenuUI.transform.FindChild("btn_RewardList").GetComponent<Button>();
		_btn[btn_Select] = _ArenaMenuUI.transform.FindChild("btn_Select").GetComponent<Button>();
	
		_btn[btn_Tactics1] = _ArenaStartUI.transform.FindChild("TacticsInfo/btn_Tactics1").GetComponent<Button>();
		_btn[btn_Tactics2] = _ArenaStartUI.transform.FindChild("TacticsInfo/btn_Tactics2").GetComponent<Button>();
		_btn[btn_TacticsMgr] = _ArenaStartUI.transform.FindChild("btn_TacticsMgr").GetComponent<Button>();
		_btn[btn_BattleStart] = _ArenaStartUI.transform.FindChild("btn_BattleStart").GetComponent<Button>();
		_btn[btn_PointInfo] = _ArenaMenuUI.transform.FindChild("btn_PointInfo").GetComponent<Button>();
		_btn[btn_TestMe] = _ArenaMenuUI.transform.FindChild("btn_TestMe").GetComponent<Button>();

		_txAttDefPoint = _RecordAtt.transform.FindChild("tx_AttDefPoint").GetComponent<Text>();
		_txAttDefRankNow = _RecordAtt.transform.FindChild("tx_AttDefRankNow").GetComponent<Text>();
		_txAttDefRankNowPercent = _RecordAtt.transform.FindChild("tx_AttDefRankNowPercent").GetComponent<Text>();
		_txWarmUp = _RecordAtt.transform.FindChild("tx_WarmUp").GetComponent<Text>();
		_txAttDefScore = _RecordAtt.transform.FindChild("tx_AttDefScore").GetComponent<Text>();
		_txStreakSituation = _RecordAtt.transform.FindChild("tx_StreakSituation").GetComponent<Text>();
		_txDefSuccessReward = _RecordAtt.transform.FindChild("tx_DefSuccessReward").GetComponent<Text>();
		_txCountDown = _ArenaRank.transform.FindChild("Countdown/tx_Countdown").GetComponent<Text>();

		// Every button forwards its own constant to EventBtn, so all click handling sits in one
		// switch.
		_btn[btn_RankAtt].onClick.AddListener(() => { EventBtn(btn_RankAtt); });
		_btn[btn_RecordAtt].onClick.AddListener(() => { EventBtn(btn_RecordAtt); });
		_btn[btn_RewardList].onClick.AddListener(() => { EventBtn(btn_RewardList); });
		_btn[btn_Select].onClick.AddListener(() => { EventBtn(btn_Select); });
		_btn[btn_Tactics1].onClick.AddListener(() => { EventBtn(btn_Tactics1); });
		_btn[btn_Tactics2].onClick.AddListener(() => { EventBtn(btn_Tactics2); });
		_btn[btn_TacticsMgr].onClick.AddListener(() => { EventBtn(btn_TacticsMgr); });
		_btn[btn_BattleStart].onClick.AddListener(() => { EventBtn(btn_BattleStart); });
		_btn[btn_PointInfo].onClick.AddListener(() => { EventBtn(btn_PointInfo); });
		_btn[btn_TestMe].onClick.AddListener(() => { EventBtn(btn_TestMe); });
	}

	public IEnumerator SetArenaStart()
	{
		// Client save slot [2,9] holds the last chosen tactic. CheckUnitSet may reset it to 0, so
		// it runs before anything is drawn.
		_nTacticsNum = ScClientSaveData.gSaveData.nClientSaveData[2,9];
		CheckUnitSet();
		SetMyTacticsArr();
		if(!_isSetOppList)
		{
			// The first wait lets any request already in flight finish, so this request does not
			// overlap it.
			while(!ScNetMgr.guNetMgr.GetIsServerComplete())
			{
				yield return null;
			}
			// Request 5012 carries "="-separated fields: saved value [2,13], three zeros, the user
			// sequence and the user ID. For example, with [2,13] = 3 it sends
			// "3=0=0=0=<seq>=<id>=".
			ScNetMgr.guNetMgr.SetNetCallData("" + ScClientSaveData.gSaveData.nClientSaveData[2,13] + "=0=0=0=" + ScGData.gData.strUserSeq + "=" + ScGData.gData.strUserID + "=", true, 5012);
			ScNetMgr.guNetMgr.StartCoroutine("NetSendData");

			// The second wait blocks until the reply arrives. SetOpponentList then reads it from
			// GetNetResultDataStr.
			while(!ScNetMgr.guNetMgr.GetIsServerComplete())
			{
				yield return null;
			}
			SetOpponentList();
		}

	}

	public void SetOpponentList()
	{
		_isSetOppList = true;
		int c = 0;
		_nOppSeq = new int[5];
		_strOppID = new string[5];
		_nOppAttPoint = new int[5];
		_nOppLeader1 = new int[5];
		_nOppLeader2 = new int[5];
		_nOppLeader3 = new int[5];
		_nOppBlockFormation = new int[5];
		_nOppTacticsX = new int[5,ScGData.POSCOUNT];
		_nOppTacticsZ = new int[5,ScGData.POSCOUNT];

		// The reply is read as six records of eight fields each. Record r starts at index r*8:
		// sequence, ID, attack points, three leaders, block formation, then a position string.
		int nArrLength = 6;
		int nJumpLength = 8;
		int[] nArr = new int[nArrLength];

		for(int i = 0; i < nArrLength; i++)
		{
			nArr[i] = i;
		}
		// Records are visited in a random order, so the five shown opponents and their row
		// positions change from request to request.
		nArr = ArrayShuffle(nArr);

		for(int i = 0; i < nArrLength; i++)
		{
			// A record is skipped when it is the player's own. c <= 4 stops filling after five
			// rows. For example, if the player is not among the six, the sixth visited record is
			// dropped.
			if(ScUserData.gUserData.nUserSeq != int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[nArr[i]*nJumpLength]) && c <= 4)
			{
				_nOppSeq[c] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[nArr[i]*nJumpLength]);
				_strOppID[c] = ScNetMgr.guNetMgr.GetNetResultDataStr()[nArr[i]*nJumpLength + 1];
				_nOppAttPoint[c] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[nArr[i]*nJumpLength + 2]);
				_nOppLeader1[c] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[nArr[i]*nJumpLength + 3]);
				_nOppLeader2[c] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[nArr[i]*nJumpLength + 4]);
				_nOppLeader3[c] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[nArr[i]*nJumpLength + 5]);
				_nOppBlockFormation[c] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[nArr[i]*nJumpLength + 6]);
				for(int j = 0; j < ScGData.POSCOUNT; j++)
				{
					// The position string holds one digit pair per slot, starting at character 44.
					// Slot 0 reads X at 44 and Z at 45, slot 1 reads 46 and 47, and so on.
					_nOppTacticsX[c,j] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[nArr[i]*nJumpLength + 7].Substring(j*2+44,1));
					_nOppTacticsZ[c,j] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[nArr[i]*nJumpLength + 7].Substring(j*2+45,1));
				}
				c++;
			}
		}

		// All five rows are shown. Any row that no record filled keeps the arrays' default zeros.
		for(int i = 0; i < 5; i++)
		{
			int[] img_Num = new int[3];
			img_Num[0] = ScGData.gData.GetImgNum(_nOppLeader1[i]);
			img_Num[1] = ScGData.gData.GetImgNum(_nOppLeader2[i]);
			img_Num[2] = ScGData.gData.GetImgNum(_nOppLeader3[i]);

			_OppList[i].transform.FindChild("tx_DefSuccessPercent").gameObject.GetComponent<Text>().text = _nOppAttPoint[i].ToString("N0") + ScLoadLanguage.gLoadLanguage.getString("tx_Point");
			for(int j = 0; j < 3; j++)
			{
				// GetImgNum returning -1 means there is no leader in that spot, so its portrait
				// frame is hidden instead of given a sprite.
				if(img_Num[j] == -1)
				{
					_OppList[i].transform.FindChild("img_Sender"+j).gameObject.SetActive(false);
				}
				else
				{
					_OppList[i].transform.FindChild("img_Sender" + j + "/Image").gameObject.GetComponent<Image>().sprite = ScGData.gData.sp_UI["UnitFaceS"+img_Num[j]];
				}
			}
			_OppList[i].SetActive(true);
		}
		// The first row is preselected, so the opponent board is never empty when the screen
		// opens.
		SetOppSelect(0);
		_OppTacticsBoard.SetActive(true);
	}

	/// <summary>
	/// Forward Fisher–Yates shuffle. At step i, j falls in [i, n-1], so each permutation is equally
	/// likely. The passed array is shuffled in place and then returned. A new Random is seeded on
	/// each call.
	/// </summary>
	private int[] ArrayShuffle(int[] arr)
	{
		int n = arr.Length;
		int j, t;

		System.Random rnd = new System.Random();
		for(int i = 0; i < n; i++)
		{
			j = rnd.Next(n - i) + i;
			t = arr[i];
			arr[i] = arr[j];
			arr[j] = t;
		}
		return arr;
	}

	public void CheckVeil()
	{
		// Players ranked 100 or better see opponents veiled: points, leader portraits, board units
		// and obstacles are hidden, and the veil images are shown.
		if(ScUserData.gUserData.nArenaAttRankNow <= 100)
		{
			_isVeil = true;
			for(int i = 0; i < 5; i++)
			{
				_OppList[i].transform.FindChild("Veil").gameObject.SetActive(true);
				_OppList[i].transform.FindChild("tx_DefSuccessPercent").gameObject.SetActive(false);
				for(int j = 0; j < 3; j++)
				{
					_OppList[i].transform.FindChild("img_Sender"+j).gameObject.SetActive(false);
				}
			}
			_ArenaStartUI.transform.FindChild("TacticsInfo/img_Veil").gameObject.SetActive(true);

			for(int i = 0; i < 9; i++)
			{
				_OppTacticsArr[i].SetActive(false);
			}
			for(int i = 0; i < 30; i++)
			{
				_objBloackArr[i].SetActive(false);
			}
		}
	}

	public void SetMyTacticsArrImg()
	{
		_isCanBattleStart = false;

		// Every slot is first named "NNseq" plus ten zeros. A placed unit replaces the zeros with
		// its unit sequence, and the check below reads that part back.
		for(int i = 0; i < 9; i++)
		{
			_MyTacticsArr[i].name = i.ToString("00")+"seq"+"0000000000";
		}
		for(int i = 0; i < ScUserData.gUserData.nNowAllUnitNum; i++)
		{
			for(int j = 0; j < 9; j++)
			{
				// A unit belongs in slot j when its team order for the current tactic equals j.
				// Units with any other order value are not drawn.
				if(ScUserData.gUserData.nTeamOrder[_nTacticsNum,i] == j)
				{
					// Also records the portrait number per tactic and slot, at index tactic *
					// POSCOUNT + slot.
					ScUserData.gUserData.nDeployImgNum[_nTacticsNum * ScGData.POSCOUNT + j] = ScUserData.gUserData.nImgNum[i];
					_img_MyTacticsArr_Face[j].sprite = ScGData.gData.sp_UI["UnitFaceS"+ScUserData.gUserData.nImgNum[i]];
					_img_MyTacticsArr_Outline[j].sprite = ScUnitMenu.gUnitMenu.sp_OutLine_Tactics[j];
					_img_MyTacticsArr_Face[j].color = Color.white;
					_MyTacticsArr[j].name = j.ToString("00")+"seq"+ScUserData.gUserData.nUnitSeq[i];
					if(!_isCanBattleStart)
					{
						_isCanBattleStart = true;
					}
				}
			}
		}
		for(int i = 0; i < 9; i++)
		{
			// "NNseq" is five characters, so Substring(5, 10) is the sequence part. For example,
			// an empty slot 03 is "03seq0000000000", and it is made fully transparent instead of
			// hidden.
			if(_MyTacticsArr[i].name.Substring(5, 10) == "0000000000")
			{
				_img_MyTacticsArr_Face[i].color = new Color(1,1,1,0);
				_img_MyTacticsArr_Outline[i].color = new Color(1,1,1,0);
			}
			else
			{
				_img_MyTacticsArr_Face[i].color = Color.white;
				_img_MyTacticsArr_Outline[i].color = Color.white;
			}
		}
	}

	public void SetMyTacticsArrObj()
	{
		int X = 0;
		int Z = 0;
		string btnname = string.Empty;
		for(int i = 0; i < 9; i++)
		{
			X = ScUserData.gUserData.nTacticsX[_nTacticsNum,i];
			Z = ScUserData.gUserData.nTacticsZ[_nTacticsNum,i];

			btnname = X.ToString() + Z.ToString();

			// X and Z are joined as digits, so position (8, 8) gives "88". That value marks an
			// unused slot and hides it. Any other pair selects a board cell by name.
			if(btnname == "88")
			{
				_MyTacticsArr[i].SetActive(false);
			}
			else
			{
				_MyTacticsArr[i].transform.SetParent(_MyTacticsBoard.transform.FindChild("img_Space" + btnname).transform);
				// z = -1 puts the unit in front of its cell image.
				_MyTacticsArr[i].transform.localPosition = new Vector3(0,0,-1);
				_MyTacticsArr[i].SetActive(true);
			}
		}
	}

	public void SetMyTacticsButtonUI()
	{
		// Both markers are cleared and only the current one is shown. _nTacticsNum must be 0 or 1
		// here.
		_objBtnTacticSelect[0].SetActive(false);
		_objBtnTacticSelect[1].SetActive(false);

		_objBtnTacticSelect[_nTacticsNum].SetActive(true);
	}

	public void CheckUnitSet()
	{
		bool ret = false;

		for(int i = 0; i < ScUserData.gUserData.nNowAllUnitNum; i++)
		{
			for(int j = 0; j < 9; j++)
			{
				// Only tactic 1's team order is checked. If no unit is placed there, the second
				// tactic button is disabled, and a saved choice of tactic 1 falls back to 0 both
				// in memory and in client save data.
				if(ScUserData.gUserData.nTeamOrder[1,i] == j)
				{
					ret = true;
					break;
				}
			}
			if(ret) break;
		}
		if(!ret)
		{
			if(_nTacticsNum == 0)
			{
				_btn[btn_Tactics2].interactable = false;
			}
			else
			{
				_btn[btn_Tactics2].interactable = false;
				_nTacticsNum = 0;
				ScClientSaveData.gSaveData.nClientSaveData[2,9] = 0;
			}

		}
		else
		{
			_btn[btn_Tactics2].interactable = true;
		}

	}
	/// <summary>
	/// Images run before placement. SetMyTacticsArrImg also sets _isCanBattleStart, which the start
	/// button depends on.
	/// </summary>
	public void SetMyTacticsArr()
	{
		SetMyTacticsArrImg();
		SetMyTacticsArrObj();
		SetMyTacticsButtonUI();
	}

	/// <summary>
	/// nFormation selects a row of the global obstacle tables. Each of the 30 pooled blocks is
	/// moved to its cell or hidden on "88".
	/// </summary>
	public void SetOppTacticsArrBlockObj(int nFormation)
	{
		int X = 0;
		int Z = 0;
		string btnname = string.Empty;
		for(int i = 0; i < 30; i++)
		{
			X = ScGData.gData.nBlockTacticsX[nFormation,i];
			Z = ScGData.gData.nBlockTacticsZ[nFormation,i];

			btnname = X.ToString() + Z.ToString();
			if(btnname == "88")
			{				
				_objBloackArr[i].SetActive(false);
			}
			else
			{
				_objBloackArr[i].transform.SetParent(_OppTacticsBoard.transform.FindChild("img_Space" + btnname).transform);
				_objBloackArr[i].transform.localPosition = new Vector3(0,0,-1);
				_objBloackArr[i].SetActive(true);
			}
		}
	}

	/// <summary>
	/// n is the opponent row, 0 to 4. The positions come from the pairs parsed in SetOpponentList.
	/// </summary>
	public void SetOppTacticsArrObj(int n)
	{
		int X = 0;
		int Z = 0;
		string btnname = string.Empty;
		for(int i = 0; i < 9; i++)
		{
			X = _nOppTacticsX[n,i];
			Z = _nOppTacticsZ[n,i];

			btnname = X.ToString() + Z.ToString();
			if(btnname == "88")
			{
				_OppTacticsArr[i].SetActive(false);
			}
			else
			{
				_OppTacticsArr[i].transform.SetParent(_OppTacticsBoard.transform.FindChild("img_Space" + btnname).transform);
				_OppTacticsArr[i].transform.localPosition = new Vector3(0,0,-1);
				_OppTacticsArr[i].SetActive(true);
			}
		}
	}

	public void SetOppTacticArrImg(int n)
	{
		int img_Num = 0;
		// Only board slots 0 to 2 get faces, from leaders 1 to 3 in order. The loop only sets
		// sprites and visibility.
		for(int i = 0; i < 3; i++)
		{
			if(i == 0)
			{
				img_Num = ScGData.gData.GetImgNum(_nOppLeader1[n]);
			}
			else if(i == 1)
			{
				img_Num = ScGData.gData.GetImgNum(_nOppLeader2[n]);
			}
			else if(i == 2)
			{
				img_Num = ScGData.gData.GetImgNum(_nOppLeader3[n]);
			}

			if(img_Num != -1)
			{
				_img_OppTacticsArr_Face[i].sprite = ScGData.gData.sp_UI["UnitFaceS"+img_Num];
				_img_OppTacticsArr_Outline[i].sprite = ScUnitMenu.gUnitMenu.sp_OutLine_Tactics[i];
				_img_OppTacticsArr_Face[i].gameObject.SetActive(true);
				_img_OppTacticsArr_Outline[i].gameObject.SetActive(true);
			}
			else
			{
				_img_OppTacticsArr_Face[i].gameObject.SetActive(false);
				_img_OppTacticsArr_Outline[i].gameObject.SetActive(false);
			}
		}
	}

	public void SetArenaScore()
	{
		_txAttDefPoint.text = ScUserData.gUserData.nArenaAttPoint.ToString("N0") + ScLoadLanguage.gLoadLanguage.getString("tx_Point");

		// Rank and percentage are shown only after at least one attack battle and at least five
		// defence points. Defence points are then capped at 5 in user data.
		if(((ScUserData.gUserData.nArenaAttWin + ScUserData.gUserData.nArenaAttLose) > 0) && (ScUserData.gUserData.nArenaDefPoint >= 5))
		{

			ScUserData.gUserData.nArenaDefPoint = 5;
			_txAttDefRankNow.text = string.Format(ScLoadLanguage.gLoadLanguage.getString("tx_Rank"), ScUserData.gUserData.nArenaAttRankNow.ToString());
			// Float division gives the share of all users. For example, rank 25 of 1,000 shows
			// "(2.50%)".
			_txAttDefRankNowPercent.text = "(" + ((float)ScUserData.gUserData.nArenaAttRankNow / (float)ScUserData.gUserData.nArenaAllUserNum * 100.0f).ToString("N2") + "%)";
		}
		else
		{
			_txAttDefRankNow.text = string.Format(ScLoadLanguage.gLoadLanguage.getString("tx_Rank"), "-");
			_txAttDefRankNowPercent.text = "(-.--%)";
		}
		string str = ScUserData.gUserData.nArenaDefWin.ToString() + "/" + 10;
		// At ten or more defence wins the count is capped at 10 in user data, and both the reward
		// label and its counter are recoloured.
		if(ScUserData.gUserData.nArenaDefWin >= 10)
		{
			ScUserData.gUserData.nArenaDefWin = 10;
			_RecordAtt.transform.FindChild("tx_List_DefSuccessReward").gameObject.GetComponent<Text>().text = string.Format("<color=#1a4350>{0}</color>", ScLoadLanguage.gLoadLanguage.getString("tx_List_DefSuccessReward"));
			str = string.Format("<color=#1a4350>{0}</color>",str); 
		}

		_txWarmUp.text = ScUserData.gUserData.nArenaDefPoint.ToString() + "/" + 5;
		_txAttDefScore.text = ScUserData.gUserData.nArenaAttWin.ToString() + " " + ScLoadLanguage.gLoadLanguage.getString("tx_Win") + " " +
							  ScUserData.gUserData.nArenaAttLose.ToString() + " " + ScLoadLanguage.gLoadLanguage.getString("tx_Lose");
		_txStreakSituation.text = ScUserData.gUserData.nArenaAttStreak.ToString() + ScLoadLanguage.gLoadLanguage.getString("tx_Streak");
		_txDefSuccessReward.text = str;

	}

	public void SetArenaRank()
	{
		for(int i = 0; i < ScGData.gData.nArenaAttRankArrSize; i++)
		{
			// Row i takes rank sprite i, the face of that entry's first leader, the name and the
			// points, all read from the global rank arrays at the same index.
			_RankAtt[i].transform.FindChild("img_Rank").GetComponent<Image>().sprite = _spRankNum[i];
			_RankAtt[i].transform.FindChild("img_Mask/img_Face").GetComponent<Image>().sprite = ScGData.gData.sp_UI["UnitFaceS"+ScGData.gData.GetImgNum(ScGData.gData.nArenaAttRankLeader1[i])];
			_RankAtt[i].transform.FindChild("tx_Name").GetComponent<Text>().text = ScGData.gData.strArenaAttRankUserName[i];
			_RankAtt[i].transform.FindChild("tx_Point").GetComponent<Text>().text = ScGData.gData.nArenaAttRankPoint[i].ToString() + ScLoadLanguage.gLoadLanguage.getString("tx_Point");
		}
	}

	public void SetArenaCountDown()
	{
		// Subtracts the hours, minutes and seconds of the current time to get today's midnight.
		DateTime datetimeNow_0am = ScUserData.gUserData.GetTimeNow() - new TimeSpan(ScUserData.gUserData.GetTimeNow().TimeOfDay.Hours, 
		                                                                            ScUserData.gUserData.GetTimeNow().TimeOfDay.Minutes, 
		                                                                            ScUserData.gUserData.GetTimeNow().TimeOfDay.Seconds);

		// Sunday is 0 in DayOfWeek, so 8 - day lands on the following Monday. For example,
		// Wednesday gives 8 - 3 = 5 days. On Sunday, or on Monday before 06:00, 1 is used instead:
		// Sunday gives tomorrow and Monday gives today. The reset is that Monday at 06:00.
		int nextWeekDay = 8;
		if((datetimeNow_0am.DayOfWeek == DayOfWeek.Sunday) ||
		   ((datetimeNow_0am.DayOfWeek == DayOfWeek.Monday) && (ScUserData.gUserData.GetTimeNow().Hour < 6)))
		{
			nextWeekDay = 1;
		}
		DateTime ResetTime = datetimeNow_0am.AddDays(nextWeekDay - (int)datetimeNow_0am.DayOfWeek).AddHours(6);


		DateTime datetimeNow = ScUserData.gUserData.GetTimeNow();
		TimeSpan timeBetween = ResetTime - datetimeNow;
		double minutes = timeBetween.TotalMinutes;
		// Splits the remaining minutes. For example, 3,000.5 minutes is 2 days (2,880), then 2
		// hours, then 0 minutes, and a zero part is left out of the text.
		int nDays = (int)(minutes/1440);
		int nHours = (int)((minutes - ((int)nDays)*1440)/60);
		int nMinutes = (int)(minutes - ((int)nDays)*1440 - ((int)nHours)*60);

		_txCountDown.text = string.Format("<color=white>{0}</color>", ScLoadLanguage.gLoadLanguage.getString("tx_Time_Remain")) + " ";
		if(nDays > 0) { _txCountDown.text += nDays + ScLoadLanguage.gLoadLanguage.getString("tx_Time_Day") + " "; }
		if(nHours > 0) { _txCountDown.text += nHours + ScLoadLanguage.gLoadLanguage.getString("tx_Time_Hour2") + " "; }
		if(nMinutes > 0) { _txCountDown.text += nMinutes + ScLoadLanguage.gLoadLanguage.getString("tx_Time_Minute"); }
		// Under one minute, nothing above was added, so "1" plus the minute label is shown
		// instead.
		if(minutes < 1) { _txCountDown.text += 1 + ScLoadLanguage.gLoadLanguage.getString("tx_Time_Minute"); }

	}

	public void EventBtn(int n)
	{
		ScSound.guSound.PlayButtonSound();
		switch(n)
		{
		case btn_RewardList:
			ScWebView.gScWebview.StartWebView(ScPopUpMenu.gPopUpMenu.transform.FindChild("PopUpMenu UI"), ScGData.gData.strArenaRewardInfoURL, false, string.Empty, string.Empty);
			break;
		case btn_Select:
			// MenuDepth acts as a stack: the pushed value becomes the last entry, and both the
			// main and top menus are switched to it.
			ScGData.gData.MenuDepth.Add(20);
			ScMainMenu.gMainMenu.SetMenuActive(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count-1]);
			ScTopMenu.gTopMenu.SetTopMenu(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count-1]);
			break;
		case btn_Tactics1:
			_nTacticsNum = 0;
			// Save slot [2,9] is updated to match the choice, so the next SetArenaStart reopens
			// the same tactic.
			SetMyTacticsArr();
			ScClientSaveData.gSaveData.nClientSaveData[2,9] = 0;
			break;
		case btn_Tactics2:
			_nTacticsNum = 1;
			SetMyTacticsArr();
			ScClientSaveData.gSaveData.nClientSaveData[2,9] = 1;
			break;
		case btn_TacticsMgr:
			// The current tactic is handed to the unit menu before the tactics manager (depth 1)
			// is opened.
			isSetArenaStart = true;
			ScUnitMenu.gUnitMenu.nTacticsNum = _nTacticsNum;
			ScGData.gData.MenuDepth.Add(1);
			ScMainMenu.gMainMenu.SetMenuActive(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count-1]);
			ScTopMenu.gTopMenu.SetTopMenu(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count-1]);
			break;
		case btn_BattleStart:
			if(CheckBattleStart())
			{
				// Battle type 1 and the selected tactic are set for the battle scene. The load
				// goes through the empty loading scene, and client save data is written.
				ScBattleSelect.gBattleSelect.nTacticsNum = _nTacticsNum;
				ScUserData.gUserData.nClickMapNum = 0;
				ScGData.gData.strChangeScenesName = "SnBattle";
				ScGameLoading.gGameLoading.StartCoroutine(ScGameLoading.gGameLoading.LoadingStart(5.0f, "SnBattle", Application.LoadLevelAsync("SnEmptyLoading")));
				ScGData.gData.nBattleType = 1;	
				ScClientSaveData.gSaveData.SetWrite();
			}
			break;
		case btn_PointInfo:
			ScWebView.gScWebview.StartWebView(ScPopUpMenu.gPopUpMenu.transform.FindChild("PopUpMenu UI"), ScGData.gData.strArenaPointInfoURL, false, string.Empty, string.Empty);
			break;
		case btn_TestMe:
			// Starts a battle of type 3 against the player's own sequence. It uses the saved
			// tactic rather than _nTacticsNum and skips CheckBattleStart.
			ScGData.gData.strFriendID = ScGData.gData.strUserSeq;
			ScGData.gData.nBattleType = 3;
			ScBattleSelect.gBattleSelect.nTacticsNum = ScClientSaveData.gSaveData.nClientSaveData[2,9];
			ScGData.gData.strChangeScenesName = "SnBattle";
			ScGameLoading.gGameLoading.StartCoroutine(ScGameLoading.gGameLoading.LoadingStart(5.0f, "SnBattle", Application.LoadLevelAsync("SnEmptyLoading")));
			break;
		}
	}

	public bool CheckBattleStart()
	{
		// The checks run in order: a placed unit, then at least one battle flag, then medals below
		// 999. Each failure stops at its own popup, except the first, which fails silently.
		if(!_isCanBattleStart)
		{
			return false;
		}
		if(ScUserData.gUserData.nBattleFlags < 1)
		{
			ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_NotEnoughFlag"), ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_NotEnoughFlag"), 0);
			return false;
		}
		if(ScUserData.gUserData.nMedal >= 999)
		{
			ScPopUpMenu.gPopUpMenu.SetConfirmPopUp(20, 0);
			return false;
		}
		return true;
	}



	public void EventOppBtn(string str, int n)
	{
		ScSound.guSound.PlayButtonSound();
		switch(str)
		{
		case "btn_Select":
			SetOppSelect(n);
			_btn[btn_BattleStart].interactable = true;
			break;
		case "btn_Clear":
			_objOppClear[n].SetActive(false);
			_objOppImgSelect[n].SetActive(false);
			// Clearing hides the highlight and disables Battle Start. strArenaOppID keeps the last
			// chosen ID until another row is selected.
			_btn[btn_BattleStart].interactable = false;
			break;
		}
	}

	public void SetOppSelect(int n)
	{
		// The chosen opponent's ID goes into user data, where the battle start reads it.
		ScUserData.gUserData.strArenaOppID = _strOppID[n];
		
		_objOppClear[n].SetActive(true);
		_objOppImgSelect[n].SetActive(true);

		StartCoroutine(ScAnimation.gAnimation.AniImageAlphaActiveSelf(_objOppImgSelect[n], _objOppImgSelect[n].transform.FindChild("img_0").GetComponent<Image>(), 0.5f, 1.0f, 1.0f, 0.1f));
		// Only row n keeps its clear button and highlight, so at most one opponent appears
		// selected.
		for(int i = 0; i < 5; i++)
		{
			if(i == n)
			{
				continue;
			}
			_objOppClear[i].SetActive(false);
			_objOppImgSelect[i].SetActive(false);
		}

		// When veiled, selection still records the opponent but the board, portraits and obstacles
		// stay hidden.
		if(_isVeil)
		{
			return;
		}

		SetOppTacticsArrObj(n);
		SetOppTacticArrImg(n);
		SetOppTacticsArrBlockObj(_nOppBlockFormation[n]);
	}

}

/*
 * Drives the stage-select map and the pre-battle screen. Start caches UI objects, builds the 48
 * stage buttons and 30 pooled friend rows, and routes every click to EventBattleSelectMenuButton,
 * EventBattleSelect or EventFriendBtn. SetBattleSelect places the map, difficulty and leader model
 * from saved progress. Clicking an unlocked stage opens the battle-start menu, where
 * SetBattleStart shows the chosen formation and fetches the friend list once. The methods share
 * the current area (nAreaNum), difficulty (nAreaLv), formation (nTacticsNum) and friend count,
 * along with global singletons for user data, save slots and networking. Start must run before any
 * other method, because they all use the references it caches.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ScBattleSelect : MonoBehaviour
{
	/// <summary>
	/// Static handle to this component, assigned in Start, so other scripts can call
	/// SetBattleSelect or SetBattleStart without searching the scene.
	/// </summary>
	public static ScBattleSelect gBattleSelect;

	/// <summary>
	/// Indices into btn, 0 to 16. EventBattleSelect switches on these same values, so renumbering
	/// one requires matching changes to both the array slot and its case.
	/// </summary>
	const int btn_Right = 0;
	const int btn_Left = 1;
	const int btn_NowLv = 2;
	const int btn_Easy = 3;
	const int btn_Normal = 4;
	const int btn_Hard = 5;
	const int btn_Tactics1_Select = 6;
	const int btn_Tactics2_Select = 7;
	const int btn_Tactics3_Select = 8;
	const int btn_Tactics1 = 9;
	const int btn_Tactics2 = 10;
	const int btn_Tactics3 = 11;
	const int btn_BattleStart = 12;
	const int btn_UnitMgr = 13;
	const int btn_Sort = 14;
	const int btn_DoubleEXP = 15;
	const int btn_Repeat = 16;

	public int		nLeaderImg;
	public int    	nTacticsNum;
	public int    	nAreaNum;
	/// <summary>
	/// Index into _vLvListPos that DifficultListView slides the difficulty list toward: 0 for the
	/// zero position, 1 for the position 164 units up.
	/// </summary>
	public int    	nLvSelectNum;
	/// <summary>
	/// Toggled between 1 and -1 on every difficulty click. A value of -1 selects list position 0
	/// and 1 selects position 1.
	/// </summary>
	public int		nLvListState = 1;
	/// <summary>
	/// Friend sort direction passed to FriendSort: 1 is ascending and any other value is
	/// descending.
	/// </summary>
	public int		nSortGrade = 1;
	/// <summary>
	/// Mirrors save slot [2, 18]: -1 means double EXP is off and 1 means it is on.
	/// </summary>
	public int		nDoubleEXP = -1;
	/// <summary>
	/// Current difficulty, 0 to 2. Each difficulty covers 48 stages, so a map button n stands for
	/// stage n + nAreaLv * 48.
	/// </summary>
	public int		nAreaLv;

	/// <summary>
	/// Three arrays of 30 entries in parallel with objFriend, filled from the server reply by
	/// SetFriendList.
	/// </summary>
	public string[]	strFriendID;
	public string[] strFriendUnitID;
	public string[] strFriendUnitLv;

	/// <summary>
	/// Set to true when the unit manager is opened from the battle-start screen. Nothing in this
	/// class resets it.
	/// </summary>
	public bool 	isSetBattleStart;

	public  GameObject 		objTacticsBoard;
	public  GameObject		FriendListScroll;
	public  GameObject[]	objTacticsArr;
	public  GameObject[]	btnTacticsSelect;
	public  GameObject[]	objFriend;
	public  GameObject[]	objFriendClear;
	public  GameObject[]	Mercenary;
	public  GameObject[] 	objSelectBG;
	public 	GameObject 		objInfo;
	public 	Text			tx_Info;
	public 	Text[] 			tx_AreaName;

	private GameObject		_objImgMap;
	private GameObject		_objLeader;
	private GameObject		_objLvSelect;
	private GameObject		_objNowLv;
	private GameObject		_pfBattleStart;
	private Animation 		_aniLeader;

	private string			_strLeaderRunAni;
	/// <summary>
	/// Number of friend records in the last server reply. SetBattleStart requests the list only
	/// while this is below 1.
	/// </summary>
	private int				_nFriendNum;

	public Button[] btn;
	public Button[] btnArea;

	private Sprite[]		_spLevel;
	private Sprite[]		_spLevelSelect;
	private Sprite[] 		_spMissionRank;
	public Image[] 			img_TacticsArr_Outline;
	public Image[] 			img_TacticsArr_Face;
	private Sprite 			_spSortGrade1;
	private Sprite 			_spSortGrade2;
	private Sprite[] 		_spDoubleEXP;
	private Image			_imgLevelSelect;
	private Image 			_imgSortGrade;
	private Image 			_imgDoubleEXP;

	/// <summary>
	/// Two resting positions for the difficulty list, chosen by nLvSelectNum.
	/// </summary>
	private Vector3[]		_vLvListPos;
	/// <summary>
	/// Map offsets for the six areas, each showing one block of eight stage buttons.
	/// </summary>
	private Vector3[] 		_vAreaPos;
	private Vector3[] 		_vLeaderPos;
	private Vector3[]		_vLeaderRot;
	/// <summary>
	/// Allocates arrays, looks up every child object by hierarchy path and registers the click
	/// listeners. It dereferences ScMainMenu.gMainMenu, so that singleton must already be set when
	/// this runs.
	/// </summary>
	private void Start()
	{
		gBattleSelect 	= this;
		btn				= new Button[17];
		_spLevel 		= new Sprite[3];
		_spLevelSelect  = new Sprite[3];
		_spMissionRank 	= new Sprite[5];
		_spDoubleEXP 	= new Sprite[2];
		_vAreaPos		= new Vector3[6];
		_vLvListPos		= new Vector3[2];
		Mercenary		= new GameObject[2];
		btnTacticsSelect = new GameObject[3];
		tx_AreaName		 = new Text[6];
		objFriend		 = new GameObject[30];
		objFriendClear	 = new GameObject[30];
		objSelectBG  	 = new GameObject[30];
		strFriendID 	 = new string[30];
		strFriendUnitID  = new string[30];
		strFriendUnitLv  = new string[30];
		objTacticsArr	 = new GameObject[ScGData.POSCOUNT];
		img_TacticsArr_Outline = new Image[ScGData.POSCOUNT];
		img_TacticsArr_Face = new Image[ScGData.POSCOUNT];

		// The hierarchy paths here and below must match the scene exactly, because FindChild
		// returns null for a wrong path and the following .gameObject call then throws.
		_objImgMap  	= ScMainMenu.gMainMenu.BattleSelectMenu.transform.FindChild("BattleSelectMenu UI/img_Map").gameObject;
		_objLvSelect 	= ScMainMenu.gMainMenu.BattleSelectMenu.transform.FindChild("BattleSelectMenu UI/Mask/lvSelect").gameObject;
		_objNowLv    	= ScMainMenu.gMainMenu.BattleSelectMenu.transform.FindChild("BattleSelectMenu UI/btn_NowLv").gameObject;

		objTacticsBoard	= ScMainMenu.gMainMenu.BattleStart.transform.FindChild("BattleStart UI/UnitTacticsBoard").gameObject;
		btnTacticsSelect[0] = ScMainMenu.gMainMenu.BattleStart.transform.FindChild("BattleStart UI/btn_Tactics1_Select").gameObject;
		btnTacticsSelect[1] = ScMainMenu.gMainMenu.BattleStart.transform.FindChild("BattleStart UI/btn_Tactics2_Select").gameObject;
		btnTacticsSelect[2] = ScMainMenu.gMainMenu.BattleStart.transform.FindChild("BattleStart UI/btn_Tactics3_Select").gameObject;
		FriendListScroll 	= ScMainMenu.gMainMenu.BattleStart.transform.FindChild("BattleStart UI/FriendListScroll/Contents").gameObject;
		Mercenary[0]		= ScMainMenu.gMainMenu.BattleStart.transform.FindChild("BattleStart UI/FriendListScroll/Contents/Mercenary1").gameObject;
		Mercenary[1]		= ScMainMenu.gMainMenu.BattleStart.transform.FindChild("BattleStart UI/FriendListScroll/Contents/Mercenary2").gameObject;
		objInfo				= ScMainMenu.gMainMenu.BattleStart.transform.FindChild("BattleStart UI/img_Info").gameObject;
		tx_Info				= objInfo.transform.FindChild("tx_Info").GetComponent<Text>();
		_pfBattleStart		= Resources.Load("Prefebs/SnMenu/pfBattleStart2") as GameObject;

		_imgLevelSelect = _objNowLv.GetComponent<Image>();
		_imgSortGrade  	= ScMainMenu.gMainMenu.BattleStart.transform.FindChild("BattleStart UI/btn_Sort").GetComponent<Image>();
		_imgDoubleEXP  	= ScMainMenu.gMainMenu.BattleStart.transform.FindChild("BattleStart UI/btn_DoubleEXP").GetComponent<Image>();

		_vAreaPos[0] 	= new Vector3(-640, 360, 0);
		_vAreaPos[1] 	= new Vector3(-1920, 360, 0);
		_vAreaPos[2] 	= new Vector3(-1920, 1080, 0);
		_vAreaPos[3] 	= new Vector3(-640, 1080, 0);
		_vAreaPos[4] 	= new Vector3(-640, 1800, 0);
		_vAreaPos[5] 	= new Vector3(-1920, 1800, 0);

		_vLvListPos[0] 	= Vector3.zero;
		_vLvListPos[1] 	= new Vector3(0, 164, 0);

		_spLevel[0] 	= Resources.Load("Images/BattleSelectUI/Img_BTN_LevelEasy01", 		typeof(Sprite)) as Sprite;
		_spLevel[1] 	= Resources.Load("Images/BattleSelectUI/Img_BTN_LevelNormal01", 	typeof(Sprite)) as Sprite;
		_spLevel[2] 	= Resources.Load("Images/BattleSelectUI/Img_BTN_LevelHard01", 		typeof(Sprite)) as Sprite;

		_spLevelSelect[0] = Resources.Load("Images/BattleSelectUI/Img_BTN_LevelEasy02", 	typeof(Sprite)) as Sprite;
		_spLevelSelect[1] = Resources.Load("Images/BattleSelectUI/Img_BTN_LevelNormal02", 	typeof(Sprite)) as Sprite;
		_spLevelSelect[2] = Resources.Load("Images/BattleSelectUI/Img_BTN_LevelHard02", 	typeof(Sprite)) as Sprite;

		_spMissionRank[0] = Resources.Load("Images/BattleSelectUI/Img_BG_Rank0F", 		typeof(Sprite)) as Sprite;
		_spMissionRank[1] = Resources.Load("Images/BattleSelectUI/Img_BG_Rank1C", 		typeof(Sprite)) as Sprite;
		_spMissionRank[2] = Resources.Load("Images/BattleSelectUI/Img_BG_Rank2B", 		typeof(Sprite)) as Sprite;
		_spMissionRank[3] = Resources.Load("Images/BattleSelectUI/Img_BG_Rank3A", 		typeof(Sprite)) as Sprite;
		_spMissionRank[4] = Resources.Load("Images/BattleSelectUI/Img_BG_Rank4S", 		typeof(Sprite)) as Sprite;

		_spSortGrade1 = Resources.Load("Images/VisitUI/Img_BTN_SortGrade_01", 			typeof(Sprite)) as Sprite;
		_spSortGrade2 = Resources.Load("Images/VisitUI/Img_BTN_SortGrade_02", 			typeof(Sprite)) as Sprite;
		_spDoubleEXP[0] = Resources.Load("Images/BattleStartUI/Img_BTN_DoubleEXP0", 	typeof(Sprite)) as Sprite;
		_spDoubleEXP[1] = Resources.Load("Images/BattleStartUI/Img_BTN_DoubleEXP1", 	typeof(Sprite)) as Sprite;
		
		for ( int i = 0; i < 6; i++ )
		{
			// Builds names such as "img_BG_Area1/tx_AreaName01". The area index uses no padding,
			// while the text name uses two digits.
			tx_AreaName[i] = _objImgMap.transform.FindChild( "img_BG_Area" + (i + 1).ToString() + "/tx_AreaName" + (i + 1).ToString( "00" )).GetComponent<Text>();
		}
		
		btnArea = new Button[48];
		
		// Stage buttons are named btn_001 to btn_048. Button i therefore stands for stage i within
		// whichever difficulty is active.
		for ( int i = 0; i < 48; i++ ) 
		{
			btnArea[i] = _objImgMap.transform.FindChild( "btn_" + (i + 1).ToString( "000" )).GetComponent<Button>(); // Find button in scene
			// The loop variable is copied into a local so that each lambda keeps its own index.
			// Without the copy, every listener would see the final value of i.
			int num = i;
			
			btnArea[i].onClick.AddListener( () =>
			                               {
				EventBattleSelectMenuButton(num);
			}); // event button
		}

		// Slot objects are found as "img_Space" + row + col + "/u" + index with row = i % 9 and
		// col = i / 9. For example, i = 10 gives "img_Space11/u10".
		for( int i = 0; i < ScGData.POSCOUNT; i++ ) // list create	
		{
			int		row	= (i % 9);
			int		col = (i / 9);
			
			string objName = "img_Space" + row.ToString() + col.ToString() + "/u" + i.ToString();
			objTacticsArr[i] = objTacticsBoard.transform.FindChild( objName ).gameObject;
			img_TacticsArr_Outline[i] = objTacticsArr[i].transform.FindChild( "img_Outline" ).GetComponent<Image>();
			img_TacticsArr_Face[i]	  = objTacticsArr[i].transform.FindChild( "img_Face" ).GetComponent<Image>();
		}

		for( int i = 0; i < ScGData.POSCOUNT; i++ ) 
		{
			// Only the first nine slots are kept active. Every loop over formations in this class
			// touches slots 0 to 8 only.
			if( (i + 1) > 9 )
			{
				objTacticsArr[i].SetActive( false );
			}
		}

		// Creates a fixed pool of 30 hidden friend rows under the scroll content. SetFriendList
		// fills and shows as many of them as the reply contains.
		for( int i = 0; i < 30; i++ ) 
		{
			objFriend[i] = (GameObject)Object.Instantiate( _pfBattleStart );
			objFriend[i].transform.SetParent( FriendListScroll.transform );
			objFriend[i].transform.localPosition = Vector3.zero;
			objFriend[i].transform.localScale    = Vector3.one;
			objFriend[i].SetActive( false );
			
			// The index is copied for the closures, for the same reason as the stage buttons
			// above. Both the Select and Clear listeners of row i report index i.
			int idx = i;
			objFriend[idx].transform.FindChild( "btn_Select" ).GetComponent<Button>().onClick.AddListener( () =>
			                                                                                              {
				EventFriendBtn("btn_Select", idx);
			});

			objFriendClear[idx] = objFriend[idx].transform.FindChild( "btn_Clear" ).gameObject;
			objFriendClear[idx].GetComponent<Button>().onClick.AddListener( () =>
			                                                               {
				EventFriendBtn("btn_Clear", idx);
			});
			
			objSelectBG[idx] = objFriend[idx].transform.FindChild( "img_BG_Select" ).gameObject;
		}

		btn[btn_Right] 			= ScMainMenu.gMainMenu.BattleSelectMenu.transform.FindChild("BattleSelectMenu UI/btn_Right").GetComponent<Button>();
		btn[btn_Left] 			= ScMainMenu.gMainMenu.BattleSelectMenu.transform.FindChild("BattleSelectMenu UI/btn_Left").GetComponent<Button>();
		btn[btn_NowLv] 			= ScMainMenu.gMainMenu.BattleSelectMenu.transform.FindChild("BattleSelectMenu UI/btn_NowLv").GetComponent<Button>();
		btn[btn_Easy] 			= ScMainMenu.gMainMenu.BattleSelectMenu.transform.FindChild("BattleSelectMenu UI/Mask/lvSelect/btn_Easy").GetComponent<Button>();
		btn[btn_Normal] 		= ScMainMenu.gMainMenu.BattleSelectMenu.transform.FindChild("BattleSelectMenu UI/Mask/lvSelect/btn_Normal").GetComponent<Button>();
		btn[btn_Hard] 			= ScMainMenu.gMainMenu.BattleSelectMenu.transform.FindChild("BattleSelectMenu UI/Mask/lvSelect/btn_Hard").GetComponent<Button>();
		btn[btn_Tactics1_Select] 	= ScMainMenu.gMainMenu.BattleStart.transform.FindChild("BattleStart UI/btn_Tactics1_Select").GetComponent<Button>();
		btn[btn_Tactics2_Select] 	= ScMainMenu.gMainMenu.BattleStart.transform.FindChild("BattleStart UI/btn_Tactics2_Select").GetComponent<Button>();
		btn[btn_Tactics3_Select] 	= ScMainMenu.gMainMenu.BattleStart.transform.FindChild("BattleStart UI/btn_Tactics3_Select").GetComponent<Button>();
		btn[btn_Tactics1] 			= ScMainMenu.gMainMenu.BattleStart.transform.FindChild("BattleStart UI/btn_Tactics1").GetComponent<Button>();
		btn[btn_Tactics2] 			= ScMainMenu.gMainMenu.BattleStart.transform.FindChild("BattleStart UI/btn_Tactics2").GetComponent<Button>();
		btn[btn_Tactics3] 			= ScMainMenu.gMainMenu.BattleStart.transform.FindChild("BattleStart UI/btn_Tactics3").GetComponent<Button>();
		btn[btn_BattleStart] 		= ScMainMenu.gMainMenu.BattleStart.transform.FindChild("BattleStart UI/btn_BattleStart").GetComponent<Button>();
		btn[btn_UnitMgr] 			= ScMainMenu.gMainMenu.BattleStart.transform.FindChild("BattleStart UI/btn_TacticsMgr").GetComponent<Button>();
		btn[btn_Sort] 				= ScMainMenu.gMainMenu.BattleStart.transform.FindChild("BattleStart UI/btn_Sort").GetComponent<Button>();
		btn[btn_DoubleEXP] 			= ScMainMenu.gMainMenu.BattleStart.transform.FindChild("BattleStart UI/btn_DoubleEXP").GetComponent<Button>();
		btn[btn_Repeat] 			= ScMainMenu.gMainMenu.BattleStart.transform.FindChild("BattleStart UI/btn_Repeat").GetComponent<Button>();

		btn[btn_Right].onClick.AddListener(() 			=> { EventBattleSelect(btn_Right); });
		btn[btn_Left].onClick.AddListener(() 			=> { EventBattleSelect(btn_Left); });
		btn[btn_NowLv].onClick.AddListener(() 			=> { EventBattleSelect(btn_NowLv); 	});
		btn[btn_Easy].onClick.AddListener(() 			=> { EventBattleSelect(btn_Easy); 	});
		btn[btn_Normal].onClick.AddListener(() 			=> { EventBattleSelect(btn_Normal); });
		btn[btn_Hard].onClick.AddListener(() 			=> { EventBattleSelect(btn_Hard); 	});
		btn[btn_Tactics1_Select].onClick.AddListener(()	=> { EventBattleSelect(btn_Tactics1_Select); });
		btn[btn_Tactics2_Select].onClick.AddListener(()	=> { EventBattleSelect(btn_Tactics2_Select); });
		btn[btn_Tactics3_Select].onClick.AddListener(()	=> { EventBattleSelect(btn_Tactics3_Select); });
		// The formation tabs dispatch the same ids as their _Select overlays, so clicking either
		// one runs the same switch case.
		btn[btn_Tactics1].onClick.AddListener(()		=> { EventBattleSelect(btn_Tactics1_Select); });
		btn[btn_Tactics2].onClick.AddListener(()		=> { EventBattleSelect(btn_Tactics2_Select); });
		btn[btn_Tactics3].onClick.AddListener(()		=> { EventBattleSelect(btn_Tactics3_Select); });
		btn[btn_BattleStart].onClick.AddListener(() 	=> { EventBattleSelect(btn_BattleStart); });
		btn[btn_UnitMgr].onClick.AddListener(() 		=> { EventBattleSelect(btn_UnitMgr); });
		btn[btn_Sort].onClick.AddListener(() 			=> { EventBattleSelect(btn_Sort); });
		btn[btn_DoubleEXP].onClick.AddListener(() 		=> { EventBattleSelect(btn_DoubleEXP); });
		btn[btn_Repeat].onClick.AddListener(() 			=> { EventBattleSelect(btn_Repeat); });

		// _vLeaderPos[] = {x, y, z}
		// _vLeaderRot[] = {x, y, z}
		_vLeaderPos = new Vector3[]
		{
			new Vector3(  1.8f, -11.6f, -218.9f ), 
			new Vector3( -1.0f,  12.4f, -199.0f ),
			new Vector3( -0.9f, -11.9f, -229.8f ), 
			new Vector3( -5.1f, -12.1f, -146.3f ),
			new Vector3(-15.3f,   1.6f, -174.9f ),
			
			new Vector3( -7.6f, -13.6f, -217.8f ), 
			new Vector3( -7.0f,  -7.5f, -210.8f ),
			new Vector3(-31.2f, -15.2f, -190.6f ),
			
			new Vector3( -1.0f,  1.0f, -216.0f ), 
			new Vector3( -1.0f ,16.0f, -177.7f ),
			
			new Vector3(  1.0f,  6.0f, -280.0f ),
			new Vector3( -3.0f, -1.0f, -191.8f ), 
			new Vector3(  0.0f, 20.0f, -165.9f ),
			new Vector3( -2.0f,-10.0f, -174.0f ),
			new Vector3( 15.0f,-12.0f, -255.9f ),
			
			new Vector3(-19.0f,-23.0f, -234.2f ),
			
			new Vector3(  1.8f, -11.6f, -218.9f ), 
			new Vector3( -1.0f,  12.4f, -199.0f ),
			new Vector3( -0.9f, -11.9f, -229.8f ), 
			new Vector3( -5.1f, -12.1f, -146.3f ),
			new Vector3(-15.3f,   1.6f, -174.9f ),
			
			new Vector3( -7.6f, -13.6f, -217.8f ), 
			new Vector3( -7.0f,  -7.5f, -210.8f ),
			new Vector3(-31.2f, -15.2f, -190.6f ),
			
			new Vector3(  9.0f,  -8.0f, -218.9f ), 
			new Vector3( -1.0f, -13.8f, -199.0f ),
			new Vector3( -0.9f, -11.9f, -229.8f ), 
			new Vector3( -5.1f, -12.1f, -146.3f ),
			new Vector3( -8.0f, -20.5f, -174.9f ),
			
			new Vector3(  9.0f,  -1.0f, -217.8f ), 
			new Vector3( -7.0f,  -7.5f, -210.8f ),
			new Vector3(-17.0f,-42.24f, -190.6f ),
			
			new Vector3( -3.0f,   3.0f, -218.9f ),
			new Vector3(  4.0f, -10.0f, -199.0f ),
			new Vector3( -2.0f,  14.0f, -229.8f ),
			new Vector3( -1.0f,   9.0f, -146.3f ),
			new Vector3( -3.0f,  14.0f, -174.9f ),
			
			new Vector3( -4.0f,  13.0f, -217.8f ),
			new Vector3(  2.0f, -19.0f, -210.8f ),
			new Vector3( -8.0f, -27.0f, -190.6f ),
			
			new Vector3(  0.0f,   8.0f, -215.8f ),
			new Vector3(  0.0f,  10.0f, -177.7f ),
			
			new Vector3(  0.0f,  23.0f, -280.0f ), 
			new Vector3(  0.0f,   0.0f, -191.8f ), 
			new Vector3(  0.0f, -15.0f, -165.9f ),
			new Vector3(  0.0f,   0.0f, -174.0f ),
			new Vector3(  0.0f,  11.0f, -255.9f ),
			
			new Vector3( -5.0f,  47.0f, -234.2f ),
			
		};	
		
		// Both leader tables hold 48 entries, one per map button, and are indexed by nStageNum %
		// 48. Positions are local to the button, and rotations are Euler angles in degrees.
		_vLeaderRot = new Vector3[]
		{
			new Vector3( 348, 41,  344 ),
			new Vector3( 010.6f, 107.6f, 343 ),
			new Vector3( 010.6f, 107.6f, 343 ),
			new Vector3( 014.6f, 212,     14.2f ), 
			new Vector3( 356,    267,     20 ),
			new Vector3( 012.7f, 219,     16 ), 
			new Vector3(  15.2f, 123.5f, 346 ),
			new Vector3(344.4f,   27.6f, 346.6f ),
			
			new Vector3( 022,  171,  356 ), 
			new Vector3( 015,  130,  342 ), 
			
			new Vector3( 007,    109, 339 ), 
			new Vector3( 341,     35, 347 ),
			new Vector3( 349,   298,   19.7f ),
			new Vector3( 352.6f,  72,  338.6f ),
			new Vector3( 015.4f, 132,  343 ),
			
			new Vector3( 340,    32,  348 ),
			
			new Vector3( 348, 41,  344 ),
			new Vector3( 010.6f, 107.6f, 343 ),
			new Vector3( 010.6f, 107.6f, 343 ),
			new Vector3( 014.6f, 212,     14.2f ), 
			new Vector3( 356,    267,     20 ),
			new Vector3( 012.7f, 219,     16 ), 
			new Vector3( 015.2f, 123.5f, 346 ),
			new Vector3(344.4f,   27.6f, 346.6f ),
			
			new Vector3( 348, 41,  344 ),
			new Vector3( 010.6f, 107.6f, 343 ),
			new Vector3( 010.6f, 107.6f, 343 ),
			new Vector3( 014.6f, 212,     14.2f ), 
			new Vector3( 356,    267,     20 ),
			new Vector3( 012.7f, 219,     16 ), 
			new Vector3( 015.2f, 123.5f, 346 ),
			new Vector3(344.4f,   27.6f, 346.6f ),
			
			new Vector3( 338,    23,   351 ), 
			new Vector3( 345,    53,   341 ), 
			new Vector3( 022.7f, 190.5f, 004.4f ),
			new Vector3( 017.6f, 137,   345 ), 
			new Vector3( 339,     26,   350 ), 
			
			new Vector3( 346,     53,  341 ), 
			new Vector3( 022.8f,  189.7f, 004 ),
			new Vector3( 021,     203,  009.3f ), 
			new Vector3( 339,     26,   350 ), 
			new Vector3( 349,    062,   339.5f),
			
			new Vector3( 021.5f,  202,  008.9f), 
			new Vector3( 018.5f,  140.4f,346), 
			new Vector3( 341.4f,  37.6f,346), 
			new Vector3( 347,     57,   340), 
			
			new Vector3( 023f,    184.5f,002),
			
			new Vector3( 021f,    205f,    010 )
		};

		// Restores the double EXP toggle from save slot [2, 18]: 0 gives the off sprite and -1,
		// and any other value gives the on sprite and 1.
		if( ScClientSaveData.gSaveData.nClientSaveData[2, 18] == 0 )
		{
			_imgDoubleEXP.sprite = _spDoubleEXP[0];
			nDoubleEXP = -1;
		}
		else
		{
			_imgDoubleEXP.sprite = _spDoubleEXP[1];
			nDoubleEXP = 1;
		}
	}

	/// <summary>
	/// Rebuilds the stage map for the current progress. It replaces the leader model, computes the
	/// area from the last played map stored in save slot [2, 7], updates the lock state and the
	/// rank badges, and chooses the difficulty.
	/// </summary>
	public void SetBattleSelect()
	{
		int imgNum = ScUserData.gUserData.nLeaderID;
		
		nLeaderImg = 0;
		
		if( _objLeader != null )
		{
			// Any earlier leader is destroyed first, so repeated calls leave only one model on the
			// map.
			Destroy( _objLeader );
		}
		
		nLeaderImg = ScGData.gData.GetImgNum( imgNum );
		
		_objLeader = Instantiate( ScLoadAsset.gAsset.pfChar[nLeaderImg] ) as GameObject;
		// The leader is parented to the button of the player's furthest stage. For example,
		// nStageNum 53 gives button 5, which also selects entry 5 of the position and rotation
		// tables.
		_objLeader.transform.SetParent( btnArea[ScUserData.gUserData.nStageNum % 48].transform );
		_objLeader.transform.localPosition = _vLeaderPos[ScUserData.gUserData.nStageNum % 48];
		_objLeader.transform.localRotation = Quaternion.Euler( _vLeaderRot[ScUserData.gUserData.nStageNum % 48] );
		// The scale is applied to a freshly instantiated prefab, so the factor does not compound
		// across calls.
		_objLeader.transform.localScale   *= 0.59f;
			
		_aniLeader  =_objLeader.transform.FindChild("unit").GetComponent<Animation>();
		_strLeaderRunAni = "Unit" + nLeaderImg + "Run";
		// The run clip is named from the image number, for example "Unit3Run" for image 3.
		// SetLeaderRun keeps cross-fading until that clip is playing.
		StartCoroutine( SetLeaderRun() );
		
		// Area = (last map % 48) / 8 using integer division, so there are six areas of eight
		// buttons each. For example, map 69 gives 69 % 48 = 21 and 21 / 8 = 2, so area 2. The
		// result is written back to save slot [2, 6].
		ScClientSaveData.gSaveData.nClientSaveData[2, 6] = Mathf.CeilToInt( (ScClientSaveData.gSaveData.nClientSaveData[2, 7] % 48) / 8 );
		ScClientSaveData.gSaveData.SetWrite();
		
		nAreaNum = ScClientSaveData.gSaveData.nClientSaveData[2, 6];
		// The map jumps straight to the area offset here. Only the arrow buttons animate it
		// through AreaMove.
		_objImgMap.transform.localPosition = _vAreaPos[nAreaNum];
		
		SetLevelList(); // 스테이지 수 -> 리스트
		for( int i = 0; i < 6; i++ )
		{
			tx_AreaName[i].text = ScGData.gData.strDunAreaName[i];
		}	
		
		SetRank();
		
		// 스테이지 수 -> 레벨 UI
		if( ScClientSaveData.gSaveData.nClientSaveData[2, 7] < 48 )
		{
			// The difficulty follows the last played map: below 48 is easy, below 96 is normal and
			// below 144 is hard. A value of 144 or more matches no branch and leaves nAreaLv and
			// the sprite unchanged.
			nAreaLv = 0;
			_imgLevelSelect.sprite = _spLevelSelect[nAreaLv];
			if( ScUserData.gUserData.nStageNum >= 48 )
			{
				// The leader is hidden when the player's furthest stage lies beyond this
				// difficulty's 48 stages, because the button it sits on would then belong to a
				// finished range.
				_objLeader.SetActive( false );
			}
		}
		else if( ScClientSaveData.gSaveData.nClientSaveData[2, 7] < 96 )
		{
			nAreaLv = 1;
			_imgLevelSelect.sprite = _spLevelSelect[nAreaLv];
			if( ScUserData.gUserData.nStageNum >= 96 )
			{
				_objLeader.SetActive( false );
			}
		}
		else if( ScClientSaveData.gSaveData.nClientSaveData[2, 7] < 144 )
		{
			nAreaLv = 2;
			_imgLevelSelect.sprite = _spLevelSelect[nAreaLv];
			if( ScUserData.gUserData.nStageNum >= 144 )
			{
				_objLeader.SetActive( false );
			}
		}
		
		SetSpriteLvBtn();
	}
	/// <summary>
	/// Resets all three difficulty buttons to their normal sprites, then gives only the current
	/// nAreaLv button its selected sprite. Values outside 0 to 2 leave all three normal.
	/// </summary>
	public void SetSpriteLvBtn()
	{
		btn[btn_Easy].GetComponent<Image>().sprite   = _spLevel[0];
		btn[btn_Normal].GetComponent<Image>().sprite = _spLevel[1];
		btn[btn_Hard].GetComponent<Image>().sprite   = _spLevel[2];
		
		switch( nAreaLv )
		{
		case 0 : btn[btn_Easy].GetComponent<Image>().sprite   = _spLevelSelect[0]; break;
		case 1 : btn[btn_Normal].GetComponent<Image>().sprite = _spLevelSelect[1]; break;
		case 2 : btn[btn_Hard].GetComponent<Image>().sprite   = _spLevelSelect[2]; break;
		}
	}
	/// <summary>
	/// Loops over every stage from 0 up to the end of the current difficulty. Each stage maps to
	/// button i % 48, so a higher difficulty overwrites the badge set by a lower one. On normal,
	/// for example, button 5 is written by stage 5 and then by stage 53.
	/// </summary>
	public void SetRank()
	{
		for( int i = 0; i < 48 * (nAreaLv + 1); i++ )
		{
			// Stages at or beyond nStageNum are still locked, so their rank badge is hidden.
			if( i >= ScUserData.gUserData.nStageNum ) // 해금 전 : 아직 스테이지 수보다 클 경우
			{
				btnArea[i % 48].gameObject.transform.FindChild( "img_BG_Rank" ).gameObject.SetActive( false );
			}
			else // 해금 완료 : 전체 스테이지 수보다 작을 경우
			{
				btnArea[i % 48].gameObject.transform.FindChild( "img_BG_Rank" ).gameObject.SetActive( true );
				// The mission rank, cast to int, picks one of the five rank sprites loaded in
				// Start, so it must be between 0 and 4.
				btnArea[i % 48].gameObject.transform.FindChild( "img_BG_Rank" ).gameObject.GetComponent<Image>().sprite = _spMissionRank[( int ) ScUserData.gUserData.nMissionRank[i]];
			}
		}
	}
	/// <summary>
	/// Calls CrossFade once per frame until the animation reports the run clip as playing, then the
	/// coroutine ends.
	/// </summary>
	public IEnumerator SetLeaderRun() 
	{
		while(!_aniLeader.IsPlaying(_strLeaderRunAni)) 
		{
			_aniLeader.CrossFade(_strLeaderRunAni);
			yield return null;
		}
	}
	/// <summary>
	/// Disables Normal below 48 cleared stages and Hard below 96. It only ever sets interactable to
	/// false.
	/// </summary>
	public void SetLevelList()
	{
		if( ScUserData.gUserData.nStageNum < 48 )
		{
			btn[btn_Normal].interactable = false;
		}
		
		if( ScUserData.gUserData.nStageNum < 96 )
		{
			btn[btn_Hard].interactable = false;
		}
	}
	/// <summary>
	/// Prepares the battle-start screen. It returns at once if a network call is already running,
	/// loads the saved formation index from slot [2, 8], and fetches friends only while none are
	/// loaded.
	/// </summary>
	public IEnumerator SetBattleStart()
	{
		if( ScNetMgr.guNetMgr.GetIsNowConnecting() ) yield break;
		
		nTacticsNum = ScClientSaveData.gSaveData.nClientSaveData[2, 8];
		
		// CheckUnitSet runs before SetTacticsArr because it may reset nTacticsNum to 0, and the
		// board must then be drawn for the formation that is actually used.
		CheckUnitSet();
		SetTacticsArr();	
		
		if( _nFriendNum < 1 )
		{
			// Waits for any earlier server exchange to finish before queuing this request.
			while( !ScNetMgr.guNetMgr.GetIsServerComplete() )
			{
				yield return null;
			}
			
			// The request body joins save slot [2, 13], three zeros, the user sequence and the
			// user ID with '=' separators, sent under call code 10104.
			ScNetMgr.guNetMgr.SetNetCallData( ScClientSaveData.gSaveData.nClientSaveData[2, 13].ToString() 
			                                 + "=0" 
			                                 + "=0" 
			                                 + "=0" 
			                                 + "=" + ScGData.gData.strUserSeq
			                                 + "=" + ScGData.gData.strUserID + "=",
			                                 true, 
			                                 10104 );
			ScNetMgr.guNetMgr.StartCoroutine("NetSendData");
			
			// Waits for the reply before SetFriendList reads the result arrays. An empty reply
			// leaves _nFriendNum at 0, so the next visit requests the list again.
			while( !ScNetMgr.guNetMgr.GetIsServerComplete() )
			{
				yield return null;
			}
			
			SetFriendList();
			
		}
	}
	/// <summary>
	/// Redraws the formation in this order: portraits and slot names first, then slot placement on
	/// the board, then the selected tab.
	/// </summary>
	public void SetTacticsArr()
	{
		SetTacticsArrImg();
		SetTacticsArrObj();
		SetTacticsButtonUI();
	}
	/// <summary>
	/// Fills the two mercenary rows with the unit name and face listed in nDunMercenaryImgNum for
	/// the clicked map, and shows their buy buttons.
	/// </summary>
	public void SetMercenaryList()
	{
		// Mercenary 2개
		//0
		Mercenary[0].transform.FindChild("tx_Name").GetComponent<Text>().text 				= ScGData.gData.strUnitName[ScGData.gData.nDunMercenaryImgNum[0, ScUserData.gUserData.nClickMapNum]];
		Mercenary[0].transform.FindChild("img_SenderImg0").GetComponent<Image>().sprite 	= ScGData.gData.sp_UI["UnitFaceS" + ScGData.gData.nDunMercenaryImgNum[0, ScUserData.gUserData.nClickMapNum].ToString()];
		Mercenary[0].transform.FindChild("btn_Buy").gameObject.SetActive( true );
		//1
		Mercenary[1].transform.FindChild("tx_Name").GetComponent<Text>().text 				= ScGData.gData.strUnitName[ScGData.gData.nDunMercenaryImgNum[1, ScUserData.gUserData.nClickMapNum]];
		Mercenary[1].transform.FindChild("img_SenderImg0").GetComponent<Image>().sprite 	= ScGData.gData.sp_UI["UnitFaceS" + ScGData.gData.nDunMercenaryImgNum[1, ScUserData.gUserData.nClickMapNum].ToString()];
		Mercenary[1].transform.FindChild("btn_Buy").gameObject.SetActive( true );
	}
	public void SetFriendList()
	{
		// The reply holds one leading field, then 11 fields per friend. For example, a length of
		// 34 gives (34 - 1) / 11 = 3 friends.
		_nFriendNum = (ScNetMgr.guNetMgr.GetNetResultDataStr().Length - 1)/ 11;  
		
		for( int i = 0; i < 30; i++ )
		{
			if( i < _nFriendNum )
			{
				// Within a record starting at i * 11 + 1, the first three fields are the friend
				// ID, unit ID and unit level. The fields at offsets +1, +4 and +7 give the three
				// unit IDs shown as portraits.
				strFriendID[i] 		= ScNetMgr.guNetMgr.GetNetResultDataStr()[i * 11 + 1];
				strFriendUnitID[i] 	= ScNetMgr.guNetMgr.GetNetResultDataStr()[i * 11 + 2];
				strFriendUnitLv[i] 	= ScNetMgr.guNetMgr.GetNetResultDataStr()[i * 11 + 3];
				
				int[] imgNum = new int[3];
				imgNum[0] = ScGData.gData.GetImgNum( int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr()[i * 11 + 2] ));
				imgNum[1] = ScGData.gData.GetImgNum( int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr()[i * 11 + 5] ));
				imgNum[2] = ScGData.gData.GetImgNum( int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr()[i * 11 + 8] ));
				
				objFriend[i].transform.FindChild("tx_Name").GetComponent<Text>().text = ScNetMgr.guNetMgr.GetNetResultHanStr()[i];
				
				for ( int j = 0; j < 3; j++ )
				{
					// An image number of -1 hides that portrait slot. Otherwise the small face
					// sprite "UnitFaceS" + number is used.
					if ( imgNum[j] == -1 )
					{
						objFriend[i].transform.FindChild("img_Sender" + j ).gameObject.SetActive( false );
					}
					else
					{
						objFriend[i].transform.FindChild("img_Sender" + j + "/Image" ).GetComponent<Image>().sprite 
							= ScGData.gData.sp_UI["UnitFaceS" + imgNum[j].ToString()];
					}
				} 
				
				// Each filled row starts unselected, with its clear button and highlight hidden.
				objFriendClear[i].SetActive( false );
				objSelectBG[i].SetActive( false );
				
				objFriend[i].SetActive( true );	
			}
		}
		
		// A new list is always shown in descending order with the matching sort icon, and the
		// chosen friend is reset to "0", meaning none selected.
		nSortGrade = -1;
		_imgSortGrade.sprite = _spSortGrade2;
		FriendSort(nSortGrade);
		
		ScUserData.gUserData.strBattleSelectFriendID = "0";
		
	}
	/// <summary>
	/// Redraws the portraits of formation nTacticsNum. Each slot name is reset to a two-digit index
	/// plus "seq" and ten zeros, then overwritten with the unit's sequence number when a unit is
	/// assigned there.
	/// </summary>
	public void SetTacticsArrImg()
	{
		int i = 0;
		
		for( ; i < 9; i++ ) // 9명의 전술의 숫자, 능력치 초기화
		{
			objTacticsArr[i].name = i.ToString("00") + "seq0000000000";
		}
		
		i = 0;
		
		for( ; i < ScUserData.gUserData.nNowAllUnitNum; i++ ) // 유닛마다 기존 정보 읽기
		{
			for( int j = 0; j < 9; j++ ) // 9칸 마다 찾기
			{
				// nTeamOrder[formation, unit] holds the slot, 0 to 8, of that unit in the
				// formation. Units with any other value are not drawn.
				if( ScUserData.gUserData.nTeamOrder[nTacticsNum, i] == j )
				{
					// Records the image of each deployed unit at formation * POSCOUNT + slot, so
					// each formation has its own block of entries.
					ScUserData.gUserData.nDeployImgNum[nTacticsNum * ScGData.POSCOUNT + j] = ScUserData.gUserData.nImgNum[i];
					
					img_TacticsArr_Face[j].sprite    = ScGData.gData.sp_UI[ "UnitFaceS" + ScUserData.gUserData.nImgNum[i] ];
					img_TacticsArr_Outline[j].sprite = ScUnitMenu.gUnitMenu.sp_OutLine_Tactics[j];

					img_TacticsArr_Face[j].color		= Color.white;     
					
					objTacticsArr[j].name = j.ToString("00") + "seq" + ScUserData.gUserData.nUnitSeq[i];
				}
			}
		}
		
		i = 0;
		
		for( ; i < 9; i++ ) // 유닛의 seq가 하나라도 0이 아닌 경우 visible on
		{
			// Characters 5 to 14 follow the "00seq" prefix. If they are still the zeros written by
			// the first loop, no unit was assigned, and the slot is made fully transparent.
			if( objTacticsArr[i].name.Substring( 5, 10 ) == "0000000000" )
			{
				img_TacticsArr_Face[i].color 		= new Color(1, 1, 1, 0);
				img_TacticsArr_Outline[i].color 	= new Color(1, 1, 1, 0);
				
			}
			else
			{
				img_TacticsArr_Face[i].color 	= Color.white;
				img_TacticsArr_Outline[i].color = Color.white;
			}
		}
	}
	/// <summary>
	/// Moves each of the nine slot objects under the board cell named "img_Space" + X + Z for the
	/// current formation. For example, X = 2 and Z = 5 give "img_Space25". The pair "88" skips the
	/// slot and leaves it where it is.
	/// </summary>
	public void SetTacticsArrObj()
	{
		int j = 0;
		string sBoardArray = string.Empty; // 위치 정보
		
		for ( j = 0 ; j < 9 ; j++ )
		{
			sBoardArray = ScUserData.gUserData.nTacticsX[nTacticsNum, j].ToString() + ScUserData.gUserData.nTacticsZ[nTacticsNum, j].ToString();
			
			if ( sBoardArray == "88" )
			{
				continue;
			}
			
			objTacticsArr[j].transform.SetParent( objTacticsBoard.transform.FindChild("img_Space" + sBoardArray ));
			// A z of -1 keeps the unit in front of the board cell it was moved into.
			objTacticsArr[j].transform.localPosition = new Vector3( 0, 0, -1 );
		}
	}
	/// <summary>
	/// Hides all three formation-select overlays, then shows only the current one, so nTacticsNum
	/// must be between 0 and 2.
	/// </summary>
	public void SetTacticsButtonUI()
	{
		btnTacticsSelect[0].SetActive(false);
		btnTacticsSelect[1].SetActive(false);
		btnTacticsSelect[2].SetActive(false);
		
		btnTacticsSelect[nTacticsNum].SetActive(true);
	}
	/// <summary>
	/// Looks for any unit placed in slots 0 to 8 of the second formation. If there is none, the
	/// second tab is disabled, and a selected formation other than 0 falls back to 0, both in
	/// memory and in save slot [2, 8].
	/// </summary>
	public void CheckUnitSet()
	{
		bool isSet = false;
		
		for( int i = 0; i < ScUserData.gUserData.nNowAllUnitNum; i++ )
		{
			for( int j = 0; j < 9; j++ )
			{
				if( ScUserData.gUserData.nTeamOrder[1, i] == j )
				{
					isSet = true;
					break;
				}
			}
			if( isSet ) break;
		}
		
		if( !isSet ) // 둘다 
		{
			if( nTacticsNum == 0 )
			{
				btn[btn_Tactics2].interactable = false;
			}
			else
			{
				btn[btn_Tactics2].interactable = false;
				nTacticsNum = 0;
				ScClientSaveData.gSaveData.nClientSaveData[2, 8] = 0;
			}
		}
		else // 2번째 전술칸에 있으면 
		{
			btn[btn_Tactics2].interactable = true;
		}
	}
	
	/// <summary>
	/// Handles a click on map button n, 0 to 47. The stage number adds 48 per difficulty, so button
	/// 5 on hard is stage 101.
	/// </summary>
	public void EventBattleSelectMenuButton( int n )
	{
		ScSound.guSound.PlayButtonSound();
		
		ScUserData.gUserData.nClickMapNum = n + nAreaLv * 48;
		
		if( n == 100 )
		{
			
		}
		else
		{
			// Stages above the player's progress cannot be entered, so only a message popup is
			// shown.
			if( ScUserData.gUserData.nStageNum < ScUserData.gUserData.nClickMapNum ) // 현재 스테이지 수보다 큰 스테이지를 눌렀을 때
			{
				ScPopUpMenu.gPopUpMenu.SetMessagePopUp( ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_CantEnter"), ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_CantEnter"), 0 );
			}
			else
			{
				if( ScUserData.gUserData.nTutorial == 0 )
				{
					ScTutorial.gTutorial.NextTutorialStep();	
				}
				
				// Pushes menu 17 onto the menu stack and activates whatever is now on top, which
				// opens the battle-start screen.
				ScGData.gData.MenuDepth.Add(17);
				ScMainMenu.gMainMenu.SetMenuActive((int)ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count-1]);	
				ScTopMenu.gTopMenu.SetTopMenu((int)ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count-1]);
				
				ScAdMob.gAdMob.SetBannerViewActive( false );
			}
		}
	}
	
	/// <summary>
	/// Central handler for the fixed buttons, keyed by the btn_* constants.
	/// </summary>
	public void EventBattleSelect( int n )
	{
		ScSound.guSound.PlayButtonSound();
		
		switch( n )
		{
		case btn_Right		: 	// 스테이지 오른쪽 화살표 클릭
			StopCoroutine("AreaMove");
			
			// Arrow navigation wraps around the six areas: right from 5 goes to 0, and left from 0
			// goes to 5.
			if( nAreaNum == 5 )
			{
				nAreaNum = 0;
			}
			else
			{
				nAreaNum++;
			}
			
			// AreaMove reads nAreaNum on every frame, so it slides toward the area just set.
			StartCoroutine( AreaMove() );
			break;
		case btn_Left		:	// 스테이지 왼쪽 화살표 클릭
			StopCoroutine("AreaMove");
			
			if( nAreaNum == 0 )
			{
				nAreaNum = 5;
			}
			else
			{
				nAreaNum--;
			}
			
			StartCoroutine( AreaMove() );
			break;			 
		case btn_NowLv		:	// 현재 난이도 클릭
			// Each click flips the list state, so the list moves back and forth between its two
			// stored positions.
			nLvListState *= -1;
			
			if( nLvListState == -1 )
			{
				nLvSelectNum = 0;
			}
			else
			{
				nLvSelectNum = 1;
			}
			
			StartCoroutine( DifficultListView() );
			break;
		case btn_Easy		:
			// Choosing a difficulty flips the list state as well, so the list also moves after a
			// pick.
			nLvListState *= -1;
			
			if( nLvListState == -1 )
			{
				nLvSelectNum = 0;
			}
			else
			{
				nLvSelectNum = 1;
			}
			nAreaLv = 0;
			
			StartCoroutine( DifficultListView() );
			_imgLevelSelect.sprite = _spLevelSelect[nAreaLv];
			SetSpriteLvBtn();
			SetRank();
			// On easy, the leader stays visible only while the player's progress is still inside
			// stages 0 to 47. The run animation is restarted because the object was just
			// reactivated.
			if( ScUserData.gUserData.nStageNum >= 48 )
			{
				_objLeader.SetActive( false );
			}
			else
			{
				_objLeader.SetActive( true );
				
				StartCoroutine( SetLeaderRun() );
			}
			
			break;
		case btn_Normal	:
			// Normal and Hard respond only once 48 or 96 stages are cleared respectively.
			// Otherwise the click just plays the sound.
			if( ScUserData.gUserData.nStageNum >= 48 )
			{
				nLvListState *= -1;
				
				if( nLvListState == -1 )
				{
					nLvSelectNum = 0;
				}
				else
				{
					nLvSelectNum = 1;
				}
				nAreaLv = 1;
				
				StartCoroutine( DifficultListView() );
				_imgLevelSelect.sprite = _spLevelSelect[nAreaLv];
				SetSpriteLvBtn();
				SetRank();
				if( ScUserData.gUserData.nStageNum >= 96 )
				{
					_objLeader.SetActive( false );
				}
				else
				{
					_objLeader.SetActive( true );
					
					StartCoroutine( SetLeaderRun() );
				}
			}
			
			break;
		case btn_Hard	:
			if( ScUserData.gUserData.nStageNum >= 96 )
			{
				nLvListState *= -1;
				
				if( nLvListState == -1 )
				{
					nLvSelectNum = 0;
				}
				else
				{
					nLvSelectNum = 1;
				}
				nAreaLv = 2;
				
				StartCoroutine( DifficultListView() );
				_imgLevelSelect.sprite = _spLevelSelect[nAreaLv];
				SetSpriteLvBtn();
				SetRank();
				if( ScUserData.gUserData.nStageNum >= 144 )
				{
					_objLeader.SetActive( false );
				}
				else
				{
					_objLeader.SetActive( true );
					
					StartCoroutine( SetLeaderRun() );
				}
			}
			break;
		case btn_Tactics1_Select : // 전술 버튼 누름
			nTacticsNum = 0;
			SetTacticsArr();
			// The chosen formation is kept in save slot [2, 8], which SetBattleStart reads back on
			// the next visit.
			ScClientSaveData.gSaveData.nClientSaveData[2, 8] = 0;
			break;
		case btn_Tactics2_Select :
			nTacticsNum = 1;
			SetTacticsArr();
			ScClientSaveData.gSaveData.nClientSaveData[2, 8] = 1;
			break;
		case btn_Tactics3_Select :
			nTacticsNum = 2;
			SetTacticsArr();
			ScClientSaveData.gSaveData.nClientSaveData[2, 8] = 2;
			break;
			
			// 우측 버튼
		case btn_BattleStart	:
			// CheckBattleStart shows its own popup on failure, so returning here is enough.
			if( !CheckBattleStart() ) return;
			
			if( ScUserData.gUserData.nTutorial == 0 )
			{
				ScUserData.gUserData.nTutorial = 1;
				ScTutorial.gTutorial.ExitTutorialStep();
			}
			
			ScGData.gData.strChangeScenesName = "SnBattle";
			// The empty loading scene is loaded first, and the ScGameLoading coroutine named after
			// SnBattle handles the move into the battle.
			AsyncOperation async_load = Application.LoadLevelAsync("SnEmptyLoading");
			ScGameLoading.gGameLoading.StartCoroutine(ScGameLoading.gGameLoading.LoadingStart(5f, "SnBattle", async_load));
			
			ScGData.gData.nLoadMapNum = ScUserData.gUserData.nClickMapNum;
			ScGData.gData.nBattleType = 0;
			// Saving the clicked map as the last played map is what lets SetBattleSelect reopen on
			// its area and difficulty.
			ScClientSaveData.gSaveData.nClientSaveData[2, 7] = ScUserData.gUserData.nClickMapNum;
			ScClientSaveData.gSaveData.SetWrite();
			
			break;
			
		case btn_UnitMgr	:
			isSetBattleStart = true;
			ScUnitMenu.gUnitMenu.nTacticsNum = nTacticsNum;
			
			// Menu 1 is pushed onto the same menu stack, with the current formation index handed
			// over first.
			ScGData.gData.MenuDepth.Add(1);
			ScMainMenu.gMainMenu.SetMenuActive((int)ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count-1]);	
			ScTopMenu.gTopMenu.SetTopMenu((int)ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count-1]);
			break;
			
		case btn_Sort	: // 오름차순 <-> 내림자순
			// Toggles between ascending (1) and descending (-1), re-sorts the rows and swaps the
			// icon to match.
			nSortGrade *= -1;
			FriendSort( nSortGrade );
			
			if( nSortGrade == 1 )
			{
				_imgSortGrade.sprite = _spSortGrade1;
			}
			else
			{
				_imgSortGrade.sprite = _spSortGrade2;
			}
			break;
			
			
		case btn_DoubleEXP: // 경험치 2배 : 500골드
			// Switching double EXP on needs at least 500 gold, and a confirm popup is shown
			// otherwise. Switching it off has no condition. Gold is not deducted here, and
			// CheckBattleStart checks it again before a battle.
			if( ScClientSaveData.gSaveData.nClientSaveData[2, 18] == 0 )
			{
				if( ScUserData.gUserData.nGold < 500 )
				{
					ScPopUpMenu.gPopUpMenu.SetConfirmPopUp(0, 0);
				}
				else
				{
					nDoubleEXP *= -1;
					
					if( nDoubleEXP == -1 )
					{
						_imgDoubleEXP.sprite = _spDoubleEXP[0];
						ScClientSaveData.gSaveData.nClientSaveData[2, 18] = 0;
					}
					else
					{
						_imgDoubleEXP.sprite = _spDoubleEXP[1];
						ScClientSaveData.gSaveData.nClientSaveData[2, 18] = 1;
					};
					
					ScClientSaveData.gSaveData.SetWrite();
				}
			}
			else
			{
				nDoubleEXP *= -1;
				
				if( nDoubleEXP == -1 )
				{
					_imgDoubleEXP.sprite = _spDoubleEXP[0];
					ScClientSaveData.gSaveData.nClientSaveData[2, 18] = 0;
				}
				else
				{
					_imgDoubleEXP.sprite = _spDoubleEXP[1];
					ScClientSaveData.gSaveData.nClientSaveData[2, 18] = 1;
				}
				
				ScClientSaveData.gSaveData.SetWrite();
			}
			
			break;	
			
		case btn_Repeat : // 스테이지 반복하기
			if( !CheckBattleStart() ) return;
			
			// The player's current furthest stage cannot be repeated. Any other unlocked stage
			// leads to confirm popup 27, which is given the red flag count.
			if( ScUserData.gUserData.nStageNum == ScUserData.gUserData.nClickMapNum )
			{
				ScPopUpMenu.gPopUpMenu.SetMessagePopUp( ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message"), ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_CannotRepeatMission"), 0 );
			}
			else
			{
				ScPopUpMenu.gPopUpMenu.SetConfirmPopUp(27, ScUserData.gUserData.nRedFlags);
			}
			
			break;
			
		} // end of switch
	}
	
	// 친구리스트
	// 정렬
	public void FriendSort( int Type ) 
	{
		int[] UnitNum 	= new int[_nFriendNum];
		int[] IndexImg  = new int[_nFriendNum];
		int i = 0, j = 0;
		int temp;
		
		for( i = 0; i < _nFriendNum; i++ )
		{
			UnitNum[i] = int.Parse(strFriendUnitID[i].Substring(4,1)) * 100 + int.Parse( strFriendUnitLv[i] );
			IndexImg[i] = i;
		}
		
		// A bubble sort swaps the keys together with their row indices. Strict comparisons keep
		// equal keys in their original order.
		for( i = 0; i < _nFriendNum- 1; i++ )
		{
			for( j = 0; j < _nFriendNum-1-i; j++ )
			{
				if( Type == 1 )
				{
					if( UnitNum[j] > UnitNum[j+1] )
					{
						temp 		= UnitNum[j];
						UnitNum[j]  = UnitNum[j+1];
						UnitNum[j+1]= temp;
						
						temp 		= IndexImg[j];
						IndexImg[j]  = IndexImg[j+1];
						IndexImg[j+1]= temp;
					}
				}
				else
				{
					if( UnitNum[j] < UnitNum[j+1] )
					{
						temp 		= UnitNum[j];
						UnitNum[j]  = UnitNum[j+1];
						UnitNum[j+1]= temp;
						
						temp 		= IndexImg[j];
						IndexImg[j]  = IndexImg[j+1];
						IndexImg[j+1]= temp;
					}
				}
			}
		}
		// Each row in sorted order is moved to the end of the scroll content, which leaves the
		// rows in sorted order after the mercenary entries that share the same parent.
		for( i = 0; i < _nFriendNum; i++ )
		{
			objFriend[IndexImg[i]].SetActive( false );
			objFriend[IndexImg[i]].SetActive( true );
			objFriend[IndexImg[i]].transform.SetAsLastSibling();
		}
	}
	
	// 저장된 전역 데이터
	// 유닛선택 체크
	public bool CheckBattleStart()
	{
		if( ScUserData.gUserData.nRedFlags < 1 )
		{
			ScPopUpMenu.gPopUpMenu.SetMessagePopUp( ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_NotEnoughFlag"), ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_NotEnoughFlag"), 0 );
			return false;
		}
		else
		{
			// Capacity comes from the nMaxUnit table, indexed by the player's upgrade level
			// nUnitMax. The item check below works the same way.
			if( ScUserData.gUserData.nNowAllUnitNum == ScGData.gData.nMaxUnit[ScUserData.gUserData.nUnitMax] ) // 최대 유닛 초과시
			{
				ScPopUpMenu.gPopUpMenu.SetMessagePopUp( ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_NotEnoughCharInven"), ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_NotEnoughCharInven"), 0 );
				return false;
			}
			else if( ScUserData.gUserData.nNowAllItemNum == ScGData.gData.nMaxItem[ScUserData.gUserData.nItemMax] ) // 최대 아이템 초과시
			{
				ScPopUpMenu.gPopUpMenu.SetMessagePopUp( ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_NotEnoughItemInven"), ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_NotEnoughItemInven"), 0 );
				return false;
			}
			else if( ScClientSaveData.gSaveData.nClientSaveData[2, 18] == 1 && ScUserData.gUserData.nGold < 500 ) // 500원 표시
			{
				ScPopUpMenu.gPopUpMenu.SetMessagePopUp( ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message"), ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_NotEnoughDoubleEXPGold"), 0 );
				return false;
			}
		}
		
		return true;
	}
	/// <summary>
	/// Each frame moves the map a fraction Time.deltaTime * 5 of the remaining distance, roughly 8
	/// % at 60 frames per second, and stops once it is within 0.01 units.
	/// </summary>
	public IEnumerator AreaMove()
	{
		while( Vector3.Distance(_objImgMap.transform.localPosition, _vAreaPos[nAreaNum]) > 0.01f ) 
		{
			_objImgMap.transform.localPosition = Vector3.Lerp( _objImgMap.transform.localPosition, _vAreaPos[nAreaNum], Time.deltaTime * 5 );
			yield return null;
		}
	}
	/// <summary>
	/// Uses the same easing as AreaMove, but for the difficulty list and its target nLvSelectNum.
	/// </summary>
	public IEnumerator DifficultListView()
	{
		while( Vector3.Distance(_objLvSelect.transform.localPosition, _vLvListPos[nLvSelectNum]) > 0.01f ) 
		{
			_objLvSelect.transform.localPosition = Vector3.Lerp( _objLvSelect.transform.localPosition, _vLvListPos[nLvSelectNum], Time.deltaTime * 5 );
			yield return null;
		}
	}
	
	/// <summary>
	/// Only one friend can be selected at a time: Select highlights row n and clears every other
	/// loaded row, while Clear resets the choice to "0".
	/// </summary>
	public void EventFriendBtn(string str, int n)
	{
		ScSound.guSound.PlayButtonSound();
		
		switch( str )
		{
		case "btn_Select" :
			objFriendClear[n].SetActive( true );
			objSelectBG[n].SetActive( true );
			// Fades the highlight image in after it has been activated. The numeric arguments are
			// passed straight to ScAnimation.
			StartCoroutine( ScAnimation.gAnimation.AniImageAlphaActiveSelf(objSelectBG[n], objSelectBG[n].transform.FindChild("img_0").GetComponent<Image>(), 0.5f, 1, 1, 0.1f) );
			
			for( int i = 0; i < _nFriendNum; i++ )
			{
				if ( i != n )
				{
					objFriendClear[i].SetActive( false );
					objSelectBG[i].SetActive( false );
				}
			}
			// The ID stored here is the only thing that tells later code which friend was chosen
			// for the battle.
			ScUserData.gUserData.strBattleSelectFriendID = strFriendID[n];
			break;
			
		case "btn_Clear" :
			objFriendClear[n].SetActive( false );
			objSelectBG[n].SetActive( false );
			ScUserData.gUserData.strBattleSelectFriendID = "0";
			break;
			
		}
	}
	
}

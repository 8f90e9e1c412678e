/*
 * Drives the main menu's top bar. It shows the currency counters and four flag stocks, counts down
 * each flag's regeneration, chooses which widgets and which screen title appear for the current
 * menu step, and handles the bar's return and shop buttons. Start caches every child widget, wires
 * the buttons and lays out the main step. Server replies go through SetTopMoney or SetTopMoneyCash
 * into ScUserData. SetTopMenuData then refreshes the labels and starts a SetTimer coroutine for
 * each flag below its cap, and SetTimer first calls RecoverFlags to credit time that has already
 * passed. Navigation is a stack of step values in ScGData.gData.MenuDepth: shop buttons push
 * STEP_MAIN_SHOP, and return pops the top and re-lays out the bar for the new top.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.Collections;
using System;

/// <summary>
/// Start stores this component in the static gTopMenu, and code here, including SetTopMoney and
/// EventTopMenuButton, reaches the bar through that field, so one live instance is expected.
/// </summary>
public class ScTopMenu : MonoBehaviour 
{
	/// <summary>
	/// Button ids. They index _btn and select the branch in EventTopMenuButton. Values 1 to 3 are
	/// also passed unchanged to ScShopMenu.EventShopMenuButton, so renumbering them changes what
	/// the shop receives.
	/// </summary>
	private const int btn_Return					= 0;					// 2016.04.13 -     
	private const int btn_FlagsShop					= 1;					// 2016.04.13 -     
	private const int btn_GoldShop					= 2;					// 2016.04.13 -     
	private const int btn_ShardShop					= 3;					// 2016.04.13 -   

	/// <summary>
	/// These are public, but Start overwrites each of them by looking up named children under the
	/// main menu's "TopMenu UI", so any Inspector assignment is replaced.
	/// </summary>
	public GameObject	TopMenu;									// 2016.04.13 -    
	/// <summary>
	/// Each flag group holds a tx_Num count label and a tx_Timer countdown label. The layout
	/// methods below show at most one of these four groups at a time.
	/// </summary>
	public GameObject	RedFlagsData, BattleFlagsData, GoldFlagsData, GreenFlagsData;	// 2016.04.13 -   
	/// <summary>
	/// Currency groups. Each one also holds an img_Twinkle/image child that SetTwinkle animates,
	/// and gold and shard hold the shop buttons wired in Start.
	/// </summary>
	public GameObject	GoldData, ShardData, MedalData;					// 2016.04.13 -  ,  ,  
	public GameObject	Return,HotTime;											// 2016.04.13 -  

	/// <summary>
	/// These images are animated by SetTwinkle. They are found at the path img_Twinkle/image inside
	/// their currency group.
	/// </summary>
	private Image		_imgTwinkleGold, _imgTwinkleShard, _imgTwinkleMedal;		// 2016.04.13 -  ,  ,  

	/// <summary>
	/// Screen title objects indexed by ENUM_SCENE_STEP value. Slots for steps without a title stay
	/// null, and two pairs of steps share one object.
	/// </summary>
	private GameObject[]	_MenuTitle;										// 2016.04.13 -     
	private Button[]	_btn;												// 2016.04.13 -   

	/// <summary>
	/// Slot positions used by the layout methods. Type0 has four slots, type1 three and type2 two,
	/// all on the row y 320, with slot 0 the rightmost at x 630.
	/// </summary>
	private Vector3[]	_vTopType0, _vTopType1, _vTopType2;						// 2016.04.13 - Top   
	/// <summary>
	/// Offsets handed to ScAnimation.AnimationTwinkle. SetTwinkle passes each array's Length as the
	/// count, so the offsets and the count stay in step.
	/// </summary>
	private Vector3[]	_vTwinkleGold, _vTwinkleShard;						// 2016.04.13 -   
	/// <summary>
	/// SetHotTimePosition uses index 0 for STEP_MAIN and index 1 for STEP_MAIN_BATTLESELECT.
	/// </summary>
	private Vector2[]	_vHotTimePos;											// 2017.03.21 -      

	/// <summary>
	/// Count and countdown labels for each flag. SetTopMenuDataText, SetTimer and RecoverFlags all
	/// write the count labels.
	/// </summary>
	private Text		_txRedFlags, _txRedFlagsTimer;							// 2016.04.13 -       
	private Text		_txBattleFlags, _txBattleFlagsTimer;					// 2016.04.13 -       
	private Text		_txGoldFlags, _txGoldFlagsTimer;						// 2016.04.13 -       
	private Text		_txGreenFlags, _txGreenFlagsTimer;						// 2016.04.13 -       
	private Text		_txGold, _txShard, _txMedal;							// 2016.04.13 -     

	/// <summary>
	/// True while the matching SetTimer coroutine is meant to run. SetTopMenuData checks it so that
	/// a second countdown is not started for the same flag, and each SetTimer branch clears it when
	/// its loop ends.
	/// </summary>
	private bool		_isRedFlagTimerOn;										// 2016.04.13 -          
	private bool		_isBattleFlagTimerOn;									// 2016.04.13 -          
	private bool		_isGoldFlagTimerOn;										// 2016.04.13 -          
	private bool		_isGreenFlagTimerOn;									// 2016.04.13 -          

	/// <summary>
	/// Set by SetHotTime. While it is false, SetHotTimePosition does nothing.
	/// </summary>
	private bool		_isHotTime;

	/// <summary>
	/// Seconds left until the next flag of each kind. SetTimer counts these down once a second,
	/// SetTopMenuData may overwrite the red one, and the getters and setters at the end expose
	/// them.
	/// </summary>
	private int			_nRedFlagTime, _nBattleFlagTime, _nGoldFlagTime, _nGreenFlagTime;		// 2016.04.13 -   

	/// <summary>
	/// The red flag count held locally just before SetTopMoney or SetTopMoneyCash overwrites it
	/// with the server value. SetTopMenuData compares the two to decide whether the running red
	/// countdown needs resyncing.
	/// </summary>
	private int _nRedFlagCalculatedByClient;										// 2016.04.13 -   

	/// <summary>
	/// Null until Start runs, so nothing may call through it earlier.
	/// </summary>
	public static ScTopMenu gTopMenu;										// 2016.04.13 - ScTopMenu 

	/// <summary>
	/// The order matters. Arrays and positions are built first, then widgets are looked up, then
	/// SetTopMenu lays out the main step, and only then are the button listeners attached.
	/// </summary>
	void Start(){														// 2016.04.13 - 
		gTopMenu = this;													// 2016.04.13 - ScTopMenu   
		// The array has 23 slots, so every ENUM_SCENE_STEP value used as an index below must be
		// under 23, or Start throws IndexOutOfRangeException.
		_MenuTitle = new GameObject[23];									// 2017.08.31 - MenuTitle  
		_btn = new Button[4];												// 2016.04.13 -      

		// The array sizes match the slot counts the layout methods use: type0 has four widgets,
		// type1 three, type2 two.
		_vTopType0 = new Vector3[4];										// 2016.04.13 - Top type0  
		_vTopType1 = new Vector3[3];										// 2016.04.13 - Top type1  
		_vTopType2 = new Vector3[2];										// 2016.04.13 - Top type2  
		_vTwinkleGold = new Vector3[8];										// 2016.04.13 -   
		_vTwinkleShard = new Vector3[4];									// 2016.04.13 -   
		_vHotTimePos = new Vector2[2];										// 2017.03.21 -     

		// The x values are slot positions from right to left. Under SetAllTop, slot 0 at 630 takes
		// medals and slot 3 at -82 takes the flag group.
		_vTopType0[0] = new Vector3 (630, 320, 0);							// 2016.04.13 -  -  Top0 -  
		_vTopType0[1] = new Vector3 (440, 320, 0);							// 2016.04.13 -  -  Top0 -  
		_vTopType0[2] = new Vector3 (198, 320, 0);							// 2016.04.13 -  -  Top0 -  
		_vTopType0[3] = new Vector3 (-82, 320, 0);							// 2016.04.13 -  -  Top0 -  

		// The type1 layout puts its third widget, a flag group, at x 108.
		_vTopType1[0] = new Vector3 (630, 320, 0);							// 2016.04.13 -  -  Top1 -  
		_vTopType1[1] = new Vector3 (388, 320, 0);							// 2016.04.13 -  -  Top1 -  
		_vTopType1[2] = new Vector3 (108, 320, 0);							// 2016.04.13 -  -  Top1 -  

		// The type2 layout puts gold at x 630 and red flags at x 350.
		_vTopType2[0] = new Vector3 (630, 320, 0);							// 2016.04.13 -  -  Top2 -  
		_vTopType2[1] = new Vector3 (350, 320, 0);							// 2016.04.13 -  -  Top2 -  

		// Eight gold twinkle offsets, starting at the origin. They are relative to the twinkle
		// image's parent.
		_vTwinkleGold[0] = new Vector3 (0, 0, 0);							// 2016.04.13 -    
		_vTwinkleGold[1] = new Vector3 (35, 12, 0);							// 2016.04.13 -    
		_vTwinkleGold[2] = new Vector3 (43, -26, 0);						// 2016.04.13 -    
		_vTwinkleGold[3] = new Vector3 (8, -28, 0);							// 2016.04.13 -    
		_vTwinkleGold[4] = new Vector3 (33, -20, 0);						// 2016.04.13 -    
		_vTwinkleGold[5] = new Vector3 (21, 5, 0);							// 2016.04.13 -    
		_vTwinkleGold[6] = new Vector3 (13, 2, 0);							// 2016.04.13 -    
		_vTwinkleGold[7] = new Vector3 (11, -12, 0);						// 2016.04.13 -    

		// Four shard twinkle offsets, also starting at the origin.
		_vTwinkleShard[0] = new Vector3 (0, 0, 0);							// 2016.04.13 -    
		_vTwinkleShard[1] = new Vector3 (-14, 30, 0);						// 2016.04.13 -    
		_vTwinkleShard[2] = new Vector3 (-39, 25, 0);						// 2016.04.13 -    
		_vTwinkleShard[3] = new Vector3 (-21, -10, 0);						// 2016.04.13 -    

		// Badge positions given as Vector2. When assigned to localPosition they are widened to
		// Vector3 with z 0.
		_vHotTimePos[0] = new Vector2 (543, -217);							// 2017.03.21 - HotTime  
		_vHotTimePos[1] = new Vector2 (-340, 245);							// 2017.03.21 - HotTime  

		// FindChild returns null when a name is missing, and reading .gameObject on null throws
		// NullReferenceException. These names must therefore match the scene hierarchy, and
		// ScMainMenu.gMainMenu must already be set when this Start runs.
		TopMenu		= ScMainMenu.gMainMenu.TopMenu.transform.FindChild("TopMenu UI").gameObject;	// 2016.04.13 -     
		RedFlagsData= TopMenu.transform.FindChild("RedFlagsData").gameObject;					// 2016.04.13 -   
		BattleFlagsData= TopMenu.transform.FindChild("BattleFlagsData").gameObject;				// 2016.04.13 -   
		GoldFlagsData= TopMenu.transform.FindChild("GoldFlagsData").gameObject;					// 2016.04.13 -   
		GreenFlagsData = TopMenu.transform.FindChild("GreenFlagsData").gameObject;				// 2016.04.13 -   
		GoldData	= TopMenu.transform.FindChild("GoldData").gameObject;						// 2016.04.13 -  
		ShardData	= TopMenu.transform.FindChild("ShardData").gameObject;						// 2016.04.13 -  
		MedalData	= TopMenu.transform.FindChild("MedalData").gameObject;						// 2016.04.13 -  
		Return		= TopMenu.transform.FindChild("btn_Return").gameObject;						// 2016.04.13 -  
		HotTime		= TopMenu.transform.FindChild("HotTime").gameObject;						// 2017.03.21 -      

		// A path with a slash searches nested children, so each currency group needs img_Twinkle
		// with an image child that has an Image component.
		_imgTwinkleGold = GoldData.transform.FindChild("img_Twinkle/image").GetComponent<Image>();	// 2016.04.13 -      
		_imgTwinkleShard = ShardData.transform.FindChild("img_Twinkle/image").GetComponent<Image>();// 2016.04.13 -      
		_imgTwinkleMedal = MedalData.transform.FindChild("img_Twinkle/image").GetComponent<Image>();// 2017.10.26 -      

		// Both quest steps map to img_Title_Quest, and FRIEND_VISIT and OTHERPROFILE both map to
		// img_Title_Visit. Activating either step of a pair shows the same object.
		_MenuTitle[(int)ENUM_SCENE_STEP.STEP_MAIN_MAIL]					= TopMenu.transform.FindChild("MenuTitle/img_Title_Mail").gameObject;				// 2017.08.31 -   
		_MenuTitle[(int)ENUM_SCENE_STEP.STEP_MAIN_UNITINFO]				= TopMenu.transform.FindChild("MenuTitle/img_Title_UnitDetail").gameObject;			// 2017.08.31 -     
		_MenuTitle[(int)ENUM_SCENE_STEP.STEP_MAIN_QUEST]	= TopMenu.transform.FindChild("MenuTitle/img_Title_Quest").gameObject;				// 2017.08.31 -   
		_MenuTitle[(int)ENUM_SCENE_STEP.STEP_MAIN_PERIODQUEST]		= TopMenu.transform.FindChild("MenuTitle/img_Title_Quest").gameObject;				// 2017.08.31 -   
		_MenuTitle[(int)ENUM_SCENE_STEP.STEP_MAIN_FRIEND_LIST]			= TopMenu.transform.FindChild("MenuTitle/img_Title_Friend").gameObject;				// 2017.08.31 -   
		_MenuTitle[(int)ENUM_SCENE_STEP.STEP_MAIN_FRIEND_VISIT]			= TopMenu.transform.FindChild("MenuTitle/img_Title_Visit").gameObject;				// 2017.08.31 -   
		_MenuTitle[(int)ENUM_SCENE_STEP.STEP_MAIN_OTHERPROFILE]			= TopMenu.transform.FindChild("MenuTitle/img_Title_Visit").gameObject;				// 2017.08.31 -   
		_MenuTitle[(int)ENUM_SCENE_STEP.STEP_MAIN_UNIT]					= TopMenu.transform.FindChild("MenuTitle/img_Title_Unit").gameObject;				// 2017.08.31 -   UI
		_MenuTitle[(int)ENUM_SCENE_STEP.STEP_MAIN_UNITEVOLUTION]		= TopMenu.transform.FindChild("MenuTitle/img_Title_UnitEvolution").gameObject;		// 2017.08.31 -    
		_MenuTitle[(int)ENUM_SCENE_STEP.STEP_MAIN_UNITAWAKENING]		= TopMenu.transform.FindChild("MenuTitle/img_Title_UnitAwakening").gameObject;		// 2017.08.31 -  
		_MenuTitle[(int)ENUM_SCENE_STEP.STEP_MAIN_UNITFUSION]			= TopMenu.transform.FindChild("MenuTitle/img_Title_UnitFusion").gameObject;			// 2017.08.31 -   
		_MenuTitle[(int)ENUM_SCENE_STEP.STEP_MAIN_POWERUP]				= TopMenu.transform.FindChild("MenuTitle/img_Title_UnitPowerUp").gameObject;		// 2017.08.31 -    
		_MenuTitle[(int)ENUM_SCENE_STEP.STEP_MAIN_SHOP]					= TopMenu.transform.FindChild("MenuTitle/img_Title_Shop").gameObject;				// 2017.08.31 -   
		_MenuTitle[(int)ENUM_SCENE_STEP.STEP_MAIN_ITEM]					= TopMenu.transform.FindChild("MenuTitle/img_Title_Item").gameObject;				// 2017.08.31 -    
		_MenuTitle[(int)ENUM_SCENE_STEP.STEP_MAIN_ITEM_POWERUP]			= TopMenu.transform.FindChild("MenuTitle/img_Title_ItemPowerUp").gameObject;		// 2017.08.31 -      
		_MenuTitle[(int)ENUM_SCENE_STEP.STEP_MAIN_BATTLESELECT]			= TopMenu.transform.FindChild("MenuTitle/img_Title_BattleSelect").gameObject;		// 2017.08.31 -   
		_MenuTitle[(int)ENUM_SCENE_STEP.STEP_MAIN_DICTIONARY]			= TopMenu.transform.FindChild("MenuTitle/img_Title_Dictionary").gameObject;			// 2017.08.31 -   
		_MenuTitle[(int)ENUM_SCENE_STEP.STEP_MAIN_BATTLE]				= TopMenu.transform.FindChild("MenuTitle/img_Title_BattleStart").gameObject;		// 2017.08.31 -    
		_MenuTitle[(int)ENUM_SCENE_STEP.STEP_MAIN_ARENA]				= TopMenu.transform.FindChild("MenuTitle/img_Title_Arena").gameObject;				// 2017.08.31 -   
		_MenuTitle[(int)ENUM_SCENE_STEP.STEP_MAIN_ARENA_SET]			= TopMenu.transform.FindChild("MenuTitle/img_Title_ArenaStart").gameObject;			// 2017.08.31 -      
		_MenuTitle[(int)ENUM_SCENE_STEP.STEP_MAIN_LABYRINTH]			= TopMenu.transform.FindChild("MenuTitle/img_Title_Labyrinth").gameObject;			// 2017.10.16 -   
		_MenuTitle[(int)ENUM_SCENE_STEP.STEP_MAIN_BATTLEFIELD]			= TopMenu.transform.FindChild("MenuTitle/img_Title_BattleField").gameObject;		// 2018.06.07 - BattleField  

		// Every flag and currency group must have a tx_Num child; flag groups also need tx_Timer.
		_txRedFlags		= RedFlagsData.transform.FindChild("tx_Num").GetComponent<Text>();			// 2016.04.13 -   
		_txRedFlagsTimer= RedFlagsData.transform.FindChild("tx_Timer").GetComponent<Text>();		// 2016.04.13 -   
		_txBattleFlags	= BattleFlagsData.transform.FindChild("tx_Num").GetComponent<Text>();		// 2016.04.13 -   
		_txBattleFlagsTimer= BattleFlagsData.transform.FindChild("tx_Timer").GetComponent<Text>();	// 2016.04.13 -   
		_txGoldFlags	= GoldFlagsData.transform.FindChild("tx_Num").GetComponent<Text>();			// 2016.04.13 -   
		_txGoldFlagsTimer= GoldFlagsData.transform.FindChild("tx_Timer").GetComponent<Text>();		// 2016.04.13 -   
		_txGreenFlags	= GreenFlagsData.transform.FindChild("tx_Num").GetComponent<Text>();		// 2016.04.13 -   
		_txGreenFlagsTimer= GreenFlagsData.transform.FindChild("tx_Timer").GetComponent<Text>();	// 2016.04.13 -   
		_txGold			= GoldData.transform.FindChild("tx_Num").GetComponent<Text>();				// 2016.04.13 -  
		_txShard		= ShardData.transform.FindChild("tx_Num").GetComponent<Text>();				// 2016.04.13 -  
		_txMedal		= MedalData.transform.FindChild("tx_Num").GetComponent<Text>();				// 2016.04.13 -  

		// The timer labels stay blank until a SetTimer coroutine writes a countdown into them.
		_txRedFlagsTimer.text = string.Empty;														// 2016.04.13 -     
		_txBattleFlagsTimer.text = string.Empty;													// 2016.04.13 -     
		_txGoldFlagsTimer.text = string.Empty;														// 2016.04.13 -     
		_txGreenFlagsTimer.text = string.Empty;														// 2016.04.13 -     

		// This call must come after the HotTime and _MenuTitle lookups, because SetTopMenu calls
		// ResetMenuTitle and deactivates HotTime.
		SetTopMenu( (int)ENUM_SCENE_STEP.STEP_MAIN );												// 2016.04.13 -   

		// _btn[0] is found on the same child as Return, so hiding Return also hides this button.
		_btn[0]			= TopMenu.transform.FindChild("btn_Return").GetComponent<Button> ();		// 2016.04.13 -      
		_btn[1]			= TopMenu.transform.FindChild("RedFlagsData/btn_FlagsShop").GetComponent<Button> ();	// 2016.04.13 -    
		_btn[2]			= TopMenu.transform.FindChild("GoldData/btn_GoldShop").GetComponent<Button> ();			// 2016.04.13 -    
		_btn[3]			= TopMenu.transform.FindChild("ShardData/btn_ShardShop").GetComponent<Button> ();		// 2016.04.13 -    

		// Each listener passes a constant id, so one handler serves all four buttons.
		_btn[0].onClick.AddListener(() => EventTopMenuButton(btn_Return));		// 2016.04.13 -    - Return
		_btn[1].onClick.AddListener(() => EventTopMenuButton(btn_FlagsShop));	// 2016.04.13 -    - FlagsShop
		_btn[2].onClick.AddListener(() => EventTopMenuButton(btn_GoldShop));	// 2016.04.13 -    - GoldShop
		_btn[3].onClick.AddListener(() => EventTopMenuButton(btn_ShardShop));	// 2016.04.13 -    - ShardShop
	}

	// HotTime    
	public void SetHotTime()
	{
		// 12~14, 18~20 HotTime
		if( ( (ScUserData.gUserData.GetTimeNow().Hour >= 12) && (ScUserData.gUserData.GetTimeNow().Hour < 14) ) || ( (ScUserData.gUserData.GetTimeNow().Hour >= 18) && (ScUserData.gUserData.GetTimeNow().Hour < 20) ) )
		{
			// Hot time covers hours 12 and 13 and hours 18 and 19 as given by GetTimeNow. At 13:59
			// the test is true and at 14:00 it is false. The top bar badge and ScPopUpMenu's badge
			// are switched together.
			_isHotTime = true;
			HotTime.SetActive(true);
			ScPopUpMenu.gPopUpMenu.HotTime.SetActive(true);
		}
		else
		{
			_isHotTime = false;
			HotTime.SetActive(false);
			ScPopUpMenu.gPopUpMenu.HotTime.SetActive(false);
		}
	}

	// HotTime    
	public void SetHotTimePosition(int n)
	{
		// Outside hot time the badge is hidden, so it is not moved. Steps other than the two cases
		// below also leave its position unchanged.
		if(_isHotTime == false)
			return;
		switch (n) 
		{
		case (int)ENUM_SCENE_STEP.STEP_MAIN:	HotTime.transform.localPosition = _vHotTimePos[0];	break;
		case (int)ENUM_SCENE_STEP.STEP_MAIN_BATTLESELECT:	HotTime.transform.localPosition = _vHotTimePos[1];	break;
		}
	}

	/// <summary>
	/// Refreshes all labels, then starts a countdown for each stock below its cap: red below 8, and
	/// battle, gold and green below 6. A countdown that is already running is not started again.
	/// </summary>
	public void SetTopMenuData()
	{
		SetTopMenuDataText ();

		// A red count at or above 8 skips both starting and resyncing.
		if(ScUserData.gUserData.nRedFlags < 8)		// 2016.08.19 -       
		{
			if(_isRedFlagTimerOn == false)	// 2016.08.19 -          
			{
				_isRedFlagTimerOn = true;
				StartCoroutine(SetTimer(0));
			}
			else if(_nRedFlagCalculatedByClient > ScUserData.gUserData.nRedFlags)
			{
				// The client value exceeding the server value means a running red countdown is out
				// of step, so it is recomputed from the stored red flag time. For example,
				// RecoverFlags(0) returning 1250 gives 1250 % 600 = 50 and 550 seconds left.
				// RecoverFlags also adds whole intervals to nRedFlags, capped at 8.
				_nRedFlagTime = 600 - RecoverFlags(0) % 600;		// 2017.04.03 -     -  
			}
		}
		// The other flags only start a timer when none is running; a running one is not resynced
		// here.
		if(ScUserData.gUserData.nBattleFlags < 6 && _isBattleFlagTimerOn == false)		// 2016.08.19 -       
		{
			_isBattleFlagTimerOn = true;
			StartCoroutine(SetTimer(1));
		}
		if(ScUserData.gUserData.nGoldFlags < 6 && _isGoldFlagTimerOn == false)			// 2016.08.19 -       
		{
			_isGoldFlagTimerOn = true;
			StartCoroutine(SetTimer(2));
		}
		if(ScUserData.gUserData.nGreenFlags < 6 && _isGreenFlagTimerOn == false)			// 2016.08.19 -       
		{
			_isGreenFlagTimerOn = true;
			StartCoroutine(SetTimer(3));
		}
	}

	/// <summary>
	/// Each label clamps its text. Flag counts and medals over 999, gold over 99,999,999 and shards
	/// over 999,999 show fixed strings. The #,#0 format groups thousands using the current culture
	/// and still prints 0 for zero, so 12345 shows as 12,345 under an English culture.
	/// </summary>
	public void SetTopMenuDataText()
	{
		// 2016.04.13 -     
		if(ScUserData.gUserData.nRedFlags > 999)
			_txRedFlags.text 	= "999+";
		else
			_txRedFlags.text 	= ScUserData.gUserData.nRedFlags.ToString("#,#0");
		if(ScUserData.gUserData.nBattleFlags > 999)
			_txBattleFlags.text	= "999+";
		else
			_txBattleFlags.text	= ScUserData.gUserData.nBattleFlags.ToString("#,#0");
		if(ScUserData.gUserData.nGoldFlags > 999)
			_txGoldFlags.text	= "999+";
		else
			_txGoldFlags.text	= ScUserData.gUserData.nGoldFlags.ToString("#,#0");
		if(ScUserData.gUserData.nGreenFlags > 999)
			_txGreenFlags.text	= "999+";
		else
			_txGreenFlags.text	= ScUserData.gUserData.nGreenFlags.ToString("#,#0");
		if(ScUserData.gUserData.nGold > 99999999)
			_txGold.text 		= "99,999,999+";
		else
			_txGold.text 		= ScUserData.gUserData.nGold.ToString("#,#0");
		if(ScUserData.gUserData.nShard > 999999)
			_txShard.text 		= "999,999+";
		else
			_txShard.text 		= ScUserData.gUserData.nShard.ToString("#,#0");
		// Medals always show as a fraction over 999, and any value above 999 shows as 999/999.
		if(ScUserData.gUserData.nMedal > 999)
			_txMedal.text 	= "999/999";
		else
			_txMedal.text 		= ScUserData.gUserData.nMedal.ToString("#,#0") + "/" + 999;

	}

	// 2016.04.13 -      -   . 
	public IEnumerator SetTimer(int nType)											// 2016.04.13 -   
	{
		// RecoverFlags credits the whole intervals already passed since the stored flag time and
		// returns the elapsed seconds. The remainder of those seconds is how far into the current
		// interval the clock already is.
		int nTempTotalSeconds = RecoverFlags(nType);								// 2016.04.13 -       
		switch (nType) 
		{
			// 2016.04.13 -   
			case 0: _nRedFlagTime = 0;												// 2018.01.11 -   
					// Remaining seconds are 600 minus the part already served. An elapsed time of
					// 1234 gives 1234 % 600 = 34 and 566 left, shown as 9:26. An elapsed time of 0
					// gives 600, shown as 10:00.
					_nRedFlagTime= 600 - nTempTotalSeconds % 600;
					// The count label is raised to y 11.8 while a timer shows under it, and it is
					// put back to y 3 when the loop ends.
					_txRedFlags.transform.localPosition = new Vector2(_txRedFlags.transform.localPosition.x, 11.8f);	// 2016.04.13 - Timer  
					// The red loop also stops when _isRedFlagTimerOn is cleared elsewhere. Each
					// tick shows the value, decrements it, waits one second and then checks for
					// zero, so from 1 the label shows 0:01 and the flag arrives one second later.
					while (ScUserData.gUserData.nRedFlags < 8 && _isRedFlagTimerOn) 
					{
						// Minutes come from integer division and seconds are padded to two digits,
						// so 566 shows as 9:26 and 60 shows as 1:00.
						_txRedFlagsTimer.text = ((int)(_nRedFlagTime / 60)).ToString ()+  ":" + (_nRedFlagTime % 60).ToString ("00");	// 2016.04.13 -     (  :)
						// Because the decrement comes before the wait, the value read through
						// GetRedFlagTime is one second ahead of the label during each wait.
						_nRedFlagTime--;											// 2016.04.13 -    
						yield return new WaitForSeconds (1);						// 2016.04.13 -    1 
						if (_nRedFlagTime == 0) 
						{
							// Only the local count changes here; strRedFlagsTime is not touched.
							// The loop condition is re-tested next, so reaching 8 ends the
							// countdown.
							ScUserData.gUserData.nRedFlags++;						// 2016.04.13 -  10  
							_txRedFlags.text 	= ScUserData.gUserData.nRedFlags.ToString("#,#0");	// 2016.04.13 -   
							// With one-second ticks, 600 starts a full ten-minute interval.
							_nRedFlagTime = 600;
						}
					}
					// Once the cap is reached or the timer is switched off, the label drops back
					// and the countdown text is cleared.
					_txRedFlags.transform.localPosition = new Vector2(_txRedFlags.transform.localPosition.x, 3f);		// 2016.04.13 - Timer  
					_txRedFlagsTimer.text = string.Empty;							// 2016.04.13 -     
					// Clearing this lets a later SetTopMenuData start a fresh countdown when the
					// count drops below the cap again.
					_isRedFlagTimerOn = false;										// 2016.04.13 -      FALSE
			break;

			// 2016.04.13 -   
			case 1: _nBattleFlagTime = 0;											// 2018.01.11 -   
					// Same formula as red, with a 600-second interval.
					_nBattleFlagTime= 600 - (nTempTotalSeconds % 600);
					_txBattleFlags.transform.localPosition = new Vector2(_txBattleFlags.transform.localPosition.x, 11.8f);	// 2016.04.13 - Timer  
					// This loop ends only when nBattleFlags reaches 6, whether this timer or other
					// code raises it. Clearing the flag field does not stop it.
					while (ScUserData.gUserData.nBattleFlags < 6) 
					{
						_txBattleFlagsTimer.text = ((int)(_nBattleFlagTime / 60)).ToString ()+  ":" + (_nBattleFlagTime % 60).ToString ("00");	// 2016.04.13 -     (  :)
						_nBattleFlagTime--;										// 2016.04.13 -     
						yield return new WaitForSeconds (1);					// 2016.04.13 -    1 
						if (_nBattleFlagTime == 0) 
						{
							// One battle flag is credited per full interval, and the label is
							// rewritten without the 999+ clamp.
							ScUserData.gUserData.nBattleFlags++;				// 2016.04.13 -  10  
							_txBattleFlags.text 	= ScUserData.gUserData.nBattleFlags.ToString("#,#0");	// 2016.04.13 -   
							_nBattleFlagTime = 600;
						}
					}
					_txBattleFlags.transform.localPosition = new Vector2(_txBattleFlags.transform.localPosition.x, 3f);	// 2016.04.13 - Timer  
					_txBattleFlagsTimer.text = string.Empty;						// 2016.04.13 -     
					_isBattleFlagTimerOn = false;									// 2016.04.13 -      FALSE
			break;

			// 2016.04.13 -    
			case 2: _nGoldFlagTime = 0;												// 2018.01.11 -   
					// Gold flags also use 600-second intervals: 700 elapsed gives 100 and 500
					// left, shown as 8:20.
					_nGoldFlagTime= 600 - (nTempTotalSeconds % 600);
					_txGoldFlags.transform.localPosition = new Vector2(_txGoldFlags.transform.localPosition.x, 11.8f);	// 2016.04.13 - Timer  
					// As with battle flags, only reaching 6 ends this loop.
					while (ScUserData.gUserData.nGoldFlags < 6) 
					{
						_txGoldFlagsTimer.text = ((int)(_nGoldFlagTime / 60)).ToString ()+  ":" + (_nGoldFlagTime % 60).ToString ("00");	// 2016.04.13 -     (  :)
						_nGoldFlagTime--;										// 2016.04.13 -    
						yield return new WaitForSeconds (1);					// 2016.04.13 -    1 
						if (_nGoldFlagTime == 0) 
						{
							ScUserData.gUserData.nGoldFlags++;					// 2016.04.13 -  10  
							_txGoldFlags.text 	= ScUserData.gUserData.nGoldFlags.ToString("#,#0");	// 2016.04.13 -   
							_nGoldFlagTime = 600;
						}
					}
					_txGoldFlags.transform.localPosition = new Vector2(_txGoldFlags.transform.localPosition.x, 3f);	// 2016.04.13 - Timer  
					_txGoldFlagsTimer.text = string.Empty;							// 2016.04.13 -     
					_isGoldFlagTimerOn = false;										// 2016.04.13 -      FALSE
			break;

			// 2016.08.24 - GreenFlags     
			case 3: _nGreenFlagTime = 0;											// 2018.01.11 -   
					// Green flags use 1800-second intervals. An elapsed time of 2000 gives 2000 %
					// 1800 = 200 and 1600 left, shown as 26:40.
					_nGreenFlagTime= 1800 - (nTempTotalSeconds % 1800);
					_txGreenFlags.transform.localPosition = new Vector2(_txGreenFlags.transform.localPosition.x, 11.8f);	// 2016.04.13 - Timer  
					// Only nGreenFlags reaching 6 ends this loop.
					while (ScUserData.gUserData.nGreenFlags < 6) 
					{
						_txGreenFlagsTimer.text = ((int)(_nGreenFlagTime / 60)).ToString ()+  ":" + (_nGreenFlagTime % 60).ToString ("00");	// 2016.04.13 -     (  :)
						_nGreenFlagTime--;										// 2016.04.13 -   
						yield return new WaitForSeconds (1);					// 2016.04.13 -    1 
						if (_nGreenFlagTime == 0) 
						{
							ScUserData.gUserData.nGreenFlags++;					// 2016.04.13 -  30  
							_txGreenFlags.text 	= ScUserData.gUserData.nGreenFlags.ToString("#,#0");	// 2016.04.13 -   
							// 1800 ticks of one second each make a thirty-minute interval.
							_nGreenFlagTime = 1800;		// 2016.04.13 -   ,  30  
						}
					}
					_txGreenFlags.transform.localPosition = new Vector2(_txGreenFlags.transform.localPosition.x, 3f);	// 2016.04.13 - Timer  
					_txGreenFlagsTimer.text = string.Empty;							// 2016.04.13 -     
					// The label drops back, the countdown text is cleared and the running flag is
					// released, as in the other branches.
					_isGreenFlagTimerOn = false;									// 2016.04.13 -      FALSE
			break;
		}
	}

	// 2016.04.13 -        
	public int RecoverFlags(int nType)												// 2016.04.13 -       
	{
		// Starting at -1 makes the result one less than the whole seconds elapsed. An elapsed time
		// of 1801 gives 1800 and three red flags, while exactly 600 gives 599 and none.
		int nCalcTime = -1;															// 2016.04.16 -   1  ( String   0    -1       )
		// Holds the number of whole intervals credited by this call; it is not returned.
		int nTempRebuildFlag = 0;													// 2016.04.13 -      

		// 2016.04.13 - switch    
		switch (nType) 
		{
			case 0:																	// 2016.04.13 -   
				// DateTime.Parse reads the stored timestamp with the current culture and throws
				// FormatException if it cannot. The int cast drops the fraction of TotalSeconds.
				nCalcTime += (int)(ScUserData.gUserData.GetTimeNow().Subtract(DateTime.Parse (ScUserData.gUserData.strRedFlagsTime)).TotalSeconds);	// 2016.04.13 -        
				// A stored time later than now gives a negative gap. It is clamped to 0, so no
				// flags are removed and SetTimer starts a full interval.
				if(nCalcTime < 0)													// 2016.07.29 -          
					nCalcTime = 0;
				// Only whole intervals count. An elapsed time of 1799 credits 2 flags, and the
				// leftover feeds SetTimer's countdown.
				nTempRebuildFlag = nCalcTime / 600;				// 2016.04.13 -   
				ScUserData.gUserData.nRedFlags += nTempRebuildFlag;					// 2016.04.13 -       

				// The total is clipped at 8, so a long absence cannot push red flags past the
				// maximum.
				if (ScUserData.gUserData.nRedFlags > 8) 			// 2016.04.13 -   ,   0
					ScUserData.gUserData.nRedFlags = 8;
				// Writes the count label directly, without the 999+ clamp used by
				// SetTopMenuDataText.
				_txRedFlags.text 	= ScUserData.gUserData.nRedFlags.ToString("#,#0");	// 2016.04.13 -   
			break;

			case 1:																	// 2016.04.13 -     
				// Same computation for battle flags, read from strBattleFlagsTime.
				nCalcTime += (int)(ScUserData.gUserData.GetTimeNow().Subtract(DateTime.Parse (ScUserData.gUserData.strBattleFlagsTime)).TotalSeconds);	// 2016.04.13 -         
				if(nCalcTime < 0)													// 2016.07.29 -          
					nCalcTime = 0;
				// An elapsed time of 3599 credits 5 battle flags, and the cap of 6 applies below.
				nTempRebuildFlag = nCalcTime / 600;				// 2016.04.13 -     
				ScUserData.gUserData.nBattleFlags += nTempRebuildFlag;				// 2016.04.13 -         

				if (ScUserData.gUserData.nBattleFlags > 6) 	// 2016.04.13 -   ,   0
					ScUserData.gUserData.nBattleFlags = 6;
				_txBattleFlags.text	= ScUserData.gUserData.nBattleFlags.ToString("#,#0");	// 2016.04.13 -     
			break;

			case 2:																	// 2016.04.13 -   
				// Same computation for gold flags, read from strGoldFlagsTime.
				nCalcTime += (int)(ScUserData.gUserData.GetTimeNow().Subtract(DateTime.Parse (ScUserData.gUserData.strGoldFlagsTime)).TotalSeconds);		// 2016.04.13 -       
				if(nCalcTime < 0)													// 2016.07.29 -          
					nCalcTime = 0;
				nTempRebuildFlag = nCalcTime / 600;				// 2016.04.13 -   
				ScUserData.gUserData.nGoldFlags += nTempRebuildFlag;				// 2016.04.13 -      

				// Gold flags are clipped at 6.
				if (ScUserData.gUserData.nGoldFlags > 6) 		// 2016.04.13 -   ,   0
					ScUserData.gUserData.nGoldFlags = 6;
				_txGoldFlags.text	= ScUserData.gUserData.nGoldFlags.ToString("#,#0");	// 2016.04.13 -   
			break;

			// 2016.08.24 - GreenFlags     
			case 3:																	// 2016.04.13 -   
				// Green flags read strGreenFlagsTime.
				nCalcTime += (int)(ScUserData.gUserData.GetTimeNow().Subtract(DateTime.Parse (ScUserData.gUserData.strGreenFlagsTime)).TotalSeconds);	// 2016.04.13 -       
				if(nCalcTime < 0)													// 2016.07.29 -          
					nCalcTime = 0;
				// Green flags use 1800-second intervals, so 3599 seconds credits only 1.
				nTempRebuildFlag = nCalcTime / 1800;			// 2016.04.13 -   
				ScUserData.gUserData.nGreenFlags += nTempRebuildFlag;				// 2016.04.13 -         

				// Green flags are clipped at 6, like battle and gold flags.
				if (ScUserData.gUserData.nGreenFlags > 6) 		// 2016.04.13 -   ,   0
					ScUserData.gUserData.nGreenFlags = 6;
				_txGreenFlags.text	= ScUserData.gUserData.nGreenFlags.ToString("#,#0");	// 2016.04.13 -   
			break;
		}
		// Returns the clamped elapsed seconds, which are never negative. The callers here use the
		// value only modulo the interval length.
		return nCalcTime;
	}

	/// <summary>
	/// Starts three independent coroutines on this component. They stop if this object is
	/// deactivated, and each call starts further copies alongside any still running.
	/// </summary>
	public void SetTwinkle()
	{
		StartCoroutine(ScAnimation.gAnimation.AnimationTwinkle (_imgTwinkleGold, _vTwinkleGold, _vTwinkleGold.Length));	// 2016.04.13 -    
		StartCoroutine(ScAnimation.gAnimation.AnimationTwinkle (_imgTwinkleShard, _vTwinkleShard, _vTwinkleShard.Length));	// 2016.04.13 -     
		StartCoroutine(ScAnimation.gAnimation.AnimationTwinkleMedal(_imgTwinkleMedal));				// 2017.10.26 -     
	}

	/// <summary>
	/// Polls once per frame until ScNetMgr reports completion, then copies the reply into
	/// ScUserData. The result slots are 0 shard, 1 gold, 2 medal and 3 red flags, and int.Parse
	/// throws on non-numeric text.
	/// </summary>
	public IEnumerator SetTopMoney () 															// 2016.04.13 -   
	{
		while (ScNetMgr.guNetMgr.GetIsServerComplete () == false)								// 2016.04.13 -       
			yield return null;

		// The snapshot is taken before nRedFlags is overwritten, so SetTopMenuData can compare the
		// old count with the new one.
		_nRedFlagCalculatedByClient = ScUserData.gUserData.nRedFlags;							// 2016.04.13 -     :   
		ScUserData.gUserData.nShard = int.Parse (ScNetMgr.guNetMgr.GetNetResultDataStr () [0].ToString ());		// 2016.04.13 -    
		ScUserData.gUserData.nGold = int.Parse (ScNetMgr.guNetMgr.GetNetResultDataStr () [1].ToString ());		// 2016.04.13 -    
		ScUserData.gUserData.nMedal = int.Parse (ScNetMgr.guNetMgr.GetNetResultDataStr () [2].ToString ());		// 2016.04.13 -    
		ScUserData.gUserData.nRedFlags = int.Parse (ScNetMgr.guNetMgr.GetNetResultDataStr () [3].ToString ());	// 2016.04.13 -   
		// The red flag timestamp comes from the second result list, and RecoverFlags later parses
		// it as a date.
		ScUserData.gUserData.strRedFlagsTime = ScNetMgr.guNetMgr.GetNetResultHanStr ()[0];		// 2017.10.12 -        
		// Called through gTopMenu, the instance Start stored, after all fields are set, so labels
		// and timers see the new values.
		gTopMenu.SetTopMenuData();																// 2016.04.13 -  Data 
	}

	// 2017.09.28 -  :      
	public IEnumerator SetTopMoneyCash () 											
	{
		// Same flow as SetTopMoney, but slot 0 of the data list is not read. Shard, gold, medal
		// and red flags come from slots 1 to 4.
		while (ScNetMgr.guNetMgr.GetIsServerComplete () == false)								
			yield return null;

		_nRedFlagCalculatedByClient = ScUserData.gUserData.nRedFlags;							
		ScUserData.gUserData.nShard = int.Parse (ScNetMgr.guNetMgr.GetNetResultDataStr () [1].ToString ());		
		ScUserData.gUserData.nGold = int.Parse (ScNetMgr.guNetMgr.GetNetResultDataStr () [2].ToString ());		
		ScUserData.gUserData.nMedal = int.Parse (ScNetMgr.guNetMgr.GetNetResultDataStr () [3].ToString ());		
		ScUserData.gUserData.nRedFlags = int.Parse (ScNetMgr.guNetMgr.GetNetResultDataStr () [4].ToString ());	
		ScUserData.gUserData.strRedFlagsTime = ScNetMgr.guNetMgr.GetNetResultHanStr ()[0];		
		gTopMenu.SetTopMenuData();																
	}

	#region -----------------    /  -----------------
	/// <summary>
	/// Every call first hides all titles and the HotTime badge, then applies a layout and shows the
	/// step's title. A step not listed leaves the titles hidden and the widgets as they were. Only
	/// SetHotTime shows the badge again, so it has to run after this when hot time is active.
	/// </summary>
	public void SetTopMenu(int n)
	{
		ResetMenuTitle ();
		HotTime.SetActive (false);
		switch(n)
		{
		// The main step keeps all counters but has no title and no Return button.
		case (int)ENUM_SCENE_STEP.STEP_MAIN:													// 2016.04.13 -  
			SetAllTop ();																		// 2016.04.13 -   Top data 
			Return.SetActive (false);															// 2016.04.13 -     
			break;
		case (int)ENUM_SCENE_STEP.STEP_MAIN_MAIL:												// 2016.04.13 -   
			SetAllTop ();																		// 2016.04.13 -   Top data 
			SetMenuTitle (n);																	// 2016.04.13 -    
			break;
		// Friend, unit, item and battle select screens share the three-slot layout without medals.
		case (int)ENUM_SCENE_STEP.STEP_MAIN_FRIEND_LIST:										// 2016.04.13 -   
			SetNoMedal ();																		// 2016.04.13 -     Top data 
			SetMenuTitle (n);																	// 2016.04.13 -    
			break;
		case (int)ENUM_SCENE_STEP.STEP_MAIN_FRIEND_VISIT:										// 2016.04.13 -   
			SetNoMedal ();																		// 2016.04.13 -     Top data 
			SetMenuTitle (n);																	// 2016.04.13 -    
			break;
		case (int)ENUM_SCENE_STEP.STEP_MAIN_OTHERPROFILE:										// 2017.07.10 -     
			SetNoMedal ();																		// 2016.04.13 -     Top data 
			SetMenuTitle (n);																	// 2016.04.13 -    
			break;
		case (int)ENUM_SCENE_STEP.STEP_MAIN_UNIT:												// 2016.04.13 -  
			SetNoMedal ();																		// 2016.04.13 -     Top data 
			SetMenuTitle (n);																	// 2016.04.13 -    
			break;
		case (int)ENUM_SCENE_STEP.STEP_MAIN_UNITINFO:											// 2016.04.13 -   
			SetNoMedal ();																		// 2016.04.13 -     Top data 
			SetMenuTitle (n);																	// 2016.04.13 -    
			break;
		case (int)ENUM_SCENE_STEP.STEP_MAIN_UNITEVOLUTION:										// 2016.04.13 -   
			SetNoMedal ();																		// 2016.04.13 -     Top data 
			SetMenuTitle (n);																	// 2016.04.13 -    
			break;
		case (int)ENUM_SCENE_STEP.STEP_MAIN_UNITAWAKENING:										// 2016.04.13 -   
			SetNoMedal ();																		// 2016.04.13 -     Top data 
			SetMenuTitle (n);																	// 2016.04.13 -    
			break;
		case (int)ENUM_SCENE_STEP.STEP_MAIN_UNITFUSION:											// 2016.04.13 -   
			SetNoMedal ();																		// 2016.04.13 -     Top data 
			SetMenuTitle (n);																	// 2016.04.13 -    
			break;
		case (int)ENUM_SCENE_STEP.STEP_MAIN_POWERUP:											// 2016.04.13 -   
			SetNoMedal ();																		// 2016.04.13 -     Top data 
			SetMenuTitle (n);																	// 2016.04.13 -    
			break;
		// The shop, mail, quest and dictionary screens use the full four-slot layout.
		case (int)ENUM_SCENE_STEP.STEP_MAIN_SHOP:												// 2016.04.13 -  
			SetAllTop ();																		// 2016.04.13 -   Top data 
			SetMenuTitle (n);																	// 2016.04.13 -    
			break;
		case (int)ENUM_SCENE_STEP.STEP_MAIN_ITEM:												// 2016.04.13 -   
			SetNoMedal ();																		// 2016.04.13 -     Top data 
			SetMenuTitle (n);																	// 2016.04.13 -    
			break;
		case (int)ENUM_SCENE_STEP.STEP_MAIN_ITEM_POWERUP:										// 2016.04.13 -   
			SetNoMedal ();																		// 2016.04.13 -     Top data 
			SetMenuTitle (n);																	// 2016.04.13 -    
			break;
		case (int)ENUM_SCENE_STEP.STEP_MAIN_QUEST:									// 2016.04.13 -     
			SetAllTop ();																		// 2016.04.13 -   Top data 
			SetMenuTitle (n);																	// 2016.04.13 -    
			break;
		case (int)ENUM_SCENE_STEP.STEP_MAIN_PERIODQUEST:									// 2016.04.13 -      
			SetAllTop ();																		// 2016.04.13 -   Top data 
			SetMenuTitle (n);																	// 2016.04.13 -    
			break;
		case (int)ENUM_SCENE_STEP.STEP_MAIN_BATTLESELECT:										// 2016.04.13 -   
			SetNoMedal ();																		// 2016.04.13 -     Top data 
			SetMenuTitle (n);																	// 2016.04.13 -    
			break;
		case (int)ENUM_SCENE_STEP.STEP_MAIN_BATTLE:												// 2016.04.21 - 1P    
			// The battle title is filled before it is shown. Two stage digit sprites are loaded
			// from Resources by the numbers in ScGData for nClickMapNum, and the mission name
			// comes from the same index. A missing sprite makes Resources.Load return null,
			// leaving the image without a sprite.
			SetBattleSelectTop ();																// 2017.10.12 -   BattleSelect Top data 
			((Image)_MenuTitle[n].transform.FindChild ("img_FirstNum").GetComponent<Image> ()).sprite = Resources.Load ("Images/BattleStartUI/Img_TEXT_StageNum_" + ScGData.gData.nDunFirstNum[ScUserData.gUserData.nClickMapNum], typeof(Sprite)) as Sprite;	// 2017.10.12 -       
			((Image)_MenuTitle[n].transform.FindChild ("img_SecondNum").GetComponent<Image> ()).sprite = Resources.Load ("Images/BattleStartUI/Img_TEXT_StageNum_" + ScGData.gData.nDunSecondNum[ScUserData.gUserData.nClickMapNum], typeof(Sprite)) as Sprite;			// 2017.10.12 -       
			((Text)_MenuTitle[n].transform.FindChild ("tx_MissionTitle").GetComponent<Text> ()).text = ScGData.gData.strDunMissionName[ScUserData.gUserData.nClickMapNum];				// 2018.03.01 - UI      
			// The title is activated only after its digits and mission text are set.
			SetMenuTitle (n);																	// 2016.04.13 -    
			break;
		case (int)ENUM_SCENE_STEP.STEP_MAIN_DICTIONARY:											// 2016.04.21 -    
			SetAllTop ();																		// 2016.04.21 -   Top data 
			SetMenuTitle (n);																	// 2016.04.21 -    
			break;
		// Both arena steps show battle flags in place of red flags.
		case (int)ENUM_SCENE_STEP.STEP_MAIN_ARENA:												// 2016.04.21 -   
			SetArenaTop ();																		// 2017.10.12 -   SetArena Top data 
			SetMenuTitle (n);																	// 2016.04.21 -    
			break;
		case (int)ENUM_SCENE_STEP.STEP_MAIN_ARENA_SET:											// 2016.04.21 -      
			SetArenaTop ();																		// 2017.10.12 -   SetArena Top data 
			SetMenuTitle (n);																	// 2016.04.21 -    
			break;
		// The labyrinth shows gold flags, and the battlefield shows green flags.
		case (int)ENUM_SCENE_STEP.STEP_MAIN_LABYRINTH:											// 2017.10.16 -   
			SetLabyrinthTop ();																	// 2017.10.16 -   Top data 
			SetMenuTitle (n);																	// 2017.10.16 -    
			break;
		case (int)ENUM_SCENE_STEP.STEP_MAIN_BATTLEFIELD:										// 2018.06.07 - BattleField  
			SetBattleFieldTop ();																// 2018.06.07 - Top Data 
			SetMenuTitle (n);																	// 2018.06.07 -   
			break;
		}
	}

	/// <summary>
	/// Must cover every slot assigned in Start. A title assigned there but missing here would stay
	/// visible after its screen is left.
	/// </summary>
	public void ResetMenuTitle()
	{
		_MenuTitle[(int)ENUM_SCENE_STEP.STEP_MAIN_MAIL].SetActive(false);													// 2016.04.13 -   
		_MenuTitle[(int)ENUM_SCENE_STEP.STEP_MAIN_UNITINFO].SetActive(false);												// 2016.04.13 -     
		_MenuTitle[(int)ENUM_SCENE_STEP.STEP_MAIN_QUEST].SetActive(false);										// 2016.04.13 -     
		_MenuTitle[(int)ENUM_SCENE_STEP.STEP_MAIN_PERIODQUEST].SetActive(false);										// 2016.04.13 -     
		_MenuTitle[(int)ENUM_SCENE_STEP.STEP_MAIN_FRIEND_LIST].SetActive(false);											// 2016.04.13 -   
		_MenuTitle[(int)ENUM_SCENE_STEP.STEP_MAIN_FRIEND_VISIT].SetActive(false);											// 2016.04.13 -   
		_MenuTitle[(int)ENUM_SCENE_STEP.STEP_MAIN_OTHERPROFILE].SetActive(false);											// 2017.07.10 -     
		_MenuTitle[(int)ENUM_SCENE_STEP.STEP_MAIN_UNIT].SetActive(false);													// 2016.04.13 -   
		_MenuTitle[(int)ENUM_SCENE_STEP.STEP_MAIN_POWERUP].SetActive(false);												// 2016.04.13 -     
		_MenuTitle[(int)ENUM_SCENE_STEP.STEP_MAIN_UNITFUSION].SetActive(false);												// 2016.04.13 -     
		_MenuTitle[(int)ENUM_SCENE_STEP.STEP_MAIN_UNITAWAKENING].SetActive(false);											// 2016.04.13 -     
		_MenuTitle[(int)ENUM_SCENE_STEP.STEP_MAIN_UNITEVOLUTION].SetActive(false);											// 2016.04.13 -     
		_MenuTitle[(int)ENUM_SCENE_STEP.STEP_MAIN_SHOP].SetActive(false);													// 2016.04.13 -   
		_MenuTitle[(int)ENUM_SCENE_STEP.STEP_MAIN_ITEM].SetActive(false);													// 2016.04.13 -   
		_MenuTitle[(int)ENUM_SCENE_STEP.STEP_MAIN_ITEM_POWERUP].SetActive(false);											// 2016.04.13 -      
		_MenuTitle[(int)ENUM_SCENE_STEP.STEP_MAIN_BATTLESELECT].SetActive(false);											// 2016.04.13 -     

		_MenuTitle[(int)ENUM_SCENE_STEP.STEP_MAIN_DICTIONARY].SetActive(false);												// 2016.04.21 -     
		_MenuTitle[(int)ENUM_SCENE_STEP.STEP_MAIN_BATTLE].SetActive(false);													// 2016.04.21 - 1P   
		_MenuTitle[(int)ENUM_SCENE_STEP.STEP_MAIN_ARENA].SetActive(false);													// 2016.07.10 -   
		_MenuTitle[(int)ENUM_SCENE_STEP.STEP_MAIN_ARENA_SET].SetActive(false);												// 2016.07.10 -     
		_MenuTitle[(int)ENUM_SCENE_STEP.STEP_MAIN_LABYRINTH].SetActive(false);												// 2017.10.16 -   
		_MenuTitle[(int)ENUM_SCENE_STEP.STEP_MAIN_BATTLEFIELD].SetActive(false);											// 2018.06.07 - BattleField  
	}

	/// <summary>
	/// n must be a step whose slot Start assigned; any other slot is null and throws here.
	/// </summary>
	public void SetMenuTitle(int n)
	{
		_MenuTitle[n].SetActive(true);
	}

	/// <summary>
	/// Four-slot layout from right to left: medal, shard, gold, red flags. Return is shown.
	/// </summary>
	public void SetAllTop()																										// 2016.04.13 -    Top   
	{
		RedFlagsData.SetActive (true);
		BattleFlagsData.SetActive (false);																						// 2016.04.13 -     
		GoldFlagsData.SetActive (false);																						// 2016.04.13 -     
		GreenFlagsData.SetActive (false);																						// 2016.08.24 -     
		GoldData.SetActive (true);
		ShardData.SetActive (true);
		MedalData.SetActive (true);
		Return.SetActive (true);

		MedalData.transform.localPosition = _vTopType0[0];
		ShardData.transform.localPosition = _vTopType0[1];
		GoldData.transform.localPosition = _vTopType0[2];
		RedFlagsData.transform.localPosition = _vTopType0[3];
	}

	/// <summary>
	/// Same slots as SetAllTop, but battle flags take the leftmost slot in place of red flags.
	/// </summary>
	public void SetArenaTop()																									// 2017.10.12 -   Arena Top   
	{
		RedFlagsData.SetActive(false);
		BattleFlagsData.SetActive(true);
		GoldFlagsData.SetActive(false);	
		GreenFlagsData.SetActive(false);
		GoldData.SetActive(true);
		ShardData.SetActive(true);
		MedalData.SetActive(true);
		Return.SetActive(true);

		MedalData.transform.localPosition = _vTopType0[0];
		ShardData.transform.localPosition = _vTopType0[1];
		GoldData.transform.localPosition = _vTopType0[2];
		BattleFlagsData.transform.localPosition = _vTopType0[3];
	}

	/// <summary>
	/// Two-slot layout: gold at x 630 and red flags at x 350. Shard and medal are hidden.
	/// </summary>
	public void SetBattleSelectTop()																							// 2017.10.12 -     Top   
	{
		RedFlagsData.SetActive (true);
		BattleFlagsData.SetActive (false);																						// 2016.04.13 -     
		GoldFlagsData.SetActive (false);																						// 2016.04.13 -     
		GreenFlagsData.SetActive (false);																						// 2016.08.24 -     
		GoldData.SetActive (true);
		ShardData.SetActive (false);
		MedalData.SetActive (false);
		Return.SetActive (true);

		GoldData.transform.localPosition = _vTopType2[0];
		RedFlagsData.transform.localPosition = _vTopType2[1];
	}

	/// <summary>
	/// Three-slot layout from right to left: shard, gold, gold flags.
	/// </summary>
	public void SetLabyrinthTop()																								// 2017.10.16 -   Top   
	{
		RedFlagsData.SetActive(false);			
		BattleFlagsData.SetActive(false);		
		GoldFlagsData.SetActive(true);			
		GreenFlagsData.SetActive(false);		
		GoldData.SetActive(true);				
		ShardData.SetActive(true);				
		MedalData.SetActive(false);				
		Return.SetActive(true);					

		ShardData.transform.localPosition = _vTopType1[0];
		GoldData.transform.localPosition = _vTopType1[1];
		GoldFlagsData.transform.localPosition = _vTopType1[2];
	}

	/// <summary>
	/// Same three slots as the labyrinth, with green flags in the left slot.
	/// </summary>
	public void SetBattleFieldTop()																								// 2018.06.07 - Top   
	{
		RedFlagsData.SetActive(false);			
		BattleFlagsData.SetActive(false);		
		GoldFlagsData.SetActive(false);			
		GreenFlagsData.SetActive(true);		
		GoldData.SetActive(true);				
		ShardData.SetActive(true);				
		MedalData.SetActive(false);				
		Return.SetActive(true);					

		ShardData.transform.localPosition = _vTopType1[0];
		GoldData.transform.localPosition = _vTopType1[1];
		GreenFlagsData.transform.localPosition = _vTopType1[2];
	}

	/// <summary>
	/// Three-slot layout from right to left: shard, gold, red flags. Medals are hidden.
	/// </summary>
	public void SetNoMedal()																									// 2016.04.13 -      Top   
	{
		RedFlagsData.SetActive (true);
		BattleFlagsData.SetActive(false);	
		GoldFlagsData.SetActive (false);																						// 2016.04.13 -     
		GreenFlagsData.SetActive (false);																						// 2016.08.24 -     
		GoldData.SetActive (true);
		ShardData.SetActive (true);
		MedalData.SetActive (false);
		Return.SetActive (true);

		ShardData.transform.localPosition = _vTopType1[0];
		GoldData.transform.localPosition = _vTopType1[1];
		RedFlagsData.transform.localPosition = _vTopType1[2];
	}

	/// <summary>
	/// Hides every counter but keeps Return. Positions are left alone; the next layout call sets
	/// them.
	/// </summary>
	public void SetAllNoTop()																									// 2016.04.13 -       
	{
		RedFlagsData.SetActive (false);
		BattleFlagsData.SetActive (false);																						// 2016.04.13 -     
		GoldFlagsData.SetActive (false);																						// 2016.04.13 -     
		GreenFlagsData.SetActive (false);																						// 2016.04.21 -     
		GoldData.SetActive (false);
		ShardData.SetActive (false);
		MedalData.SetActive (false);
		Return.SetActive (true);
	}
	#endregion

	#region -----------------          -----------------
	/// <summary>
	/// n is the step on top of MenuDepth. Most branches do step-specific cleanup, remove the top
	/// entry, then show the new top through SetTopMenu and ScMainMenu.SetMenuActive. Popping needs
	/// at least two entries; with one, indexing Count - 1 after the removal throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	public void HandlingTopReturn(int n){																						// 2016.04.13 -      
		ScSound.guSound.PlayButtonSound ();																						// 2016.04.13 -    

		switch(n)
		{
		// On the main step return does nothing beyond the button sound.
		case (int)ENUM_SCENE_STEP.STEP_MAIN:																					// 2016.04.13 -  
			break;
		// On the unit screen the first matching context wins. If unit setup was opened from battle
		// select, arena, labyrinth or battlefield while tactics setting is active, that context's
		// flag is cleared and its tactics array rebuilt. This branch never pops MenuDepth itself.
		case (int)ENUM_SCENE_STEP.STEP_MAIN_UNIT:																				// 2016.04.13 -       
			if(ScBattleSelect.gBattleSelect.isSetBattleStart == true && ScUnitMenu.gUnitMenu.isTacticsSetting == true)			// 2016.04.25 -    +   
			{
				ScBattleSelect.gBattleSelect.isSetBattleStart = false;														// 2016.04.25 -         
				ScBattleSelect.gBattleSelect.CheckUnitSet();																// 2016.04.25 -   
				ScBattleSelect.gBattleSelect.SetTacticsArr();																// 2016.04.25 -    
			}
			else if(ScArenaMenu.gArenaMenu.isSetArenaStart == true && ScUnitMenu.gUnitMenu.isTacticsSetting == true)			// 2016.07.13 -    +    
			{
				ScArenaMenu.gArenaMenu.isSetArenaStart = false;																// 2016.07.13 -       
				ScArenaMenu.gArenaMenu.CheckUnitSet();	 																	// 2016.07.13 -   
				ScArenaMenu.gArenaMenu.SetMyTacticsArr();																	// 2016.07.13 -    
			}
			else if(ScLabyrinthMenu.gLabyrinthMenu.GetIsSetLabyrinthMenu() == true && ScUnitMenu.gUnitMenu.isTacticsSetting == true)																					// 2017.10.16 -    +   
			{
				ScLabyrinthMenu.gLabyrinthMenu.SetIsSetLabyrinthMenu(false);												// 2017.10.16 -         
				ScLabyrinthMenu.gLabyrinthMenu.SetTacticsArr();																// 2017.10.16 -    
			}
			else if(ScBattleFieldMenu.gBattleFieldMenu.GetIsSetBattleFieldMenu() == true && ScUnitMenu.gUnitMenu.isTacticsSetting == true)				// 2017.10.16 -    +   
			{
				ScBattleFieldMenu.gBattleFieldMenu.SetIsSetBattleFieldMenu(false);											// 2017.10.16 -         
				ScBattleFieldMenu.gBattleFieldMenu.SetTacticsArr();															// 2017.10.16 -    
			}
			else if(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count-2] == (int)ENUM_SCENE_STEP.STEP_MAIN &&		// 2016.07.13 -   ,    
				ScUnitMenu.gUnitMenu.CheckTeamNumber(2) < 2)				{																// 2016.06.16 -          
				// When the entry below the unit screen is STEP_MAIN and CheckTeamNumber(2) returns
				// less than 2, a confirm popup is shown. The break then skips the remaining steps,
				// so the screen stays open.
				ScPopUpMenu.gPopUpMenu.SetConfirmPopUp (29, 0);																	// 2016.06.16 -     :             29  
				break;																											// 2016.07.16 - return     
			}
			// nNetCallState moves from 0 to 1 only; any other value is left as it is.
			if(ScUnitMenu.gUnitMenu.nNetCallState == 0)																// 2016.06.16 -   ,             
				ScUnitMenu.gUnitMenu.nNetCallState = 1;
			ScUnitListMenu.gUnitListMenu.SetDeActiveNewMarkUnitCard();													// 2017.09.03 -           
			break;
		case (int)ENUM_SCENE_STEP.STEP_MAIN_ITEM_POWERUP:																		// 2016.04.21 -      
			// The pop and the screen switch come first, so SetBtnActive acts once the previous
			// screen is active again.
			ScGData.gData.MenuDepth.RemoveAt (ScGData.gData.MenuDepth.Count - 1);												// 2016.04.13 -     
			SetTopMenu (ScGData.gData.MenuDepth [ScGData.gData.MenuDepth.Count - 1]);											// 2016.04.13 -     
			ScMainMenu.gMainMenu.SetMenuActive (ScGData.gData.MenuDepth [ScGData.gData.MenuDepth.Count - 1]);					// 2016.04.13 -       
			ScItemList.gItemList.SetBtnActive();																				// 2016.12.08 -         
			break;
		case (int)ENUM_SCENE_STEP.STEP_MAIN_MAIL:																				// 2016.04.13 -   
			// Stops coroutines on the mail menu before it is hidden, so none keep running on the
			// closed screen.
			ScMailMenu.gMailMenu.StopAllCoroutines();																			// 2016.10.31 -           
			ScGData.gData.MenuDepth.RemoveAt (ScGData.gData.MenuDepth.Count - 1);												// 2016.04.13 -     
			SetTopMenu (ScGData.gData.MenuDepth [ScGData.gData.MenuDepth.Count - 1]);											// 2016.04.13 -     
			ScMainMenu.gMainMenu.SetMenuActive (ScGData.gData.MenuDepth [ScGData.gData.MenuDepth.Count - 1]);					// 2016.04.13 -       
			break;
		case (int)ENUM_SCENE_STEP.STEP_MAIN_FRIEND_LIST:																		// 2016.04.13 -   
			// The stored tab index is reset to 0 and the friend coroutines are stopped before
			// popping.
			ScFriendMenu.gFriendMenu.nNowTabNum = 0;																			// 2016.08.12 -        
			ScFriendMenu.gFriendMenu.StopAllCoroutines();																		// 2016.04.13 -           
			ScGData.gData.MenuDepth.RemoveAt (ScGData.gData.MenuDepth.Count - 1);												// 2016.04.13 -     
			SetTopMenu (ScGData.gData.MenuDepth [ScGData.gData.MenuDepth.Count - 1]);											// 2016.04.13 -     
			ScMainMenu.gMainMenu.SetMenuActive (ScGData.gData.MenuDepth [ScGData.gData.MenuDepth.Count - 1]);					// 2016.04.13 -       
			break;
		case (int)ENUM_SCENE_STEP.STEP_MAIN_UNITINFO:																			// 2016.04.13 -   
			ScUnitMenu.gUnitMenu.DeactivateToolTip ();																			// 2016.07.05 -   
			// The unit model is destroyed only when one exists, because this screen can be left
			// without one.
			if(ScUnitMenu.gUnitMenu.objUnitInfoChar != null)																	// 2016.12.20 -      
				Destroy(ScUnitMenu.gUnitMenu.objUnitInfoChar.gameObject);														// 2016.12.20 -     
			ScGData.gData.MenuDepth.RemoveAt (ScGData.gData.MenuDepth.Count - 1);												// 2016.04.13 -     
			SetTopMenu (ScGData.gData.MenuDepth [ScGData.gData.MenuDepth.Count - 1]);											// 2016.04.13 -     
			ScMainMenu.gMainMenu.SetMenuActive (ScGData.gData.MenuDepth [ScGData.gData.MenuDepth.Count - 1]);					// 2016.04.13 -       
			break;
		case (int)ENUM_SCENE_STEP.STEP_MAIN_SHOP:																				// 2016.04.13 -     
			ScGData.gData.MenuDepth.RemoveAt (ScGData.gData.MenuDepth.Count - 1);												// 2016.04.13 -     
			SetTopMenu (ScGData.gData.MenuDepth [ScGData.gData.MenuDepth.Count - 1]);											// 2016.04.13 -     
			ScMainMenu.gMainMenu.SetMenuActive (ScGData.gData.MenuDepth [ScGData.gData.MenuDepth.Count - 1]);					// 2016.04.13 -       
			// After leaving the shop, the screen now on top rechecks gold, which the shop may have
			// changed. Only one CheckGold runs, chosen by the new top step, and a step not listed
			// makes no call.
			if (ScGData.gData.MenuDepth [ScGData.gData.MenuDepth.Count - 1] == (int)ENUM_SCENE_STEP.STEP_MAIN_UNITAWAKENING)	// 2016.04.13 - 7     
				ScAwakeningMenu.gAwakening.CheckGold();																			// 2016.04.13 -      
			else if (ScGData.gData.MenuDepth [ScGData.gData.MenuDepth.Count - 1] == (int)ENUM_SCENE_STEP.STEP_MAIN_UNITEVOLUTION)// 2016.04.13 - 8     
				ScEvolutionMenu.gEvolutionMenu.CheckGold();																		// 2016.04.13 -      
			else if (ScGData.gData.MenuDepth [ScGData.gData.MenuDepth.Count - 1] == (int)ENUM_SCENE_STEP.STEP_MAIN_UNITFUSION)	// 2016.04.13 - 6     
				ScFusionMenu.gFusionMenu.CheckGold();																			// 2016.04.13 -      
			else if (ScGData.gData.MenuDepth [ScGData.gData.MenuDepth.Count - 1] == (int)ENUM_SCENE_STEP.STEP_MAIN_ITEM_POWERUP)//2016.04.21 - 10     
				ScItemList.gItemList.CheckGold();																				// 2016.04.13 -      
			else if (ScGData.gData.MenuDepth [ScGData.gData.MenuDepth.Count - 1] == (int)ENUM_SCENE_STEP.STEP_MAIN_POWERUP)	// 2016.04.13 - 5     
				ScUnitPowerUp.gUnitPowerUp.CheckGold();																			// 2016.04.13 -      
			break;
		case (int)ENUM_SCENE_STEP.STEP_MAIN_BATTLESELECT:																		// 2016.04.13 -     
			// The banner is hidden before battle select is left.
			ScAdMob.gAdMob.SetBannerViewActive(false);																						// 2016.07.10 -  :      
			ScGData.gData.MenuDepth.RemoveAt (ScGData.gData.MenuDepth.Count - 1);												// 2016.04.13 -     
			SetTopMenu (ScGData.gData.MenuDepth [ScGData.gData.MenuDepth.Count - 1]);											// 2016.04.13 -     
			ScMainMenu.gMainMenu.SetMenuActive (ScGData.gData.MenuDepth [ScGData.gData.MenuDepth.Count - 1]);					// 2016.04.13 -       
			break;
		
		case (int)ENUM_SCENE_STEP.STEP_MAIN_POWERUP:																			// 2016.04.13 - 5     
			// The selection is reset before the pop on this screen, while awakening resets its
			// selection after the screen switch.
			ScUnitPowerUp.gUnitPowerUp.ResetSelectUnit();																		// 2016.04.13 -      
			ScGData.gData.MenuDepth.RemoveAt (ScGData.gData.MenuDepth.Count - 1);												// 2016.04.13 -     
			SetTopMenu (ScGData.gData.MenuDepth [ScGData.gData.MenuDepth.Count - 1]);											// 2016.04.13 -     
			ScMainMenu.gMainMenu.SetMenuActive (ScGData.gData.MenuDepth [ScGData.gData.MenuDepth.Count - 1]);					// 2016.04.13 -       
			break;
		case (int)ENUM_SCENE_STEP.STEP_MAIN_UNITFUSION:																			// 2016.04.13 - 6     
			ScFusionMenu.gFusionMenu.ResetSelectUnit();																			// 2016.04.13 -      
			ScGData.gData.MenuDepth.RemoveAt (ScGData.gData.MenuDepth.Count - 1);												// 2016.04.13 -     
			SetTopMenu (ScGData.gData.MenuDepth [ScGData.gData.MenuDepth.Count - 1]);											// 2016.04.13 -     
			ScMainMenu.gMainMenu.SetMenuActive (ScGData.gData.MenuDepth [ScGData.gData.MenuDepth.Count - 1]);					// 2016.04.13 -       
			break;
		case (int)ENUM_SCENE_STEP.STEP_MAIN_UNITAWAKENING:																		// 2016.04.13 - 7     
			ScGData.gData.MenuDepth.RemoveAt (ScGData.gData.MenuDepth.Count - 1);												// 2016.04.13 -     
			SetTopMenu (ScGData.gData.MenuDepth [ScGData.gData.MenuDepth.Count - 1]);											// 2016.04.13 -     
			ScMainMenu.gMainMenu.SetMenuActive (ScGData.gData.MenuDepth [ScGData.gData.MenuDepth.Count - 1]);					// 2016.04.13 -       
			// This reset runs after SetMenuActive has shown the previous screen again.
			ScAwakeningMenu.gAwakening.ResetSelectUnit();																		// 2016.04.13 -        
			break;
		case (int)ENUM_SCENE_STEP.STEP_MAIN_UNITEVOLUTION:																		// 2016.04.13 - 8     
			ScEvolutionMenu.gEvolutionMenu.ResetSelectUnit();																	// 2016.04.13 -      
			ScGData.gData.MenuDepth.RemoveAt (ScGData.gData.MenuDepth.Count - 1);												// 2016.04.13 -     
			SetTopMenu (ScGData.gData.MenuDepth [ScGData.gData.MenuDepth.Count - 1]);											// 2016.04.13 -     
			ScMainMenu.gMainMenu.SetMenuActive (ScGData.gData.MenuDepth [ScGData.gData.MenuDepth.Count - 1]);					// 2016.04.13 -       
			break;
		case (int)ENUM_SCENE_STEP.STEP_MAIN_ITEM:																				// 2016.04.13 -    
			// New-item marks are cleared before leaving the item list.
			ScItemList.gItemList.SetDeActiveNewMarkItem();																		// 2017.08.19 -   NEW   NEW    
			ScGData.gData.MenuDepth.RemoveAt (ScGData.gData.MenuDepth.Count - 1);												// 2016.04.13 -     
			SetTopMenu (ScGData.gData.MenuDepth [ScGData.gData.MenuDepth.Count - 1]);											// 2016.04.13 -     
			ScMainMenu.gMainMenu.SetMenuActive (ScGData.gData.MenuDepth [ScGData.gData.MenuDepth.Count - 1]);					// 2016.04.13 -       
			break;
		case (int)ENUM_SCENE_STEP.STEP_MAIN_LABYRINTH:																			// 2017.10.16 -    
			// The labyrinth list flag is cleared before popping, and the battlefield branch does
			// the same with its own flag.
			ScLabyrinthMenu.gLabyrinthMenu.SetIsSetLabyrinthList(false);														// 2017.10.16 -       
			ScGData.gData.MenuDepth.RemoveAt (ScGData.gData.MenuDepth.Count - 1);												// 2017.10.16 -     
			SetTopMenu (ScGData.gData.MenuDepth [ScGData.gData.MenuDepth.Count - 1]);											// 2017.10.16 -     
			ScMainMenu.gMainMenu.SetMenuActive (ScGData.gData.MenuDepth [ScGData.gData.MenuDepth.Count - 1]);					// 2017.10.16 -       
			break;
		case (int)ENUM_SCENE_STEP.STEP_MAIN_OTHERPROFILE:																		// 2017.08.12 -     
			ScVisitMenu.gVisitMenu.DeactivateToolTip();																			// 2017.08.12 -     
			ScGData.gData.MenuDepth.RemoveAt (ScGData.gData.MenuDepth.Count - 1);												// 2017.08.12 -     
			SetTopMenu (ScGData.gData.MenuDepth [ScGData.gData.MenuDepth.Count - 1]);											// 2017.08.12 -     
			ScMainMenu.gMainMenu.SetMenuActive (ScGData.gData.MenuDepth [ScGData.gData.MenuDepth.Count - 1]);					// 2017.08.12 -       
			break;
		case (int)ENUM_SCENE_STEP.STEP_MAIN_DICTIONARY:																			// 2016.04.21 -     
			ScDictionaryMenu.gDictionaryMenu.DeactivateToolTip();																// 2016.04.21 -     
			ScGData.gData.MenuDepth.RemoveAt (ScGData.gData.MenuDepth.Count - 1);												// 2016.04.21 -     
			SetTopMenu (ScGData.gData.MenuDepth [ScGData.gData.MenuDepth.Count - 1]);											// 2016.04.21 -     
			ScMainMenu.gMainMenu.SetMenuActive (ScGData.gData.MenuDepth [ScGData.gData.MenuDepth.Count - 1]);					// 2016.04.21 -       
			break;
		case (int)ENUM_SCENE_STEP.STEP_MAIN_BATTLEFIELD:																		// 2018.06.07 - BattleField  
			ScBattleFieldMenu.gBattleFieldMenu.SetIsSetBattleFieldList(false);													// 2018.06.20 - BattleField   
			ScGData.gData.MenuDepth.RemoveAt (ScGData.gData.MenuDepth.Count - 1);												// 2018.06.07 - BattleField  
			SetTopMenu (ScGData.gData.MenuDepth [ScGData.gData.MenuDepth.Count - 1]);											// 2018.06.07 - BattleField  
			ScMainMenu.gMainMenu.SetMenuActive (ScGData.gData.MenuDepth [ScGData.gData.MenuDepth.Count - 1]);					// 2018.06.07 - BattleField   
			break;
		// These steps need no cleanup and share the plain pop path.
		case (int)ENUM_SCENE_STEP.STEP_MAIN_QUEST:																	// 2016.04.13 -     
		case (int)ENUM_SCENE_STEP.STEP_MAIN_PERIODQUEST:																	// 2016.04.13 -      
		case (int)ENUM_SCENE_STEP.STEP_MAIN_FRIEND_VISIT:																		// 2016.07.08 -     
		case (int)ENUM_SCENE_STEP.STEP_MAIN_BATTLE:																				// 2016.04.21 - 1P    
		case (int)ENUM_SCENE_STEP.STEP_MAIN_ARENA:																				// 2016.07.10 -     
		case (int)ENUM_SCENE_STEP.STEP_MAIN_ARENA_SET:																			// 2016.07.10 -      
			ScGData.gData.MenuDepth.RemoveAt (ScGData.gData.MenuDepth.Count - 1);												// 2016.04.13 -     
			SetTopMenu (ScGData.gData.MenuDepth [ScGData.gData.MenuDepth.Count - 1]);											// 2016.04.13 -     
			ScMainMenu.gMainMenu.SetMenuActive (ScGData.gData.MenuDepth [ScGData.gData.MenuDepth.Count - 1]);					// 2016.04.13 -       
			break;
		}
	}

	/// <summary>
	/// Return acts on the step at the top of MenuDepth. The shop buttons forward their id to
	/// ScShopMenu, then push STEP_MAIN_SHOP only if the shop is not already on top, so repeated
	/// presses inside the shop do not stack entries.
	/// </summary>
	public void EventTopMenuButton (int n){																						// 2016.04.13 -      
		switch (n){
		case btn_Return: 																										// 2016.04.13 - Return 
			// Routed through gTopMenu, the instance Start stored.
			gTopMenu.HandlingTopReturn (ScGData.gData.MenuDepth [ScGData.gData.MenuDepth.Count - 1]); 							// 2016.04.13 -  Return  
			break;

		case btn_FlagsShop:																										// 2016.04.13 -   
			ScShopMenu.gShopMenu.EventShopMenuButton(btn_FlagsShop);															// 2016.04.13 -        
			if (ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1] != (int)ENUM_SCENE_STEP.STEP_MAIN_SHOP)				// 2016.04.13 - 2(), 0(), 1(), 2(), 3() -    2()      
			{
				ScGData.gData.MenuDepth.Add ((int)ENUM_SCENE_STEP.STEP_MAIN_SHOP);												// 2016.04.13 -     
				// Here SetMenuActive runs before SetTopMenu, the reverse of the order used by the
				// return branches.
				ScMainMenu.gMainMenu.SetMenuActive (ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);				// 2016.04.13 -       
				SetTopMenu (ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);										// 2016.04.13 -     
			}
			break;

		case btn_GoldShop:																										// 2016.04.13 -    
			ScShopMenu.gShopMenu.EventShopMenuButton(btn_GoldShop);																// 2016.04.13 -        
			if (ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1] != (int)ENUM_SCENE_STEP.STEP_MAIN_SHOP)				// 2016.04.13 - 2(), 0(), 1(), 2(), 3() -    2()      
			{
				ScGData.gData.MenuDepth.Add ((int)ENUM_SCENE_STEP.STEP_MAIN_SHOP);												// 2016.04.13 -     
				ScMainMenu.gMainMenu.SetMenuActive (ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);				// 2016.04.13 -       
				SetTopMenu (ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);										// 2016.04.13 -     
			}
			break; 

		case btn_ShardShop:																										// 2016.04.13 -   
			ScShopMenu.gShopMenu.EventShopMenuButton(btn_ShardShop);															// 2016.04.13 -        
			if (ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1] != (int)ENUM_SCENE_STEP.STEP_MAIN_SHOP)				// 2016.04.13 - 2(), 0(), 1(), 2(), 3() -    2()      
			{
				ScGData.gData.MenuDepth.Add ((int)ENUM_SCENE_STEP.STEP_MAIN_SHOP);												// 2016.04.13 -     
				ScMainMenu.gMainMenu.SetMenuActive (ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);				// 2016.04.13 -       
				SetTopMenu (ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);										// 2016.04.13 -     
			}
			break;
		}
	}
	#endregion

	#region -----------------          Get/Set -----------------
	/// <summary>
	/// Report whether each countdown coroutine is marked as running.
	/// </summary>
	public bool GetisRedFlagTimerOn(){ 				return _isRedFlagTimerOn; } 				// 2016.04.13 -            
	public bool GetisBattleFlagTimerOn(){			return _isBattleFlagTimerOn; }				// 2016.04.13 -            
	public bool GetisGoldFlagTimerOn(){				return _isGoldFlagTimerOn; }				// 2016.04.13 -            
	public bool GetisGreenFlagTimerOn(){			return _isGreenFlagTimerOn; }				// 2016.08.24 -            

	/// <summary>
	/// Seconds left in the current interval, as last written by SetTimer, SetTopMenuData or a
	/// setter.
	/// </summary>
	public int GetRedFlagTime(){					return _nRedFlagTime; }						// 2016.04.13 -        
	public int GetBattleFlagTime(){					return _nBattleFlagTime; }					// 2016.04.13 -        
	public int GetGoldFlagTime(){					return _nGoldFlagTime; }					// 2016.04.13 -        
	public int GetGreenFlagTime(){					return _nGreenFlagTime; }					// 2016.08.24 -        

	/// <summary>
	/// A running SetTimer loop picks up the new value at its next tick. It credits a flag only when
	/// a decrement lands exactly on 0, so a positive value is expected.
	/// </summary>
	public void SetRedFlagTime(int n){				_nRedFlagTime = n;}							// 2016.04.13 -       
	public void SetBattleFlagTime(int n){			_nBattleFlagTime = n;}						// 2016.04.13 -       
	public void SetGoldFlagTime(int n){				_nGoldFlagTime = n;}						// 2016.04.13 -       
	public void SetGreenFlagTime(int n){			_nGreenFlagTime = n;}						// 2016.08.24 -       
	#endregion
}

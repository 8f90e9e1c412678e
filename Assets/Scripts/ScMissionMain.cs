/*
 * Drives one battle scene in Unity from network setup to the running fight. Update walks a state
 * machine: it sends the start request for the current battle type, builds the map and units once
 * the server answers, waits for character assets, prepares tutorial and scenario state, then runs
 * ProcAdventureArea every frame. Other scripts reach the instance through the static
 * guMissionMain, feed readiness back through isAssetLoad and isPause, and use the counters and
 * accessors at the bottom. PlayReadyGo is a separate stepper that callers poll until it returns
 * true.
 */
using UnityEngine;

public class ScMissionMain : MonoBehaviour {

	/// <summary>
	/// Current stage of Update. It starts at 0 and each stage moves it up by one, so stages run in
	/// the numeric order of their ScSceneKinds values; -1 matches no case and halts progress.
	/// </summary>
	private int _nMissionState;
	public static ScMissionMain guMissionMain;
	
	/// <summary>
	/// Loop index held as a field and reused by the per-unit loop in ProcAdventureArea.
	/// </summary>
	private int _ii;

	/// <summary>
	/// Friend plus enemy count, fixed in the eEnter stage; it bounds the round-robin wall index.
	/// </summary>
	public int nlAllcnt;
	/// <summary>
	/// Round-robin unit index for MathWall, starting at -1 so the first increment selects unit 0.
	/// </summary>
	public int cntNowWallcnt;
	public uint cntBattleLoop;
	public int cntFindNow;
	public int cntJumpFindUse;
	
	private int _nTempFriendCnt;
	private int _nTempEnemyCnt;
	/// <summary>
	/// Step counter for PlayReadyGo; only Start resets it.
	/// </summary>
	private int _nMissionMainCnt;
	
	public int nMainLoopCnt;
	public int nEscapeCnt;
	
	private GameObject _StartUI;
	
	/// <summary>
	/// Set from outside once character assets are ready; the eEnd stage consumes it and clears it.
	/// </summary>
	public bool isAssetLoad;
	public bool isPause;
	public bool isKeyEscapeDown;
	public bool isTutorial;
	
	void Awake()
	{
		// Registers the static instance before any Start runs, so other scripts can reach it
		// during their own Start.
		guMissionMain = this;

		_StartUI = GameObject.Find( "StartUI" );

		ScSound.guSound.SoundPlay( (int)ScSound.SoundKinds.eBGMGameBattle, 0 );
	}

	void Start () {
		_nMissionState = 0;
		_nMissionMainCnt = 0;

		nMainLoopCnt = 0;
		cntNowWallcnt = -1;
		cntBattleLoop = 0;
		cntFindNow = 0;

		// Four matches the four stages below that each add one to nloadInfoCnt before the wave
		// stage.
		ScGameLoading.gGameLoading.nMaxAssetCnt = 4;
	}
	
	void Update () {
		nMainLoopCnt++;

		switch( _nMissionState )
		{
		// Waits for the server, then picks a map and start request by battle type; the request
		// fields are joined with '=' after a program type number and "=0=0=0=".
		case (int)ScSceneKinds.eNowAdventureLoad:
			ScUserData.gUserData.nNowScene = (int)ScSceneKinds.eAdventure;

		    if( ScNetMgr.guNetMgr.GetIsServerComplete() )
			{
                if (ScGData.gData.nBattleType == (int)ScBattleType.eNormal)
                {
					StartCoroutine( ScLoadAsset.gAsset.MapLoad( ScGData.gData.nDunAssetMapType[ScUserData.gUserData.nClickMapNum] ) );

                    ScNetMgr.guNetMgr.SetNetCallData(ScClientSaveData.gSaveData.nClientSaveData[2, (int)ScClientSaveData.ClientSaveDataIndex.E_NET_PROGRAM_TYPE_NUM].ToString() + "=0=0=0=" +
                        ScGData.gData.strUserSeq + "=" + ScGData.gData.strUserID + "=" + ScUserData.gUserData.nClickMapNum.ToString () + "=" +
						ScUserData.gUserData.strBattleSelectFriendID + "=" + ScClientSaveData.gSaveData.nClientSaveData[2, (int)ScClientSaveData.ClientSaveDataIndex.E_NET_DEVICE_ID] + "=" , true, (int)NetProgram.NET_REQ_DATA_START_DUNGEON);

					ScNetMgr.guNetMgr.StartCoroutine( "NetSendData" );
					StartCoroutine( ScUserData.gUserData.CheckAlram() );
				}
                else if (ScGData.gData.nBattleType == (int)ScBattleType.eArenaSkirmish)
				{
					// The result popup is briefly enabled so its three buttons can be found by
					// path and hidden, then disabled again.
					ScUnitMain.guUnitMain._objResultPopUp2.SetActive(true);
					ScUnitMain.guUnitMain._objResultPopUp2.transform.FindChild("btn_Group/btn_ReGame").gameObject.SetActive(false);
					ScUnitMain.guUnitMain._objResultPopUp2.transform.FindChild("btn_Group/btn_NextBattle").gameObject.SetActive(false);
					ScUnitMain.guUnitMain._objResultPopUp2.transform.FindChild("btn_Group/btn_BattleSelect").gameObject.SetActive(false);
					ScUnitMain.guUnitMain._objResultPopUp2.SetActive(false);
					StartCoroutine( ScLoadAsset.gAsset.MapLoad( 3 ) );
					ScNetMgr.guNetMgr.SetNetCallData( ScClientSaveData.gSaveData.nClientSaveData[2, (int)ScClientSaveData.ClientSaveDataIndex.E_NET_PROGRAM_TYPE_NUM].ToString() + "=0=0=0=" + 
					                                 ScGData.gData.strUserSeq + "=" + ScGData.gData.strUserID + "=" + ScUserData.gUserData.strArenaOppID , true, (int)NetProgram.NET_REQ_DATA_START_ARENA);
					ScNetMgr.guNetMgr.StartCoroutine( "NetSendData" );
					StartCoroutine( ScUserData.gUserData.CheckAlram() );
				}
                else if (ScGData.gData.nBattleType == (int)ScBattleType.eFriendPlayer)
				{
					ScUnitMain.guUnitMain._objResultPopUp2.SetActive(true);
					ScUnitMain.guUnitMain._objResultPopUp2.transform.FindChild("btn_Group/btn_ReGame").gameObject.SetActive(false);
					ScUnitMain.guUnitMain._objResultPopUp2.transform.FindChild("btn_Group/btn_NextBattle").gameObject.SetActive(false);
					ScUnitMain.guUnitMain._objResultPopUp2.transform.FindChild("btn_Group/btn_BattleSelect").gameObject.SetActive(false);
					ScUnitMain.guUnitMain._objResultPopUp2.SetActive(false);
					StartCoroutine( ScLoadAsset.gAsset.MapLoad( 3 ) );
                    ScNetMgr.guNetMgr.SetNetCallData(ScClientSaveData.gSaveData.nClientSaveData[2, (int)ScClientSaveData.ClientSaveDataIndex.E_NET_PROGRAM_TYPE_NUM].ToString() + "=0=0=0=" +
					                                 ScGData.gData.strUserSeq + "=" + ScGData.gData.strUserID + "=" + ScGData.gData.strFriendID +"=" + 1 + "=" , true, (int)NetProgram.NET_REQ_DATA_START_ARENA);
					ScNetMgr.guNetMgr.StartCoroutine( "NetSendData" );
				}
                else if (ScGData.gData.nBattleType == (int)ScBattleType.eLabyrinth)
				{
					StartCoroutine( ScLoadAsset.gAsset.MapLoad( ScGData.gData.nLabyrinthMapID[ScUserData.gUserData.nClickMapNum] ) );

					if( ScGData.gData.nLabyrinthIsBoss[ScUserData.gUserData.nClickMapNum] == 1 )
						ScUnitMain.guUnitMain.SetIsBossOn( true );

					ScNetMgr.guNetMgr.SetNetCallData( ScClientSaveData.gSaveData.nClientSaveData[2, (int)ScClientSaveData.ClientSaveDataIndex.E_NET_PROGRAM_TYPE_NUM].ToString() + "=0=0=0=" + 
	                                                 ScGData.gData.strUserSeq + "=" + ScGData.gData.strUserID + "=" + ScUserData.gUserData.nClickMapNum.ToString () + "=" , true, (int)NetProgram.NET_REQ_DATA_START_LABYRINTH);
					ScNetMgr.guNetMgr.StartCoroutine( "NetSendData" );
					StartCoroutine( ScUserData.gUserData.CheckAlram() );
				}
                else if (ScGData.gData.nBattleType == (int)ScBattleType.eTutorial)
				{
					StartCoroutine( ScLoadAsset.gAsset.MapLoad( 0 ) );
					// The tutorial sends no request; the enemy data string for the current
					// tutorial step is written straight in as the network result.
					ScNetMgr.guNetMgr.SetNetResultDataStr( ScTutorial.gTutorial.GetstrEnemyData()[ScTutorial.gTutorial.GetNowTutorialNum()] );
				}
                else if (ScGData.gData.nBattleType == (int)ScBattleType.eBattleField)
				{
					StartCoroutine( ScLoadAsset.gAsset.MapLoad( ScGData.gData.nBattleFieldMapID[ScUserData.gUserData.nClickMapNum] ) );

					ScNetMgr.guNetMgr.SetNetCallData( ScClientSaveData.gSaveData.nClientSaveData[2, (int)ScClientSaveData.ClientSaveDataIndex.E_NET_PROGRAM_TYPE_NUM].ToString() + "=0=0=0=" + 
	                                                 ScGData.gData.strUserSeq + "=" + ScGData.gData.strUserID + "=" + ScUserData.gUserData.nClickMapNum.ToString () + "=" , true, (int)NetProgram.NET_REQ_DATA_START_BATTLEFIELD);
					ScNetMgr.guNetMgr.StartCoroutine( "NetSendData" );
					ScUnitMain.guUnitMain.SetIsBattleField(true);
				}

				// Reached for any battle type, including one that matched no branch above.
				_nMissionState++;
				
				ScGameLoading.gGameLoading.nloadInfoCnt += 1;
			}
			break;
			
		case (int)ScSceneKinds.eBattle:
			if( ScNetMgr.guNetMgr.GetIsServerComplete() )
			{
				// A result string of one character or fewer counts as a failed load; the error
				// popup is shown and the state becomes -1.
				if( ScNetMgr.guNetMgr.GetNetResultDataStr().Length > 1 )
				{
					// If the map is still loading, this stage is simply retried next frame.
					if( ScLoadAsset.gAsset.isMapLoad == true )
					{
						ScMap.guMap.SetMap();

						ScUnitMain.guUnitMain.SetUnitAll();
						// Character assets are requested for every unit, friends and enemies
						// together; completion is reported back through isAssetLoad.
						StartCoroutine( ScLoadAsset.gAsset.BattleCharacterAssetLoad( ( ScUnitMain.guUnitMain.GetFriendCount() + ScUnitMain.guUnitMain.GetEnemyCount() ) ) );
	
						ScCamera.guTouchCamera.SetCamera();

						Camera.main.fieldOfView = 52f;
						
						_nMissionState ++;
						
						ScGameLoading.gGameLoading.nloadInfoCnt += 1;
					}
				}
				else
				{
					ScGameLoading.gGameLoading.IsError = true;
					ScPopUpMenu.gPopUpMenu.SetMessagePopUp( ScLoadLanguage.gLoadLanguage.getString( "tx_PopUp_Title_Message" ),
					                                       ScLoadLanguage.gLoadLanguage.getString( "tx_PopUp_Msg_LoadMissionError" ) , 1 );
					_nMissionState = -1;
				}
			}
			break;

		case (int)ScSceneKinds.eEnd:
			if( isAssetLoad == true )
			{
				ScUnitMain.guUnitMain.MakeUnitAll();

				isAssetLoad = false;

				_nMissionState++;

				ScGameLoading.gGameLoading.nloadInfoCnt += 1;
			}
			break;

		case (int)ScSceneKinds.eEnter:
			// Scenario sprites load only for a normal battle on the player's current stage, when
			// the last cleared stage index is at most that stage and any of the three scenario
			// entries for it is non-zero.
			if( ScGData.gData.nBattleType == (int)ScBattleType.eNormal
			   && ScClientSaveData.gSaveData.nClientSaveData[2, (int)ScClientSaveData.ClientSaveDataIndex.E_MAPINFO_LAST_CLEARSTAGE_INDEX] <= ScUserData.gUserData.nStageNum
			   && ScUserData.gUserData.nClickMapNum == ScUserData.gUserData.nStageNum 
			   && ScLoadScenario.gLoadScenario.lStageScenario[ScUserData.gUserData.nClickMapNum][(int)ScScenarioKinds.eBeforeBattle] +
			   ScLoadScenario.gLoadScenario.lStageScenario[ScUserData.gUserData.nClickMapNum][(int)ScScenarioKinds.eEncountBoss] +
			   ScLoadScenario.gLoadScenario.lStageScenario[ScUserData.gUserData.nClickMapNum][(int)ScScenarioKinds.eClearBoss] > 0 )
			{
				StartCoroutine( ScUnitMain.guUnitMain.LoadScenarioSprite() );
			}

			ScGameLoading.gGameLoading.isSetting = true;
			ScUnitMain.guUnitMain.SetFriendTacticsPos( 0 );
			
			nlAllcnt = ScUnitMain.guUnitMain.GetFriendCount() + ScUnitMain.guUnitMain.GetEnemyCount();
			
			// Either the user's tutorial flag or a tutorial battle type turns on tutorial mode;
			// the flag selects the king tutorial ahead of the battle type.
			if( ScUserData.gUserData.nTutorial == 1 || ScGData.gData.nBattleType == (int)ScBattleType.eTutorial)
			{
				isTutorial = true;
				ScTutorial.gTutorial.SetIsProcTutorial( true );
				
				if( ScUserData.gUserData.nTutorial == 1 )
					ScTutorial.gTutorial.SetTutorialID( (int)ScTutorial.TutorialKinds.eKing );
				else if( ScGData.gData.nBattleType == (int)ScBattleType.eTutorial )
					ScTutorial.gTutorial.SetTutorialID( (int)ScTutorial.TutorialKinds.eNormalBattle );
			}

			_nMissionState += 1;
			ScGameLoading.gGameLoading.nloadInfoCnt += 1;

			break;

		case (int)ScSceneKinds.eWave:
			ProcAdventureArea();

			// At double speed a second step runs in the same frame, but only if the first step
			// left the wave state at 100.
			if( ScUnitMain.guUnitMain.fBattleSpeed == 2f )
			{
				if( ScUnitMain.guUnitMain.GetWaveState() == 100 )
					ProcAdventureArea();
			}
			
			break;
		}
	}

	private void OnApplicationPause(bool pauseStatus){
		if( isTutorial )
		{
			return;
		}
	
		// Pausing the app exits the battle only while the wave state is 100 and not in a tutorial.
		if( ScUnitMain.guUnitMain.GetWaveState() != 100 )
		{
			return;
		}

		if( pauseStatus == true )
		{
			ScUnitMain.guUnitMain.EventBattleUIBtn( (int)ScUnitMain.ProcWaveState.eBattleUIBtn_State_Exit );
		}
	}
	
	/// <summary>
	/// Polled across calls: step 0 removes unselected team units, step 1 cleans the jump grid and
	/// builds the flying unit list, step 2 runs SetMathBlock and returns true. Step 2 does not
	/// advance the counter, so later calls repeat it and keep returning true. With time scaled to 0
	/// nothing advances.
	/// </summary>
	public bool PlayReadyGo()
	{
		if( Time.timeScale == 0 )
		{
			return false;
		}

		if( _nMissionMainCnt == 0 )
		{
			ScUnitMain.guUnitMain.NotSelectTeamUnitDestroy();
		}

		if( _nMissionMainCnt == 1 )
		{
			ScUnitMain.guUnitMain.objJumpGo.SetGridTypeClean();
			ScUnitMain.guUnitMain.SetFlyUnitArray();
		}
		
		if( _nMissionMainCnt == 2 )
		{
			ScUnitMain.guUnitMain.SetMathBlock();
			return true;
		}

		_nMissionMainCnt++;
		return false;
	}
	
	private void ProcAdventureArea()
	{
		if(Input.GetKeyDown(KeyCode.Escape) && !isKeyEscapeDown)
		{
			// Escape is ignored during the ready action, above wave state 100, and in tutorials.
			if( ScUnitMain.guUnitMain.GetWaveState() == (int)ScUnitMain.ProcWaveState.eBattle_Ready_Action ||
			   ScUnitMain.guUnitMain.GetWaveState() > 100 )
				return;
			
			if( isTutorial )
				return;
			
			isKeyEscapeDown = true;
			
			if( ScPopUpMenu.gPopUpMenu.isPopUpOn == true )
			{
				ScPopUpMenu.gPopUpMenu.PopUpActiveFalse();
			}
			else if( isPause == false )
			{
				ScUnitMain.guUnitMain.EventBattleUIBtn( (int)ScUnitMain.ProcWaveState.eBattleUIBtn_State_Exit );
			}
			else
			{
				// Closing the pause menu ends this step early, so camera, wave and unit processing
				// are skipped for this call.
				ScUnitMain.guUnitMain.EventPauseBtn( (int)ScUnitMain.ProcWaveState.ePause_State_PauseMenuClose );
				return;
			}
		}
		// Debounce: after an accepted Escape, new presses are blocked for ten calls of this
		// method, which at double speed can be five frames.
		if( isKeyEscapeDown )
		{
			nEscapeCnt++;
			if( nEscapeCnt >= 10 )
			{
				nEscapeCnt=0;
				isKeyEscapeDown = false;
			}
		}
		
		ScUnitMain.guUnitMain.ProcCamera();
		
		ScUnitMain.guUnitMain.ProcWave();

		ScUnitMain.guUnitMain.ProcSpecialityUI();

		if( isTutorial )
			ScTutorial.gTutorial.ProcTutorialBattle();
		
		// Cleared each step, so the count added through SetcntJumpFindUsePlus covers only one
		// step.
		cntJumpFindUse = 0;
		
		if( ScUnitMain.guUnitMain.GetWaveState() == 100 )
		{
			cntBattleLoop++;
			
			ScUnitMain.guUnitMain.ProcHpUI();
			ScUnitMain.guUnitMain.ProcUnitSelect();
			ScUnitMain.guUnitMain.ProcBossHpUI();
			ScUnitMain.guUnitMain.ProcLeaderUI();
			ScSkill.guSkill.ProcSkillPreview();
			
			// HP, selection, boss, leader and skill preview UI keep updating while paused;
			// everything below, the simulation, does not.
			if( isPause ) return;

			ScUnitMain.guUnitMain.ProcSkillCoolTime();
			
			if( ScUnitMain.guUnitMain.GetIsBattleField() )
				ScUnitMain.guUnitMain.ProcBattleField();
			else
				ScCamera.guTouchCamera.MathAutoCameraZoomInOut();

			ScUnitMain.guUnitMain.ProcTimer();

			for( _ii = 0; _ii < ScUnitMain.guUnitMain.GetAllUnitCount(); _ii++ )
			{
				if( ScUnitMain.guUnitMain.GetUnit()[_ii].GetObjUnit() == null )
				{
					continue;
				}

				// Stores the current position as the start position before ProcUnit moves the
				// unit, so this step's starting point is kept.
				ScUnitMain.guUnitMain.GetUnit()[_ii].SetStartPos( ScUnitMain.guUnitMain.GetUnit()[_ii].GetObjPos() );
				ScUnitMain.guUnitMain.ProcUnit( _ii );
				// Bullets move against the unit at this unit's target index in the same unit
				// array.
				ScUnitMain.guUnitMain.GetUnit()[_ii].GetUnitState().BulletMove( ScUnitMain.guUnitMain.GetUnit()[_ii], ScUnitMain.guUnitMain.GetUnit()[ScUnitMain.guUnitMain.GetUnit()[_ii].GetTargetIndex()] );
			}

			// Only one unit runs MathWall per step; with nlAllcnt 3 the index goes -1 to 0, 1, 2,
			// 0, and a null unit just skips its turn.
			cntNowWallcnt++;

			if( cntNowWallcnt >= nlAllcnt )
			{
				cntNowWallcnt = 0;
			}
			
			if( ScUnitMain.guUnitMain.GetUnit()[cntNowWallcnt].GetObjUnit() != null )
			{
				ScUnitMain.guUnitMain.MathWall( cntNowWallcnt );
			}
			
				// Forces a garbage collection when the frame count is a multiple of 30.
				if( Time.frameCount % 30 == 0 )
					System.GC.Collect();
		}
	}

	void OnApplicationQuit()
	{

	}

	/// <summary>
	/// The next battle step increments before use, so passing -1 makes unit 0 the next to run
	/// MathWall.
	/// </summary>
	public void SetcntNowWallcnt( int cnt )
	{
		cntNowWallcnt = cnt;
	}

	public void SetcntFindNow( int cnt )
	{
		cntFindNow = cnt;
	}

	public void SetcntBattleLoop( uint cnt )
	{
		// Overwrites the unsigned counter that each step at wave state 100 increments.
		cntBattleLoop = cnt;
	}

	public void SetcntJumpFindUse( int usecnt )
	{
		cntJumpFindUse = usecnt;
	}

	public void SetcntJumpFindUsePlus( int usecnt )
	{
		cntJumpFindUse += usecnt;
	}

	public int GetcntJumpFindUse()
	{
		return cntJumpFindUse;
	}

	public int GetMissionMainCnt()
	{
		return _nMissionMainCnt;
	}

	public uint GetcntBattleLoop()
	{
		return cntBattleLoop;
	}

	/// <summary>
	/// Returns the object found by name in Awake; GameObject.Find gives null if no active object
	/// had that name.
	/// </summary>
	public GameObject GetStartUI()
	{
		return _StartUI;
	}
}

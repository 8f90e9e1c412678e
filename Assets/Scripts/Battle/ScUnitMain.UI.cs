using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

// 전투 본체: 초기화, UI, 설정, 결과 전송 (매 프레임 처리는 ScUnitMain.Proc.cs)
public partial class ScUnitMain : MonoBehaviour
{
	/// <summary>
	/// Four is just past indices 0 to 3, the only ones the btnResult loop passes, so it never
	/// collides with them. It is wired only to the confirm buttons.
	/// </summary>
	const int btn_ResultConfirm = 4;	// 결과 팝업의 확인 버튼 (EventResultBtn)

	int _nMaxSlot;						// 팀당 슬롯 수
	bool _isShowHpUI;					// 체력바 표시 (btn_ShowDamage)
	bool _isSkillBTNDisable;			// 스킬 시전 중에는 스킬 버튼 잠금
	bool _isScenarioPlay;				// 시나리오 진행 중

	//======================================================
	// 초기화
	//======================================================
	void Awake()
	{
		// Set first, so everything started below can already reach the singleton.
		guUnitMain = this;

		_nMaxSlot = 11;
		_nGridMaxNumX = 160;
		_nGridMaxNumY = 100;

		fBattleSpeed = 1.0f;
		// This step is about 1/30 s.
		fBattleDeltaTime = 0.0333f;
		fPassDeltaTime = 0.0333f;
		_fTimeDeltaTime = 0.0333f;
		isHeroView = false;
		isEnemyView = false;
		fRegCircle = 3.0f;

		// The tactic picked on the battle select screen. ScBattleSelect must exist before this
		// scene wakes.
		_nTacticsNum = ScBattleSelect.gBattleSelect.nTacticsNum;
		_nNowWaveNum = 0;
		_nNowBattleFieldUnitGroup = 0;
		_nProcWaveState = 0;
		_nProcResultState = (int)E_RESULT_STATE.E_NON;
		_nSelectHero = -1;
		_nStateHeroMoveSel = 0;
		_nAutoSkillActivate = 0;
		_nIsPlaySpeed = 1;
		_isShowHpUI = true;
		_isSkillBTNDisable = false;
		_isTimeOver = false;

		_nTeamFriendNum = new int[4];
		_nTeamBaseUnitNum = new int[4];
		// Rows 0 to 2 are the friend tactics, 3 is the enemy and 4 is the battlefield supporter. A
		// value of -1 marks an empty slot, and callers check for it.
		_nLeaderUnit = new int[5, _nMaxSlot];
		for(int i = 0; i < 5; i++)
		{
			for(int j = 0; j < _nMaxSlot; j++)
				_nLeaderUnit[i, j] = -1;
		}

		_fUnitSkillMaxTime = new float[4, (int)E_UNITNUMBER.E_MAX];
		_fUnitSkillNowTime = new float[4, (int)E_UNITNUMBER.E_MAX];
		_nUserSkillCoolTime = new int[2];
		// 150 blocks × 9 grid cells each, matching SetMathBlock's 3x3 cells per block.
		_nMathBlockXY = new Vector2[150, 9];

		// 제한 시간 3분
		_nTotalSeconds = 180;
		_fSeconds = 0f;
		fPlayTime = 0f;

		// Order matters. SetBattleUI uses sprites and prefabs from SetPrefab, and SetResultUI
		// needs _objFixedBattleUI found by SetBattleUI.
		SetPrefab();
		SetBattleUI();
		SetResultUI();
	}

	// 프리팹과 이미지
	void SetPrefab()
	{
		int i;

		_pfHpbar = Resources.Load("Prefebs/SnBattle/PfHpBar") as GameObject;
		_pfMoveDir = Resources.Load("Prefebs/SnBattle/PfMoveDir") as GameObject;
		_pfBlankObj = Resources.Load("Prefebs/SnBattle/PfBlankObj") as GameObject;
		_pfDamage = Resources.Load("Prefebs/SnBattle/PfDamage") as GameObject;
		_pfDamageBlock = Resources.Load("Prefebs/SnBattle/PfDamageBlock") as GameObject;
		_pfBattleTacticsBoard = Resources.Load("Prefebs/SnBattle/PfBattleTacticsBoard") as GameObject;
		_pfExclamationMark = Resources.Load("Prefebs/SnBattle/PfExclamationMark") as GameObject;
		_pfResultList = Resources.Load("Prefebs/SnBattle/PfResultList") as GameObject;
		pfRegCircle = Resources.Load("Prefebs/SnBattle/PfRegCircle") as GameObject;
		pfTouchPoint = Resources.Load("Prefebs/SnBattle/PfTouchPoint") as GameObject;
		pfSAttBGLine = Resources.Load("Prefebs/SnBattle/PfSAttBGLine") as GameObject;
		pfSAttMagicCircle = Resources.Load("Prefebs/SnBattle/PfSAttMagicCircle") as GameObject;
		// Added to the loaded prefab so instances carry it. The check keeps a second one from
		// being added.
		if(pfSAttMagicCircle.GetComponent<ScParticleScaler>() == null)
			pfSAttMagicCircle.AddComponent<ScParticleScaler>();
		pfFriendCircle = Resources.Load("Prefebs/SnBattle/PfFriendCircle") as GameObject;
		pfEnemyCircle = Resources.Load("Prefebs/SnBattle/PfEnemyCircle") as GameObject;

		_pfEff = new GameObject[100];
		for(i = 0; i < _pfEff.Length; i++)
			_pfEff[i] = Resources.Load("Prefebs/Effect/Eff" + i) as GameObject;
		_pfNormalAttEffect = new GameObject[40];
		for(i = 0; i < _pfNormalAttEffect.Length; i++)
			_pfNormalAttEffect[i] = Resources.Load("Prefebs/Effect/NormalAtt" + i) as GameObject;
		_pfBulletEffect = new GameObject[10];
		for(i = 0; i < _pfBulletEffect.Length; i++)
			_pfBulletEffect[i] = Resources.Load("Prefebs/Effect/Bullet" + i) as GameObject;
		_pfBuffEffect = new GameObject[40];
		for(i = 0; i < _pfBuffEffect.Length; i++)
			_pfBuffEffect[i] = Resources.Load("Prefebs/Effect/Buff" + i) as GameObject;
		_pfSkillCast = new GameObject[2];
		for(i = 0; i < _pfSkillCast.Length; i++)
		{
			_pfSkillCast[i] = Resources.Load("Prefebs/Effect/SkillCast" + i) as GameObject;
			if(_pfSkillCast[i].GetComponent<ScParticleScaler>() == null)
				_pfSkillCast[i].AddComponent<ScParticleScaler>();
		}

		// 데미지 숫자
		_spDamageNumRed = new Sprite[10];
		_spDamageNumWhite = new Sprite[10];
		_spDamageNumYellow = new Sprite[10];
		_spDamageNumGreen = new Sprite[10];
		_spTimerNum = new Sprite[10];
		for(i = 0; i < 10; i++)
		{
			_spDamageNumRed[i] = Resources.Load("Images/BattleUI/Damage/Red" + i, typeof(Sprite)) as Sprite;
			_spDamageNumWhite[i] = Resources.Load("Images/BattleUI/Damage/White" + i, typeof(Sprite)) as Sprite;
			_spDamageNumYellow[i] = Resources.Load("Images/BattleUI/Damage/Yellow" + i, typeof(Sprite)) as Sprite;
			_spDamageNumGreen[i] = Resources.Load("Images/BattleUI/Damage/Green" + i, typeof(Sprite)) as Sprite;
			_spTimerNum[i] = Resources.Load("Images/BattleUI/Timer/Num" + i, typeof(Sprite)) as Sprite;
		}
		_spMissDamageYellow = Resources.Load("Images/BattleUI/Damage/MissYellow", typeof(Sprite)) as Sprite;
		_spMissDamageRed = Resources.Load("Images/BattleUI/Damage/MissRed", typeof(Sprite)) as Sprite;
		_spCriDamageYellow = Resources.Load("Images/BattleUI/Damage/CriYellow", typeof(Sprite)) as Sprite;
		_spCriDamageRed = Resources.Load("Images/BattleUI/Damage/CriRed", typeof(Sprite)) as Sprite;

		// 리더 표시: 0~2 아군, 3~5 적군
		_spLeader = new Sprite[6];
		for(i = 0; i < 6; i++)
			_spLeader[i] = Resources.Load("Images/BattleUI/Img_Leader" + i, typeof(Sprite)) as Sprite;
		_spSupporterLeader = Resources.Load("Images/BattleUI/Img_LeaderSupporter", typeof(Sprite)) as Sprite;
		_spFriendHP = Resources.Load("Images/BattleUI/Img_HpFriend", typeof(Sprite)) as Sprite;
		_spRepeatMission = Resources.Load("Images/BattleUI/Img_BTN_RepeatMission", typeof(Sprite)) as Sprite;
		_spRepeatLabyrinth = Resources.Load("Images/BattleUI/Img_BTN_RepeatLabyrinth", typeof(Sprite)) as Sprite;

		// 결과: 미션 랭크 F C B A S, 아레나 승/패 글자, 배틀필드 별 (꺼짐/켜짐)
		_spRank = new Sprite[1, 5];
		// A single row. The column is the rank 0 to 4 from SetResultData.
		for(i = 0; i < 5; i++)
			_spRank[0, i] = Resources.Load("Images/ResultUI/Img_Rank" + i, typeof(Sprite)) as Sprite;
		_spResultText = new Sprite[2];
		_spResultText[0] = Resources.Load("Images/ResultUI/Img_TXT_Win", typeof(Sprite)) as Sprite;
		_spResultText[1] = Resources.Load("Images/ResultUI/Img_TXT_Lose", typeof(Sprite)) as Sprite;
		_spBattleFieldStar = new Sprite[2];
		_spBattleFieldStar[0] = Resources.Load("Images/ResultUI/Img_Star0", typeof(Sprite)) as Sprite;
		_spBattleFieldStar[1] = Resources.Load("Images/ResultUI/Img_Star1", typeof(Sprite)) as Sprite;
	}

	// 전투 화면 UI
	void SetBattleUI()
	{
		int i;
		Transform tr;

		_MainCamera = GameObject.Find("Main Camera");
		_objMoveBattleUI = GameObject.Find("MoveBattle UI");
		_objFixedBattleUI = GameObject.Find("FixedBattle UI");
		tr = _objFixedBattleUI.transform;

		// 상단 버튼
		btn = new Button[13];
		_btnTactics = tr.FindChild("BattleUI/btn_Tactics").gameObject;
		btn[btn_Tactics1] = _btnTactics.transform.FindChild("btn_Tactics1").GetComponent<Button>();
		btn[btn_Tactics2] = _btnTactics.transform.FindChild("btn_Tactics2").GetComponent<Button>();
		btn[btn_Tactics3] = _btnTactics.transform.FindChild("btn_Tactics3").GetComponent<Button>();
		btn[btn_GameSpeed] = tr.FindChild("BattleUI/btn_GameSpeed").GetComponent<Button>();
		btn[btn_AutoSkill] = tr.FindChild("BattleUI/btn_AutoSkill").GetComponent<Button>();
		btn[btn_TacticsSkill] = tr.FindChild("BattleUI/btn_TacticsSkill").GetComponent<Button>();
		btn[btn_GameStart] = tr.FindChild("BattleUI/btn_GameStart").GetComponent<Button>();
		btn[btn_TacticsSkip] = tr.FindChild("BattleUI/btn_TacticsSkip").GetComponent<Button>();
		btn[btn_GameStop] = tr.FindChild("BattleUI/btn_GameStop").GetComponent<Button>();
		btn[btn_EnemyView] = tr.FindChild("BattleUI/btn_EnemyView").GetComponent<Button>();
		btn[btn_HeroView] = tr.FindChild("BattleUI/btn_HeroView").GetComponent<Button>();
		btn[btn_ShowDamage] = tr.FindChild("BattleUI/btn_ShowDamage").GetComponent<Button>();
		btn[btn_Repeat] = tr.FindChild("BattleUI/btn_Repeat").GetComponent<Button>();

		_btnGameStart = btn[btn_GameStart].gameObject;
		_btnTacticsSkill = btn[btn_TacticsSkill].gameObject;
		_btnEnemyView = btn[btn_EnemyView].gameObject;
		_btnHeroView = btn[btn_HeroView].gameObject;
		_btnShowDamage = btn[btn_ShowDamage].gameObject;
		_objRepeat = btn[btn_Repeat].gameObject;

		_btnGameSpeedActivateEff = btn[btn_GameSpeed].transform.FindChild("img_Activate").gameObject;
		_btnAutoSkillActivateEff = btn[btn_AutoSkill].transform.FindChild("img_Activate").gameObject;
		_btnHeroViewActivateEff = _btnHeroView.transform.FindChild("img_Activate").gameObject;
		_btnTacticsSkipActivateEff = btn[btn_TacticsSkip].transform.FindChild("img_Activate").gameObject;
		_btnEnemyViewActivateEff = _btnEnemyView.transform.FindChild("img_Activate").gameObject;
		_btnShowDamageActivateEff = _btnShowDamage.transform.FindChild("img_Activate").gameObject;
		_imgTroopSkillCoolTime = _btnTacticsSkill.transform.FindChild("img_CoolTime").GetComponent<Image>();

		_btnGameSpeedActivateEff.SetActive(false);
		_btnAutoSkillActivateEff.SetActive(false);
		_btnHeroViewActivateEff.SetActive(false);
		_btnTacticsSkipActivateEff.SetActive(false);
		_btnEnemyViewActivateEff.SetActive(false);
		_btnShowDamageActivateEff.SetActive(true);

		// 반복 전투는 미션과 미궁에서만
		_objRepeat.transform.FindChild("img_Back").gameObject.SetActive(ScUserData.gUserData.isRepeat);
		// Only mission (0) and labyrinth (5) keep the repeat button. img_Back shows the saved
		// repeat state.
		if(ScGData.gData.nBattleType == 0)
			_objRepeat.GetComponent<Image>().sprite = _spRepeatMission;
		else if(ScGData.gData.nBattleType == 5)
			_objRepeat.GetComponent<Image>().sprite = _spRepeatLabyrinth;
		else
			_objRepeat.SetActive(false);

		for(i = 0; i < btn.Length; i++)
		{
			// Copy of the loop index. Each lambda captures its own k; capturing i would give every
			// button the final value of i.
			int k = i;
			// Every entry from 0 to 12 must be assigned above, or AddListener hits a null entry.
			// The btn_* constants must fill all 13 slots.
			btn[k].onClick.AddListener(() => { EventBattleUIBtn(k); });
		}

		// 부대장 스킬 버튼과 영웅 선택 버튼 (전술마다 부대장 0~2번)
		_objUnitSkillUI = tr.FindChild("UnitSkillUI").gameObject;
		_objHeroSelectUI = tr.FindChild("HeroSelectUI").gameObject;
		_objUnitSkill = new GameObject[(int)E_UNITNUMBER.E_MAX];
		_btnUnitSkill = new Button[(int)E_UNITNUMBER.E_MAX];
		_imgUnitSkillCoolTime = new Image[(int)E_UNITNUMBER.E_MAX];
		_objHeroSelect = new GameObject[(int)E_UNITNUMBER.E_MAX];
		_btnHeroSelect = new Button[(int)E_UNITNUMBER.E_MAX];
		_imgHeroSelect = new Image[(int)E_UNITNUMBER.E_MAX];
		_SelectHeroEff = new GameObject[(int)E_UNITNUMBER.E_MAX];
		for(i = 0; i < (int)E_UNITNUMBER.E_MAX; i++)
		{
			int k = i;
			_objUnitSkill[i] = _objUnitSkillUI.transform.FindChild("btn_Skill" + i).gameObject;
			_btnUnitSkill[i] = _objUnitSkill[i].GetComponent<Button>();
			_imgUnitSkillCoolTime[i] = _objUnitSkill[i].transform.FindChild("img_CoolTime").GetComponent<Image>();
			_btnUnitSkill[i].onClick.AddListener(() => { EventUnitSkillBtn(k); });

			_objHeroSelect[i] = _objHeroSelectUI.transform.FindChild("btn_Hero" + i).gameObject;
			_btnHeroSelect[i] = _objHeroSelect[i].GetComponent<Button>();
			_imgHeroSelect[i] = _objHeroSelect[i].transform.FindChild("img_Face").GetComponent<Image>();
			_SelectHeroEff[i] = _objHeroSelect[i].transform.FindChild("img_Select").gameObject;
			_SelectHeroEff[i].SetActive(false);
			_btnHeroSelect[i].onClick.AddListener(() => { EventHeroSelect(k); });
		}

		// 스킬 연출
		_objSkiilFocusEff = tr.FindChild("img_SkillFocus").gameObject;
		_objSkiilFocusEff.SetActive(false);
		_objSkillName = tr.FindChild("SkillName").gameObject;
		_txSkillName = _objSkillName.transform.FindChild("tx_SkillName").GetComponent<Text>();
		_objSkillName.SetActive(false);

		objSkillCircle2 = Instantiate(Resources.Load("Prefebs/SnBattle/PfSkillCircle2")) as GameObject;
		objSkillCircle3 = Instantiate(Resources.Load("Prefebs/SnBattle/PfSkillCircle3")) as GameObject;
		objSkillCircle2.SetActive(false);
		objSkillCircle3.SetActive(false);
		objRegCircle = Instantiate(pfRegCircle) as GameObject;
		objTouchPoint = Instantiate(pfTouchPoint) as GameObject;
		objRegCircle.SetActive(false);
		objTouchPoint.SetActive(false);

		// 전투 전 전술판 (칸 이름 "세로가로", 카드 "u번호")
		_objBattleTacticsBoard = Instantiate(_pfBattleTacticsBoard) as GameObject;
		_objBattleTacticsBoard.name = "BattleTacticsBoard";
		_objTacticsCard = new Transform[9];
		for(i = 0; i < 9; i++)
			_objTacticsCard[i] = _objBattleTacticsBoard.transform.FindChild("1" + (i + 1).ToString() + "/u" + i);

		// 일시정지
		_PopUpStop = tr.FindChild("PopUpStop").gameObject;
		btnPopUpStop = new Button[6];
		btnPopUpStop[btn_MainMenu] = _PopUpStop.transform.FindChild("btn_MainMenu").GetComponent<Button>();
		btnPopUpStop[btn_GiveUp] = _PopUpStop.transform.FindChild("btn_GiveUp").GetComponent<Button>();
		btnPopUpStop[btn_Set] = _PopUpStop.transform.FindChild("btn_Set").GetComponent<Button>();
		btnPopUpStop[btn_Continue] = _PopUpStop.transform.FindChild("btn_Continue").GetComponent<Button>();
		btnPopUpStop[btn_MainMenu].onClick.AddListener(() => { EventPauseBtn(btn_MainMenu); });
		btnPopUpStop[btn_GiveUp].onClick.AddListener(() => { EventPauseBtn(btn_GiveUp); });
		btnPopUpStop[btn_Set].onClick.AddListener(() => { EventPauseBtn(btn_Set); });
		btnPopUpStop[btn_Continue].onClick.AddListener(() => { EventPauseBtn(btn_Continue); });
		_PopUpStop.SetActive(false);

		// 타이머
		_Timer = tr.FindChild("Timer").gameObject;
		_imgMinute0 = _Timer.transform.FindChild("img_Minute0").GetComponent<Image>();
		_imgMinute1 = _Timer.transform.FindChild("img_Minute1").GetComponent<Image>();
		_imgSecond0 = _Timer.transform.FindChild("img_Second0").GetComponent<Image>();
		_imgSecond1 = _Timer.transform.FindChild("img_Second1").GetComponent<Image>();
		SetTimerUI();

		// 보스 체력
		_BossUI = tr.FindChild("BossUI").gameObject;
		_BossHp = _BossUI.transform.FindChild("BossHp").gameObject;
		_imgBossHpAni = _BossHp.transform.FindChild("img_HpAni").GetComponent<Image>();
		_imgBossHp = _BossHp.transform.FindChild("img_Hp").GetComponent<Image>();
		_txBossHp = _BossHp.transform.FindChild("tx_Hp").GetComponent<Text>();
		_BossUI.SetActive(false);

		// 아레나 정보
		_ArenaInfo = tr.FindChild("ArenaInfo").gameObject;
		_ArenaInfoUser = _ArenaInfo.transform.FindChild("User").gameObject;
		_ArenaInfoOpponent = _ArenaInfo.transform.FindChild("Opponent").gameObject;
		_imgArenaInfoUserFace = _ArenaInfoUser.transform.FindChild("img_Face").GetComponent<Image>();
		_imgArenaInfoOpponentFace = _ArenaInfoOpponent.transform.FindChild("img_Face").GetComponent<Image>();
		_txArenaInfoUserName = _ArenaInfoUser.transform.FindChild("tx_Name").GetComponent<Text>();
		_txArenaInfoOpponentname = _ArenaInfoOpponent.transform.FindChild("tx_Name").GetComponent<Text>();
		_ArenaInfo.SetActive(false);

		// 배틀필드
		_BattleFieldUI = tr.FindChild("BattleFieldUI").gameObject;
		_BattleFieldWaveInfo = _BattleFieldUI.transform.FindChild("WaveInfo").gameObject;
		_tx_BattleFieldWaveNum = _BattleFieldWaveInfo.transform.FindChild("tx_WaveNum").GetComponent<Text>();
		_BattleFieldHpUI = _BattleFieldUI.transform.FindChild("HpUI").gameObject;
		_imgBattlelFieldHp = _BattleFieldHpUI.transform.FindChild("img_Hp").GetComponent<Image>();
		_tx_BattleFieldHp = _BattleFieldHpUI.transform.FindChild("tx_Hp").GetComponent<Text>();
		_tx_BattleFieldHpShadow = _BattleFieldHpUI.transform.FindChild("tx_HpShadow").GetComponent<Text>();
		_BattleFieldBreakInUI = _BattleFieldUI.transform.FindChild("BreakInUI").gameObject;
		_BattleFieldBreakInUI.SetActive(false);
		// Shown only for battle type 7.
		_BattleFieldUI.SetActive(ScGData.gData.nBattleType == 7);

		// 시나리오
		_objScenarioUI = tr.FindChild("ScenarioUI").gameObject;
		_objEffectGroup = _objScenarioUI.transform.FindChild("EffectGroup").gameObject;
		_objScenarioNameLeft = _objEffectGroup.transform.FindChild("NameLeft").gameObject;
		_objScenarioNameRight = _objEffectGroup.transform.FindChild("NameRight").gameObject;
		_objScenarioCharaLeft = _objEffectGroup.transform.FindChild("CharaLeft").gameObject;
		_objScenarioCharaRight = _objEffectGroup.transform.FindChild("CharaRight").gameObject;
		_objScenarioLines = _objEffectGroup.transform.FindChild("Lines").gameObject;
		_objTouchSign = _objScenarioLines.transform.FindChild("img_TouchSign").gameObject;
		_objScreenEffect = _objScenarioUI.transform.FindChild("ScreenEffect").gameObject;
		_objSkip = _objScenarioUI.transform.FindChild("btn_Skip").gameObject;
		_btnSkipScript = _objSkip.GetComponent<Button>();
		_txNameLeft = _objScenarioNameLeft.transform.FindChild("tx_Name").GetComponent<Text>();
		_txNameRight = _objScenarioNameRight.transform.FindChild("tx_Name").GetComponent<Text>();
		_txScenarioLines = _objScenarioLines.transform.FindChild("tx_Lines").GetComponent<Text>();
		_imgCharaLeft = _objScenarioCharaLeft.GetComponent<Image>();
		_imgCharaRight = _objScenarioCharaRight.GetComponent<Image>();
		_imgScreenEffectBG = _objScreenEffect.transform.FindChild("img_BG").GetComponent<Image>();
		_imgScreenEffect = _objScreenEffect.transform.FindChild("img_Effect").GetComponent<Image>();
		// 연출 컴포넌트 (PrintScenarioLine)
		_objScreenEffect.AddComponent<ScAnimationMgr>();
		_objEffectGroup.AddComponent<ScAnimationMgr>();
		_objScenarioCharaLeft.AddComponent<ScAnimationMgr>();
		_objScenarioCharaRight.AddComponent<ScAnimationMgr>();
		_btnSkipScript.onClick.AddListener(() => { SkipScript(); });
		_objScenarioUI.SetActive(false);
	}

	// 결과 연출과 결과 팝업
	void SetResultUI()
	{
		int i;
		Transform tr = _objFixedBattleUI.transform;

		// 승리, 패배 연출
		_BattleResult = tr.FindChild("BattleResult").gameObject;
		_ResultWin = _BattleResult.transform.FindChild("ResultWin").gameObject;
		_ResultBackLight = _ResultWin.transform.FindChild("img_BackLight").gameObject;
		_ResultLaurel = _ResultWin.transform.FindChild("img_Laurel").gameObject;
		_ResultFlag = _ResultWin.transform.FindChild("img_Flag").gameObject;
		_objResultTextWin = _ResultWin.transform.FindChild("TextWin").gameObject;
		_ResultTextWin = new GameObject[7];
		for(i = 0; i < _ResultTextWin.Length; i++)
			_ResultTextWin[i] = _objResultTextWin.transform.FindChild("img_Text" + i).gameObject;
		_ResultLose = _BattleResult.transform.FindChild("ResultLose").gameObject;
		_ResultBlood = _ResultLose.transform.FindChild("img_Blood").gameObject;
		_ResultSword = _ResultLose.transform.FindChild("img_Sword").gameObject;
		_ResultWhiteFlag = _ResultLose.transform.FindChild("img_WhiteFlag").gameObject;
		_objResultTextLose = _ResultLose.transform.FindChild("TextLose").gameObject;
		_ResultTextLose = new GameObject[6];
		for(i = 0; i < _ResultTextLose.Length; i++)
			_ResultTextLose[i] = _objResultTextLose.transform.FindChild("img_Text" + i).gameObject;
		_BattleResult.SetActive(false);

		// 미션 결과: 보상 팝업과 버튼 팝업
		_objResultPopUp = tr.FindChild("ResultPopUp").gameObject;
		_objResultRank = _objResultPopUp.transform.FindChild("img_Rank").gameObject;
		_objResultUserLvUp = _objResultPopUp.transform.FindChild("UserLvUp").gameObject;
		_objHotTime = _objResultPopUp.transform.FindChild("img_HotTime").gameObject;
		_objResultPopUp.SetActive(false);

		_objResultPopUp2 = tr.FindChild("ResultPopUp2").gameObject;
		btnResult = new Button[4];
		btnResult[btn_Main] = _objResultPopUp2.transform.FindChild("btn_Group/btn_Main").GetComponent<Button>();
		btnResult[btn_BattleSelect] = _objResultPopUp2.transform.FindChild("btn_Group/btn_BattleSelect").GetComponent<Button>();
		btnResult[btn_ReGame] = _objResultPopUp2.transform.FindChild("btn_Group/btn_ReGame").GetComponent<Button>();
		btnResult[btn_NextBattle] = _objResultPopUp2.transform.FindChild("btn_Group/btn_NextBattle").GetComponent<Button>();
		_btnNextBattle = btnResult[btn_NextBattle];
		// Loop indices 0 to 3 match the four button constants.
		for(i = 0; i < btnResult.Length; i++)
		{
			int k = i;
			btnResult[k].onClick.AddListener(() => { EventResultBtn(k); });
		}
		_objResultPopUp2.SetActive(false);

		// 아레나 결과
		_ArenaResultPopUp = tr.FindChild("ArenaResultPopUp").gameObject;
		_ArenaResult1 = _ArenaResultPopUp.transform.FindChild("Result1").gameObject;
		_ArenaResult2 = _ArenaResultPopUp.transform.FindChild("Result2").gameObject;
		_imgResultText = _ArenaResult1.transform.FindChild("img_ResultText").GetComponent<Image>();
		_tx_AttPoint1 = _ArenaResult1.transform.FindChild("tx_AttPoint").GetComponent<Text>();
		_tx_AttMedalNum1 = _ArenaResult1.transform.FindChild("tx_AttMedalNum").GetComponent<Text>();
		_StreakBonus = _ArenaResult1.transform.FindChild("StreakBonus").gameObject;
		_tx_StreakMedalNum1 = _StreakBonus.transform.FindChild("tx_StreakMedalNum").GetComponent<Text>();
		_objImg_StreakMedal = _StreakBonus.transform.FindChild("img_StreakMedal").gameObject;
		_objTopInfo = _ArenaResult2.transform.FindChild("TopInfo").gameObject;
		_tx_AttPoint2 = _objTopInfo.transform.FindChild("tx_AttPoint").GetComponent<Text>();
		_tx_AttMedalNum2 = _objTopInfo.transform.FindChild("tx_AttMedalNum").GetComponent<Text>();
		_tx_Streak2 = _objTopInfo.transform.FindChild("tx_Streak").GetComponent<Text>();
		_tx_StreakMedalNum2 = _objTopInfo.transform.FindChild("tx_StreakMedalNum").GetComponent<Text>();
		_objUnitList = _ArenaResult2.transform.FindChild("UnitList").gameObject;
		_UnitListScroll = _objUnitList.transform.FindChild("UnitListScroll").gameObject;
		_UnitListContents = _UnitListScroll.transform.FindChild("Contents").gameObject;
		_objBtnGroup = _ArenaResultPopUp.transform.FindChild("BtnGroup").gameObject;
		_btn_Opp = _objBtnGroup.transform.FindChild("btn_Opp").GetComponent<Button>();
		_btn_MainMenu = _objBtnGroup.transform.FindChild("btn_MainMenu").GetComponent<Button>();
		_btn_Confirm = _ArenaResult1.transform.FindChild("btn_Confirm").GetComponent<Button>();
		// The arena's opponent button reuses btn_BattleSelect, which returns to the arena select
		// screen.
		_btn_Opp.onClick.AddListener(() => { EventResultBtn(btn_BattleSelect); });
		_btn_MainMenu.onClick.AddListener(() => { EventResultBtn(btn_Main); });
		_btn_Confirm.onClick.AddListener(() => { EventResultBtn(btn_ResultConfirm); });
		_ArenaResultPopUp.SetActive(false);

		// 미궁 결과
		_LabyrinthResultPopUp = tr.FindChild("LabyrinthResultPopUp").gameObject;
		_LabyrinthFloor = _LabyrinthResultPopUp.transform.FindChild("Floor").gameObject;
		_txLabyrinthFloorNum = _LabyrinthFloor.transform.FindChild("tx_FloorNum").GetComponent<Text>();
		_objimgLabyrinthUnderGround = _LabyrinthFloor.transform.FindChild("img_UnderGround").gameObject;
		_LabyrinthRewardPopUp = _LabyrinthResultPopUp.transform.FindChild("RewardPopUp").gameObject;
		_imgLabyrinthReward = _LabyrinthRewardPopUp.transform.FindChild("img_Reward").GetComponent<Image>();
		_txLabyrinthRewardAmount = _LabyrinthRewardPopUp.transform.FindChild("tx_Amount").GetComponent<Text>();
		_btnLabyrinthConfirm = _LabyrinthRewardPopUp.transform.FindChild("btn_Confirm").GetComponent<Button>();
		_LabyrinthBtnGroup = _LabyrinthResultPopUp.transform.FindChild("BtnGroup").gameObject;
		_btnLabyrinthAgain = _LabyrinthBtnGroup.transform.FindChild("btn_Again").GetComponent<Button>();
		_btnLabyrinthMainMenu = _LabyrinthBtnGroup.transform.FindChild("btn_MainMenu").GetComponent<Button>();
		_btnLabyrinthNextFloor = _LabyrinthBtnGroup.transform.FindChild("btn_NextFloor").GetComponent<Button>();
		_btnLabyrinthAgain.onClick.AddListener(() => { EventResultBtn(btn_ReGame); });
		_btnLabyrinthMainMenu.onClick.AddListener(() => { EventResultBtn(btn_Main); });
		_btnLabyrinthConfirm.onClick.AddListener(() => { EventResultBtn(btn_ResultConfirm); });
		_btnLabyrinthNextFloor.onClick.AddListener(() => { EventResultBtn(btn_NextBattle); });
		_LabyrinthResultPopUp.SetActive(false);

		// 배틀필드 결과
		_BattleFieldResultPopUp = tr.FindChild("BattleFieldResultPopUp").gameObject;
		_BattleFieldPopUp = _BattleFieldResultPopUp.transform.FindChild("PopUp").gameObject;
		_BattleFieldTextGroup = _BattleFieldPopUp.transform.FindChild("TextGroup").gameObject;
		_BattleFieldStarGroup = _BattleFieldPopUp.transform.FindChild("StarGroup").gameObject;
		_BattleFieldStar = new GameObject[3];
		for(i = 0; i < 3; i++)
			_BattleFieldStar[i] = _BattleFieldStarGroup.transform.FindChild("img_Star" + i).gameObject;
		_BattleFieldRewardGroup = _BattleFieldPopUp.transform.FindChild("RewardGroup").gameObject;
		_btnBattleFieldConfirm = _BattleFieldRewardGroup.transform.FindChild("btn_Confirm").GetComponent<Button>();
		_BattleFieldBtnGroup = _BattleFieldPopUp.transform.FindChild("BtnGroup").gameObject;
		_btnBattleFieldAgain = _BattleFieldBtnGroup.transform.FindChild("btn_Again").GetComponent<Button>();
		_btnBattleFieldMainMenu = _BattleFieldBtnGroup.transform.FindChild("btn_MainMenu").GetComponent<Button>();
		_btnBattleFieldAgain.onClick.AddListener(() => { EventResultBtn(btn_ReGame); });
		_btnBattleFieldMainMenu.onClick.AddListener(() => { EventResultBtn(btn_Main); });
		_btnBattleFieldConfirm.onClick.AddListener(() => { EventResultBtn(btn_ResultConfirm); });
		_BattleFieldResultPopUp.SetActive(false);
	}

	//======================================================
	// 접근자
	//======================================================
	public ScUnit[] GetUnit()					{ return _uUnit; }
	public int GetAllUnitCount()				{ return _nAllUnitCount; }
	public int GetFriendCount()					{ return _nAllFriendCount; }
	public int GetEnemyCount()					{ return _nAllEnemyCount; }
	public int GetSuppoterStartNum()			{ return _nSupporterStartNum; }
	public int GetTacticsNum()					{ return _nTacticsNum; }
	/// <summary>
	/// Returns -1 for an empty slot.
	/// </summary>
	public int GetLeaderUnit(int nTactics, int nOrder)	{ return _nLeaderUnit[nTactics, nOrder]; }
	public int GetWaveState()					{ return _nProcWaveState; }
	public bool GetIsBattleField()				{ return _isBattleField; }
	public GameObject GetMainCamera()			{ return _MainCamera; }
	public GameObject GetSkillFocusEff()		{ return _objSkiilFocusEff; }
	public GameObject GetImgUnitSkillCoolTime(int n)	{ return _imgUnitSkillCoolTime[n].gameObject; }
	public GameObject GetPfBuffEffect(int n)	{ return _pfBuffEffect[n]; }
	public GameObject GetPfSkillCastEffect(int n)	{ return _pfSkillCast[n]; }
	public GameObject GetPfBulletEffect(int n)	{ return _pfBulletEffect[n]; }
	public GameObject GetPfNormalAttEffect(int n)	{ return _pfNormalAttEffect[n]; }

	public void SetIsBattleField(bool b)		{ _isBattleField = b; }
	public void SetIsBossOn(bool b)				{ _isBossOn = b; }
	public void SetIsResult(bool b)				{ _isResult = b; }
	public void SetIsWaveStart(bool b)			{ _isWaveStart = b; }

	// 작은 값부터 정렬
	public void SerchSort(ref float[] fArr, int nCount)
	{
		// Insertion sort over the first nCount entries only. Later entries are left as they are.
		// nCount of 0 or 1 changes nothing, and equal values keep their order. For example, {3, 1,
		// 2} becomes {1, 2, 3}.
		for(int i = 1; i < nCount; i++)
		{
			float fTemp = fArr[i];
			int j = i - 1;
			while(j >= 0 && fArr[j] > fTemp)
			{
				fArr[j + 1] = fArr[j];
				j--;
			}
			fArr[j + 1] = fTemp;
		}
	}

	// 화면 밖으로 나갔는지
	public bool CheckUnitOutOfScreen(int nIndex)
	{
		Vector3 v = _MainCamera.GetComponent<Camera>().WorldToScreenPoint(_uUnit[nIndex].GetObjPos());

		return v.x < 0 || v.x > Screen.width || v.y < 0 || v.y > Screen.height;
	}

	// 패시브 스킬은 부대장만 (아군은 현재 전술, 적은 3번, 배틀필드 지원은 4번)
	public bool CheckPassiveSkill(ScUnit unit)
	{
		int nRow;

		// A passive skill ID of 9999, or one not found in the skill table, counts as having no
		// passive.
		if(unit.GetPassiveSkillID() == 9999)
			return false;
		if(ScGData.gData.GetSkillIArrNum(unit.GetPassiveSkillID()) == -1)
			return false;

		// Supporters have indices below _nAllFriendCount (from _nSupporterStartNum on), so the
		// team 3 test must come before the friend index test.
		if(unit.GetTeamNumber() == 3)
			nRow = 4;
		else if(unit.GetUnitNum() < _nAllFriendCount)
			nRow = _nTacticsNum;
		else
			nRow = 3;

		for(int i = 0; i < (int)E_UNITNUMBER.E_MAX; i++)
		{
			if(_nLeaderUnit[nRow, i] == unit.GetUnitNum())
				return true;
		}
		return false;
	}

	//======================================================
	// 유닛 설정 (SetUnitAll / MakeUnitAll)
	//======================================================
	// 유닛 한 명의 정보 입력
	// nOrder0~2 : 전술별 배치 순서, tNum : 팀 (0~2 아군 전술, 2 적, 3 지원), gNum : 그룹 (-1 아군), wNum : 웨이브 (9 소환), bb : 배치 번호
	public void SetUnit_Sub(int nID, int nLv, int nPowerUp, int[] nEquip, int[] nEquipPowerUp, int kk,
	                        int nOrder0, int nOrder1, int nOrder2, int tNum, int gNum, int wNum, int bb)
	{
		int nArr = ScGData.gData.GetUnitArrNum(nID);

		// A new ScUnit replaces whatever was at index kk.
		_uUnit[kk] = ScriptableObject.CreateInstance<ScUnit>();
		_uUnit[kk].StartUnit(kk);
		_uUnit[kk].SetUnitId(nID);
		_uUnit[kk].SetUnitLv(nLv);
		_uUnit[kk].SetUnitArrayNum(nArr);
		_uUnit[kk].SetUnitImgNum(ScGData.gData.nImgNum[nArr]);
		_uUnit[kk].SetUnitModelNum(ScGData.gData.nModelNum[nArr]);
		_uUnit[kk].SetTeamNumber(tNum);
		_uUnit[kk].SetGroupNum(gNum);
		_uUnit[kk].SetWaveNum(wNum);
		_uUnit[kk].SetUnitOrder(nOrder0, 0);
		_uUnit[kk].SetUnitOrder(nOrder1, 1);
		_uUnit[kk].SetUnitOrder(nOrder2, 2);

		_uUnit[kk].SetUnitStr();
		_uUnit[kk].SetSkill();
		_uUnit[kk].SetStatUnit(nLv, nPowerUp, ScGData.gData.nGrade[nArr], ScGData.gData.nType[nArr], nEquip, nEquipPowerUp);
		_uUnit[kk].SetUnitScale();
	}

	// 방어맵의 블록 (방어맵 _nDefMap 의 배치, SetUnitAll 이 먼저 정함)
	public void SetBlock(int nStage)
	{
		_nAllBlockCount = 0;

		for(int i = 0; i < 30; i++)
		{
			// The offsets passed on are nX - 4 and nZ - 4. For example, 5 and 2 give 1 and -2
			// around wave position 1 moved 24 on x. Up to 30 blocks can be made, so _uBlock and
			// _vBlockTacticsPos need room for 30.
			int nX = ScGData.gData.nBlockTacticsX[_nDefMap, i];
			int nZ = ScGData.gData.nBlockTacticsZ[_nDefMap, i];

			// 88 은 빈 칸
			if(nX == 8 && nZ == 8)
				continue;

			// 적 진영과 같은 자리 계산
			SetTacticsDir(_vBlockTacticsPos, _nAllBlockCount, 3, 4 - (8 - nX), 4 - (8 - nZ), ScMap.guMap.GetWavePos()[1] + new Vector3(24.0f, 0.0f, 0.0f));

			_uBlock[_nAllBlockCount] = new ScBlock();
			_uBlock[_nAllBlockCount].nTacticsX = nX;
			_uBlock[_nAllBlockCount].nTacticsZ = nZ;
			_uBlock[_nAllBlockCount].vPos = _vBlockTacticsPos[_nAllBlockCount];
			_uBlock[_nAllBlockCount].objBlock = Instantiate(_pfBlankObj, _vBlockTacticsPos[_nAllBlockCount], Quaternion.identity) as GameObject;
			_uBlock[_nAllBlockCount].objBlock.name = "Block" + nStage + "_" + _nAllBlockCount;

			_nAllBlockCount++;
		}
		// The placed count is kept separately from _nAllBlockCount.
		_nBlockArrayAmount = _nAllBlockCount;
	}

	// 블록을 길찾기 그리드에 올림 (블록 한 칸은 3x3)
	public void SetMathBlock()
	{
		_nMathBlockCount = 0;

		for(int i = 0; i < _nAllBlockCount; i++)
		{
			int n = 0;
			for(int x = -1; x <= 1; x++)
			{
				for(int z = -1; z <= 1; z++)
				{
					// Each offset is snapped to the nearest grid cell of the current wave.
					Vector2 v2 = objJumpGo.MathV3ToGrid(_uBlock[i].vPos + new Vector3(x, 0, z), _nNowWaveNum);

					_nMathBlockXY[i, n].x = Mathf.Round(v2.x);
					_nMathBlockXY[i, n].y = Mathf.Round(v2.y);
					// All 9 cells, 3x3 around the block centre, become walls for path finding.
					objJumpGo.SetNeviMesh((int)_nMathBlockXY[i, n].x, (int)_nMathBlockXY[i, n].y, EpPathFinding.cs.FINDING_CODE.eGridType.eWall);
					n++;
				}
			}
			_nMathBlockCount++;
		}
	}

	// 전술판 칸 (nX 가로, nZ 세로, 중심에서의 칸 수)을 월드 위치로
	public void SetTacticsDir(Vector3[] vPos, int nIndex, int nGap, int nX, int nZ, Vector3 vCenter)
	{
		// The nZ cell count moves along world x at half spacing, and nX moves along world z at
		// full spacing. With nGap 3, nX 1 and nZ 2, the offset is (3, 0, 3).
		vPos[nIndex] = vCenter + new Vector3(nZ * nGap * 0.5f, 0.0f, nX * nGap);
	}

	// 체력바
	public void SetHpUI(int nIndex)
	{
		GameObject obj = Instantiate(_pfHpbar) as GameObject;

		obj.name = "HpUI_" + nIndex;
		obj.transform.SetParent(_objMoveBattleUI.transform);
		// SetParent keeps world scale by default, so the local scale and position are reset after
		// parenting under the UI.
		obj.transform.localScale = Vector3.one;
		obj.transform.localPosition = Vector3.zero;

		_uUnit[nIndex].SetObjHpUI(obj);
		_uUnit[nIndex].SetImgHp(obj.transform.FindChild("img_Hp").GetComponent<Image>());
		_uUnit[nIndex].SetImgHpAni(obj.transform.FindChild("img_HpAni").GetComponent<Image>());

		// Only friends get the friend bar sprite. Enemies keep the prefab's sprite.
		if(nIndex < _nAllFriendCount)
			_uUnit[nIndex].GetImgHp().sprite = _spFriendHP;

		obj.SetActive(false);
	}

	// 부대장 표시 (nRow: 0~2 아군 전술, 3 적, 4 배틀필드 지원)
	public void SetLeaderUI(int nIndex, int nOrder, int nRow)
	{
		GameObject obj = Instantiate(_pfBlankObj) as GameObject;

		obj.name = "LeaderUI_" + nIndex;
		obj.transform.SetParent(_objMoveBattleUI.transform);
		obj.transform.localScale = Vector3.one;
		obj.transform.localPosition = Vector3.zero;

		if(nRow == 4)
			obj.GetComponent<Image>().sprite = _spSupporterLeader;
		else if(nRow == 3)
			obj.GetComponent<Image>().sprite = _spLeader[3 + nOrder];
		else
			obj.GetComponent<Image>().sprite = _spLeader[nOrder];

		_uUnit[nIndex].SetObjLeaderUI(obj);
		obj.SetActive(false);
	}

	// 특성 표시
	public void SetSpecialityUI(int nIndex, int nOrder, int nSpeciality)
	{
		GameObject obj = Instantiate(_pfBlankObj) as GameObject;

		obj.name = "SpecialityUI_" + nIndex + "_" + nOrder;
		obj.transform.SetParent(_objMoveBattleUI.transform);
		obj.transform.localScale = Vector3.one;
		obj.transform.localPosition = Vector3.zero;
		obj.GetComponent<Image>().sprite = ScGData.gData.spSpecialityIconS[nSpeciality];

		_uUnit[nIndex].SetObjSpecialityUI(obj);
		obj.SetActive(false);
	}

	// 선택한 전술의 부대만 보여주고, 그 부대장으로 영웅 선택과 스킬 버튼을 채움
	public void SetTeam()
	{
		int i;

		for(i = 0; i < _nAllFriendCount; i++)
		{
			if(_uUnit[i].GetObjUnit() == null)
				continue;
			if(_uUnit[i].GetTeamNumber() == 3 || _uUnit[i].GetWaveNum() == 9)
				continue;

			// Units of the other two tactics are hidden and marked dead. The HP, leader and skill
			// UI here then treat them as absent. Supporters and summons are left alone.
			bool b = _uUnit[i].GetTeamNumber() == _nTacticsNum;
			_uUnit[i].GetObjUnit().SetActive(b);
			_uUnit[i].SetIsDead(!b);
		}

		for(i = 0; i < (int)E_UNITNUMBER.E_MAX; i++)
		{
			int n = _nLeaderUnit[_nTacticsNum, i];

			// The selection mark is cleared for every slot, because switching tactic drops the
			// selection.
			_SelectHeroEff[i].SetActive(false);
			if(n == -1)
			{
				_objHeroSelect[i].SetActive(false);
				_objUnitSkill[i].SetActive(false);
				continue;
			}
			_objHeroSelect[i].SetActive(true);
			_btnHeroSelect[i].interactable = true;
			_imgHeroSelect[i].sprite = ScGData.gData.sp_UI["UnitFaceS" + _uUnit[n].GetUnitImgNum()];

			int nArr = ScGData.gData.GetSkillIArrNum(_uUnit[n].GetActionSkillID());
			// The skill button is shown only if the leader's action skill is in the table.
			_objUnitSkill[i].SetActive(nArr != -1);
			if(nArr != -1)
				_objUnitSkill[i].transform.FindChild("img_Icon").GetComponent<Image>().sprite = ScGData.gData.spActiveSkillIcon[ScGData.gData.nUSkillIcon[nArr]];
		}
		_nSelectHero = -1;
		_nStateHeroMoveSel = 0;

		// 아레나는 양쪽 대표를 보여줌
		if(ScGData.gData.nBattleType == 1 || ScGData.gData.nBattleType == 3)
		{
			_ArenaInfo.SetActive(true);
			_txArenaInfoUserName.text = ScUserData.gUserData.strUserName;
			// Arena (type 1) shows the arena opponent, and type 3 shows the friend ID. Opponent
			// faces come from enemy row 3, slot 0.
			_txArenaInfoOpponentname.text = ScGData.gData.nBattleType == 1 ? ScUserData.gUserData.strArenaOppID : ScGData.gData.strFriendID;
			if(_nLeaderUnit[_nTacticsNum, 0] != -1)
				_imgArenaInfoUserFace.sprite = ScGData.gData.sp_UI["UnitFaceS" + _uUnit[_nLeaderUnit[_nTacticsNum, 0]].GetUnitImgNum()];
			if(_nLeaderUnit[3, 0] != -1)
				_imgArenaInfoOpponentFace.sprite = ScGData.gData.sp_UI["UnitFaceS" + _uUnit[_nLeaderUnit[3, 0]].GetUnitImgNum()];
		}
	}

	// 부대장 스킬의 재사용 시간 (0~2 아군 전술, 3 적), 지원 부대 호출 대기 시간
	public void SetUnitSkillInfo()
	{
		for(int nRow = 0; nRow < 4; nRow++)
		{
			for(int i = 0; i < (int)E_UNITNUMBER.E_MAX; i++)
			{
				// Both counters reset first, so slots that are empty or have no skill stay at 0
				// and are skipped later.
				_fUnitSkillMaxTime[nRow, i] = 0;
				_fUnitSkillNowTime[nRow, i] = 0;

				int n = _nLeaderUnit[nRow, i];
				if(n == -1)
					continue;

				int nArr = ScGData.gData.GetSkillIArrNum(_uUnit[n].GetActionSkillID());
				if(nArr == -1)
					continue;

				// 처음에는 재사용 시간부터
				_fUnitSkillMaxTime[nRow, i] = ScGData.gData.fUSkillCoolTime[nArr];
				// Leaders start on a full cooldown, so no skill is ready at the start.
				_fUnitSkillNowTime[nRow, i] = ScGData.gData.fUSkillCoolTime[nArr];
			}
		}

		// 지원 부대는 미션에서 한 번
		_fTroopSkillMaxTime = 20.0f;
		_fTroopSkillNowTime = _fTroopSkillMaxTime;
		// The call button is shown only in missions (type 0) that have supporters.
		_btnTacticsSkill.SetActive(ScGData.gData.nBattleType == 0 && _nTeamBaseUnitNum[3] > 0);
	}

	// 아군 전체 배치 (세 전술 모두): 웨이브 nWave 자리에 세우고, 다음 웨이브 자리로 걸어갈 목표를 정함
	public void SetFriendTacticsPos(int nWave)
	{
		int i;
		int t;

		for(t = 0; t < 3; t++)
		{
			for(i = 0; i < _nMaxSlot; i++)
			{
				_vTacticsPosAll[t, i].x = ScUserData.gUserData.nTacticsX[t, i];
				_vTacticsPosAll[t, i].y = ScUserData.gUserData.nTacticsZ[t, i];
			}
			FriendTacticsSetPos(t, nWave);
		}

		for(i = 0; i < _nAllFriendCount; i++)
		{
			if(_uUnit[i].GetObjUnit() == null)
				continue;
			if(_uUnit[i].GetTeamNumber() == 3 || _uUnit[i].GetWaveNum() == 9)
				continue;

			// The origin is set to the same spot as the current position.
			_uUnit[i].SetObjPos(_vFriendTacticsPos[i]);
			_uUnit[i].SetOriginPos(_vFriendTacticsPos[i]);
		}

		for(t = 0; t < 3; t++)
			FriendTacticsSetPos(t, nWave + 1);

		SetTacticsCard();
	}

	// 전술 nTactics 의 아군 목표 위치 (_vFriendTacticsPos)
	public void FriendTacticsSetPos(int nTactics, int nWave)
	{
		for(int i = 0; i < _nAllFriendCount; i++)
		{
			if(_uUnit[i].GetTeamNumber() != nTactics || _uUnit[i].GetWaveNum() == 9)
				continue;

			// An order outside the _nMaxSlot board slots leaves the unit without a target. The
			// same index of _vFriendTacticsPos keeps its old value.
			int nOrder = _uUnit[i].GetUnitOrder()[nTactics];
			if(nOrder >= _nMaxSlot)
				continue;

			// Friends use 4 - cell while blocks use cell - 4, so the two boards are mirrored.
			// Friend cell x 1 gives 3; block cell x 1 gives -3.
			int aa = 4 - (int)_vTacticsPosAll[nTactics, nOrder].x;
			int bb = 4 - (int)_vTacticsPosAll[nTactics, nOrder].y;
			SetTacticsDir(_vFriendTacticsPos, i, 3, aa, bb, ScMap.guMap.GetWavePos()[nWave]);
		}
	}

	// 전술판 카드를 현재 전술의 칸으로 옮김
	void SetTacticsCard()
	{
		for(int i = 0; i < 9; i++)
		{
			int nX = (int)_vTacticsPosAll[_nTacticsNum, i].x;
			int nZ = (int)_vTacticsPosAll[_nTacticsNum, i].y;

			if(nX == 8 && nZ == 8)
			{
				_objTacticsCard[i].gameObject.SetActive(false);
				continue;
			}
			_objTacticsCard[i].gameObject.SetActive(true);
			// Board cells are named row then column, both starting at 1. nX 2 and nZ 0 give cell
			// "13". Only the first 9 slots have cards, so slots 9 and 10 of the 11 are never shown
			// on the board.
			_objTacticsCard[i].SetParent(_objBattleTacticsBoard.transform.FindChild((nZ + 1).ToString() + (nX + 1).ToString()));
			_objTacticsCard[i].localPosition = new Vector3(0, 0, -0.01f);
		}
	}

	// 시나리오 캐릭터 이미지
	public IEnumerator LoadScenarioSprite()
	{
		int nMax = 0;

		foreach(KeyValuePair<string, int> kv in ScLoadScenario.gLoadScenario.dSpriteName)
		{
			if(kv.Value + 1 > nMax)
				nMax = kv.Value + 1;
		}
		// The array is sized by the largest index plus one, so unused indices stay null. Values
		// {0, 3} give length 4. An empty dictionary gives length 0.
		_spCharaImage = new Sprite[nMax];

		foreach(KeyValuePair<string, int> kv in ScLoadScenario.gLoadScenario.dSpriteName)
		{
			_spCharaImage[kv.Value] = Resources.Load("Images/Scenario/" + kv.Key, typeof(Sprite)) as Sprite;
			// One sprite is loaded per frame.
			yield return null;
		}
		// Set only after every sprite is in. CheckScenario does nothing before this.
		_isScenario = true;
	}

	// 시나리오 nID 를 끝까지 (터치: 글자 다 보이기 / 다음 줄, btn_Skip: 건너뛰기)
	IEnumerator PlayScenario(int nID)
	{
		_isScenarioPlay = true;
		_nScenarioID = nID;
		_nTotalLines = ScLoadScenario.gLoadScenario.lScript[nID].Count;
		_nCntLine = 0;
		_objScenarioUI.SetActive(true);

		for(int n = 0; n < _nTotalLines; n++)
		{
			_isPrintLine = false;
			PrintScenarioLine(n);
			// 대사 없는 줄은 바로 다음 터치로
			if(ScLoadScenario.gLoadScenario.lScript[nID][n][10] == "0")
				_isPrintLine = true;
			// This yield separates frames, so the touch that ended the previous line cannot also
			// complete or skip this one. GetMouseButtonDown is true only in the frame of the
			// press.
			yield return null;

			// Waits while _nCntLine stays at n + 1. The first touch only marks the line as fully
			// shown; a second touch after that moves on. The wait also ends when something else
			// moves _nCntLine.
			while(_nCntLine == n + 1)
			{
				if(Input.GetMouseButtonDown(0))
				{
					if(_isPrintLine)
						break;
					_isPrintLine = true;
				}
				yield return null;
			}
			// If _nCntLine moved off n + 1 and reached _nTotalLines or beyond, the rest of the
			// script is dropped and the UI closes.
			if(_nCntLine != n + 1 && _nCntLine >= _nTotalLines)
				break;
		}

		_objScenarioUI.SetActive(false);
		_isScenarioPlay = false;
	}

	//======================================================
	// 전투 UI
	//======================================================
	public void EventBattleUIBtn(int n)
	{
		if(_isResult)
			return;

		switch(n)
		{
		case btn_Tactics1:
		case btn_Tactics2:
		case btn_Tactics3:
			// 전투 시작 전에만, 유닛이 있는 전술로만 변경 (튜토리얼 전투는 0번 전술뿐)
			if(_isGameStart || _nTeamFriendNum[n - btn_Tactics1] == 0)
				return;
			// n - btn_Tactics1 maps the three buttons to 0 to 2, so the three constants must be
			// consecutive. A tactic with no friends cannot be picked.
			_nTacticsNum = n - btn_Tactics1;
			SetTeam();
			SetTacticsCard();
			break;
		case btn_GameSpeed:
			// Toggles between 1x and 2x. _nIsPlaySpeed holds the same value as an int for the
			// animation speed.
			fBattleSpeed = (fBattleSpeed == 1.0f) ? 2.0f : 1.0f;
			_nIsPlaySpeed = (int)fBattleSpeed;
			_btnGameSpeedActivateEff.SetActive(fBattleSpeed == 2.0f);
			SetUnitAnimaitonSpeed(_nIsPlaySpeed);
			break;
		case btn_AutoSkill:
			// Flips between 0 and 1.
			_nAutoSkillActivate = 1 - _nAutoSkillActivate;
			_btnAutoSkillActivateEff.SetActive(_nAutoSkillActivate == 1);
			break;
		case btn_TacticsSkill:
			// 지원 부대 호출 (전투에 한 번, 지원 부대가 모두 쓰러져 있을 때)
			if(_fTroopSkillNowTime > 0 || !_isGamePlay)
				return;
			// Refuses while any non-summoned supporter from _nSupporterStartNum on is still alive.
			// Hiding the button after the call makes it a one-time use.
			for(int i = _nSupporterStartNum; i < _nAllFriendCount; i++)
			{
				if(_uUnit[i].GetTeamNumber() == 3 && _uUnit[i].GetWaveNum() != 9 && !_uUnit[i].GetIsDead())
					return;
			}
			SummonSupporterTroop();
			_btnTacticsSkill.SetActive(false);
			break;
		case btn_GameStart:
			if(_isGameStart)
				return;
			_isGameStart = true;
			_objBattleTacticsBoard.SetActive(false);
			_btnGameStart.SetActive(false);
			_btnTactics.SetActive(false);
			break;
		case btn_TacticsSkip:
			// 배치를 건너뛰고 바로 시작
			if(_isGameStart)
				return;
			_btnTacticsSkipActivateEff.SetActive(true);
			// The effect lights before the start button runs. GameStart's own _isGameStart check
			// keeps the start from happening twice.
			EventBattleUIBtn(btn_GameStart);
			break;
		case btn_GameStop:
			// 일시정지
			if(ScMissionMain.guMissionMain.isPause)
				return;
			ScMissionMain.guMissionMain.isPause = true;
			// A time scale of 0 also stalls every WaitForSeconds until a pause button sets it back
			// to 1.
			Time.timeScale = 0.0f;
			_PopUpStop.SetActive(true);
			break;
		case btn_EnemyView:
			isEnemyView = !isEnemyView;
			_btnEnemyViewActivateEff.SetActive(isEnemyView);
			break;
		case btn_HeroView:
			isHeroView = !isHeroView;
			_btnHeroViewActivateEff.SetActive(isHeroView);
			break;
		case btn_ShowDamage:
			_isShowHpUI = !_isShowHpUI;
			_btnShowDamageActivateEff.SetActive(_isShowHpUI);
			SetHpUIActive(_isShowHpUI);
			break;
		case btn_Repeat:
			ScUserData.gUserData.isRepeat = !ScUserData.gUserData.isRepeat;
			_objRepeat.transform.FindChild("img_Back").gameObject.SetActive(ScUserData.gUserData.isRepeat);
			break;
		}
	}

	public void EventPauseBtn(int n)
	{
		switch(n)
		{
		case btn_MainMenu:
		case btn_GiveUp:
			// 아레나 포기는 팝업에서 5011 전송
			if(ScGData.gData.nBattleType == 1)
			{
				Time.timeScale = 1.0f;
				ScPopUpMenu.gPopUpMenu.SetConfirmPopUp(23, 0);
			}
			else if(n == btn_MainMenu)
			{
				Time.timeScale = 1.0f;
				ScPopUpMenu.gPopUpMenu.SetConfirmPopUp(1, 0);
			}
			else
			{
				// 패배로 결과 처리
				ScMissionMain.guMissionMain.isPause = false;
				Time.timeScale = 1.0f;
				_PopUpStop.SetActive(false);
				// Setting _isTimeOver also stops ProcTimer. Giving up goes to the same result
				// state as running out of time.
				_isTimeOver = true;
				_nProcWaveState = (int)E_PROC_WAVE_STATE.E_RESULT_02;
			}
			break;
		case btn_Set:
			// Time runs again while the option popup is open, but isPause stays true and the pause
			// popup stays up.
			Time.timeScale = 1.0f;
			ScPopUpMenu.gPopUpMenu.SetOptionPopUp();
			break;
		case btn_Continue:
			ScMissionMain.guMissionMain.isPause = false;
			Time.timeScale = 1.0f;
			_PopUpStop.SetActive(false);
			break;
		}
	}

	// 부대장 스킬 버튼
	void EventUnitSkillBtn(int nOrder)
	{
		// Mirrors the readiness set by ProcSkillCoolTime and DisableUnitSkillBTN.
		if(!_btnUnitSkill[nOrder].interactable)
			return;

		// The preview is set before the skill is used.
		ScSkill.guSkill.SetUnitSkillPreview(nOrder, _uUnit);
		ScSkill.guSkill.UseUnitSkill(true, _nTacticsNum, nOrder, ref _uUnit);
	}

	// 영웅 선택: 다음 터치 지점으로 이동 (ProcUnitSelect)
	void EventHeroSelect(int nOrder)
	{
		int n = _nLeaderUnit[_nTacticsNum, nOrder];

		// An empty slot or a dead leader leaves the current selection unchanged.
		if(n == -1 || _uUnit[n].GetIsDead())
			return;

		// The previous pick is cleared before the new one is set.
		if(_nSelectHero != -1)
		{
			_SelectHeroEff[_nSelectHero].SetActive(false);
			_uUnit[_nLeaderUnit[_nTacticsNum, _nSelectHero]].isSelect = false;
			_uUnit[_nLeaderUnit[_nTacticsNum, _nSelectHero]].SetUnitSelect(false);
		}

		// Pressing the same hero again only cancels the selection.
		if(_nSelectHero == nOrder)
		{
			_nSelectHero = -1;
			_nStateHeroMoveSel = 0;
			return;
		}

		_nSelectHero = nOrder;
		// 1 means waiting for a move target, as used by ProcUnitSelect.
		_nStateHeroMoveSel = 1;
		_SelectHeroEff[nOrder].SetActive(true);
		_uUnit[n].isSelect = true;
		_uUnit[n].SetUnitSelect(true);
	}

	// 체력바 위치와 양
	public void ProcHpUI()
	{
		if(_isResult)
			return;

		Camera cam = _MainCamera.GetComponent<Camera>();

		for(int i = 0; i < _nAllUnitCount; i++)
		{
			if(_uUnit[i].GetObjUnit() == null || _uUnit[i].GetObjHpUI() == null)
				continue;

			// Dead, hidden, or HP display turned off: hide and skip the update.
			if(_uUnit[i].GetIsDead() || !_uUnit[i].GetObjUnit().activeInHierarchy || !_isShowHpUI)
			{
				// SetActive is called only when the state actually changes.
				if(_uUnit[i].GetObjHpUI().activeInHierarchy)
					_uUnit[i].GetObjHpUI().SetActive(false);
				continue;
			}

			Vector3 v = cam.WorldToScreenPoint(_uUnit[i].GetObjPos() + _uUnit[i].GetObjUnitModel().transform.localPosition);
			// Screen point to UI position with a fixed offset. A unit at screen (700, 300) lands
			// at (60, 29).
			_uUnit[i].GetObjHpUI().transform.localPosition = new Vector3(v.x - 640, v.y - 286 + 15, 0);
			_uUnit[i].GetImgHp().fillAmount = _uUnit[i].GetNowHp() / _uUnit[i].GetMaxHp();
			// The trailing bar closes 10% of the gap each call. From 1.0 toward 0.5 it moves to
			// 0.95, then 0.905.
			_uUnit[i].GetImgHpAni().fillAmount += (_uUnit[i].GetImgHp().fillAmount - _uUnit[i].GetImgHpAni().fillAmount) * 0.1f;
			if(!_uUnit[i].GetObjHpUI().activeInHierarchy)
				_uUnit[i].GetObjHpUI().SetActive(true);
		}
	}

	// 보스 체력
	public void ProcBossHpUI()
	{
		if(!_isBossOn || _isResult)
			return;

		// Only enemy indices are searched, and only the first boss found is shown. A dead boss
		// hides the bar.
		for(int i = _nAllFriendCount; i < _nAllUnitCount; i++)
		{
			if(!_uUnit[i].GetIsBoss())
				continue;

			_BossUI.SetActive(!_uUnit[i].GetIsDead());
			if(_uUnit[i].GetIsDead())
				return;

			_imgBossHp.fillAmount = _uUnit[i].GetNowHp() / _uUnit[i].GetMaxHp();
			_imgBossHpAni.fillAmount += (_imgBossHp.fillAmount - _imgBossHpAni.fillAmount) * 0.05f;
			// The percent is truncated. A fill of 0.996 shows 99%, and only a full bar shows 100%.
			_txBossHp.text = ((int)(_imgBossHp.fillAmount * 100)).ToString() + "%";
			return;
		}
	}

	// 부대장 표시 위치
	public void ProcLeaderUI()
	{
		if(_isResult)
			return;

		// 고른 영웅이 이동 명령을 받으면 (ProcUnitSelect) 선택 표시를 끔
		if(_nSelectHero != -1 && !_uUnit[_nLeaderUnit[_nTacticsNum, _nSelectHero]].isSelect)
		{
			_SelectHeroEff[_nSelectHero].SetActive(false);
			_nSelectHero = -1;
			_nStateHeroMoveSel = 0;
		}

		Camera cam = _MainCamera.GetComponent<Camera>();

		for(int i = 0; i < _nAllUnitCount; i++)
		{
			if(_uUnit[i].GetObjUnit() == null || _uUnit[i].GetObjLeaderUI() == null)
				continue;

			if(_uUnit[i].GetIsDead() || !_uUnit[i].GetObjUnit().activeInHierarchy)
			{
				if(_uUnit[i].GetObjLeaderUI().activeInHierarchy)
					_uUnit[i].GetObjLeaderUI().SetActive(false);
				continue;
			}

			Vector3 v = cam.WorldToScreenPoint(_uUnit[i].GetObjPos() + _uUnit[i].GetObjUnitModel().transform.localPosition);
			// A unit at screen (700, 300) puts the mark at (31, 1).
			_uUnit[i].GetObjLeaderUI().transform.localPosition = new Vector3(v.x - 669, v.y - 299, 0);
			if(!_uUnit[i].GetObjLeaderUI().activeInHierarchy)
				_uUnit[i].GetObjLeaderUI().SetActive(true);
		}
	}

	// 특성 표시: 전투 전 배치 때만
	public void ProcSpecialityUI()
	{
		// Icons show only during placement, before start and before the result.
		bool isShow = !_isGameStart && !_isResult;
		Camera cam = _MainCamera.GetComponent<Camera>();

		for(int i = 0; i < _nAllUnitCount; i++)
		{
			if(_uUnit[i].GetObjSpecialityUI() == null)
				continue;

			if(!isShow || _uUnit[i].GetObjUnit() == null || _uUnit[i].GetIsDead() || !_uUnit[i].GetObjUnit().activeInHierarchy)
			{
				if(_uUnit[i].GetObjSpecialityUI().activeInHierarchy)
					_uUnit[i].GetObjSpecialityUI().SetActive(false);
				continue;
			}

			Vector3 v = cam.WorldToScreenPoint(_uUnit[i].GetObjPos() + _uUnit[i].GetObjUnitModel().transform.localPosition);
			// A unit at screen (700, 300) puts the icon at (89, 1).
			_uUnit[i].GetObjSpecialityUI().transform.localPosition = new Vector3(v.x - 611, v.y - 299, 0);
			if(!_uUnit[i].GetObjSpecialityUI().activeInHierarchy)
				_uUnit[i].GetObjSpecialityUI().SetActive(true);
		}
	}

	// 스킬 재사용 시간과 스킬 버튼 (스킬 AI 는 ProcUnit)
	public void ProcSkillCoolTime()
	{
		int i;
		int n;

		for(i = 0; i < (int)E_UNITNUMBER.E_MAX; i++)
		{
			// Only the current tactic's row and the enemy row (3) count down. The other tactic
			// rows stay frozen. The clamp keeps each value between 0 and its max, and a max of 0
			// pins it at 0.
			_fUnitSkillNowTime[_nTacticsNum, i] = Mathf.Clamp(_fUnitSkillNowTime[_nTacticsNum, i] - fBattleDeltaTime, 0f, _fUnitSkillMaxTime[_nTacticsNum, i]);
			_fUnitSkillNowTime[3, i] = Mathf.Clamp(_fUnitSkillNowTime[3, i] - fBattleDeltaTime, 0f, _fUnitSkillMaxTime[3, i]);
		}
		for(i = 0; i < 2; i++)
		{
			// Counts calls, not seconds. The 30 set by SetGlobalCoolTime lasts 30
			// ProcSkillCoolTime calls.
			if(_nUserSkillCoolTime[i] > 0)
				_nUserSkillCoolTime[i]--;
		}
		// 지원 부대 호출 대기
		if(_fTroopSkillNowTime > 0)
		{
			_fTroopSkillNowTime = Mathf.Clamp(_fTroopSkillNowTime - fBattleDeltaTime, 0f, _fTroopSkillMaxTime);
			// For example, 10 of the 20 seconds left gives a 0.5 fill. The image stops updating
			// once the wait hits 0.
			_imgTroopSkillCoolTime.fillAmount = _fTroopSkillNowTime / _fTroopSkillMaxTime;
		}

		// 아군 부대장
		for(i = 0; i < (int)E_UNITNUMBER.E_MAX; i++)
		{
			n = _nLeaderUnit[_nTacticsNum, i];
			// A max of 0 means no usable action skill, as set by SetUnitSkillInfo. Skipping it
			// also avoids dividing by 0 below.
			if(n == -1 || _fUnitSkillMaxTime[_nTacticsNum, i] == 0)
				continue;

			if(_uUnit[n].GetIsDead())
			{
				_btnUnitSkill[i].interactable = false;
				_imgUnitSkillCoolTime[i].fillAmount = 1;
				_imgUnitSkillCoolTime[i].gameObject.SetActive(true);
				continue;
			}

			// A leader can cast only if its own cooldown is 0, it may use skills, the player's
			// shared delay is 0, and no skill is in progress.
			bool isReady = _fUnitSkillNowTime[_nTacticsNum, i] <= 0 && _uUnit[n].GetIsActiveSkill() && _nUserSkillCoolTime[0] <= 0 && !_isSkillBTNDisable;

			_btnUnitSkill[i].interactable = isReady;
			// Fill shows the remaining share. 5 of 20 seconds left gives 0.25.
			_imgUnitSkillCoolTime[i].fillAmount = _fUnitSkillNowTime[_nTacticsNum, i] / _fUnitSkillMaxTime[_nTacticsNum, i];
			// 재사용 대기 중에는 켜둠 (자동 스킬은 ProcSkillAI 가 이것을 봄)
			_imgUnitSkillCoolTime[i].gameObject.SetActive(!isReady);
		}
	}

	public void SetUnitSkillCoolTime(int nTactics, int nOrder)
	{
		_fUnitSkillNowTime[nTactics, nOrder] = _fUnitSkillMaxTime[nTactics, nOrder];
	}

	public void SetAllUnitSkillAICnt(int n)
	{
		for(int i = 0; i < _nAllUnitCount; i++)
			_uUnit[i].SetSkillAICnt(n);
	}

	// 스킬 사용 후 같은 편 전체 대기 (프레임)
	public void SetGlobalCoolTime(bool isPlayer)
	{
		// Index 0 is the player side and 1 is the enemy side. Only index 0 gates the player's
		// skill buttons in ProcSkillCoolTime.
		_nUserSkillCoolTime[isPlayer ? 0 : 1] = 30;
	}

	// 기절, 공격불가, 은신 중에는 스킬 못 씀 (ScBuffMgr 가 풀어줌)
	public void DisableActiveSkill(int nIndex)
	{
		_uUnit[nIndex].SetIsActiveSkill(false);

		// Only the current tactic's friends have skill buttons. Enemies and other tactics only
		// lose the flag.
		if(nIndex >= _nAllFriendCount || _uUnit[nIndex].GetTeamNumber() != _nTacticsNum)
			return;

		int nOrder = _uUnit[nIndex].GetUnitOrder()[_nTacticsNum];
		// An order of E_MAX or more is not a leader slot, so there is no button.
		if(nOrder < (int)E_UNITNUMBER.E_MAX)
			_btnUnitSkill[nOrder].interactable = false;
	}

	public void DisableUnitSkillBTN()
	{
		_isSkillBTNDisable = true;
		for(int i = 0; i < (int)E_UNITNUMBER.E_MAX; i++)
			_btnUnitSkill[i].interactable = false;
	}

	public void EnsableUnitSkillBTN()
	{
		// This does not make the buttons clickable again. The next ProcSkillCoolTime pass restores
		// them from the readiness test.
		_isSkillBTNDisable = false;
	}

	// 상단 버튼, 스킬, 영웅 선택 UI
	public void SetAllButtonActive(bool b)
	{
		// The tactic and start buttons come back only while the game has not started.
		_btnTactics.SetActive(b && !_isGameStart);
		_btnGameStart.SetActive(b && !_isGameStart);
		// Only hides the troop button. Whether it shows is decided in SetUnitSkillInfo and on use.
		if(!b)
			_btnTacticsSkill.SetActive(false);
		_btnEnemyView.SetActive(b);
		_btnHeroView.SetActive(b);
		_btnShowDamage.SetActive(b);
		btn[btn_GameSpeed].gameObject.SetActive(b);
		btn[btn_AutoSkill].gameObject.SetActive(b);
		btn[btn_TacticsSkip].gameObject.SetActive(b);
		btn[btn_GameStop].gameObject.SetActive(b);
		_objUnitSkillUI.SetActive(b);
		_objHeroSelectUI.SetActive(b);
	}

	public void SetHpUIActive(bool b)
	{
		for(int i = 0; i < _nAllUnitCount; i++)
		{
			if(_uUnit[i].GetObjUnit() == null || _uUnit[i].GetObjHpUI() == null)
				continue;
			_uUnit[i].GetObjHpUI().SetActive(b && !_uUnit[i].GetIsDead() && _uUnit[i].GetObjUnit().activeInHierarchy);
		}
	}

	public void SetLeaderUIActive(bool b)
	{
		for(int i = 0; i < _nAllUnitCount; i++)
		{
			if(_uUnit[i].GetObjUnit() == null || _uUnit[i].GetObjLeaderUI() == null)
				continue;
			_uUnit[i].GetObjLeaderUI().SetActive(b && !_uUnit[i].GetIsDead() && _uUnit[i].GetObjUnit().activeInHierarchy);
		}
	}

	// 스킬 줌 슬로우 연출과 스킬 범위 표시
	public void DeactiveAllEff()
	{
		_objSkiilFocusEff.SetActive(false);
		_objSkillName.SetActive(false);
		objSkillCircle2.SetActive(false);
		objSkillCircle3.SetActive(false);
	}

	// 유닛 스킬 이펙트와 보스 공격 예고
	public void DeactiveAllSkillEff()
	{
		for(int i = 0; i < _nAllUnitCount; i++)
		{
			if(_uUnit[i].GetObjUnit() == null)
				continue;

			foreach(GameObject obj in _uUnit[i].GetSkillEffect())
			{
				if(obj == null) { continue; }
				obj.SetActive(false);
			}

			if(_uUnit[i].GetBSANotice() != null)
			{
				foreach(GameObject obj in _uUnit[i].GetBSANotice())
				{
					if(obj == null) { continue; }
					obj.SetActive(false);
				}
			}
		}
	}

	// 터치, 이동 표시
	public void HideAllEffObject()
	{
		objRegCircle.SetActive(false);
		objTouchPoint.SetActive(false);
		if(_objBattleFieldAlarm != null)
			_objBattleFieldAlarm.SetActive(false);

		for(int i = 0; i < _nAllFriendCount; i++)
		{
			// Only friends have move markers.
			if(_uUnit[i].objMoveDir != null)
				_uUnit[i].objMoveDir.SetActive(false);
		}
	}

	// 유닛 애니메이션 속도 (배속)
	public void SetUnitAnimaitonSpeed(int n)
	{
		for(int i = 0; i < _nAllUnitCount; i++)
		{
			if(_uUnit[i].GetObjUnit() == null)
				continue;

			Animation ani = _uUnit[i].GetUnitAni();
			string[] strAni = new string[] { _uUnit[i].GetStrIdle(), _uUnit[i].GetStrRun(), _uUnit[i].GetStrAttack1(), _uUnit[i].GetStrAttack2(),
			                                 _uUnit[i].GetStrWin(), _uUnit[i].GetStrSkill(), _uUnit[i].GetStrDead() };
			for(int j = 0; j < strAni.Length; j++)
			{
				if(ani.GetClip(strAni[j]) == null)
					continue;
				// An Animation indexer on a missing clip name returns no state, so clips the model
				// lacks are skipped before setting speed.
				ani[strAni[j]].speed = n;
			}
		}
	}

	// 전투 제한 시간
	public void ProcTimer()
	{
		if(_isTimeOver)
			return;

		_fSeconds += fBattleDeltaTime;
		fPlayTime += fBattleDeltaTime;
		if(_fSeconds < 1.0f)
			return;

		// Keeps the remainder, so fractions carry over. At 0.0333 per step, 30 steps reach 0.999,
		// so the second drops on step 31 with 0.0323 left over. At most one second is taken per
		// call.
		_fSeconds -= 1.0f;
		_nTotalSeconds--;
		SetTimerUI();

		if(_nTotalSeconds <= 0)
		{
			// 시간 초과는 패배
			_isTimeOver = true;
			_nProcWaveState = (int)E_PROC_WAVE_STATE.E_RESULT_02;
		}
	}

	void SetTimerUI()
	{
		// 180 seconds gives 3 and 0, so the digits are 0, 3, 0, 0 and the text is "03:00". Minutes
		// must stay below 100, or a digit index goes past 9.
		_nMinutes = _nTotalSeconds / 60;
		_nSeconds = _nTotalSeconds % 60;
		_nMinuteNum0 = _nMinutes / 10;
		_nMinuteNum1 = _nMinutes % 10;
		_nSecondNum0 = _nSeconds / 10;
		_nSecondNum1 = _nSeconds % 10;

		_imgMinute0.sprite = _spTimerNum[_nMinuteNum0];
		_imgMinute1.sprite = _spTimerNum[_nMinuteNum1];
		_imgSecond0.sprite = _spTimerNum[_nSecondNum0];
		_imgSecond1.sprite = _spTimerNum[_nSecondNum1];
		// The first operand is a string, so the later int digits are appended as text and not
		// added together.
		strGameTime = _nMinuteNum0.ToString() + _nMinuteNum1 + ":" + _nSecondNum0 + _nSecondNum1;
	}

	//======================================================
	// 전투 결과
	//======================================================
	public IEnumerator AniResultWin()
	{
		_isResultAniPlay = true;
		_BattleResult.SetActive(true);
		_ResultWin.SetActive(true);
		_ResultLose.SetActive(false);

		for(int i = 0; i < _ResultTextWin.Length; i++)
			_ResultTextWin[i].SetActive(false);

		// 깃발과 월계관이 커지며 나옴
		for(int i = 1; i <= 10; i++)
		{
			// Scales go from 0.1 to 1.0 over 10 frames while the back light turns 3 degrees a
			// frame, 30 in total.
			_ResultFlag.transform.localScale = Vector3.one * (i * 0.1f);
			_ResultLaurel.transform.localScale = Vector3.one * (i * 0.1f);
			_ResultBackLight.transform.Rotate(new Vector3(0, 0, 3.0f));
			yield return null;
		}

		// 글자 하나씩
		for(int i = 0; i < _ResultTextWin.Length; i++)
		{
			_ResultTextWin[i].SetActive(true);
			// The whole win sequence is 10 frames, then 7 × 0.1 s, then 1 s, all in scaled time.
			yield return new WaitForSeconds(0.1f);
		}

		yield return new WaitForSeconds(1.0f);

		_BattleResult.SetActive(false);
		_isResultAniPlay = false;
	}

	public IEnumerator AniResultLose()
	{
		_isResultAniPlay = true;
		_BattleResult.SetActive(true);
		_ResultWin.SetActive(false);
		_ResultLose.SetActive(true);

		for(int i = 0; i < _ResultTextLose.Length; i++)
			_ResultTextLose[i].SetActive(false);

		// 핏자국 다음 칼과 백기가 떨어짐
		_ResultSword.SetActive(false);
		_ResultWhiteFlag.SetActive(false);
		_ResultBlood.SetActive(true);
		yield return new WaitForSeconds(0.3f);

		_ResultSword.SetActive(true);
		_ResultWhiteFlag.SetActive(true);
		for(int i = 1; i <= 10; i++)
		{
			// The sword and flag drop in 20-unit steps from y 180 down to 0 over 10 frames.
			_ResultSword.transform.localPosition = new Vector3(0, (10 - i) * 20.0f, 0);
			_ResultWhiteFlag.transform.localPosition = new Vector3(0, (10 - i) * 20.0f, 0);
			yield return null;
		}

		for(int i = 0; i < _ResultTextLose.Length; i++)
		{
			_ResultTextLose[i].SetActive(true);
			yield return new WaitForSeconds(0.1f);
		}

		yield return new WaitForSeconds(1.0f);

		_BattleResult.SetActive(false);
		_isResultAniPlay = false;
	}

	// 첫 클리어의 보스 클리어 시나리오
	public IEnumerator CheckScenario()
	{
		if(!_isScenario)
			yield break;

		// An ID of 0 or less, or one with no script, means this map has no clear scenario.
		int nID = ScLoadScenario.gLoadScenario.lStageScenario[ScUserData.gUserData.nClickMapNum][(int)ScScenarioKinds.eClearBoss];
		if(nID <= 0 || !ScLoadScenario.gLoadScenario.lScript.ContainsKey(nID))
			yield break;

		// Set before waiting for the result animation, so SetResultData's wait on _isScenarioPlay
		// already holds while the win animation is still running.
		_isScenarioPlay = true;
		while(_isResultAniPlay)
			yield return null;

		yield return StartCoroutine(PlayScenario(nID));
	}

	// 결과 보내기: 앞부분(언어=0=0=0=유저seq=유저ID) 뒤에 값들, 답이 올 때까지
	IEnumerator SendResult(string strFields, int nCallNum)
	{
		// Waits for any earlier request to finish before sending. The second wait below holds the
		// caller until this reply is in, so the reply fields can be read right after.
		while(!ScNetMgr.guNetMgr.GetIsServerComplete())
			yield return null;

		// Sent text is the language value, "=0=0=0=", user seq, user ID, then the caller's fields.
		// Callers end their fields with "=", for example mission map 12, win, rank 4, tactic 0
		// gives "12=1=4=0=".
		ScNetMgr.guNetMgr.SetNetCallData(ScClientSaveData.gSaveData.nClientSaveData[2, 13].ToString() + "=0=0=0=" + ScGData.gData.strUserSeq + "=" + ScGData.gData.strUserID + "=" + strFields, true, nCallNum);
		ScNetMgr.guNetMgr.StartCoroutine("NetSendData");

		while(!ScNetMgr.guNetMgr.GetIsServerComplete())
			yield return null;
	}

	// 재화 (데이터 0~3, 한글 0)
	void SetResultMoney()
	{
		// int.Parse throws on text that is not a number. Reply fields 0 to 3 follow the same
		// layout in the mission, labyrinth and battlefield replies.
		ScUserData.gUserData.nShard = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[0]);
		ScUserData.gUserData.nGold = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[1]);
		ScUserData.gUserData.nMedal = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[2]);
		ScUserData.gUserData.nRedFlags = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[3]);
		ScUserData.gUserData.strRedFlagsTime = ScNetMgr.guNetMgr.GetNetResultHanStr()[0];
	}

	// 미션 결과 (4200)
	public IEnumerator SetResultData()
	{
		int nWin = _isBattleResult ? 1 : 0;
		int nRank = 0;
		int nFriend = 0;
		int nLive = 0;

		// 랭크: 살아남은 아군 비율 (0 F, 1 C, 2 B, 3 A, 4 S)
		for(int i = 0; i < _nAllFriendCount; i++)
		{
			if(_uUnit[i].GetTeamNumber() != _nTacticsNum || _uUnit[i].GetWaveNum() == 9)
				continue;
			nFriend++;
			if(!_uUnit[i].GetIsDead())
				nLive++;
		}
		// Ranks use integer comparisons. With 10 friends on a win: 10 alive gives S (4), 7 to 9
		// gives A (3), 4 to 6 gives B (2) and 0 to 3 gives C (1). A loss, or no counted friends,
		// stays at F (0).
		if(_isBattleResult && nFriend > 0)
		{
			if(nLive == nFriend)
				nRank = 4;
			else if(nLive * 10 >= nFriend * 7)
				nRank = 3;
			else if(nLive * 10 >= nFriend * 4)
				nRank = 2;
			else
				nRank = 1;
		}

		yield return SendResult(ScUserData.gUserData.nClickMapNum + "=" + nWin + "=" + nRank + "=" + _nTacticsNum + "=", 4200);

		// 재화, 유저 레벨/경험치, 얻은 골드/유저 경험치/유닛 경험치
		SetResultMoney();
		int nUserLv = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[4]);
		// Compared before the stored level is overwritten. Swapping these lines would never show a
		// level up.
		_isUserLvUp = nUserLv > ScUserData.gUserData.nUserLv;
		ScUserData.gUserData.nUserLv = nUserLv;
		ScUserData.gUserData.nUserExp = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[5]);
		string strGold = ScNetMgr.guNetMgr.GetNetResultDataStr()[6];
		string strUserExp = ScNetMgr.guNetMgr.GetNetResultDataStr()[7];
		string strUnitExp = ScNetMgr.guNetMgr.GetNetResultDataStr()[8];

		// The stored best rank only goes up. A lower result keeps the old rank.
		if(nRank > ScUserData.gUserData.nMissionRank[ScUserData.gUserData.nClickMapNum])
			ScUserData.gUserData.nMissionRank[ScUserData.gUserData.nClickMapNum] = nRank;

		StartCoroutine(ScUserData.gUserData.CheckAlram());

		while(_isResultAniPlay || _isScenarioPlay)
			yield return null;

		// The rank 0 to 4 picks the F, C, B, A, S sprite loaded in SetPrefab.
		_objResultRank.GetComponent<Image>().sprite = _spRank[0, nRank];
		_objResultUserLvUp.SetActive(_isUserLvUp);
		_objHotTime.SetActive(false);
		_objResultPopUp.transform.FindChild("tx_Gold").GetComponent<Text>().text = strGold;
		_objResultPopUp.transform.FindChild("tx_UserExp").GetComponent<Text>().text = strUserExp;
		_objResultPopUp.transform.FindChild("tx_UnitExp").GetComponent<Text>().text = strUnitExp;
		_objResultPopUp.SetActive(true);
		_objResultPopUp2.SetActive(true);

		// 반복 전투
		if(ScUserData.gUserData.isRepeat && _isBattleResult)
		{
			// Scaled time, so this wait counts only while the time scale is above 0.
			yield return new WaitForSeconds(3.0f);
			// Re-read after the wait, because btn_Main and btn_BattleSelect clear isRepeat in the
			// meantime.
			if(ScUserData.gUserData.isRepeat)
				ScPopUpMenu.gPopUpMenu.EventPopupMenu(ScPopUpMenu.ACTION_REPEAT_MISSION);
		}
	}

	// 아레나 결과 (5011)
	public IEnumerator SetArenaResultData()
	{
		int nWin = _isBattleResult ? 1 : 0;
		int nAllKill = 0;
		int i;

		for(i = 0; i < _nAllFriendCount; i++)
		{
			if(_uUnit[i].GetTeamNumber() == _nTacticsNum)
				nAllKill += _uUnit[i].GetKillNum();
		}

		// The arena payload is opponent ID, win flag, then the total kills of the current tactic.
		yield return SendResult(ScUserData.gUserData.strArenaOppID + "=" + nWin + "=" + nAllKill + "=", 5011);

		// 공격 포인트, 얻은 포인트, 얻은 메달, 연승, 연승 보너스 메달, 메달
		ScUserData.gUserData.nArenaAttPoint = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[0]);
		_nGetPoint = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[1]);
		_nGetMedalNum = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[2]);
		_nNowStreak = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[3]);
		_nStreakBonus = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[4]);
		ScUserData.gUserData.nMedal = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[5]);
		ScUserData.gUserData.nArenaAttStreak = _nNowStreak;
		// Win and loss counts are kept locally. The reply does not carry them.
		if(_isBattleResult)
			ScUserData.gUserData.nArenaAttWin++;
		else
			ScUserData.gUserData.nArenaAttLose++;
		_isStreak = _nStreakBonus > 0;

		StartCoroutine(ScUserData.gUserData.CheckAlram());

		// 유닛별 남은 체력, 처치 수, 메달 몫
		_ResultUnitList = new GameObject[_nMaxSlot];
		_tx_ResultUnitListHpPercent = new Text[_nMaxSlot];
		_tx_ResultUnitListKillPoint = new Text[_nMaxSlot];
		_tx_ResultUnitListGetMedalNum = new Text[_nMaxSlot];
		_img_ResultUnitListFace = new Image[_nMaxSlot];
		_fUnitListHpPercent = new float[_nMaxSlot];
		_nUnitListKillPoint = new int[_nMaxSlot];
		_nUnitListGetMedalNum = new int[_nMaxSlot];
		_nUnitListGetAllMedalNum = 0;

		int c = 0;
		// At most _nMaxSlot rows. Summons are left out of the list but still count toward
		// nAllKill.
		for(i = 0; i < _nAllFriendCount && c < _nMaxSlot; i++)
		{
			if(_uUnit[i].GetTeamNumber() != _nTacticsNum || _uUnit[i].GetWaveNum() == 9)
				continue;

			// A dead unit shows 0. Otherwise the display drops the fraction, so 99.7 shows 99.
			_fUnitListHpPercent[c] = _uUnit[i].GetIsDead() ? 0 : _uUnit[i].GetNowHp() / _uUnit[i].GetMaxHp() * 100f;
			_nUnitListKillPoint[c] = _uUnit[i].GetKillNum();
			// The medal share rounds down, so the shares can add to less than the total. For
			// example, 10 medals with kills of 3 and 4 out of 7 give 4 and 5, which is 9. No kills
			// gives 0 to everyone.
			_nUnitListGetMedalNum[c] = nAllKill > 0 ? _nGetMedalNum * _nUnitListKillPoint[c] / nAllKill : 0;
			_nUnitListGetAllMedalNum += _nUnitListGetMedalNum[c];

			_ResultUnitList[c] = Instantiate(_pfResultList) as GameObject;
			_ResultUnitList[c].name = "ResultList" + c;
			_ResultUnitList[c].transform.SetParent(_UnitListContents.transform);
			_ResultUnitList[c].transform.localScale = Vector3.one;
			_ResultUnitList[c].transform.localPosition = Vector3.zero;
			_img_ResultUnitListFace[c] = _ResultUnitList[c].transform.FindChild("img_Face").GetComponent<Image>();
			_tx_ResultUnitListHpPercent[c] = _ResultUnitList[c].transform.FindChild("tx_HpPercent").GetComponent<Text>();
			_tx_ResultUnitListKillPoint[c] = _ResultUnitList[c].transform.FindChild("tx_KillPoint").GetComponent<Text>();
			_tx_ResultUnitListGetMedalNum[c] = _ResultUnitList[c].transform.FindChild("tx_GetMedalNum").GetComponent<Text>();

			_img_ResultUnitListFace[c].sprite = ScGData.gData.sp_UI["UnitFaceS" + _uUnit[i].GetUnitImgNum()];
			_tx_ResultUnitListHpPercent[c].text = ((int)_fUnitListHpPercent[c]).ToString() + "%";
			_tx_ResultUnitListKillPoint[c].text = _nUnitListKillPoint[c].ToString();
			_tx_ResultUnitListGetMedalNum[c].text = _nUnitListGetMedalNum[c].ToString();
			c++;
		}

		while(_isResultAniPlay)
			yield return null;

		_imgResultText.sprite = _spResultText[_isBattleResult ? 0 : 1];
		_tx_AttPoint1.text = _nGetPoint.ToString();
		_tx_AttMedalNum1.text = _nGetMedalNum.ToString();
		_StreakBonus.SetActive(_isStreak);
		_tx_StreakMedalNum1.text = _nStreakBonus.ToString();
		// "N0" adds group separators, so 12345 shows as 12,345 in the current culture.
		_tx_AttPoint2.text = ScUserData.gUserData.nArenaAttPoint.ToString("N0");
		_tx_AttMedalNum2.text = _nGetMedalNum.ToString();
		_tx_Streak2.text = _nNowStreak.ToString();
		_tx_StreakMedalNum2.text = _nStreakBonus.ToString();

		_ArenaResult1.SetActive(true);
		_ArenaResult2.SetActive(false);
		_ArenaResultPopUp.SetActive(true);
	}

	// 미궁 결과 (3302)
	public IEnumerator SetLabyrinthResultData()
	{
		int nWin = _isBattleResult ? 1 : 0;
		int nFloor = ScUserData.gUserData.nClickMapNum;

		yield return SendResult(nFloor + "=" + nWin + "=", 3302);

		// 재화, 보상 ID, 보상 개수, 미궁 진행
		SetResultMoney();
		int nRewardID = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[4]);
		int nRewardAmount = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[5]);
		ScUserData.gUserData.nLabyrinth_num = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[6]);

		StartCoroutine(ScUserData.gUserData.CheckAlram());

		while(_isResultAniPlay)
			yield return null;

		// Floors start at 0, so nClickMapNum 0 shows "B1".
		_txLabyrinthFloorNum.text = "B" + (nFloor + 1);
		_objimgLabyrinthUnderGround.SetActive(true);
		// Enabled only on a win, and only if row nFloor + 1 exists in the labyrinth data.
		_btnLabyrinthNextFloor.interactable = _isBattleResult && nFloor + 1 < ScGData.gData.nLabyrinthDataRow;

		// A reward shows its popup first. The confirm button then swaps in the button group.
		if(nRewardID > 0)
		{
			_imgLabyrinthReward.sprite = ScGData.gData.sp_UI["Reward" + ScGData.gData.nRewardImgNum[ScGData.gData.GetRewardArrNum(nRewardID)]];
			_txLabyrinthRewardAmount.text = "x" + nRewardAmount;
			_LabyrinthRewardPopUp.SetActive(true);
			_LabyrinthBtnGroup.SetActive(false);
		}
		else
		{
			_LabyrinthRewardPopUp.SetActive(false);
			_LabyrinthBtnGroup.SetActive(true);
		}
		_LabyrinthResultPopUp.SetActive(true);

		// 반복 전투
		if(ScUserData.gUserData.isRepeat && _isBattleResult)
		{
			yield return new WaitForSeconds(3.0f);
			if(ScUserData.gUserData.isRepeat)
				ScPopUpMenu.gPopUpMenu.EventPopupMenu(ScPopUpMenu.ACTION_REPEAT_LABYRINTH);
		}
	}

	// 배틀필드 결과 (3402)
	public IEnumerator SetBattleFieldResultData()
	{
		int nWin = _isBattleResult ? 1 : 0;

		// 별: 승리 1, 지킬 유닛 체력 절반 이상 2, 그대로 3
		_nBattleFieldRating = 0;
		if(_isBattleResult)
		{
			_nBattleFieldRating = 1;
			// The HP test is doubled to stay in integers. With max 100: now 100 gives 3 stars, 50
			// to 99 gives 2, below 50 gives 1. If max is 0, a win still gets only 1 star.
			if(_nBattleFieldMaxHp > 0 && _nBattleFieldNowHp * 2 >= _nBattleFieldMaxHp)
				_nBattleFieldRating++;
			if(_nBattleFieldMaxHp > 0 && _nBattleFieldNowHp >= _nBattleFieldMaxHp)
				_nBattleFieldRating++;
		}

		yield return SendResult(ScUserData.gUserData.nClickMapNum + "=" + nWin + "=" + _nBattleFieldRating + "=" + _nNowBattleFieldUnitGroup + "=", 3402);

		// 재화, 보상 ID, 보상 개수
		SetResultMoney();
		int nRewardID = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[4]);
		int nRewardAmount = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[5]);

		StartCoroutine(ScUserData.gUserData.CheckAlram());

		while(_isResultAniPlay)
			yield return null;

		// Lit stars fill from the left. A rating of 2 lights stars 0 and 1.
		for(int i = 0; i < 3; i++)
			_BattleFieldStar[i].GetComponent<Image>().sprite = _spBattleFieldStar[i < _nBattleFieldRating ? 1 : 0];

		_BattleFieldTextGroup.transform.FindChild("tx_Name").GetComponent<Text>().text = ScGData.gData.strBattleFieldName[ScUserData.gUserData.nClickMapNum];
		if(nRewardID > 0)
		{
			_BattleFieldRewardGroup.transform.FindChild("img_Reward").GetComponent<Image>().sprite = ScGData.gData.sp_UI["Reward" + ScGData.gData.nRewardImgNum[ScGData.gData.GetRewardArrNum(nRewardID)]];
			_BattleFieldRewardGroup.transform.FindChild("tx_Amount").GetComponent<Text>().text = "x" + nRewardAmount;
			_BattleFieldRewardGroup.SetActive(true);
			_BattleFieldBtnGroup.SetActive(false);
		}
		else
		{
			_BattleFieldRewardGroup.SetActive(false);
			_BattleFieldBtnGroup.SetActive(true);
		}
		_BattleFieldResultPopUp.SetActive(true);
	}

	// 친구, 튜토리얼 전투: 서버 전송 없이 마을로만
	public IEnumerator SetNoResult()
	{
		while(_isResultAniPlay)
			yield return null;

		// Only the main menu button is left.
		btnResult[btn_BattleSelect].gameObject.SetActive(false);
		btnResult[btn_ReGame].gameObject.SetActive(false);
		btnResult[btn_NextBattle].gameObject.SetActive(false);
		_objResultPopUp2.SetActive(true);
	}

	// 결과 팝업 버튼
	void EventResultBtn(int n)
	{
		// Reset first, because these buttons can be reached while a pause left the scale at 0.
		Time.timeScale = 1.0f;

		switch(n)
		{
		case btn_Main:
		case btn_BattleSelect:
			ScUserData.gUserData.isRepeat = false;
			ScGData.gData.MenuDepth.Clear();
			// The menu path is rebuilt from scratch: [0] for the main menu, or [0, screen] for the
			// matching battle select. Types not listed below get only [0].
			ScGData.gData.MenuDepth.Add(0);
			if(n == btn_BattleSelect)
			{
				// 같은 종류의 전투 선택 화면으로
				switch(ScGData.gData.nBattleType)
				{
				// Battle type to select screen: mission 0 → 3, arena 1 → 19, labyrinth 5 → 21,
				// battlefield 7 → 22.
				case 0: ScGData.gData.MenuDepth.Add(3); break;
				case 1: ScGData.gData.MenuDepth.Add(19); break;
				case 5: ScGData.gData.MenuDepth.Add(21); break;
				case 7: ScGData.gData.MenuDepth.Add(22); break;
				}
			}
			ScGData.gData.strChangeScenesName = "SnMainMenu";
			ScGameLoading.gGameLoading.StartCoroutine(ScGameLoading.gGameLoading.LoadingStart(3.0f, "SnMainMenu", Application.LoadLevelAsync(Scenes.SnEmptyLoading.ToString())));
			break;
		case btn_ReGame:
		case btn_NextBattle:
			if(n == btn_NextBattle)
			{
				// Moves to the next map number. Only missions store it in save slot [2, 7] and
				// write the save.
				ScUserData.gUserData.nClickMapNum++;
				if(ScGData.gData.nBattleType == 0)
				{
					ScClientSaveData.gSaveData.nClientSaveData[2, 7] = ScUserData.gUserData.nClickMapNum;
					ScClientSaveData.gSaveData.SetWrite();
				}
			}
			ScGData.gData.nLoadMapNum = ScUserData.gUserData.nClickMapNum;
			ScGData.gData.strChangeScenesName = Scenes.SnBattle.ToString();
			ScGameLoading.gGameLoading.StartCoroutine(ScGameLoading.gGameLoading.LoadingStart(5.0f, Scenes.SnBattle.ToString(), Application.LoadLevelAsync(Scenes.SnEmptyLoading.ToString())));
			break;
		case btn_ResultConfirm:
			// This swaps the first panel of each result type for its button panel. Other battle
			// types do nothing here.
			if(ScGData.gData.nBattleType == 1)
			{
				_ArenaResult1.SetActive(false);
				_ArenaResult2.SetActive(true);
			}
			else if(ScGData.gData.nBattleType == 5)
			{
				_LabyrinthRewardPopUp.SetActive(false);
				_LabyrinthBtnGroup.SetActive(true);
			}
			else if(ScGData.gData.nBattleType == 7)
			{
				_BattleFieldRewardGroup.SetActive(false);
				_BattleFieldBtnGroup.SetActive(true);
			}
			break;
		}
	}
}

using System.Reflection;
using EpPathFinding.cs;
using UnityEngine;
using Xunit;

// Missions from the stage map (ScBattleSelect) and the battle scene (ScMissionMain drives ScUnitMain), against the server stand-in.
// A new guest is still in the first tutorial (nTutorial 1 from the first start): its placement steps need a drag, but the
// battle's start button does not wait for them, so each test plays a mission battle as it comes.
public class BattleTests
{
	const string Select = "Canvas Mgr/BattleSelectMenu/BattleSelectMenu UI/";
	const string Map = Select + "img_Map/";
	const string Start = "Canvas Mgr/BattleStart/BattleStart UI/";
	const string Fixed = "FixedBattle UI/";
	const string Result = "FixedBattle UI/ResultPopUp2/btn_Group/";

	static void ToTown()
	{
		GameRun.ToTown();
		GameRun.Run("click GData/Tutorial UI/btn_Next");
	}

	// after a scene load: the loading screen gone
	static void WaitLoaded(string scene)
	{
		Assert.True(Engine.RunUntil(() => Application.loadedLevelName == scene && ScGameLoading.gGameLoading.isSetting
			&& !ScGameLoading.gGameLoading.objLoadingUI.activeSelf, 120f));
	}

	// town -> battle popup -> mission -> stage map
	static void ToStageMap()
	{
		GameRun.Run("click Canvas Mgr/TownMenu/TownMenu UI/btn_SelectBattle", "click PopUpMenu/PopUpMenu UI/BattleSelect_PopUp2/btn_Mission");
	}

	// a stage of the map -> its preparation screen (team, supporters from 10104)
	static void ToPreparation(int nStage)
	{
		GameRun.Run("click " + Map + "btn_" + (nStage + 1).ToString("000"));
		Assert.True(Engine.RunUntil(() => ScNetMgr.guNetMgr.GetIsServerComplete(), 30f));
	}

	static void StartBattle()
	{
		GameRun.Run("click " + Start + "btn_BattleStart");
		WaitLoaded("SnBattle");
		GameRun.Run("click " + Fixed + "BattleUI/btn_GameStart");
	}

	static void ToBattle()
	{
		ToTown();
		ToStageMap();
		ToPreparation(0);
		StartBattle();
	}

	// the battle until cond; story lines are skipped as a player taps them away
	static bool RunBattle(System.Func<bool> cond, float fSeconds)
	{
		return Engine.RunUntil(() =>
		{
			if(GameObject.Find(Fixed + "ScenarioUI/btn_Skip") != null)
				Engine.Command("click " + Fixed + "ScenarioUI/btn_Skip");
			return cond();
		}, fSeconds);
	}

	static bool RunToResult()
	{
		return RunBattle(() => GameObject.Find(Fixed + "ResultPopUp2") != null, 400f);
	}

	static int NetCall()
	{
		return (int)typeof(ScNetMgr).GetField("_nNetCallNum", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ScNetMgr.guNetMgr);
	}

	[Fact]
	public void MissionWonFromTheStageMapPaysTheServersRewardsAndOpensTheNextStage()
	{
		ToTown();
		ToStageMap();
		ToPreparation(0);
		Assert.Equal(ScGData.gData.strDunMissionName[0], GameRun.Text("Canvas Mgr/TopMenu/TopMenu UI/MenuTitle/img_Title_BattleStart/tx_MissionTitle"));
		// a supporter from the list (10104) comes with the mission's data (4002)
		Assert.True(Engine.RunUntil(() => GameObject.Find(Start + "FriendListScroll/Contents/pfBattleStart2(Clone)") != null, 30f));
		GameRun.Run("click " + Start + "FriendListScroll/Contents/pfBattleStart2(Clone)/btn_Select");
		Assert.NotEqual("0", ScUserData.gUserData.strBattleSelectFriendID);
		int nGold = ScUserData.gUserData.nGold;
		int nFlags = ScUserData.gUserData.nRedFlags;
		StartBattle();
		ScUnitMain main = ScUnitMain.guUnitMain;
		// the supporters (4002 from 289) each on their own place
		int nSup = main.GetSuppoterStartNum();
		Assert.True(nSup + 2 < main.GetFriendCount());
		Assert.NotEqual(main.GetUnit()[nSup].GetObjPos(), main.GetUnit()[nSup + 1].GetObjPos());
		Assert.NotEqual(main.GetUnit()[nSup + 1].GetObjPos(), main.GetUnit()[nSup + 2].GetObjPos());
		// the supporters come when called, once the call is ready
		Assert.True(RunBattle(() =>
		{
			Engine.Command("click " + Fixed + "BattleUI/btn_TacticsSkill");
			return !main.GetUnit()[nSup].GetIsDead();
		}, 60f));
		Assert.True(main.GetUnit()[nSup].GetObjUnit().activeInHierarchy);

		// melee units swing from close by (the unit table's ranges, server 1010)
		float fMelee = 0f;
		Assert.True(RunBattle(() =>
		{
			for(int i = 0; i < main.GetAllUnitCount(); i++)
				if(main.GetUnit()[i].GetObjUnit() != null && !main.GetUnit()[i].GetIsDead() && main.GetUnit()[i].GetAttackType() == 0 && main.GetUnit()[i].GetState() == 2 && main.GetUnit()[i].GetAttackState() == 2)
					fMelee = System.Math.Max(fMelee, main.GetUnit()[i].GetTargetRange());
			return GameObject.Find(Fixed + "ResultPopUp2") != null;
		}, 400f));
		Assert.True(fMelee > 0f && fMelee < 3f, "melee strikes from " + fMelee);
		Assert.True(GameRun.Alive(true) > 0);
		Assert.Equal(0, GameRun.Alive(false));
		// stage 0 pays 100 gold and 10 EXP (4200); the red flag went on the start (4002)
		Assert.Equal("100", GameRun.Text(Fixed + "ResultPopUp/tx_Gold"));
		Assert.Equal("10", GameRun.Text(Fixed + "ResultPopUp/tx_UserExp"));
		Assert.Equal(nGold + 100, ScUserData.gUserData.nGold);
		Assert.Equal(nFlags - 1, ScUserData.gUserData.nRedFlags);
		Assert.Equal(1, ScUserData.gUserData.nStageNum);

		// back to the stage map, where the next stage opens
		GameRun.Run("click " + Result + "btn_BattleSelect");
		WaitLoaded("SnMainMenu");
		Assert.NotNull(GameObject.Find(Map + "btn_002"));
		Assert.Equal(1, ScUserData.gUserData.nStageNum);
		ToPreparation(1);
		Assert.Null(GameObject.Find("PopUpMenu/PopUpMenu UI/Base_PopUp"));
		Assert.Equal(ScGData.gData.strDunMissionName[1], GameRun.Text("Canvas Mgr/TopMenu/TopMenu UI/MenuTitle/img_Title_BattleStart/tx_MissionTitle"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void StageMapScrollsItsAreasAndKeepsLockedStagesAndLevelsShut()
	{
		ToTown();
		ToStageMap();
		GameRun.Run("click " + Select + "btn_Right");
		Assert.Equal(1, ScBattleSelect.gBattleSelect.nAreaNum);
		GameRun.Run("click " + Select + "btn_Left", "click " + Select + "btn_Left");
		Assert.Equal(5, ScBattleSelect.gBattleSelect.nAreaNum);

		// a stage past the player's progress is locked, and so is the Normal level before 48 stages
		GameRun.Run("click " + Map + "btn_003");
		Assert.Equal(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_CantEnter"), GameRun.Text("PopUpMenu/PopUpMenu UI/Base_PopUp/tx_Message"));
		Assert.Equal(3, ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);
		Assert.StartsWith("not interactable", Engine.Command("click " + Select + "Mask/lvSelect/btn_Normal"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void DoubleExpCosts500GoldAtTheStartAndDoublesTheExp()
	{
		ToTown();
		ToStageMap();
		ToPreparation(0);
		GameRun.Run("click " + Start + "btn_DoubleEXP");
		int nGold = ScUserData.gUserData.nGold;
		StartBattle();
		Assert.True(RunToResult());
		Assert.Equal("20", GameRun.Text(Fixed + "ResultPopUp/tx_UserExp"));
		Assert.Equal(nGold - 500 + 100, ScUserData.gUserData.nGold);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PauseAndGiveUpEndInALossThatTheServerRecordsAndTheTownIsReached()
	{
		ToBattle();
		Assert.True(RunBattle(() => ScUnitMain.guUnitMain.GetWaveState() == 100, 60f));
		int nGold = ScUserData.gUserData.nGold;

		// pause: the battle stands still until Continue, then goes on
		GameRun.Run("click " + Fixed + "BattleUI/btn_GameStop");
		Assert.NotNull(GameObject.Find(Fixed + "PopUpStop"));
		Vector3 vPos = ScUnitMain.guUnitMain.GetUnit()[0].GetObjPos();
		Engine.RunFor(2f);
		Assert.Equal(vPos, ScUnitMain.guUnitMain.GetUnit()[0].GetObjPos());
		GameRun.Run("click " + Fixed + "PopUpStop/btn_Continue");
		Engine.RunFor(2f);
		Assert.NotEqual(vPos, ScUnitMain.guUnitMain.GetUnit()[0].GetObjPos());

		GameRun.Run("click " + Fixed + "BattleUI/btn_GameStop", "click " + Fixed + "PopUpStop/btn_GiveUp");

		Assert.True(RunToResult());
		Assert.Equal(4200, NetCall());
		Assert.Equal("0", GameRun.Text(Fixed + "ResultPopUp/tx_Gold"));
		Assert.Equal(nGold, ScUserData.gUserData.nGold);
		Assert.Equal(0, ScUserData.gUserData.nStageNum);
		Assert.False(ScUnitMain.guUnitMain.btnResult[ScUnitMain.btn_NextBattle].interactable);

		GameRun.Run("click " + Result + "btn_Main");
		WaitLoaded("SnMainMenu");
		Assert.NotNull(GameObject.Find("Canvas Mgr/TownMenu/TownMenu UI/btn_SelectBattle"));
		Assert.Equal(0, ScUserData.gUserData.nStageNum);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void RetryAfterALossPlaysTheStageAgain()
	{
		ToBattle();
		Assert.True(RunBattle(() => ScUnitMain.guUnitMain.GetWaveState() == 100, 60f));
		GameRun.Run("click " + Fixed + "BattleUI/btn_GameStop", "click " + Fixed + "PopUpStop/btn_GiveUp");
		Assert.True(RunToResult());
		int nFlags = ScUserData.gUserData.nRedFlags;

		GameRun.Run("click " + Result + "btn_ReGame");
		WaitLoaded("SnBattle");
		Assert.Equal(0, ScUserData.gUserData.nClickMapNum);
		Assert.Equal(4002, NetCall());
		GameRun.Run("click " + Fixed + "BattleUI/btn_GameStart");
		Assert.True(RunToResult());
		Assert.Equal(nFlags - 1, ScUserData.gUserData.nRedFlags);
		Assert.Equal(1, ScUserData.gUserData.nStageNum);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void RepeatStartsTheWonStageAgainByItself()
	{
		ToBattle();
		GameRun.Run("click " + Fixed + "BattleUI/btn_Repeat");
		Assert.True(ScUserData.gUserData.isRepeat);
		Assert.True(RunToResult());
		Assert.Equal(1, ScUserData.gUserData.nStageNum);

		Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "SnEmptyLoading", 10f));
		WaitLoaded("SnBattle");
		Assert.Equal(0, ScUserData.gUserData.nClickMapNum);
		Assert.True(ScUserData.gUserData.isRepeat);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void DoubleSpeedAndAutoSkillCastTheLeadersSkills()
	{
		ToBattle();
		GameRun.Run("click " + Fixed + "BattleUI/btn_GameSpeed", "click " + Fixed + "BattleUI/btn_AutoSkill");
		Assert.Equal(2f, ScUnitMain.guUnitMain.fBattleSpeed);
		ScUnitMain main = ScUnitMain.guUnitMain;
		bool isCast = false;
		Assert.True(RunBattle(() =>
		{
			for(int i = 0; i < main.GetFriendCount(); i++)
				isCast |= main.GetUnit()[i].GetObjUnit() != null && main.GetUnit()[i].GetState() == 5;
			return isCast;
		}, 120f));
		Assert.True(RunToResult());
		Assert.Empty(Engine.Errors);
	}

	// fault: the tutorial's save (3200, its "Fight!" talk ended during the result) went out in the frame the result's answer
	// came, so SetResultData read "ok=..." of 3200 as 4200's money
	[Fact]
	public void TutorialSaveDuringTheResultLeavesTheResultItsAnswer()
	{
		ToBattle();
		bool isSent = false;
		Assert.True(RunBattle(() =>
		{
			if(!isSent && ScNetMgr.guNetMgr.GetIsNowConnecting() && NetCall() == 4200)
			{
				isSent = true;
				ScTutorial.gTutorial.ExitTutorialStep();
			}
			return isSent && GameObject.Find(Fixed + "ResultPopUp2") != null;
		}, 400f));
		Assert.True(Engine.RunUntil(() => NetCall() == 3200 && ScNetMgr.guNetMgr.GetIsServerComplete(), 30f));
		Assert.Equal("100", GameRun.Text(Fixed + "ResultPopUp/tx_Gold"));
		Assert.Empty(Engine.Errors);
	}

	// fault: the path grid's cells were 0.96 wide, so the 3x3 cells of blocks 3 apart left a gap between them
	[Fact]
	public void BlocksSideBySideMakeAWallWithoutGaps()
	{
		Engine.Reset();
		GameObject obj = new GameObject("Battle Mgr");
		obj.SetActive(false);
		ScUnitMain main = obj.AddComponent<ScUnitMain>();
		main.objJumpGo = new JumpGo(160, 100, 350);
		BindingFlags bf = BindingFlags.NonPublic | BindingFlags.Instance;
		ScBlock[] blocks = new ScBlock[150];
		for(int i = 0; i < 4; i++)
			blocks[i] = new ScBlock { vPos = new Vector3(76f, 0f, 1.8f + 3f * i) };
		typeof(ScUnitMain).GetField("_uBlock", bf).SetValue(main, blocks);
		typeof(ScUnitMain).GetField("_nAllBlockCount", bf).SetValue(main, 4);
		typeof(ScUnitMain).GetField("_nMathBlockXY", bf).SetValue(main, new Vector2[150, 9]);
		main.SetMathBlock();

		// the seams between the blocks are wall too: no way ends there (a way into a wall cell is refused)
		Vector2 s = main.objJumpGo.MathV3ToGrid(new Vector3(70f, 0f, 6f), 0);
		for(float z = 1.8f; z <= 10.8f; z += 0.5f)
		{
			Vector2 e = main.objJumpGo.MathV3ToGrid(new Vector3(76f, 0f, z), 0);
			Assert.Equal(0, main.objJumpGo.SetStartEnd((int)Mathf.Round(s.x), (int)Mathf.Round(s.y), (int)Mathf.Round(e.x), (int)Mathf.Round(e.y)));
		}
	}
}

using System.Collections;
using System.Reflection;
using UnityEngine;
using Xunit;

// The tutorial of a new account: the town's first steps, its battle, the server told, its town steps to the end and back to
// the town; the replay battle of the town's tutorial button; the step rules: a step moves on only at the hook that expects
// it; ExitTutorialStep ends it and tells the server.
public class TutorialTests
{
	const string Town = "Canvas Mgr/TownMenu/TownMenu UI/";
	const string PopUp = "PopUpMenu/PopUpMenu UI/";
	const string Fixed = "FixedBattle UI/";
	const string Next = "click GData/Tutorial UI/btn_Next";

	// after a scene load: the loading screen gone
	static void WaitLoaded(string scene)
	{
		// Both the scene name and the hidden loading screen are needed, since the scene name
		// changes before its data is set.
		Assert.True(Engine.RunUntil(() => Application.loadedLevelName == scene && ScGameLoading.gGameLoading.isSetting
			&& !ScGameLoading.gGameLoading.objLoadingUI.activeSelf, 120f));
	}

	// the battle to its result; story lines are skipped as a player taps them away
	static void RunToResult()
	{
		Assert.True(Engine.RunUntil(() =>
		{
			// The skip button is clicked on each check, since story lines can come up more than
			// once before the result.
			if(GameObject.Find(Fixed + "ScenarioUI/btn_Skip") != null)
				Engine.Command("click " + Fixed + "ScenarioUI/btn_Skip");
			return GameObject.Find(Fixed + "ResultPopUp2") != null;
		}, 400f));
	}

	[Fact]
	public void NewGuestsTutorialGoesFromTheTownThroughItsBattleToTheServer()
	{
		GameRun.ToTown();
		Assert.Equal(0, ScUserData.gUserData.nTutorial);
		GameRun.Run(Next, "click " + Town + "btn_SelectBattle", "click " + PopUp + "BattleSelect_PopUp2/btn_Mission",
			"click Canvas Mgr/BattleSelectMenu/BattleSelectMenu UI/img_Map/btn_001", "click Canvas Mgr/BattleStart/BattleStart UI/btn_BattleStart");
		WaitLoaded("SnBattle");

		// the placement steps: each marked hero dragged onto its marked tile
		GameRun.Run(Next, "drag BattleTacticsBoard/27/u6 > BattleTacticsBoard/49", "wait 1", Next,
			"drag BattleTacticsBoard/28/u7 > BattleTacticsBoard/29", "wait 1", Next);
		Assert.Equal(2, ScUserData.gUserData.nTutorial);
		GameRun.Run("click " + Fixed + "BattleUI/btn_GameStart");
		RunToResult();
		GameRun.Run("click " + Fixed + "ResultPopUp2/btn_Group/btn_Main");
		WaitLoaded("SnMainMenu");

		// the town's data (3010) comes from the server: it kept the step it was told, and the town's tutorial goes on from it
		Assert.Equal(2, ScUserData.gUserData.nTutorial);
		Assert.True(Engine.RunUntil(() => GameObject.Find("GData/Tutorial UI/tx_Talk") != null, 10f));
		Assert.Equal(ScLoadLanguage.gLoadLanguage.getString("tx_Tutorial2_0"), GameRun.Text("GData/Tutorial UI/tx_Talk"));

		// the town's steps to the last one, as its texts ask: the team board, a card's details and power-up, the shop's buys
		string[] seq = new string[5];
		for(int i = 0; i < ScUserData.gUserData.nNowAllUnitNum; i++)
			seq[System.Math.Min(ScUserData.gUserData.nTeamOrder[0, i], 4)] = ScUserData.gUserData.nUnitSeq[i].ToString();
		string tile = "Canvas Mgr/UnitMenu/UnitMenu UI/UnitTacticsBoard/img_Space22/01seq", card = "Canvas Mgr/UnitListMenu/UnitListMenu UI/UnitListScroll/Contents/P";
		string shop = "click Canvas Mgr/ShopMenu/ShopMenu UI/", buy = "click " + PopUp + "ShopBuy_PopUp/btn_Ok", gacha = "click " + PopUp + "UnitGacha_PopUp/btn_Confirm";
		string alarm = "click " + PopUp + "Quest_Alram/btn_Ok", ok = "click " + PopUp + "Base_PopUp/btn_Base_Ok", back = "click Canvas Mgr/TopMenu/TopMenu UI/btn_Return";
		Assert.True(Engine.RunUntil(() => GameObject.Find(PopUp + "Attendance_PopUp") != null, 30f));
		GameRun.Run("wait 1", "click " + PopUp + "Attendance_PopUp/btn_Confirm", "wait 1", Next, "click " + Town + "btn_UnitMenu", "wait 1", Next, "wait 0.5",
			"touch " + tile + seq[1], "wait 0.5", "drag " + card + seq[1] + " > " + tile + "0000000000", "wait 1", Next, "wait 0.5", "touch " + card + seq[0], "wait 4",
			Next, "click Canvas Mgr/UnitMenuDetails/UnitMenuDetails UI/UnitDetailsInfo/btn_Powerup", "wait 0.5", "touch " + card + seq[4], "wait 0.5",
			"click " + PopUp + "Base_PopUp/ConfirmButton/btn_Confirm_Ok", "wait 0.5", Next, "click Canvas Mgr/UnitPowerUpMenu/UnitPowerUpMenu UI/btn_PowerUp", "wait 4",
			Next, gacha, "wait 1", alarm, "wait 0.5", Next, "click Canvas Mgr/TopMenu/TopMenu UI/RedFlagsData/btn_FlagsShop", "wait 0.5",
			Next, shop + "ScrollList/List_RedFlags/ii3/btn_Buy", "wait 0.5", Next, buy, "wait 4", Next, ok, "wait 0.5", Next, shop + "btn_Tap_RandomPull", "wait 0.5",
			Next, shop + "ScrollList/List_RandomPull/ii0/btn_Buy", "wait 0.5", Next, buy, "wait 5", Next, gacha, "wait 1", alarm, "wait 0.5",
			Next, shop + "ScrollList/List_RandomPull/ii2/btn_Buy", "wait 0.5", buy, "wait 5", Next, ok, "wait 1", alarm, "wait 0.5", Next, "wait 2");
		Assert.Equal(3, ScUserData.gUserData.nTutorial);

		// back to the town by the top bar's Return: the shop, the power-up, the details; the unit menu's first visit after the
		// tutorial shows its deploy info once (ScMainMenu.SetMenuActive), closed by its button; then the unit menu saves and leaves
		GameRun.Run(back, "wait 1", back, "wait 1", back, "wait 1", "click " + PopUp + "DeployInfo_PopUp/btn_Confirm", back, "wait 3");
		// Only the town is left open after the returns.
		Assert.Equal(new[] { 0 }, ScGData.gData.MenuDepth);
		Assert.NotNull(GameObject.Find(Town + "btn_UnitMenu"));
		Assert.Empty(Engine.Errors);
	}

	// TutorialCancel (the replay's first button): the tutorial battle, its skills tutorial, nothing kept
	[Fact]
	public void CancelPlaysTheTutorialBattleAndKeepsTheProgress()
	{
		GameRun.ToTown();
		GameRun.Run("click " + Town + "btn_Tutorial", "click " + PopUp + "Base_PopUp/TutorialButton/btn_Tutorial0");
		WaitLoaded("SnBattle");
		Assert.Equal(6, ScGData.gData.nBattleType);
		GameRun.Run("wait 0.5");
		Assert.Equal(ScLoadLanguage.gLoadLanguage.getString("tx_Tutorial4_0"), GameRun.Text("GData/Tutorial UI/tx_Talk"));

		// its units are the first tactics only: the other tactics buttons cannot empty the field
		int nFriend = GameRun.Alive(true);
		Assert.True(nFriend > 0);
		GameRun.Run("click " + Fixed + "BattleUI/btn_Tactics/btn_Tactics2");
		// The other tactics button must leave the first tactics in use.
		Assert.Equal(0, ScUnitMain.guUnitMain.GetTacticsNum());
		Assert.Equal(nFriend, GameRun.Alive(true));

		// a battle the new player wins
		GameRun.Run(Next, "click " + Fixed + "BattleUI/btn_GameStart");
		RunToResult();
		Assert.Equal(0, GameRun.Alive(false));
		GameRun.Run("click " + Fixed + "ResultPopUp2/btn_Group/btn_Main");
		WaitLoaded("SnMainMenu");
		Assert.Equal(0, ScUserData.gUserData.nTutorial);
		Assert.Equal(0, ScTutorial.gTutorial.GetTutorialStep());
		Assert.Empty(Engine.Errors);
	}

	// the team steps of the town's tutorial wait for the touch at their marked places: a board unit tapped off, a list card dragged on
	[Fact]
	public void TeamStepsMoveOnByTouchesAtTheMarkedPlaces()
	{
		GameRun.ToTown();
		Assert.True(Engine.RunUntil(() => GameObject.Find(PopUp + "Notice_PopUp") != null, 10f));
		GameRun.Run("wait 1", "click " + PopUp + "Notice_PopUp/btn_Confirm");
		Assert.True(Engine.RunUntil(() => GameObject.Find(PopUp + "Attendance_PopUp") != null, 10f));
		GameRun.Run("wait 1", "click " + PopUp + "Attendance_PopUp/btn_Confirm");

		// as after the first battle
		ScUserData.gUserData.nTutorial = 2;
		ScTutorial.gTutorial.SetTutorialID(2);
		GameRun.Run(Next, "click " + Town + "btn_UnitMenu", Next);
		Assert.Equal((int)TutorialStep.clickTacticsBoard, ScTutorial.gTutorial.GetTutorialStep());

		string seq = "";
		for(int i = 0; i < ScUserData.gUserData.nNowAllUnitNum; i++)
			if(ScUserData.gUserData.nTeamOrder[0, i] == 1)
				seq = ScUserData.gUserData.nUnitSeq[i].ToString("0000000000");
		string tile = "Canvas Mgr/UnitMenu/UnitMenu UI/UnitTacticsBoard/img_Space22/";
		GameRun.Run("touch " + tile + "01seq" + seq, "wait 0.5");
		Assert.Equal((int)TutorialStep.clickTacticsBoard2, ScTutorial.gTutorial.GetTutorialStep());
		GameRun.Run("drag Canvas Mgr/UnitListMenu/UnitListMenu UI/UnitListScroll/Contents/P" + seq + " > " + tile + "01seq0000000000", "wait 1");
		Assert.Equal(16, ScTutorial.gTutorial.GetTutorialStep());
		Assert.NotNull(GameObject.Find(tile + "01seq" + seq));
		Assert.Empty(Engine.Errors);
	}

	// only what the tutorial reads: the net manager, the language, its own object; the data it sends set by hand
	static ScTutorial Setup()
	{
		Engine.Reset();
		GameObject data = new GameObject("Data");
		// Components added to an inactive object do not run Awake, so each static instance below
		// is set by hand.
		data.SetActive(false);
		ScUserData.gUserData = data.AddComponent<ScUserData>();
		ScGData.gData = data.AddComponent<ScGData>();
		ScGData.gData.strUserSeq = "1000000001";
		ScGData.gData.strUserID = "tester";
		ScClientSaveData.gSaveData = data.AddComponent<ScClientSaveData>();
		// Sized so that the index [2, 13] set below is in range.
		ScClientSaveData.gSaveData.nClientSaveData = new int[3, 30];
		ScClientSaveData.gSaveData.nClientSaveData[2, 13] = 1;

		GameObject gdata = new GameObject("GData");
		gdata.AddComponent<ScNetMgr>();
		gdata.AddComponent<ScLoadLanguage>();
		ScTutorial tutorial = gdata.AddComponent<ScTutorial>();
		ScNetMgr.guNetMgr.SetIsServerComplete(true);
		return tutorial;
	}

	static T NetField<T>(string name)
	{
		// Reads a private field of the net manager; a wrong name makes GetField return null and
		// GetValue throw, and a wrong type makes the cast throw.
		return (T)typeof(ScNetMgr).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ScNetMgr.guNetMgr);
	}

	/// <summary>
	/// Wraps a coroutine so the test can see when it has ended; if the routine throws, done never
	/// runs and the wait times out.
	/// </summary>
	static IEnumerator Then(IEnumerator routine, System.Action done)
	{
		yield return routine;
		done();
	}

	[Fact]
	public void StepAdvancesOnlyOnItsHook()
	{
		ScTutorial tutorial = Setup();
		ScUserData.gUserData.nTutorial = 2;
		tutorial.SetTutorialID(2);
		tutorial.SetIsProcTutorial(true);
		tutorial.ProcTutorialMenu();
		Assert.Equal(0, tutorial.GetTutorialStep());

		// a talk step: a hook does not move it, its Next button does
		tutorial.NextTutorialStep();
		Assert.Equal(0, tutorial.GetTutorialStep());
		Assert.Equal("", Engine.Command("click GData/Tutorial UI/btn_Next"));
		Assert.Equal(3, tutorial.GetTutorialStep());

		// step 3 waits for the town's Units button: no Next button, and a shop answer meant for step 47 does nothing
		tutorial.ProcTutorialMenu();
		Assert.Null(GameObject.Find("GData/Tutorial UI/btn_Next"));
		bool done = false;
		// The done flag lets the test wait out the whole coroutine before checking that the step
		// has not moved.
		tutorial.StartCoroutine(Then(tutorial.WaitNextTutorialStep(0, 47), () => done = true));
		Assert.True(Engine.RunUntil(() => done, 5f));
		Assert.Equal(3, tutorial.GetTutorialStep());

		// the Units button's hook (ScTown) moves it on
		tutorial.NextTutorialStep();
		Assert.Equal(4, tutorial.GetTutorialStep());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ExitEndsTheTutorialAndTellsTheServer()
	{
		ScTutorial tutorial = Setup();
		ScUserData.gUserData.nTutorial = 0;
		tutorial.SetTutorialID(0);
		tutorial.SetIsProcTutorial(true);

		// the battle-start button (ScBattleSelect) at the end of the first tutorial
		ScUserData.gUserData.nTutorial = 1;
		tutorial.ExitTutorialStep();
		Assert.Equal(-1, tutorial.GetTutorialStep());
		// Once exited, a hook no longer moves the step.
		tutorial.NextTutorialStep();
		Assert.Equal(-1, tutorial.GetTutorialStep());
		Assert.Equal(3200, NetField<int>("_nNetCallNum"));
		// The fields end in the user seq, the user ID and nTutorial as it was at the exit, here 1;
		// the 3210 call below carries 3 in the same place.
		Assert.Equal("1=0=0=0=1000000001=tester=1=", NetField<string>("_strEncData"));

		// the whole tutorial done: call 3210
		ScNetMgr.guNetMgr.StopAllCoroutines();
		ScNetMgr.guNetMgr.SetIsServerComplete(true);
		ScUserData.gUserData.nTutorial = 3;
		tutorial.ExitTutorialStep();
		Assert.Equal(3210, NetField<int>("_nNetCallNum"));
		Assert.Equal("1=0=0=0=1000000001=tester=3=", NetField<string>("_strEncData"));
		ScNetMgr.guNetMgr.StopAllCoroutines();
		Assert.Empty(Engine.Errors);
	}

	// a battle's tutorial left before its end (the battle over first) does not go on in the town
	[Fact]
	public void BattleTutorialLeftUnfinishedEndsInTheTown()
	{
		ScTutorial tutorial = Setup();
		ScUserData.gUserData.nTutorial = 3;
		// 6 is the replay battle's type, as seen in the replay test.
		ScGData.gData.nBattleType = 6;
		tutorial.SetIsProcTutorial(true);
		tutorial.SetTutorialID((int)ScTutorial.TutorialKinds.eNormalBattle);
		tutorial.ProcTutorialBattle();
		Assert.Equal("", Engine.Command(Next));
		Assert.Equal(8, tutorial.GetTutorialStep());

		tutorial.ProcTutorialMenu();
		// One frame is needed for the tutorial to close its UI.
		Engine.Frame();
		Assert.Equal(-1, tutorial.GetTutorialStep());
		Assert.Null(GameObject.Find("GData/Tutorial UI"));
		Assert.Empty(Engine.Errors);
	}
}

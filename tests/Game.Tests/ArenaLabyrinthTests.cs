using UnityEngine;
using Xunit;

// Arena (ScArenaMenu), labyrinth (ScLabyrinthMenu) and battle field (ScBattleFieldMenu): from the town's battle popup,
// through their battles (ScMissionMain, ScUnitMain) and results, against the server stand-in.
public class ArenaLabyrinthTests
{
	const string Fixed = "FixedBattle UI/";
	const string Arena = "Canvas Mgr/ArenaMenu/ArenaMenu UI/";
	const string ArenaStart = "Canvas Mgr/ArenaStart/ArenaStart UI/";
	const string Labyrinth = "Canvas Mgr/LabyrinthMenu/LabyrinthMenu UI/";
	const string Field = "Canvas Mgr/BattleFieldMenu/BattleFieldMenu UI/";

	static void WaitLoaded(string scene)
	{
		Assert.True(Engine.RunUntil(() => Application.loadedLevelName == scene && ScGameLoading.gGameLoading.isSetting
			&& !ScGameLoading.gGameLoading.objLoadingUI.activeSelf, 120f));
	}

	// town -> battle popup -> one of its buttons
	static void ToMenu(string btn)
	{
		GameRun.Run("click Canvas Mgr/TownMenu/TownMenu UI/btn_SelectBattle", "click PopUpMenu/PopUpMenu UI/BattleSelect_PopUp2/" + btn);
	}

	// the loaded battle from its start button until the result popup path appears
	static void Fight(string result, bool isLead = false)
	{
		GameRun.Run("click " + Fixed + "BattleUI/btn_AutoSkill", "click " + Fixed + "BattleUI/btn_GameStart");
		float fLead = 0f;
		float t0 = Time.time; float last = 0;
		Assert.True(Engine.RunUntil(() => {
			if(Time.time - last > 5f) { last = Time.time; ScUnitMain m = ScUnitMain.guUnitMain; string l = "t=" + (int)(Time.time - t0) + " ws=" + m.GetWaveState() + " F=" + m.GetFriendCount() + " A=" + m.GetAllUnitCount();
				for(int i = 0; i < m.GetAllUnitCount(); i++) { ScUnit u = m.GetUnit()[i]; l += " [" + i + (u.GetObjUnit() == null ? " null" : (u.GetObjUnit().activeInHierarchy ? "" : " off") + " hp" + (int)u.GetNowHp() + "/" + (int)u.GetMaxHp() + " st" + u.GetState() + " tg" + u.GetTargetIndex() + " " + u.GetObjPos()) + "]"; }
				System.IO.File.AppendAllText("/tmp/arena-dbg.txt", l + "\n"); }
			if(isLead && Time.time > fLead && ScUnitMain.guUnitMain.GetWaveState() == 100) { fLead = Time.time + 3f; Lead(); }
			return GameObject.Find(result) != null; }, 400f));
	}

	// each unit of the team, touched, then the enemy nearest to it touched: it goes there and fights
	static void Lead()
	{
		ScUnitMain m = ScUnitMain.guUnitMain;
		for(int i = m.MathStartIndex(); i < m.MathEndIndex(); i++)
		{
			ScUnit u = m.GetUnit()[i];
			if(u.GetIsDead() || u.GetObjUnit() == null || !u.GetObjUnit().activeInHierarchy || u.GetState() == 2)
				continue;
			int nNear = -1;
			for(int j = m.GetFriendCount(); j < m.GetAllUnitCount(); j++)
			{
				ScUnit e = m.GetUnit()[j];
				if(e.GetIsDead() || e.GetObjUnit() == null || !e.GetObjUnit().activeInHierarchy)
					continue;
				if(nNear < 0 || Vector3.Distance(u.GetObjPos(), e.GetObjPos()) < Vector3.Distance(u.GetObjPos(), m.GetUnit()[nNear].GetObjPos()))
					nNear = j;
			}
			if(nNear >= 0)
				GameRun.Run("touch ff" + i, "touch ee" + nNear);
		}
	}

	[Fact]
	public void ArenaBattleAgainstAListedOpponentEndsWithTheServersPoints()
	{
		GameRun.ToTown();
		ToMenu("btn_Arena");
		Assert.Equal("1,000" + ScLoadLanguage.gLoadLanguage.getString("tx_Point"), GameRun.Text(Arena + "ArenaRecord/RecordAtt/tx_AttDefPoint"));
		GameRun.Run("click " + Arena + "btn_Select");
		Assert.True(Engine.RunUntil(() => GameObject.Find(ArenaStart + "OpponentList/OpponentListScroll/Contents/Opp4") != null, 30f));
		GameRun.Run("click " + ArenaStart + "OpponentList/OpponentListScroll/Contents/Opp0/btn_Select", "click " + ArenaStart + "btn_BattleStart");
		string opp = ScUserData.gUserData.strArenaOppID;
		WaitLoaded("SnBattle");
		Assert.Equal(opp, GameRun.Text(Fixed + "ArenaInfo/Opponent/tx_Name"));
		Fight(Fixed + "ArenaResultPopUp");

		// the server's rule: +20 a win, -10 a loss
		bool win = GameRun.Text(Fixed + "ArenaResultPopUp/Result1/tx_AttPoint") == "20";
		Assert.Equal(win ? "20" : "-10", GameRun.Text(Fixed + "ArenaResultPopUp/Result1/tx_AttPoint"));
		GameRun.Run("click " + Fixed + "ArenaResultPopUp/Result1/btn_Confirm");
		Assert.Equal(win ? "1,020" : "990", GameRun.Text(Fixed + "ArenaResultPopUp/Result2/TopInfo/tx_AttPoint"));

		// back to the arena, which shows the new points
		GameRun.Run("click " + Fixed + "ArenaResultPopUp/BtnGroup/btn_Opp");
		WaitLoaded("SnMainMenu");
		Assert.Equal((win ? "1,020" : "990") + ScLoadLanguage.gLoadLanguage.getString("tx_Point"), GameRun.Text(Arena + "ArenaRecord/RecordAtt/tx_AttDefPoint"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void LabyrinthFloorClearedPaysItsFirstRewardThenRepeatsForTheRepeatReward()
	{
		GameRun.ToTown();
		ToMenu("btn_Labyrinth");
		GameRun.Run("click " + Labyrinth + "LabyrinthList/LabyrinthScroll/Contents/Floor0/btn_List", "click " + Labyrinth + "btn_BattleStart");
		// a lost floor is fought again (btn_Again) until it is cleared
		for(int i = 0; ScUserData.gUserData.nLabyrinth_num == 0; i++)
		{
			Assert.True(i < 3);
			if(i > 0)
				GameRun.Run("click " + Fixed + "LabyrinthResultPopUp/BtnGroup/btn_Again");
			WaitLoaded("SnBattle");
			Fight(Fixed + "LabyrinthResultPopUp");
			System.IO.File.AppendAllText("/tmp/arena-dbg.txt", "LAB try " + i + " " + ScUserData.gUserData.nLabyrinth_num + "\n");
		}
		Assert.Equal("B1", GameRun.Text(Fixed + "LabyrinthResultPopUp/Floor/tx_FloorNum"));
		Assert.Equal("x" + ScGData.gData.nLabyrinthFirstRewardAmount[0], GameRun.Text(Fixed + "LabyrinthResultPopUp/RewardPopUp/tx_Amount"));
		GameRun.Run("click " + Fixed + "LabyrinthResultPopUp/RewardPopUp/btn_Confirm", "click " + Fixed + "LabyrinthResultPopUp/BtnGroup/btn_MainMenu");
		WaitLoaded("SnMainMenu");

		// the cleared floor, repeated after the confirm popup: a won repeat pays the repeat reward and starts the next fight by itself
		ToMenu("btn_Labyrinth");
		GameRun.Run("click " + Labyrinth + "LabyrinthList/LabyrinthScroll/Contents/Floor0/btn_List", "click " + Labyrinth + "btn_Repeat",
			"click PopUpMenu/PopUpMenu UI/Base_PopUp/ConfirmButton/btn_Confirm_Ok");
		WaitLoaded("SnBattle");
		Fight(Fixed + "LabyrinthResultPopUp/RewardPopUp");
		Assert.Equal("x" + ScGData.gData.nLabyrinthRepeatRewardAmount[0], GameRun.Text(Fixed + "LabyrinthResultPopUp/RewardPopUp/tx_Amount"));
		Assert.True(Engine.RunUntil(() => ScGameLoading.gGameLoading.objLoadingUI.activeSelf, 10f));
		WaitLoaded("SnBattle");
		Assert.Equal(0, ScUserData.gUserData.nClickMapNum);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void BattleFieldStageRunsToItsResultAndBackToTheTown()
	{
		GameRun.ToTown();
		ToMenu("btn_BattleField");
		GameRun.Run("click " + Field + "BattleFieldList/BattleFieldScroll/Contents/Floor0/btn_List", "click " + Field + "btn_BattleStart");
		WaitLoaded("SnBattle");
		Fight(Fixed + "BattleFieldResultPopUp", true);
		System.IO.File.AppendAllText("/tmp/arena-dbg.txt", "BF reward=" + (GameObject.Find(Fixed + "BattleFieldResultPopUp/PopUp/RewardGroup") != null) + "\n" + Engine.Command("show " + Fixed + "BattleFieldResultPopUp") + "\n");
		Assert.Equal(ScGData.gData.strBattleFieldName[0], GameRun.Text(Fixed + "BattleFieldResultPopUp/PopUp/TextGroup/tx_Name"));
		if(GameObject.Find(Fixed + "BattleFieldResultPopUp/PopUp/RewardGroup") != null)
			GameRun.Run("click " + Fixed + "BattleFieldResultPopUp/PopUp/RewardGroup/btn_Confirm");
		GameRun.Run("click " + Fixed + "BattleFieldResultPopUp/PopUp/BtnGroup/btn_MainMenu");
		WaitLoaded("SnMainMenu");
		Assert.NotNull(GameObject.Find("Canvas Mgr/TownMenu/TownMenu UI"));
		Assert.Empty(Engine.Errors);
	}
}

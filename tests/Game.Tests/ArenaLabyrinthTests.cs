using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Arena (ScArenaMenu), labyrinth (ScLabyrinthMenu) and battle field (ScBattleFieldMenu): from the town's battle popup,
// through their battles (ScMissionMain, ScUnitMain) and results, against the server stand-in.
// A new guest is in the first tutorial; its talk does not hold these menus, so the tests only close the start popups.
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

	// a new guest in the town, the notice and attendance popups closed, then the battle popup's button
	static void ToMenu(string btn)
	{
		GameRun.ToTown();
		GameRun.Run("click PopUpMenu/PopUpMenu UI/Notice_PopUp/btn_Confirm", "wait 1", "click PopUpMenu/PopUpMenu UI/Attendance_PopUp/btn_Confirm", "wait 1");
		GameRun.Run("click Canvas Mgr/TownMenu/TownMenu UI/btn_SelectBattle", "click PopUpMenu/PopUpMenu UI/BattleSelect_PopUp2/" + btn);
	}

	// the loaded battle, started with the leaders' skills on auto, until the result popup path appears
	static void Fight(string result)
	{
		GameRun.Run("click " + Fixed + "BattleUI/btn_AutoSkill", "click " + Fixed + "BattleUI/btn_GameStart");
		Assert.True(Engine.RunUntil(() => GameObject.Find(result) != null, 400f));
	}

	[Fact]
	public void ArenaBattleAgainstAListedOpponentEndsWithTheServersPoints()
	{
		ToMenu("btn_Arena");
		// the record from 3013: no warm-up game yet, so no rank
		Assert.Equal("1,000" + ScLoadLanguage.gLoadLanguage.getString("tx_Point"), GameRun.Text(Arena + "ArenaRecord/RecordAtt/tx_AttDefPoint"));
		Assert.Equal("0/5", GameRun.Text(Arena + "ArenaRecord/RecordAtt/tx_WarmUp"));
		Assert.Equal(string.Format(ScLoadLanguage.gLoadLanguage.getString("tx_Rank"), "-"), GameRun.Text(Arena + "ArenaRecord/RecordAtt/tx_AttDefRankNow"));
		GameRun.Run("click " + Arena + "btn_PointInfo");
		Assert.Equal(ScGData.gData.strArenaPointInfoURL, ScWebView.gScWebview.GetWebview().Url);

		// opponents (5012), the second team, one opponent
		GameRun.Run("click " + Arena + "btn_Select");
		Assert.True(Engine.RunUntil(() => GameObject.Find(ArenaStart + "OpponentList/OpponentListScroll/Contents/Opp4") != null, 30f));
		GameRun.Run("click " + ArenaStart + "TacticsInfo/btn_Tactics2", "click " + ArenaStart + "OpponentList/OpponentListScroll/Contents/Opp2/btn_Select",
			"click " + ArenaStart + "btn_BattleStart");
		string opp = ScUserData.gUserData.strArenaOppID;
		WaitLoaded("SnBattle");
		Assert.Equal(opp, GameRun.Text(Fixed + "ArenaInfo/Opponent/tx_Name"));
		Assert.Equal(1, ScUnitMain.guUnitMain.GetTacticsNum());
		Fight(Fixed + "ArenaResultPopUp");

		// the server's rule (5011): +20 a win, -10 a loss
		bool win = GameRun.Text(Fixed + "ArenaResultPopUp/Result1/tx_AttPoint") == "20";
		Assert.Equal(win ? "20" : "-10", GameRun.Text(Fixed + "ArenaResultPopUp/Result1/tx_AttPoint"));
		GameRun.Run("click " + Fixed + "ArenaResultPopUp/Result1/btn_Confirm");
		Assert.Equal(win ? "1,020" : "990", GameRun.Text(Fixed + "ArenaResultPopUp/Result2/TopInfo/tx_AttPoint"));

		// back to the arena, which shows the new record
		GameRun.Run("click " + Fixed + "ArenaResultPopUp/BtnGroup/btn_Opp");
		WaitLoaded("SnMainMenu");
		Assert.Equal((win ? "1,020" : "990") + ScLoadLanguage.gLoadLanguage.getString("tx_Point"), GameRun.Text(Arena + "ArenaRecord/RecordAtt/tx_AttDefPoint"));
		Assert.Equal("1/5", GameRun.Text(Arena + "ArenaRecord/RecordAtt/tx_WarmUp"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void LabyrinthFloorClearedPaysItsFirstRewardThenRepeatsForTheRepeatReward()
	{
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
		}
		Assert.Equal("B1", GameRun.Text(Fixed + "LabyrinthResultPopUp/Floor/tx_FloorNum"));
		Assert.Equal("x" + ScGData.gData.nLabyrinthFirstRewardAmount[0], GameRun.Text(Fixed + "LabyrinthResultPopUp/RewardPopUp/tx_Amount"));
		GameRun.Run("click " + Fixed + "LabyrinthResultPopUp/RewardPopUp/btn_Confirm", "click " + Fixed + "LabyrinthResultPopUp/BtnGroup/btn_MainMenu");
		WaitLoaded("SnMainMenu");

		// the cleared floor, repeated after the confirm popup: a won repeat pays the repeat reward and starts the next fight by itself
		GameRun.Run("click Canvas Mgr/TownMenu/TownMenu UI/btn_SelectBattle", "click PopUpMenu/PopUpMenu UI/BattleSelect_PopUp2/btn_Labyrinth",
			"click " + Labyrinth + "LabyrinthList/LabyrinthScroll/Contents/Floor0/btn_List", "click " + Labyrinth + "btn_Repeat",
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
	public void BattleFieldFirstStageWonShowsItsStarsAndMailsItsBoxOneAStar()
	{
		ToMenu("btn_BattleField");
		GameRun.Run("click " + Field + "BattleFieldList/BattleFieldScroll/Contents/Floor0/btn_List", "click " + Field + "btn_BattleStart");
		WaitLoaded("SnBattle");
		// the groups' formation types (3401) follow the groups the client reads (ScGData.nMaxBossStage + 1): indices of its 10 formations
		int[] types = (int[])typeof(ScUnitMain).GetField("nBattleFieldEnemyDeployType", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ScUnitMain.guUnitMain);
		Assert.Equal(ScGData.nMaxBossStage + 1, types.Length);
		Assert.All(types, t => Assert.InRange(t, 0, 9));
		// the first field's weak melee groups reach the protected unit, which beats them all in time: a win's reward popup
		Fight(Fixed + "BattleFieldResultPopUp/PopUp/RewardGroup");
		Assert.Equal(ScGData.gData.strBattleFieldName[0], GameRun.Text(Fixed + "BattleFieldResultPopUp/PopUp/TextGroup/tx_Name"));
		int stars = Enumerable.Range(0, 3).Count(i => GameObject.Find(Fixed + "BattleFieldResultPopUp/PopUp/StarGroup/img_Star" + i).GetComponent<Image>().sprite.name == "Img_Star1");
		Assert.InRange(stars, 1, 3);
		// the server (3402) mails the field's box, one a star
		Assert.Equal("x" + stars, GameRun.Text(Fixed + "BattleFieldResultPopUp/PopUp/RewardGroup/tx_Amount"));
		GameRun.Run("click " + Fixed + "BattleFieldResultPopUp/PopUp/RewardGroup/btn_Confirm", "click " + Fixed + "BattleFieldResultPopUp/PopUp/BtnGroup/btn_MainMenu");
		WaitLoaded("SnMainMenu");
		GameRun.Run("click Canvas Mgr/TownMenu/TownMenu UI/btn_Mail", "wait 2", "click Canvas Mgr/MailMenu/MailMenu UI/btn_Tab_Gacha");
		Transform mails = GameObject.Find("Canvas Mgr/MailMenu/MailMenu UI/MailListScroll/Contents").transform;
		Transform box = Enumerable.Range(0, mails.childCount).Select(i => mails.GetChild(i)).Single(m => m.gameObject.activeSelf);
		Assert.Contains("<color=#ff6506>" + stars + "</color>", box.FindChild("tx_MailMain").GetComponent<Text>().text);
		Assert.Empty(Engine.Errors);
	}
}

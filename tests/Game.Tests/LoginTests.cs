/*
 * Runs the game from its loading scene, drives the UI through path-based click and type commands,
 * and checks on-screen texts and the global data objects. Each wait goes through Engine.RunUntil
 * with a timeout in seconds, and the test asserts that the wait succeeded before it reads any
 * state. Popup messages are compared with localized strings from getString, so the checks hold in
 * any language. One test edits a server data file and puts it back in a finally block.
 */
using UnityEngine;
using Xunit;

// Log in, join, and the base data load, from the start's first scene against the server stand-in.
public class LoginTests
{
	/// <summary>
	/// Child names are appended straight after this prefix, so its trailing slash is needed.
	/// </summary>
	const string Login = "Canvas Mgr/LoginMenu/LoginUI/";

	[Fact]
	public void GuestReachesTheTownWithTheServersMoney()
	{
		// the terms: Confirm is refused until both boxes are ticked
		string terms = "PopUpMenu/PopUpMenu UI/Agreement_PopUp/";
		GameRun.NewDevice();
		GameRun.StartScene("SnLoading");
		Assert.True(Engine.RunUntil(() => GameObject.Find(terms + "btn_Confirm") != null, 60f));
		// Engine.Command returns its reply as a string, so a refused click can be checked here.
		Assert.StartsWith("not interactable", Engine.Command("click " + terms + "btn_Confirm"));
		GameRun.Run("click " + terms + "Agreement0/btn_Agreement");
		Assert.StartsWith("not interactable", Engine.Command("click " + terms + "btn_Confirm"));
		GameRun.Run("click " + terms + "Agreement1/btn_Agreement", "click " + terms + "btn_Confirm",
			"click " + Login + "btn_Dorrizo", "click " + Login + "LoginWindow/btn_guest");
		GameRun.WaitTown();
		// The gold is shown with a thousands separator, so 10000 reads as "10,000".
		Assert.Equal("10,000", GameRun.Text("Canvas Mgr/TopMenu/TopMenu UI/GoldData/tx_Num"));
		Assert.Equal("100", GameRun.Text("Canvas Mgr/TopMenu/TopMenu UI/ShardData/tx_Num"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void JoinedIdLogsInWithItsPasswordOnAnotherDeviceAndAnUnknownIdIsRefused()
	{
		// The ID gets at most six digits of tick count: tick 123456789 gives "joiner456789", so
		// repeated runs get new IDs.
		string id = "joiner" + System.Environment.TickCount64 % 1000000;
		GameRun.ToLogin();
		GameRun.Run("click " + Login + "LoginWindow/btn_join",
			"type " + Login + "JoinWindow/field_ID " + id,
			"type " + Login + "JoinWindow/field_Pass1 secret12",
			"type " + Login + "JoinWindow/field_Pass2 secret12",
			"click " + Login + "JoinWindow/btn_OK");
		GameRun.WaitTown();
		Assert.Equal(id, ScGData.gData.strUserID);

		GameRun.ToLogin();
		// The "nobody" prefix makes an ID that was never joined.
		GameRun.Run("type " + Login + "LoginWindow/field_ID nobody" + id, "click " + Login + "LoginWindow/btn_login");
		Assert.True(Engine.RunUntil(() => GameObject.Find("PopUpMenu/PopUpMenu UI/Base_PopUp") != null, 30f));
		// An unknown ID and a missing password both show this same message key.
		Assert.Equal(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_NotExistID"), GameRun.Text("PopUpMenu/PopUpMenu UI/Base_PopUp/tx_Message"));

		// the joined ID without its password is refused as well
		GameRun.Run("click PopUpMenu/PopUpMenu UI/Base_PopUp/btn_Base_Ok",
			"type " + Login + "LoginWindow/field_ID " + id, "click " + Login + "LoginWindow/btn_login");
		Assert.True(Engine.RunUntil(() => GameObject.Find("PopUpMenu/PopUpMenu UI/Base_PopUp") != null, 30f));
		Assert.Equal(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_NotExistID"), GameRun.Text("PopUpMenu/PopUpMenu UI/Base_PopUp/tx_Message"));

		GameRun.Run("click PopUpMenu/PopUpMenu UI/Base_PopUp/btn_Base_Ok",
			"type " + Login + "LoginWindow/field_Pass secret12", "click " + Login + "LoginWindow/btn_login");
		GameRun.WaitTown();
		Assert.Equal(id, ScGData.gData.strUserID);
		// A successful login also stores the ID in the client's save data.
		Assert.Equal(id, ScClientSaveData.gSaveData.strLastLoginID);
	}

	[Fact]
	public void BaseDataLoadFillsTheUnitTable()
	{
		GameRun.StartScene("SnLoading");
		// The table is read only after this flag is set, because it is filled during the load.
		Assert.True(Engine.RunUntil(() => ScGData.gData.isGDataLoad, 60f));
		Assert.True(ScGData.gData.nMaxBaseUnitNum > 0);
		Assert.Equal(20010, ScGData.gData.nID[0]);
		Assert.NotEqual(string.Empty, ScGData.gData.strUnitName[0]);
	}

	[Fact]
	public void TakenNicknameIsRefusedAtTheGoogleJoin()
	{
		GameRun.ToLogin();
		GameRun.StartScene("SnLoading");
		Assert.True(Engine.RunUntil(() => ScLoading.guLoading.nLoadingState == 4, 60f));
		GameRun.Run("click " + Login + "btn_Google");
		Assert.True(Engine.RunUntil(() => GameObject.Find(Login + "NickNameWindow") != null, 30f));
		GameRun.Run("type " + Login + "NickNameWindow/field_ID Rival", "click " + Login + "NickNameWindow/btn_OK");	// one of the server's players
		Assert.True(Engine.RunUntil(() => GameObject.Find("PopUpMenu/PopUpMenu UI/Base_PopUp") != null, 30f));
		Assert.Equal(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_NickNameAlreadyUse"), GameRun.Text("PopUpMenu/PopUpMenu UI/Base_PopUp/tx_Message"));
	}

	[Fact]
	public void NewerServerVersionStopsTheLoadAtTheUpdateMessage()
	{
		string file = Path.Combine(GameRun.ServerData, "1001.txt"), shipped = File.ReadAllText(file);
		// The key is matched after a newline, so only a line that starts with "103=" is changed.
		File.WriteAllText(file, shipped.Replace("\n103=", "\n104="));
		try
		{
			GameRun.StartScene("SnLoading");
			Assert.True(Engine.RunUntil(() => GameObject.Find("PopUpMenu/PopUpMenu UI/Base_PopUp") != null, 60f));
			Assert.Equal(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_NeedUpdate"), GameRun.Text("PopUpMenu/PopUpMenu UI/Base_PopUp/tx_Message"));
			// The load stops at the popup, so the data flag stays unset.
			Assert.False(ScGData.gData.isGDataLoad);
		}
		finally
		{
			// The shipped text is written back even when an assertion throws, so later tests read
			// the unchanged file.
			File.WriteAllText(file, shipped);
		}
	}
}

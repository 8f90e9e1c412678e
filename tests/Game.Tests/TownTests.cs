using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The town's jobs as a player does them, against the server stand-in: the popups on entering, tapping and Esc, the town's
// buttons, the top bar and options (coupon, recommend, review, Facebook, language), friends and visits, the dictionary.
public class TownTests
{
	const string P = "PopUpMenu/PopUpMenu UI/", T = "Canvas Mgr/TownMenu/TownMenu UI/", Top = "Canvas Mgr/TopMenu/TopMenu UI/";
	const string F = "Canvas Mgr/FriendMenu/FriendMenu UI/", Login = "Canvas Mgr/LoginMenu/LoginUI/";

	static bool Shown(string path)
	{
		return GameObject.Find(path) != null;
	}

	static string Msg(string key)
	{
		return ScLoadLanguage.gLoadLanguage.getString(key);
	}

	static int Depth()
	{
		// The open menu is the last depth in the list, and 0 is the town.
		return ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1];
	}

	// waits until the button shows and takes taps, then taps it
	static void ClickWhen(string path)
	{
		// A click on a button that is shown but not interactable is refused, so the wait covers
		// both.
		Assert.True(Engine.RunUntil(() => Shown(path) && GameObject.Find(path).GetComponent<Button>().interactable, 30f), path);
		GameRun.Run("click " + path);
	}

	static void WaitServer()
	{
		// The answer is complete and no connection is open. The half second after that lets the
		// answer reach the UI.
		Assert.True(Engine.RunUntil(() => ScNetMgr.guNetMgr.GetIsServerComplete() && !ScNetMgr.guNetMgr.GetIsNowConnecting(), 30f));
		Engine.RunFor(0.5f);
	}

	static void WaitMessage(string key)
	{
		Assert.True(Engine.RunUntil(() => Shown(P + "Base_PopUp") && GameRun.Text(P + "Base_PopUp/tx_Message") == Msg(key), 30f), key);
	}

	// the popups of entering the town, each closed by its button as they come, until the sequence ends
	static void CloseTownPopUps()
	{
		// The entry popups are clicked as each one appears, inside one wait, so their order is not
		// fixed here. The wait ends when the town's sequence is over and no popup is open.
		Assert.True(Engine.RunUntil(() =>
		{
			foreach(string b in new string[]{ "Notice_PopUp/btn_Confirm", "Attendance_PopUp/btn_Confirm", "EventBanner_PopUp/btn_Confirm" })
			{
				GameObject go = GameObject.Find(P + b);
				if(go != null && go.GetComponent<Button>().interactable)
					GameRun.Run("click " + P + b);
			}
			return ScPopUpMenu.gPopUpMenu.isTownPopUpEnd && !ScPopUpMenu.gPopUpMenu.isPopUpOn;
		}, 30f));
	}

	// a new guest in the town, the entry popups closed
	static void ToTown()
	{
		GameRun.ToTown();
		CloseTownPopUps();
	}

	// a new account with this ID, in the town
	static void Join(string id)
	{
		GameRun.ToLogin();
		GameRun.Run("click " + Login + "LoginWindow/btn_join", "type " + Login + "JoinWindow/field_ID " + id, "click " + Login + "JoinWindow/btn_OK");
		GameRun.WaitTown();
		CloseTownPopUps();
	}

	// the account with this ID logs in on a new device
	static void LogIn(string id)
	{
		GameRun.ToLogin();
		GameRun.Run("type " + Login + "LoginWindow/field_ID " + id, "click " + Login + "LoginWindow/btn_login");
		GameRun.WaitTown();
	}

	static string NewID(string kind)
	{
		// Up to eight digits of the tick count, so that repeated runs rarely reuse an ID.
		return kind + System.Environment.TickCount64 % 100000000;
	}

	// the end of the menu tutorial as ScTutorial does it at its last step: nTutorial 3, told to the server (3210)
	static void EndTutorial()
	{
		ScUserData.gUserData.nTutorial = 3;
		ScTutorial.gTutorial.ExitTutorialStep();
		// Waits for 3210's answer, so the next step sees the tutorial ended on the server.
		WaitServer();
	}

	static bool Quit()
	{
		// Reads Engine's private static quit flag, which is set once the game quits.
		return (bool)typeof(Engine).GetField("quit", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
	}

	// ---- B: entering the town ----

	[Fact]
	public void EnteringTheTownShowsNoticeAttendanceAndLaterTheEventBanner()
	{
		GameRun.ToTown();
		Assert.True(Engine.RunUntil(() => Shown(P + "Notice_PopUp"), 10f));
		Assert.Equal("Welcome to the test server.", GameRun.Text(P + "Notice_PopUp/Notice/content/tx_Notice"));
		// Attendance waits until the notice is closed.
		Assert.False(Shown(P + "Attendance_PopUp"));
		GameRun.Run("click " + P + "Notice_PopUp/btn_Confirm");

		// the first login of the day: the stamp of day 1 and its reward
		Assert.True(Engine.RunUntil(() => Shown(P + "Attendance_PopUp/tx_Reward"), 10f));
		Assert.Equal(1, ScUserData.gUserData.nAttendanceNum);
		// "N0" adds thousands separators, so 1000 shows as "1,000".
		Assert.Equal(ScGData.gData.strRewardName[ScGData.gData.GetRewardArrNum(ScGData.gData.nAttendanceRewardID[0])] + " x"
			+ ScGData.gData.nAttendanceRewardAmount[0].ToString("N0"), GameRun.Text(P + "Attendance_PopUp/tx_Reward"));
		ClickWhen(P + "Attendance_PopUp/btn_Confirm");

		// in the tutorial the event banner waits
		Assert.True(Engine.RunUntil(() => ScPopUpMenu.gPopUpMenu.isTownPopUpEnd, 5f));
		// A new guest is still in the tutorial, so no banner shows.
		Assert.False(Shown(P + "EventBanner_PopUp"));

		// after the tutorial, on the next login of the day: the notice, no attendance, the event banner with the server's link
		string id = NewID("banner");
		Join(id);
		EndTutorial();
		// A second login on the same day gives no attendance.
		LogIn(id);
		ClickWhen(P + "Notice_PopUp/btn_Confirm");
		Assert.True(Engine.RunUntil(() => Shown(P + "EventBanner_PopUp"), 10f));
		Assert.False(Shown(P + "Attendance_PopUp"));
		GameRun.Run("click " + P + "EventBanner_PopUp/Event/Event0", "click " + P + "EventBanner_PopUp/btn_NotToday");
		// "Not today" saves today's day of the month in [2, 12].
		Assert.Equal(System.DateTime.Today.Day, ScClientSaveData.gSaveData.nClientSaveData[2, 12]);
		Assert.True(Engine.RunUntil(() => ScPopUpMenu.gPopUpMenu.isTownPopUpEnd, 5f));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ReviewAskedAtStage8AndRewardedByTheServer()
	{
		Join(NewID("review"));
		EndTutorial();
		// the town asks after every 8th stage (ScMainMenu state 2); cancelled, stage 8 asks no more
		ScUserData.gUserData.nStageNum = 8;
		ScPopUpMenu.gPopUpMenu.StartCoroutine(ScPopUpMenu.gPopUpMenu.SetReviewPopUp());
		ClickWhen(P + "Base_PopUp/ConfirmButton/btn_Confirm_Cancel");
		Assert.False(ScPopUpMenu.gPopUpMenu.CheckReviewPopUp());

		// stage 16: OK opens the store, then 3220 gives 50 shards
		ScUserData.gUserData.nStageNum = 16;
		// 16 is the next multiple of 8, so the review is asked again.
		Assert.True(ScPopUpMenu.gPopUpMenu.CheckReviewPopUp());
		ScPopUpMenu.gPopUpMenu.StartCoroutine(ScPopUpMenu.gPopUpMenu.SetReviewPopUp());
		ClickWhen(P + "Base_PopUp/ConfirmButton/btn_Confirm_Ok");
		Assert.True(Engine.RunUntil(() => ScUserData.gUserData.nReviewNum == 1, 10f));
		// 3220 adds 50 shards, so 100 + 50 = 150.
		Assert.True(Engine.RunUntil(() => GameRun.Text(Top + "ShardData/tx_Num") == "150", 10f));
		// Once rewarded, the review is not asked again.
		Assert.False(ScPopUpMenu.gPopUpMenu.CheckReviewPopUp());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TappedTownCharacterCheersThenIdles()
	{
		ToTown();
		ScTown town = ScTown.gTown;
		Assert.True(Engine.RunUntil(() => town.AniDetails[1].IsPlaying("Unit" + town.nModelNum[1] + "Idle"), 10f));
		GameRun.Run("touch Canvas Mgr/TownMenu/char1");
		Engine.Frame();
		// The tap selects character 1, which plays an animation other than idle.
		Assert.Equal(1, town.nSelectCharNum);
		Assert.True(town.AniDetails[1].IsPlaying(town.strNowAni));
		Assert.NotEqual("Unit" + town.nModelNum[1] + "Idle", town.strNowAni);
		Assert.True(Engine.RunUntil(() => town.AniDetails[1].IsPlaying("Unit" + town.nModelNum[1] + "Idle"), 10f));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void EscapeWaitsForTheTutorialThenGoesBackAndQuits()
	{
		ToTown();
		GameRun.Run("click " + T + "btn_FriendMgr", "key escape");
		Engine.RunFor(1f);
		// Escape is ignored in the tutorial, so the friend menu (depth 14) stays open.
		Assert.Equal(14, Depth());

		EndTutorial();
		GameRun.Run("key escape");
		// After the tutorial, Escape goes back to the town (depth 0).
		Assert.True(Engine.RunUntil(() => Depth() == 0 && Shown(T + "btn_FriendMgr"), 5f));

		// the help page closes first, then the quit popup comes; Esc closes it, its confirm quits
		GameRun.Run("click " + T + "btn_Help");
		Assert.Equal(ScGData.gData.strHelpURL, ScWebView.gScWebview.GetWebview().Url);
		GameRun.Run("key escape");
		Engine.RunFor(0.5f);
		Assert.Null(ScWebView.gScWebview.GetWebview());
		Assert.False(Shown(P + "Quit_PopUp"));
		// With nothing open, Escape brings the quit popup.
		GameRun.Run("key escape");
		Assert.True(Engine.RunUntil(() => Shown(P + "Quit_PopUp"), 5f));
		GameRun.Run("key escape");
		Engine.RunFor(0.5f);
		Assert.False(Shown(P + "Quit_PopUp"));
		GameRun.Run("key escape");
		ClickWhen(P + "Quit_PopUp/btn_Confirm");
		Assert.True(Quit());
		Assert.Empty(Engine.Errors);
	}

	// ---- C: the town's buttons ----

	[Fact]
	public void TownButtonsOpenTheirMenusAndPopUps()
	{
		ToTown();
		EndTutorial();
		// menus: the depth each one pushes; Esc (the first one closes the unit menu's deploy tip) comes back
		foreach(var (button, depth) in new (string, int)[]{ ("btn_UnitMenu", 1), ("btn_Dictionary", 18), ("btn_NormalQuest", 11), ("btn_Shop", 2),
			("btn_FriendMgr", 14), ("btn_Mail", 13), ("btn_Free", 2) })
		{
			GameRun.Run("click " + T + button);
			Assert.True(Engine.RunUntil(() => Depth() == depth, 10f), button);
			WaitServer();
			// Some menus take more than one Escape, so up to three are sent before the town is
			// checked.
			for(int i = 0; i < 3 && Depth() != 0; i++)
			{
				GameRun.Run("key escape");
				Engine.RunUntil(() => Depth() == 0, 2f);
			}
			// A single depth entry and the menu's button shown mean the town is back.
			Assert.True(Engine.RunUntil(() => ScGData.gData.MenuDepth.Count == 1 && Shown(T + button), 10f), button);
			WaitServer();
		}
		// popups: the one each shows; Esc closes it
		foreach(var (button, popUp) in new (string, string)[]{ ("btn_SelectBattle", "BattleSelect_PopUp2"), ("btn_Setting", "Option_PopUp"),
			("btn_Event", "EventBanner_PopUp"), ("btn_Tutorial", "Base_PopUp/TutorialButton"), ("btn_Recommend", "Input_PopUp"),
			("btn_Coupon", "Input_PopUp"), ("btn_Facebook", "Base_PopUp/EmptyButton") })
		{
			GameRun.Run("click " + T + button);
			Assert.True(Engine.RunUntil(() => Shown(P + popUp), 10f), button);
			GameRun.Run("key escape");
			// Escape closes the popup, and no other popup takes its place.
			Assert.True(Engine.RunUntil(() => !Shown(P + popUp) && !ScPopUpMenu.gPopUpMenu.isPopUpOn, 5f), button);
		}
		// the help page; no special event on this server: its button is hidden
		GameRun.Run("click " + T + "btn_Help");
		Assert.Equal(ScGData.gData.strHelpURL, ScWebView.gScWebview.GetWebview().Url);
		Assert.False(Shown(T + "btn_SpecialEvent"));
		Assert.Empty(Engine.Errors);
	}

	// ---- D: top bar, options, coupon, recommend, Facebook, language ----

	[Fact]
	public void TopBarShortcutsOpenTheShop()
	{
		ToTown();
		foreach(string b in new string[]{ "RedFlagsData/btn_FlagsShop", "GoldData/btn_GoldShop", "ShardData/btn_ShardShop" })
		{
			GameRun.Run("click " + Top + b);
			// Every shortcut opens the shop at depth 2, and Return goes back to 0.
			Assert.Equal(2, Depth());
			Assert.True(Shown("Canvas Mgr/ShopMenu/ShopMenu UI"));
			GameRun.Run("click " + Top + "btn_Return");
			Assert.Equal(0, Depth());
		}
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void OptionsSetSoundAndPushAndShowInfo()
	{
		ToTown();
		string o = P + "Option_PopUp/";
		GameRun.Run("click " + T + "btn_Setting", "click " + o + "SettingGroup/SoundBgm/btn_Off", "click " + o + "SettingGroup/SoundEff/btn_Off",
			"click " + o + "SettingGroup/PushAlarm/btn_Off");
		// Two of the Offs are saved as 0 in row 1, at columns 2 and 6.
		Assert.Equal(0, ScClientSaveData.gSaveData.nClientSaveData[1, 2]);
		Assert.Equal(0, ScClientSaveData.gSaveData.nClientSaveData[1, 6]);
		Assert.True(ScSound.guSound.Audio[0].mute);
		Assert.True(ScSound.guSound.Audio[1].mute);
		GameRun.Run("click " + o + "SettingGroup/SoundBgm/btn_On");
		// Turning BGM back on unmutes only Audio[0], and the effects stay muted.
		Assert.False(ScSound.guSound.Audio[0].mute);

		GameRun.Run("click " + o + "btn_Info");
		// Info replaces the setting group.
		Assert.False(Shown(o + "SettingGroup"));
		Assert.EndsWith("1.0.3", GameRun.Text(o + "InfoGroup/GameVersion/tx_Ver"));
		GameRun.Run("click " + o + "InfoGroup/btn_Credit");
		Assert.True(Shown(o + "Credit"));
		GameRun.Run("click " + o + "Credit/btn_Confirm", "click " + o + "InfoGroup/btn_Notice");
		Assert.True(Shown(P + "Notice_PopUp"));
		// The notice opens in place of the options.
		Assert.False(Shown(P + "Option_PopUp"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void CouponIsAnsweredWithTheServersMessage()
	{
		ToTown();
		GameRun.Run("click " + T + "btn_Coupon", "type " + P + "Input_PopUp/InputField WELCOME", "click " + P + "Input_PopUp/btn_Confirm");
		WaitMessage("tx_PopUp_Msg_CouponOk");
		// The coupon's reward arrives as mail, so the town shows the new mail mark.
		Assert.True(Shown(T + "btn_Mail/img_MailNew"));

		// used again, unknown, not letters: the message, then OK goes back to the input
		GameRun.Run("click " + P + "Base_PopUp/btn_Base_Ok", "click " + T + "btn_Coupon", "type " + P + "Input_PopUp/InputField WELCOME",
			"click " + P + "Input_PopUp/btn_Confirm");
		WaitMessage("tx_PopUp_Msg_AlreadyCoupon");
		GameRun.Run("click " + P + "Base_PopUp/btn_Base_Ok", "type " + P + "Input_PopUp/InputField NOSUCHCODE", "click " + P + "Input_PopUp/btn_Confirm");
		WaitMessage("tx_PopUp_Msg_WrongCoupon");
		GameRun.Run("click " + P + "Base_PopUp/btn_Base_Ok", "type " + P + "Input_PopUp/InputField ab-cd", "click " + P + "Input_PopUp/btn_Confirm");
		WaitMessage("tx_PopUp_Msg_NowAllowedText");
		GameRun.Run("click " + P + "Base_PopUp/btn_Base_Ok");
		// After each refusal, OK leaves the input open for another try.
		Assert.True(Shown(P + "Input_PopUp"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void RecommendCodeNamesTheInviterOnce()
	{
		string inviter = NewID("inviter");
		Join(inviter);
		// The name is kept before ToTown makes a new guest, whose own name is tried first.
		string name = ScUserData.gUserData.strUserName;
		ToTown();

		GameRun.Run("click " + T + "btn_Recommend");
		Assert.True(Engine.RunUntil(() => Shown(P + "Input_PopUp"), 10f));
		GameRun.Run("type " + P + "Input_PopUp/InputField " + ScUserData.gUserData.strUserName, "click " + P + "Input_PopUp/btn_Confirm");
		// A player's own name is refused.
		WaitMessage("tx_PopUp_Msg_CantMe");
		GameRun.Run("click " + P + "Base_PopUp/btn_Base_Ok");
		Assert.True(Engine.RunUntil(() => Shown(P + "Input_PopUp"), 10f));
		GameRun.Run("type " + P + "Input_PopUp/InputField nobody" + inviter, "click " + P + "Input_PopUp/btn_Confirm");
		WaitMessage("tx_PopUp_Msg_NotExistNickName");
		GameRun.Run("click " + P + "Base_PopUp/btn_Base_Ok");
		Assert.True(Engine.RunUntil(() => Shown(P + "Input_PopUp"), 10f));
		GameRun.Run("type " + P + "Input_PopUp/InputField " + name, "click " + P + "Input_PopUp/btn_Confirm");
		Assert.True(Engine.RunUntil(() => Shown(P + "Base_PopUp") && GameRun.Text(P + "Base_PopUp/tx_Message").Contains(name), 10f));
		// The reward arrives as mail.
		Assert.True(Shown(T + "btn_Mail/img_MailNew"));

		// a second time: only the count of the players this one recommended
		GameRun.Run("click " + P + "Base_PopUp/btn_Base_Ok", "click " + T + "btn_Recommend");
		Assert.True(Engine.RunUntil(() => Shown(P + "Recommended_PopUp"), 10f));
		// A second tap shows only the count, 0 of 10, because this guest recommended nobody.
		Assert.Contains("0 / 10", GameRun.Text(P + "Recommended_PopUp/tx_RecommendedCount"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FacebookShareIsRewardedOnceThenTheButtonOpensTheSite()
	{
		ToTown();
		GameRun.Run("click " + T + "btn_Facebook", "click " + P + "Base_PopUp/EmptyButton/btn_2");
		Assert.True(Engine.RunUntil(() => ScUserData.gUserData.nFacebookFeed == 1, 10f));
		// The share pays 10 shards, so 100 + 110.
		Assert.True(Engine.RunUntil(() => GameRun.Text(Top + "ShardData/tx_Num") == "110", 10f));
		GameRun.Run("click " + T + "btn_Facebook");
		// Once rewarded, the button opens the site without a popup.
		Assert.False(Shown(P + "Base_PopUp"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void LanguageChosenInOptionsIsSavedAndTheGameCloses()
	{
		ToTown();
		GameRun.Run("click " + T + "btn_Setting", "click " + P + "Option_PopUp/btn_Info", "click " + P + "Option_PopUp/InfoGroup/btn_Language");
		Assert.True(Shown(P + "Language_PopUp/List/English/btn_Select/img_Select"));
		GameRun.Run("click " + P + "Language_PopUp/List/Korean/btn_Select");
		Assert.Contains(Msg("Korean"), GameRun.Text(P + "Base_PopUp/tx_Message"));
		GameRun.Run("click " + P + "Base_PopUp/ConfirmButton/btn_Confirm_Ok");
		// The language is saved in [2, 13], the slot Send puts first, and Korean is saved as 0.
		Assert.Equal(0, ScClientSaveData.gSaveData.nClientSaveData[2, 13]);
		Assert.True(Quit());
		Assert.Empty(Engine.Errors);
	}

	// ---- J: friends and visits ----

	// the friend menu's tab of requests and recommendations, loaded
	static void OpenAddFriend()
	{
		GameRun.Run("click " + T + "btn_FriendMgr");
		WaitServer();
		GameRun.Run("click " + F + "btn_AddFriend");
		WaitServer();
	}

	// the player of this name, found by the search field: the first row of the recommendations
	static void Search(string name)
	{
		GameRun.Run("type " + F + "AddFriend/InputField " + name);
		WaitServer();
		// The search shows the match as the first recommendation row.
		Assert.Equal(name, GameRun.Text(F + "AddFriend/RecommendListScroll/Contents/pfFriendRecommend(Clone)/tx_Name"));
	}

	[Fact]
	public void FriendRequestSentShowsAndTheOthersAcceptanceMakesFriends()
	{
		string idB = NewID("friendb");
		Join(idB);
		string nameB = ScUserData.gUserData.strUserName;
		string idA = NewID("frienda");
		Join(idA);
		string nameA = ScUserData.gUserData.strUserName;

		OpenAddFriend();
		Search(nameB);
		GameRun.Run("click " + F + "AddFriend/RecommendListScroll/Contents/pfFriendRecommend(Clone)/btn_AddFriend");
		WaitServer();
		GameRun.Run("click " + F + "AddFriend/btn_WaitingRequest");
		// One request sent, of 30 allowed.
		Assert.Equal("1/30", GameRun.Text(F + "AddFriend/tx_RequestNum"));
		Assert.Equal(nameB, GameRun.Text(F + "AddFriend/WaitingRequestListScroll/Contents/pfFriendWaitingRequest(Clone)/tx_Name"));

		// B: the new mark on the friends button, the request, accepted
		LogIn(idB);
		CloseTownPopUps();
		Assert.True(Shown(T + "btn_FriendMgr/img_FriendNew"));
		OpenAddFriend();
		// Rows of received requests are named by their index, and friend rows by the friend's ID.
		Assert.Equal(nameA, GameRun.Text(F + "AddFriend/WaitingAcceptedListScroll/Contents/0/tx_Name"));
		GameRun.Run("click " + F + "AddFriend/WaitingAcceptedListScroll/Contents/0/btn_Accept");
		WaitServer();
		GameRun.Run("click " + F + "btn_NowFriend");
		Assert.Equal("1/30", GameRun.Text(F + "NowFriend/tx_FriendNum"));
		Assert.Equal(nameA, GameRun.Text(F + "NowFriend/FriendMainListScroll/Contents/" + idA + "/tx_Name"));

		// A: B in the friend list
		LogIn(idA);
		CloseTownPopUps();
		GameRun.Run("click " + T + "btn_FriendMgr");
		WaitServer();
		Assert.Equal("1/30", GameRun.Text(F + "NowFriend/tx_FriendNum"));
		Assert.Equal(nameB, GameRun.Text(F + "NowFriend/FriendMainListScroll/Contents/" + idB + "/tx_Name"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void RequestCancelledOrRefusedIsGoneOnBothSides()
	{
		string idB = NewID("refuseb");
		Join(idB);
		string nameB = ScUserData.gUserData.strUserName;
		// From here the sender is a new guest, not B.
		ToTown();
		const string add = F + "AddFriend/RecommendListScroll/Contents/pfFriendRecommend(Clone)/btn_AddFriend";

		// cancelled by the sender: gone from the server's list too
		OpenAddFriend();
		Search(nameB);
		GameRun.Run("click " + add);
		WaitServer();
		GameRun.Run("click " + F + "AddFriend/btn_WaitingRequest", "click " + F + "AddFriend/WaitingRequestListScroll/Contents/pfFriendWaitingRequest(Clone)/btn_Cancel");
		WaitServer();
		// The cancel empties the list at once.
		Assert.Equal("0/30", GameRun.Text(F + "AddFriend/tx_RequestNum"));
		GameRun.Run("click " + Top + "btn_Return");
		OpenAddFriend();
		GameRun.Run("click " + F + "AddFriend/btn_WaitingRequest");
		// Reopening reloads the list from the server, which no longer holds the request.
		Assert.Equal("0/30", GameRun.Text(F + "AddFriend/tx_RequestNum"));

		// sent again, refused by the other (the prefab names the button "btn_Refusal ")
		Search(nameB);
		GameRun.Run("click " + add);
		WaitServer();
		LogIn(idB);
		CloseTownPopUps();
		OpenAddFriend();
		Assert.Equal("1/30", GameRun.Text(F + "AddFriend/tx_AcceptedNum"));
		GameRun.Run("click " + F + "AddFriend/WaitingAcceptedListScroll/Contents/0/btn_Refusal");
		WaitServer();
		Assert.Equal("0/30", GameRun.Text(F + "AddFriend/tx_AcceptedNum"));
		LogIn(idB);
		CloseTownPopUps();
		OpenAddFriend();
		// A fresh login still shows the refusal.
		Assert.Equal("0/30", GameRun.Text(F + "AddFriend/tx_AcceptedNum"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FriendGetsAPresentThenIsRemoved()
	{
		ToTown();
		// the server's own players accept at once
		OpenAddFriend();
		Search("Hunter");
		GameRun.Run("click " + F + "AddFriend/RecommendListScroll/Contents/pfFriendRecommend(Clone)/btn_AddFriend");
		WaitServer();
		GameRun.Run("click " + Top + "btn_Return");
		GameRun.Run("click " + T + "btn_FriendMgr");
		WaitServer();
		Assert.Equal("1/30", GameRun.Text(F + "NowFriend/tx_FriendNum"));
		string row = F + "NowFriend/FriendMainListScroll/Contents/" + ScFriendMenu.gFriendMenu.strFriendID[0] + "/";
		Assert.Equal("Hunter", GameRun.Text(row + "tx_Name"));
		// The second gift button shows only after a gift is sent.
		Assert.False(Shown(row + "btn_Gift2"));

		GameRun.Run("click " + row + "btn_Gift1");
		WaitServer();
		// A gift starts a 24-hour wait.
		Assert.Equal("24" + Msg("tx_Time_Hour"), GameRun.Text(row + "btn_Gift2/tx_Gift"));

		GameRun.Run("click " + row + "btn_Remove");
		Assert.Contains("Hunter", GameRun.Text(P + "Base_PopUp/tx_Message"));
		GameRun.Run("click " + P + "Base_PopUp/ConfirmButton/btn_Confirm_Ok");
		WaitServer();
		// The removed friend's row is gone.
		Assert.False(Shown(row));
		Assert.Equal("0/30", GameRun.Text(F + "NowFriend/tx_FriendNum"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void VisitShowsTheOtherPlayersTownAndUnits()
	{
		ToTown();
		OpenAddFriend();
		Search("Hunter");
		GameRun.Run("click " + F + "AddFriend/RecommendListScroll/Contents/pfFriendRecommend(Clone)/btn_Visit");
		// A visit opens at depth 15, its unit list at 16, and two Returns go back to the friend
		// menu at 14.
		Assert.True(Engine.RunUntil(() => Depth() == 15, 10f));
		const string v = "Canvas Mgr/VisitTownMenu/";
		Assert.Equal("Hunter", GameRun.Text(v + "VisitTownMenu UI/img_BG5/tx_UserName"));
		Assert.True(Shown(v + "char0"));
		Assert.True(Shown(v + "VisitTownMenu UI/btn_AddFriend"));

		// the unit list: a card for each of the other's units; a card shows that unit
		GameRun.Run("click " + v + "VisitTownMenu UI/btn_UnitMenu");
		Assert.Equal(16, Depth());
		ScVisitMenu visit = ScVisitMenu.gVisitMenu;
		Assert.True(visit.nNowAllUnitNum > 0);
		Transform cards = GameObject.Find("Canvas Mgr/VisitUnitMenu/VisitUnitMenu UI/UnitListScroll/Contents").transform;
		// One card for each unit the other player has.
		Assert.Equal(visit.nNowAllUnitNum, cards.childCount);
		// The cards are named "P" + the unit's seq.
		GameRun.Run("click Canvas Mgr/VisitUnitMenu/VisitUnitMenu UI/UnitListScroll/Contents/P" + visit.nUnitSeq[0]);
		Assert.True(Engine.RunUntil(() => Shown("Canvas Mgr/VisitUnitMenu/VisitUnitMenu UI/UnitInfo"), 10f));
		Assert.Contains(ScGData.gData.strUnitName[visit.nArrNum[0]], GameRun.Text("Canvas Mgr/VisitUnitMenu/VisitUnitMenu UI/UnitInfo/BaseUnitInfo/tx_Name"));

		GameRun.Run("click " + Top + "btn_Return", "click " + Top + "btn_Return");
		Assert.Equal(14, Depth());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FriendBattleStartsTheBattleScene()
	{
		ToTown();
		OpenAddFriend();
		Search("Hunter");
		GameRun.Run("click " + F + "AddFriend/RecommendListScroll/Contents/pfFriendRecommend(Clone)/btn_AddFriend");
		WaitServer();
		GameRun.Run("click " + Top + "btn_Return", "click " + T + "btn_FriendMgr");
		WaitServer();
		string id = ScFriendMenu.gFriendMenu.strFriendID[0];
		GameRun.Run("click " + F + "NowFriend/FriendMainListScroll/Contents/" + id + "/btn_Battle");
		// Battle type 3 is the friend battle, and the friend's ID is kept for the battle scene.
		Assert.Equal(3, ScGData.gData.nBattleType);
		Assert.Equal(id, ScGData.gData.strFriendID);
		Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "SnEmptyLoading", 10f));
		Assert.Empty(Engine.Errors);
	}

	// ---- K: dictionary ----

	[Fact]
	public void DictionaryListsTheUnitsOfTheTable()
	{
		ToTown();
		GameRun.Run("click " + T + "btn_Dictionary");
		Assert.Equal(18, Depth());
		const string d = "Canvas Mgr/DictionaryMenu/DictionaryMenu UI/";
		ScGData g = ScGData.gData;
		// each list: the listed units of its group (heroes below ID 30000) and type
		foreach(var (tab, group, type, list) in new (string, int, int, string)[]{ ("btn_Def", 0, 0, "HeroUnitScroll/DefHeroContent"),
			("btn_Att", 0, 1, "HeroUnitScroll/AttHeroContent"), ("btn_Sup", 0, 2, "HeroUnitScroll/SupHeroContent"),
			("btn_Soldiers", 1, 2, "SoldierUnitScroll/DefSoldierContent"), ("btn_Att", 1, 1, "SoldierUnitScroll/AttSoldierContent") })
		{
			GameRun.Run("click " + d + "UnitCardList/" + tab);
			int n = 0;
			for(int i = 0; i < g.nMaxBaseUnitNum; i++)
				if(g.nDictionary[i] != 0 && (g.nID[i] < 30000 ? 0 : 1) == group && g.nType[i] == (group == 1 && type == 2 ? 0 : type))
					n++;
			Assert.True(Shown(d + "UnitCardList/" + list), list);
			Assert.Equal(n, GameObject.Find(d + "UnitCardList/" + list).transform.childCount);
		}

		// a card shows its unit; the grade buttons step through the family
		int first = -1;
		// The first listed defence hero whose ID + 1 is also in the table, so PlusGrade has a
		// grade to step to. For example, ID 20010 steps to 20011.
		for(int i = 0; i < g.nMaxBaseUnitNum && first < 0; i++)
			if(g.nDictionary[i] != 0 && g.nID[i] < 30000 && g.nType[i] == 0 && g.GetUnitArrNum(g.nID[i] + 1) >= 0)
				first = i;
		// Dictionary cards are named "P" + the unit's row number.
		GameRun.Run("click " + d + "UnitCardList/btn_Heroes", "click " + d + "UnitCardList/btn_Def", "click " + d + "UnitCardList/HeroUnitScroll/DefHeroContent/P" + g.nArrNum[first]);
		Assert.Equal(g.strUnitName[first] + "\n" + g.strUnitTitle[first], GameRun.Text(d + "CharImgInfo/tx_UnitName"));
		GameRun.Run("click " + d + "CharImgInfo/btn_PlusGrade");
		int next = g.GetUnitArrNum(g.nID[first] + 1);
		Assert.Equal(g.strUnitName[next] + "\n" + g.strUnitTitle[next], GameRun.Text(d + "CharImgInfo/tx_UnitName"));
		Assert.Empty(Engine.Errors);
	}
}

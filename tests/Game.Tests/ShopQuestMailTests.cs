using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

// The town's shop, quests and mail, as a player clicks them, against the server stand-in.
public class ShopQuestMailTests
{
	const string Town = "Canvas Mgr/TownMenu/TownMenu UI/";
	const string Shop = "Canvas Mgr/ShopMenu/ShopMenu UI/";
	const string List = Shop + "ScrollList/";
	const string PopUp = "PopUpMenu/PopUpMenu UI/";
	const string Top = "Canvas Mgr/TopMenu/TopMenu UI/";
	const string Quest = "Canvas Mgr/NormalQuestMenu/NormalQuestMenu UI/";
	const string Period = "Canvas Mgr/PeriodQuestMenu/PeriodQuestMenu UI/";
	const string Mail = "Canvas Mgr/MailMenu/MailMenu UI/";

	// a new guest in the town, the start's notice and attendance popups closed
	static void ToTown()
	{
		GameRun.ToTown();
		GameRun.Run("click " + PopUp + "Notice_PopUp/btn_Confirm", "wait 1", "click " + PopUp + "Attendance_PopUp/btn_Confirm", "wait 1");
	}

	static string Shards() { return GameRun.Text(Top + "ShardData/tx_Num"); }
	static string Gold() { return GameRun.Text(Top + "GoldData/tx_Num"); }

	static int NetCall()
	{
		// Reads the private _nNetCallNum by reflection, which holds the code of the last call,
		// such as 6300 or 6400. Renaming that field breaks every test that uses it.
		return (int)typeof(ScNetMgr).GetField("_nNetCallNum", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ScNetMgr.guNetMgr);
	}

	static bool Shown(string path) { return GameObject.Find(path) != null; }

	// a call as another job (or the player's other device) sends it: "lang=0=0=0=seq=ID=" + fields
	static void Send(int call, string fields)
	{
		// The first header field is the saved language in [2, 13]. Every field, the last included,
		// ends with "=", so fields is passed as, for example, "0=1=".
		ScNetMgr.guNetMgr.SetNetCallData(ScClientSaveData.gSaveData.nClientSaveData[2, 13] + "=0=0=0=" + ScGData.gData.strUserSeq + "=" + ScGData.gData.strUserID + "=" + fields, true, call);
		ScNetMgr.guNetMgr.StartCoroutine("NetSendData");
		// Waits for the answer, so that the next Send does not start while this one is open.
		Assert.True(Engine.RunUntil(() => ScNetMgr.guNetMgr.GetIsServerComplete(), 10f));
	}

	// the rows of a list, as the player sees them: active, in their order
	static System.Collections.Generic.List<Transform> Rows(string contents)
	{
		var rows = new System.Collections.Generic.List<Transform>();
		Transform t = GameObject.Find(contents).transform;
		for(int i = 0; i < t.childCount; i++)
			if(t.GetChild(i).gameObject.activeSelf) rows.Add(t.GetChild(i));
		return rows;
	}

	// clicks a row's button as the console clicks one (the rows share a name, so no path tells them apart)
	static void Click(Transform row, string button)
	{
		Button b = row.FindChild(button).GetComponent<Button>();
		// The same checks a console click makes. The row's name in the message tells which row
		// failed.
		Assert.True(b.gameObject.activeInHierarchy && b.enabled && b.interactable, button + " of " + row.FindChild("tx_Name").GetComponent<Text>().text);
		b.onClick.Invoke();
		// One frame lets the click's handlers take effect.
		Engine.Frame();
	}

	// ---- shop ----

	[Fact]
	public void ShopOpensOnShardsAndTabsSwitchTheList()
	{
		ToTown();
		GameRun.Run("click " + Town + "btn_Shop");
		// The shop opens on the cash sale tab, not the random pull tab.
		Assert.True(Shown(List + "List_CashSale") && !Shown(List + "List_RandomPull"));
		GameRun.Run("click " + Shop + "btn_Tap_RedFlags");
		Assert.True(Shown(List + "List_RedFlags") && !Shown(List + "List_CashSale"));
		Assert.Equal("Red Flags", GameRun.Text(List + "List_RedFlags/ii3/tx_ItemName"));

		GameRun.Run("click " + Top + "btn_Return", "click " + Town + "btn_Free");
		Assert.True(Shown(List + "List_Free") && !Shown(List + "List_RedFlags"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void BuyingFlagsWithShardsCostsThePriceAndAddsThem()
	{
		ToTown();
		GameRun.Run("click " + Town + "btn_Shop", "click " + Shop + "btn_Tap_RedFlags", "click " + List + "List_RedFlags/ii3/btn_Buy");
		// The flags cost 10 shards.
		Assert.Equal("10", GameRun.Text(PopUp + "ShopBuy_PopUp/tx_Price"));
		GameRun.Run("click " + PopUp + "ShopBuy_PopUp/btn_Ok", "wait 2");
		// 100 - 10 = 90 shards.
		Assert.Equal("90", Shards());
		// 5 flags are added, so the guest started with 8, and 8 + 5 = 13.
		Assert.Equal("13", GameRun.Text(Top + "RedFlagsData/tx_Num"));
		Assert.Equal("x5", GameRun.Text(PopUp + "Base_PopUp/RewardItem/tx_RewardAmount"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void UnitCardGivesTheUnitTheServerDrew()
	{
		ToTown();
		int units = ScUserData.gUserData.nNowAllUnitNum;
		GameRun.Run("click " + Town + "btn_Shop", "click " + Shop + "btn_Tap_RandomPull", "click " + List + "List_RandomPull/ii0/btn_Buy",
			"click " + PopUp + "ShopBuy_PopUp/btn_Ok");
		Assert.True(Engine.RunUntil(() => Shown(PopUp + "UnitGacha_PopUp/NameRibbon"), 10f));
		// One unit card costs 30 shards, so 100 - 30 = 70.
		Assert.Equal("70", Shards());
		Assert.Equal(units + 1, ScUserData.gUserData.nNowAllUnitNum);
		// The new unit is appended, so it sits at the old count's index.
		int id = ScUserData.gUserData.nID[units];
		// Result field 5 holds the drawn unit's ID.
		Assert.Equal(int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[5]), id);
		Assert.Equal(ScGData.gData.strUnitName[ScGData.gData.GetUnitArrNum(id)], GameRun.Text(PopUp + "UnitGacha_PopUp/NameRibbon/tx_Name1"));

		// the card is in the unit list once the gacha is closed
		GameRun.Run("click " + PopUp + "UnitGacha_PopUp/btn_Confirm", "wait 1");
		// Unit list cards are named "P" + the unit's seq.
		Assert.Equal("P" + ScUserData.gUserData.nUnitSeq[units], ScUnitListMenu.gUnitListMenu.objUnitListCard[units].name);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void EquipmentBoxGivesAnItemForGold()
	{
		ToTown();
		int items = ScUserData.gUserData.nNowAllItemNum;
		GameRun.Run("click " + Town + "btn_Shop", "click " + Shop + "btn_Tap_RandomPull", "click " + List + "List_RandomPull/ii2/btn_Buy",
			"click " + PopUp + "ShopBuy_PopUp/btn_Ok", "wait 2");
		// The box costs 5,000 of the guest's 10,000 gold.
		Assert.Equal("5,000", Gold());
		Assert.Equal(items + 1, ScUserData.gUserData.nNowAllItemNum);
		int id = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[5]);
		Assert.Contains(ScGData.gData.strItemName[ScGData.gData.GetItemArrNum(id)], GameRun.Text(PopUp + "Base_PopUp/ItemInfo/tx_ItemName"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FreePickGivesAUnitAndWaitsADayThatAPushNotifies()
	{
		ToTown();
		int units = ScUserData.gUserData.nNowAllUnitNum;
		GameRun.Run("click " + Town + "btn_Free", "click " + List + "List_Free/ii13/btn_Watch", "click " + PopUp + "ShopBuy_PopUp/btn_Ok");
		Assert.True(Engine.RunUntil(() => Shown(PopUp + "UnitGacha_PopUp/NameRibbon"), 10f));
		Assert.Equal(units + 1, ScUserData.gUserData.nNowAllUnitNum);
		// The free pick costs nothing, so the shards stay at 100.
		Assert.Equal("100", Shards());
		// The pick restarts its one-day wait at once, so the timer shows 23 h and the button
		// refuses taps.
		Assert.StartsWith("23 h", GameRun.Text(List + "List_Free/ii13/btn_Watch/tx_Timer"));
		Assert.StartsWith("not interactable", Engine.Command("click " + List + "List_Free/ii13/btn_Watch"));

		// in the background with the push alarm on (as installed) the pick is notified; back, the time away is off the wait
		int left = ScShopMenu.gShopMenu.nFreePickSeconds.Max();
		// The push text is printed to the console, so it is captured here. The console is restored
		// even on failure.
		TextWriter console = System.Console.Out;
		StringWriter printed = new StringWriter();
		System.Console.SetOut(printed);
		try { GameRun.Run("pause 2"); }
		finally { System.Console.SetOut(console); }
		Assert.Contains(ScLoadLanguage.gLoadLanguage.getString("tx_TimeToPick"), printed.ToString());
		// The 2 s spent in the background come off the longest wait.
		Assert.True(ScShopMenu.gShopMenu.nFreePickSeconds.Max() <= left - 2);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void WatchingAnAdGivesItsRewardOncePerHour()
	{
		ToTown();
		GameRun.Run("click " + Town + "btn_Free", "click " + List + "List_Free/ii10/btn_Watch");
		Assert.Equal(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_BuyShopAd"), GameRun.Text(PopUp + "ShopBuy_PopUp/tx_PopUp_Msg_BuyShop"));
		GameRun.Run("click " + PopUp + "ShopBuy_PopUp/btn_Ok", "wait 2");
		// 6400 is the ad reward call.
		Assert.Equal(6400, NetCall());
		// The ad pays 1,000 gold, so 10,000 + 1,000 = 11,000.
		Assert.Equal("11,000", Gold());
		Assert.Equal("x1,000", GameRun.Text(PopUp + "Base_PopUp/RewardItem/tx_RewardAmount"));
		// The ad waits an hour from the watch, so the timer shows 59 min.
		Assert.StartsWith("59 min", GameRun.Text(List + "List_Free/ii10/btn_Watch/tx_Timer"));
		Assert.StartsWith("not interactable", Engine.Command("click " + List + "List_Free/ii10/btn_Watch"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PaidShardsArriveDoubledTheFirstTimeAndBuyTenCards()
	{
		ToTown();
		int units = ScUserData.gUserData.nNowAllUnitNum;
		GameRun.Run("click " + Town + "btn_Shop");
		try
		{
			// The store pays only inside this try. The finally turns paying off again, so a
			// failure cannot leave later tests buying for real.
			UnityPurchasing.SetTestPaid(true);
			GameRun.Run("click " + List + "List_CashSale/ii9/btn_Buy", "wait 2");
		}
		finally { UnityPurchasing.SetTestPaid(false); }
		// 6300 is the receipt call.
		Assert.Equal(6300, NetCall());
		// The first purchase doubles, so 100 + 660 = 760.
		Assert.Equal("760", Shards());
		Assert.Equal("x660", GameRun.Text(PopUp + "Base_PopUp/RewardItem/tx_RewardAmount"));
		Assert.Equal(1, ScUserData.gUserData.nPayingUser);
		// After the first purchase, the double mark is gone from the item.
		Assert.False(Shown(List + "List_CashSale/ii9/img_Double"));

		GameRun.Run("click " + PopUp + "Base_PopUp/btn_Base_Ok", "click " + Shop + "btn_Tap_RandomPull", "click " + List + "List_RandomPull/ii1/btn_Buy",
			"click " + PopUp + "ShopBuy_PopUp/btn_Ok");
		Assert.True(Engine.RunUntil(() => Shown(PopUp + "UnitGacha_PopUp/MultiGachaResult/pfUnitListCard9"), 10f));
		// Ten cards cost 270 shards, so 760 - 270 = 490.
		Assert.Equal("490", Shards());
		// The ten units are appended, so the tenth sits at index units + 9 and is shown on card 9.
		Assert.Equal(units + 10, ScUserData.gUserData.nNowAllUnitNum);
		Assert.Equal(ScGData.gData.strUnitName[ScGData.gData.GetUnitArrNum(ScUserData.gUserData.nID[units + 9])],
			GameRun.Text(PopUp + "UnitGacha_PopUp/MultiGachaResult/pfUnitListCard9/tx_Name"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PaidPackageArrivesInTheMailboxAndAllShardMailIsReceivedAtOnce()
	{
		ToTown();
		GameRun.Run("click " + Town + "btn_Shop", "click " + Shop + "btn_Tap_Package");
		try
		{
			UnityPurchasing.SetTestPaid(true);
			GameRun.Run("click " + List + "List_Package/ii15/btn_Buy", "wait 2");
		}
		finally { UnityPurchasing.SetTestPaid(false); }
		// A package shows its message in place of an amount.
		Assert.Equal(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_BuyShopPackage"), GameRun.Text(PopUp + "Base_PopUp/RewardItem/tx_RewardAmount"));
		// The package's shards go to the mail, so the count stays 100 until it is received.
		Assert.Equal("100", Shards());

		// the join gift (50) and the package, doubled as the first purchase (200)
		GameRun.Run("click " + PopUp + "Base_PopUp/btn_Base_Ok", "click " + Top + "btn_Return", "click " + Town + "btn_Mail", "wait 2", "click " + Mail + "btn_Tab_Shard");
		Assert.Equal(2, Rows(Mail + "MailListScroll/Contents").Count);
		GameRun.Run("click " + Mail + "btn_AllReceive", "wait 2");
		// 100 + 50 + 200 = 350, and the shared popup shows the 250 received.
		Assert.Equal("350", Shards());
		Assert.Equal("x250", GameRun.Text(PopUp + "Base_PopUp/RewardItem/tx_RewardAmount"));
		// Both mails are received, so none is left.
		Assert.Empty(Rows(Mail + "MailListScroll/Contents"));
		Assert.Empty(Engine.Errors);
	}

	// ---- quests ----

	[Fact]
	public void ClaimingAQuestGivesItsRewardAndShowsTheNextStep()
	{
		ToTown();
		GameRun.Run("click " + Town + "btn_NormalQuest", "wait 2");
		Transform done = Rows(Quest + "QuestListScroll/Contents")[0];
		// The first row is a finished step, ready to claim.
		Assert.Equal("Regular I", done.FindChild("tx_Name").GetComponent<Text>().text);
		Click(done, "btn_Attain");
		Engine.RunFor(2f);
		Assert.Equal("11,000", Gold());
		Assert.Equal("x1,000", GameRun.Text(PopUp + "Base_PopUp/RewardItem/tx_RewardAmount"));
		// The same row object now shows the next step, with no claim button.
		Assert.Equal("Regular II", done.FindChild("tx_Name").GetComponent<Text>().text);
		Assert.False(done.FindChild("btn_Attain").gameObject.activeSelf);

		// the server lists the next step, not yet done
		GameRun.Run("click " + PopUp + "Base_PopUp/btn_Base_Ok", "click " + Top + "btn_Return", "click " + Town + "btn_NormalQuest", "wait 2");
		Assert.Contains(Rows(Quest + "QuestListScroll/Contents"), r => r.FindChild("tx_Name").GetComponent<Text>().text == "Regular II"
			&& r.FindChild("img_BG_Guage3/tx_Now").GetComponent<Text>().text == "1");
		Assert.DoesNotContain(Rows(Quest + "QuestListScroll/Contents"), r => r.FindChild("btn_Attain").gameObject.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void DailyQuestsClaimedAllGiveTheDailyUnitCard()
	{
		ToTown();
		GameRun.Run("click " + Town + "btn_NormalQuest", "wait 2", "click " + Quest + "btn_DailyQuest", "wait 1");
		// With nothing claimed yet, the all-claim button refuses taps.
		Assert.StartsWith("not interactable", Engine.Command("click " + Period + "AllPeriodQuestAttain/AllAttain/btn_Attain"));
		GameRun.Run("click " + Top + "btn_Return");

		// today's other daily quests, done by the calls their jobs send: 3 missions won, a power-up, an arena fight,
		// a gift to a friend (one of the server's players, who accept at once), a labyrinth floor
		for(int i = 0; i < 3; i++) Send(4200, "0=1=3=0=");
		// A power-up takes two unit seqs, here those of the first and the fifth unit.
		Send(1200, ScUserData.gUserData.nUnitSeq[0] + "=" + ScUserData.gUserData.nUnitSeq[4] + "=");
		Send(5011, "0=1=0=");
		Send(10200, "1001=");
		Send(10204, "1001=");
		Send(3302, "0=1=");

		GameRun.Run("click " + Town + "btn_NormalQuest", "wait 2", "click " + Quest + "btn_DailyQuest", "wait 1");
		// Six claims bring the day to 100 %. Each pass finds a row anew because claiming changes
		// the list.
		for(int claimed = 0; claimed < 6; claimed++)
		{
			Transform row = Rows(Period + "QuestListScroll/Contents").Find(r => r.FindChild("btn_Attain").gameObject.activeSelf && r.FindChild("btn_Attain").GetComponent<Button>().enabled);
			Assert.NotNull(row);
			Click(row, "btn_Attain");
			Engine.RunFor(2f);
			GameRun.Run("click " + PopUp + "Base_PopUp/btn_Base_Ok");
		}
		Assert.Equal("100", GameRun.Text(Period + "AllPeriodQuestAttain/AllAttain/img_BG_Guage3/tx_CompleteRate"));

		int units = ScUserData.gUserData.nNowAllUnitNum;
		GameRun.Run("click " + Period + "AllPeriodQuestAttain/AllAttain/btn_Attain");
		Assert.True(Engine.RunUntil(() => Shown(PopUp + "UnitGacha_PopUp/NameRibbon"), 10f));
		// 8201 is the all-claim call.
		Assert.Equal(8201, NetCall());
		Assert.Equal(units + 1, ScUserData.gUserData.nNowAllUnitNum);
		Assert.Equal(ScGData.gData.strUnitName[ScGData.gData.GetUnitArrNum(ScUserData.gUserData.nID[units])], GameRun.Text(PopUp + "UnitGacha_PopUp/NameRibbon/tx_Name1"));
		// The daily card is given only once.
		Assert.StartsWith("not interactable", Engine.Command("click " + Period + "AllPeriodQuestAttain/AllAttain/btn_Attain"));
		Assert.Empty(Engine.Errors);
	}

	// ---- mail ----

	[Fact]
	public void ReceivedMailIsGoneAndItsRewardAdded()
	{
		ToTown();
		GameRun.Run("click " + Town + "btn_Mail", "wait 2", "click " + Mail + "btn_Tab_Shard");
		Transform mail = Rows(Mail + "MailListScroll/Contents")[0];
		// The join gift is a 50-shard mail.
		Assert.Contains("50", mail.FindChild("tx_MailMain").GetComponent<Text>().text);
		Click(mail, "btn_MailReceive");
		Engine.RunFor(2f);
		// 100 + 50 = 150 shards.
		Assert.Equal("150", Shards());
		Assert.Equal("x50", GameRun.Text(PopUp + "Base_PopUp/RewardItem/tx_RewardAmount"));
		Assert.Empty(Rows(Mail + "MailListScroll/Contents"));
		// With no shard mail left, the tab's new mark is hidden.
		Assert.False(Shown(Mail + "btn_Tab_Shard/img_ShardNew"));

		// the server's list no longer holds it
		GameRun.Run("click " + PopUp + "Base_PopUp/btn_Base_Ok", "click " + Top + "btn_Return", "click " + Town + "btn_Mail", "wait 2", "click " + Mail + "btn_Tab_Shard");
		Assert.Empty(Rows(Mail + "MailListScroll/Contents"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MailReceivedAloneOnTheLastPageShowsThePageBefore()
	{
		ToTown();
		GameRun.Run("click " + Town + "btn_Shop", "click " + Shop + "btn_Tap_Package");
		try
		{
			UnityPurchasing.SetTestPaid(true);
			for(int i = 0; i < 10; i++)
				GameRun.Run("click " + List + "List_Package/ii15/btn_Buy", "wait 2", "click " + PopUp + "Base_PopUp/btn_Base_Ok");
		}
		finally { UnityPurchasing.SetTestPaid(false); }

		// the join gift and 10 packages' shards: 11, the last alone on page 2
		GameRun.Run("click " + Top + "btn_Return", "click " + Town + "btn_Mail", "wait 2", "click " + Mail + "btn_Tab_Shard", "click " + Mail + "PageControl/btn_Right");
		Assert.Equal("2", GameRun.Text(Mail + "PageControl/tx_NowPage"));
		Click(Rows(Mail + "MailListScroll/Contents")[0], "btn_MailReceive");
		Engine.RunFor(2f);
		Assert.Equal(10, Rows(Mail + "MailListScroll/Contents").Count);
		// The 10 mails left fit on one page, so the page control is hidden.
		Assert.False(Shown(Mail + "PageControl"));
		Assert.Empty(Engine.Errors);
	}

	// ---- rules the jobs rest on ----

	[Fact]
	public void NotEnoughShardsShowsTheMessageAndBuysNothing()
	{
		ToTown();
		GameRun.Run("click " + Town + "btn_Shop", "click " + Shop + "btn_Tap_RandomPull", "click " + List + "List_RandomPull/ii1/btn_Buy", "wait 1");
		Assert.Equal(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_NotEnoughShard"), GameRun.Text(PopUp + "Base_PopUp/tx_Message"));
		Assert.False(Shown(PopUp + "ShopBuy_PopUp"));
		// No buy call is sent, so the last call is not 6200.
		Assert.NotEqual(6200, NetCall());
		Assert.Equal("100", Shards());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void UnpaidStoreSendsNoReceiptAndGivesNothing()
	{
		ToTown();
		GameRun.Run("click " + Town + "btn_Shop", "click " + List + "List_CashSale/ii8/btn_Buy", "wait 2");
		// Without SetTestPaid the store does not pay, so no receipt (6300) is sent and nothing is
		// given.
		Assert.NotEqual(6300, NetCall());
		Assert.Equal("100", Shards());
		Assert.Equal(0, ScUserData.gUserData.nPayingUser);
		// The first-purchase double mark stays.
		Assert.True(Shown(List + "List_CashSale/ii8/img_Double"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MailTakenOnAnotherDeviceIsNotGivenTwice()
	{
		ToTown();
		GameRun.Run("click " + Town + "btn_Mail", "wait 2", "click " + Mail + "btn_Tab_Shard");
		Transform mail = Rows(Mail + "MailListScroll/Contents")[0];
		// Receives the listed mail by its seq, as another device would, while this device still
		// shows it.
		Send(9200, "0=" + ScMailMenu.gMailMenu.nMailSeq[3, 0] + "=");
		// The other device's answer carries 150 shards.
		Assert.Equal("150", ScNetMgr.guNetMgr.GetNetResultDataStr()[1]);

		// this device still lists it: receiving it is refused, the list reloaded without it
		Click(mail, "btn_MailReceive");
		Engine.RunFor(2f);
		Assert.Equal(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_MailOverDate"), GameRun.Text(PopUp + "Base_PopUp/tx_Message"));
		Assert.Empty(Rows(Mail + "MailListScroll/Contents"));
		// The refused receive adds nothing here.
		Assert.Equal("100", Shards());
		Assert.Empty(Engine.Errors);
	}
}

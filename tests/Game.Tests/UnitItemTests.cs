using UnityEngine;
using Xunit;

// Units and items, from the town as a player would, against the server stand-in.
// A new account is in the tutorial, which lets the unit list and the board take no touch; the town is reached past it the way
// its last step ends it (ScTutorial: nTutorial 3, then 3210 to the server). Awakening takes its material by a drag onto the
// material slot (the console's `drag`), evolution by a tap on the unit list that the evolution camera's ray doesn't hit.
public class UnitItemTests
{
	const string Pop = "PopUpMenu/PopUpMenu UI/";
	const string Message = Pop + "Base_PopUp/tx_Message";
	const string UnitUI = "Canvas Mgr/UnitMenu/UnitMenu UI/";
	const string List = "Canvas Mgr/UnitListMenu/UnitListMenu UI/";
	const string Card = List + "UnitListScroll/Contents/P";
	const string Detail = "Canvas Mgr/UnitMenuDetails/UnitMenuDetails UI/UnitDetailsInfo/";
	const string Bag = "Canvas Mgr/ItemList/ItemList UI/";
	const string Item = Bag + "ItemListScroll/Contents/I";
	const string Gold = "Canvas Mgr/TopMenu/TopMenu UI/GoldData/tx_Num";
	const string Shard = "Canvas Mgr/TopMenu/TopMenu UI/ShardData/tx_Num";

	static ScUserData U { get { return ScUserData.gUserData; } }

	// a guest in the town, the tutorial over and the town's popups closed
	static void Town(string joinID = null)
	{
		GameRun.ToLogin();
		Engine.RunFor(0.5f);
		if(joinID == null)
			GameRun.Run("click Canvas Mgr/LoginMenu/LoginUI/LoginWindow/btn_guest");
		else
			GameRun.Run("click Canvas Mgr/LoginMenu/LoginUI/LoginWindow/btn_join", "type Canvas Mgr/LoginMenu/LoginUI/JoinWindow/field_ID " + joinID,
				"click Canvas Mgr/LoginMenu/LoginUI/JoinWindow/btn_OK");
		GameRun.WaitTown();
		// The unit list and the board take no touch during the tutorial, so it is ended the way
		// its last step ends it: nTutorial set to 3, then the exit sent to the server.
		if(U.nTutorial < 3)
		{
			U.nTutorial = 3;
			ScTutorial.gTutorial.ExitTutorialStep();
		}
		Assert.True(Engine.RunUntil(() =>
		{
			// Town popups open one after another, so each pass of the wait closes whichever is up.
			// The wait ends only when the town's popup run is over and nothing is left open, or
			// fails after 30 s.
			foreach(string p in new[] { "Notice_PopUp", "Attendance_PopUp", "EventBanner_PopUp" })
				if(GameObject.Find(Pop + p) != null)
					GameRun.Run("click " + Pop + p + "/btn_Confirm");
			return ScPopUpMenu.gPopUpMenu.isTownPopUpEnd && !ScPopUpMenu.gPopUpMenu.isPopUpOn;
		}, 30f));
	}

	static void Units()
	{
		GameRun.Run("click Canvas Mgr/TownMenu/TownMenu UI/btn_UnitMenu");
		// This info popup can come up on opening the unit menu and would cover the list, so it is
		// closed if it is there.
		if(GameObject.Find(Pop + "DeployInfo_PopUp") != null)
			GameRun.Run("click " + Pop + "DeployInfo_PopUp/btn_Confirm");
		Engine.RunFor(0.5f);
	}

	// the unit in the given order of the first team, or (99) the first one in no team
	static int Unit(int order)
	{
		// 99 in nTeamOrder means "not in that team". For order 99 the unit must be out of all
		// three teams, not only the first. -1 comes back when no unit matches.
		for(int i = 0; i < U.nNowAllUnitNum; i++)
			if(U.nTeamOrder[0, i] == order && (order != 99 || U.nTeamOrder[1, i] == 99 && U.nTeamOrder[2, i] == 99))
				return i;
		return -1;
	}

	static void Tap(int unit)
	{
		// Cards are named "P" plus the unit's sequence number, not its index, so a card is found
		// again even after the list reorders.
		GameRun.Run("touch " + Card + U.nUnitSeq[unit]);
		Engine.RunFor(0.5f);
	}

	static string PathOf(Transform t)
	{
		// Builds the full hierarchy path, which is what the console's touch finds an object by.
		return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
	}

	// a tap on the unit's place on the board of each team takes it out of them
	static void OutOfTeams(int unit, int teams = 3)
	{
		// Precondition: the unit is on the board of each of the first `teams` teams. Its place
		// there indexes objTacticsArr, and that board is only the shown one after the team's tab
		// is clicked.
		for(int t = 0; t < teams; t++)
		{
			GameRun.Run("click " + UnitUI + "btn_Tactics" + (t + 1));
			GameRun.Run("touch " + PathOf(ScUnitMenu.gUnitMenu.objTacticsArr[U.nTeamOrder[t, unit]].transform));
			Engine.RunFor(0.2f);
			Assert.Equal(99, U.nTeamOrder[t, unit]);
		}
	}

	// the end of a server job: its effects, result popups and a completed quest's alarm, closed as they come
	static void Settle(params string[] closeWith)
	{
		// Waits a second before polling, so the job's popups have had time to come up.
		Engine.RunFor(1f);
		Assert.True(Engine.RunUntil(() =>
		{
			foreach(string b in closeWith)
				if(GameObject.Find(b) != null)
					GameRun.Run("click " + b);
			if(GameObject.Find(Pop + "Quest_Alram") != null)
				GameRun.Run("click " + Pop + "Quest_Alram/btn_Ok");
			// Done only when no popup is up and the server has answered.
			return !ScPopUpMenu.gPopUpMenu.isPopUpOn && ScNetMgr.guNetMgr.GetIsServerComplete();
		}, 30f));
	}

	static int Number(string path)
	{
		// Gold and shards are shown with group separators, e.g. "10,000" parses to 10000.
		return int.Parse(GameRun.Text(path), System.Globalization.NumberStyles.AllowThousands);
	}

	[Fact]
	public void UnitListSortsAndACardOpensItsDetails()
	{
		Town();
		Units();
		// A new account holds 5 units in 50 slots.
		Assert.Equal("5/50", GameRun.Text(UnitUI + "tx_HaveAllUnitNowNum"));
		Transform contents = GameObject.Find(List + "UnitListScroll/Contents").transform;
		string first = contents.GetChild(0).name;
		// The sort order is kept as 0 or 1, and the button flips it: 0 becomes 1, 1 becomes 0.
		int sort = ScClientSaveData.gSaveData.nClientSaveData[2, 4];
		GameRun.Run("click " + List + "btn_Sort");
		Engine.RunFor(0.5f);
		Assert.Equal(1 - sort, ScClientSaveData.gSaveData.nClientSaveData[2, 4]);
		// Flipping the order puts the first card last.
		Assert.Equal(first, contents.GetChild(contents.childCount - 1).name);

		int free = Unit(99);
		Tap(free);
		// 4 at the top of MenuDepth is the unit details menu.
		Assert.Equal(4, ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);
		Assert.Equal(free, ScGData.gData.nCharaDetailNum);
		Assert.Contains(ScGData.gData.strUnitName[U.nArrNum[free]], GameRun.Text("Canvas Mgr/UnitMenuDetails/UnitMenuDetails UI/tx_Name"));
		Assert.Equal(U.nLv[free].ToString(), GameRun.Text("Canvas Mgr/UnitMenuDetails/UnitMenuDetails UI/UnitDetailsInfo3/tx_NowLV"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TeamsAndDefenceMapAreSavedWhenLeavingAndKeptAtTheNextLogin()
	{
		// An ID from the clock, e.g. "units123456", so reruns make new accounts.
		string id = "units" + System.Environment.TickCount64 % 1000000;
		Town(id);
		Units();
		int third = Unit(2), thirdSeq = U.nUnitSeq[third];
		// Only the first team loses it; the second still has it at order 2, which is checked after
		// login.
		OutOfTeams(third, 1);
		// The map belongs to the defence team, the third. btn_Map2 gives nDefMap 1.
		GameRun.Run("click " + UnitUI + "btn_Tactics3", "click " + UnitUI + "btn_Map",
			"click " + Pop + "DefMap_PopUp/btn_Map2", "click " + Pop + "DefMap_PopUp/btn_Ok");
		Assert.Equal(1, U.nDefMap);
		GameRun.Run("click Canvas Mgr/TopMenu/TopMenu UI/btn_Return");
		// Teams are saved on leaving the menu, so the test waits until the town (depth 1) is back
		// and the server is done.
		Assert.True(Engine.RunUntil(() => ScGData.gData.MenuDepth.Count == 1 && ScNetMgr.guNetMgr.GetIsServerComplete(), 30f));

		// another device: the server's teams
		GameRun.ToLogin();
		GameRun.Run("type Canvas Mgr/LoginMenu/LoginUI/LoginWindow/field_ID " + id, "click Canvas Mgr/LoginMenu/LoginUI/LoginWindow/btn_login");
		GameRun.WaitTown();
		// Found again by sequence number, since the unit's index after login is not assumed.
		int again = System.Array.IndexOf(U.nUnitSeq, thirdSeq);
		Assert.Equal(99, U.nTeamOrder[0, again]);
		Assert.Equal(2, U.nTeamOrder[1, again]);
		Assert.Equal(1, U.nDefMap);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PowerUpSpendsGoldAndUsesTheMaterialUp()
	{
		Town();
		Units();
		int leader = Unit(0), free = Unit(99), seq = U.nUnitSeq[free];
		Tap(leader);
		GameRun.Run("click " + Detail + "btn_Powerup");
		int price = ScUnitPowerUp.gUnitPowerUp.nPrice;
		Tap(free);
		// a material of a higher grade is asked about first
		Assert.Equal(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_MaterialChk"), GameRun.Text(Pop + "Base_PopUp/tx_Title"));
		GameRun.Run("click " + Pop + "Base_PopUp/ConfirmButton/btn_Confirm_Ok");
		GameRun.Run("click Canvas Mgr/UnitPowerUpMenu/UnitPowerUpMenu UI/btn_PowerUp");
		Settle(Pop + "UnitGacha_PopUp/btn_Confirm");

		// A new account starts with 10000 gold and 100 shards.
		Assert.Equal(10000 - price, Number(Gold));
		Assert.Equal(4, U.nNowAllUnitNum);
		Assert.Null(GameObject.Find(Card + seq));
		// Using the material shifts the indexes, so the leader is looked up again.
		leader = Unit(0);
		// A power-up either adds +1 or gives a bonus instead; either passes.
		Assert.True(U.nPowerUpNum[leader] == 1 && U.nPowerUpBonus[leader] == 0 || U.nPowerUpNum[leader] == 0 && U.nPowerUpBonus[leader] > 0);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FusionTurnsTwoUnitsIntoOneOfTheNextGrade()
	{
		Town();
		Units();
		// Fusion takes units in no team, so both leave all three.
		int a = Unit(2), b = Unit(3), seqA = U.nUnitSeq[a], seqB = U.nUnitSeq[b], grade = U.nGrade[a];
		OutOfTeams(a);
		OutOfTeams(b);
		// fusion takes two units at +5 and Lv 30, which a new account has not got: as if the battles had made them so
		foreach(int k in new[] { a, b })
		{
			U.nLv[k] = 30;
			U.nPowerUpNum[k] = 5;
		}
		Tap(b);
		GameRun.Run("click " + Detail + "btn_Fusion");
		int price = ScFusionMenu.gFusionMenu.nPrice;
		Tap(a);
		GameRun.Run("click Canvas Mgr/UnitFusionMenu/UnitFusionMenu UI/btn_Enhace");
		Settle(Pop + "UnitGacha_PopUp/btn_Confirm");

		Assert.Equal(4, U.nNowAllUnitNum);
		// Only the first nNowAllUnitNum entries are live units, so the search stops there.
		Assert.Equal(-1, System.Array.IndexOf(U.nUnitSeq, seqA, 0, U.nNowAllUnitNum));
		Assert.Equal(-1, System.Array.IndexOf(U.nUnitSeq, seqB, 0, U.nNowAllUnitNum));
		// The fused unit is appended last: 5 - 2 + 1 = 4 units.
		Assert.Equal(grade + 1, U.nGrade[U.nNowAllUnitNum - 1]);
		// its details are up; back in the list its card is there
		Assert.Equal(U.nNowAllUnitNum - 1, ScGData.gData.nCharaDetailNum);
		GameRun.Run("click Canvas Mgr/TopMenu/TopMenu UI/btn_Return");
		Assert.NotNull(GameObject.Find(Card + U.nUnitSeq[U.nNowAllUnitNum - 1]));
		Assert.Equal(10000 - price, Number(Gold));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AwakeningFeedsTheMaterialDraggedOntoItsSlot()
	{
		Town();
		Units();
		int leader = Unit(0), free = Unit(99), seq = U.nUnitSeq[leader], mat = U.nUnitSeq[free];
		// awakening takes units of the top grade, which a new account has not got: as if fusions had made them so
		U.nGrade[leader] = U.nGrade[free] = 5;
		Tap(leader);
		GameRun.Run("click " + Detail + "btn_Awakening");
		int price = ScGData.gData.nUnitAwakPrice[0];
		// img_BG4 is the material slot. The material is set by a drag onto it, not by a tap.
		GameRun.Run("drag " + Card + mat + " > Canvas Mgr/UnitAwakeningMenu/UnitAwakeningMenu UI/img_BG4");
		Engine.RunFor(0.5f);
		Assert.True(ScAwakeningMenu.gAwakening.isUseCard);
		GameRun.Run("click Canvas Mgr/UnitAwakeningMenu/UnitAwakeningMenu UI/btn_Awakening");
		Settle();

		leader = System.Array.IndexOf(U.nUnitSeq, seq);
		// One fed unit gives nUnitAwakIDPer2 awakening exp.
		Assert.Equal(ScGData.gData.nUnitAwakIDPer2, U.nAwakeningExp[leader]);
		Assert.Equal(4, U.nNowAllUnitNum);
		Assert.Null(GameObject.Find(Card + mat));
		Assert.Equal(10000 - price, Number(Gold));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void EvolutionTurnsTheUnitIntoItsNextGradeForTwoMaterials()
	{
		Town();
		Units();
		// The leader evolves, and c and d are its materials: 5 - 2 = 3 units remain.
		int leader = Unit(0), c = Unit(2), d = Unit(3), seq = U.nUnitSeq[leader], id = U.nID[leader], a = U.nUnitSeq[c], b = U.nUnitSeq[d];
		OutOfTeams(c);
		OutOfTeams(d);
		// evolution takes three units of a grade at +5 and Lv 30, which a new account has not got: as if the battles had made them so
		foreach(int k in new[] { leader, c, d })
		{
			U.nLv[k] = 30;
			U.nPowerUpNum[k] = 5;
		}
		Tap(leader);
		GameRun.Run("click " + Detail + "btn_Evolution");
		int price = ScEvolutionMenu.gEvolutionMenu.nPrice;
		Tap(c);
		Tap(d);
		GameRun.Run("click Canvas Mgr/UnitEvolutionMenu/UnitEvolutionMenu UI/btn_Evolution");
		Settle(Pop + "UnitGacha_PopUp/btn_Confirm");

		Assert.Equal(3, U.nNowAllUnitNum);
		Assert.Null(GameObject.Find(Card + a));
		Assert.Null(GameObject.Find(Card + b));
		// The next grade's unit has the next ID.
		Assert.Equal(id + 1, U.nID[System.Array.IndexOf(U.nUnitSeq, seq)]);
		Assert.Equal(10000 - price, Number(Gold));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SellingAUnitAddsItsPriceAndRemovesItsCard()
	{
		Town();
		Units();
		int free = Unit(99), seq = U.nUnitSeq[free];
		Tap(free);
		GameRun.Run("click " + Detail + "btn_Sell");
		int price = Number(Pop + "Trade_PopUp/tx_Price");
		GameRun.Run("click " + Pop + "Trade_PopUp/btn_Ok");
		Settle();
		Assert.Equal(10000 + price, Number(Gold));
		Assert.Null(GameObject.Find(Card + seq));
		Assert.Equal("4/50", GameRun.Text(UnitUI + "tx_HaveAllUnitNowNum"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SellAllSellsTheOneStarUnitsInNoTeam()
	{
		Town();
		Units();
		// Sell All stays off while every one-star unit is in a team. Taking the fourth out of all
		// teams gives it one to sell.
		Assert.False(ScUnitListMenu.gUnitListMenu.btn[1].interactable);
		int fourth = Unit(3), seq = U.nUnitSeq[fourth];
		OutOfTeams(fourth);
		GameRun.Run("click " + List + "btn_SellAll");
		int price = ScUnitListMenu.gUnitListMenu.nFirstGradeUnitGroupPrice;
		// The message shows the price with group separators ("N0"), e.g. 1500 as "1,500".
		Assert.Contains(price.ToString("N0"), GameRun.Text(Message));
		GameRun.Run("click " + Pop + "Base_PopUp/ConfirmButton/btn_Confirm_Ok");
		Settle();
		Assert.Equal(10000 + price, Number(Gold));
		Assert.Null(GameObject.Find(Card + seq));
		Assert.Equal(4, U.nNowAllUnitNum);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void UnitSlotsGrowForShards()
	{
		Town();
		Units();
		GameRun.Run("click " + UnitUI + "btn_UnitNumAdd");
		int price = Number(Pop + "Trade_PopUp/tx_Price");
		GameRun.Run("click " + Pop + "Trade_PopUp/btn_Ok");
		Settle();
		// nMaxUnit[1] is the cap after one purchase.
		Assert.Equal("5/" + ScGData.gData.nMaxUnit[1], GameRun.Text(UnitUI + "tx_HaveAllUnitNowNum"));
		Assert.Equal(100 - price, Number(Shard));
		Assert.Empty(Engine.Errors);
	}

	// the leader's equipment menu, with the bag below it
	static void Equipment()
	{
		Town();
		Units();
		Tap(Unit(0));
		GameRun.Run("click " + Detail + "btn_Equip");
	}

	static int Bagged(int id)
	{
		// -1 when the ID is not among the bag's live items.
		return System.Array.IndexOf(U.nItemID, id, 0, U.nNowAllItemNum);
	}

	[Fact]
	public void EquippedItemShowsOnTheUnitAndUnequippingCostsShards()
	{
		Equipment();
		int sword = Bagged(41001), seq = U.nItemSeq[sword], leader = Unit(0);
		GameRun.Run("click " + Item + seq + "/btn_Equip", "click " + Pop + "IconMsg_PopUp/btn_Ok");
		Settle();
		Assert.Equal(41001, U.nEquipID[0, leader]);
		Assert.Null(GameObject.Find(Item + seq));
		// The shown bonus is the base stat divided by 10, truncated: 125 shows "(+12)".
		Assert.Equal("(+" + (ScGData.gData.nItemBaseStat[0, ScGData.gData.GetItemArrNum(41001)] / 10) + ")", GameRun.Text("Canvas Mgr/EquipMenu/EquipMenu UI/BaseUnitInfo/tx_AddAtt"));
		Assert.True(ScUnitMenu.gUnitMenu.Equip[0].activeSelf);

		GameRun.Run("click Canvas Mgr/EquipMenu/EquipMenu UI/UnitUIInfo/Item1/EquipItem",
			"click Canvas Mgr/EquipMenu/EquipMenu UI/UnitUIInfo/Item1Info/btn_Unequip");
		int price = Number(Pop + "Trade_PopUp/tx_Price");
		GameRun.Run("click " + Pop + "Trade_PopUp/btn_Ok");
		Settle();
		Assert.Equal(0, U.nEquipID[0, leader]);
		Assert.NotNull(GameObject.Find(Item + U.nItemSeq[Bagged(41001)]));
		Assert.Equal(100 - price, Number(Shard));
		// The unequipped item is back, making 3 items in 30 slots.
		Assert.Equal("3/30", GameRun.Text(Bag + "tx_ItemCount"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ItemPowerUpFeedsTheMaterialsExp()
	{
		Equipment();
		int armor = Bagged(41011), charm = Bagged(41021), charmSeq = U.nItemSeq[charm], armorSeq = U.nItemSeq[armor];
		GameRun.Run("click " + Item + armorSeq + "/btn_PowerUp", "click " + Item + charmSeq + "/btn_Select");
		// Read after the material is selected, since the total is summed from the selection.
		int exp = ScItemList.gItemList.nTotalExp;
		int price = Number("Canvas Mgr/ItemPowerUpMenu/ItemPowerUpMenu UI/btn_ItemPowerUp/tx_Price");
		GameRun.Run("click Canvas Mgr/ItemPowerUpMenu/ItemPowerUpMenu UI/btn_ItemPowerUp");
		Settle();
		Assert.True(exp > 0);
		Assert.Equal(exp, U.nItemPowerUpExp[System.Array.IndexOf(U.nItemSeq, armorSeq)]);
		Assert.Null(GameObject.Find(Item + charmSeq));
		Assert.Equal(10000 - price, Number(Gold));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PromotionGivesTheNextGradesItem()
	{
		Equipment();
		int sword = Bagged(41001);
		// promotion takes an item at +5, which a new account has not got: as if power-ups had made it so
		U.nItemPowerUp[sword] = 5;
		U.nItemPowerUpExp[sword] = 500;
		// Rebuilds the bag so the item's buttons reflect the +5 set above.
		ScItemList.gItemList.SetUnUsingItemList();
		GameRun.Run("click " + Item + U.nItemSeq[sword] + "/btn_Promotion");
		int price = Number(Pop + "ItemPromotion_PopUp/NormalPromotion/tx_Price");
		GameRun.Run("click " + Pop + "ItemPromotion_PopUp/NormalPromotion/btn_Promotion");
		Settle(Pop + "Base_PopUp/btn_Base_Ok");
		Assert.Equal(-1, Bagged(41001));
		// Promotion replaces 41001 with 41101.
		Assert.NotNull(GameObject.Find(Item + U.nItemSeq[Bagged(41101)]));
		Assert.Equal(10000 - price, Number(Gold));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SellingAnItemAddsItsPrice()
	{
		Equipment();
		int seq = U.nItemSeq[Bagged(41021)];
		GameRun.Run("click " + Item + seq + "/btn_Sell");
		int price = Number(Pop + "Trade_PopUp/tx_Price");
		GameRun.Run("click " + Pop + "Trade_PopUp/btn_Ok");
		Settle();
		Assert.Equal(10000 + price, Number(Gold));
		Assert.Null(GameObject.Find(Item + seq));
		// One of three items sold leaves 2.
		Assert.Equal("2/30", GameRun.Text(Bag + "tx_ItemCount"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ItemSlotsGrowForShards()
	{
		Equipment();
		GameRun.Run("click " + Bag + "btn_ItemMaxUp");
		int price = Number(Pop + "Trade_PopUp/tx_Price");
		GameRun.Run("click " + Pop + "Trade_PopUp/btn_Ok");
		Settle();
		Assert.Equal("3/" + ScGData.gData.nMaxItem[1], GameRun.Text(Bag + "tx_ItemCount"));
		Assert.Equal(100 - price, Number(Shard));
		Assert.Empty(Engine.Errors);
	}

	// ---- the rules these jobs rest on ----

	[Fact]
	public void PowerUpWithTooLittleGoldIsRefused()
	{
		Town();
		Units();
		Tap(Unit(0));
		GameRun.Run("click " + Detail + "btn_Powerup");
		// One gold short of the price.
		U.nGold = ScUnitPowerUp.gUnitPowerUp.nPrice - 1;
		Tap(Unit(99));
		GameRun.Run("click " + Pop + "Base_PopUp/ConfirmButton/btn_Confirm_Ok");
		// A disabled button answers "not interactable" instead of being clicked.
		Assert.StartsWith("not interactable", Engine.Command("click Canvas Mgr/UnitPowerUpMenu/UnitPowerUpMenu UI/btn_PowerUp"));
		Assert.Equal(ScLoadLanguage.gLoadLanguage.getString("tx_Text_NotEnoughMoney"), GameRun.Text("Canvas Mgr/UnitPowerUpMenu/UnitPowerUpMenu UI/PowerUpInfo/tx_PowerUp_BTN_MSG"));
		Assert.Equal(5, U.nNowAllUnitNum);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SlotWithTooFewShardsSendsToTheShardShop()
	{
		Town();
		Units();
		// One shard short of the first slot purchase. nUnitMax stays 0, so the cap stays 50.
		U.nShard = ScGData.gData.nUnitInvenPrice[0] - 1;
		GameRun.Run("click " + UnitUI + "btn_UnitNumAdd", "click " + Pop + "Trade_PopUp/btn_Ok");
		Assert.Equal(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_ShardError"), GameRun.Text(Message));
		Assert.Equal(0, U.nUnitMax);
		Assert.Equal("5/50", GameRun.Text(UnitUI + "tx_HaveAllUnitNowNum"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void BoardKeepsItsLeaderAndTheDefenceTeamNeedsTwo()
	{
		Town();
		Units();
		// Place 0 is the leader's.
		GameRun.Run("touch " + PathOf(ScUnitMenu.gUnitMenu.objTacticsArr[0].transform));
		Engine.RunFor(0.2f);
		Assert.Equal(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_CantLeaderOut"), GameRun.Text(Message));
		Assert.Equal(0, U.nTeamOrder[0, Unit(0)]);
		GameRun.Run("click " + Pop + "Base_PopUp/btn_Base_Ok");

		// the defence team (3rd) down to its leader: leaving asks first
		int second = Unit(1), third = Unit(2), fourth = Unit(3);
		GameRun.Run("click " + UnitUI + "btn_Tactics3");
		// Takes out every member but the leader, which leaves the defence team with one unit.
		foreach(int k in new[] { second, third, fourth })
			GameRun.Run("touch " + PathOf(ScUnitMenu.gUnitMenu.objTacticsArr[U.nTeamOrder[2, k]].transform));
		Engine.RunFor(0.2f);
		GameRun.Run("click Canvas Mgr/TopMenu/TopMenu UI/btn_Return");
		Assert.Equal(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_NotSetUnit"), GameRun.Text(Message));
		// Depth 2: leaving was held back in the unit menu.
		Assert.Equal(2, ScGData.gData.MenuDepth.Count);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FusionAndEvolutionAskForPlusFiveAtLevel30AndFusionForAUnitInNoTeam()
	{
		Town();
		Units();
		Tap(Unit(0));
		GameRun.Run("click " + Detail + "btn_Fusion");
		// Unmet requirements are marked in red. The leader is in a team and not at +5 Lv 30.
		Assert.Contains("<color=red>", GameRun.Text(Message));
		GameRun.Run("click " + Pop + "Base_PopUp/btn_Base_Ok", "click Canvas Mgr/TopMenu/TopMenu UI/btn_Return");
		Tap(Unit(99));
		GameRun.Run("click " + Detail + "btn_Fusion");
		Assert.Equal(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_FusionQualification"), GameRun.Text(Message));
		GameRun.Run("click " + Pop + "Base_PopUp/btn_Base_Ok", "click " + Detail + "btn_Evolution");
		Assert.Equal(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_EvolutionQualification"), GameRun.Text(Message));
		// Both refusals leave the details menu open.
		Assert.Equal(4, ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);
		Assert.Empty(Engine.Errors);
	}
}

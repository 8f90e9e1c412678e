using UnityEngine;
using UnityEngine.UI;

// The start: does Unity's part for this game. It registers the four scenes with their root objects,
// named as the scripts look them up, and the game's components on them, and runs the first scene.
// What a scene holds beyond these (its UI) is made as blank placeholders when the scripts look it up.
public static class Program
{
	public static void Main(string[] args)
	{
		// Every scene is registered before the first one runs, so a later load by name from any
		// scene finds its builder.
		RegisterScenes();
		Engine.Run("SnLoading");
	}

	public static void RegisterScenes()
	{
		Engine.RegisterScene("SnLoading", BuildLoading);
		// This scene builds nothing: no roots and no components.
		Engine.RegisterScene("SnEmptyLoading", () => {});
		Engine.RegisterScene("SnMainMenu", BuildMainMenu);
		Engine.RegisterScene("SnBattle", BuildBattle);
	}

	// first scene: the persistent data and popup objects, the title, the push and game service
	static void BuildLoading()
	{
		// the persistent objects are made once; they survive every later load
		if(ScGData.gData == null)
		{
			GameObject gdata = new GameObject("GData");
			gdata.AddComponent<ScClientSaveData>();
			gdata.AddComponent<ScNetMgr>();
			gdata.AddComponent<ScLoadLanguage>();
			gdata.AddComponent<ScLoadScenario>();
			gdata.AddComponent<ScSound>();
			gdata.AddComponent<ScLoadAsset>();
			gdata.AddComponent<ScAnimation>();
			gdata.AddComponent<ScGameLoading>();
			gdata.AddComponent<ScTutorial>();
			gdata.AddComponent<ScUserData>();
			gdata.AddComponent<ScIAPManager>();
			gdata.AddComponent<ScAdMgr>();
			gdata.AddComponent<ScAdMob>();
			gdata.AddComponent<ScAdColony>();
			gdata.AddComponent<ScUnityAdsHelper>();
			gdata.AddComponent<ScVungle>();
			gdata.AddComponent<ScAppLovin>();
			gdata.AddComponent<ScFacebook>();
			gdata.AddComponent<ScGData>();

			// the popups start hidden; the scripts show them
			GameObject popUp = new GameObject("PopUpMenu");
			foreach(string name in new string[]{
				"Eff_Result00", "Eff_Result01", "BattleSelect_PopUp", "TownStart_Loding", "Quest_Alram", "Net_Loading", "ShopBuy_Loading",
				"img_BG", "ButtonBlock", "Base_PopUp", "Trade_PopUp", "IconMsg_PopUp", "ShopBuy_PopUp", "DefMap_PopUp", "Reward_PopUp",
				"UnitGacha_PopUp", "Option_PopUp", "Notice_PopUp", "Attendance_PopUp", "Advertisement_PopUp", "EventBanner_PopUp",
				"CoolingOff_PopUp", "Language_PopUp", "Agreement_PopUp", "Input_PopUp", "Recommended_PopUp", "ArenaPointInfo_PopUp",
				"DeployInfo_PopUp", "Quit_PopUp", "BattleSelect_PopUp2", "ItemPromotion_PopUp" })
				Make(popUp, "PopUpMenu UI/" + name).SetActive(false);
			// the terms' Confirm starts off; the script turns it on when both boxes are ticked
			Make(popUp, "PopUpMenu UI/Agreement_PopUp/btn_Confirm").GetComponent<Button>().interactable = false;
			// Unity runs a component's Awake inside AddComponent on an active object. So the
			// popups are hidden and Confirm is made non-interactable before ScPopUpMenu is added,
			// and it starts from those states.
			popUp.AddComponent<ScPopUpMenu>();
			// the Inspector's listener of the options' language button (the script finds it but adds none)
			Make(popUp, "PopUpMenu UI/Option_PopUp/InfoGroup/btn_Language").GetComponent<Button>().onClick.AddListener(() => ScPopUpMenu.gPopUpMenu.EventPopupMenu(35));
			popUp.AddComponent<ScWebView>();
		}

		// the title: its menus and windows start hidden; ScLoading shows them
		GameObject canvas = new GameObject("Canvas Mgr");
		foreach(string path in new string[]{ "LoginMenu/LoginUI/LoginWindow", "LoginMenu/LoginUI/NickNameWindow", "LoginMenu",
			"LoadingMenu/LoadingUI/Group_1/tx_Touch", "LoadingMenu/LoadingUI/Group_1/tx_Prologue", "LoadingMenu/LoadingUI/Group_1", "LoadingMenu" })
			Make(canvas, path).SetActive(false);
		// ScLoading is added after the title's menus are hidden, so it wakes with them off.
		canvas.AddComponent<ScLoading>();

		// This is made on every load of this scene, unlike the GData and PopUpMenu objects under
		// the guard.
		GameObject push = new GameObject("PushMgr");
		push.AddComponent<ScPushManager>();
		push.AddComponent<ScGameServiceManager>();
	}

	// the town: every menu controller on the always-active "Canvas Mgr", its menus made active first
	static void BuildMainMenu()
	{
		GameObject canvas = new GameObject("Canvas Mgr");
		Make(canvas, "Background/Background UI/img_BG0").GetComponent<Image>().sprite = Resources.Load<Sprite>("Img_BG_Black");
		// These are looked up before the controllers are added below, so each controller finds its
		// menu when it wakes.
		foreach(string path in new string[]{
			"TopMenu/TopMenu UI", "TownMenu/TownMenu UI", "TownMenu/TownMenu Camera", "UnitMenuDetails/UnitMenuDetails Camera",
			"UnitMenuDetails/UnitMenuDetails UI/UnitDetailsInfo", "UnitMenuDetails/UnitMenuDetails UnitPos/Unit0", "UnitMenuDetails/UnitTable",
			"UnitMenu/UnitMenu UI", "UnitMenu/UnitMenu Camera", "ShopMenu/ShopMenu UI", "ShopMenu/ShopMenu Camera",
			"BattleSelectMenu/BattleSelectMenu UI", "BattleSelectMenu/BattleSelectMenu Camera",
			"UnitPowerUpMenu/UnitPowerUpMenu UI", "UnitFusionMenu/UnitFusionMenu UI", "UnitAwakeningMenu/UnitAwakeningMenu UI",
			"UnitAwakeningMenu/UnitAwakeningMenu UI/img_BG4",
			"UnitEvolutionMenu/UnitEvolutionMenu UI", "UnitListMenu/UnitListMenu UI", "UnitListMenu/UnitListMenu Camera",
			"ResultEffect/ResultEffect UI", "EquipMenu/EquipMenu UI", "ItemList", "ItemPowerUpMenu/ItemPowerUpMenu UI",
			"NormalQuestMenu/NormalQuestMenu UI", "PeriodQuestMenu/PeriodQuestMenu UI", "MailMenu/MailMenu UI", "FriendMenu/FriendMenu UI",
			"VisitTownMenu", "VisitUnitMenu/VisitUnitMenu UI", "BattleStart/BattleStart UI", "DictionaryMenu/DictionaryMenu UI",
			"DictionaryMenu/DictionaryMenu Camera", "DictionaryMenu/UnitPos/Unit0", "ArenaMenu/ArenaMenu UI", "ArenaStart/ArenaStart UI",
			"LabyrinthMenu/LabyrinthMenu UI", "BattleFieldMenu/BattleFieldMenu UI", "TutorialMenu" })
			Make(canvas, path);
		// the screen places where the town tutorial checks the touch (ScUnitMenu, ScUnitPowerUp): the tactics board's tile
		// of the first formation's second unit, and the unit list's first card at the top of its contents
		Make(canvas, "UnitMenu/UnitMenu UI/UnitTacticsBoard/img_Space22").transform.position = new Vector3(255f, 437f, 0f);
		Make(canvas, "UnitListMenu/UnitListMenu UI/UnitListScroll/Contents").transform.position = new Vector3(894f, 472f, 0f);
		// the unit card prefab's selection mark, hidden until a menu selects the card
		Make(Resources.Load("Prefebs/SnMenu/pfUnitListCard") as GameObject, "img_Select").SetActive(false);

		GameObject town = new GameObject("TownUnitPos");
		GameObject visit = new GameObject("VisitUnitPos");
		// Each root gets nine slots, Unit0 to Unit8.
		for(int i = 0; i < 9; i++)
		{
			Make(town, "Unit" + i);
			Make(visit, "Unit" + i);
		}
		new GameObject("Direction");

		canvas.AddComponent<ScMainMenu>();
		canvas.AddComponent<ScTopMenu>();
		canvas.AddComponent<ScTown>();
		canvas.AddComponent<ScUnitMenu>();
		canvas.AddComponent<ScUnitListMenu>();
		canvas.AddComponent<ScUnitPowerUp>();
		canvas.AddComponent<ScFusionMenu>();
		canvas.AddComponent<ScAwakeningMenu>();
		canvas.AddComponent<ScEvolutionMenu>();
		canvas.AddComponent<ScEquipMenu>();
		canvas.AddComponent<ScItemList>();
		canvas.AddComponent<ScItemPowerUp>();
		canvas.AddComponent<ScShopMenu>();
		canvas.AddComponent<ScBattleSelect>();
		canvas.AddComponent<ScQuest>();
		canvas.AddComponent<ScMailMenu>();
		ScFriendMenu friendMenu = canvas.AddComponent<ScFriendMenu>();
		// the Inspector's listener of the friend search field: the name typed, at the end of the edit
		Text search = Make(canvas, "FriendMenu/FriendMenu UI/AddFriend/InputField/Text").GetComponent<Text>();
		// The string the event passes is ignored. The handler is given the Text component captured
		// above and reads the name from it.
		Make(canvas, "FriendMenu/FriendMenu UI/AddFriend/InputField").GetComponent<InputField>().onEndEdit.AddListener(name => friendMenu.EventInputField(search));
		canvas.AddComponent<ScVisitMenu>();
		canvas.AddComponent<ScDictionaryMenu>();
		canvas.AddComponent<ScArenaMenu>();
		canvas.AddComponent<ScLabyrinthMenu>();
		canvas.AddComponent<ScBattleFieldMenu>();
		canvas.AddComponent<ScResultEff>();
		canvas.AddComponent<ScDirection>();
	}

	// the battle: its UI roots and camera first, then the battle managers
	static void BuildBattle()
	{
		// The Camera goes on first, so it is already on the object when ScCamera is added.
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<ScCamera>();
		new GameObject("StartUI");
		new GameObject("MoveBattle UI");
		new GameObject("FixedBattle UI");
		// the tactics board prefab's tiles, named "ZX", on which ScUnitMain.ProcTacticsChange drops a card
		GameObject board = Resources.Load("Prefebs/SnBattle/PfBattleTacticsBoard") as GameObject;
		// Names run from "11" to "99" with no zero digit, giving 81 tiles; z 3 and x 7 give "37".
		for(int z = 1; z < 10; z++)
			for(int x = 1; x < 10; x++)
				Make(board, z.ToString() + x);

		// The managers are added last, after the UI roots, the camera and the board tiles exist.
		GameObject battle = new GameObject("Battle Mgr");
		battle.AddComponent<ScUnitMain>();
		battle.AddComponent<ScMap>();
		battle.AddComponent<ScSkill>();
		battle.AddComponent<ScBuffMgr>();
		battle.AddComponent<ScMissionMain>();
	}

	/// <summary>
	/// The path is slash-separated and relative to root, as in "PopUpMenu UI/Quit_PopUp".
	/// </summary>
	static GameObject Make(GameObject root, string path)
	{
		return root.transform.FindChild(path).gameObject;
	}
}

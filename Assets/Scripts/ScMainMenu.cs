/*
 * Drives the main menu scene. Awake caches the child menu panels and cameras by name and starts
 * loading user data. Update then steps through a numbered state machine: it waits for user data,
 * then for the team character assets, runs the one-time setup of the menu subsystems, waits for
 * the background sprite to change, and finally runs per-frame processing. SetMenuActive hides all
 * panels, then shows the one picked by an index and tints the background. OnApplicationPause
 * schedules local notifications on pause, and on resume advances the flag and shop timers by the
 * wall-clock seconds spent away.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class ScMainMenu : MonoBehaviour
{
	/// <summary>
	/// Update state: 0 waits for user data, 1 waits for asset load, 2 runs setup once, 3 waits for
	/// the background, 4 runs each frame; 100 and 101 wait for the server and then fall back to 3.
	/// </summary>
	public int				nMainMenuState;
	/// <summary>
	/// ProcessMenu has the same value as the Update case 101, so setting nMainMenuState to
	/// (int)eMenu.ProcessMenu selects that branch.
	/// </summary>
	public enum eMenu
	{
		ProcessMenu = 101,		// 통신 후 유닛 리스트 갱신
	}

	#region OBJECT
	/// <summary>
	/// All panel fields below are overwritten in Awake by child-name lookup, so any values assigned
	/// in the Inspector are replaced.
	/// </summary>
	public GameObject		Background;
	public GameObject		TutorialMenu;
	public GameObject		TopMenu;
	public GameObject		TownMenu;
	public GameObject		UnitMenu;
	public GameObject		ShopMenu;
	public GameObject		UnitMenuDetails;
	public GameObject		BattleSelectMenu;
	public GameObject		UnitPowerUpMenu;
	public GameObject		UnitFusionMenu;
	public GameObject		UnitAwakening;
	public GameObject		UnitEvolutionMenu;
	public GameObject		UnitList;
	public GameObject		ResultEffect;
	public GameObject		EquipMenu;
	public GameObject		ItemList;
	public GameObject		ItemPowerUpMenu;
	public GameObject		NormalQuestMenu;
	public GameObject		PeriodQuestMenu;
	public GameObject		MailMenu;
	public GameObject		FriendMenu;
	public GameObject		VisitMenu;
	public GameObject		VisitUnitMenu;
	public GameObject		BattleStart;
	public GameObject		DictionaryMenu;
	public GameObject		ArenaMenu;
	public GameObject		ArenaStart;
	public GameObject		LabyrinthMenu;
	public GameObject		BattleFieldMenu;
	
	#endregion

	#region DATA FILED

	public Sprite[]			sp_QuestIcon;
	public Image		    imgBG;
	/// <summary>
	/// Awake allocates 10 slots but fills only indices 0 to 8, so index 9 stays null.
	/// </summary>
	public Camera[]			MenuCamera;
	public Button[]			btnTopMenu;
	public Button[]			btnTownMenu;
	public Button[]			btnUnitMenu;
	
	#endregion

	/// <summary>
	/// Set when the app pauses; on resume, dSecondsNow minus this value gives the seconds spent
	/// away, which advances every timer.
	/// </summary>
	public DateTime			dSecondsBefore;
	public DateTime			dSecondsNow;

	/// <summary>
	/// Set in Awake so other scripts can reach this component without a reference; if several
	/// instances exist, the one whose Awake ran last wins.
	/// </summary>
	public static ScMainMenu gMainMenu = null;
	
	/// <summary>
	/// This class only reads it and resets it to false; state 1 waits until it becomes true, then
	/// clears it.
	/// </summary>
	public bool				isAssetLoad;

	/// <summary>
	/// Each lookup dereferences .gameObject or calls GetComponent on the result, so a renamed or
	/// missing child makes Awake throw and leaves later fields unassigned.
	/// </summary>
	void Awake()
	{
		gMainMenu = this;

		Background = this.transform.FindChild("Background").gameObject;
		TutorialMenu = this.transform.FindChild("TutorialMenu").gameObject;	
		TopMenu = this.transform.FindChild("TopMenu").gameObject;	
		TownMenu = this.transform.FindChild("TownMenu").gameObject;	
		UnitMenuDetails = this.transform.FindChild("UnitMenuDetails").gameObject;	
		UnitMenu = this.transform.FindChild("UnitMenu").gameObject;		
		ShopMenu = this.transform.FindChild("ShopMenu").gameObject;	
		BattleSelectMenu = this.transform.FindChild("BattleSelectMenu").gameObject;	
		UnitPowerUpMenu = this.transform.FindChild("UnitPowerUpMenu").gameObject;	
		UnitFusionMenu = this.transform.FindChild("UnitFusionMenu").gameObject;	
		// Several fields use child names that differ from the field name (UnitAwakeningMenu,
		// UnitListMenu, VisitTownMenu), so renaming in the hierarchy must follow these strings.
		UnitAwakening = this.transform.FindChild("UnitAwakeningMenu").gameObject;
		UnitEvolutionMenu = this.transform.FindChild("UnitEvolutionMenu").gameObject;	
		UnitList = this.transform.FindChild("UnitListMenu").gameObject;	
		ResultEffect = this.transform.FindChild("ResultEffect").gameObject;
		EquipMenu = this.transform.FindChild("EquipMenu").gameObject;
		ItemList = this.transform.FindChild("ItemList").gameObject;
		ItemPowerUpMenu = this.transform.FindChild("ItemPowerUpMenu").gameObject;
		NormalQuestMenu = this.transform.FindChild("NormalQuestMenu").gameObject;
		PeriodQuestMenu = this.transform.FindChild("PeriodQuestMenu").gameObject;
		MailMenu = this.transform.FindChild("MailMenu").gameObject;
		FriendMenu = this.transform.FindChild("FriendMenu").gameObject;
		VisitMenu = this.transform.FindChild("VisitTownMenu").gameObject;
		VisitUnitMenu = this.transform.FindChild("VisitUnitMenu").gameObject;
		BattleStart = this.transform.FindChild("BattleStart").gameObject;
		DictionaryMenu = this.transform.FindChild("DictionaryMenu").gameObject;
		ArenaMenu = this.transform.FindChild("ArenaMenu").gameObject;
		ArenaStart = this.transform.FindChild("ArenaStart").gameObject;
		LabyrinthMenu = this.transform.FindChild("LabyrinthMenu").gameObject;
		BattleFieldMenu = this.transform.FindChild("BattleFieldMenu").gameObject;
		imgBG = Background.transform.FindChild("Background UI/img_BG0").GetComponent<Image>();
		MenuCamera = new Camera[10];
		MenuCamera[0] = TownMenu.transform.FindChild("TownMenu Camera").GetComponent<Camera>();
		MenuCamera[1] = UnitMenu.transform.FindChild("UnitMenu Camera").GetComponent<Camera>();
		MenuCamera[2] = ShopMenu.transform.FindChild("ShopMenu Camera").GetComponent<Camera>();
		MenuCamera[3] = BattleSelectMenu.transform.FindChild("BattleSelectMenu Camera").GetComponent<Camera>();
		MenuCamera[4] = UnitMenuDetails.transform.FindChild("UnitMenuDetails Camera").GetComponent<Camera>();
		MenuCamera[5] = UnitPowerUpMenu.transform.FindChild("UnitPowerUpMenu Camera").GetComponent<Camera>();
		// The lookup uses the child name exactly as written here, so the hierarchy object must
		// carry this spelling.
		MenuCamera[6] = UnitFusionMenu.transform.FindChild("UnitFusonMenu Camera").GetComponent<Camera>();
		MenuCamera[7] = UnitAwakening.transform.FindChild("UnitAwakeningMenu Camera").GetComponent<Camera>();
		MenuCamera[8] = UnitEvolutionMenu.transform.FindChild("UnitEvolutionMenu Camera").GetComponent<Camera>();
		
		nMainMenuState = 0;
		
		// The coroutine is started by name on the user data component, so it runs on that object;
		// state 0 of Update polls its isSetUserData flag.
		ScUserData.gUserData.StartCoroutine("SetUserData");
	}
	
	void Update()
	{
		switch(nMainMenuState)
		{
		// Nothing else in the menu is set up until user data is ready, because the steps below
		// read it.
		case 0:
			if(ScUserData.gUserData.isSetUserData)
			{
				ScTown.gTown.SetUnitImgNum();
				// The coroutine runs on this object; its completion is observed only through
				// isAssetLoad in state 1.
				StartCoroutine(ScLoadAsset.gAsset.TeamCharacterAssetLoad());
				++nMainMenuState;
			}
			break;
		case 1:
			// Clearing the flag after use lets a later load signal completion again.
			if(isAssetLoad)
			{
				ScTown.gTown.SetUnitObj();
				++nMainMenuState;
				isAssetLoad = false;
			}
			break;
		// State 2 runs in a single frame and moves on at its end, so the setup calls and
		// coroutines below start once; the coroutines are not awaited.
		case 2:
			StartCoroutine(ScPopUpMenu.gPopUpMenu.SetReviewPopUp());
			StartCoroutine(ScTown.gTown.SetBG());
			ScItemList.gItemList.SetUnUsingItemList();
			ScUnitListMenu.gUnitListMenu.SetHaveAllUnitList();
			ScUnitMenu.gUnitMenu.SetTacticsArrAll();
			ScShopMenu.gShopMenu.SetShopData();
			ScBattleSelect.gBattleSelect.SetBattleSelect();
			// Hides the town loading overlay once the data-driven setup calls above have run.
			ScPopUpMenu.gPopUpMenu.TownStartLoding.SetActive(false);
			ScShopMenu.gShopMenu.SetItem();
			ScShopMenu.gShopMenu.SetAdTimer();
			ScShopMenu.gShopMenu.SetFreePickTimer();
			ScTopMenu.gTopMenu.SetTopMenuData();
			ScTopMenu.gTopMenu.SetTwinkle();
			ScTown.gTown.SetTwinkle();
			ScUnitMenu.gUnitMenu.SetUnitCount();
			ScItemList.gItemList.SetItemCount();
			StartCoroutine(ScTutorial.gTutorial.SetTutorialCharSprite());
			// A tutorial step below 3 means the tutorial is unfinished, so it resumes at the
			// stored step.
			if(ScUserData.gUserData.nTutorial < 3)
			{
				ScTutorial.gTutorial.SetTutorialID(ScUserData.gUserData.nTutorial);
				ScTutorial.gTutorial.SetIsProcTutorial(true);
			}
			// These alpha pulses loop for the life of this object; because state 2 is entered only
			// from state 1, they are not started twice.
			StartCoroutine(ScAnimation.gAnimation.AniImageAlphaInfinite(UnitMenu.transform.FindChild("UnitMenu UI/img_BG2").GetComponent<Image>(), 0.5f, 1.0f, 1.0f, 0.1f));
			StartCoroutine(ScAnimation.gAnimation.AniImageAlphaInfinite(BattleStart.transform.FindChild("BattleStart UI/img_BG2").GetComponent<Image>(), 0.5f, 1.0f, 1.0f, 0.1f));
			StartCoroutine(ScAnimation.gAnimation.AniImageAlphaInfinite(ArenaStart.transform.FindChild("ArenaStart UI/TacticsInfo/img_BG1").GetComponent<Image>(), 0.5f, 1.0f, 1.0f, 0.1f));
			StartCoroutine(ScAnimation.gAnimation.AniImageAlphaInfinite(ArenaStart.transform.FindChild("ArenaStart UI/TacticsInfo/img_BG2").GetComponent<Image>(), 0.5f, 1.0f, 1.0f, 0.1f));
			StartCoroutine(ScAnimation.gAnimation.AniImageAlphaInfinite(LabyrinthMenu.transform.FindChild("LabyrinthMenu UI/img_BG2").GetComponent<Image>(), 0.5f, 1.0f, 1.0f, 0.1f));
			StartCoroutine(ScAnimation.gAnimation.AniImageAlphaInfinite(BattleFieldMenu.transform.FindChild("BattleFieldMenu UI/img_BG2").GetComponent<Image>(), 0.5f, 1.0f, 1.0f, 0.1f));
			++nMainMenuState;
			break;
		// Waits until the background sprite is no longer the black one, which the SetBG coroutine
		// from state 2 is expected to change. States 100 and 101 also return here, so isSetting is
		// set again after each server refresh.
		case 3:
			if(gMainMenu.imgBG.sprite.name != "Img_BG_Black")
			{
				ScGameLoading.gGameLoading.isSetting = true;
				++nMainMenuState;
				// If a scene object named DummyBattle exists, the map choice is forced to 0 and
				// battle select event 12 is fired once on entering state 4.
				GameObject tDummyBattle = GameObject.Find("DummyBattle");
				if(tDummyBattle)
				{
					ScUserData.gUserData.nClickMapNum = 0;
					ScBattleSelect.gBattleSelect.EventBattleSelect(12);
				}
			}
			break;
		// The per-frame handlers run in this fixed order, with escape handling last, so a back
		// press is seen after the menus have updated.
		case 4:
			ScUnitMenu.gUnitMenu.ProcUnitMenu();
			ScDictionaryMenu.gDictionaryMenu.ProcDictionaryMenu();
			ScPopUpMenu.gPopUpMenu.ProcTownPopUp();
			ScTutorial.gTutorial.ProcTutorialMenu();
			ScUnitListMenu.gUnitListMenu.ProcUnitList();
			ScVisitMenu.gVisitMenu.ProcVisitMenu();
			ScTown.gTown.ProcTownMenu();
			ProcEscape();
			break;
		// Both 100 and 101 wait for the server reply, rebuild the owned unit list, then go back
		// through the background check in state 3.
		case 100:
			if(ScNetMgr.guNetMgr.GetIsServerComplete())
			{
				ScUnitListMenu.gUnitListMenu.SetHaveAllUnitList();
				nMainMenuState = 3;
			}
			break;
		case 101:
			if(ScNetMgr.guNetMgr.GetIsServerComplete())
			{
				ScUnitListMenu.gUnitListMenu.SetHaveAllUnitList();
				nMainMenuState = 3;
			}
			break;
		}

	}
	/// <summary>
	/// Handles the back key in priority order, and each handled case returns except the banner.
	/// Example: with a banner shown and a popup open, one press hides the banner and also closes
	/// the popup.
	/// </summary>
	public void ProcEscape()
	{
		// Input is ignored while the button blocker is active or the popup menu disallows back.
		if (ScPopUpMenu.gPopUpMenu.ButtonBlock.activeInHierarchy == true || !ScPopUpMenu.gPopUpMenu.isBack)
						return;

		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// Back does nothing during the tutorial (steps below 3).
			if (ScUserData.gUserData.nTutorial < 3)
				return;

			// An open web view takes the key first: it navigates back if it can, otherwise it is
			// destroyed.
			if (ScWebView.gScWebview.GetWebview() != null)
			{
				if (ScWebView.gScWebview.GetWebview().CanGoBack())
					ScWebView.gScWebview.GetWebview().GoBack();
				else
					ScWebView.gScWebview.DestroyWebview();

				return;
			}

			if (ScAdMob.gAdMob.GetIsBannerViewOn())
				ScAdMob.gAdMob.SetBannerViewActive(false);

			if(ScPopUpMenu.gPopUpMenu.isPopUpOn)
			{
				ScPopUpMenu.gPopUpMenu.PopUpActiveFalse();
				return;
			}

			// With a menu depth of 1 the quit popup opens; with more, the top menu returns from
			// the last entry; an empty depth list does nothing.
			if (ScGData.gData.MenuDepth.Count == 1)
				StartCoroutine(ScPopUpMenu.gPopUpMenu.SetQuitPopUp());
			else if (ScGData.gData.MenuDepth.Count > 1)
				ScTopMenu.gTopMenu.HandlingTopReturn(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);
		}
	}
	
	/// <summary>
	/// Every panel and sub-panel is hidden first, so exactly one case below decides what is
	/// visible. An n outside 0 to 22 leaves all panels hidden but still tints the background grey
	/// and checks quest alarms.
	/// </summary>
	public void SetMenuActive(int n)
	{
		TownMenu.SetActive(false);
		UnitMenuDetails.SetActive(false);
		UnitMenu.SetActive(false);
		ShopMenu.SetActive(false);
		BattleSelectMenu.SetActive(false);
		UnitPowerUpMenu.SetActive(false);
		UnitFusionMenu.SetActive(false);
		UnitList.SetActive(false);
		UnitAwakening.SetActive(false);
		UnitEvolutionMenu.SetActive(false);
		ItemList.SetActive(false);
		EquipMenu.SetActive(false);
		ItemPowerUpMenu.SetActive(false);
		PeriodQuestMenu.SetActive(false);
		NormalQuestMenu.SetActive(false);
		MailMenu.SetActive(false);
		FriendMenu.SetActive(false);
		VisitMenu.SetActive(false);
		VisitUnitMenu.SetActive(false);
		BattleStart.SetActive(false);
		DictionaryMenu.SetActive(false);
		ArenaMenu.SetActive(false);
		ArenaStart.SetActive(false);
		LabyrinthMenu.SetActive(false);
		BattleFieldMenu.SetActive(false);

		ScUnitMenu.gUnitMenu.EquipInfo[0].SetActive(false);
		ScUnitMenu.gUnitMenu.EquipInfo[1].SetActive(false);
		ScUnitMenu.gUnitMenu.EquipInfo[2].SetActive(false);
		ScEquipMenu.gEquipMenu.EquipInfo[0].SetActive(false);
		ScEquipMenu.gEquipMenu.EquipInfo[1].SetActive(false);
		ScEquipMenu.gEquipMenu.EquipInfo[2].SetActive(false);

		ScUnitMenu.gUnitMenu.UnitDetailsInfo2.SetActive(false);

		ScUnitListMenu.gUnitListMenu.objBtnSellAll.SetActive(false);

		// The banner ad belongs only to battle select (3); any other menu hides it, and case 3
		// shows it if it is off.
		if(n != 3)
			ScAdMob.gAdMob.SetBannerViewActive(false);

		switch(n)
		{
		case 00: //Town
			TownMenu.SetActive(true);
			ScTown.gTown.SetNewMark();
			ScTown.gTown.SetSpecialEventBtn();
			// isStartGame makes the town unit animation play only the first time the town is
			// shown, for as long as that flag stays set.
			if (!ScGData.gData.isStartGame)
			{
				ScGData.gData.isStartGame = true;
				StartCoroutine(ScTown.gTown.PlayTownUnitAni());
			}
			ScSound.guSound.SoundPlay(0, 0);
			break;
		case 01: //UnitMenu
			UnitMenu.SetActive(true);
			UnitList.SetActive(true);
			// Save slot [2,16] acts as a one-time flag: the deploy info popup shows once after the
			// tutorial, then 1 is written and saved. During the tutorial the flag stays 0, so the
			// popup appears on a later visit.
			if(ScClientSaveData.gSaveData.nClientSaveData[2, 16] < 1)
			{
				if(ScUserData.gUserData.nTutorial >= 3)
				{
					ScPopUpMenu.gPopUpMenu.SetPopUpUI(ScPopUpMenu.gPopUpMenu.DeployInfo_PopUp);
					ScClientSaveData.gSaveData.nClientSaveData[2, 16] = 1;
					ScClientSaveData.gSaveData.SetWrite();
				}
			}

			ScUnitListMenu.gUnitListMenu.objBtnSellAll.SetActive(true);
			ScUnitMenu.gUnitMenu.SetTacticsArr();
			ScUnitListMenu.gUnitListMenu.SetActiveNewMarkUnitCard();
			ScUnitListMenu.gUnitListMenu.SetTeamUsing();
			ScUnitListMenu.gUnitListMenu.SetSortCard();
			ScUnitMenu.gUnitMenu.SetUnitCount();
			ScUnitListMenu.gUnitListMenu.objMaterialInfo.SetActive(false);
			break;
		case 02: //ShopMenu
			ScShopMenu.gShopMenu.SetNewMark();
			ShopMenu.SetActive(true);
			break;
		case 03: //Battle Select
			BattleSelectMenu.SetActive(true);
			ScSound.guSound.SoundPlay(0, 0);
			ScBattleSelect.gBattleSelect.SetBattleSelect();
			
			if (!ScAdMob.gAdMob.GetIsBannerViewOn())
				ScAdMob.gAdMob.SetBannerViewActive(true);

			break;
		case 04: //UnitDetails
			UnitMenuDetails.SetActive(true);
			ScUnitMenu.gUnitMenu.objBtnMoreInfo.SetActive(true);
			ScUnitListMenu.gUnitListMenu.objBtnSort.GetComponent<Button>().interactable = true;
			StartCoroutine(ScAnimation.gAnimation.AniImageAlphaActiveInHierarchy(ScUnitMenu.gUnitMenu.objBtnMoreInfo, ScUnitMenu.gUnitMenu.objBtnMoreInfo.GetComponent<Image>(), 0.5f, 1.0f, 2.0f, 0.1f));
			ScUnitMenu.gUnitMenu.SetNewMarkItemMgr();
			ScUnitMenu.gUnitMenu.SetCharEff();
			break;
		case 05: //Unit power up
			UnitPowerUpMenu.SetActive(true);
			UnitList.SetActive(true);
			ScUnitListMenu.gUnitListMenu.objMaterialInfo.SetActive(true);
			ScUnitListMenu.gUnitListMenu.SetSortCard();
			break;
		case 06: //Unit Fusion
			UnitFusionMenu.SetActive(true);
			UnitList.SetActive(true);
			ScUnitListMenu.gUnitListMenu.objMaterialInfo.SetActive(true);
			ScUnitListMenu.gUnitListMenu.SetSortCard();
			break;
		case 07: //UnitAwakening
			UnitList.SetActive(true);
			UnitAwakening.SetActive(true);
			ScUnitListMenu.gUnitListMenu.objMaterialInfo.SetActive(true);
			ScUnitListMenu.gUnitListMenu.SetSortCard();
			break;
		case 08: //Unit Evolution
			UnitList.SetActive(true);
			ScUnitListMenu.gUnitListMenu.objMaterialInfo.SetActive(true);
			ScUnitListMenu.gUnitListMenu.SetSortCard();
			UnitEvolutionMenu.SetActive(true);
			break;
		case 09: //Equipment
			ItemList.SetActive(true);
			EquipMenu.SetActive(true);
			break;
		case 10: //ItemPower up
			ItemList.SetActive(true);
			ItemPowerUpMenu.SetActive(true);
			break;
		case 11: //NormalQuestMenu
			NormalQuestMenu.SetActive(true);
			break;
		case 12: //PeriodQuestMenu
			PeriodQuestMenu.SetActive(true);
			break;
		case 13: //MailMenu
			MailMenu.SetActive(true);
			break;
		case 14: // Friend Menu
			ScFriendMenu.gFriendMenu.SetFriendMenu();
			ScSound.guSound.SoundPlay(0, 0);
			FriendMenu.SetActive(true);
			break;
		case 15: // Visit Town
			VisitMenu.SetActive(true);
			break;
		case 16: // Visit Unit
			VisitUnitMenu.SetActive(true);
			break;
		case 17: // Battle Start
			ScSound.guSound.SoundPlay(0, 0);
			// Save slot [2,0] is reset from 2 to 0 before the battle start screen is set up; other
			// values are left unchanged.
			if (ScClientSaveData.gSaveData.nClientSaveData[2, 0] == 2)
				ScClientSaveData.gSaveData.nClientSaveData[2, 0] = 0;
			StartCoroutine(ScBattleSelect.gBattleSelect.SetBattleStart());
			BattleStart.SetActive(true);
			break;
		case 18: // Dictionary
			DictionaryMenu.SetActive(true);
			ScDictionaryMenu.gDictionaryMenu.InitSelected();
			ScDictionaryMenu.gDictionaryMenu.SetButtonUI();
			ScDictionaryMenu.gDictionaryMenu.SetList();
			break;
		case 19: // Arena
			ArenaMenu.SetActive(true);
			ScArenaMenu.gArenaMenu.SetArenaScore();
			ScArenaMenu.gArenaMenu.SetArenaRank();
			ScArenaMenu.gArenaMenu.SetArenaCountDown();
			break;
		case 20: // Arena Battle Start
			ScSound.guSound.SoundPlay(0, 0);
			ArenaStart.SetActive(true);
			StartCoroutine(ScArenaMenu.gArenaMenu.SetArenaStart());
			break;
		case 21: // Labyrinth
			ScSound.guSound.SoundPlay(0, 0);
			LabyrinthMenu.SetActive(true);
			ScLabyrinthMenu.gLabyrinthMenu.SetLabyrinthMenu();
			break;
		case 22: // BattleField
			ScSound.guSound.SoundPlay(0, 0);
			BattleFieldMenu.SetActive(true);
			ScBattleFieldMenu.gBattleFieldMenu.SetBattleFieldMenu();
			break;
        default:
            break;
		}
		// Runs for every n, including unmatched ones, after the panels are set.
		SetBGColor(n);
		ScPopUpMenu.gPopUpMenu.CheckQuestAlram();
	}

	/// <summary>
	/// Town (0) and visited town (15) get the full-brightness background; every other index, for
	/// example 3, gets RGB 0.5 at full alpha.
	/// </summary>
	void SetBGColor(int n)
	{
		switch(n)
		{
		case 0:
		case 15:
			imgBG.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			break;
		default:
			imgBG.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
			break;
		}
	}

	/// <summary>
	/// pauseStatus is true when the app goes to the background and false when it returns. Nothing
	/// runs if the user data component does not exist yet.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{
		if(ScUserData.gUserData == null)
			return;

		if(pauseStatus)
		{
			//게임이 꺼질때 현재 시간저장
			dSecondsBefore = System.DateTime.Now;

			// Save slot [1,6] equal to 1 enables the local notifications below.
			if(ScClientSaveData.gSaveData.nClientSaveData[1, 6] == 1)
			{
				if(ScTopMenu.gTopMenu.GetisRedFlagTimerOn())
				{
					// The delay is the time until red flags reach 8: (8 - flags - 1) × 600 seconds
					// plus the seconds left on the current flag. Example: 5 flags and 120 s left
					// give 2 × 600 + 120 = 1320 s.
					int id1 = UM_NotificationController.Instance.ScheduleLocalNotification(ScLoadLanguage.gLoadLanguage.getString("tx_TacticsCrush"), ScLoadLanguage.gLoadLanguage.getString("tx_TimeToPlay"), ((8 - ScUserData.gUserData.nRedFlags -1)*600) + ScTopMenu.gTopMenu.GetRedFlagTime());
				}
				
				// Only the longest running ad timer gets a notification. The loop is bounded by
				// strAdTime.Length, so the shop timer arrays must be at least that long.
				int aTimer = 0;
				for(int i = 0; i < ScUserData.gUserData.strAdTime.Length; ++i)
				{
					if(ScShopMenu.gShopMenu.isAdTimerOn[i])
					{
						if(aTimer < ScShopMenu.gShopMenu.nAdTimerSeconds[i])
							aTimer = ScShopMenu.gShopMenu.nAdTimerSeconds[i];
					}
				}
				if(aTimer > 0)
				{
					int id1 = UM_NotificationController.Instance.ScheduleLocalNotification(ScLoadLanguage.gLoadLanguage.getString("tx_TacticsCrush"), ScLoadLanguage.gLoadLanguage.getString("tx_TimeToWatchAd"), aTimer);
				}
				
				// The same longest-timer rule is applied to the free pick timers, again bounded by
				// the user data array length.
				aTimer = 0;
				for(int i = 0; i < ScUserData.gUserData.strFreePickTime.Length; ++i)
				{
					if(ScShopMenu.gShopMenu.isFreePickTimerOn[i])
					{
						if(aTimer < ScShopMenu.gShopMenu.nFreePickSeconds[i])
							aTimer = ScShopMenu.gShopMenu.nFreePickSeconds[i];
					}
				}
				if(aTimer > 0)
				{
					int id1 = UM_NotificationController.Instance.ScheduleLocalNotification	(ScLoadLanguage.gLoadLanguage.getString("tx_TacticsCrush"), ScLoadLanguage.gLoadLanguage.getString("tx_TimeToPick"), aTimer);
				}
			}
		}
		else
		{
			//게임을 킬때 게임이 켜지고 있는 시간을 구한다.
			UM_NotificationController.Instance.CancelAllLocalNotifications();
			// Elapsed time is recomputed in each check below as whole seconds, truncated from
			// TotalSeconds.
			dSecondsNow = System.DateTime.Now;
			// If the time away reaches the remaining red flag time, one flag is added plus one for
			// each further full 600 s, and the remainder is carried into the next countdown.
			// Example: 120 s left and 1000 s away give +1 + 880/600 = +2 flags, and a new time of
			// 600 + (-880 % 600) = 320. The count is clamped to 0..8.
			if(ScTopMenu.gTopMenu.GetisRedFlagTimerOn())
			{
				if(ScTopMenu.gTopMenu.GetRedFlagTime() - (int)(dSecondsNow - dSecondsBefore).TotalSeconds <= 0)
				{
					//깃발을 올려준다.
					ScUserData.gUserData.nRedFlags += 1 + ((int)(dSecondsNow - dSecondsBefore).TotalSeconds - ScTopMenu.gTopMenu.GetRedFlagTime())/600;
					if(ScUserData.gUserData.nRedFlags > 8)
						ScUserData.gUserData.nRedFlags = 8;
					else if (ScUserData.gUserData.nRedFlags < 0)
						ScUserData.gUserData.nRedFlags = 0;
					//남은 시간에 깃발 나오는 시간 빼준다.
					ScTopMenu.gTopMenu.SetRedFlagTime(600 + (ScTopMenu.gTopMenu.GetRedFlagTime() - (int)((dSecondsNow - dSecondsBefore).TotalSeconds)) % 600);
					
					ScTopMenu.gTopMenu.SetTopMenuDataText();
				}
				else
				{
					///그것도 아니면 남은 시간이 남아있을 뿐이다.
					ScTopMenu.gTopMenu.SetRedFlagTime(ScTopMenu.gTopMenu.GetRedFlagTime() - (int)(dSecondsNow - dSecondsBefore).TotalSeconds);
				}
			}
			// Battle flags follow the same rule with a 600 s period and a cap of 6.
			if(ScTopMenu.gTopMenu.GetisBattleFlagTimerOn())
			{
				if(ScTopMenu.gTopMenu.GetBattleFlagTime() - (int)(dSecondsNow - dSecondsBefore).TotalSeconds <= 0)
				{
					//깃발을 올려준다.
					ScUserData.gUserData.nBattleFlags += 1 + ((int)(dSecondsNow - dSecondsBefore).TotalSeconds - ScTopMenu.gTopMenu.GetBattleFlagTime())/600;
					if(ScUserData.gUserData.nBattleFlags > 6)
						ScUserData.gUserData.nBattleFlags = 6;
					else if (ScUserData.gUserData.nBattleFlags < 0)
						ScUserData.gUserData.nBattleFlags = 0;
					//남은 시간에 깃발 나오는 시간 빼준다.
					ScTopMenu.gTopMenu.SetBattleFlagTime(600 + (ScTopMenu.gTopMenu.GetBattleFlagTime() - (int)((dSecondsNow - dSecondsBefore).TotalSeconds)) % 600);
					
					ScTopMenu.gTopMenu.SetTopMenuDataText();
				}
				else
				{
					///그것도 아니면 남은 시간이 남아있을 뿐이다.
					ScTopMenu.gTopMenu.SetBattleFlagTime(ScTopMenu.gTopMenu.GetBattleFlagTime() - (int)(dSecondsNow - dSecondsBefore).TotalSeconds);
				}
			}
			// Gold flags follow the same rule with a 600 s period and a cap of 6.
			if(ScTopMenu.gTopMenu.GetisGoldFlagTimerOn())
			{
				if(ScTopMenu.gTopMenu.GetGoldFlagTime() - (int)(dSecondsNow - dSecondsBefore).TotalSeconds <= 0)
				{
					//깃발을 올려준다.
					ScUserData.gUserData.nGoldFlags += 1 + ((int)(dSecondsNow - dSecondsBefore).TotalSeconds - ScTopMenu.gTopMenu.GetGoldFlagTime())/600;
					if(ScUserData.gUserData.nGoldFlags > 6)
						ScUserData.gUserData.nGoldFlags = 6;
					else if (ScUserData.gUserData.nGoldFlags < 0)
						ScUserData.gUserData.nGoldFlags = 0;
					//남은 시간에 깃발 나오는 시간 빼준다.
					ScTopMenu.gTopMenu.SetGoldFlagTime(600 + (ScTopMenu.gTopMenu.GetGoldFlagTime() - (int)((dSecondsNow - dSecondsBefore).TotalSeconds)) % 600);
					
					ScTopMenu.gTopMenu.SetTopMenuDataText();
				}
				else
				{
					///그것도 아니면 남은 시간이 남아있을 뿐이다.
					ScTopMenu.gTopMenu.SetGoldFlagTime(ScTopMenu.gTopMenu.GetGoldFlagTime() - (int)(dSecondsNow - dSecondsBefore).TotalSeconds);
				}
			}
			// Green flags use an 1800 s period and a cap of 6. Example: 300 s left and 4000 s away
			// give +1 + 3700/1800 = +3 flags, and a new time of 1800 + (-3700 % 1800) = 1700.
			if(ScTopMenu.gTopMenu.GetisGreenFlagTimerOn())
			{
				if(ScTopMenu.gTopMenu.GetGreenFlagTime() - (int)(dSecondsNow - dSecondsBefore).TotalSeconds <= 0)
				{
					//깃발을 올려준다.
					ScUserData.gUserData.nGreenFlags += 1 + ((int)(dSecondsNow - dSecondsBefore).TotalSeconds - ScTopMenu.gTopMenu.GetGreenFlagTime())/1800;
					if(ScUserData.gUserData.nGreenFlags > 6)
						ScUserData.gUserData.nGreenFlags = 6;
					else if (ScUserData.gUserData.nGreenFlags < 0)
						ScUserData.gUserData.nGreenFlags = 0;
					//남은 시간에 깃발 나오는 시간 빼준다.
					ScTopMenu.gTopMenu.SetGreenFlagTime(1800 + (ScTopMenu.gTopMenu.GetGreenFlagTime() - (int)((dSecondsNow - dSecondsBefore).TotalSeconds)) % 1800);
					
					ScTopMenu.gTopMenu.SetTopMenuDataText();
				}
				else
				{
					///그것도 아니면 남은 시간이 남아있을 뿐이다.
					ScTopMenu.gTopMenu.SetGreenFlagTime(ScTopMenu.gTopMenu.GetGreenFlagTime() - (int)(dSecondsNow - dSecondsBefore).TotalSeconds);
				}
			}
			
			// Only running ad timers are reduced by the time away, and a result at or below zero
			// is stored as 0.
			for(int i = 0; i < ScUserData.gUserData.strAdTime.Length; ++i)
			{
				if(ScShopMenu.gShopMenu.isAdTimerOn[i])
				{
					if(ScShopMenu.gShopMenu.nAdTimerSeconds[i] - (int)(dSecondsNow - dSecondsBefore).TotalSeconds > 0)
						ScShopMenu.gShopMenu.nAdTimerSeconds[i] -= (int)(dSecondsNow - dSecondsBefore).TotalSeconds;
					else
						ScShopMenu.gShopMenu.nAdTimerSeconds[i] = 0;
				}
			}
			// Running free pick timers are reduced the same way and also floor at 0.
			for(int i = 0; i < ScUserData.gUserData.strFreePickTime.Length; ++i)
			{
				if(ScShopMenu.gShopMenu.isFreePickTimerOn[i])
				{
					if(ScShopMenu.gShopMenu.nFreePickSeconds[i] - (int)(dSecondsNow - dSecondsBefore).TotalSeconds > 0)
						ScShopMenu.gShopMenu.nFreePickSeconds[i] -= (int)(dSecondsNow - dSecondsBefore).TotalSeconds;
					else
						ScShopMenu.gShopMenu.nFreePickSeconds[i] = 0;
				}
			}

			// Coming back from the background always leaves the review flag cleared.
			if(ScPopUpMenu.gPopUpMenu.isReviewOn)
				ScPopUpMenu.gPopUpMenu.isReviewOn = false;
		}
	}
}

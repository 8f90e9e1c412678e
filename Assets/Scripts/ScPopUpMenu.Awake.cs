/*
 * Builds the popup menu's whole runtime setup in one Awake pass: it registers the instance in the
 * static gPopUpMenu, keeps it alive across scene loads, resets its state fields and sizes its
 * arrays. It then resolves every popup panel, text, image and button under the "PopUpMenu UI"
 * child by hierarchy path and stores them in fields. Finally it wires each button's onClick to a
 * handler method of this class, passing either the button's own btn index or an action code for
 * EventPopupMenu, and fills vUnitResultPos with fixed coordinates. Child lookups depend on parent
 * fields being assigned first, so the order of statements matters.
 */
using Facebook.Unity;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class ScPopUpMenu : MonoBehaviour
{
	/// <summary>
	/// Runs once when the component is created, before any Start, so all fields the handlers use
	/// are filled before a button can be clicked. Each lookup and listener below depends on lookups
	/// made above it.
	/// </summary>
	private void Awake ()
	{
		// Publishes this instance through the static field so other code reaches the popups
		// without a scene search. Every Awake assigns it, so the most recently created instance is
		// the one held.
		gPopUpMenu = this;
		// Keeps the popup object, and through it every popup child found below, alive when scenes
		// change, so the cached references stay valid across loads.
		DontDestroyOnLoad (gameObject);

		// Resets the flags and counters to fixed starting values each time Awake runs, before any
		// handler can read them.
		isBack = true;
		nExtraAction = 0;

		// Fixed sizes bound every index used below. btn has 90 slots, so every literal index and
		// every BTN_ constant used with it must lie from 0 to 89, or the assignment throws
		// IndexOutOfRangeException and the rest of Awake is skipped.
		btn = new Button[90];
		btnLanguage = new Button[4];
		_imgDefMapButton = new Image[10];
		_imgEventBanner = new Image[3];
		_strEvent = new string[3];
		_objShopItem = new GameObject[2];
		spUnitResultText = new Sprite[4, 2];
		spAttendanceMark = new Sprite[2];
        _spDefMapBuff = new Sprite[3];
        Agreement = new GameObject[2];
		AgreementCheck = new GameObject[2];
		// A new bool array starts with both entries false, so both agreements begin unchecked.
		isAgree = new bool[2];
		objUnitListCard = new GameObject[11];
		txAgreement = new Text[2];
		_nDefMapNow = 0;
		// Starts at -1, unlike the zero counters beside it, so code reading it can tell this
		// starting value apart from index 0.
		_nTempIndex = -1;
		_nRewardListNow = 0;
		_nTownPopUpStep = 0;
		// FindChild returns null when the path does not match, and reading .gameObject or calling
		// GetComponent on that null throws NullReferenceException, which aborts Awake and leaves
		// every later field and listener unset. Paths are relative to this transform and must
		// match the hierarchy names exactly, including spelling.
		ResultEffect0 = transform.FindChild ("PopUpMenu UI/Eff_Result00").gameObject;
		ResultEffect1 = transform.FindChild ("PopUpMenu UI/Eff_Result01").gameObject;
		BattleSelectPopUp = transform.FindChild ("PopUpMenu UI/BattleSelect_PopUp").gameObject;
		TownStartLoding = transform.FindChild ("PopUpMenu UI/TownStart_Loding").gameObject;
		QuestAlram = transform.FindChild ("PopUpMenu UI/Quest_Alram").gameObject;
		NetLoading = transform.FindChild ("PopUpMenu UI/Net_Loading").gameObject;
		ShopBuyLoading = transform.FindChild ("PopUpMenu UI/ShopBuy_Loading").gameObject;
		BlackBG = transform.FindChild ("PopUpMenu UI/img_BG").gameObject;
		ButtonBlock = transform.FindChild ("PopUpMenu UI/ButtonBlock").gameObject;
		BasePopUp = transform.FindChild ("PopUpMenu UI/Base_PopUp").gameObject;
		TradePopUp = transform.FindChild ("PopUpMenu UI/Trade_PopUp").gameObject;
		IconMsgPopUp = transform.FindChild ("PopUpMenu UI/IconMsg_PopUp").gameObject;
		ShopBuyPopUp = transform.FindChild ("PopUpMenu UI/ShopBuy_PopUp").gameObject;
		DefMapPopUp = transform.FindChild ("PopUpMenu UI/DefMap_PopUp").gameObject;
		ArenaRewardPopUp = transform.FindChild ("PopUpMenu UI/Reward_PopUp").gameObject;
		UnitGachaPopUp = transform.FindChild ("PopUpMenu UI/UnitGacha_PopUp").gameObject;
		OptionPopUp = transform.FindChild ("PopUpMenu UI/Option_PopUp").gameObject;
		NoticePopUp = transform.FindChild ("PopUpMenu UI/Notice_PopUp").gameObject;
		AttendancePopUp = transform.FindChild ("PopUpMenu UI/Attendance_PopUp").gameObject;
		AdvertisementPopUp = transform.FindChild ("PopUpMenu UI/Advertisement_PopUp").gameObject;
		EventBanner_PopUp = transform.FindChild ("PopUpMenu UI/EventBanner_PopUp").gameObject;
		CoolingOff_PopUp = transform.FindChild ("PopUpMenu UI/CoolingOff_PopUp").gameObject;
		Language_PopUp = transform.FindChild ("PopUpMenu UI/Language_PopUp").gameObject;		
		Agreement_PopUp = transform.FindChild ("PopUpMenu UI/Agreement_PopUp").gameObject;		
		Input_PopUp = transform.FindChild ("PopUpMenu UI/Input_PopUp").gameObject;
		Recommended_PopUp = transform.FindChild ("PopUpMenu UI/Recommended_PopUp").gameObject;
		ArenaPointInfo_PopUp = transform.FindChild ("PopUpMenu UI/ArenaPointInfo_PopUp").gameObject;
		DeployInfo_PopUp = transform.FindChild ("PopUpMenu UI/DeployInfo_PopUp").gameObject;
		Quit_PopUp = transform.FindChild ("PopUpMenu UI/Quit_PopUp").gameObject;
		BattleSelectPopUp2 = transform.FindChild ("PopUpMenu UI/BattleSelect_PopUp2").gameObject;
		// Searched under BattleSelectPopUp2, so it must come after that field is assigned.
		HotTime = BattleSelectPopUp2.transform.FindChild ("pfHotTime").gameObject;
		ItemPromotionPopUp = transform.FindChild ("PopUpMenu UI/ItemPromotion_PopUp").gameObject;

		// These groups are children of OptionPopUp and are looked up through its transform, so
		// OptionPopUp must already be set. The same parent-before-child order holds for the
		// notice, cooling-off, agreement and gacha lookups below.
		OptionSettingGroup = OptionPopUp.transform.FindChild ("SettingGroup").gameObject;
		OptionInfoGroup = OptionPopUp.transform.FindChild ("InfoGroup").gameObject;
		Credit = OptionPopUp.transform.FindChild ("Credit").gameObject;

		// The paths include an intermediate level, for example "Notice/content", so FindChild
		// walks nested children in one call.
		_objAttendanceMark = AttendancePopUp.transform.FindChild ("Attendance/img_Mark").gameObject;
		NoticeContent = NoticePopUp.transform.FindChild ("Notice/content").gameObject;
		txNotice = NoticeContent.transform.FindChild ("tx_Notice").GetComponent<Text> ();
		CoolingOffContent = CoolingOff_PopUp.transform.FindChild ("CoolingOff/content").gameObject;
		txCoolingOff = CoolingOffContent.transform.FindChild ("tx_CoolingOff").GetComponent<Text>();

		// Builds the names "Agreement0" and "Agreement1" from the loop index, so slot i of
		// Agreement and AgreementCheck always belong to the same panel. The bound 2 matches both
		// array sizes.
		for (int i = 0; i < 2; i++)
		{
			Agreement[i] = Agreement_PopUp.transform.FindChild ("Agreement" + i).gameObject;
			AgreementCheck [i] = Agreement [i].transform.FindChild ("img_Check").gameObject;
		}
		AgreementDetail = Agreement_PopUp.transform.FindChild ("AgreementDetail").gameObject;
		AgreementScroll = AgreementDetail.transform.FindChild ("List").gameObject;
		AgreementContent = AgreementScroll.transform.FindChild ("content").gameObject;
		txAgreement[0] = AgreementContent.transform.FindChild("tx_Detail0").GetComponent<Text>();
		// Looked up under the first detail text's own transform rather than under content, so
		// tx_Detail1 must sit as a child of tx_Detail0 in the hierarchy.
		txAgreement[1] = txAgreement[0].transform.FindChild("tx_Detail1").GetComponent<Text>();
		txAgreementTitle = Agreement_PopUp.transform.FindChild("tx_Title_Agreement").GetComponent <Text>();

		// These Images sit on the same nodes as the buttons stored in btn[19], btn[20] and btn[22]
		// to btn[39], giving direct access to the graphics of those buttons alongside their click
		// handling.
		_imgOptionSetting = OptionPopUp.transform.FindChild ("btn_Setting").GetComponent<Image> ();
		_imgOptionInfo = OptionPopUp.transform.FindChild ("btn_Info").GetComponent<Image> ();
		_imgOptionPerformanceHigh = OptionSettingGroup.transform.FindChild ("Performance/btn_High").GetComponent<Image> ();
		_imgOptionPerformanceMiddle = OptionSettingGroup.transform.FindChild ("Performance/btn_Middle").GetComponent<Image> ();
		_imgOptionPerformanceLow = OptionSettingGroup.transform.FindChild ("Performance/btn_Low").GetComponent<Image> ();
		_imgOptionBgmOn = OptionSettingGroup.transform.FindChild ("SoundBgm/btn_On").GetComponent<Image> ();
		_imgOptionBgmOff = OptionSettingGroup.transform.FindChild ("SoundBgm/btn_Off").GetComponent<Image> ();
		_imgOptionEffOn = OptionSettingGroup.transform.FindChild ("SoundEff/btn_On").GetComponent<Image> ();
		_imgOptionEffOff = OptionSettingGroup.transform.FindChild ("SoundEff/btn_Off").GetComponent<Image> ();
		_imgOptionVibrationOn = OptionSettingGroup.transform.FindChild ("VibrationAlarm/btn_On").GetComponent<Image> ();
		_imgOptionVibrationOff = OptionSettingGroup.transform.FindChild ("VibrationAlarm/btn_Off").GetComponent<Image> ();
		_imgOptionPreventSleepOn = OptionSettingGroup.transform.FindChild ("PreventSleep/btn_On").GetComponent<Image> ();
		_imgOptionPreventSleepOff = OptionSettingGroup.transform.FindChild ("PreventSleep/btn_Off").GetComponent<Image> ();
		_imgOptionPushAlarmOn = OptionSettingGroup.transform.FindChild ("PushAlarm/btn_On").GetComponent<Image> ();
		_imgOptionPushAlarmOff = OptionSettingGroup.transform.FindChild ("PushAlarm/btn_Off").GetComponent<Image> ();
		// Event0 to Event2 are also stored as buttons btn[45] to btn[47], so slot k of
		// _imgEventBanner is the image of btn[45 + k].
		_imgEventBanner[0] = EventBanner_PopUp.transform.FindChild("Event/Event0").GetComponent<Image>();
		_imgEventBanner[1] = EventBanner_PopUp.transform.FindChild("Event/Event1").GetComponent<Image>();
		_imgEventBanner[2] = EventBanner_PopUp.transform.FindChild("Event/Event2").GetComponent<Image>();

		// Resources.Load looks the path up under a Resources folder and returns null when nothing
		// is found; the as Sprite cast also yields null when the asset is not a Sprite, so a
		// missing file leaves a null slot instead of throwing here.
		spAttendanceMark[0] = Resources.Load ("Images/AttendanceUI/Img_BG_AttendanceMark0", typeof(Sprite)) as Sprite;
		spAttendanceMark[1] = Resources.Load ("Images/AttendanceUI/Img_BG_AttendanceMark1", typeof(Sprite)) as Sprite;

		_spDefMapBuff[0] = Resources.Load ("Images/UnitInfoUI/Img_BG_DefMapBuff0", typeof(Sprite)) as Sprite;
		_spDefMapBuff[1] = Resources.Load ("Images/UnitInfoUI/Img_BG_DefMapBuff1", typeof(Sprite)) as Sprite;
		_spDefMapBuff[2] = Resources.Load ("Images/UnitInfoUI/Img_BG_DefMapBuff2", typeof(Sprite)) as Sprite;
        
		objNameRibbon = UnitGachaPopUp.transform.FindChild ("NameRibbon").gameObject;
		objGradeStar = UnitGachaPopUp.transform.FindChild ("GradeStar").gameObject;
		objMultiGachaResult = UnitGachaPopUp.transform.FindChild ("MultiGachaResult").gameObject;
		objResultText = UnitGachaPopUp.transform.FindChild ("ResultText").gameObject;
		objResultTextSuccecss = objResultText.transform.FindChild ("Success").gameObject;
		objResultTextFailure = objResultText.transform.FindChild ("Failure").gameObject;

		// Uses the array length, 11, so the names run from pfUnitListCard0 to pfUnitListCard10;
		// resizing objUnitListCard changes how many children must exist under MultiGachaResult.
		for (int i = 0; i < objUnitListCard.Length; i++) {
			objUnitListCard [i] = objMultiGachaResult.transform.FindChild ("pfUnitListCard" + i).gameObject;
		}

		// The path is a Resources path and must match the project folder name exactly as written,
		// "Prefebs"; a mismatch returns null without an error here.
		_pfAttendance = Resources.Load ("Prefebs/SnMenu/pfAttendance") as GameObject;
		_ConfirmButton = BasePopUp.transform.FindChild ("ConfirmButton").gameObject;
		_RewardItem = BasePopUp.transform.FindChild ("RewardItem").gameObject;
		_ItemInfo = BasePopUp.transform.FindChild ("ItemInfo").gameObject;
		_TutorialButton = BasePopUp.transform.FindChild ("TutorialButton").gameObject;
		_EmptyButton = BasePopUp.transform.FindChild ("EmptyButton").gameObject;
		// TradePopUp, IconMsgPopUp and the popups below use the same parent-first order: each
		// group node is stored first and its children are found through it.
		_MaxUpStatus = TradePopUp.transform.FindChild ("MaxUpStatus").gameObject;
		_TradeIcon = TradePopUp.transform.FindChild ("pf_Icon").gameObject;

		_EquipNew = IconMsgPopUp.transform.FindChild ("EquipNew").gameObject;
		_EquipChange = IconMsgPopUp.transform.FindChild ("EquipChange").gameObject;
		_EquipItemNow = _EquipChange.transform.FindChild ("EquipItemNow").gameObject;
		_EquipItemChange = _EquipChange.transform.FindChild ("EquipItemChange").gameObject;
		_EquipNewIcon = _EquipNew.transform.FindChild ("pfItemIcon/EquipItem").gameObject;
		_EquipNowIcon = _EquipChange.transform.FindChild ("EquipItemNow/pfItemIcon/EquipItem").gameObject;
		_EquipChangeIcon = _EquipChange.transform.FindChild ("EquipItemChange/pfItemIcon/EquipItem").gameObject;

		_RewardAtt = ArenaRewardPopUp.transform.FindChild ("RewardAtt").gameObject;
		_RewardDef = ArenaRewardPopUp.transform.FindChild ("RewardDef").gameObject;
		_RewardStreak = ArenaRewardPopUp.transform.FindChild ("RewardStreak").gameObject;

		_PromotionNowIcon = ItemPromotionPopUp.transform.FindChild("img_BG1/ItemNow").gameObject;
		_PromotionRefineIcon = ItemPromotionPopUp.transform.FindChild("img_BG1/ItemRefinePromotion").gameObject;

		_txBaseTitle = BasePopUp.transform.FindChild ("tx_Title").GetComponent<Text> ();
		_txBaseMessage = BasePopUp.transform.FindChild ("tx_Message").GetComponent<Text> ();
		_txRewardAmount = _RewardItem.transform.FindChild ("tx_RewardAmount").GetComponent<Text> ();
		_txTradeTitle = TradePopUp.transform.FindChild ("tx_Title").GetComponent<Text> ();
		_txTradeMessage = TradePopUp.transform.FindChild ("tx_Message").GetComponent<Text> ();
		_txTradePrice = TradePopUp.transform.FindChild ("tx_Price").GetComponent<Text> ();
		_txNowMax = _MaxUpStatus.transform.FindChild ("tx_NowMax").GetComponent<Text> ();
		_txNextMax = _MaxUpStatus.transform.FindChild ("tx_NextMax").GetComponent<Text> ();
		_txQuestTitle = QuestAlram.transform.FindChild ("tx_Title").GetComponent<Text> ();

		_txEquipNewName = _EquipNew.transform.FindChild ("tx_ItemName").GetComponent<Text> ();
		_txEquipNewStatus = _EquipNew.transform.FindChild ("tx_ItemStat").GetComponent<Text> ();
		_txEquipNowName = _EquipChange.transform.FindChild ("EquipItemNow/tx_ItemName").GetComponent<Text> ();
		_txEquipNowStatus = _EquipChange.transform.FindChild ("EquipItemNow/tx_ItemStat").GetComponent<Text> ();
		_txEquipChangeName = _EquipChange.transform.FindChild ("EquipItemChange/tx_ItemName").GetComponent<Text> ();
		_txEquipChangeStatus = _EquipChange.transform.FindChild ("EquipItemChange/tx_ItemStat").GetComponent<Text> ();

		_txShopGoodsName = ShopBuyPopUp.transform.FindChild ("tx_Name").GetComponent<Text> ();
		_txShopGoodsPrice = ShopBuyPopUp.transform.FindChild ("tx_Price").GetComponent<Text> ();
		_txPopUp_Msg_BuyShop = ShopBuyPopUp.transform.FindChild ("tx_PopUp_Msg_BuyShop").GetComponent<Text> ();
		_txWatchAd = ShopBuyPopUp.transform.FindChild ("tx_WatchAd").GetComponent<Text> ();
		_txInputField = Input_PopUp.transform.FindChild ("InputField/Text").GetComponent<Text> ();
		_txItemPromotionPriceNormal = ItemPromotionPopUp.transform.FindChild ("NormalPromotion/tx_Price").GetComponent<Text> ();
		_txItemPromotionPriceRefine = ItemPromotionPopUp.transform.FindChild ("RefinePromotion/tx_Price").GetComponent<Text> ();

		// _objShopItem has two slots, matching the item0 and item1 children looked up here.
		_imgRewardIcon = _RewardItem.transform.FindChild ("img_RewardIcon").GetComponent<Image> ();
		_imgTradeMoneyType = TradePopUp.transform.FindChild ("img_BG_Money").GetComponent<Image> ();
		_objShopItem[0] = ShopBuyPopUp.transform.FindChild ("item0").gameObject;
		_objShopItem[1] = ShopBuyPopUp.transform.FindChild ("item1").gameObject;
		_imgShopMoneyType = ShopBuyPopUp.transform.FindChild ("img_MoneyType").GetComponent<Image> ();

		// The btn index is the identity other code uses for a button, not its order in the
		// hierarchy, so indices are assigned out of sequence below, for example 9 and 10 before 7
		// and 8. Changing an index means changing every handler call and comparison that uses that
		// number.
		btn [0] = BasePopUp.transform.FindChild ("btn_Base_Ok").GetComponent<Button> ();
		btn [1] = _ConfirmButton.transform.FindChild ("btn_Confirm_Ok").GetComponent<Button> ();
		btn [2] = _ConfirmButton.transform.FindChild ("btn_Confirm_Cancel").GetComponent<Button> ();

		btn [3] = TradePopUp.transform.FindChild ("btn_Ok").GetComponent<Button> ();
		btn [4] = TradePopUp.transform.FindChild ("btn_Cancel").GetComponent<Button> ();

		btn [5] = BattleSelectPopUp.transform.FindChild ("btn_Ok").GetComponent<Button> ();
		btn [6] = BattleSelectPopUp.transform.FindChild ("btn_Cancel").GetComponent<Button> ();

		btn [9] = QuestAlram.transform.FindChild ("btn_Quest").GetComponent<Button> ();
		btn [10] = QuestAlram.transform.FindChild ("btn_Ok").GetComponent<Button> ();

		btn [7] = IconMsgPopUp.transform.FindChild ("btn_Ok").GetComponent<Button> ();
		btn [8] = IconMsgPopUp.transform.FindChild ("btn_Cancel").GetComponent<Button> ();

		btn [11] = ShopBuyPopUp.transform.FindChild ("btn_Ok").GetComponent<Button> ();
		btn [12] = ShopBuyPopUp.transform.FindChild ("btn_Cancel").GetComponent<Button> ();

		btn [13] = DefMapPopUp.transform.FindChild ("btn_Ok").GetComponent<Button> ();
		btn [14] = DefMapPopUp.transform.FindChild ("btn_Cancel").GetComponent<Button> ();

		btn [15] = ArenaRewardPopUp.transform.FindChild ("btn_Left").GetComponent<Button> ();
		btn [16] = ArenaRewardPopUp.transform.FindChild ("btn_Right").GetComponent<Button> ();
		btn [17] = ArenaRewardPopUp.transform.FindChild ("btn_Confirm").GetComponent<Button> ();

		btn [18] = UnitGachaPopUp.transform.FindChild ("btn_Confirm").GetComponent<Button> ();

		btn [19] = OptionPopUp.transform.FindChild ("btn_Setting").GetComponent<Button> ();
		btn [20] = OptionPopUp.transform.FindChild ("btn_Info").GetComponent<Button> ();
		btn [21] = OptionPopUp.transform.FindChild ("btn_Confirm").GetComponent<Button> ();

		// The performance buttons take 37 to 39 although they sit before the sound buttons 22 to
		// 31 in the layout; the listeners below pass these same numbers to
		// EventOptionPopUpBtnSetting.
		btn [37] = OptionSettingGroup.transform.FindChild ("Performance/btn_High").GetComponent<Button> ();
		btn [38] = OptionSettingGroup.transform.FindChild ("Performance/btn_Middle").GetComponent<Button> ();
		btn [39] = OptionSettingGroup.transform.FindChild ("Performance/btn_Low").GetComponent<Button> ();
		btn [22] = OptionSettingGroup.transform.FindChild ("SoundBgm/btn_On").GetComponent<Button> ();
		btn [23] = OptionSettingGroup.transform.FindChild ("SoundBgm/btn_Off").GetComponent<Button> ();
		btn [24] = OptionSettingGroup.transform.FindChild ("SoundEff/btn_On").GetComponent<Button> ();
		btn [25] = OptionSettingGroup.transform.FindChild ("SoundEff/btn_Off").GetComponent<Button> ();
		btn [26] = OptionSettingGroup.transform.FindChild ("VibrationAlarm/btn_On").GetComponent<Button> ();
		btn [27] = OptionSettingGroup.transform.FindChild ("VibrationAlarm/btn_Off").GetComponent<Button> ();
		btn [28] = OptionSettingGroup.transform.FindChild ("PreventSleep/btn_On").GetComponent<Button> ();
		btn [29] = OptionSettingGroup.transform.FindChild ("PreventSleep/btn_Off").GetComponent<Button> ();
		btn [30] = OptionSettingGroup.transform.FindChild ("PushAlarm/btn_On").GetComponent<Button> ();
		btn [31] = OptionSettingGroup.transform.FindChild ("PushAlarm/btn_Off").GetComponent<Button> ();
		btn [32] = OptionInfoGroup.transform.FindChild ("btn_Notice").GetComponent<Button> ();
		btn [33] = OptionInfoGroup.transform.FindChild ("btn_Official").GetComponent<Button> ();
		btn [34] = OptionInfoGroup.transform.FindChild ("btn_Credit").GetComponent<Button> ();
		btn [35] = OptionInfoGroup.transform.FindChild ("btn_Attendance").GetComponent<Button> ();
		btn [36] = OptionInfoGroup.transform.FindChild ("btn_Language").GetComponent<Button> ();

		btn [40] = NoticePopUp.transform.FindChild ("btn_Confirm").GetComponent<Button> ();
		btn [41] = AttendancePopUp.transform.FindChild ("btn_Confirm").GetComponent<Button> ();
		btn [42] = Credit.transform.FindChild ("btn_Confirm").GetComponent<Button> ();

		btn [51] = Language_PopUp.transform.FindChild ("btn_Confirm").GetComponent<Button> ();

		btn [43] = AdvertisementPopUp.transform.FindChild ("btn_Purchase").GetComponent<Button> ();
		btn [44] = AdvertisementPopUp.transform.FindChild ("btn_Cancel").GetComponent<Button> ();

		btn [45] = EventBanner_PopUp.transform.FindChild("Event/Event0").GetComponent<Button>();
		btn [46] = EventBanner_PopUp.transform.FindChild("Event/Event1").GetComponent<Button>();
		btn [47] = EventBanner_PopUp.transform.FindChild("Event/Event2").GetComponent<Button>();

		btn [48] = EventBanner_PopUp.transform.FindChild("btn_NotToday").GetComponent<Button>();
		btn [49] = EventBanner_PopUp.transform.FindChild("btn_Confirm").GetComponent<Button>();

		btn [50] = CoolingOff_PopUp.transform.FindChild("btn_Confirm").GetComponent<Button>();

		btn [52] = Agreement [0].transform.FindChild ("btn_Agreement").GetComponent<Button> ();
		btn [53] = Agreement [1].transform.FindChild ("btn_Agreement").GetComponent<Button> ();
		btn [54] = Agreement [0].transform.FindChild ("btn_Detail").GetComponent<Button> ();
		btn [55] = Agreement [1].transform.FindChild ("btn_Detail").GetComponent<Button> ();
		btn [56] = AgreementDetail.transform.FindChild ("btn_Confirm").GetComponent<Button> ();
		btn [57] = Agreement_PopUp.transform.FindChild ("btn_Confirm").GetComponent<Button> ();

		btn [60] = Recommended_PopUp.transform.FindChild ("btn_Confirm").GetComponent<Button> ();
		btn [61] = ArenaPointInfo_PopUp.transform.FindChild ("btn_Confirm").GetComponent<Button> ();
		btn [62] = DeployInfo_PopUp.transform.FindChild ("btn_Confirm").GetComponent<Button> ();

		btn [58] = Input_PopUp.transform.FindChild ("btn_Confirm").GetComponent<Button> ();
		btn [59] = Input_PopUp.transform.FindChild ("btn_Cancel").GetComponent<Button> ();

		btn [63] = Quit_PopUp.transform.FindChild ("btn_Link0").GetComponent<Button> ();
		// The named constants index the same 90-slot array as the literals, so their values must
		// stay below 90 and must not coincide with a literal index used here, or one assignment
		// overwrites another.
		btn [BTN_QUIT_LINK_1] = Quit_PopUp.transform.FindChild ("btn_Link1").GetComponent<Button> ();
		btn [BTN_QUIT_CONFIRM] = Quit_PopUp.transform.FindChild ("btn_Confirm").GetComponent<Button> ();
		btn [BTN_QUIT_CANCEL] = Quit_PopUp.transform.FindChild ("btn_Cancel").GetComponent<Button> ();

		btn [BTN_NOTICE_CAFE] = NoticePopUp.transform.FindChild ("btn_Cafe").GetComponent<Button> ();

		btn [BTN_TUTORIAL_0] = _TutorialButton.transform.FindChild ("btn_Tutorial0").GetComponent<Button> ();
		btn [BTN_TUTORIAL_1] = _TutorialButton.transform.FindChild ("btn_Tutorial1").GetComponent<Button> ();
		btn [BTN_TUTORIAL_CANCEL] = _TutorialButton.transform.FindChild ("btn_Cancel").GetComponent<Button> ();

		btn [BTN_BATTLESELECT_MISSION] = BattleSelectPopUp2.transform.FindChild ("btn_Mission").GetComponent<Button> ();
		btn [BTN_BATTLESELECT_ARENA] = BattleSelectPopUp2.transform.FindChild ("btn_Arena").GetComponent<Button> ();
		btn [BTN_BATTLESELECT_LABYRINTH] = BattleSelectPopUp2.transform.FindChild ("btn_Labyrinth").GetComponent<Button> ();
		btn [BTN_BATTLESELECT_BATTLEFIELD] = BattleSelectPopUp2.transform.FindChild ("btn_BattleField").GetComponent<Button> ();
		btn [BTN_BATTLESELECT_CANCEL] = BattleSelectPopUp2.transform.FindChild ("btn_Cancel").GetComponent<Button> ();

		btn [BTN_ITEMPROMOTION_NORMAL] = ItemPromotionPopUp.transform.FindChild ("NormalPromotion/btn_Promotion").GetComponent<Button> ();
		btn [BTN_ITEMPROMOTION_REFINE] = ItemPromotionPopUp.transform.FindChild ("RefinePromotion/btn_Promotion").GetComponent<Button> ();
		btn [BTN_ITEMPROMOTION_CANCEL] = ItemPromotionPopUp.transform.FindChild ("btn_Cancel").GetComponent<Button> ();

		btn [BTN_EMPTY_BTN_0] = _EmptyButton.transform.FindChild ("btn_0").GetComponent<Button> ();
		btn [BTN_EMPTY_BTN_1] = _EmptyButton.transform.FindChild ("btn_1").GetComponent<Button> ();
		btn [BTN_EMPTY_BTN_2] = _EmptyButton.transform.FindChild ("btn_2").GetComponent<Button> ();

	
		// Slot order follows the list order Korean, English, Chinese, Japanese, and the listeners
		// below pass that same slot number to EventLanguagePopUp, so reordering the list changes
		// which language each number means.
		btnLanguage [0] = Language_PopUp.transform.FindChild ("List/Korean/btn_Select").GetComponent<Button> ();
		btnLanguage [1] = Language_PopUp.transform.FindChild ("List/English/btn_Select").GetComponent<Button> ();
		btnLanguage [2] = Language_PopUp.transform.FindChild ("List/Chinese/btn_Select").GetComponent<Button> ();
		btnLanguage [3] = Language_PopUp.transform.FindChild ("List/Japanese/btn_Select").GetComponent<Button> ();

		// Each anonymous delegate captures a literal number, not a loop variable, so every button
		// keeps its own value. EventOptionPopUp receives the button's own btn index to tell the
		// tab and credit buttons apart.
		btn [19].onClick.AddListener (delegate() {
			EventOptionPopUp (19);
		});
		btn [20].onClick.AddListener (delegate() {
			EventOptionPopUp (20);
		});
		btn [34].onClick.AddListener (delegate() {
			EventOptionPopUp (34);
		});
		btn [42].onClick.AddListener (delegate() {
			EventOptionPopUp (42);
		});
		// Each setting button passes its own btn index, so EventOptionPopUpBtnSetting must
		// recognise 22 to 31 and 37 to 39 to know which option and which state was pressed.
		btn [37].onClick.AddListener (delegate() {
			EventOptionPopUpBtnSetting (37);
		});
		btn [38].onClick.AddListener (delegate() {
			EventOptionPopUpBtnSetting (38);
		});
		btn [39].onClick.AddListener (delegate() {
			EventOptionPopUpBtnSetting (39);
		});
		btn [23].onClick.AddListener (delegate() {
			EventOptionPopUpBtnSetting (23);
		});
		btn [22].onClick.AddListener (delegate() {
			EventOptionPopUpBtnSetting (22);
		});
		btn [23].onClick.AddListener (delegate() {
			EventOptionPopUpBtnSetting (23);
		});
		btn [24].onClick.AddListener (delegate() {
			EventOptionPopUpBtnSetting (24);
		});
		btn [25].onClick.AddListener (delegate() {
			EventOptionPopUpBtnSetting (25);
		});
		btn [26].onClick.AddListener (delegate() {
			EventOptionPopUpBtnSetting (26);
		});
		btn [27].onClick.AddListener (delegate() {
			EventOptionPopUpBtnSetting (27);
		});
		btn [28].onClick.AddListener (delegate() {
			EventOptionPopUpBtnSetting (28);
		});
		btn [29].onClick.AddListener (delegate() {
			EventOptionPopUpBtnSetting (29);
		});
		btn [30].onClick.AddListener (delegate() {
			EventOptionPopUpBtnSetting (30);
		});
		btn [31].onClick.AddListener (delegate() {
			EventOptionPopUpBtnSetting (31);
		});
		// Banner buttons pass their btn index, 45 to 47; subtracting 45 gives the matching slot of
		// _imgEventBanner and _strEvent, both sized 3.
		btn [45].onClick.AddListener (delegate() {
			EventEvBannerPopUp (45);
		});
		btn [46].onClick.AddListener (delegate() {
			EventEvBannerPopUp (46);
		});
		btn [47].onClick.AddListener (delegate() {
			EventEvBannerPopUp (47);
		});

		// 52 and 53 are the agree buttons of Agreement0 and Agreement1, 54 and 55 their detail
		// buttons, and 56 the detail panel's confirm; EventAgreementPopUp separates them by these
		// numbers.
		btn [52].onClick.AddListener (delegate() {
			EventAgreementPopUp (52);
		});
		btn [53].onClick.AddListener (delegate() {
			EventAgreementPopUp (53);
		});
		btn [54].onClick.AddListener (delegate() {
			EventAgreementPopUp (54);
		});
		btn [55].onClick.AddListener (delegate() {
			EventAgreementPopUp (55);
		});
		btn [56].onClick.AddListener (delegate() {
			EventAgreementPopUp (56);
		});

		btnLanguage [0].onClick.AddListener (delegate() {
			EventLanguagePopUp (0);
		});
		btnLanguage [1].onClick.AddListener (delegate() {
			EventLanguagePopUp (1);
		});
		btnLanguage [2].onClick.AddListener (delegate() {
			EventLanguagePopUp (2);
		});
		btnLanguage [3].onClick.AddListener (delegate() {
			EventLanguagePopUp (3);
		});

		// The two link buttons go to EventQuitPopUp with their own indices, while the quit popup's
		// confirm and cancel are routed through EventPopupMenu further down.
		btn [63].onClick.AddListener (delegate() {
			EventQuitPopUp (63);
		});
		btn [BTN_QUIT_LINK_1].onClick.AddListener (delegate() {
			EventQuitPopUp (BTN_QUIT_LINK_1);
		});

		// From here the argument is an action code for EventPopupMenu, not the button index. Many
		// dismiss and cancel buttons across different popups share code 0, so they all take the
		// same path in EventPopupMenu.
		btn [0].onClick.AddListener (delegate() {
			EventPopupMenu (0);// Base_OK
		});
		// Confirm OK and Confirm Cancel both pass 0, so EventPopupMenu receives the same argument
		// for either button.
		btn [1].onClick.AddListener (delegate() {
			EventPopupMenu (0);//Confirm_Ok
		});
		btn [2].onClick.AddListener (delegate() {
			EventPopupMenu (0);//Confirm_Cancel
		});
		btn [4].onClick.AddListener (delegate() {
			EventPopupMenu (0);//Trade에서 취소 누름
		});
		// BattleSelect OK passes 14, while its cancel passes 0 like the other dismiss buttons.
		btn [5].onClick.AddListener (delegate() {
			EventPopupMenu (14);//BattleSelect에서 Ok 누름
			
		});
		btn [6].onClick.AddListener (delegate() {
			EventPopupMenu (0);//BattleSelect에서 Cancle
		});

		btn [9].onClick.AddListener (delegate() {
			EventPopupMenu (16);//Quest 에서 바로가기
		});
		btn [10].onClick.AddListener (delegate() {
			EventPopupMenu (17);//Quest 에서 OK
		});
		btn [7].onClick.AddListener (delegate() {
			EventPopupMenu (15);//캐릭터에서 OK
		});
		btn [8].onClick.AddListener (delegate() {
			EventPopupMenu (0);//캐릭터에서 취소
		});
		btn [11].onClick.AddListener (delegate() {
			EventPopupMenu (18);//상점에서 구매 버튼
		});
		btn [12].onClick.AddListener (delegate() {
			EventPopupMenu (0);//상점에서 취소 버튼 
		});
		btn [13].onClick.AddListener (delegate() {
			EventPopupMenu (20);//Defence Map Start BTN
		});
		btn [14].onClick.AddListener (delegate() {
			EventPopupMenu (0);//Defence Map Cancel BTN
		});
		// Gacha confirm uses code 24 rather than 0, so closing the gacha result goes through its
		// own branch of EventPopupMenu.
		btn [18].onClick.AddListener (delegate() {
			EventPopupMenu (24);//Unit Gacha Result
		});
		btn [21].onClick.AddListener (delegate() {
			EventPopupMenu (0);//Option Confirm BTN
		});
		// Option Notice, Official and Attendance use codes 28, 29 and 30; Official and Attendance
		// are handled in EventPopupMenu rather than EventOptionPopUp like the option tab buttons.
		btn [32].onClick.AddListener (delegate() {
			EventPopupMenu (28);//Option Notice BTN
		});
		btn [33].onClick.AddListener (delegate() {
			EventPopupMenu (29);//Option Official BTN
		});
		btn [35].onClick.AddListener (delegate() {
			EventPopupMenu (30);//Option Attendance BTN
		});
		btn [40].onClick.AddListener (delegate() {
			EventPopupMenu (0);// Notice confirm
		});
		btn [41].onClick.AddListener (delegate() {
			EventPopupMenu (0);//Attendance confirm BTN
		});
		btn [44].onClick.AddListener (delegate() {
			EventPopupMenu (0);//Advertisement Cancel
		});
		btn [49].onClick.AddListener (delegate() {
			EventPopupMenu (0);//EvBanner Confirm
		});
		// NotToday uses 31 while the banner confirm uses 0, so only NotToday reaches a distinct
		// branch.
		btn [48].onClick.AddListener (delegate() {
			EventPopupMenu (31);//EvBanner NotToday
		});
		btn [43].onClick.AddListener (delegate() {
			EventPopupMenu (32);//Advertisement Purchase
		});
		btn [50].onClick.AddListener (delegate() {
			EventPopupMenu (0);//CoolingOff Cancel
		});
		btn [51].onClick.AddListener (delegate() {
			EventPopupMenu (0);//Language Cancle
		});
		btn [57].onClick.AddListener (delegate() {
			EventPopupMenu (37);// Agreement_PopUp Confirm
		});
		btn [58].onClick.AddListener (delegate() {
			EventPopupMenu (41);// Input_PopUp Confirm
		});
		btn [59].onClick.AddListener (delegate() {
			EventPopupMenu (0);// Input_PopUp Cancel
		});
		btn [60].onClick.AddListener (delegate() {
			EventPopupMenu (0);// Recommended_PopUp Confirm
		});
		btn [61].onClick.AddListener (delegate() {
			EventPopupMenu (0);// ArenaPointInfo_PopUp Confirm
		});
		btn [62].onClick.AddListener (delegate() {
			EventPopupMenu (0);// DeployInfo_PopUp Confirm
		});
		// Quit confirm uses code 2, unlike the quit cancel below, which shares 0 with the other
		// dismiss buttons.
		btn [BTN_QUIT_CONFIRM].onClick.AddListener (delegate() {
			EventPopupMenu (2);//Quit_PopUp Confirm
		});
		btn [BTN_QUIT_CANCEL].onClick.AddListener (delegate() {
			EventPopupMenu (0);//Quit_PopUp Cancel
		});
		// Goes to EventNoticePopup, not EventPopupMenu; the 52 here is an argument of that method
		// and is unrelated to btn[52].
		btn [BTN_NOTICE_CAFE].onClick.AddListener (delegate() {
			EventNoticePopup (52);//NoticePopUp  cafe
		});
		// The two tutorial choices pass 47 and 48, and their cancel passes 0 like the other
		// dismiss buttons.
		btn [BTN_TUTORIAL_0].onClick.AddListener (delegate() {
			EventPopupMenu (47);//BTN_TUTORIAL_ATTACK_Defense
		});
		btn [BTN_TUTORIAL_1].onClick.AddListener (delegate() {
			EventPopupMenu (48);//BTN_TUTORIAL_ATTACK
		});

		btn [BTN_TUTORIAL_CANCEL].onClick.AddListener (delegate() {
			EventPopupMenu (0);//BTN_TUTORIAL_CANCEL
		});

		// Mission, Arena, Labyrinth and BattleField map to consecutive codes 53 to 56; this
		// popup's cancel uses 60 rather than 0, so it goes to its own branch.
		btn [BTN_BATTLESELECT_MISSION].onClick.AddListener (delegate() {
			EventPopupMenu (53);
		});
		btn [BTN_BATTLESELECT_ARENA].onClick.AddListener (delegate() {
			EventPopupMenu (54);
		});
		btn [BTN_BATTLESELECT_LABYRINTH].onClick.AddListener (delegate() {
			EventPopupMenu (55);
		});
		btn [BTN_BATTLESELECT_BATTLEFIELD].onClick.AddListener (delegate() {
			EventPopupMenu (56);
		});
		btn [BTN_BATTLESELECT_CANCEL].onClick.AddListener (delegate() {
			EventPopupMenu (60);
		});

		// Only the cancel button of the item promotion popup gets a listener in this method; it
		// passes 0 like the other dismiss buttons.
		btn [BTN_ITEMPROMOTION_CANCEL].onClick.AddListener (delegate() {
			EventPopupMenu (0);
		});


		// 랭킹 보상 관련
		btn [15].onClick.AddListener (delegate() {
			// Left, right and confirm of the reward popup pass 21, 22 and 23 to EventArenaReward,
			// which pages through or closes the reward list by these codes.
			EventArenaReward (21);
		});
		btn [16].onClick.AddListener (delegate() {
			EventArenaReward (22);
		});
		btn [17].onClick.AddListener (delegate() {
			EventArenaReward (23);
		});

		// 디펜스 맵 선택 버튼
		_imgDefMapButton[0] = DefMapPopUp.transform.FindChild ("btn_Map1").GetComponent<Image> ();
		// Hierarchy names are numbered from 1 while array slots start at 0, so slot i holds
		// btn_Map(i + 1); for example _imgDefMapButton[9] is btn_Map10. The array has 10 slots,
		// one per map button.
		_imgDefMapButton[1] = DefMapPopUp.transform.FindChild ("btn_Map2").GetComponent<Image> ();
		_imgDefMapButton[2] = DefMapPopUp.transform.FindChild ("btn_Map3").GetComponent<Image> ();
		_imgDefMapButton[3] = DefMapPopUp.transform.FindChild ("btn_Map4").GetComponent<Image> ();
		_imgDefMapButton[4] = DefMapPopUp.transform.FindChild ("btn_Map5").GetComponent<Image> ();
		_imgDefMapButton[5] = DefMapPopUp.transform.FindChild ("btn_Map6").GetComponent<Image> ();
		_imgDefMapButton[6] = DefMapPopUp.transform.FindChild ("btn_Map7").GetComponent<Image> ();
		_imgDefMapButton[7] = DefMapPopUp.transform.FindChild ("btn_Map8").GetComponent<Image> ();
		_imgDefMapButton[8] = DefMapPopUp.transform.FindChild ("btn_Map9").GetComponent<Image> ();
		_imgDefMapButton[9] = DefMapPopUp.transform.FindChild ("btn_Map10").GetComponent<Image> ();
		// A single select image is kept apart from the ten map button images.
		_imgDefMapSelect = DefMapPopUp.transform.FindChild ("img_select").GetComponent<Image>();

		// These buttons are not stored in btn; each is found again by name and passes a zero-based
		// map number, so btn_Map1 sends 0, matching slot 0 of _imgDefMapButton.
		DefMapPopUp.transform.FindChild ("btn_Map1").GetComponent<Button>().onClick.AddListener (delegate() {
			EventDefMapSelect (0);
		});
		DefMapPopUp.transform.FindChild ("btn_Map2").GetComponent<Button> ().onClick.AddListener (delegate() {
			EventDefMapSelect (1);
		});
		DefMapPopUp.transform.FindChild ("btn_Map3").GetComponent<Button> ().onClick.AddListener (delegate() {
			EventDefMapSelect (2);
		});
		DefMapPopUp.transform.FindChild ("btn_Map4").GetComponent<Button> ().onClick.AddListener (delegate() {
			EventDefMapSelect (3);
		});
		DefMapPopUp.transform.FindChild ("btn_Map5").GetComponent<Button> ().onClick.AddListener (delegate() {
			EventDefMapSelect (4);
		});
		DefMapPopUp.transform.FindChild ("btn_Map6").GetComponent<Button> ().onClick.AddListener (delegate() {
			EventDefMapSelect (5);
		});
		DefMapPopUp.transform.FindChild ("btn_Map7").GetComponent<Button> ().onClick.AddListener (delegate() {
			EventDefMapSelect (6);
		});
		DefMapPopUp.transform.FindChild ("btn_Map8").GetComponent<Button> ().onClick.AddListener (delegate() {
			EventDefMapSelect (7);
		});
		DefMapPopUp.transform.FindChild ("btn_Map9").GetComponent<Button> ().onClick.AddListener (delegate() {
			EventDefMapSelect (8);
		});
		// Same off-by-one mapping as the images: btn_Map9 sends 8.
		DefMapPopUp.transform.FindChild ("btn_Map10").GetComponent<Button> ().onClick.AddListener (delegate() {
			// btn_Map10 sends 9, the last valid slot of the 10-slot image array. After these
			// listeners Awake fills vUnitResultPos as a 3 by 2 table in which every position has y
			// = 250 and only x differs, for example [1, 1] is (-180, 250).
			EventDefMapSelect (9);
		});

		// 유닛 획득 결과 리스트 위치 좌표
		vUnitResultPos = new Vector2[,] {
			{ new Vector2 (-380.0f, 250.0f), new Vector2 (-150.0f, 250.0f) },
			{ new Vector2 (-325.0f, 250.0f), new Vector2 (-180.0f, 250.0f) },
			{ new Vector2 (-410.0f, 250.0f), new Vector2 (-180.0f, 250.0f) },
		};
	}
}

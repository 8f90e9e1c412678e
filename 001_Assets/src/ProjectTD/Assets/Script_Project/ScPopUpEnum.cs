// 팝업 번호 (ScPopUpMenu.EventPopupMenu 의 case, ScPopUpMenu.ACTION_* 와 같은 번호)

public enum ePopUpType
{
	UnitUnlock				= ScPopUpMenu.ACTION_UNIT_MAXUP,
	ItemUnlock				= ScPopUpMenu.ACTION_ITEM_MAXUP,
	ItemSell				= ScPopUpMenu.ACTION_ITEM_SELL,
	UnitSell				= ScPopUpMenu.ACTION_UNIT_SELL,
	ItemPromotion_1			= ScPopUpMenu.ACTION_ITEM_PROMOTION_NOMAL,
	ItemPromotion_2			= ScPopUpMenu.ACTION_EQUIP_PROMOTION_NORMAL,
	StoryEvent_0			= ScPopUpMenu.ACTION_ITEM_POWERUP,
	StoryEvent_1			= ScPopUpMenu.ACTION_ITEM_POWERUP_CANCEL,
	CardPowerUpUse			= ScPopUpMenu.ACTION_UNIT_POWERUP,
	CardPowerUpMaterial		= ScPopUpMenu.ACTION_UNIT_POWERUP_CANCEL,
	Shop					= ScPopUpMenu.ACTION_BATTLE_SELECT,
	EquipCost				= ScPopUpMenu.ACTION_ITEM_EQUIP,
	QuestReward_0			= ScPopUpMenu.ACTION_QUEST_MOVE,
	QuestReward_1			= ScPopUpMenu.ACTION_QUEST_OK,
	ShopBuy					= ScPopUpMenu.ACTION_SHOP_BUY,
	InAppBilling			= ScPopUpMenu.ACTION_SHOP_BUY_CASH,
	ChaCheckDefTac			= ScPopUpMenu.ACTION_DEFMAP_SELECT,
	UnitGacha				= ScPopUpMenu.ACTION_UNITGACHA_CONFIRM,
	FriendRemove			= ScPopUpMenu.ACTION_DELETE_FREIND,
	CheckArenaOppReq		= ScPopUpMenu.ACTION_RECONNECT,
	RaidConfirm				= ScPopUpMenu.ACTION_ENTER_ARENA,
	Notice					= ScPopUpMenu.ACTION_OPTION_NOTICE,
	OfficialHomepage		= ScPopUpMenu.ACTION_OPTION_OFFICAIL,
	Attendance				= ScPopUpMenu.ACTION_OPTION_ATTENDANCE,
	NotTodayCheck			= ScPopUpMenu.ACTION_EVENTBANNER_NOTTODAY,
	ShopMedalMove			= ScPopUpMenu.ACTION_ADVERTISEMENT_PURCHASE,
	Update					= ScPopUpMenu.ACTION_CLIENTCHECK,
	GameClose				= ScPopUpMenu.ACTION_SERVERCHECK,
	Setting					= ScPopUpMenu.ACTION_OPTION_LANGUAGE,
	LanguageChange			= ScPopUpMenu.ACTION_LANGUAGE_CHANGE,
	PushOn					= ScPopUpMenu.ACTION_AGREEMENT,
	FreeMedal				= ScPopUpMenu.ACTION_WATCH_AD,
	CouponUse				= ScPopUpMenu.ACTION_POPUP_RECOMMEND,
	CouponInput				= ScPopUpMenu.ACTION_POPUP_COUPON,
	RecommendInput			= ScPopUpMenu.ACTION_RECOMMEND,
	CouponSend				= ScPopUpMenu.ACTION_COUPON,
	Die_Complete			= ScPopUpMenu.ACTION_START_DOWNLOAD_ASSET,
	Die_Ok					= ScPopUpMenu.ACTION_REDOWNLOAD_ASSET,
	FriendRaidGiveUp		= ScPopUpMenu.ACTION_GIVE_UP_ARENA,
	Card_Sell_Batch			= ScPopUpMenu.ACTION_UNIT_GROUP_SELL,
	TutorialCancel			= ScPopUpMenu.ACTION_TUTORIAL_0,
	TutorialOk				= ScPopUpMenu.ACTION_TUTORIAL_1,
	UnequipCost				= ScPopUpMenu.ACTION_ITEM_UNEQUIP,
	RetryYes				= ScPopUpMenu.ACTION_REPEAT_MISSION,
	RepeatLabyrinth			= ScPopUpMenu.ACTION_REPEAT_LABYRINTH,
	HomepageRaiseNotiCancle	= ScPopUpMenu.ACTION_CAFE_OPEN,
	Goto_IF_ItemList		= ScPopUpMenu.ACTION_BATTLESELECT_MISSION,
	GotoTransform			= ScPopUpMenu.ACTION_BATTLESELECT_ARENA,
	RedirectToBrunch		= ScPopUpMenu.ACTION_BATTLESELECT_LABYRINTH,
	RedirectToEventBoss		= ScPopUpMenu.ACTION_BATTLESELECT_BATTLEFIELD,
	PushTutorialTransForm	= ScPopUpMenu.ACTION_DEFTEAM_NUM_OK,
	ExtraNoticePopUpClose	= ScPopUpMenu.ACTION_ADMOB_BANNER_HIDE,
	ReviewReward			= ScPopUpMenu.ACTION_REVIEW_OK,
	ReviewPopUp				= ScPopUpMenu.ACTION_REVIEW_CANCEL,
	FB_Share				= ScPopUpMenu.ACTION_FEED_FACEBOOK,
}

// 씬 이름 (ToString 으로 씀)
public enum Scenes
{
	SnEmptyLoading,
	SnBattle,
}

// ScMainMenu.SetMenuActive 번호 (전투 선택 팝업에서 가는 메뉴)
public enum eMenuDepth
{
	IF_ItemList	= 3,	// 미션
	UnitForm	= 19,	// 아레나
	Branch		= 21,	// 미궁
	EventBoss	= 22,	// 전장
}

// 장비 승급 방식 (7202 로 보냄)
public enum itemUPeventType
{
	THREEDAYPLANRESULT	= 0,	// 일반 승급
	PROMOTION			= 1,	// 정련 승급
}

// ScQuest.SetNetQuestData 가 여는 메뉴 번호
public enum QuestType
{
	QuestComplete		= 11,	// 일반 퀘스트
	PeriodQuestComplete	= 12,	// 기간 퀘스트
}

// 상점 아이템 ID
public enum ePurchaseType
{
	MEDAL9	= 11003,	// 메달 보상 (보유 999 제한)
}

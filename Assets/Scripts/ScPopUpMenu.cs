/*
 * Declares the integer code tables and the scene references used by a MonoBehaviour that builds
 * and tracks popup windows. The codes form separate numbering spaces (POPUP, BTN, button codes for
 * the language picker, ACTION and EXTRA_ACTION) that reuse the same small integers, so a number
 * only has meaning together with the space it came from. A few entries cross those spaces:
 * POPUP_NONE and the MSG_POPUP enum take their values from ACTION or POPUP constants. Public
 * fields are serialized by Unity and come from the Inspector, while private fields, static fields
 * and the two-dimensional arrays are not serialized and must be filled from code. The int and bool
 * fields further down hold state that later calls on the component read and change.
 */
using UnityEngine;
using UnityEngine.UI;


public partial class ScPopUpMenu : MonoBehaviour {
	/// <summary>
	/// POPUP codes run consecutively from 0 to 31 with no gaps, even though the MSG_POPUP enum
	/// interrupts the list. Code that switches on them or indexes an array by them can rely on that
	/// range, and a new popup code should take 32 to keep the run unbroken.
	/// </summary>
	public const int POPUP_NOT_ENOUGH_GOLD = 0;
	public const int POPUP_BATTLE_END = 1;
	public const int POPUP_GAME_END = 2;
	public const int POPUP_REWARD_MAIL = 3;
	public const int POPUP_REWARD_QUEST = 4;
	public const int POPUP_UNIT_MAXUP = 5;
	public const int POPUP_ITEM_MAXUP = 6;
	public const int POPUP_ITEM_SELL = 7;
	public const int POPUP_UNIT_SELL = 8;
	public const int POPUP_ITEM_PROMOTION = 9;
	public const int POPUP_EQUIP_PROMOTION = 10;
	public const int POPUP_ITEM_UNEQUIP = 11;
	public const int POPUP_ITEM_POWERUP_WARNING = 12;
	public const int POPUP_UNIT_POWERUP_WARNING = 13;
	public const int POPUP_ITEM_EQUIP_NEW = 14;
	public const int POPUP_ITEM_EQUIP_CHANGE = 15;
	public const int POPUP_SHOP_BUY = 16;
	public const int POPUP_DEFMAP_SELECT = 17;

	public const int POPUP_DELETE_FRIEND = 18;
	public const int POPUP_BUTTON_BLOCK = 19;

	public const int POPUP_MEDAL_MAX = 20;
	public const int POPUP_LANGUAGE_CHANGE = 21;
	public const int POPUP_DATA_NETWORK = 22;
	/// <summary>
	/// C# allows a const to refer to one declared later, so this resolves to ACTION_POPUP_CANCEL,
	/// which is 0. That is the same integer as POPUP_NOT_ENOUGH_GOLD, so the value is only
	/// unambiguous where an ACTION code is expected.
	/// </summary>
	public const int POPUP_NONE = ACTION_POPUP_CANCEL;			// 닫기만 함

	/// <summary>
	/// The members borrow values from two different spaces. LOAD_BANNER equals POPUP_DATA_NETWORK
	/// (22), while NEED_UPDATE and CHECK_SERVER equal ACTION_CLIENTCHECK (33) and
	/// ACTION_SERVERCHECK (34). For example, (int)MSG_POPUP.CHECK_SERVER is 34, and renumbering any
	/// of those constants silently changes the enum too.
	/// </summary>
	public enum MSG_POPUP
	{
		LOAD_BANNER = POPUP_DATA_NETWORK,						// SetConfirmPopUp: 데이터 네트워크 다운로드 확인
		NEED_UPDATE = ACTION_CLIENTCHECK,						// SetMessagePopUp: 마켓으로 이동 후 종료
		CHECK_SERVER = ACTION_SERVERCHECK,						// SetMessagePopUp: 서버 점검, 종료
	}
	/// <summary>
	/// POPUP numbering resumes here at 23, continuing directly from POPUP_DATA_NETWORK (22) above
	/// the enum.
	/// </summary>
	public const int POPUP_GIVE_UP_ARENA = 23;

	public const int POPUP_NOT_ENOUGH_SHARD = 24;
	public const int POPUP_UNIT_GROUP_SELL = 25;
	public const int POPUP_TUTORIAL = 26;
	public const int POPUP_REPEAT_MISSION = 27;
	public const int POPUP_REPEAT_LABYRINTH = 28;

	public const int POPUP_CHECK_DEFTEAM_NUM = 29;

	public const int POPUP_REVIEW = 30;
	public const int POPUP_FEED_FACEBOOK = 31;

	/// <summary>
	/// BTN codes run consecutively from 0 to 81 and are grouped by the popup that owns the button.
	/// Every value in this run is distinct, so a single handler can tell any button from any popup
	/// apart by its code.
	/// </summary>
	private const int BTN_BASE_OK = 0;
	private const int BTN_CONFIRM_OK = 1;
	private const int BTN_CONFIRM_CANCEL = 2;
	private const int BTN_TRADE_OK = 3;
	private const int BTN_TRADE_CANCEL = 4;

	private const int BTN_BATTLE_SELECT = 5;
	private const int BTN_BATTLE_CANCEL = 6;

	private const int BTN_EQUIP_OK = 7;
	private const int BTN_EQUIP_CANCEL = 8;

	private const int BTN_QUEST_MOVE = 9;
	private const int BTN_QUEST_OK = 10;

	private const int BTN_SHOP_OK = 11;
	private const int BTN_SHOP_CANCEL = 12;

	private const int BTN_DEFMAP_OK = 13;
	private const int BTN_DEFMAP_CANCEL = 14;

	private const int BTN_REWARD_LEFT = 15;
	private const int BTN_REWARD_RIGHT = 16;
	private const int BTN_REWARD_CONFIRM = 17;

	private const int BTN_UNITGACHA_CONFIRM = 18;

	private const int BTN_OPTION_SETTING = 19;
	private const int BTN_OPTION_INFO = 20;
	private const int BTN_OPTION_CONFIRM = 21;
	/// <summary>
	/// Each ON/OFF pair uses adjacent integers, with ON always one below OFF (for example 22 and 23
	/// for BGM). The matching Image fields below come in the same On/Off pairs.
	/// </summary>
	private const int BTN_OPTION_BGM_ON = 22;
	private const int BTN_OPTION_BGM_OFF = 23;
	private const int BTN_OPTION_EFF_ON = 24;
	private const int BTN_OPTION_EFF_OFF = 25;
	private const int BTN_OPTION_VIBRATION_ON = 26;
	private const int BTN_OPTION_VIBRATION_OFF = 27;
	private const int BTN_OPTION_PREVENTSLEEP_ON = 28;
	private const int BTN_OPTION_PREVENTSLEEP_OFF = 29;
	private const int BTN_OPTION_PUSHALARM_ON = 30;
	private const int BTN_OPTION_PUSHALARM_OFF = 31;
	private const int BTN_OPTION_NOTICE = 32;
	private const int BTN_OPTION_OFFICIAL = 33;
	private const int BTN_OPTION_CREDIT = 34;
	private const int BTN_OPTION_ATTENDANCE = 35;
	private const int BTN_OPTION_LANGUAGE = 36;
	/// <summary>
	/// The three performance levels are consecutive (37, 38, 39), so the level offset is code minus
	/// BTN_OPTION_PERFORMANCE_HIGH; for example, LOW gives 39 - 37 = 2.
	/// </summary>
	private const int BTN_OPTION_PERFORMANCE_HIGH = 37;
	private const int BTN_OPTION_PERFORMANCE_MIDDLE = 38;
	private const int BTN_OPTION_PERFORMANCE_LOW = 39;

	private const int BTN_NOTICE_CONFIRM = 40;
	private const int BTN_ATTENDANCE_CONFIRM = 41;
	private const int BTN_CREDIT_CONFIRM = 42;

	private const int BTN_ADVERTISEMENT_PURCHASE = 43;
	private const int BTN_ADVERTISEMENT_CANCEL = 44;

	/// <summary>
	/// The three event buttons are consecutive, so an event position can be derived as code minus
	/// BTN_EVENTBANNER_EVENT0; for example, EVENT2 gives 47 - 45 = 2.
	/// </summary>
	private const int BTN_EVENTBANNER_EVENT0 = 45;
	private const int BTN_EVENTBANNER_EVENT1 = 46;
	private const int BTN_EVENTBANNER_EVENT2 = 47;
	private const int BTN_EVENTBANNER_NOTTODAY = 48;
	private const int BTN_EVENTBANNER_CONFIRM = 49;

	private const int BTN_COOLINGOFF_CONFIRM = 50;

	private const int BTN_LANGUAGE_CONFIRM = 51;

	private const int BTN_AGREEMENT_0 = 52;
	private const int BTN_AGREEMENT_1 = 53;
	private const int BTN_AGREEMENT_DETAIL_0 = 54;
	private const int BTN_AGREEMENT_DETAIL_1 = 55;
	private const int BTN_AGREEMENT_DETAIL_CONFIRM = 56;
	private const int BTN_AGREEMENT_CONFIRM = 57;

	private const int BTN_INPUT_CONFIRM = 58;
	private const int BTN_INPUT_CANCEL = 59;

	private const int BTN_RECOMMENDED_CONFIRM = 60;

	private const int BTN_ARENAPOINTINFO_CONFIRM = 61;

	private const int BTN_DEPLOY_INFO_CONFIRM = 62;

	/// <summary>
	/// The quit popup's two link buttons come before its confirm and cancel buttons, following the
	/// same order as the agreement group above.
	/// </summary>
	private const int BTN_QUIT_LINK_0 = 63;
	private const int BTN_QUIT_LINK_1 = 64;
	private const int BTN_QUIT_CONFIRM = 65;
	private const int BTN_QUIT_CANCEL = 66;

	private const int BTN_NOTICE_CAFE = 67;

	private const int BTN_TUTORIAL_0 = 68;
	private const int BTN_TUTORIAL_1 = 69;
	private const int BTN_TUTORIAL_CANCEL = 70;

	private const int BTN_BATTLESELECT_MISSION = 71;
	private const int BTN_BATTLESELECT_ARENA = 72;
	private const int BTN_BATTLESELECT_LABYRINTH = 73;
	private const int BTN_BATTLESELECT_BATTLEFIELD = 74;
	private const int BTN_BATTLESELECT_CANCEL = 75;

	private const int BTN_ITEMPROMOTION_NORMAL = 76;
	private const int BTN_ITEMPROMOTION_REFINE = 77;
	private const int BTN_ITEMPROMOTION_CANCEL = 78;
	
	/// <summary>
	/// These are the highest BTN values, so 81 is the top of the range.
	/// </summary>
	private const int BTN_EMPTY_BTN_0 = 79;
	private const int BTN_EMPTY_BTN_1 = 80;
	private const int BTN_EMPTY_BTN_2 = 81;

	/// <summary>
	/// The language codes restart at 0, which overlaps BTN_BASE_OK through BTN_TRADE_OK (0 to 3).
	/// They are a separate numbering, and the code that receives one must already know it came from
	/// a language button. The order is Korean 0, English 1, Chinese 2, Japanese 3.
	/// </summary>
	private const int BTN_LANGUAGE_KOREAN = 0;
	private const int BTN_LANGUAGE_ENGLISH = 1;
	private const int BTN_LANGUAGE_CHINESE = 2;
	private const int BTN_LANGUAGE_JAPANESE = 3;
	
	/// <summary>
	/// ACTION codes run consecutively from 0 to 63. Code 0 doubles as POPUP_NONE, and MSG_POPUP
	/// also reads values from this list.
	/// </summary>
	public const int ACTION_POPUP_CANCEL = 0;
	public const int ACTION_BATTLE_END = 1;
	public const int ACTION_GAME_END = 2;
	public const int ACTION_MOVE_SHOP = 3;
	public const int ACTION_UNIT_MAXUP = 4;
	public const int ACTION_ITEM_MAXUP = 5;
	public const int ACTION_ITEM_SELL = 6;
	public const int ACTION_UNIT_SELL = 7;
	public const int ACTION_ITEM_PROMOTION_NOMAL = 8;
	public const int ACTION_EQUIP_PROMOTION_NORMAL = 9;
	public const int ACTION_ITEM_POWERUP = 10;
	public const int ACTION_ITEM_POWERUP_CANCEL = 11;
	public const int ACTION_UNIT_POWERUP = 12;
	public const int ACTION_UNIT_POWERUP_CANCEL = 13;
	public const int ACTION_BATTLE_SELECT = 14;
	public const int ACTION_ITEM_EQUIP = 15;
	public const int ACTION_QUEST_MOVE = 16;
	public const int ACTION_QUEST_OK = 17;
	public const int ACTION_SHOP_BUY = 18;
	public const int ACTION_SHOP_BUY_CASH = 19;
	public const int ACTION_DEFMAP_SELECT = 20;
	public const int ACTION_REWARD_LEFT = 21;
	public const int ACTION_REWARD_RIGHT = 22;
	public const int ACTION_REWARD_CONFIRM = 23;
	public const int ACTION_UNITGACHA_CONFIRM = 24;
	public const int ACTION_DELETE_FREIND = 25;
	public const int ACTION_RECONNECT = 26;
	public const int ACTION_ENTER_ARENA = 27;
	public const int ACTION_OPTION_NOTICE = 28;
	public const int ACTION_OPTION_OFFICAIL = 29;
	public const int ACTION_OPTION_ATTENDANCE = 30;
	public const int ACTION_EVENTBANNER_NOTTODAY = 31;
	public const int ACTION_ADVERTISEMENT_PURCHASE = 32;
	/// <summary>
	/// MSG_POPUP.NEED_UPDATE and MSG_POPUP.CHECK_SERVER take their values from these two constants.
	/// </summary>
	public const int ACTION_CLIENTCHECK = 33;
	public const int ACTION_SERVERCHECK = 34;
	public const int ACTION_OPTION_LANGUAGE = 35;
	public const int ACTION_LANGUAGE_CHANGE = 36;
	public const int ACTION_AGREEMENT = 37;
	public const int ACTION_WATCH_AD = 38;
	public const int ACTION_POPUP_RECOMMEND = 39;
	public const int ACTION_POPUP_COUPON = 40;
	public const int ACTION_RECOMMEND = 41;
	public const int ACTION_COUPON = 42;
	public const int ACTION_START_DOWNLOAD_ASSET = 43;
	public const int ACTION_REDOWNLOAD_ASSET = 44;
	public const int ACTION_GIVE_UP_ARENA = 45;
	public const int ACTION_UNIT_GROUP_SELL = 46;
	public const int ACTION_TUTORIAL_0 = 47;
	public const int ACTION_TUTORIAL_1 = 48;
	public const int ACTION_ITEM_UNEQUIP = 49;
	public const int ACTION_REPEAT_MISSION = 50;
	public const int ACTION_REPEAT_LABYRINTH = 51;
	public const int ACTION_CAFE_OPEN = 52;
	public const int ACTION_BATTLESELECT_MISSION = 53;
	public const int ACTION_BATTLESELECT_ARENA = 54;
	public const int ACTION_BATTLESELECT_LABYRINTH = 55;
	public const int ACTION_BATTLESELECT_BATTLEFIELD = 56;
	public const int ACTION_ITEM_PROMOTION_REFINE = 57;
	public const int ACTION_EQUIP_PROMOTION_REFINE = 58;
	public const int ACTION_DEFTEAM_NUM_OK = 59;
	public const int ACTION_ADMOB_BANNER_HIDE = 60;

	public const int ACTION_REVIEW_OK = 61;
	public const int ACTION_REVIEW_CANCEL = 62;
	public const int ACTION_FEED_FACEBOOK = 63;

	/// <summary>
	/// The EXTRA_ACTION codes start at 1, and no constant uses 0. Because 0 is also the default
	/// value of nExtraAction, a field that was never set matches none of them.
	/// </summary>
	public const int EXTRA_ACTION_BACKMOVE = 1;
	public const int EXTRA_ACTION_NOBLACKBG = 2;
	public const int EXTRA_ACTION_DIRACTIONOFF = 3;

	/// <summary>
	/// These public references are serialized, so they are set in the Inspector, and any left
	/// unassigned there stays null at runtime.
	/// </summary>
	public GameObject BlackBG;
	public GameObject ButtonBlock;
	public GameObject TownStartLoding;
	public GameObject ShopBuyLoading;
	public GameObject QuestAlram;
	public GameObject NetLoading;

	public GameObject BasePopUp;
	public GameObject TradePopUp;
	public GameObject BattleSelectPopUp;
	public GameObject IconMsgPopUp;
	public GameObject ShopBuyPopUp;
	public GameObject DefMapPopUp;
	public GameObject ArenaRewardPopUp;
	public GameObject UnitGachaPopUp;
	public GameObject OptionPopUp;
	public GameObject NoticePopUp;
	public GameObject AttendancePopUp;
	public GameObject AdvertisementPopUp;
	public GameObject EventBanner_PopUp;
	public GameObject CoolingOff_PopUp;
	public GameObject Language_PopUp;
	public GameObject Agreement_PopUp;
	public GameObject Input_PopUp;
	public GameObject Recommended_PopUp;
	public GameObject ArenaPointInfo_PopUp;
	public GameObject DeployInfo_PopUp;
	public GameObject Quit_PopUp;
	public GameObject BattleSelectPopUp2;
	public GameObject ItemPromotionPopUp;
	public GameObject NoticeContent;
	public GameObject CoolingOffContent;
	public GameObject AgreementContent;
	public GameObject AgreementScroll;

	public GameObject OptionSettingGroup;
	public GameObject OptionInfoGroup;
	public GameObject Credit;

	/// <summary>
	/// These serialized arrays are sized in the Inspector. Their element order is whatever the
	/// Inspector lists, and any index used against them depends on that order.
	/// </summary>
	public GameObject[] Agreement;
	public GameObject[] AgreementCheck;
	public GameObject AgreementDetail;
	public GameObject HotTime;

	public GameObject objNameRibbon;
	public GameObject objGradeStar;
	public GameObject objMultiGachaResult;
	public GameObject objResultText;
	public GameObject objResultTextSuccecss;
	public GameObject objResultTextFailure;
	public GameObject[] objUnitListCard;

	public GameObject ResultEffect0;
	public GameObject ResultEffect1;

	/// <summary>
	/// Private references are not serialized because they carry no SerializeField attribute. They
	/// start null whenever the component is created and must be assigned from code before any popup
	/// that uses them is shown.
	/// </summary>
	private GameObject _ConfirmButton;
	private GameObject _RewardItem;
	private GameObject _ItemInfo;
	private GameObject _TutorialButton;
	private GameObject _EmptyButton;

	private GameObject _MaxUpStatus;

	private GameObject _EquipNew;
	private GameObject _EquipChange;
	private GameObject _EquipItemNow;
	private GameObject _EquipItemChange;

	private GameObject _TradeIcon;
	private GameObject _EquipNewIcon;
	private GameObject _EquipNowIcon;
	private GameObject _EquipChangeIcon;
	private GameObject _PromotionNowIcon;
	private GameObject _PromotionRefineIcon;
	
	private GameObject _RewardAtt;
	private GameObject _RewardDef;
	private GameObject _RewardStreak;

	/// <summary>
	/// The private arrays start null, not empty, until code allocates them.
	/// </summary>
	private GameObject[] _RewardAttList;
	private GameObject[] _RewardDefList;
	private GameObject[] _RewardStreakList;

	private GameObject _pfAttendance;
	private GameObject _objAttendanceMark;

	private GameObject[] _AttendanceList;
	private GameObject[] _AttendanceMark;
	private Image[] _imgAttendanceReward;
	private Text[] _txAttendanceDay;
	private Text[] _txAttendanceContent;

	/// <summary>
	/// Unity does not serialize multidimensional arrays, so even though these two are public they
	/// never appear in the Inspector and start null. The one-dimensional spAttendanceMark below is
	/// serialized normally.
	/// </summary>
	public Vector2[,] vUnitResultPos;
	public Sprite[,] spUnitResultText;
	public Sprite[] spAttendanceMark;

	private GameObject[] _objShopItem;

	private Image _imgRewardIcon;
	private Image _imgTradeMoneyType;
	private Image _imgShopMoneyType;
	private Image _imgDefMapSelect;
	private Sprite[] _spDefMapBuff;
	private Image _imgOptionSetting;
	private Image _imgOptionInfo;
	private Image _imgOptionPerformanceHigh;
	private Image _imgOptionPerformanceMiddle;
	private Image _imgOptionPerformanceLow;
	private Image _imgOptionBgmOn;
	private Image _imgOptionBgmOff;
	private Image _imgOptionEffOn;
	private Image _imgOptionEffOff;
	private Image _imgOptionVibrationOn;
	private Image _imgOptionVibrationOff;
	private Image _imgOptionPreventSleepOn;
	private Image _imgOptionPreventSleepOff;
	private Image _imgOptionPushAlarmOn;
	private Image _imgOptionPushAlarmOff;
	private Image[] _imgEventBanner;

	private Text _txBaseTitle;
	private Text _txBaseMessage;
	private Text _txRewardAmount;
	private Text _txTradeTitle;
	private Text _txTradeMessage;
	private Text _txNowMax;
	private Text _txNextMax;
	private Text _txTradePrice;
	private Text _txQuestTitle;
	private Text _txEquipNewName;
	private Text _txEquipNewStatus;
	private Text _txEquipNowName;
	private Text _txEquipNowStatus;
	private Text _txEquipChangeName;
	private Text _txEquipChangeStatus;
	private Text _txShopGoodsName;
	private Text _txShopGoodsPrice;
	private Text _txPopUp_Msg_BuyShop;
	private Text _txWatchAd;
	private Text _txInputField;
	private Text _txItemPromotionPriceNormal;
	private Text _txItemPromotionPriceRefine;

	public Text txNotice;
	public Text txCoolingOff;
	public Text[] txAgreement;
	public Text txAgreementTitle;

	/// <summary>
	/// These serialized button arrays are filled in the Inspector, and their element order is what
	/// any index into them refers to.
	/// </summary>
	public Button[] btn;
	public Button[] btnLanguage;

	private Image[] _imgDefMapButton;
	/// <summary>
	/// These private counters start at 0 each time the component is created, so any step, index or
	/// selection they track begins at 0 until code changes it.
	/// </summary>
	private int _nDefMapNow;
	private int _nTempIndex;
	private int _nRewardListNow;
	private int _nTownPopUpStep;
	private int _nSelectLanguage;
	private int _nReviewNow;

	private string[] _strEvent;

	/// <summary>
	/// These public bools are serialized, so their starting value comes from the Inspector rather
	/// than always being false. The isAgree array is sized there as well.
	/// </summary>
	public bool isPopUpOn;
	public bool isBack;
	public bool isTownPopUpEnd;
	public bool isSetEventBanner;
	public bool[] isAgree;
	public bool isReviewOn;

	/// <summary>
	/// Because this field is static, it is one slot shared by every ScPopUpMenu instance and is not
	/// serialized. It stays null until code assigns it, and a later assignment replaces the earlier
	/// one.
	/// </summary>
	public static ScPopUpMenu gPopUpMenu;
	/// <summary>
	/// Compare this value against the EXTRA_ACTION codes. It is public and serialized, so it can
	/// start at a value other than 0 if one was set in the Inspector.
	/// </summary>
	public int nExtraAction;

	static UnityEngine.Events.UnityAction tr;

}

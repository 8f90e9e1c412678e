/*
 * Runs the mailbox screen. SetMail asks the server for the mail list, sorts each mail into one of
 * five tabs held in parallel [tab, position] arrays, and ChangeMail fills up to ten pooled rows
 * for the current page. Tab and page buttons go through EventMailMenu, which updates nNowGroupNum,
 * nNowPageNum and nStartIndex before redrawing. A receive goes from ResultReward through a
 * capacity check to NetReceive, which sends one request per mail, closes the gap in the tab's
 * arrays and redraws after each one. Start must run before SetMail, since it builds the row pool,
 * buttons and type strings that every other method reads.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ScMailMenu : MonoBehaviour
{
	public GameObject	MailMenuUI;
	public GameObject	MailListScroll;
	public GameObject	pfMailList;

	/// <summary>
	/// Pool of ten row objects made in Start and reused for every page; ChangeMail rewrites their
	/// contents instead of creating new rows.
	/// </summary>
	public GameObject[]	objMail;
	/// <summary>
	/// One new-mark object per tab, in tab order; SetNewMark shows a tab's mark whenever that tab
	/// holds at least one mail.
	/// </summary>
	public GameObject[]	objNewMark;

	public Button[]		btn;				//버튼

	public int			nAllMailNum;		//총 메일의 수
	/// <summary>
	/// Position in the current tab of the mail shown in the first row; page n starts at position (n
	/// - 1) * 10.
	/// </summary>
	public int			nStartIndex;		//시작 우편번호 정리
	public int[]		nAllTabMailNum;		//우편함 각 탭으로 모든 메일
	/// <summary>
	/// Page count per tab, computed by SetPageNum as the count divided by ten and rounded up.
	/// </summary>
	public int[]		nAllTabPageNum;		//우편함 각 탭 페이지
	public int			nNowGroupNum;		//현재 그룹 번호
	public int			nPageMaxNum;		//최대 n페이지 넘으면 안됨
	public int			nNowPageNum;		//현재 페이지

	public int[,]		nMailGroupNum;
	//0.훈장, 1.깃발, 2.골드, 3.샤드, 4.뽑기


	public int[,]		nMailSeq;			//d_uid
	public int[,]		nMailSenderID;		//sender_id:발송자 ID
	public int[,]		nMailType;			//type:메일 종류
	public int[,]		nMailUnitID;		//unit_id:유닛 ID
	public int[,]		nRewardID;			//reward_product_id:보상 상품 ID
	public int[,]		nRewardArrNum;		//보상 상품 Array번호
	public int[,]		nRewardNum;			//reward_num:보상 갯수

	/// <summary>
	/// nDays, nHours and nMinutes are worked out once in SetMail from the delete time and the
	/// current time. Later they are only shifted, so the remaining time shown is as of the last
	/// load.
	/// </summary>
	public int[,]		nDays;				//보관 기간 남은 일 수
	public int[,]		nHours;				//보관 기간 남은 시간
	public int[,]		nMinutes;			//보관 기간 남은 분

	public string[,]	strDeleteTime;		//delete_time:보관 기간
	public string[,]		strSenderName;		//sender_name:발송자 이름


	/// <summary>
	/// Message text for each mail type, indexed by the type value received from the server; Start
	/// fills all 13 entries.
	/// </summary>
	public string[]		strMailType;

	/// <summary>
	/// These constants match the indices of btn and the state values that EventMailMenu switches
	/// on.
	/// </summary>
	private const int	btn_MedalTab = 0;
	private const int	btn_FlagTab = 1;
	private const int	btn_GoldTab = 2;
	private const int	btn_ShardTab = 3;
	private const int	btn_GachaTab = 4;
	private const int	btn_AllReceive = 5;
	private const int	btn_Left = 6;
	private const int	btn_Right = 7;

	/// <summary>
	/// Tab button images; SetMailTabMenu sets each to its _1 sprite and gives only the selected tab
	/// its _2 sprite.
	/// </summary>
	private Image		_imgTapMedal;
	private Image		_imgTapFlag;
	private Image		_imgTapGold;
	private Image		_imgTapShard;
	private Image		_imgTapGacha;

	private Sprite		_spMedal1;
	private Sprite		_spMedal2;
	private Sprite		_spFlag1;
	private Sprite		_spFlag2;
	private Sprite		_spGold1;
	private Sprite		_spGold2;
	private Sprite		_spShard1;
	private Sprite		_spShard2;
	private Sprite		_spGacha1;
	private Sprite		_spGacha2;

	/// <summary>
	/// Set in Start so other scripts can reach this component.
	/// </summary>
	static public ScMailMenu	gMailMenu;

	// Use this for initialization
	void Start ()
	{
		gMailMenu = this;

		// The array sizes here fix the layout the rest relies on: 8 buttons, 10 rows per page and
		// 5 tabs.
		btn = new Button[8];
		objMail = new GameObject[10];
		objNewMark = new GameObject[5];

		nAllTabMailNum = new int[5];
		nAllTabPageNum = new int[5];

		strMailType = new string[13];

		strMailType[0] = ScLoadLanguage.gLoadLanguage.getString("tx_MailComment_Gift");
		strMailType[1] = ScLoadLanguage.gLoadLanguage.getString("tx_MailComment_ShopBuy");
		strMailType[2] = ScLoadLanguage.gLoadLanguage.getString("tx_MailComment_DailyCheck");
		strMailType[3] = ScLoadLanguage.gLoadLanguage.getString("tx_MailComment_Coupon");
		strMailType[4] = ScLoadLanguage.gLoadLanguage.getString("tx_MailComment_Event");
		strMailType[5] = ScLoadLanguage.gLoadLanguage.getString("tx_MailComment_Labyrinth");
		strMailType[6] = ScLoadLanguage.gLoadLanguage.getString("tx_MailComment_Arena_AttDefRank");
		strMailType[7] = ScLoadLanguage.gLoadLanguage.getString("tx_MailComment_Support_Friend");
		strMailType[8] = ScLoadLanguage.gLoadLanguage.getString("tx_MailComment_Recommended");
		strMailType[9] = ScLoadLanguage.gLoadLanguage.getString("tx_MailComment_Recommend");
		strMailType[10] = ScLoadLanguage.gLoadLanguage.getString("tx_MailComment_DefSuccess");
		strMailType[11] = ScLoadLanguage.gLoadLanguage.getString("tx_MailComment_GmGift");
		strMailType[12] = ScLoadLanguage.gLoadLanguage.getString("tx_MailComment_Join");

		MailMenuUI = GameObject.Find("MailMenu UI");
		MailListScroll = MailMenuUI.transform.FindChild("MailListScroll/Contents").gameObject;
		pfMailList = Resources.Load ("Prefebs/SnMenu/pfMailList") as GameObject;

		for (int i = 0; i < 10; ++i)
		{
			// Each row is parented under the scroll contents with unit scale and zero position, so
			// the contents' layout controls where the row sits.
			objMail[i] = Instantiate(pfMailList) as GameObject;
			objMail[i].transform.SetParent(MailListScroll.transform);
			objMail[i].transform.localScale = Vector3.one;
			objMail[i].transform.localPosition = Vector3.zero;

			// This first listener is temporary. ChangeMail removes every listener on the button
			// and binds the row's real position before the row is shown.
			objMail[i].transform.FindChild("btn_MailReceive").GetComponent<Button>().onClick.AddListener( () => EventMailReceive(0) );
			objMail[i].SetActive(false);
		}

		objNewMark[0] = MailMenuUI.transform.FindChild("btn_Tab_Medal/img_MedalNew").gameObject;
		objNewMark[1] = MailMenuUI.transform.FindChild("btn_Tab_Flag/img_FlagNew").gameObject;
		objNewMark[2] = MailMenuUI.transform.FindChild("btn_Tab_Gold/img_GoldNew").gameObject;
		objNewMark[3] = MailMenuUI.transform.FindChild("btn_Tab_Shard/img_ShardNew").gameObject;
		objNewMark[4] = MailMenuUI.transform.FindChild("btn_Tab_Gacha/img_GachaNew").gameObject;
		
		btn[0] = MailMenuUI.transform.FindChild("btn_Tab_Medal").GetComponent<Button>();
		btn[1] = MailMenuUI.transform.FindChild("btn_Tab_Flag").GetComponent<Button>();
		btn[2] = MailMenuUI.transform.FindChild("btn_Tab_Gold").GetComponent<Button>();
		btn[3] = MailMenuUI.transform.FindChild("btn_Tab_Shard").GetComponent<Button>();
		btn[4] = MailMenuUI.transform.FindChild("btn_Tab_Gacha").GetComponent<Button>();
		btn[5] = MailMenuUI.transform.FindChild("btn_AllReceive").GetComponent<Button>();
		btn[6] = MailMenuUI.transform.FindChild("PageControl/btn_Left").GetComponent<Button>();
		btn[7] = MailMenuUI.transform.FindChild("PageControl/btn_Right").GetComponent<Button>();

		_imgTapMedal = MailMenuUI.transform.FindChild("btn_Tab_Medal").GetComponent<Image>();
		_imgTapFlag = MailMenuUI.transform.FindChild("btn_Tab_Flag").GetComponent<Image>();
		_imgTapGold = MailMenuUI.transform.FindChild("btn_Tab_Gold").GetComponent<Image>();
		_imgTapShard = MailMenuUI.transform.FindChild("btn_Tab_Shard").GetComponent<Image>();
		_imgTapGacha = MailMenuUI.transform.FindChild("btn_Tab_Gacha").GetComponent<Image>();

		_spMedal1 = Resources.Load ("Images/MailUI/Img_BTN_Medal_01", typeof(Sprite)) as Sprite;
		_spMedal2 = Resources.Load ("Images/MailUI/Img_BTN_Medal_02", typeof(Sprite)) as Sprite;
		_spFlag1 = Resources.Load ("Images/MailUI/Img_BTN_Flag_01", typeof(Sprite)) as Sprite;
		_spFlag2 = Resources.Load ("Images/MailUI/Img_BTN_Flag_02", typeof(Sprite)) as Sprite;
		_spGold1 = Resources.Load ("Images/MailUI/Img_BTN_Gold_01", typeof(Sprite)) as Sprite;
		_spGold2 = Resources.Load ("Images/MailUI/Img_BTN_Gold_02", typeof(Sprite)) as Sprite;
		_spShard1 = Resources.Load ("Images/MailUI/Img_BTN_Shard_01", typeof(Sprite)) as Sprite;
		_spShard2 = Resources.Load ("Images/MailUI/Img_BTN_Shard_02", typeof(Sprite)) as Sprite;
		_spGacha1 = Resources.Load ("Images/MailUI/Img_BTN_Gacha_01", typeof(Sprite)) as Sprite;
		_spGacha2 = Resources.Load ("Images/MailUI/Img_BTN_Gacha_02", typeof(Sprite)) as Sprite;






		// Each lambda uses a constant, so every button passes a fixed state: 0 to 4 select a tab,
		// 5 receives all, and 6 and 7 change page.
		btn[0].onClick.AddListener(() => EventMailMenu(0));
		btn[1].onClick.AddListener(() => EventMailMenu(1));
		btn[2].onClick.AddListener(() => EventMailMenu(2));
		btn[3].onClick.AddListener(() => EventMailMenu(3));
		btn[4].onClick.AddListener(() => EventMailMenu(4));
		btn[5].onClick.AddListener(() => EventMailMenu(5));
		btn[6].onClick.AddListener(() => EventMailMenu(6));
		btn[7].onClick.AddListener(() => EventMailMenu(7));

		// Page controls start hidden; SetPageUI shows them only when the selected tab has more
		// than one page.
		MailMenuUI.transform.FindChild("PageControl").gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Moves nStartIndex by PageMaxNum (0 redraws, +10 or -10 changes page), then fills the ten
	/// rows from that position on. A row with no mail behind it is hidden. Example: a tab with 13
	/// mails on page 2 has nStartIndex 10, so rows 0 to 2 show positions 10 to 12 and rows 3 to 9
	/// are hidden.
	/// </summary>
	public void ChangeMail(int nTab, int PageMaxNum)
	{
		nStartIndex += PageMaxNum;
		int nTemp = nStartIndex;
		string strMailTemp = string.Empty;

		for (int i = 0; i < 10; ++i)
		{
			// nTemp only advances when a row is filled, so rows are filled in order until the tab
			// runs out of mail.
			if (nAllTabMailNum[nTab] > nTemp && objMail[i] != null)
			{
				string strRewardName = string.Empty;
				Sprite spReward = null;

				// The reward ID range picks the source of the name and icon: 10001 to 19999 reads
				// reward tables through nRewardArrNum, 20000 to 39999 reads unit tables, and above
				// 40000 reads item tables.
				if (nRewardID[nTab, nTemp] > 10000 && nRewardID[nTab, nTemp] < 20000)
				{//재화
					strRewardName = ScGData.gData.strRewardName[nRewardArrNum[nTab, nTemp]];
					spReward = ScGData.gData.sp_UI[("Reward" + ScGData.gData.nRewardImgNum[nRewardArrNum[nTab, nTemp]])];
				}
				else if (nRewardID[nTab, nTemp] >= 20000 && nRewardID[nTab, nTemp] < 40000)
				{//유닛
					int arrNum = ScGData.gData.GetUnitArrNum(nRewardID[nTab, nTemp]);
					strRewardName = ScGData.gData.strUnitTitle[arrNum] + " " + ScGData.gData.strUnitName[arrNum];
					spReward = ScGData.gData.sp_UI[("UnitFaceS" + ScGData.gData.nImgNum[arrNum])];
				}
				else if (nRewardID[nTab, nTemp] > 40000)
				{//아이템
					int arrNum = ScGData.gData.GetItemArrNum(nRewardID[nTab, nTemp]);
					strRewardName = ScGData.gData.strItemName[arrNum];
					spReward = ScGData.gData.sp_UI[("Item" + ScGData.gData.nItemImgNum[arrNum])];
				}
				
				// The sender picture comes from the sender ID's image number, except that sender
				// ID 0 is given image number 18.
				int SenderNum = ScGData.gData.GetImgNum(nMailSenderID[nTab, nTemp]);
				if (nMailSenderID[nTab, nTemp] == 0)
				{
					SenderNum = 18;	//GM
				}
				int UnitNum = ScGData.gData.GetImgNum(nMailUnitID[nTab, nTemp]);
				Sprite spSender = ScGData.gData.sp_UI[("UnitFaceS" + SenderNum)];

				// A sender name of "0" is replaced in the stored array with the localized admin
				// label, so later redraws find the label already in place.
				if (strSenderName[nTab, nTemp] == "0")
				{
					strSenderName[nTab, nTemp] = ScLoadLanguage.gLoadLanguage.getString("tx_MailComment_Admin");
				}

				string strSenderText = string.Format("<color=white>{0}</color>", "[" + strSenderName[nTab, nTemp].ToString() + "]");
				// nMailType is used directly as an index into strMailType, which has entries 0 to
				// 12.
				string strMailMain = strMailType[nMailType[nTab, nTemp]];

				string strReward = strRewardName;
				string strRewardNum = string.Empty;
				string strNumText = string.Empty;	//몇개

				// Only IDs below 20000 show an amount. The number gets thousands separators with
				// "N0", so 12000 becomes "12,000" in cultures that use a comma, and a count word
				// follows it; units and items show the name alone.
				if (nRewardID[nTab, nTemp] < 20000)
				{
					strReward += " ";
					strRewardNum = nRewardNum[nTab, nTemp].ToString("N0");
					strNumText = ScLoadLanguage.gLoadLanguage.getString("tx_MailComment_Count");
				}

				// The localized "tx_MailComment" template takes four placeholders: mail type,
				// reward name, amount and count word, each wrapped in its own color tag.
				string strMailResult = string.Format(ScLoadLanguage.gLoadLanguage.getString("tx_MailComment"), "<color=#ffe32d>" + strMailMain + "</color>", "<color=#ff6506>" + strReward + "</color>", "<color=#ff6506>" + strRewardNum + "</color>", "<color=#ff6506>" + strNumText + "</color>");

				string strTime = string.Empty;

				// Remaining time is chosen by case. Example: 2 days 0 hours gives "2 day", and 0
				// days 3 hours 15 minutes gives "3 hour 15 minute". Any span of 365 days or more
				// shows the infinite label. The last branch also catches 0 days with 0 hours,
				// showing minutes only.
				if (nDays[nTab, nTemp] >= 365)
				{
					strTime = ScLoadLanguage.gLoadLanguage.getString("tx_Time_Infinite");		//무제한
				}
				else if (nDays[nTab, nTemp] != 0 && nHours[nTab, nTemp] != 0)
				{
					strTime = nDays[nTab, nTemp] + " " + ScLoadLanguage.gLoadLanguage.getString("tx_Time_Day") + " " + nHours[nTab, nTemp] + " " + ScLoadLanguage.gLoadLanguage.getString("tx_Time_Hour2");
				}
				else if (nDays[nTab, nTemp] != 0 && nHours[nTab, nTemp] == 0)
				{
					strTime = nDays[nTab, nTemp] + " " + ScLoadLanguage.gLoadLanguage.getString("tx_Time_Day");
				}
				else if (nDays[nTab, nTemp] == 0 && nHours[nTab, nTemp] != 0 && nMinutes[nTab, nTemp] != 0)
				{
					strTime = nHours[nTab, nTemp] + " " + ScLoadLanguage.gLoadLanguage.getString("tx_Time_Hour2") + " " + nMinutes[nTab, nTemp] + " " + ScLoadLanguage.gLoadLanguage.getString("tx_Time_Minute");
				}
				else if (nDays[nTab, nTemp] == 0 && nHours[nTab, nTemp] != 0 && nMinutes[nTab, nTemp] == 0)
				{
					strTime = nHours[nTab, nTemp] + " " + ScLoadLanguage.gLoadLanguage.getString("tx_Time_Hour2");
				}
				else
				{
					strTime = nMinutes[nTab, nTemp] + " " + ScLoadLanguage.gLoadLanguage.getString("tx_Time_Minute");
				}

				objMail[i].transform.FindChild("img_Mask/img_SenderImg").GetComponent<Image>().sprite = spSender;
				objMail[i].transform.FindChild("tx_SenderName").GetComponent<Text>().text = strSenderText;
				objMail[i].transform.FindChild("tx_MailMain").GetComponent<Text>().text = strMailResult;
				objMail[i].transform.FindChild("tx_MailResult").GetComponent<Text>().text = strMailTemp;
				objMail[i].transform.FindChild("tx_KeepPeriod").GetComponent<Text>().text = strTime;
				objMail[i].transform.FindChild("tx_KeepPeriodFixed").GetComponent<Text>().text = ScLoadLanguage.gLoadLanguage.getString("tx_KeepPeriodFixed");

				// The currency icon uses img_Reward0. Units and items use img_Reward1, with a
				// grade frame set from the unit or item grade table.
				if (nRewardID[nTab, nTemp] > 10000 && nRewardID[nTab, nTemp] < 20000)
				{//재화
					objMail[i].transform.FindChild("img_Reward0").gameObject.SetActive(true);
					objMail[i].transform.FindChild("img_Reward1").gameObject.SetActive(false);
					objMail[i].transform.FindChild("img_Reward0").GetComponent<Image>().sprite = spReward;
				}
				else if (nRewardID[nTab, nTemp] >= 20000)
				{//유닛, 아이템
					objMail[i].transform.FindChild("img_Reward0").gameObject.SetActive(false);
					objMail[i].transform.FindChild("img_Reward1").gameObject.SetActive(true);
					objMail[i].transform.FindChild("img_Reward1/img_Icon").GetComponent<Image>().sprite = spReward;

					if (nRewardID[nTab, nTemp] < 40000)
					{//유닛
						ScItemList.gItemList.SetItemGrade(ScGData.gData.nGrade[ScGData.gData.GetUnitArrNum(nRewardID[nTab, nTemp])], objMail[i].transform.Find("img_Reward1").gameObject);
					}
					else
					{//아이템
						ScItemList.gItemList.SetItemGrade(ScGData.gData.nItemGrade[ScGData.gData.GetItemArrNum(nRewardID[nTab, nTemp])], objMail[i].transform.Find("img_Reward1").gameObject);
					}
				}

				// Old listeners must be removed first; otherwise each redraw would add another
				// receive call to the same button.
				objMail[i].transform.FindChild("btn_MailReceive").GetComponent<Button>().onClick.RemoveAllListeners();

				// Copied into a local so the lambda captures this row's position; capturing nTemp
				// would see its later, incremented value.
				int temp = nTemp;
				objMail[i].transform.FindChild("btn_MailReceive").GetComponent<Button>().onClick.AddListener( () => EventMailReceive(temp) );

				objMail[i].SetActive(true);

				nTemp++;
			}
			else
			{
				if (objMail[i] != null)
				{
					objMail[i].SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Coroutine that reloads the whole mailbox. It waits for any pending network call, sends
	/// request 9100, waits for the reply, then rebuilds every per-tab array and resets the screen
	/// to page 1 of the first tab.
	/// </summary>
	public IEnumerator SetMail()
	{
		while(!ScNetMgr.guNetMgr.GetIsServerComplete())
		{
			yield return null;
		}

		// The request is one "="-joined string ending with "=", made from a saved client value,
		// three zeros, the user seq and the user ID.
		ScNetMgr.guNetMgr.SetNetCallData(ScClientSaveData.gSaveData.nClientSaveData[2, 13] + "=" + 0 + "=" + 0 + "=" + 0 + "=" + ScGData.gData.strUserSeq + "=" + ScGData.gData.strUserID + "=", true, 9100);
		ScNetMgr.guNetMgr.StartCoroutine("NetSendData");

		while(!ScNetMgr.guNetMgr.GetIsServerComplete())
		{
			yield return null;
		}

		// Reloading always resets to the first tab, page 1 and start position 0, whatever tab was
		// open before.
		nStartIndex = 0;
		nNowPageNum = 1;
		nNowGroupNum = 0;
		nPageMaxNum = 0;

		nAllTabMailNum[0] = 0;
		nAllTabMailNum[1] = 0;
		nAllTabMailNum[2] = 0;
		nAllTabMailNum[3] = 0;
		nAllTabMailNum[4] = 0;

		// Reply layout: entry 0 is the mail count, then seven entries per mail starting at 1 (seq,
		// tab, sender, type, unit, reward ID, reward amount). Mail i's tab is at 1 + i * 7 + 1;
		// for i = 2 that is entry 16.
		nAllMailNum = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[0].ToString());

		// First pass only counts mails per tab, so the arrays below can be sized before any data
		// is stored.
		for (int i = 0; i < nAllMailNum; ++i)
		{
			if (ScNetMgr.guNetMgr.GetNetResultDataStr()[1 + i * 7 + 1].ToString() == "0")
			{//훈장
				++nAllTabMailNum[0];
			}
			else if (ScNetMgr.guNetMgr.GetNetResultDataStr()[1 + i * 7 + 1].ToString() == "1")
			{//깃발
				++nAllTabMailNum[1];
			}
			else if (ScNetMgr.guNetMgr.GetNetResultDataStr()[1 + i * 7 + 1].ToString() == "2")
			{//골드
				++nAllTabMailNum[2];
			}
			else if (ScNetMgr.guNetMgr.GetNetResultDataStr()[1 + i * 7 + 1].ToString() == "3")
			{//샤드
				++nAllTabMailNum[3];
			}
			else if (ScNetMgr.guNetMgr.GetNetResultDataStr()[1 + i * 7 + 1].ToString() == "4")
			{//뽑기
				++nAllTabMailNum[4];            
			}
		}

		// Every tab's row uses the largest tab count, so one rectangular array fits all five tabs.
		int nMaxArr = Mathf.Max(nAllTabMailNum[0], nAllTabMailNum[1], nAllTabMailNum[2], nAllTabMailNum[3], nAllTabMailNum[4]);

		// All these arrays are parallel: [tab, p] describes the same mail in each, and positions 0
		// to count - 1 are packed at the front. The extra column (1 + nMaxArr) lets NetReceive's
		// shift read p + 1 for the last mail and clear slot count without leaving the array.
		nMailGroupNum = new int[5,1 + nMaxArr];
		nMailSeq = new int[5,1 + nMaxArr];
		nMailSenderID = new int[5,1 + nMaxArr];
		nMailType = new int[5,1 + nMaxArr];
		nMailUnitID = new int[5,1 + nMaxArr];
		nRewardID = new int[5,1 + nMaxArr];
		nRewardArrNum = new int[5,1 + nMaxArr];
		nRewardNum = new int[5,1 + nMaxArr];

		nDays = new int[5,1 + nMaxArr];
		nHours = new int[5,1 + nMaxArr];
		nMinutes = new int[5,1 + nMaxArr];

		strDeleteTime = new string[5,1 + nMaxArr];
		strSenderName = new string[5,1 + nMaxArr];

		// Per-tab write cursor; each mail is stored at its tab's next free position, so mails keep
		// the server's order within a tab.
		int[] GroupArr = new int[5];

		for (int i = 0, j=0; i < nAllMailNum; ++i)
		{
			int nGroupNum = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[1 + i * 7 + 1].ToString());

			nMailSeq[nGroupNum, GroupArr[nGroupNum]] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[1 + i * 7 + 0].ToString());
			nMailSenderID[nGroupNum, GroupArr[nGroupNum]] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[1 + i * 7 + 2].ToString());
			nMailType[nGroupNum, GroupArr[nGroupNum]] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[1 + i * 7 + 3].ToString());
			nMailUnitID[nGroupNum, GroupArr[nGroupNum]] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[1 + i * 7 + 4].ToString());
			nRewardID[nGroupNum, GroupArr[nGroupNum]] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[1 + i * 7 + 5].ToString());
			nRewardNum[nGroupNum, GroupArr[nGroupNum]] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[1 + i * 7 + 6].ToString());

			// A second reply list holds two strings per mail: sender name at i * 2 and delete time
			// at i * 2 + 1.
			strSenderName[nGroupNum, GroupArr[nGroupNum]] = ScNetMgr.guNetMgr.GetNetResultHanStr()[i*2+0];
			strDeleteTime[nGroupNum, GroupArr[nGroupNum]] = ScNetMgr.guNetMgr.GetNetResultHanStr()[i*2+1];

			nRewardArrNum[nGroupNum, GroupArr[nGroupNum]] = ScGData.gData.GetRewardArrNum(nRewardID[nGroupNum, GroupArr[nGroupNum]]);
			// Each of the three fields is taken from its own subtraction from GetTimeNow. Days is
			// the whole-day part and Hours and Minutes are the leftover parts of the span, so 1
			// day 5 hours gives nDays 1 and nHours 5.
			nDays[nGroupNum, GroupArr[nGroupNum]] = (System.DateTime.Parse(strDeleteTime[nGroupNum, GroupArr[nGroupNum]]) - ScUserData.gUserData.GetTimeNow()).Days;
			nHours[nGroupNum, GroupArr[nGroupNum]] = (System.DateTime.Parse(strDeleteTime[nGroupNum, GroupArr[nGroupNum]]) - ScUserData.gUserData.GetTimeNow()).Hours;
			nMinutes[nGroupNum, GroupArr[nGroupNum]] = (System.DateTime.Parse(strDeleteTime[nGroupNum, GroupArr[nGroupNum]]) - ScUserData.gUserData.GetTimeNow()).Minutes;

			if (nGroupNum == 0)
			{//훈장
				++GroupArr[0];
			}
			else if (nGroupNum == 1)
			{//깃발
				++GroupArr[1];
			}
			else if (nGroupNum == 2)
			{//골드
				++GroupArr[2];
			}
			else if (nGroupNum == 3)
			{//샤드
				++GroupArr[3];
			}
			else if (nGroupNum == 4)
			{//뽑기
				++GroupArr[4];
			}
		}

		// Order matters: SetPageNum must fill nAllTabPageNum before SetPageUI reads it, and
		// ChangeMail(0, 0) draws page 1 from the freshly reset nStartIndex.
		SetNewMark();
		SetPageNum();
		SetPageUI(0);
		SetMailTabMenu(0);
		SetAllReceiveBtn(0);
		ChangeMail(0, 0);
	}

	public void SetNewMark()
	{
		if (nAllTabMailNum[0] > 0)
		{
			objNewMark[0].SetActive(true);
		}
		else
		{
			objNewMark[0].SetActive(false);
		}

		if (nAllTabMailNum[1] > 0)
		{
			objNewMark[1].SetActive(true);
		}
		else
		{
			objNewMark[1].SetActive(false);
		}

		if (nAllTabMailNum[2] > 0)
		{
			objNewMark[2].SetActive(true);
		}
		else
		{
			objNewMark[2].SetActive(false);
		}

		if (nAllTabMailNum[3] > 0)
		{
			objNewMark[3].SetActive(true);
		}
		else
		{
			objNewMark[3].SetActive(false);
		}

		if (nAllTabMailNum[4] > 0)
		{
			objNewMark[4].SetActive(true);
		}
		else
		{
			objNewMark[4].SetActive(false);
		}
	}

	public void SetPageUI(int tab)
	{ //페이지 컨트롤 셋팅
		if (nAllTabPageNum[tab] > 1)
		{
			MailMenuUI.transform.FindChild("PageControl").gameObject.SetActive(true);
			MailMenuUI.transform.FindChild("PageControl/tx_NowPage").GetComponent<Text>().text = nNowPageNum.ToString();
			MailMenuUI.transform.FindChild("PageControl/tx_MaxPage").GetComponent<Text>().text = nAllTabPageNum[tab].ToString();
		}
		else
		{
			MailMenuUI.transform.FindChild("PageControl").gameObject.SetActive(false);
		}
	}

	public void SetAllReceiveBtn(int tab)
	{
		if (tab == 4)
		{//뽑기는 모두 받기 기능 없음
			btn[5].gameObject.SetActive(false);
		}
		else
		{
			btn[5].gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Pages per tab are the count divided by ten and rounded up: 23 mails gives 2.3 and so 3
	/// pages, 10 gives 1, and 0 gives 0. The float cast keeps the division from truncating.
	/// </summary>
	public void SetPageNum()
	{
		float fnum;

		fnum = ( nAllTabMailNum[0] * 1.0f ) / 10;
		nAllTabPageNum[0] = (int)Mathf.Ceil(fnum);

		fnum = ( nAllTabMailNum[1] * 1.0f ) / 10;
		nAllTabPageNum[1] = (int)Mathf.Ceil(fnum);

		fnum = ( nAllTabMailNum[2] * 1.0f ) / 10;
		nAllTabPageNum[2] = (int)Mathf.Ceil(fnum);

		fnum = ( nAllTabMailNum[3] * 1.0f ) / 10;
		nAllTabPageNum[3] = (int)Mathf.Ceil(fnum);

		fnum = ( nAllTabMailNum[4] * 1.0f ) / 10;
		nAllTabPageNum[4] = (int)Mathf.Ceil(fnum);
	}

	/// <summary>
	/// Hides all ten rows and stops every coroutine started on this component, including a pending
	/// SetMail or NetReceive. A parameterless overload, it exists beside MonoBehaviour's own
	/// StopCoroutine overloads.
	/// </summary>
	public void StopCoroutine()
	{
		for (int i = 0; i < 10; ++i)
		{
			objMail[i].SetActive(false);
		}

		StopAllCoroutines();
	}

	/// <summary>
	/// Receives mails of the current tab one by one, starting at arrNum, until Max - arrNum mails
	/// are done or the medal cap stops it. After each success the tab's arrays shift left, so the
	/// next mail always moves into arrNum. That is why the loop reads arrNum while i only counts
	/// the mails received.
	/// </summary>
	public IEnumerator NetReceive(int arrNum, int Max, int nType)
	{
		int Num = 0;
		bool isMedalMax = false;

		// The first mail's reward ID, amount and table index are saved before the loop because the
		// shift below overwrites slot arrNum; the result popups after the loop use these saved
		// values.
		int temp1 = nRewardID[nNowGroupNum, arrNum];
		int temp2 = nRewardNum[nNowGroupNum, arrNum];
		int temp3 = nRewardArrNum[nNowGroupNum, arrNum];
		for (int i = arrNum; i < Max; )
		{
			// Medal cap check for reward ID 11003. Num holds what this call has already received.
			// Example: 990 medals with 5 received gives 995; a next reward of 10 would make 1005,
			// which is over 999, so the loop stops before sending.
			if (nRewardID[nNowGroupNum, arrNum] == 11003)
			{
				if (ScUserData.gUserData.nMedal + Num + nRewardNum[nNowGroupNum, arrNum] > 999)
				{
					isMedalMax = true;
					break;
				}
			}

			// Request 9200 is the load request's prefix plus "0" and the mail seq to receive.
			ScNetMgr.guNetMgr.SetNetCallData(ScClientSaveData.gSaveData.nClientSaveData[2, 13] + "=" + 0 + "=" + 0 + "=" + 0 + "=" + ScGData.gData.strUserSeq + "=" + ScGData.gData.strUserID + "=" + "0" + "=" + nMailSeq[nNowGroupNum, arrNum] + "=", true, 9200);
			ScNetMgr.guNetMgr.StartCoroutine("NetSendData");

			while (!ScNetMgr.guNetMgr.GetIsServerComplete())
			{
				yield return null;
			}

			// On any reply other than "ok" the whole list is reloaded from the server and a
			// message shown. The coroutine ends without the reward popup or the top-bar refresh.
			if (ScNetMgr.guNetMgr.GetNetResultDataStr()[0] == "ErrorOverDate")
			{//다른 기기에서 수령 / 어뷰즈 방지
				StartCoroutine(SetMail());
				ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message"), ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_MailOverDate"), 0);
				yield break;
			}
			else if (ScNetMgr.guNetMgr.GetNetResultDataStr()[0] != "ok")
			{//ok외에 다른 에러 존재할 시
				StartCoroutine(SetMail());
				ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message"), ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_MailFail"), 0);
				yield break;
			}

			Num += nRewardNum[nNowGroupNum, arrNum];

			// Closes the gap: every later mail moves one position forward. j + 1 reaches
			// nAllTabMailNum at most, which the extra column keeps in range.
			for (int j = arrNum; j < nAllTabMailNum[nNowGroupNum] ; ++j)
			{
				nMailSeq[nNowGroupNum, j] = nMailSeq[nNowGroupNum, j + 1];
				nMailSenderID[nNowGroupNum, j] = nMailSenderID[nNowGroupNum, j + 1];
				nMailType[nNowGroupNum, j] = nMailType[nNowGroupNum, j + 1];
				nMailUnitID[nNowGroupNum, j] = nMailUnitID[nNowGroupNum, j + 1];
				nRewardID[nNowGroupNum, j] = nRewardID[nNowGroupNum, j + 1];
				nRewardArrNum[nNowGroupNum, j] = nRewardArrNum[nNowGroupNum, j + 1];
				nRewardNum[nNowGroupNum, j] = nRewardNum[nNowGroupNum, j + 1];

				nDays[nNowGroupNum, j] = nDays[nNowGroupNum, j + 1];
				nHours[nNowGroupNum, j] = nHours[nNowGroupNum, j + 1];
				nMinutes[nNowGroupNum, j] = nMinutes[nNowGroupNum, j + 1];

				strDeleteTime[nNowGroupNum, j] = strDeleteTime[nNowGroupNum, j + 1];
				strSenderName[nNowGroupNum, j] = strSenderName[nNowGroupNum, j + 1];
			}

			// The slot that was the last mail is cleared after the shift, so stale data no longer
			// sits at the old end of the tab.
			nMailSeq[nNowGroupNum, nAllTabMailNum[nNowGroupNum]] = 0;
			nMailSenderID[nNowGroupNum, nAllTabMailNum[nNowGroupNum]] = 0;
			nMailType[nNowGroupNum, nAllTabMailNum[nNowGroupNum]] = 0;
			nMailUnitID[nNowGroupNum, nAllTabMailNum[nNowGroupNum]] = 0;
			nRewardID[nNowGroupNum, nAllTabMailNum[nNowGroupNum]] = 0;
			nRewardArrNum[nNowGroupNum, nAllTabMailNum[nNowGroupNum]] = 0;
			nRewardNum[nNowGroupNum, nAllTabMailNum[nNowGroupNum]] = 0;

			strDeleteTime[nNowGroupNum, nAllTabMailNum[nNowGroupNum]] = string.Empty;
			strSenderName[nNowGroupNum, nAllTabMailNum[nNowGroupNum]] = string.Empty;

			--nAllTabMailNum[nNowGroupNum];
			--nAllMailNum;
			++i;

			SetNewMark();
			SetPageNum();
			// If the received mail was the only one on a later page, the start moves back a page.
			// Example: 11 mails on page 2 with start 10; after receiving, the count is 10 and 10
			// >= 10, so start becomes 0 and the page becomes 1.
			if (nStartIndex > 0 && nStartIndex >= nAllTabMailNum[nNowGroupNum])
			{
				nStartIndex -= 10;
				--nNowPageNum;
			}
			SetPageUI(nNowGroupNum);
			ChangeMail(nNowGroupNum, 0);
		}


		// nType picks the result handling: 0 for currency, 1 for a unit, 2 for an item.
		switch (nType)
		{
		case 0:
			// Num stays 0 only when the medal cap stopped the loop before any receive, so the cap
			// message is shown and the coroutine ends without a reward popup.
			if (Num == 0)
			{//1개도 안받는 경우 훈장을 포함한 모든 우편은 받지 않는 방식으로 수정
				ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message"), ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_MedalMax") + "\n" + ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_NotGetMedal"), 0);
				yield break;
			}
			else
			{
				if (isMedalMax)
				{
					ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message"), ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_MedalMax") + "\n" + ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_NotGetMedal"), 0);
				}
			}

			// Waits for the cap message to be closed so the reward popup does not replace it.
			while(ScPopUpMenu.gPopUpMenu.isPopUpOn)
			{
				yield return null;
			}

			// The currency popup uses the reward picture of the first mail, from the saved table
			// index, and the total received amount.
			ScPopUpMenu.gPopUpMenu.SetRewardPopUp(3, ScGData.gData.nRewardImgNum[temp3], Num);
			break;
		case 1:
			// Hands control to the unit gacha result using the saved reward ID and amount, then
			// updates the owned-unit data and the unit count.
			ScMainMenu.gMainMenu.nMainMenuState = 100;
			StartCoroutine(ScDirection.gDirection.PlayShopUnitGachaResult(temp1, temp2));

			StartCoroutine(ScUserData.gUserData.AddUserHaveCard());
			ScUnitMenu.gUnitMenu.SetUnitCount();
			break;
		case 2:
			StartCoroutine(ScUserData.gUserData.AddItem());
			// The item popup's picture number is read from entry 5 of the last server reply.
			ScPopUpMenu.gPopUpMenu.SetRewardPopUp(3, int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[5]), Num);
			break;
		}
		
		StartCoroutine(ScTopMenu.gTopMenu.SetTopMoneyCash());
	}

	/// <summary>
	/// Chooses the receive path by reward ID: 10001 to 11999 goes straight to NetReceive as
	/// currency; 12001 to 12999 and 20000 to 39999 go through the unit capacity check; IDs above
	/// 13000 not matched earlier go through the item capacity check.
	/// </summary>
	public void ResultReward(int nTab, int arrNum)
	{
		if (nRewardID[nTab, arrNum] > 10000 && nRewardID[nTab, arrNum] < 12000)
		{//재화
			StartCoroutine(NetReceive(arrNum, arrNum + 1, 0));
		}
		else if ((nRewardID[nTab, arrNum] > 12000 && nRewardID[nTab, arrNum] < 13000) || (nRewardID[nTab, arrNum] >= 20000 && nRewardID[nTab, arrNum] < 40000))
		{//유닛
			MailRewardUnit(nRewardNum[nTab, arrNum], arrNum, 1);
		}
		else if (nRewardID[nTab, arrNum] > 13000 || nRewardID[nTab, arrNum] > 40000)
		{//아이템
			MailRewardItem(nRewardNum[nTab, arrNum], arrNum, 2);
		}
	}

	public void EventMailReceive(int arrNum)
	{
		ScSound.guSound.PlayButtonSound();
		
		// arrNum is the tab position that ChangeMail bound to the row's button, and it is read in
		// the tab that is open now.
		ResultReward(nNowGroupNum, arrNum);
	}

	public void EventMailMenu(int state)
	{
		ScSound.guSound.PlayButtonSound();

		// Page counts are recomputed on every button press before any case reads nAllTabPageNum.
		SetPageNum();

		switch(state)
		{
		case 0:
			// Pressing the tab that is already open does nothing, which keeps the current page.
			if (nNowGroupNum == 0)
			{
				return;
			}

			nNowPageNum = 1;
			nStartIndex = 0;
			nNowGroupNum = 0;

			SetPageUI(0);
			ChangeMail(0, 0);
			SetMailTabMenu(state);
			SetAllReceiveBtn(state);
			break;
		case 1:
			if (nNowGroupNum == 1)
			{
				return;
			}

			nNowPageNum = 1;
			nStartIndex = 0;
			nNowGroupNum = 1;

			SetPageUI(1);
			ChangeMail(1, 0);
			SetMailTabMenu(state);
			SetAllReceiveBtn(state);
			break;
		case 2:
			if (nNowGroupNum == 2)
			{
				return;
			}

			nNowPageNum = 1;
			nStartIndex = 0;
			nNowGroupNum = 2;

			SetPageUI(2);
			ChangeMail(2, 0);
			SetMailTabMenu(state);
			SetAllReceiveBtn(state);
			break;
		case 3:
			if (nNowGroupNum == 3)
			{
				return;
			}

			nNowPageNum = 1;
			nStartIndex = 0;
			nNowGroupNum = 3;

			SetPageUI(3);
			ChangeMail(3, 0);
			SetMailTabMenu(state);
			SetAllReceiveBtn(state);
			break;
		case 4:
			if (nNowGroupNum == 4)
			{
				return;
			}

			nNowPageNum = 1;
			nStartIndex = 0;
			nNowGroupNum = 4;

			SetPageUI(4);
			ChangeMail(4, 0);
			SetMailTabMenu(state);
			SetAllReceiveBtn(state);
			break;
		case 5:
			// Receive-all does nothing on an empty tab. Otherwise it jumps to page 1 and receives
			// from position 0 for as many mails as the tab holds.
			if (nAllTabMailNum[nNowGroupNum] == 0)
			{
				return;
			}

			nNowPageNum = 1;
			nStartIndex = 0;
			SetPageUI(nNowGroupNum);
			ChangeMail(nNowGroupNum, 0);
			StartCoroutine(NetReceive(0, nAllTabMailNum[nNowGroupNum], 0));
			break;
		case 6:
			// Previous page only above page 1. ChangeMail(-10) moves nStartIndex back by one page
			// of ten.
			if (nNowPageNum - 1 > 0)
			{
				--nNowPageNum;
				SetPageUI(nNowGroupNum);
				ChangeMail(nNowGroupNum, -10);
			}
			break;
		case 7:
			// Next page only while below the tab's page count. ChangeMail(10) moves nStartIndex
			// forward by ten.
			if (nNowPageNum + 1 <= nAllTabPageNum[nNowGroupNum])
			{
				++nNowPageNum;
				SetPageUI(nNowGroupNum);
				ChangeMail(nNowGroupNum, 10);
			}
			break;
		}
	}

	public void SetMailTabMenu(int n)
	{
		_imgTapMedal.sprite = _spMedal1;
		_imgTapFlag.sprite = _spFlag1;
		_imgTapGold.sprite = _spGold1;
		_imgTapShard.sprite = _spShard1;
		_imgTapGacha.sprite = _spGacha1;

		switch (n)
		{
		case 0:
			_imgTapMedal.sprite = _spMedal2;
			break;
		case 1:
			_imgTapFlag.sprite = _spFlag2;
			break;
		case 2:
			_imgTapGold.sprite = _spGold2;
			break;
		case 3:
			_imgTapShard.sprite = _spShard2;
			break;
		case 4:
			_imgTapGacha.sprite = _spGacha2;
			break;
		}
	}


	/// <summary>
	/// Refuses the item mail with a message when the current item total plus the reward amount
	/// would exceed the cap for the user's capacity level. Example: 95 items, a reward of 10 and a
	/// cap of 100 gives 105, so nothing is sent.
	/// </summary>
	public void MailRewardItem(int Num, int arrNum, int nType)
	{
		int moneynum = ScUserData.gUserData.nNowAllItemNum + Num;
		
		if (moneynum > ScGData.gData.nMaxItem[ScUserData.gUserData.nItemMax])
		{
			 ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message"), ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_MailOverItem"), 0);
			return;
		}
		else
		{
			StartCoroutine(NetReceive(arrNum, arrNum + 1, nType));
		}
	}

	/// <summary>
	/// Same check as MailRewardItem, against the unit total and unit cap. Only when it passes does
	/// NetReceive start for this one mail.
	/// </summary>
	public void MailRewardUnit(int Num, int arrNum, int nType)
	{
		int moneynum = ScUserData.gUserData.nNowAllUnitNum + Num;
		
		if (moneynum > ScGData.gData.nMaxUnit[ScUserData.gUserData.nUnitMax])
		{
			ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message"), ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_MailOverUnit"), 0);
			return;
		}
		else
		{
			StartCoroutine(NetReceive(arrNum, arrNum + 1, nType));
		}
	}





}

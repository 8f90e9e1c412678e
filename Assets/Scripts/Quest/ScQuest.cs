/*
 * Builds and runs the quest screen: a normal quest list and a period list split into daily, weekly
 * and monthly tabs, both filled from one server snapshot. SetNetQuestData sends a request and
 * waits for the network manager, then SetNormalQuest and SetPeriodQuest read fixed offsets of the
 * reply into parallel per-row arrays, create or reuse one list row per slot, and count rows ready
 * to claim, which SetNewMark turns into badges on both panels. Tab buttons go through
 * EventQuestMenu, which stores the shown period group in nNowList and refreshes the summary gauge,
 * countdown and row filter. Claiming a row runs SetQuestAttain, and the group bonus button runs
 * SetAllReward. Start must run first, since it allocates every array and wires every listener.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

public class ScQuest : MonoBehaviour
{
    #region Quest Variables
    /// <summary>
    /// Indices 0 to 7 address both btn and objNew; Start binds 0 to 3 to buttons under the normal
    /// panel and 4 to 7 to buttons under the period panel, so each tab kind exists once per panel.
    /// </summary>
    private const int btn_NormalNormalQuest = 0;
    private const int btn_NormalDailyQuest = 1;
    private const int btn_NormalWeeklyQuest = 2;
    private const int btn_NormalMonthlyQuest = 3;

    private const int btn_PeriodNormalQuest = 4;
    private const int btn_PeriodDailyQuest = 5;
    private const int btn_PeriodWeeklyQuest = 6;
    private const int btn_PeriodMonthlyQuest = 7;

    [HideInInspector] public GameObject NormalQuestUI;
    [HideInInspector] public GameObject PeriodQuestUI;
    [HideInInspector] public GameObject NormalQuestScroll;
    [HideInInspector] public GameObject PeriodQuestScroll;
    [HideInInspector] public GameObject pfQuestList;
    /// <summary>
    /// One list row per quest slot, created lazily from pfQuestList and reused on every later
    /// refresh; slot x here matches index x in the nQuestNormal arrays.
    /// </summary>
    [HideInInspector] public GameObject[] objQuestNormal;
    [HideInInspector] public GameObject[] objQuestPeriod;
    /// <summary>
    /// Badge objects found under each of the eight buttons, toggled only by SetNewMark.
    /// </summary>
    [HideInInspector] public GameObject[] objNew;

    [HideInInspector] public Button[] btn;
    /// <summary>
    /// Period group on display: 10, 11 or 12 once a period tab has been opened, 0 before that.
    /// SetPeriodAllExp and the bonus methods branch on it.
    /// </summary>
    [HideInInspector] public int nNowList = 0;
    /// <summary>
    /// Number of quests in the current period group, used as the denominator of the completion
    /// gauge.
    /// </summary>
    [HideInInspector] public int nNowListMaxNum = 0;
    /// <summary>
    /// Bonus flags read from reply fields 84 to 86; a value of 1 greys the bonus area and locks its
    /// button, and EventPeriodAllReward sets 1 locally after a claim.
    /// </summary>
    [HideInInspector] public int nisDailyAllReward;
    [HideInInspector] public int nisWeeklyAllReward;
    [HideInInspector] public int nisMonthlyAllReward;

    /// <summary>
    /// Per-slot server values: quest ID, step, and accrued progress toward the target count.
    /// </summary>
    [HideInInspector] public int[] nQuestNormalID;
    [HideInInspector] public int[] nQuestNormalStep;
    [HideInInspector] public int[] nQuestNormalActAccrue;
    /// <summary>
    /// Index of the slot's quest in the ScGData tables, or -1 when GetQuestArrNum finds no entry
    /// for the ID.
    /// </summary>
    [HideInInspector] public int[] nQuestNormalArrNum;

    [HideInInspector] public int[] nQuestPeriodID;
    [HideInInspector] public int[] nQuestPeriodStep;
    [HideInInspector] public int[] nQuestPeriodActAccrue;
    [HideInInspector] public int[] nQuestPeriodArrNum;

    /// <summary>
    /// Rows currently claimable. Each is reset in SetNetQuestData, raised while the rows are built
    /// and lowered on each claim; the daily, weekly and monthly counters feed the matching badges.
    /// </summary>
    [HideInInspector] public int nQuestNormalAchieveNum;
    [HideInInspector] public int nQuestPeriodAchieveNum;
    [HideInInspector] public int nQuestPeriodDailyAchieveNum;
    [HideInInspector] public int nQuestPeriodWeeklyAchieveNum;
    [HideInInspector] public int nQuestPeriodMonthlyAchieveNum;
    /// <summary>
    /// Slot index saved as each row's original sibling position, so a claimed row that was moved to
    /// the top can be put back.
    /// </summary>
    [HideInInspector] public int[] nNormalOrder;
    [HideInInspector] public int[] nPeriodOrder;
    /// <summary>
    /// Static handle set in Start so other scripts and the coroutines can reach the single
    /// instance.
    /// </summary>
    public static ScQuest gQuest = null;
    #endregion

    #region PeriodQuest UI
    /// <summary>
    /// Widgets of the period bonus area: the claim button, the rate text, the percent text and the
    /// gauge image whose fillAmount shows the share of claimed quests.
    /// </summary>
    private GameObject _btnPeriodQuestComplete;
    private Text _txPeriodQuestRate;
    private Text _txPeriodQuestPercent;
    private Image _imgPeriodQuestGuage;

    /// <summary>
    /// Tab images with paired sprites, where the _1 sprite is the unselected look and _2 the
    /// selected look.
    /// </summary>
    private Image _imgTapBattle;
    private Image _imgTapUnit;
    private Image _imgTapItem;
    private Image _imgTapSocial;
    private Sprite _spBattle1;
    private Sprite _spBattle2;
    private Sprite _spUnit1;
    private Sprite _spUnit2;
    private Sprite _spItem1;
    private Sprite _spItem2;
    private Sprite _spSocial1;
    private Sprite _spSocial2;
    #endregion

    #region NormalQuest UI
    private Image _imgTapDaily;
    private Image _imgTapWeekly;
    private Image _imgTapMonthly;
    private Sprite _spDaily1;
    private Sprite _spDaily2;
    private Sprite _spWeekly1;
    private Sprite _spWeekly2;
    private Sprite _spMonthly1;
    private Sprite _spMonthly2;
    #endregion

	#region Default Quest Functions
    /// <summary>
    /// Order matters inside Start: arrays must exist before SetNetQuestData runs, and the buttons
    /// must be found before their badges are looked up under them.
    /// </summary>
    void Start()
    {
        // Set first so the instance is reachable even if a later lookup throws.
        gQuest = this;
        {
            // Row arrays are sized from the configured quest counts, so those counts must be final
            // before Start runs. The button and badge arrays are sized 8 to cover constants 0 to
            // 7.
            objQuestNormal = new GameObject[ScGData.gData.nNormalQuestNum];
            objQuestPeriod = new GameObject[ScGData.gData.nPeriodQuestNum];
            objNew = new GameObject[8];
            btn = new Button[8];
        }
        {
            // The parallel data arrays share the same lengths as the row arrays, because the slot
            // index x is used across all of them.
            nQuestNormalID = new int[ScGData.gData.nNormalQuestNum];
            nQuestNormalStep = new int[ScGData.gData.nNormalQuestNum];
            nQuestNormalActAccrue = new int[ScGData.gData.nNormalQuestNum];
            nQuestNormalArrNum = new int[ScGData.gData.nNormalQuestNum];
            nNormalOrder = new int[ScGData.gData.nNormalQuestNum];
            nQuestPeriodID = new int[ScGData.gData.nPeriodQuestNum];
            nQuestPeriodStep = new int[ScGData.gData.nPeriodQuestNum];
            nQuestPeriodActAccrue = new int[ScGData.gData.nPeriodQuestNum];
            nQuestPeriodArrNum = new int[ScGData.gData.nPeriodQuestNum];
            nPeriodOrder = new int[ScGData.gData.nPeriodQuestNum];
        }
        {
            // GameObject.Find returns only active objects, so both menu roots must be active when
            // Start runs, otherwise the FindChild calls below throw on null.
            NormalQuestUI = GameObject.Find("NormalQuestMenu UI");
            PeriodQuestUI = GameObject.Find("PeriodQuestMenu UI");
            // FindChild path strings step down through child names separated by '/'; the row
            // prefab instances are later parented under these Contents objects.
            NormalQuestScroll = NormalQuestUI.transform.FindChild("QuestListScroll/Contents").gameObject;
            PeriodQuestScroll = PeriodQuestUI.transform.FindChild("QuestListScroll/Contents").gameObject;
            // Loaded once here and instantiated per slot in SetNormalQuest and SetPeriodQuest.
            pfQuestList = Resources.Load("Prefebs/SnMenu/pfQuestList") as GameObject;
            _btnPeriodQuestComplete = PeriodQuestUI.transform.FindChild("AllPeriodQuestAttain/AllAttain/btn_Attain").gameObject;
            _txPeriodQuestRate = PeriodQuestUI.transform.FindChild("AllPeriodQuestAttain/AllAttain/img_BG_Guage3/tx_CompleteRate").GetComponent<Text>();
            _txPeriodQuestPercent = PeriodQuestUI.transform.FindChild("AllPeriodQuestAttain/AllAttain/img_BG_Guage3/tx_Percent").GetComponent<Text>();
            _imgPeriodQuestGuage = PeriodQuestUI.transform.FindChild("AllPeriodQuestAttain/AllAttain/img_BG_Guage3").GetComponent<Image>();
            // Each button is fetched by a fixed child name under its panel, and the slot it fills
            // is chosen by the constant.
            btn[btn_NormalNormalQuest] = NormalQuestUI.transform.FindChild("btn_NormalQuest").GetComponent<Button>();
            btn[btn_NormalDailyQuest] = NormalQuestUI.transform.FindChild("btn_DailyQuest").GetComponent<Button>();
            btn[btn_NormalWeeklyQuest] = NormalQuestUI.transform.FindChild("btn_WeeklyQuest").GetComponent<Button>();
            btn[btn_NormalMonthlyQuest] = NormalQuestUI.transform.FindChild("btn_MonthlyQuest").GetComponent<Button>();
            btn[btn_PeriodDailyQuest] = PeriodQuestUI.transform.FindChild("btn_DailyQuest").GetComponent<Button>();
            btn[btn_PeriodWeeklyQuest] = PeriodQuestUI.transform.FindChild("btn_WeeklyQuest").GetComponent<Button>();
            btn[btn_PeriodMonthlyQuest] = PeriodQuestUI.transform.FindChild("btn_MonthlyQuest").GetComponent<Button>();
            btn[btn_PeriodNormalQuest] = PeriodQuestUI.transform.FindChild("btn_NormalQuest").GetComponent<Button>();

            // Each listener passes a compile-time constant, so every button reports its own fixed
            // index to EventQuestMenu.
            btn[btn_NormalNormalQuest].onClick.AddListener(delegate ()
            {
                EventQuestMenu(btn_NormalNormalQuest);
            });
            btn[btn_NormalDailyQuest].onClick.AddListener(delegate ()
            {
                EventQuestMenu(btn_NormalDailyQuest);
            });
            btn[btn_NormalWeeklyQuest].onClick.AddListener(delegate ()
            {
                EventQuestMenu(btn_NormalWeeklyQuest);
            });
            btn[btn_NormalMonthlyQuest].onClick.AddListener(delegate ()
            {
                EventQuestMenu(btn_NormalMonthlyQuest);
            });
            btn[btn_PeriodNormalQuest].onClick.AddListener(delegate ()
            {
                EventQuestMenu(btn_PeriodNormalQuest);
            });
            btn[btn_PeriodDailyQuest].onClick.AddListener(delegate ()
            {
                EventQuestMenu(btn_PeriodDailyQuest);
            });
            btn[btn_PeriodWeeklyQuest].onClick.AddListener(delegate ()
            {
                EventQuestMenu(btn_PeriodWeeklyQuest);
            });
            btn[btn_PeriodMonthlyQuest].onClick.AddListener(delegate ()
            {
                EventQuestMenu(btn_PeriodMonthlyQuest);
            });
        }
        {
            // Badge lookups use the buttons stored above; a renamed child would give a null
            // transform and an exception here.
            objNew[btn_NormalNormalQuest] = btn[btn_NormalNormalQuest].transform.FindChild("img_NormalQuestNew").gameObject;
            objNew[btn_NormalDailyQuest] = btn[btn_NormalDailyQuest].transform.FindChild("img_DailyQuestNew").gameObject;
            objNew[btn_NormalWeeklyQuest] = btn[btn_NormalWeeklyQuest].transform.FindChild("img_WeeklyQuestNew").gameObject;
            objNew[btn_NormalMonthlyQuest] = btn[btn_NormalMonthlyQuest].transform.FindChild("img_MonthlyQuestNew").gameObject;
            objNew[btn_PeriodNormalQuest] = btn[btn_PeriodNormalQuest].transform.FindChild("img_NormalQuestNew").gameObject;
            objNew[btn_PeriodDailyQuest] = btn[btn_PeriodDailyQuest].transform.FindChild("img_DailyQuestNew").gameObject;
            objNew[btn_PeriodWeeklyQuest] = btn[btn_PeriodWeeklyQuest].transform.FindChild("img_WeeklyQuestNew").gameObject;
            objNew[btn_PeriodMonthlyQuest] = btn[btn_PeriodMonthlyQuest].transform.FindChild("img_MonthlyQuestNew").gameObject;
        }
        #region PeriodQuest UI
        {
            // QuestTap
            _imgTapBattle = NormalQuestUI.transform.FindChild("btn_BattleQuest").GetComponent<Image>();
            _imgTapUnit = NormalQuestUI.transform.FindChild("btn_UnitQuest").GetComponent<Image>();
            _imgTapItem = NormalQuestUI.transform.FindChild("btn_ItemQuest").GetComponent<Image>();
            _imgTapSocial = NormalQuestUI.transform.FindChild("btn_SocialQuest").GetComponent<Image>();
            _imgTapDaily = PeriodQuestUI.transform.FindChild("btn_DailyQuest").GetComponent<Image>();
            _imgTapWeekly = PeriodQuestUI.transform.FindChild("btn_WeeklyQuest").GetComponent<Image>();
            _imgTapMonthly = PeriodQuestUI.transform.FindChild("btn_MonthlyQuest").GetComponent<Image>();

            // Sprites load by path from a Resources folder, and the as Sprite cast yields null if
            // an asset is missing or of another type.
            _spBattle1 = Resources.Load("Images/NormalQuestUI/Img_BTN_Battle_01", typeof(Sprite)) as Sprite;
            _spBattle2 = Resources.Load("Images/NormalQuestUI/Img_BTN_Battle_02", typeof(Sprite)) as Sprite;
            _spUnit1 = Resources.Load("Images/NormalQuestUI/Img_BTN_Unit_01", typeof(Sprite)) as Sprite;
            _spUnit2 = Resources.Load("Images/NormalQuestUI/Img_BTN_Unit_02", typeof(Sprite)) as Sprite;
            _spItem1 = Resources.Load("Images/NormalQuestUI/Img_BTN_Item_01", typeof(Sprite)) as Sprite;
            _spItem2 = Resources.Load("Images/NormalQuestUI/Img_BTN_Item_02", typeof(Sprite)) as Sprite;
            _spSocial1 = Resources.Load("Images/NormalQuestUI/Img_BTN_Social_01", typeof(Sprite)) as Sprite;
            _spSocial2 = Resources.Load("Images/NormalQuestUI/Img_BTN_Social_02", typeof(Sprite)) as Sprite;

            _spDaily1 = Resources.Load("Images/PeriodQuestUI/Img_BTN_Daily_01", typeof(Sprite)) as Sprite;
            _spDaily2 = Resources.Load("Images/PeriodQuestUI/Img_BTN_Daily_02", typeof(Sprite)) as Sprite;
            _spWeekly1 = Resources.Load("Images/PeriodQuestUI/Img_BTN_Weekly_01", typeof(Sprite)) as Sprite;
            _spWeekly2 = Resources.Load("Images/PeriodQuestUI/Img_BTN_Weekly_02", typeof(Sprite)) as Sprite;
            _spMonthly1 = Resources.Load("Images/PeriodQuestUI/Img_BTN_Monthly_01", typeof(Sprite)) as Sprite;
            _spMonthly2 = Resources.Load("Images/PeriodQuestUI/Img_BTN_Monthly_02", typeof(Sprite)) as Sprite;

            // The bonus button has a single listener that claims the group bonus for the tab open
            // at click time.
            _btnPeriodQuestComplete.GetComponent<Button>().onClick.AddListener(delegate ()
            {
                EventPeriodAllReward();
            });
        }

        #endregion
    }
    #endregion

    /// <summary>
    /// Coroutine that fetches the full quest snapshot and rebuilds both lists. QuestType and TabNum
    /// are read only when isMenuMove is true, in which case the quest menu is pushed and opened on
    /// that tab once the data is in place.
    /// </summary>
    public IEnumerator SetNetQuestData(int QuestType, int TabNum, bool isMenuMove)
    {
        // Waits until no earlier request is in progress, because the network manager holds one
        // call and one result at a time.
        while (!ScNetMgr.guNetMgr.GetIsServerComplete())
        {
            yield return null;
        }

        // Request 8100 carries '='-separated fields; the reply is read below as a string array at
        // fixed offsets.
        ScNetMgr.guNetMgr.SetNetCallData(ScClientSaveData.gSaveData.nClientSaveData[2, 13] + "=0=0=0=" + ScGData.gData.strUserSeq + "=" + ScGData.gData.strUserID + "=", true, 8100);
        ScNetMgr.guNetMgr.StartCoroutine("NetSendData");

        // Polls once per frame until the reply is complete; the parsing below reads the manager's
        // result buffer directly.
        while (!ScNetMgr.guNetMgr.GetIsServerComplete())
        {
            yield return null;
        }
        // Counters are zeroed before each builder because the builders only add to them; a refresh
        // without this reset would double the counts.
        nQuestNormalAchieveNum = 0;
        SetNormalQuest();
        nQuestPeriodAchieveNum = 0;
        nQuestPeriodDailyAchieveNum = 0;
        nQuestPeriodWeeklyAchieveNum = 0;
        nQuestPeriodMonthlyAchieveNum = 0;
        SetPeriodQuest();
        // Runs after both builders so the badges reflect the fresh counts.
        SetNewMark();

        if (isMenuMove)
        {
            ScGData.gData.MenuDepth.Add(QuestType);
            ScMainMenu.gMainMenu.SetMenuActive(QuestType);
            ScTopMenu.gTopMenu.SetTopMenu(QuestType);
            EventQuestMenu(TabNum);
        }
    }

    /// <summary>
    /// Fills every normal slot from the current result buffer. The reply is laid out in blocks of
    /// 14 (normal IDs from 0, period IDs from 14, normal steps from 28, period steps from 42,
    /// normal progress from 56, period progress from 70), so with slot 2 the ID is at 2, the step
    /// at 30 and the progress at 58. A count above 14 would read into the next block.
    /// </summary>
    public void SetNormalQuest()
    {
        for (int x = 0; x < ScGData.gData.nNormalQuestNum; x++)
        {
            // Preferences Setting
            nQuestNormalID[x] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[x].ToString());
            nQuestNormalStep[x] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[(28 + x)].ToString());
            nQuestNormalActAccrue[x] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[(56 + x)].ToString());
            nQuestNormalArrNum[x] = ScGData.gData.GetQuestArrNum(nQuestNormalID[x]);
            // Records the slot's starting position, later handed to SetQuestAttain to restore the
            // row after a claim.
            nNormalOrder[x] = x;

            // Instantiate Prefeb
            if (objQuestNormal[x] == null)
            {
                objQuestNormal[x] = Instantiate(pfQuestList) as GameObject;
            }
            // Normal rows are reparented and reset on every call, whereas period rows get this
            // only when first created.
            objQuestNormal[x].transform.SetParent(NormalQuestScroll.transform);
            objQuestNormal[x].transform.localScale = Vector3.one;
            objQuestNormal[x].transform.localPosition = Vector3.zero;

            // Setting Quest
            if (nQuestNormalArrNum[x] == -1)
            {
                nQuestNormalArrNum[x] = ScGData.gData.GetQuestArrNum(nQuestNormalID[x] - 1);
            }

            // Get Reward Index
            int n = ScGData.gData.GetRewardArrNum(ScGData.gData.nQusetRewardID[nQuestNormalArrNum[x]]);

            objQuestNormal[x].transform.FindChild("tx_Name").GetComponent<Text>().text = ScGData.gData.strQusetName[nQuestNormalArrNum[x]];
            objQuestNormal[x].transform.FindChild("tx_Content").GetComponent<Text>().text = ScGData.gData.strQusetContent[nQuestNormalArrNum[x]];
            objQuestNormal[x].transform.FindChild("img_QuestImg").GetComponent<Image>().sprite = ScGData.gData.sp_UI["Q" + ScGData.gData.nQuestImgNum[nQuestNormalArrNum[x]]];
            objQuestNormal[x].transform.FindChild("img_RewardImg").GetComponent<Image>().sprite = ScGData.gData.sp_UI["Reward" + ScGData.gData.nRewardImgNum[n]];
            objQuestNormal[x].transform.FindChild("tx_RewadContent").GetComponent<Text>().text = "x" + (ScGData.gData.nQusetRewardNum[nQuestNormalArrNum[x]]).ToString("N0");
            objQuestNormal[x].transform.FindChild("img_BG_Guage3/tx_Max").GetComponent<Text>().text = ScGData.gData.nQusetTargetCnt[nQuestNormalArrNum[x]].ToString();
            objQuestNormal[x].transform.FindChild("img_BG_Guage3/tx_Now").GetComponent<Text>().text = nQuestNormalActAccrue[x].ToString();
            // Progress as a fraction of the target, for example 3 accrued of 10 gives a fill of
            // 0.3.
            objQuestNormal[x].transform.FindChild("img_BG_Guage3").GetComponent<Image>().fillAmount = (float)nQuestNormalActAccrue[x] / (float)ScGData.gData.nQusetTargetCnt[nQuestNormalArrNum[x]];
            // Re-enabled on every refresh, since a finished row may have had it disabled earlier.
            objQuestNormal[x].transform.FindChild("btn_Attain").GetComponent<Button>().enabled = true;

            // A row is claimable when progress reaches or passes the target: it counts toward the
            // badge, moves to the top of the list, and its gauge is swapped for the claim button.
            if (nQuestNormalActAccrue[x] >= ScGData.gData.nQusetTargetCnt[nQuestNormalArrNum[x]])
            {
                nQuestNormalAchieveNum++;
                objQuestNormal[x].transform.SetAsFirstSibling();
                // Listeners are cleared first so repeated refreshes do not stack several claim
                // handlers on one reused row.
                objQuestNormal[x].transform.FindChild("btn_Attain").GetComponent<Button>().onClick.RemoveAllListeners();
                objQuestNormal[x].transform.FindChild("img_BG_Guage1").gameObject.SetActive(false);
                objQuestNormal[x].transform.FindChild("img_BG_Guage3").gameObject.SetActive(false);
                objQuestNormal[x].transform.FindChild("btn_Attain").gameObject.SetActive(true);
                // Copies are taken because a C# for loop shares one x across iterations, so a
                // delegate capturing x would see its final value when the button is clicked.
                var n1 = x;
                var n2 = nQuestNormalArrNum[x];
                var n3 = nQuestNormalID[x];
                var n4 = nNormalOrder[x];
                var obj1 = objQuestNormal[x];

                objQuestNormal[x].transform.FindChild("btn_Attain").GetComponent<Button>().onClick.AddListener(delegate ()
                {
                    // The trailing 0 tells SetQuestAttain this is a normal quest row.
                    EventQuestAttain(n1, n2, n3, n4, obj1, 0);
                });
            }
            else
            {
                objQuestNormal[x].transform.FindChild("img_BG_Guage1").gameObject.SetActive(true);
                objQuestNormal[x].transform.FindChild("img_BG_Guage3").gameObject.SetActive(true);
                objQuestNormal[x].transform.FindChild("btn_Attain").gameObject.SetActive(false);
            }

            // Looks up the real ID again; -1 means the row is showing the fallback entry, so it is
            // greyed and its button shown but disabled.
            if (ScGData.gData.GetQuestArrNum(nQuestNormalID[x]) == -1)
            {
                objQuestNormal[x].transform.FindChild("tx_Name").GetComponent<Text>().color = Color.gray;
                objQuestNormal[x].transform.FindChild("tx_Content").GetComponent<Text>().color = Color.gray;
                objQuestNormal[x].transform.FindChild("img_QuestImg").GetComponent<Image>().color = Color.gray;
                objQuestNormal[x].transform.FindChild("img_RewardImg").GetComponent<Image>().color = Color.gray;
                objQuestNormal[x].transform.FindChild("tx_RewadContent").GetComponent<Text>().color = Color.gray;
                objQuestNormal[x].transform.FindChild("btn_Attain").GetComponent<Image>().color = Color.gray;
                objQuestNormal[x].transform.FindChild("btn_Attain").GetComponent<Button>().enabled = false;

                objQuestNormal[x].transform.FindChild("img_BG_Guage1").gameObject.SetActive(false);
                objQuestNormal[x].transform.FindChild("img_BG_Guage3").gameObject.SetActive(false);
                objQuestNormal[x].transform.FindChild("btn_Attain").gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Same flow as SetNormalQuest for period slots, using offsets 14, 42 and 70, with the three
    /// bonus flags at 84 to 86. Claimable rows are also counted per group for the tab badges.
    /// </summary>
    public void SetPeriodQuest()
    {
        // These three fields sit after the six 14-wide blocks and hold 1 once a group bonus was
        // taken, as SetAllPeriodAttain treats it.
        nisDailyAllReward = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[84]);
        nisWeeklyAllReward = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[85]);
        nisMonthlyAllReward = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[86]);

        for (int x = 0; x < ScGData.gData.nPeriodQuestNum; x++)
        {
            // Preferences Setting
            nQuestPeriodID[x] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[(14 + x)].ToString());
            nQuestPeriodStep[x] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[(42 + x)].ToString());
            nQuestPeriodActAccrue[x] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[(70 + x)].ToString());
            nQuestPeriodArrNum[x] = ScGData.gData.GetQuestArrNum(nQuestPeriodID[x]);
            nPeriodOrder[x] = x;

            // Instantiate Prefeb
            if (objQuestPeriod[x] == null)
            {
                objQuestPeriod[x] = Instantiate(pfQuestList) as GameObject;
                objQuestPeriod[x].transform.SetParent(PeriodQuestScroll.transform);
                objQuestPeriod[x].transform.localScale = Vector3.one;
                objQuestPeriod[x].transform.localPosition = Vector3.zero;
            }

            // Get Reward Index
            int n = ScGData.gData.GetRewardArrNum(ScGData.gData.nQusetRewardID[nQuestPeriodArrNum[x]]);

            objQuestPeriod[x].transform.FindChild("tx_Name").GetComponent<Text>().text = ScGData.gData.strQusetName[nQuestPeriodArrNum[x]];
            objQuestPeriod[x].transform.FindChild("tx_Content").GetComponent<Text>().text = ScGData.gData.strQusetContent[nQuestPeriodArrNum[x]];
            objQuestPeriod[x].transform.FindChild("img_QuestImg").GetComponent<Image>().sprite = ScGData.gData.sp_UI["Q" + ScGData.gData.nQuestImgNum[nQuestPeriodArrNum[x]]];
            objQuestPeriod[x].transform.FindChild("img_RewardImg").GetComponent<Image>().sprite = ScGData.gData.sp_UI["Reward" + ScGData.gData.nRewardImgNum[n]];
            objQuestPeriod[x].transform.FindChild("tx_RewadContent").GetComponent<Text>().text = "x" + (ScGData.gData.nQusetRewardNum[nQuestPeriodArrNum[x]]).ToString("N0");
            objQuestPeriod[x].transform.FindChild("img_BG_Guage3/tx_Max").GetComponent<Text>().text = ScGData.gData.nQusetTargetCnt[nQuestPeriodArrNum[x]].ToString();
            objQuestPeriod[x].transform.FindChild("img_BG_Guage3/tx_Now").GetComponent<Text>().text = nQuestPeriodActAccrue[x].ToString();
            objQuestPeriod[x].transform.FindChild("img_BG_Guage3").GetComponent<Image>().fillAmount = (float)nQuestPeriodActAccrue[x] / (float)ScGData.gData.nQusetTargetCnt[nQuestPeriodArrNum[x]];
            objQuestPeriod[x].transform.FindChild("btn_Attain").GetComponent<Button>().enabled = true;

            if (nQuestPeriodActAccrue[x] >= ScGData.gData.nQusetTargetCnt[nQuestPeriodArrNum[x]])
            {
                // Group numbers 10, 11 and 12 feed the daily, weekly and monthly counters; any
                // other group counts only toward the total.
                if (ScGData.gData.nQuestGroupNum[nQuestPeriodArrNum[x]] == 10)
                    nQuestPeriodDailyAchieveNum++;
                else if (ScGData.gData.nQuestGroupNum[nQuestPeriodArrNum[x]] == 11)
                    nQuestPeriodWeeklyAchieveNum++;
                else if (ScGData.gData.nQuestGroupNum[nQuestPeriodArrNum[x]] == 12)
                    nQuestPeriodMonthlyAchieveNum++;

                nQuestPeriodAchieveNum++;
                // Claimable rows go to the top; SetQuestAttain later moves them back to their slot
                // index.
                objQuestPeriod[x].transform.SetAsFirstSibling();
                objQuestPeriod[x].transform.FindChild("img_BG_Guage3").gameObject.SetActive(false);
                objQuestPeriod[x].transform.FindChild("btn_Attain").gameObject.SetActive(true);
                // Cleared before adding, for the same reason as in the normal list.
                objQuestPeriod[x].transform.FindChild("btn_Attain").GetComponent<Button>().onClick.RemoveAllListeners();
                var n1 = x;
                var n2 = nQuestPeriodArrNum[x];
                var n3 = nQuestPeriodID[x];
                var n4 = nPeriodOrder[x];
                var obj1 = objQuestPeriod[x];

                objQuestPeriod[x].transform.FindChild("btn_Attain").GetComponent<Button>().onClick.AddListener(delegate ()
                {
                    // The trailing 1 marks a period row, which selects the per-group counter
                    // updates in SetQuestAttain.
                    EventQuestAttain(n1, n2, n3, n4, obj1, 1);
                });
            }
            else
            {
                objQuestPeriod[x].transform.FindChild("img_BG_Guage3").gameObject.SetActive(true);
                objQuestPeriod[x].transform.FindChild("btn_Attain").gameObject.SetActive(false);
            }
            // Step 100 is the value SetQuestAttain writes after a period claim, and
            // SetPeriodAllExp counts it as done; such rows are greyed with a disabled button.
            if(nQuestPeriodStep[x] == 100)
            {
                objQuestPeriod[x].transform.FindChild("tx_Name").GetComponent<Text>().color = Color.gray;
                objQuestPeriod[x].transform.FindChild("tx_Content").GetComponent<Text>().color = Color.gray;
                objQuestPeriod[x].transform.FindChild("img_QuestImg").GetComponent<Image>().color = Color.gray;
                objQuestPeriod[x].transform.FindChild("img_RewardImg").GetComponent<Image>().color = Color.gray;
                objQuestPeriod[x].transform.FindChild("tx_RewadContent").GetComponent<Text>().color = Color.gray;
                objQuestPeriod[x].transform.FindChild("btn_Attain").GetComponent<Image>().color = Color.gray;
                objQuestPeriod[x].transform.FindChild("btn_Attain").GetComponent<Button>().enabled = false;

                objQuestPeriod[x].transform.FindChild("img_BG_Guage1").gameObject.SetActive(false);
                objQuestPeriod[x].transform.FindChild("img_BG_Guage3").gameObject.SetActive(false);
                objQuestPeriod[x].transform.FindChild("btn_Attain").gameObject.SetActive(true);
            }
        }
    }

    #region Normal Quest Functions
    /// <summary>
    /// Shows only rows whose quest group equals GroupNum and hides the rest. Slots with arrNum -1
    /// are skipped and keep their current visibility. MaxNum must not exceed the lengths of arrNum
    /// or obj.
    /// </summary>
    public void SetListActive(int MaxNum, int GroupNum, int[] arrNum, GameObject[] obj)
    {
        for(int i = 0; i < MaxNum; i++)
        {
            if (arrNum[i] == -1)
                continue;
            if (ScGData.gData.nQuestGroupNum[arrNum[i]] == GroupNum)
                obj[i].SetActive(true);
            else
                obj[i].SetActive(false);
        }
    }

    /// <summary>
    /// Each count drives the same badge on both panels, so badges on indices 0 and 4, 1 and 5, 2
    /// and 6, and 3 and 7 always toggle together.
    /// </summary>
    public void SetNewMark()
    {
        if (nQuestNormalAchieveNum > 0)
        {
            objNew[btn_NormalNormalQuest].SetActive(true);
            objNew[btn_PeriodNormalQuest].SetActive(true);
        }
        else
        {
            objNew[btn_NormalNormalQuest].SetActive(false);
            objNew[btn_PeriodNormalQuest].SetActive(false);
        }
        if (nQuestPeriodDailyAchieveNum > 0)
        {
            objNew[btn_NormalDailyQuest].SetActive(true);
            objNew[btn_PeriodDailyQuest].SetActive(true);
        }
        else
        {
            objNew[btn_NormalDailyQuest].SetActive(false);
            objNew[btn_PeriodDailyQuest].SetActive(false);
        }
        if (nQuestPeriodWeeklyAchieveNum > 0)
        {
            objNew[btn_NormalWeeklyQuest].SetActive(true);
            objNew[btn_PeriodWeeklyQuest].SetActive(true);
        }
        else
        {
            objNew[btn_NormalWeeklyQuest].SetActive(false);
            objNew[btn_PeriodWeeklyQuest].SetActive(false);
        }
        if (nQuestPeriodMonthlyAchieveNum > 0)
        {
            objNew[btn_NormalMonthlyQuest].SetActive(true);
            objNew[btn_PeriodMonthlyQuest].SetActive(true);
        }
        else
        {
            objNew[btn_NormalMonthlyQuest].SetActive(false);
            objNew[btn_PeriodMonthlyQuest].SetActive(false);
        }
    }
    #endregion

    #region PeriodQuest UI Functions
    /// <summary>
    /// Shows the bonus area and sets its look: isReward 1 greys it and locks the button, and any
    /// other value restores white and unlocks it. SetPeriodAllExp may lock the button again
    /// afterwards.
    /// </summary>
    public void SetAllPeriodAttain(int isReward)
    {
        PeriodQuestUI.transform.FindChild("AllPeriodQuestAttain/AllAttain").gameObject.SetActive(true);
        if (isReward == 1)
        {
            _txPeriodQuestRate.color = Color.gray;
            _txPeriodQuestPercent.color = Color.gray;
            _imgPeriodQuestGuage.color = Color.gray;
            _btnPeriodQuestComplete.GetComponent<Button>().interactable = false;
        }
        else
        {
            _txPeriodQuestRate.color = Color.white;
            _txPeriodQuestPercent.color = Color.white;
            _imgPeriodQuestGuage.color = Color.white;
            _btnPeriodQuestComplete.GetComponent<Button>().interactable = true;
        }
    }

    /// <summary>
    /// Refreshes the bonus area for the current tab. Labels and rewards are chosen by nNowList,
    /// while the completion count uses GroupNum, and callers pass the same value for both.
    /// </summary>
    public void SetPeriodAllExp(int GroupNum, int Max)
    {
        int n1 = 0;

        // Each group shows a fixed reward entry; the weekly and monthly texts append the same
        // amounts, 40 and 200, that SetAllReward shows after a bonus claim.
        if (nNowList == 10)
        {
            PeriodQuestUI.transform.FindChild("AllPeriodQuestAttain/AllAttain/tx_Period_Quest_Rate").GetComponent<Text>().text = ScLoadLanguage.gLoadLanguage.getString("tx_Quest_DailyComplete");
            PeriodQuestUI.transform.FindChild("AllPeriodQuestAttain/AllAttain/Reward/img_Reward").GetComponent<Image>().sprite =
                ScGData.gData.sp_UI["Reward" + ScGData.gData.nRewardImgNum[ScGData.gData.GetRewardArrNum(12022)]];
            PeriodQuestUI.transform.FindChild("AllPeriodQuestAttain/AllAttain/Reward/tx_Reward").GetComponent<Text>().text = ScGData.gData.strRewardName[ScGData.gData.GetRewardArrNum(12022)];
            // Must run before the completion check below, otherwise its unlock would undo the lock
            // for an unfinished group.
            SetAllPeriodAttain(nisDailyAllReward);
        }
        else if (nNowList == 11)
        {
            PeriodQuestUI.transform.FindChild("AllPeriodQuestAttain/AllAttain/tx_Period_Quest_Rate").GetComponent<Text>().text = ScLoadLanguage.gLoadLanguage.getString("tx_Quest_WeeklyComplete");
            PeriodQuestUI.transform.FindChild("AllPeriodQuestAttain/AllAttain/Reward/img_Reward").GetComponent<Image>().sprite =
                ScGData.gData.sp_UI["Reward" + ScGData.gData.nRewardImgNum[ScGData.gData.GetRewardArrNum(11004)]];
            PeriodQuestUI.transform.FindChild("AllPeriodQuestAttain/AllAttain/Reward/tx_Reward").GetComponent<Text>().text = ScGData.gData.strRewardName[ScGData.gData.GetRewardArrNum(11004)] + " x" + 40;
            SetAllPeriodAttain(nisWeeklyAllReward);
        }
        else if (nNowList == 12)
        {
            PeriodQuestUI.transform.FindChild("AllPeriodQuestAttain/AllAttain/tx_Period_Quest_Rate").GetComponent<Text>().text = ScLoadLanguage.gLoadLanguage.getString("tx_Quest_MonthlyComplete");
            PeriodQuestUI.transform.FindChild("AllPeriodQuestAttain/AllAttain/Reward/img_Reward").GetComponent<Image>().sprite =
                ScGData.gData.sp_UI["Reward" + ScGData.gData.nRewardImgNum[ScGData.gData.GetRewardArrNum(11001)]];
            PeriodQuestUI.transform.FindChild("AllPeriodQuestAttain/AllAttain/Reward/tx_Reward").GetComponent<Text>().text = ScGData.gData.strRewardName[ScGData.gData.GetRewardArrNum(11001)] + " x" + 200;
            SetAllPeriodAttain(nisMonthlyAllReward);
        }
        SetCountdown(nNowList);

        // Counts quests in the group whose step is 100, meaning already claimed.
        for (int x = 0; x < ScGData.gData.nPeriodQuestNum; x++)
        {
            if (ScGData.gData.nQuestGroupNum[nQuestPeriodArrNum[x]] == GroupNum)
            {
                if (nQuestPeriodStep[x] == 100)
                    n1++;
            }
        }
        // Percent is truncated, for example 3 of 4 gives (int)(0.75 * 100) = 75 and a gauge fill
        // of 0.75.
        _txPeriodQuestRate.text = ((int)((float)n1 / (float)Max * 100)).ToString();
        _imgPeriodQuestGuage.fillAmount = (float)n1 / (float)Max;

        // The button stays usable only when the bonus is unclaimed and every quest in the group is
        // claimed.
        if (n1 < Max)
        {
            _btnPeriodQuestComplete.GetComponent<Button>().interactable = false;
        }
    }

    /// <summary>
    /// Writes the time left until the current group resets: the next midnight for 10, the next
    /// Monday midnight for 11, and the first of the next month for 12. The target is built from the
    /// server time of day stripped to midnight, and the remaining time is measured from the
    /// unstripped server time.
    /// </summary>
    public void SetCountdown(int n)
    {
        Text _txPeriodQuestReward = PeriodQuestUI.transform.FindChild("AllPeriodQuestAttain/Countdown/tx_Countdown").GetComponent<Text>();

        int SubWeek = 0;
        // Subtracting hours, minutes and seconds takes the server time to midnight; sub-second
        // parts are kept.
        DateTime timenow = (ScUserData.gUserData.GetTimeNow() - new TimeSpan(ScUserData.gUserData.GetTimeNow().TimeOfDay.Hours, ScUserData.gUserData.GetTimeNow().TimeOfDay.Minutes, ScUserData.gUserData.GetTimeNow().TimeOfDay.Seconds));
        // Local-clock midnight, used as the target only when n is not 10, 11 or 12.
        DateTime nowday = (System.DateTime.Now - new TimeSpan(System.DateTime.Now.TimeOfDay.Hours, System.DateTime.Now.TimeOfDay.Minutes, System.DateTime.Now.TimeOfDay.Seconds));
        DateTime nowtime = ScUserData.gUserData.GetTimeNow();

        switch (n)
        {
            case 10:
                // SubWeek minus the weekday is always 1, so the daily target is midnight of the
                // following day.
                SubWeek = (int)timenow.DayOfWeek + 1;
                nowday = timenow.AddDays(SubWeek - (int)timenow.DayOfWeek);
                break;
            case 11:
                // For a Wednesday (3) this adds 8 - 3 = 5 days, reaching Monday; a Monday adds 7
                // and a Sunday adds 1, so the target is always the next Monday.
                SubWeek = 8;
                if (timenow.DayOfWeek == DayOfWeek.Sunday)
                    SubWeek = 1;
                nowday = timenow.AddDays(SubWeek - (int)timenow.DayOfWeek);
                break;
            case 12:
                // Midnight on day 1 of the following month, for example any day in March gives 1
                // April.
                nowday = new DateTime(timenow.Year, timenow.Month, 1, 0, 0, 0).AddMonths(1);
                break;
        }

        TimeSpan ts = nowday - nowtime;
        double TotalTime = ts.TotalMinutes;

        // Splits total minutes into days, hours and minutes, for example 2000.5 minutes gives 1
        // day, 9 hours (540) and 20 minutes.
        int nDay = (int)(TotalTime / 1440);
        int nHour = (int)((TotalTime - nDay * 1440) / 60);
        int nMin = (int)(TotalTime - nDay * 1440 - nHour * 60);
        
        _txPeriodQuestReward.text = string.Empty;
        // Zero parts are left out, so 0 days and 5 hours shows only the hour and minute parts.
        if (nDay > 0)
            _txPeriodQuestReward.text += nDay + ScLoadLanguage.gLoadLanguage.getString("tx_Time_Day") + " ";
        if (nHour > 0)
            _txPeriodQuestReward.text += nHour + ScLoadLanguage.gLoadLanguage.getString("tx_Time_Hour2") + " ";
        if(nMin > 0)
            _txPeriodQuestReward.text += nMin + ScLoadLanguage.gLoadLanguage.getString("tx_Time_Minute");
        // Below one minute every part is zero, so a single minute is shown instead of an empty
        // text.
        if (TotalTime < 1)
        {
            _txPeriodQuestReward.text += 1 + ScLoadLanguage.gLoadLanguage.getString("tx_Time_Minute");
        }
    }
    #endregion

    #region Quest Functions
    /// <summary>
    /// A synchronous wrapper so a button delegate can start the claim coroutine.
    /// </summary>
    public void EventQuestAttain(int index, int arrNum, int QuestID, int SiblingIndex, GameObject obj, int nQuestType) //0 - Normal, 1 - Period
    {
        StartCoroutine(SetQuestAttain(index, arrNum, QuestID, SiblingIndex, obj, nQuestType));
    }

    /// <summary>
    /// Claims one quest row. It stops before any request if the medal cap would be passed or if the
    /// server does not answer "ok". Otherwise it shows the reward, updates step and counters,
    /// restores the row position, and either greys the row or refills it with the next quest in the
    /// chain.
    /// </summary>
    public IEnumerator SetQuestAttain(int index, int arrNum, int QuestID, int SiblingIndex, GameObject obj, int nQuestType) //0 - Normal, 1 - Period
    {
        ScSound.guSound.PlayButtonSound();
        // For reward ID 11003 the user's medals plus the reward may not exceed 999, for example
        // 995 + 10 = 1005 blocks the claim.
        if (ScGData.gData.nQusetRewardID[arrNum] == 11003 && ScUserData.gUserData.nMedal + ScGData.gData.nQusetRewardNum[arrNum] > 999) {
            ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message"), 
                ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_MedalMax") + "\n" + ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_NotGetMedal"), 0);
            yield break;
        }
        // Request 8200 uses the same header fields as the snapshot request, plus the quest ID.
        ScNetMgr.guNetMgr.SetNetCallData(ScClientSaveData.gSaveData.nClientSaveData[2, 13] + "=0=0=0=" + ScGData.gData.strUserSeq + "=" + ScGData.gData.strUserID + "=" + QuestID, true, 8200);
        ScNetMgr.guNetMgr.StartCoroutine("NetSendData");

        while (!ScNetMgr.guNetMgr.GetIsServerComplete())
        {
            yield return null;
        }

        // Field 0 of the reply must be "ok"; any other value ends the claim with no local state
        // changed.
        if (ScNetMgr.guNetMgr.GetNetResultDataStr()[0] != "ok")
        {
            ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message"), 
                ScLoadLanguage.gLoadLanguage.getString("tx_Msg_FailedAttain"), 0);
            yield break;
        }

        int RewardArr = ScGData.gData.GetRewardArrNum(ScGData.gData.nQusetRewardID[arrNum]);
        ScPopUpMenu.gPopUpMenu.SetRewardPopUp(4, ScGData.gData.nRewardImgNum[RewardArr], ScGData.gData.nQusetRewardNum[arrNum]);
        
        // IDs from 1400 upward are treated as period quests, and step 100 marks the slot claimed.
        // It is set before SetPeriodAllExp so the gauge counts this claim.
        if(QuestID >= 1400)
        {
            nQuestPeriodStep[index] = 100;
        }
		// Index of the follow-up quest, or -1 when the chain ends.
		int NextArr = ScGData.gData.GetQuestArrNum(ScGData.gData.nQusetNextID[arrNum]);

        StartCoroutine(ScTopMenu.gTopMenu.SetTopMoneyCash());
        SetPeriodAllExp(nNowList, nNowListMaxNum);

        // Toggling active around SetSiblingIndex puts the row back at its original slot position
        // after it was moved to the top.
        obj.SetActive(false);
        obj.transform.SetSiblingIndex(SiblingIndex);
        obj.SetActive(true);

        if (nQuestType == 0)
        {
            // When the claimable count reaches zero the shared achievement flag is cleared.
            nQuestNormalAchieveNum--;
            if (nQuestNormalAchieveNum < 1)
                ScGData.gData.isNormalQuestAchieve = false;
        }
        else if (nQuestType == 1)
        {
            // The group is looked up again from QuestID to lower the matching per-group counter,
            // mirroring the increment in SetPeriodQuest.
            if (ScGData.gData.nQuestGroupNum[ScGData.gData.GetQuestArrNum(QuestID)] == 10)
                nQuestPeriodDailyAchieveNum--;
            else if (ScGData.gData.nQuestGroupNum[ScGData.gData.GetQuestArrNum(QuestID)] == 11)
                nQuestPeriodWeeklyAchieveNum--;
            else if (ScGData.gData.nQuestGroupNum[ScGData.gData.GetQuestArrNum(QuestID)] == 12)
                nQuestPeriodMonthlyAchieveNum--;
            nQuestPeriodAchieveNum--;
            if (nQuestPeriodAchieveNum < 1)
                ScGData.gData.isPeriodQuestAchieve = false;
        }

        // With no follow-up quest the row is greyed and its button disabled, matching the finished
        // look used during refresh.
        if (NextArr == -1)
        {
            obj.transform.FindChild("tx_Name").GetComponent<Text>().color = Color.gray;
            obj.transform.FindChild("tx_Content").GetComponent<Text>().color = Color.gray;
            obj.transform.FindChild("img_QuestImg").GetComponent<Image>().color = Color.gray;
            obj.transform.FindChild("img_RewardImg").GetComponent<Image>().color = Color.gray;
            obj.transform.FindChild("tx_RewadContent").GetComponent<Text>().color = Color.gray;
            obj.transform.FindChild("btn_Attain").GetComponent<Image>().color = Color.gray;
            obj.transform.FindChild("btn_Attain").GetComponent<Button>().enabled = false;
        }
        else
        {
            int n = ScGData.gData.GetRewardArrNum(ScGData.gData.nQusetRewardID[NextArr]);

            obj.transform.FindChild("tx_Name").GetComponent<Text>().text = ScGData.gData.strQusetName[NextArr];
            obj.transform.FindChild("tx_Content").GetComponent<Text>().text = ScGData.gData.strQusetContent[NextArr];
            obj.transform.FindChild("img_QuestImg").GetComponent<Image>().sprite = ScGData.gData.sp_UI["Q" + ScGData.gData.nQuestImgNum[NextArr]];
            obj.transform.FindChild("img_RewardImg").GetComponent<Image>().sprite = ScGData.gData.sp_UI["Reward" + ScGData.gData.nRewardImgNum[n]];
            obj.transform.FindChild("tx_RewadContent").GetComponent<Text>().text = "x" + (ScGData.gData.nQusetRewardNum[NextArr]).ToString("N0");
            obj.transform.FindChild("img_BG_Guage3/tx_Max").GetComponent<Text>().text = ScGData.gData.nQusetTargetCnt[NextArr].ToString();
            // The text restarts at 0, while the gauge fill is taken from reply field 5 divided by
            // the next quest's target.
            obj.transform.FindChild("img_BG_Guage3/tx_Now").GetComponent<Text>().text = "0";
            obj.transform.FindChild("img_BG_Guage3").GetComponent<Image>().fillAmount = (float)int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[5]) / (float)ScGData.gData.nQusetTargetCnt[NextArr];
            obj.transform.FindChild("img_BG_Guage1").gameObject.SetActive(true);
            obj.transform.FindChild("img_BG_Guage3").gameObject.SetActive(true);
            obj.transform.FindChild("btn_Attain").gameObject.SetActive(false);
        }

        // For IDs above 2000 the whole snapshot is reloaded; with isMenuMove false only the rows
        // and badges are rebuilt, and the first two arguments are not read. Other claims only
        // refresh the badges.
        if (QuestID > 2000)
        {
            StartCoroutine(SetNetQuestData(12, nNowList - 5, false));
        }
        else
        {
            SetNewMark();
        }
    }

    /// <summary>
    /// Routes all eight tab buttons. Cases 1 to 3 replace the top menu entry with 12 and re-enter
    /// as the matching period case 5 to 7, and case 4 replaces it with 11 and re-enters as case 0.
    /// MenuDepth must be non-empty for RemoveAt.
    /// </summary>
    public void EventQuestMenu(int n)
    {
        switch (n)
        {
            case btn_NormalNormalQuest:
                ScSound.guSound.PlayButtonSound();
                break;
            case btn_NormalDailyQuest:
                ScGData.gData.MenuDepth.RemoveAt(ScGData.gData.MenuDepth.Count - 1);
                ScGData.gData.MenuDepth.Add(12);

                ScMainMenu.gMainMenu.SetMenuActive(12);
                ScTopMenu.gTopMenu.SetTopMenu(12);
                EventQuestMenu(btn_PeriodDailyQuest);
                break;
            case btn_NormalWeeklyQuest:
                ScGData.gData.MenuDepth.RemoveAt(ScGData.gData.MenuDepth.Count - 1);
                ScGData.gData.MenuDepth.Add(12);

                ScMainMenu.gMainMenu.SetMenuActive(12);
                ScTopMenu.gTopMenu.SetTopMenu(12);
                EventQuestMenu(btn_PeriodWeeklyQuest);
                break;
            case btn_NormalMonthlyQuest:
                ScGData.gData.MenuDepth.RemoveAt(ScGData.gData.MenuDepth.Count - 1);
                ScGData.gData.MenuDepth.Add(12);

                ScMainMenu.gMainMenu.SetMenuActive(12);
                ScTopMenu.gTopMenu.SetTopMenu(12);
                EventQuestMenu(btn_PeriodMonthlyQuest);
                break;
            case btn_PeriodNormalQuest:
                ScGData.gData.MenuDepth.RemoveAt(ScGData.gData.MenuDepth.Count - 1);
                ScGData.gData.MenuDepth.Add(11);

                ScMainMenu.gMainMenu.SetMenuActive(11);
                ScTopMenu.gTopMenu.SetTopMenu(11);
                EventQuestMenu(btn_NormalNormalQuest);
                break;
            // Each period case stores the group in nNowList and its size in nNowListMaxNum before
            // the refreshes, because SetPeriodAllExp reads nNowList.
            case btn_PeriodDailyQuest:
                ScSound.guSound.PlayButtonSound();
                nNowList = 10;
                nNowListMaxNum = ScGData.gData.nDailyQuestNum;
                SetPeriodQuestTabMenu(btn_PeriodDailyQuest);
                SetPeriodAllExp(10, ScGData.gData.nDailyQuestNum);
                SetListActive(ScGData.gData.nPeriodQuestNum, 10, nQuestPeriodArrNum, objQuestPeriod);
                break;
            case btn_PeriodWeeklyQuest:
                ScSound.guSound.PlayButtonSound();
                nNowList = 11;
                nNowListMaxNum = ScGData.gData.nWeeklyQuestNum;
                SetPeriodQuestTabMenu(btn_PeriodWeeklyQuest);
                SetPeriodAllExp(11, ScGData.gData.nWeeklyQuestNum);
                SetListActive(ScGData.gData.nPeriodQuestNum, 11, nQuestPeriodArrNum, objQuestPeriod);
                break;
            case btn_PeriodMonthlyQuest:
                ScSound.guSound.PlayButtonSound();
                nNowList = 12;
                nNowListMaxNum = ScGData.gData.nMonthlyQuestNum;
                SetPeriodQuestTabMenu(btn_PeriodMonthlyQuest);
                SetPeriodAllExp(12, ScGData.gData.nMonthlyQuestNum);
                SetListActive(ScGData.gData.nPeriodQuestNum, 12, nQuestPeriodArrNum, objQuestPeriod);
                break;
        }
    }

    /// <summary>
    /// Resets all three tabs to the unselected sprite and then marks only the chosen one; any other
    /// n leaves every tab unselected.
    /// </summary>
    public void SetPeriodQuestTabMenu(int n)
    {
        _imgTapDaily.sprite = _spDaily1;
        _imgTapWeekly.sprite = _spWeekly1;
        _imgTapMonthly.sprite = _spMonthly1;

        switch (n)
        {
            case btn_PeriodDailyQuest:
                _imgTapDaily.sprite = _spDaily2;
                break;
            case btn_PeriodWeeklyQuest:
                _imgTapWeekly.sprite = _spWeekly2;
                break;
            case btn_PeriodMonthlyQuest:
                _imgTapMonthly.sprite = _spMonthly2;
                break;
        }
    }

    /// <summary>
    /// Claims the bonus for the open period group. The daily bonus first checks room for one more
    /// unit. The button is locked and the flag set right away, without waiting for the reply.
    /// </summary>
    public void EventPeriodAllReward()
    {
        ScSound.guSound.PlayButtonSound();
        int n = 0;
        if (nNowList == 10)
        {
            // Blocks when the unit count plus one would exceed the limit for the user's current
            // capacity level.
            if (ScUserData.gUserData.nNowAllUnitNum + 1 > ScGData.gData.nMaxUnit[ScUserData.gUserData.nUnitMax])
            {
                ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message"), ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_ShopOverUnit"), 0);
                return;
            }
            // The group is sent as 0, 1 or 2 for lists 10, 11 and 12; any other list leaves 0.
            n = 0;
        }
        else if (nNowList == 11)
            n = 1;
        else if (nNowList == 12)
            n = 2;
        StartCoroutine(SetAllReward(n));

        _imgPeriodQuestGuage.color = Color.gray;
        _btnPeriodQuestComplete.GetComponent<Button>().interactable = false;

        if (nNowList == 10)
            nisDailyAllReward = 1;
        else if (nNowList == 11)
            nisWeeklyAllReward = 1;
        else if (nNowList == 12)
            nisMonthlyAllReward = 1;

        // Redraws the bonus area with the new flag, so SetAllPeriodAttain greys it.
        SetPeriodAllExp(nNowList, nNowListMaxNum);
    }

    /// <summary>
    /// Sends bonus request 8201 with the group number appended, waits for completion without
    /// reading the reply, then shows the group's reward and refreshes the top bar.
    /// </summary>
    public IEnumerator SetAllReward(int n)
    {
        ScNetMgr.guNetMgr.SetNetCallData(ScClientSaveData.gSaveData.nClientSaveData[2, 13] + "=0=0=0=" + ScGData.gData.strUserSeq + "=" + ScGData.gData.strUserID + "=0=" + n, true, 8201);
        ScNetMgr.guNetMgr.StartCoroutine("NetSendData");

        while (!ScNetMgr.guNetMgr.GetIsServerComplete())
        {
            yield return null;
        }


        // nNowList is read after the wait, so the branch follows whichever tab is open when the
        // reply arrives.
        if (nNowList == 10)
        {
            // The daily bonus plays a unit result sequence and then updates the owned cards and
            // unit count instead of showing the reward popup used for weekly and monthly.
            ScMainMenu.gMainMenu.nMainMenuState = 100;
            StartCoroutine(ScDirection.gDirection.PlayShopUnitGachaResult(12022, 1));
            StartCoroutine(ScUserData.gUserData.AddUserHaveCard());
            ScUnitMenu.gUnitMenu.SetUnitCount();
        }
        else if (nNowList == 11)
            ScPopUpMenu.gPopUpMenu.SetRewardPopUp(4, ScGData.gData.nRewardImgNum[ScGData.gData.GetRewardArrNum(11004)], 40);
        else if (nNowList == 12)
            ScPopUpMenu.gPopUpMenu.SetRewardPopUp(4, ScGData.gData.nRewardImgNum[ScGData.gData.GetRewardArrNum(11001)], 200);

        StartCoroutine(ScTopMenu.gTopMenu.SetTopMoneyCash());
    }
	#endregion
}

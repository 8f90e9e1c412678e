/*
 * Drives a friends screen with two tabs: one lists current friends, the other holds received
 * requests, sent requests and up to ten recommended users. Start builds fixed pools of row objects
 * from prefabs (30 per list, 10 recommendations) and wires the tab, sort and refresh buttons;
 * later code only fills, shows and hides these rows and never creates new ones. Each data load
 * uses the shared ScNetMgr the same way: wait for the previous call to finish, set the call data,
 * start NetSendData, wait again, then parse the flat result arrays into the row pool. Row actions
 * (gift, battle, visit, add, accept, cancel, refuse, remove) run as coroutines. Afterwards they
 * patch the local counters, labels and nExceptSeq directly instead of reloading the lists.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Rows are pooled and only shown or hidden, so after a Remove the shown rows are no longer packed
/// at the front. Counters such as nFriendNum count visible rows, not the highest slot in use, which
/// is why AllGift and Accept scan for inactive slots. The parallel arrays keep data at a row's slot
/// index, not at its on-screen position after sorting.
/// </summary>
public class ScFriendMenu : MonoBehaviour
{
    /// <summary>
    /// Action ids passed to EventFriendMenu. Each value equals the index Start gives the matching
    /// button in btn, so btn[btn_SendAll] is the send-all button that several methods grey out.
    /// </summary>
    public const int btn_NowFriend = 0;
    public const int btn_AddFriend = 1;
    public const int btn_SendAll = 2;
    public const int btn_SortName = 3;
    public const int btn_SortConnection = 4;
    public const int btn_WaitingAccept = 5;
    public const int btn_WaitingRequest = 6;
    public const int btn_Renewal = 7;

    /// <summary>
    /// Values stored in nNowTabNum. SetFriendMenu runs SetNowFriend for 0 and SetAddFriend for 1,
    /// and does nothing for any other value.
    /// </summary>
    public const int TAB_NOWFRIEND = 0;
    public const int TAB_ADDFRIEND = 1;

    /// <summary>
    /// The scene objects and prefabs below are looked up or loaded in Start by fixed names and
    /// paths, so any values set in the Inspector are replaced.
    /// </summary>
    public GameObject FriendUI;

    public GameObject NowFriend;
    public GameObject AddFriend;

    /// <summary>
    /// Outer scroll objects of the two waiting lists. EventFriendMenu toggles these to switch
    /// between received and sent requests.
    /// </summary>
    public GameObject WaitingRequestList;
    public GameObject WaitingAcceptedList;

    /// <summary>
    /// Contents objects that each row pool is parented to. Row order inside them is the on-screen
    /// order, which the sort methods change with SetAsLastSibling.
    /// </summary>
    public GameObject FriendMainScroll;
    public GameObject FriendWaitingAcceptedScroll;
    public GameObject FriendWaitingRequestScroll;
    public GameObject FriendRecommendScroll;

    public GameObject pfFriendMain;
    public GameObject pfFriendWaitingAccepted;
    public GameObject pfFriendWaitingRequest;
    public GameObject pfFriendRecommend;

    /// <summary>
    /// Last row hidden by AddFriendSub, Accept, Cancel, Refusal or Remove.
    /// </summary>
    public GameObject objTemp;

    /// <summary>
    /// Row pools of fixed size (30, 30, 30 and 10) created in Start. Slot i of objFriendMain lines
    /// up with index i of nFriendSeq, nFriendTime, nFriendImgNum, strFriendID and strFriendName.
    /// </summary>
    public GameObject[] objFriendMain;
    public GameObject[] objWaitingAccepted;
    public GameObject[] objWaitingRequest;
    public GameObject[] objFriendRecommend;

    /// <summary>
    /// Filled in Start in the order of the btn_ constants.
    /// </summary>
    public Button[] btn;

    /// <summary>
    /// Number of rows currently shown in each list; the labels show them as count/30. Action
    /// coroutines adjust these counts by one instead of reloading.
    /// </summary>
    public int nFriendNum = 0;
    public int nWaitingAcceptedNum = 0;
    public int nWaitingRequestNum = 0;
    public int nRecommendNum = 0;
    /// <summary>
    /// Index of the row most recently acted on, written by the action coroutines when they
    /// complete.
    /// </summary>
    public int nTargetNum = 0;

    public int nNowTabNum = 0;
    /// <summary>
    /// Image number per friend slot from ScGData.GetImgNum, used to pick the UnitFaceS sprite for
    /// that row.
    /// </summary>
    public int[] nFriendImgNum;

    /// <summary>
    /// Seq values per slot. In nRequestSeq, 0 marks a free slot that AddFriendSub can reuse; Cancel
    /// writes that 0 when a sent request is withdrawn.
    /// </summary>
    public int[] nFriendSeq;
    public int[] nRequestSeq;
    public int[] nRecommendSeq;
    /// <summary>
    /// Packed day/hour/minute elapsed values per slot. SetFriendMain and SetWaitingAccepted build
    /// them, and FriendSort compares them.
    /// </summary>
    public int[] nFriendTime;
    public int[] nAcceptedTime;

    /// <summary>
    /// ID of the user last opened through Visit.
    /// </summary>
    public string strVisitID;
    /// <summary>
    /// IDs per slot. AllGift sends the strFriendID entries, and Accept copies strAcceptedID[n] into
    /// the friend slot it fills.
    /// </summary>
    public string[] strFriendID;
    public string[] strAcceptedID;
    public string[] strFriendName;

	/// <summary>
	/// Assigned in Start, so it stays null until this component's Start has run.
	/// </summary>
	public static ScFriendMenu gFriendMenu;

    /// <summary>
    /// Sort directions, flipped between 1 and -1 on each press. Because they start at 1, the first
    /// press sorts with -1.
    /// </summary>
    public int nSortConnection = 1;
    public int nSortName = 1;

    /// <summary>
    /// Row index and ID stored by EventRemove when the confirmation popup is opened.
    /// </summary>
    public int nSelectFriendIndex = 0;
    public string strSelectFriendID;

    /// <summary>
    /// True once the add-friend tab has loaded its lists. EventFriendMenu loads them only while
    /// this is false, and SetNowFriend clears it so the next visit to that tab reloads.
    /// </summary>
    public bool isSetAddFriend = false;

    /// <summary>
    /// Image components of the tab and sort buttons. Their sprite is swapped between the _1 and _2
    /// sprites below to show the current tab or sort direction.
    /// </summary>
    Image _imgTapGameFriend;
    Image _imgTapAddFriend;
    Image _imgTapWaitAccept;
    Image _imgTapWaitRequest;

    Image _imgSortName;
    Image _imgSortConnect;

    Sprite _spGameFriend1;
    Sprite _spGameFriend2;
    Sprite _spAddFriend1;
    Sprite _spAddFriend2;
    Sprite _spSortName1;
    Sprite _spSortName2;
    Sprite _spSortConnect1;
    Sprite _spSortConnect2;
    Sprite _spWaitAccept1;
    Sprite _spWaitAccept2;
    Sprite _spWaitRequest1;
    Sprite _spWaitRequest2;

    /// <summary>
    /// Seq values SetRecommend must not show: friends, received and sent requests, and the player's
    /// own seq. Each list load appends again without clearing, so a seq can appear more than once.
    /// IndexOf needs only one copy to exclude a seq, and List.Remove drops one copy.
    /// </summary>
    public System.Collections.Generic.List<int> nExceptSeq = new System.Collections.Generic.List<int>();

    /// <summary>
    /// Sets the static instance, sizes the arrays, finds the UI parts by name, builds every row
    /// pool and wires the buttons. All later methods index these pools, so they depend on Start
    /// having run first.
    /// </summary>
    void Start()
    {
		gFriendMenu = this;

        // Arrays are recreated here at their fixed sizes: 30 per list and 10 for recommendations.
        btn = new Button[8];
        
        objFriendMain = new GameObject[30];

        objWaitingAccepted = new GameObject[30];

        objWaitingRequest = new GameObject[30];

        objFriendRecommend = new GameObject[10];

        nFriendTime = new int[30];
        nFriendSeq = new int[30];
        nFriendImgNum = new int[30];

        nAcceptedTime = new int[30];

        nRequestSeq = new int[30];
        nRecommendSeq = new int[10];

        strFriendID = new string[30];
        strAcceptedID = new string[30];
        strFriendName = new string[30];

        // GameObject.Find only returns active objects, and every lookup below starts from
        // FriendUI. The friend UI root must therefore be active under this name when Start runs.
        FriendUI = GameObject.Find("FriendMenu UI").gameObject;

        pfFriendMain = Resources.Load("Prefebs/SnMenu/pfFriendMain") as GameObject;
        pfFriendWaitingAccepted = Resources.Load("Prefebs/SnMenu/pfFriendWaitingAccepted") as GameObject;
        pfFriendWaitingRequest = Resources.Load("Prefebs/SnMenu/pfFriendWaitingRequest") as GameObject;
        pfFriendRecommend = Resources.Load("Prefebs/SnMenu/pfFriendRecommend") as GameObject;

        NowFriend = FriendUI.transform.FindChild("NowFriend").gameObject;
        AddFriend = FriendUI.transform.FindChild("AddFriend").gameObject;

        WaitingRequestList = FriendUI.transform.FindChild("AddFriend/WaitingRequestListScroll").gameObject;
        WaitingAcceptedList = FriendUI.transform.FindChild("AddFriend/WaitingAcceptedListScroll").gameObject;

        FriendMainScroll = FriendUI.transform.FindChild("NowFriend/FriendMainListScroll/Contents").gameObject;
        FriendWaitingAcceptedScroll = FriendUI.transform.FindChild("AddFriend/WaitingAcceptedListScroll/Contents").gameObject;
        FriendWaitingRequestScroll = FriendUI.transform.FindChild("AddFriend/WaitingRequestListScroll/Contents").gameObject;
        FriendRecommendScroll = FriendUI.transform.FindChild("AddFriend/RecommendListScroll/Contents").gameObject;

        // Initial view: the received-request list is shown, the sent-request list and its counter
        // are hidden, and the whole add-friend page stays off until its tab is chosen.
        WaitingRequestList.SetActive(false);
        AddFriend.transform.FindChild("tx_RequestNum").gameObject.SetActive(false);

        AddFriend.SetActive(false);

        // Friend row pool. Each row is reparented under the scroll's Contents, then its local
        // scale and position are reset. SetParent keeps world values by default, so without the
        // reset the row would not take the prefab's size in the layout.
        for (int i = 0; i < 30; i++)
        {
            objFriendMain[i] = GameObject.Instantiate(pfFriendMain);
            objFriendMain[i].transform.SetParent(FriendMainScroll.transform);
            objFriendMain[i].transform.localScale = Vector3.one;
            objFriendMain[i].transform.localPosition = Vector3.zero;

            // A copy per iteration is needed because a for-loop variable is shared by all lambdas
            // created in the loop. Capturing i directly would give every button the final value
            // 30.
            int n = i;
            // Placeholder handlers with an empty ID. SetFriendMain and Accept remove them and add
            // handlers that carry the real ID.
            objFriendMain[i].transform.FindChild("btn_Gift1").GetComponent<Button>().onClick.AddListener(() => EventGift(n, string.Empty));
            objFriendMain[i].transform.FindChild("btn_Battle").GetComponent<Button>().onClick.AddListener(() => EventBattle(n, string.Empty));
            objFriendMain[i].transform.FindChild("btn_Visit").GetComponent<Button>().onClick.AddListener(() => EventVisit(n, string.Empty));
            objFriendMain[i].transform.FindChild("btn_Remove").GetComponent<Button>().onClick.AddListener(() => EventRemove(n, string.Empty));

            objFriendMain[i].SetActive(false);
        }

        // Sent-request rows, with visit and cancel handlers.
        for (int i = 0; i < 30; i++)
        {
            objWaitingRequest[i] = GameObject.Instantiate(pfFriendWaitingRequest);
            objWaitingRequest[i].transform.SetParent(FriendWaitingRequestScroll.transform);
            objWaitingRequest[i].transform.localScale = Vector3.one;
            objWaitingRequest[i].transform.localPosition = Vector3.zero;

            int n = i;
            objWaitingRequest[i].transform.FindChild("btn_Visit").GetComponent<Button>().onClick.AddListener(() => EventVisit(n, string.Empty));
            objWaitingRequest[i].transform.FindChild("btn_Cancel").GetComponent<Button>().onClick.AddListener(() => EventCancel(n, string.Empty));

            objWaitingRequest[i].SetActive(false);
        }

        // Received-request rows, with visit, accept and refuse handlers.
        for (int i = 0; i < 30; i++)
        {
            objWaitingAccepted[i] = GameObject.Instantiate(pfFriendWaitingAccepted);
            objWaitingAccepted[i].transform.SetParent(FriendWaitingAcceptedScroll.transform);
            objWaitingAccepted[i].transform.localScale = Vector3.one;
            objWaitingAccepted[i].transform.localPosition = Vector3.zero;

            int n = i;
            objWaitingAccepted[i].transform.FindChild("btn_Visit").GetComponent<Button>().onClick.AddListener(() => EventVisit(n, string.Empty));
            objWaitingAccepted[i].transform.FindChild("btn_Accept").GetComponent<Button>().onClick.AddListener(() => EventAccept(n, string.Empty));
            // The child name searched for ends with a space. The prefab's refuse button must have
            // that same trailing space for FindChild to match it.
            objWaitingAccepted[i].transform.FindChild("btn_Refusal ").GetComponent<Button>().onClick.AddListener(() => EventRefusal(n, string.Empty));

            objWaitingAccepted[i].SetActive(false);
        }      

        // Only ten recommendation rows exist, which is why SetRecommend stops after ten matches.
        for (int i = 0; i < 10; i++)
        {
            objFriendRecommend[i] = GameObject.Instantiate(pfFriendRecommend);
            objFriendRecommend[i].transform.SetParent(FriendRecommendScroll.transform);
            objFriendRecommend[i].transform.localScale = Vector3.one;
            objFriendRecommend[i].transform.localPosition = Vector3.zero;

            int n = i;
            objFriendRecommend[i].transform.FindChild("btn_Visit").GetComponent<Button>().onClick.AddListener(() => EventVisit(n, string.Empty));
            objFriendRecommend[i].transform.FindChild("btn_AddFriend").GetComponent<Button>().onClick.AddListener(() => EventAddFriend(n, string.Empty));

            objFriendRecommend[i].SetActive(false);
        }

        // Index order here must match the btn_ constants, since other methods reach the send-all
        // button as btn[2].
        btn[0] = FriendUI.transform.FindChild("btn_NowFriend").GetComponent<Button>();
        btn[1] = FriendUI.transform.FindChild("btn_AddFriend").GetComponent<Button>();
        btn[2] = FriendUI.transform.FindChild("NowFriend/btn_SendAll").GetComponent<Button>();
        btn[3] = FriendUI.transform.FindChild("NowFriend/btn_SortName").GetComponent<Button>();
        btn[4] = FriendUI.transform.FindChild("NowFriend/btn_SortConnection").GetComponent<Button>();
        btn[5] = FriendUI.transform.FindChild("AddFriend/btn_WaitingAccept").GetComponent<Button>();
        btn[6] = FriendUI.transform.FindChild("AddFriend/btn_WaitingRequest").GetComponent<Button>();
        btn[7] = FriendUI.transform.FindChild("AddFriend/btn_Renewal").GetComponent<Button>();

        // Every tab, sort and refresh button goes through EventFriendMenu with its constant.
        btn[0].onClick.AddListener(() => EventFriendMenu(ScFriendMenu.btn_NowFriend));
        btn[1].onClick.AddListener(() => EventFriendMenu(ScFriendMenu.btn_AddFriend));
        btn[2].onClick.AddListener(() => EventFriendMenu(ScFriendMenu.btn_SendAll));
        btn[3].onClick.AddListener(() => EventFriendMenu(ScFriendMenu.btn_SortName));
        btn[4].onClick.AddListener(() => EventFriendMenu(ScFriendMenu.btn_SortConnection));
        btn[5].onClick.AddListener(() => EventFriendMenu(ScFriendMenu.btn_WaitingAccept));
        btn[6].onClick.AddListener(() => EventFriendMenu(ScFriendMenu.btn_WaitingRequest));
        btn[7].onClick.AddListener(() => EventFriendMenu(ScFriendMenu.btn_Renewal));

        // The same objects as the tab and sort buttons, read as Image so their sprites can be
        // swapped.
        _imgTapGameFriend = FriendUI.transform.FindChild("btn_NowFriend").GetComponent<Image>();
        _imgTapAddFriend = FriendUI.transform.FindChild("btn_AddFriend").GetComponent<Image>();
        _imgSortName = FriendUI.transform.FindChild("NowFriend/btn_SortName").GetComponent<Image>();
        _imgSortConnect = FriendUI.transform.FindChild("NowFriend/btn_SortConnection").GetComponent<Image>();
        _imgTapWaitAccept = FriendUI.transform.FindChild("AddFriend/btn_WaitingAccept").GetComponent<Image>();
        _imgTapWaitRequest = FriendUI.transform.FindChild("AddFriend/btn_WaitingRequest").GetComponent<Image>();

        // Sprites come in _1/_2 pairs. EventFriendMenu assigns _2 to the chosen tab and to a sort
        // in the -1 direction, and _1 otherwise.
        _spGameFriend1 = Resources.Load("Images/FriendUI/Img_BTN_GameFriend_01", typeof(Sprite)) as Sprite;
        _spGameFriend2 = Resources.Load("Images/FriendUI/Img_BTN_GameFriend_02", typeof(Sprite)) as Sprite;
        _spAddFriend1 = Resources.Load("Images/FriendUI/Img_BTN_GameFriendAdd_01", typeof(Sprite)) as Sprite;
        _spAddFriend2 = Resources.Load("Images/FriendUI/Img_BTN_GameFriendAdd_02", typeof(Sprite)) as Sprite;
        _spSortName1 = Resources.Load("Images/FriendUI/Img_BTN_SortName_01", typeof(Sprite)) as Sprite;
        _spSortName2 = Resources.Load("Images/FriendUI/Img_BTN_SortName_02", typeof(Sprite)) as Sprite;
        _spSortConnect1 = Resources.Load("Images/FriendUI/Img_BTN_SortConnect_01", typeof(Sprite)) as Sprite;
        _spSortConnect2 = Resources.Load("Images/FriendUI/Img_BTN_SortConnect_02", typeof(Sprite)) as Sprite;
        _spWaitAccept1 = Resources.Load("Images/FriendUI/Img_BTN_WaitAccept_01", typeof(Sprite)) as Sprite;
        _spWaitAccept2 = Resources.Load("Images/FriendUI/Img_BTN_WaitAccept_02", typeof(Sprite)) as Sprite;
        _spWaitRequest1 = Resources.Load("Images/FriendUI/Img_BTN_WaitRequest_01", typeof(Sprite)) as Sprite;
        _spWaitRequest2 = Resources.Load("Images/FriendUI/Img_BTN_WaitRequest_02", typeof(Sprite)) as Sprite;
    }

    /// <summary>
    /// Reloads whichever tab nNowTabNum names by starting its loader coroutine. The call returns
    /// before the data arrives.
    /// </summary>
    public void SetFriendMenu()
    {
        switch (nNowTabNum)
        {
            case TAB_NOWFRIEND:
                StartCoroutine(SetNowFriend());
                break;
            case TAB_ADDFRIEND:
                StartCoroutine(SetAddFriend());
                break;
        }
    }

	/// <summary>
	/// Shows the friend tab, then fetches the friend list and fills the rows. It also resets the
	/// add-friend page to its received-request view and marks it for reload.
	/// </summary>
	public IEnumerator SetNowFriend()
	{
		NowFriend.SetActive (true);
        AddFriend.SetActive(false);
        WaitingAcceptedList.SetActive(true);
        WaitingRequestList.SetActive(false);

        isSetAddFriend = false;

        // Waits for any earlier call on the shared network manager to finish before setting new
        // call data. It waits again after NetSendData starts, so the result getters read this
        // call's reply. Most requests in this class use this two-wait pattern.
        while (ScNetMgr.guNetMgr.GetIsServerComplete() == false)
            yield return null;

        // Call fields are joined with '='. Among the list loads only the last field differs (0
        // here, 1 and 2 in SetAddFriend), and all use call number 10101.
        ScNetMgr.guNetMgr.SetNetCallData(ScClientSaveData.gSaveData.nClientSaveData[2, 13] + "=0=0=0=" + ScGData.gData.strUserSeq + "=" + ScGData.gData.strUserID + "=0", true, 10101);
        ScNetMgr.guNetMgr.StartCoroutine("NetSendData");

        while (ScNetMgr.guNetMgr.GetIsServerComplete() == false)
            yield return null;

        // Parses the reply just received. It must run before any other call replaces the manager's
        // result arrays.
        SetFriendMain();
	}

	/// <summary>
	/// Loads received requests, then sent requests, each with its own call, and finally
	/// recommendations. The requests must run one after another because each parser reads the
	/// manager's single result buffer.
	/// </summary>
	public IEnumerator SetAddFriend()
	{
        while (ScNetMgr.guNetMgr.GetIsServerComplete() == false)
            yield return null;

        ScNetMgr.guNetMgr.SetNetCallData(ScClientSaveData.gSaveData.nClientSaveData[2, 13] + "=0=0=0=" + ScGData.gData.strUserSeq + "=" + ScGData.gData.strUserID + "=1", true, 10101);
        ScNetMgr.guNetMgr.StartCoroutine("NetSendData");

        while (ScNetMgr.guNetMgr.GetIsServerComplete() == false)
            yield return null;

        // Must parse here, between the two calls, because the next SetNetCallData/NetSendData
        // replaces the result with the sent-request reply.
        SetWaitingAccepted();

        ScNetMgr.guNetMgr.SetNetCallData(ScClientSaveData.gSaveData.nClientSaveData[2, 13] + "=0=0=0=" + ScGData.gData.strUserSeq + "=" + ScGData.gData.strUserID + "=2", true, 10101);
        ScNetMgr.guNetMgr.StartCoroutine("NetSendData");
        
        while (ScNetMgr.guNetMgr.GetIsServerComplete() == false)
            yield return null;

        SetWaitingRequest();

        // Adds the player's own seq so the player never appears among recommendations. By this
        // point nExceptSeq also holds the seqs gathered by the list parsers, including friends if
        // the friend tab loaded earlier.
        nExceptSeq.Add(ScUserData.gUserData.nUserSeq);

		// Started as a separate coroutine, so SetAddFriend finishes before the recommendations
		// arrive.
		StartCoroutine (SetRecommendFriend ());
	}

	/// <summary>
	/// Fetches recommendations and fills up to ten rows. The refresh button also starts this,
	/// repeating only this step.
	/// </summary>
	public IEnumerator SetRecommendFriend()
	{
		// 추천 친구 10명 셋팅
        while (ScNetMgr.guNetMgr.GetIsServerComplete() == false)
            yield return null;

        // Unlike the list loads, this call has no trailing field, and its call number is 10100.
        ScNetMgr.guNetMgr.SetNetCallData(ScClientSaveData.gSaveData.nClientSaveData[2, 13] + "=0=0=0=" + ScGData.gData.strUserSeq + "=" + ScGData.gData.strUserID, true, 10100);
        ScNetMgr.guNetMgr.StartCoroutine("NetSendData");

        while (ScNetMgr.guNetMgr.GetIsServerComplete() == false)
            yield return null;

        SetRecommend();
	}

    /// <summary>
    /// Fills recommendation rows from the last reply, skipping anyone in nExceptSeq and stopping at
    /// ten shown rows. nCount packs the shown rows from slot 0, while i walks the reply records.
    /// </summary>
    public void SetRecommend()
    {
        // The data array holds three fields per record plus one extra entry: seq at i*3, ID at
        // i*3+1 and image value at i*3+2. A reply of length 16 gives (16-1)/3 = 5 records; length
        // 0 or 1 gives 0.
        nRecommendNum = ((ScNetMgr.guNetMgr.GetNetResultDataStr().Length - 1) / 3);

        int nDays = 0, nHours = 0, nMinutes = 0, nCount = 0;
        string strTime = string.Empty;
        System.Collections.Generic.List<int> Temp = new System.Collections.Generic.List<int>();

        // Clears all ten rows first, so rows from an earlier refresh do not stay visible when
        // fewer users are returned.
        for (int i = 0; i < 10; i++)
            objFriendRecommend[i].SetActive(false);

        for (int i = 0; i < nRecommendNum; i++)
        {
            int nRecommendID = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[i * 3]);

            // Records after the tenth match are still visited but ignored.
            if (nCount < 10)
            {
                // A recommended seq already in nExceptSeq, such as a current friend or the player,
                // is skipped and nCount does not advance.
                if (nExceptSeq.IndexOf(nRecommendID) == -1)
                {
                    Temp.Add(nRecommendID);

                    // The text array is read with a stride of two here: name at i*2, last
                    // connection time at i*2+1.
                    strTime = (ScNetMgr.guNetMgr.GetNetResultHanStr()[(i * 2) + 1]).ToString();

                    // Elapsed time since that connection, split into the TimeSpan's Days, Hours
                    // and Minutes components. Within a day, hours run 0-23 and minutes 0-59.
                    nDays = (ScUserData.gUserData.GetTimeNow() - System.DateTime.Parse(strTime)).Days;
                    nHours = (ScUserData.gUserData.GetTimeNow() - System.DateTime.Parse(strTime)).Hours;
                    nMinutes = (ScUserData.gUserData.GetTimeNow() - System.DateTime.Parse(strTime)).Minutes;

                    // 1 to 7 days shows the number plus the day-ago text; more than 7 days shows
                    // the wandering text. Under a day with some hours shows hours; otherwise
                    // minutes, clamped to 1..59. Example: 0 days 0 hours 0 minutes shows 1 minute;
                    // 0 days 3 hours 40 minutes shows 3 hours.
                    if (nDays != 0)
                    {
                        if (nDays <= 7)
                            strTime = nDays + " " + ScLoadLanguage.gLoadLanguage.getString("tx_Time_DayAgo");
                        else
                            strTime = ScLoadLanguage.gLoadLanguage.getString("tx_FriendStatus_Wandering");
                    }
                    else if (nDays == 0 && nHours != 0)
                        strTime = nHours + " " + ScLoadLanguage.gLoadLanguage.getString("tx_Time_HourAgo");
                    else
                        strTime = Mathf.Clamp(nMinutes, 1, 59) + " " + ScLoadLanguage.gLoadLanguage.getString("tx_Time_MinuteAgo");

                    // The seq is stored at display slot nCount, not record index i, so
                    // AddFriendSub can find it by the row index its button passes.
                    nRecommendSeq[nCount] = nRecommendID;
                    // The face sprite key is UnitFaceS plus the image number mapped from the
                    // record's third field.
                    int nImg = ScGData.gData.GetImgNum(int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[i * 3 + 2]));

                    objFriendRecommend[nCount].transform.FindChild("tx_Name").GetComponent<Text>().text = (ScNetMgr.guNetMgr.GetNetResultHanStr()[i * 2]).ToString();
                    objFriendRecommend[nCount].transform.FindChild("tx_EndConnection").GetComponent<Text>().text = strTime;
                    objFriendRecommend[nCount].transform.FindChild("img_SenderImg").GetComponent<Image>().sprite = ScGData.gData.sp_UI["UnitFaceS" + nImg.ToString()];

                    // Old handlers are removed first. AddListener alone would stack another
                    // handler on each refresh, so one press would fire several visits or requests.
                    objFriendRecommend[nCount].transform.FindChild("btn_Visit").GetComponent<Button>().onClick.RemoveAllListeners();
                    objFriendRecommend[nCount].transform.FindChild("btn_AddFriend").GetComponent<Button>().onClick.RemoveAllListeners();

                    // Copies of the slot and ID for the lambdas, so each row keeps its own values
                    // after the loop moves on.
                    int n = nCount;
                    string ID = (ScNetMgr.guNetMgr.GetNetResultDataStr()[i * 3 + 1]).ToString();
                    objFriendRecommend[nCount].transform.FindChild("btn_Visit").GetComponent<Button>().onClick.AddListener(() => EventVisit(n, ID));
                    objFriendRecommend[nCount].transform.FindChild("btn_AddFriend").GetComponent<Button>().onClick.AddListener(() => EventAddFriend(n, ID));

                    objFriendRecommend[nCount].SetActive(true);

                    nCount++;
                }
                else
                    objFriendRecommend[nCount].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Fills the friend rows from the last reply and records each friend's seq, time and ID in the
    /// slot arrays. It also sets the gift-wait label, updates the count label and greys out
    /// send-all when the list is empty.
    /// </summary>
    public void SetFriendMain()
    {
        // Three data fields per friend plus one extra entry, as in SetRecommend. Only the first 30
        // friends are shown, since the loop stops at 30.
        nFriendNum = (ScNetMgr.guNetMgr.GetNetResultDataStr().Length - 1) / 3;

        NowFriend.transform.FindChild("tx_FriendNum").GetComponent<Text>().text = nFriendNum + "/" + 30;

        int nDays = 0, nHours = 0, nMinutes = 0, Dhours = 0, Dmins = 0;
        string strTime = string.Empty;

        // Every slot is hidden first, so slots at or beyond the new count stay hidden. Refilling
        // from slot 0 also closes gaps left by earlier removals.
        for (int i = 0; i < 30; i++)
        {
            objFriendMain[i].SetActive(false);
            if (i < nFriendNum)
            {
                nFriendSeq[i] = int.Parse((ScNetMgr.guNetMgr.GetNetResultDataStr()[i * 3]).ToString());

                // Friends are excluded from recommendations.
                nExceptSeq.Add(nFriendSeq[i]);

                // The text array is read with a stride of three here: name at i*3, last connection
                // time at i*3+1, gift time at i*3+2.
                strTime = (ScNetMgr.guNetMgr.GetNetResultHanStr()[(i * 3) + 1]).ToString();

                nDays = (ScUserData.gUserData.GetTimeNow() - System.DateTime.Parse(strTime)).Days;
                nHours = (ScUserData.gUserData.GetTimeNow() - System.DateTime.Parse(strTime)).Hours;
                nMinutes = (ScUserData.gUserData.GetTimeNow() - System.DateTime.Parse(strTime)).Minutes;
                
                if (nDays != 0)
                {
                    if (nDays <= 7)
                        strTime = nDays + " " + ScLoadLanguage.gLoadLanguage.getString("tx_Time_DayAgo");
                    else
                        strTime = ScLoadLanguage.gLoadLanguage.getString("tx_FriendStatus_Wandering");
                }
                else if (nDays == 0 && nHours != 0)
                    strTime = nHours + " " + ScLoadLanguage.gLoadLanguage.getString("tx_Time_HourAgo");
                else
                    strTime = Mathf.Clamp(nMinutes, 1, 59) + " " + ScLoadLanguage.gLoadLanguage.getString("tx_Time_MinuteAgo");

                // Packs the elapsed time into one int for FriendSort: days*10000 + hours*100 +
                // minutes. Hours and minutes both stay below 100, so the fields never overlap and
                // a larger value means longer ago. Example: 2 days 3 hours 15 minutes gives 20315.
                nFriendTime[i] = nDays * 10000 + nHours * 100 + nMinutes;

                nFriendImgNum[i] = ScGData.gData.GetImgNum(int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[i * 3 + 2]));
                // Name kept per slot. Accept fills the same array for the rows it adds.
                strFriendName[i] = (ScNetMgr.guNetMgr.GetNetResultHanStr()[i * 3]).ToString();

                objFriendMain[i].transform.FindChild("tx_Name").GetComponent<Text>().text = (ScNetMgr.guNetMgr.GetNetResultHanStr()[i * 3]).ToString();
                objFriendMain[i].transform.FindChild("tx_EndConnection").GetComponent<Text>().text = strTime;
                objFriendMain[i].transform.FindChild("img_SenderImg").GetComponent<Image>().sprite = ScGData.gData.sp_UI["UnitFaceS" + nFriendImgNum[i]];

                // Third text field: a time compared against now to get the remaining gift wait.
                strTime = (ScNetMgr.guNetMgr.GetNetResultHanStr()[(i * 3) + 2]).ToString();

                // Dhours is the whole number of hours left, truncated toward zero. Dmins is the
                // minutes part of the same span.
                Dhours = (int)(System.DateTime.Parse(strTime) - ScUserData.gUserData.GetTimeNow()).TotalHours;
                Dmins = (System.DateTime.Parse(strTime) - ScUserData.gUserData.GetTimeNow()).Minutes;

                // The cover over the gift button is shown by default and hidden below only when no
                // wait remains. AllGift skips friends whose cover is active.
                objFriendMain[i].transform.FindChild("btn_Gift2").gameObject.SetActive(true);

                // Under 24 hours, one is added to the hour count. Example: 5.5 hours left
                // truncates to 5 and shows 6; 30 hours shows 30; 0 hours 12 minutes shows 13
                // minutes; zero or negative time hides the cover.
                if (Dhours > 0)
                    strTime = (Dhours >= 24 ? Dhours : Dhours + 1) + ScLoadLanguage.gLoadLanguage.getString("tx_Time_Hour");
                else if (Dhours <= 0 && Dmins > 0)
                    strTime = (Dmins + 1) + ScLoadLanguage.gLoadLanguage.getString("tx_Time_Minute");
                else
                    objFriendMain[i].transform.FindChild("btn_Gift2").gameObject.SetActive(false);

                // Label on the cover. Gift and AllGift overwrite it with 24 hours after sending.
                objFriendMain[i].transform.FindChild("btn_Gift2/tx_Gift").GetComponent<Text>().text = strTime;

                objFriendMain[i].transform.FindChild("btn_Gift1").GetComponent<Button>().onClick.RemoveAllListeners();
                objFriendMain[i].transform.FindChild("btn_Battle").GetComponent<Button>().onClick.RemoveAllListeners();
                objFriendMain[i].transform.FindChild("btn_Visit").GetComponent<Button>().onClick.RemoveAllListeners();
                objFriendMain[i].transform.FindChild("btn_Remove").GetComponent<Button>().onClick.RemoveAllListeners();

                int n = i;
                string ID = (ScNetMgr.guNetMgr.GetNetResultDataStr()[i * 3 + 1]).ToString();
                strFriendID[i] = (ScNetMgr.guNetMgr.GetNetResultDataStr()[i * 3 + 1]).ToString();
                // The row object is renamed to the friend's ID.
                objFriendMain[i].name = strFriendID[i];
                objFriendMain[i].transform.FindChild("btn_Gift1").GetComponent<Button>().onClick.AddListener(() => EventGift(n, ID));
                objFriendMain[i].transform.FindChild("btn_Battle").GetComponent<Button>().onClick.AddListener(() => EventBattle(n, ID));
                objFriendMain[i].transform.FindChild("btn_Visit").GetComponent<Button>().onClick.AddListener(() => EventVisit(n, ID));
                objFriendMain[i].transform.FindChild("btn_Remove").GetComponent<Button>().onClick.AddListener(() => EventRemove(n, ID));

                objFriendMain[i].SetActive(true);
            }
        }
        // Send-all is disabled and greyed when there are no friends. Accept and Remove repeat this
        // check after changing the count.
        if (nFriendNum == 0)
        {
            btn[2].enabled = false;
            btn[2].GetComponent<Image>().color = Color.gray;
        }
        else
        {
            btn[2].enabled = true;
            btn[2].GetComponent<Image>().color = Color.white;
        }
    }

    /// <summary>
    /// Fills received-request rows from the last reply, using the same record layout and time label
    /// rules as the friend list.
    /// </summary>
    public void SetWaitingAccepted()
    {
        nWaitingAcceptedNum = ((ScNetMgr.guNetMgr.GetNetResultDataStr().Length - 1) / 3);

        // Count label for received requests. EventFriendMenu rewrites it when this list's tab is
        // chosen.
        AddFriend.transform.FindChild("tx_AcceptedNum").GetComponent<Text>().text = nWaitingAcceptedNum + "/" + 30;

        int nDays = 0, nHours = 0, nMinutes = 0;
        string strTime = string.Empty;

        for (int i = 0; i < 30; i++)
        {
            objWaitingAccepted[i].SetActive(false);

            if (i < nWaitingAcceptedNum)
            {
                // Users who sent a request are excluded from recommendations.
                nExceptSeq.Add(int.Parse((ScNetMgr.guNetMgr.GetNetResultDataStr()[i * 3]).ToString()));

                strTime = (ScNetMgr.guNetMgr.GetNetResultHanStr()[(i * 3) + 1]).ToString();

                nDays = (ScUserData.gUserData.GetTimeNow() - System.DateTime.Parse(strTime)).Days;
                nHours = (ScUserData.gUserData.GetTimeNow() - System.DateTime.Parse(strTime)).Hours;
                nMinutes = (ScUserData.gUserData.GetTimeNow() - System.DateTime.Parse(strTime)).Minutes;

                if (nDays != 0)
                {
                    if (nDays <= 7)
                        strTime = nDays + " " + ScLoadLanguage.gLoadLanguage.getString("tx_Time_DayAgo");
                    else
                        strTime = ScLoadLanguage.gLoadLanguage.getString("tx_FriendStatus_Wandering");
                }
                else if (nDays == 0 && nHours != 0)
                    strTime = nHours + " " + ScLoadLanguage.gLoadLanguage.getString("tx_Time_HourAgo");
                else
                    strTime = Mathf.Clamp(nMinutes, 1, 59) + " " + ScLoadLanguage.gLoadLanguage.getString("tx_Time_MinuteAgo");

                // Packed the same way as nFriendTime, so Accept can copy it into the friend slot
                // it fills and the connection sort works for that row.
                nAcceptedTime[i] = nDays * 10000 + nHours * 100 + nMinutes;

                int nImg = ScGData.gData.GetImgNum(int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[i * 3 + 2]));

                objWaitingAccepted[i].transform.FindChild("tx_Name").GetComponent<Text>().text = (ScNetMgr.guNetMgr.GetNetResultHanStr()[i * 3]).ToString();
                objWaitingAccepted[i].transform.FindChild("tx_EndConnection").GetComponent<Text>().text = strTime;
                objWaitingAccepted[i].transform.FindChild("img_SenderImg").GetComponent<Image>().sprite = ScGData.gData.sp_UI["UnitFaceS" + nImg.ToString()];

                objWaitingAccepted[i].transform.FindChild("btn_Visit").GetComponent<Button>().onClick.RemoveAllListeners();
                objWaitingAccepted[i].transform.FindChild("btn_Accept").GetComponent<Button>().onClick.RemoveAllListeners();
                objWaitingAccepted[i].transform.FindChild("btn_Refusal ").GetComponent<Button>().onClick.RemoveAllListeners();

                // Received-request rows are named by slot index, while friend rows are named by
                // ID.
                objWaitingAccepted[i].name = i.ToString();

                int n = i;
                string ID = (ScNetMgr.guNetMgr.GetNetResultDataStr()[i * 3 + 1]).ToString();
                // Kept per slot so Accept can copy the ID into strFriendID.
                strAcceptedID[i] = (ScNetMgr.guNetMgr.GetNetResultDataStr()[i * 3 + 1]).ToString();
                objWaitingAccepted[i].transform.FindChild("btn_Visit").GetComponent<Button>().onClick.AddListener(() => EventVisit(n, ID));
                objWaitingAccepted[i].transform.FindChild("btn_Accept").GetComponent<Button>().onClick.AddListener(() => EventAccept(n, ID));
                objWaitingAccepted[i].transform.FindChild("btn_Refusal ").GetComponent<Button>().onClick.AddListener(() => EventRefusal(n, ID));

                objWaitingAccepted[i].SetActive(true);
            }            
        }
    }

    /// <summary>
    /// Fills sent-request rows from the last reply. It does not update the request count label;
    /// that happens when its tab is chosen or when AddFriendSub or Cancel changes the count.
    /// </summary>
    public void SetWaitingRequest()
    {
        nWaitingRequestNum = ((ScNetMgr.guNetMgr.GetNetResultDataStr().Length - 1) / 3);
        
        int nDays = 0, nHours = 0, nMinutes = 0;
        string strTime = string.Empty;

        for (int i = 0; i < 30; i++)
        {
            objWaitingRequest[i].SetActive(false);

            if (i < nWaitingRequestNum)
            {
                // Nonzero seqs mark these slots as used for AddFriendSub's free-slot search.
                nRequestSeq[i] = int.Parse((ScNetMgr.guNetMgr.GetNetResultDataStr()[i * 3]).ToString());

                nExceptSeq.Add(nRequestSeq[i]);

                strTime = (ScNetMgr.guNetMgr.GetNetResultHanStr()[(i * 3) + 1]).ToString();

                nDays = (ScUserData.gUserData.GetTimeNow() - System.DateTime.Parse(strTime)).Days;
                nHours = (ScUserData.gUserData.GetTimeNow() - System.DateTime.Parse(strTime)).Hours;
                nMinutes = (ScUserData.gUserData.GetTimeNow() - System.DateTime.Parse(strTime)).Minutes;
                
                if (nDays != 0)
                {
                    if (nDays <= 7)
                        strTime = nDays + " " + ScLoadLanguage.gLoadLanguage.getString("tx_Time_DayAgo");
                    else
                        strTime = ScLoadLanguage.gLoadLanguage.getString("tx_FriendStatus_Wandering");
                }
                else if (nDays == 0 && nHours != 0)
                    strTime = nHours + " " + ScLoadLanguage.gLoadLanguage.getString("tx_Time_HourAgo");
                else
                    strTime = Mathf.Clamp(nMinutes, 1, 59) + " " + ScLoadLanguage.gLoadLanguage.getString("tx_Time_MinuteAgo");

                int nImg = ScGData.gData.GetImgNum(int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[i * 3 + 2]));

                objWaitingRequest[i].transform.FindChild("tx_Name").GetComponent<Text>().text = (ScNetMgr.guNetMgr.GetNetResultHanStr()[i * 3]).ToString();
                objWaitingRequest[i].transform.FindChild("tx_EndConnection").GetComponent<Text>().text = strTime;
                objWaitingRequest[i].transform.FindChild("img_SenderImg").GetComponent<Image>().sprite = ScGData.gData.sp_UI["UnitFaceS" + nImg.ToString()];

                objWaitingRequest[i].transform.FindChild("btn_Visit").GetComponent<Button>().onClick.RemoveAllListeners();
                objWaitingRequest[i].transform.FindChild("btn_Cancel").GetComponent<Button>().onClick.RemoveAllListeners();

                int n = i;
                string ID = (ScNetMgr.guNetMgr.GetNetResultDataStr()[i * 3 + 1]).ToString();
                objWaitingRequest[i].transform.FindChild("btn_Visit").GetComponent<Button>().onClick.AddListener(() => EventVisit(n, ID));
                objWaitingRequest[i].transform.FindChild("btn_Cancel").GetComponent<Button>().onClick.AddListener(() => EventCancel(n, ID));

                objWaitingRequest[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Button entry point; starts Gift as a coroutine on this component.
    /// </summary>
    public void EventGift(int n, string ID)
    {
       
                StartCoroutine(Gift(n, ID));
    }

    /// <summary>
    /// Sends one gift to the friend whose ID is bound to the row, then shows a 24-hour cover on row
    /// n. It stops early at the medal cap or while a connection is in progress, and it does not
    /// check the reply content.
    /// </summary>
    public IEnumerator Gift(int n, string ID)
    {
		ScSound.guSound.PlayButtonSound();

        // Blocks the gift once nMedal is 999 or more (nMedal + 1 > 999) and shows the medal-limit
        // popup.
        if (ScUserData.gUserData.nMedal + 1 > 999)
        {
            ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message"), ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_MedalMax") + "\n" + ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_NotGetMedal"), 0);
            yield break; 
        }

        // While the manager reports a connection in progress, the press is dropped rather than
        // queued.
        if (ScNetMgr.guNetMgr.GetIsNowConnecting() == true)
            yield break;

        while (ScNetMgr.guNetMgr.GetIsServerComplete() == false)
            yield return null;

        ScNetMgr.guNetMgr.SetNetCallData(ScClientSaveData.gSaveData.nClientSaveData[2, 13]  + "=0=0=0=" + ScGData.gData.strUserSeq + "=" + ScGData.gData.strUserID + "=" + ID, true, 10204);
        ScNetMgr.guNetMgr.StartCoroutine("NetSendData");

        while (ScNetMgr.guNetMgr.GetIsServerComplete() == false)
            yield return null;

        // Refreshes alarms and the top-bar money display after the gift goes through.
        StartCoroutine(ScUserData.gUserData.CheckAlram());
        StartCoroutine(ScTopMenu.gTopMenu.SetTopMoney());

        // Shows the cover with 24 hours on row n directly, without reloading the list.
        objFriendMain[n].transform.FindChild("btn_Gift2").gameObject.SetActive(true);
        objFriendMain[n].transform.FindChild("btn_Gift2/tx_Gift").GetComponent<Text>().text = 24 + ScLoadLanguage.gLoadLanguage.getString("tx_Time_Hour");
        nTargetNum = n;
    }

    /// <summary>
    /// Sends a gift to each shown friend without an active gift cover, one request at a time. It
    /// then hides the loading overlay that EventFriendMenu showed before starting it.
    /// </summary>
    public IEnumerator AllGift()
    {
		// nTemp counts hidden slots met so far, and the loop bound grows by one for each. This
		// lets the loop reach nFriendNum shown rows even when removals left gaps. Example:
		// nFriendNum 3 with slot 1 hidden visits slots 0, 2 and 3.
		int nTemp = 0;

        for (int i = 0; i < nFriendNum + nTemp; i++)
        {
            if (objFriendMain[i].activeInHierarchy == false)
            {
                nTemp++;
                continue;
            }

            // Stops all remaining gifts once the medal cap is reached, with the same popup as
            // Gift.
            if (ScUserData.gUserData.nMedal + 1 > 999)
            {
                ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message"), ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_MedalMax") + "\n" + ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_NotGetMedal"), 0);
				break; 
            }

            // Friends whose cover is active are skipped, so only rows with no remaining wait get a
            // request.
            if (objFriendMain[i].transform.FindChild("btn_Gift2").gameObject.activeInHierarchy == true)
                continue;

            while (ScNetMgr.guNetMgr.GetIsServerComplete() == false)
                yield return null;

            ScNetMgr.guNetMgr.SetNetCallData(ScClientSaveData.gSaveData.nClientSaveData[2, 13] + "=0=0=0=" + ScGData.gData.strUserSeq + "=" + ScGData.gData.strUserID + "=" + strFriendID[i], true, 10204);
            ScNetMgr.guNetMgr.StartCoroutine("NetSendData");
            
            // The cover and 24-hour label are set before the reply arrives.
            objFriendMain[i].transform.FindChild("btn_Gift2").gameObject.SetActive(true);
            objFriendMain[i].transform.FindChild("btn_Gift2/tx_Gift").GetComponent<Text>().text = 24 + ScLoadLanguage.gLoadLanguage.getString("tx_Time_Hour");

            while (ScNetMgr.guNetMgr.GetIsServerComplete() == false)
                yield return null;
            
			// A nonzero nCompleteQuestID ends the loop after this gift; the loading overlay is
			// still hidden below.
			if (ScUserData.gUserData.nCompleteQuestID != 0)
				break;

            StartCoroutine(ScUserData.gUserData.CheckAlram());
            StartCoroutine(ScTopMenu.gTopMenu.SetTopMoney());
        }

        // Reached whether the loop finishes or breaks.
        ScPopUpMenu.gPopUpMenu.NetLoading.SetActive(false);
    }

    /// <summary>
    /// Button entry point for a battle against the row's friend.
    /// </summary>
    public void EventBattle(int n, string ID)
    {
        
        StartCoroutine(Battle(n, ID));
    }

    /// <summary>
    /// Sets battle globals for the friend and switches to the battle scene through the empty
    /// loading scene. No network call is made here.
    /// </summary>
    public IEnumerator Battle(int n, string ID)
    {
		ScSound.guSound.PlayButtonSound();

        // The current tactics number comes from the client save data. A stored 2 is passed to the
        // battle select as 0; other values pass through unchanged.
        int nCurTactics = ScClientSaveData.gSaveData.nClientSaveData[2, 0];

        if (ScNetMgr.guNetMgr.GetIsNowConnecting() == true)
            yield break;

        // Stores the opponent ID and battle type 3 in ScGData before the scene load starts.
        ScGData.gData.strFriendID = ID;
        ScGData.gData.nBattleType = 3;

        if (nCurTactics == 2)
            nCurTactics = 0;

        ScBattleSelect.gBattleSelect.nTacticsNum = nCurTactics;

        // The target scene name goes into ScGData and the empty loading scene loads
        // asynchronously. Its AsyncOperation is handed to ScGameLoading's LoadingStart together
        // with 5.0 and SnBattle.
        ScGData.gData.strChangeScenesName = "SnBattle";
        AsyncOperation ao = Application.LoadLevelAsync("SnEmptyLoading");
        ScGameLoading.gGameLoading.StartCoroutine(ScGameLoading.gGameLoading.LoadingStart(5.0f, "SnBattle", ao));

        nTargetNum = n;
    }

    /// <summary>
    /// Button entry point for visiting a user's town from any list.
    /// </summary>
    public void EventVisit(int n, string ID)
    {
        
        StartCoroutine(Visit(n, ID));
    }

    /// <summary>
    /// Fetches the user's data, loads the visit assets, then opens the visit menu as a new menu
    /// depth. The loading overlay stays up from the request until the assets are ready.
    /// </summary>
    public IEnumerator Visit(int n, string ID)
    {
		ScSound.guSound.PlayButtonSound();

        if (ScNetMgr.guNetMgr.GetIsNowConnecting() == true)
            yield break;

        while (ScNetMgr.guNetMgr.GetIsServerComplete() == false)
            yield return null;

        ScPopUpMenu.gPopUpMenu.NetLoading.SetActive(true);

        // This call ends with an extra '=' after the ID.
        ScNetMgr.guNetMgr.SetNetCallData(ScClientSaveData.gSaveData.nClientSaveData[2, 13] + "=0=0=0=" + ScGData.gData.strUserSeq + "=" + ScGData.gData.strUserID + "=" + ID + "=", true, 10103);
        ScNetMgr.guNetMgr.StartCoroutine("NetSendData");

        while (ScNetMgr.guNetMgr.GetIsServerComplete() == false)
            yield return null;

		// Passes 5 and the ID to the visit menu as soon as the reply arrives, before the asset
		// load starts.
		ScVisitMenu.gVisitMenu.SetHaveAllUnit (5, ID);

		// Starts the asset load on ScLoadAsset and checks ScMainMenu.isAssetLoad each frame until
		// it turns true.
		ScLoadAsset.gAsset.StartCoroutine ("VisitAssetLoad");
		while (ScMainMenu.gMainMenu.isAssetLoad == false) {
			yield return null;
		}
		ScPopUpMenu.gPopUpMenu.NetLoading.SetActive(false);

		ScGData.gData.nVisitIndex = n;
		// The flag is cleared after use, so the next visit waits for its own load instead of
		// passing straight through.
		ScMainMenu.gMainMenu.isAssetLoad = false;
		ScVisitMenu.gVisitMenu.SetVisitTownObj ();
		ScVisitMenu.gVisitMenu.SetHaveAllUnitList ();
		ScVisitMenu.gVisitMenu.SetTacticsArr (0);
		// Pushes 15 onto the menu depth stack and activates the top entry in both the main and top
		// menus.
		ScGData.gData.MenuDepth.Add (15);
		ScMainMenu.gMainMenu.SetMenuActive (ScGData.gData.MenuDepth [ScGData.gData.MenuDepth.Count - 1]);
		ScTopMenu.gTopMenu.SetTopMenu (ScGData.gData.MenuDepth [ScGData.gData.MenuDepth.Count - 1]);

        nTargetNum = n;
        strVisitID = ID;
    }

    /// <summary>
    /// Button entry point for sending a friend request from a recommendation or search row.
    /// </summary>
    public void EventAddFriend(int n, string ID)
    {
        
        StartCoroutine(AddFriendSub(n, ID));
    }

    /// <summary>
    /// Sends a friend request and, on success, moves the recommendation row's content into a free
    /// sent-request slot. Each known error string in the reply shows its own popup and ends the
    /// coroutine without changing any row.
    /// </summary>
    public IEnumerator AddFriendSub(int n, string ID)
    {
        ScSound.guSound.PlayButtonSound();

        if (ScNetMgr.guNetMgr.GetIsNowConnecting() == true)
            yield break;

        ScNetMgr.guNetMgr.SetNetCallData(ScClientSaveData.gSaveData.nClientSaveData[2, 13] + "=0=0=0=" + ScGData.gData.strUserSeq + "=" + ScGData.gData.strUserID + "=" + ID, true, 10200);
        ScNetMgr.guNetMgr.StartCoroutine("NetSendData");

        while (ScNetMgr.guNetMgr.GetIsServerComplete() == false)
            yield return null;

        // Each branch compares the first reply entry with one error string; any other value counts
        // as success.
        if ((ScNetMgr.guNetMgr.GetNetResultDataStr()[0]).ToString() == "ErrorAlreadyFriend")
        {
            ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message"), ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_AlreadyFriend"), 0);
            yield break;
        }
        else if ((ScNetMgr.guNetMgr.GetNetResultDataStr()[0]).ToString() == "ErrorAlreadyRequest")
        {
            ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message"), ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_WaitRequest"), 0);
            yield break;
        }
        else if ((ScNetMgr.guNetMgr.GetNetResultDataStr()[0]).ToString() == "ErrorAlreadyWait")
        {
            ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message"), ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_WaitAccept"), 0);
            yield break;
        }
        else if ((ScNetMgr.guNetMgr.GetNetResultDataStr()[0]).ToString() == "ErrorMaxWait")
        {
            ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message"), ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_FullAccept"), 0);
            yield break;
        }
        else if ((ScNetMgr.guNetMgr.GetNetResultDataStr()[0]).ToString() == "ErrorFriendMaxFriend")
        {
            ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message"), ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_FullFriend"), 0);
            yield break;
        }
        else if ((ScNetMgr.guNetMgr.GetNetResultDataStr()[0]).ToString() == "ErrorMaxRequest")
        {
            ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message"), ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_FullMyRequest"), 0);
            yield break;
        }
        else if ((ScNetMgr.guNetMgr.GetNetResultDataStr()[0]).ToString() == "ErrorUserMaxFriend")
        {
            ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message"), ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_FullMyFriend"), 0);
            yield break;
        }
        else
        {
            // Local limit of 30 sent requests, checked after the server has accepted the request.
            if (nWaitingRequestNum >= 30)
            {
                ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message"), ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_FullMyRequest"), 0);
                yield break;
            }

            nWaitingRequestNum++;
            // Excluded from later recommendation refreshes. The seq comes from nRecommendSeq[n],
            // the slot SetRecommend filled for row n.
            nExceptSeq.Add(nRecommendSeq[n]);
            int nTemp = 0;
            // Finds a free slot (seq 0) among the first nWaitingRequestNum slots; if none is free,
            // the loop ends at nTemp = nWaitingRequestNum. Example: with requests in slots 0-2,
            // cancelling slot 0 leaves count 2 and seq 0 there. The next add raises the count to 3
            // and reuses slot 0.
            for (nTemp = 0; nTemp < nWaitingRequestNum; nTemp++)
            {
                if (nRequestSeq[nTemp] == 0)
                    break;
            }

            nRequestSeq[nTemp] = nRecommendSeq[n];

            objWaitingRequest[nTemp].SetActive(true);

            // The new row copies the name, time text and face from the recommendation row instead
            // of reloading.
            objWaitingRequest[nTemp].transform.FindChild("tx_Name").GetComponent<Text>().text = objFriendRecommend[n].transform.FindChild("tx_Name").GetComponent<Text>().text;
            objWaitingRequest[nTemp].transform.FindChild("tx_EndConnection").GetComponent<Text>().text = objFriendRecommend[n].transform.FindChild("tx_EndConnection").GetComponent<Text>().text;
            objWaitingRequest[nTemp].transform.FindChild("img_SenderImg").GetComponent<Image>().sprite = objFriendRecommend[n].transform.FindChild("img_SenderImg").GetComponent<Image>().sprite;

            objWaitingRequest[nTemp].transform.FindChild("btn_Visit").GetComponent<Button>().onClick.RemoveAllListeners();
            objWaitingRequest[nTemp].transform.FindChild("btn_Cancel").GetComponent<Button>().onClick.RemoveAllListeners();

            // The lambdas capture nTemp, which does not change after this point, so the buttons
            // keep this slot index.
            objWaitingRequest[nTemp].transform.FindChild("btn_Visit").GetComponent<Button>().onClick.AddListener(() => EventVisit(nTemp, ID));
            objWaitingRequest[nTemp].transform.FindChild("btn_Cancel").GetComponent<Button>().onClick.AddListener(() => EventCancel(nTemp, ID));
        }

        // Reached only on success, since every error branch ends the coroutine.
        AddFriend.transform.FindChild("tx_RequestNum").GetComponent<Text>().text = nWaitingRequestNum + "/" + 30;
        nTargetNum = n;

        // The recommendation row is hidden; its slot is refilled on the next refresh.
        objFriendRecommend[n].SetActive(false);

        objTemp = objFriendRecommend[n];
    }

    /// <summary>
    /// Button entry point for accepting a received request.
    /// </summary>
    public void EventAccept(int n, string ID)
    {
        
        StartCoroutine(Accept(n, ID));
    }

    /// <summary>
    /// Accepts a received request. On an ok reply it copies the row into the first hidden friend
    /// slot; any other reply shows a popup and leaves both lists unchanged.
    /// </summary>
    public IEnumerator Accept(int n, string ID)
    {
		ScSound.guSound.PlayButtonSound();

        if (ScNetMgr.guNetMgr.GetIsNowConnecting() == true)
            yield break;

        while (ScNetMgr.guNetMgr.GetIsServerComplete() == false)
            yield return null;

        ScNetMgr.guNetMgr.SetNetCallData(ScClientSaveData.gSaveData.nClientSaveData[2, 13] + "=0=0=0=" + ScGData.gData.strUserSeq + "=" + ScGData.gData.strUserID + "=" + ID, true, 10201);
        ScNetMgr.guNetMgr.StartCoroutine("NetSendData");

        while (ScNetMgr.guNetMgr.GetIsServerComplete() == false)
            yield return null;

        // Three known errors get specific popups; any reply other than ok gets a general failure
        // popup.
        if ((ScNetMgr.guNetMgr.GetNetResultDataStr()[0]).ToString() == "ErrorFriendMaxFriend")
        {
            ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message"), ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_FullFriend"), 0);
            yield break;
        }
        else if ((ScNetMgr.guNetMgr.GetNetResultDataStr()[0]).ToString() == "ErrorUserMaxFriend")
        {
            ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message"), ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_FullMyFriend"), 0);
            yield break;
        }
        else if ((ScNetMgr.guNetMgr.GetNetResultDataStr()[0]).ToString() == "ErrorNoRequest")
        {
            ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message"), ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_FriendRequestCancel"), 0);
            yield break;
        }
        else if ((ScNetMgr.guNetMgr.GetNetResultDataStr()[0]).ToString() != "ok")
        {
            ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message"), ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_FriendAcceptFaild"), 0);
            yield break;
        }
        else
        {
            // The count is raised first so the slot search below can reach one past the previous
            // count.
            nFriendNum++;


            int temp = 0;

            // NowFriend is switched on only for the search, then off again. activeInHierarchy is
            // false for every child of an inactive parent, so with the friend tab hidden every
            // slot would look free.
            NowFriend.SetActive(true);

            // Finds the first hidden slot. Example: nFriendNum goes from 2 to 3 and slots 0 and 1
            // are shown, so slot 2 is hidden and temp = 2. After a removal, the gap is found
            // first.
            for (temp = 0; temp < nFriendNum; temp++)
            {
                if (objFriendMain[temp].activeInHierarchy == false)
                    break;
            }

            NowFriend.SetActive(false);

            // Slot data is copied from received-request row n rather than reloaded.
            strFriendID[temp] = strAcceptedID[n];
            strFriendName[temp] = objWaitingAccepted[n].transform.FindChild("tx_Name").GetComponent<Text>().text;
            objFriendMain[temp].name = strFriendID[temp];

            // A newly added friend has no gift cover, so a gift can be sent at once.
            objFriendMain[temp].transform.FindChild("btn_Gift2").gameObject.SetActive(false);
            objFriendMain[temp].transform.FindChild("tx_Name").GetComponent<Text>().text = strFriendName[temp];
            objFriendMain[temp].transform.FindChild("tx_EndConnection").GetComponent<Text>().text = objWaitingAccepted[n].transform.FindChild("tx_EndConnection").GetComponent<Text>().text;
            objFriendMain[temp].transform.FindChild("img_SenderImg").GetComponent<Image>().sprite = objWaitingAccepted[n].transform.FindChild("img_SenderImg").GetComponent<Image>().sprite;

            // Copies the packed time so FriendSort can order this row.
            nFriendTime[temp] = nAcceptedTime[n];

            objFriendMain[temp].transform.FindChild("btn_Gift1").GetComponent<Button>().onClick.RemoveAllListeners();
            objFriendMain[temp].transform.FindChild("btn_Battle").GetComponent<Button>().onClick.RemoveAllListeners();
            objFriendMain[temp].transform.FindChild("btn_Visit").GetComponent<Button>().onClick.RemoveAllListeners();
            objFriendMain[temp].transform.FindChild("btn_Remove").GetComponent<Button>().onClick.RemoveAllListeners();
            // The lambdas capture temp, which does not change after the search, so the new row's
            // buttons pass its slot.
            objFriendMain[temp].transform.FindChild("btn_Gift1").GetComponent<Button>().onClick.AddListener(() => EventGift(temp, ID));
            objFriendMain[temp].transform.FindChild("btn_Battle").GetComponent<Button>().onClick.AddListener(() => EventBattle(temp, ID));
            objFriendMain[temp].transform.FindChild("btn_Visit").GetComponent<Button>().onClick.AddListener(() => EventVisit(temp, ID));
            objFriendMain[temp].transform.FindChild("btn_Remove").GetComponent<Button>().onClick.AddListener(() => EventRemove(temp, ID));

            objFriendMain[temp].SetActive(true);
        }

        // Reached only on an ok reply.
        NowFriend.transform.FindChild("tx_FriendNum").GetComponent<Text>().text = nFriendNum + "/" + 30;

        if (nFriendNum == 0)
        {
            btn[2].enabled = false;
            btn[2].GetComponent<Image>().color = Color.gray;
        }
        else
        {
            btn[2].enabled = true;
            btn[2].GetComponent<Image>().color = Color.white;
        }

        nTargetNum = n;
        // The count goes down and the received-request row is hidden.
        nWaitingAcceptedNum--;
        AddFriend.transform.FindChild("tx_AcceptedNum").GetComponent<Text>().text = nWaitingAcceptedNum + "/" + 30;

        objWaitingAccepted[n].SetActive(false);

        objTemp = objWaitingAccepted[n];
    }

    /// <summary>
    /// Button entry point for withdrawing a sent request.
    /// </summary>
    public void EventCancel(int n, string ID)
    {
        
        StartCoroutine(Cancel(n, ID));
    }

    /// <summary>
    /// Withdraws a sent request, then lowers the count, frees slot n and hides its row. The reply
    /// is not inspected.
    /// </summary>
    public IEnumerator Cancel(int n, string ID)
    {
		ScSound.guSound.PlayButtonSound();

        if (ScNetMgr.guNetMgr.GetIsNowConnecting() == true)
            yield break;

        while (ScNetMgr.guNetMgr.GetIsServerComplete() == false)
            yield return null;

        // Same call number as Refusal; the field after the ID is 1 here and 0 in Refusal.
        ScNetMgr.guNetMgr.SetNetCallData(ScClientSaveData.gSaveData.nClientSaveData[2, 13] + "=0=0=0=" + ScGData.gData.strUserSeq + "=" + ScGData.gData.strUserID + "=" + ID + "=1=", true, 10202);
        ScNetMgr.guNetMgr.StartCoroutine("NetSendData");

        while (ScNetMgr.guNetMgr.GetIsServerComplete() == false)
            yield return null;

        nTargetNum = n;

        nWaitingRequestNum--;
        // The user can be recommended again; List.Remove drops one copy of the seq.
        nExceptSeq.Remove(nRequestSeq[n]);
        // Zero marks the slot free for AddFriendSub's slot search.
        nRequestSeq[n] = 0;
        AddFriend.transform.FindChild("tx_RequestNum").GetComponent<Text>().text = nWaitingRequestNum + "/" + 30;
        
        objWaitingRequest[n].SetActive(false);

        objTemp = objWaitingRequest[n];
    }

    /// <summary>
    /// Button entry point for refusing a received request.
    /// </summary>
    public void EventRefusal(int n, string ID)
    {
        
        StartCoroutine(Refusal(n, ID));
    }

    /// <summary>
    /// Refuses a received request, then lowers the count, updates the label and hides row n. The
    /// reply is not inspected, and nExceptSeq is left unchanged.
    /// </summary>
    public IEnumerator Refusal(int n, string ID)
    {
		ScSound.guSound.PlayButtonSound();

        if (ScNetMgr.guNetMgr.GetIsNowConnecting() == true)
            yield break;

        while (ScNetMgr.guNetMgr.GetIsServerComplete() == false)
            yield return null;

        ScNetMgr.guNetMgr.SetNetCallData(ScClientSaveData.gSaveData.nClientSaveData[2, 13] + "=0=0=0=" + ScGData.gData.strUserSeq + "=" + ScGData.gData.strUserID + "=" + ID + "=0=", true, 10202);
        ScNetMgr.guNetMgr.StartCoroutine("NetSendData");

        while (ScNetMgr.guNetMgr.GetIsServerComplete() == false)
            yield return null;

        nTargetNum = n;
        nWaitingAcceptedNum--;
        AddFriend.transform.FindChild("tx_AcceptedNum").GetComponent<Text>().text = nWaitingAcceptedNum + "/" + 30;

        objWaitingAccepted[n].SetActive(false);

        objTemp = objWaitingAccepted[n];
    }

    /// <summary>
    /// Stores the row index and ID, then opens confirmation popup 18 with the index. This method
    /// sends nothing itself; the removal request is made in Remove.
    /// </summary>
    public void EventRemove(int n, string ID)
    {
        ScSound.guSound.PlayButtonSound();
        nSelectFriendIndex = n;
        strSelectFriendID = ID;

        ScPopUpMenu.gPopUpMenu.SetConfirmPopUp(18, n);
    }

    /// <summary>
    /// Removes a friend. Only ErrorMaxDelete counts as failure; any other reply hides row n, lowers
    /// the count and drops the friend's seq from nExceptSeq. The hidden slot stays as a gap, which
    /// Accept and AllGift handle.
    /// </summary>
    public IEnumerator Remove(int n, string ID)
    {
        if (ScNetMgr.guNetMgr.GetIsNowConnecting() == true)
            yield break;

        while (ScNetMgr.guNetMgr.GetIsServerComplete() == false)
            yield return null;

        ScNetMgr.guNetMgr.SetNetCallData(ScClientSaveData.gSaveData.nClientSaveData[2, 13] + "=0=0=0=" + ScGData.gData.strUserSeq + "=" + ScGData.gData.strUserID + "=" + ID, true, 10203);
        ScNetMgr.guNetMgr.StartCoroutine("NetSendData");

        while (ScNetMgr.guNetMgr.GetIsServerComplete() == false)
            yield return null;

        // The delete-limit error shows its popup and ends the coroutine with the row still shown.
        if ((ScNetMgr.guNetMgr.GetNetResultDataStr()[0]).ToString() == "ErrorMaxDelete")
        {
            ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message"), ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_FriendDeleteLimit"), 0);
            yield break;
        }
        else
        {
            nTargetNum = n;

            nFriendNum--;

            objFriendMain[n].SetActive(false);

            objTemp = objFriendMain[n];

            NowFriend.transform.FindChild("tx_FriendNum").GetComponent<Text>().text = nFriendNum + "/" + 30;

            // Lets the removed friend appear in recommendations again.
            nExceptSeq.Remove(nFriendSeq[n]);
        }

        // Reached only when the removal succeeded, since ErrorMaxDelete ends the coroutine.
        if (nFriendNum == 0)
        {
            btn[2].enabled = false;
            btn[2].GetComponent<Image>().color = Color.gray;
        }
        else
        {
            btn[2].enabled = true;
            btn[2].GetComponent<Image>().color = Color.white;
        }
    }

    /// <summary>
    /// Handles every tab, sort, send-all and refresh button by the id Start passes in.
    /// </summary>
    public void EventFriendMenu(int n)
    {
		ScSound.guSound.PlayButtonSound();

        switch (n)
        {
            case btn_NowFriend:
                // Send-all is enabled or disabled from the current count, but its colour is not
                // changed here.
                if (nFriendNum == 0)
                    btn[2].enabled = false;
                else
                    btn[2].enabled = true;

                nNowTabNum = TAB_NOWFRIEND;

                _imgTapGameFriend.sprite = _spGameFriend2;
                _imgTapAddFriend.sprite = _spAddFriend1;

				NowFriend.SetActive (true);
                AddFriend.SetActive(false);

                break;

            case btn_AddFriend:
                // The add-friend lists load only on the first visit since the last SetNowFriend;
                // later switches just show the page. The flag is set right after the coroutine
                // starts, so a second press during loading does not start another load.
                if (isSetAddFriend == false)
                {
                    StartCoroutine(SetAddFriend());
                    isSetAddFriend = true;
                }

                nNowTabNum = TAB_ADDFRIEND;

                _imgTapGameFriend.sprite = _spGameFriend1;
                _imgTapAddFriend.sprite = _spAddFriend2;

				NowFriend.SetActive (false);
                AddFriend.SetActive(true);

                break;

            // Shows the loading overlay first; AllGift hides it when done.
            case btn_SendAll:
                ScPopUpMenu.gPopUpMenu.NetLoading.SetActive(true);
                StartCoroutine(AllGift());
                break;

            case btn_SortName:
                // Flips the direction and sorts. Example: nSortName starts at 1, so the first
                // press makes it -1, sorts names ascending and shows the _2 sprite. The next press
                // gives 1 and sorts descending.
                nSortName *= -1;
                FriendSort2(nSortName);

                if (nSortName == -1)
                    _imgSortName.sprite = _spSortName2;
                else
                    _imgSortName.sprite = _spSortName1;

                break;

            case btn_SortConnection:
                // Same toggle for connection time: -1 sorts the packed elapsed time ascending, so
                // the most recently connected come first; 1 sorts it descending.
                nSortConnection *= -1;
                FriendSort(nSortConnection);

                if (nSortConnection == -1)
                    _imgSortConnect.sprite = _spSortConnect2;
                else
                    _imgSortConnect.sprite = _spSortConnect1;

                break;

            case btn_WaitingAccept:
                // Switches to received requests: refreshes the counter, swaps the tab sprites and
                // shows only that list and its counter.
                AddFriend.transform.FindChild("tx_AcceptedNum").GetComponent<Text>().text = nWaitingAcceptedNum + "/" + 30;

                _imgTapWaitAccept.sprite = _spWaitAccept2;
                _imgTapWaitRequest.sprite = _spWaitRequest1;

                WaitingRequestList.SetActive(false);
                WaitingAcceptedList.SetActive(true);

                AddFriend.transform.FindChild("tx_AcceptedNum").gameObject.SetActive(true);
                AddFriend.transform.FindChild("tx_RequestNum").gameObject.SetActive(false);

                break;

            // Switches to sent requests in the same way, with the sprites and visibility reversed.
            case btn_WaitingRequest:
                AddFriend.transform.FindChild("tx_RequestNum").GetComponent<Text>().text = nWaitingRequestNum + "/" + 30;

                _imgTapWaitAccept.sprite = _spWaitAccept1;
                _imgTapWaitRequest.sprite = _spWaitRequest2;

                WaitingRequestList.SetActive(true);
                WaitingAcceptedList.SetActive(false);

                AddFriend.transform.FindChild("tx_AcceptedNum").gameObject.SetActive(false);
                AddFriend.transform.FindChild("tx_RequestNum").gameObject.SetActive(true);

                break;

            // Refresh repeats only the recommendation step; the waiting lists are not reloaded.
            case btn_Renewal:
                StartCoroutine(SetRecommendFriend());
                break;
        }
    }

    /// <summary>
    /// Entry point for the search field; it receives the Text holding the typed name.
    /// </summary>
    public void EventInputField(Text text)
    {
        StartCoroutine(InputField(text));
    }

    /// <summary>
    /// Searches for a user by the typed name. If found, the match is shown alone in recommendation
    /// row 0 with visit and add handlers.
    /// </summary>
    public IEnumerator InputField(Text text)
    {
        // Unlike the button actions, this waits for a connection in progress to end instead of
        // dropping the search.
        while (ScNetMgr.guNetMgr.GetIsNowConnecting() == true)
            yield return null;

        while (ScNetMgr.guNetMgr.GetIsServerComplete() == false)
            yield return null;

        // The typed text goes straight into the call after the user seq. The second argument is
        // false here, while every other call in this class passes true.
        ScNetMgr.guNetMgr.SetNetCallData(ScClientSaveData.gSaveData.nClientSaveData[2, 13] + "=0=0=0=" + ScGData.gData.strUserSeq + "=" + text.text + "=", false, 10102);
        ScNetMgr.guNetMgr.StartCoroutine("NetSendData");

        while (ScNetMgr.guNetMgr.GetIsServerComplete() == false)
            yield return null;

        // The self-search check runs after the reply returns, so a request is sent even for the
        // player's own name.
        if (text.text == ScUserData.gUserData.strUserName)
        {
            ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message"), ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_SearchSelf"), 0);
            yield break;
        }

        // Both errors show the same not-found popup.
        if ((ScNetMgr.guNetMgr.GetNetResultDataStr()[0]).ToString() == "ErrorShortKeyward" || (ScNetMgr.guNetMgr.GetNetResultDataStr()[0]).ToString() == "ErrorNoUser")
        {
            ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message"), ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_NotExistUser"), 0);
            yield break;
        }

        // All recommendation rows are hidden, and only row 0 is shown for the result.
        for (int i = 0; i < 10; i++)
        {
            objFriendRecommend[i].SetActive(false);
        }

        objFriendRecommend[0].SetActive(true);

        // The reply uses the positions of a one-record list: name at text index 0, time at 1, and
        // ID at data index 1.
        string strTime = (ScNetMgr.guNetMgr.GetNetResultHanStr()[1]).ToString();

        int nDays = (ScUserData.gUserData.GetTimeNow() - System.DateTime.Parse(strTime)).Days;
        int nHours = (ScUserData.gUserData.GetTimeNow() - System.DateTime.Parse(strTime)).Hours;
        int nMinutes = (ScUserData.gUserData.GetTimeNow() - System.DateTime.Parse(strTime)).Minutes;

        if (nDays != 0)
        {
            if (nDays <= 7)
                strTime = nDays + " " + ScLoadLanguage.gLoadLanguage.getString("tx_Time_DayAgo");
            else
                strTime = ScLoadLanguage.gLoadLanguage.getString("tx_FriendStatus_Wandering");
        }
        else if (nDays == 0 && nHours != 0)
            strTime = nHours + " " + ScLoadLanguage.gLoadLanguage.getString("tx_Time_HourAgo");
        else
            strTime = Mathf.Clamp(nMinutes, 1, 59) + " " + ScLoadLanguage.gLoadLanguage.getString("tx_Time_MinuteAgo");

        // Row 0 gets the name from text index 0 and the formatted time.
        objFriendRecommend[0].transform.FindChild("tx_Name").GetComponent<Text>().text = (ScNetMgr.guNetMgr.GetNetResultHanStr()[0]).ToString();
        objFriendRecommend[0].transform.FindChild("tx_EndConnection").GetComponent<Text>().text = strTime;

        objFriendRecommend[0].transform.FindChild("btn_Visit").GetComponent<Button>().onClick.RemoveAllListeners();
        objFriendRecommend[0].transform.FindChild("btn_AddFriend").GetComponent<Button>().onClick.RemoveAllListeners();

        // The ID from data index 1 is bound to both buttons with slot 0.
        string strID = (ScNetMgr.guNetMgr.GetNetResultDataStr()[1]).ToString();

        objFriendRecommend[0].transform.FindChild("btn_Visit").GetComponent<Button>().onClick.AddListener(() => EventVisit(0, strID));
        objFriendRecommend[0].transform.FindChild("btn_AddFriend").GetComponent<Button>().onClick.AddListener(() => EventAddFriend(0, strID));
    }

    /// <summary>
    /// Reorders the friend rows by their name text. Type -1 gives ascending order by
    /// string.Compare; any other value gives descending order.
    /// </summary>
    public void FriendSort2(int Type)
    {
        // All 30 slots are sorted, including hidden ones; hidden slots are skipped when rows are
        // moved.
        string[] Temp = new string[30];
        int[] TargetNum = new int[30];

        for (int j = 0; j < 30; j++)
        {
            TargetNum[j] = j;
            Temp[j] = objFriendMain[j].transform.FindChild("tx_Name").GetComponent<Text>().text;
        }

        // Bubble sort over 30 entries in 29 passes, each pass moving the largest (or smallest)
        // remaining entry to the end. TargetNum is swapped in step, so it ends as the slot indices
        // in sorted order.
        for (int j = 0; j < 29; j++)
            for (int k = 0; k < 30 - 1 - j; k++)
            {
                if (Type == -1)
                {
                    if (string.Compare(Temp[k], Temp[k + 1]) > 0)
                    {
                        string tempSort = Temp[k];
                        Temp[k] = Temp[k + 1];
                        Temp[k + 1] = tempSort;

                        int tempTarget = TargetNum[k];
                        TargetNum[k] = TargetNum[k + 1];
                        TargetNum[k + 1] = tempTarget;
                    }
                }
                else
                {
                    if (string.Compare(Temp[k], Temp[k + 1]) < 0)
                    {
                        string tempSort = Temp[k];
                        Temp[k] = Temp[k + 1];
                        Temp[k + 1] = tempSort;

                        int tempTarget = TargetNum[k];
                        TargetNum[k] = TargetNum[k + 1];
                        TargetNum[k + 1] = tempTarget;
                    }
                }
            }

        // Each shown row is moved once to the last sibling, in sorted order, which leaves the
        // Contents children in that order. Each row is turned off and on before it is moved.
        for (int j = 0; j < 30; j++)
        {
            if (objFriendMain[TargetNum[j]].activeInHierarchy == true)
            {
                objFriendMain[TargetNum[j]].SetActive(false);
                objFriendMain[TargetNum[j]].SetActive(true);
                objFriendMain[TargetNum[j]].transform.SetAsLastSibling();
            }
        }
    }
    
    /// <summary>
    /// Reorders friend rows by nFriendTime. Type -1 puts the smallest packed elapsed time first;
    /// any other value puts the largest first. Example: values 20315, 105 and 3 become 3, 105,
    /// 20315 with -1.
    /// </summary>
    public void FriendSort(int Type)
    {
        int[] Temp = new int[30];
        int[] TargetNum = new int[30];

        for (int j = 0; j < 30; j++)
        {
            TargetNum[j] = j;

            // Slots never filled hold 0 and may sort to the front, but they are hidden and are not
            // moved.
            Temp[j] = nFriendTime[j];
        }

        for (int j = 0; j < 29; j++)
            for (int k = 0; k < 30 - 1 - j; k++)
            {
                if (Type == -1)
                {
                    if (Temp[k] > Temp[k + 1])
                    {
                        int tempSort = Temp[k];
                        Temp[k] = Temp[k + 1];
                        Temp[k + 1] = tempSort;

                        int tempTarget = TargetNum[k];
                        TargetNum[k] = TargetNum[k + 1];
                        TargetNum[k + 1] = tempTarget;
                    }
                }
                else
                {
                    if (Temp[k] < Temp[k + 1])
                    {
                        int tempSort = Temp[k];
                        Temp[k] = Temp[k + 1];
                        Temp[k + 1] = tempSort;

                        int tempTarget = TargetNum[k];
                        TargetNum[k] = TargetNum[k + 1];
                        TargetNum[k + 1] = tempTarget;
                    }
                }
            }

        // Same reordering step as in FriendSort2.
        for (int j = 0; j < 30; j++)
        {
            if (objFriendMain[TargetNum[j]].activeInHierarchy == true)
            {
                objFriendMain[TargetNum[j]].SetActive(false);
                objFriendMain[TargetNum[j]].SetActive(true);
                objFriendMain[TargetNum[j]].transform.SetAsLastSibling();
            }
        }
    }
}

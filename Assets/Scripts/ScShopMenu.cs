/*
 * Builds and runs a tabbed shop screen. Start caches six tab lists, their tab buttons and sprites,
 * and wires the tab clicks. SetShopData then creates one prefab row per shop item from
 * ScGData.gData and puts it under the list for its item type, and SetItem fills in each row's
 * text, images, price or watch button and click handlers. A row click stores its index in
 * nNowSelectItemIndex, which the Result methods later read to build the request sent through
 * ScNetMgr. Ad and free-pick rows show countdowns run by per-slot coroutines, and their on/off
 * flags also decide the "new" mark on the Free tab. SetShopData must run before SetItem, and
 * SetItem before the timer methods, since those methods index objItem, btn_Watch, nAdIndex and
 * nFreePickIndex.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ScShopMenu : MonoBehaviour 
{
    public GameObject PopUpGroup,ShopMenuUI,ScrollList,pfShopItem;
    public GameObject[] ShopList,objItem;
    public Button[] btn_Buy, btn_Watch, btn;
    public Image[] imgBtn;
    /// <summary>
    /// Row is the tab index 0–5. Column 0 is the idle sprite and column 1 the selected sprite,
    /// which SetShopUI swaps between.
    /// </summary>
    public Sprite[,] spBtn;
    /// <summary>
    /// Indexed directly by money type 0–3. SetItem only uses it for rows whose money type is below
    /// 4.
    /// </summary>
    public Sprite[] spMoneyType;
    public Vector3 vStartClickPos;
    public ScrollRect ScrollRect;
    public RaycastHit2D hit;
    public Camera Camera;

    /// <summary>
    /// Index into the ScGData shop arrays of the row clicked last. The Result methods and
    /// SetInAppBilling read it, so it must still point at the chosen row when a purchase result
    /// arrives.
    /// </summary>
    public int nNowSelectItemIndex;
    public int nItemCountGambling,nItemCountRedFlags,nItemCountGold,nItemCountShard,nItemCountFree,nItemCountPackage;
    /// <summary>
    /// The seconds arrays hold the time left per slot and are decremented by the Proc coroutines.
    /// The index arrays map an ad or free-pick slot to its row index and are filled by product id
    /// in SetItem.
    /// </summary>
    public int[] nAdTimerSeconds,nAdIndex,nFreePickSeconds,nFreePickIndex;
    public int nBuyUnitState;
    public bool isResetUserData,isBntDown;
    /// <summary>
    /// A flag is true while a countdown coroutine runs for that slot. This stops a second coroutine
    /// starting for the same slot, and SetNewMark reads the flags.
    /// </summary>
    public bool[] isAdTimerOn,isFreePickTimerOn;
    public static ScShopMenu gShopMenu;
    /// <summary>
    /// Tab ids 0–5 match the ShopList, imgBtn and spBtn indices. Id 6 is the cooling-off button,
    /// which opens a popup instead of a list.
    /// </summary>
    private const int btn_Tap_RandomPull = 0,btn_Tap_RedFlags = 1, btn_Tap_GoldSale = 2, btn_Tap_CashSale = 3, btn_Tap_Free = 4, btn_Tap_Package = 5, btn_CoolingOff = 6;

	void Start () 
    {
        // Other scripts reach this instance through gShopMenu.
        gShopMenu = this;
        nItemCountGambling = 0; nItemCountRedFlags = 0; nItemCountGold = 0; nItemCountShard = 0; nItemCountFree = 0; nItemCountPackage = 0;
        nNowSelectItemIndex = 0;
        isResetUserData = false; isBntDown = false;
        nBuyUnitState = 0;
        vStartClickPos = Vector3.zero;
        // The timer arrays are sized from the user's stored time-string arrays, so
        // ScUserData.gUserData and those arrays must exist before this Start runs.
        nAdTimerSeconds = new int[ScUserData.gUserData.strAdTime.Length]; nAdIndex = new int[ScUserData.gUserData.strAdTime.Length];
        nFreePickSeconds = new int[ScUserData.gUserData.strFreePickTime.Length]; nFreePickIndex = new int[ScUserData.gUserData.strFreePickTime.Length];
        isAdTimerOn = new bool[ScUserData.gUserData.strAdTime.Length]; isFreePickTimerOn = new bool[ScUserData.gUserData.strFreePickTime.Length];
        // btn holds seven entries: the six tab buttons plus the cooling-off button. imgBtn and
        // spBtn take their size from the six lists.
        btn = new Button[7]; ShopList = new GameObject[6]; imgBtn = new Image[ShopList.Length]; spBtn = new Sprite[imgBtn.Length, 2]; spMoneyType = new Sprite[4];
        PopUpGroup = GameObject.Find("PopUpUI");
		ShopMenuUI = GameObject.Find("ShopMenu UI");
        Camera = GameObject.Find("ShopMenu Camera").GetComponent<Camera>();
        pfShopItem = Resources.Load("Prefebs/SnMenu/pfShopListItem") as GameObject;
        spBtn[0, 0] = Resources.Load("Images/ShopUI/Img_BTN_Shop1", typeof(Sprite)) as Sprite; spBtn[0, 1] = Resources.Load("Images/ShopUI/Img_BTN_Shop2", typeof(Sprite)) as Sprite;
        spBtn[1, 0] = Resources.Load("Images/ShopUI/Img_BTN_Shop3", typeof(Sprite)) as Sprite; spBtn[1, 1] = Resources.Load("Images/ShopUI/Img_BTN_Shop4", typeof(Sprite)) as Sprite;
        spBtn[2, 0] = Resources.Load("Images/ShopUI/Img_BTN_Shop5", typeof(Sprite)) as Sprite; spBtn[2, 1] = Resources.Load("Images/ShopUI/Img_BTN_Shop6", typeof(Sprite)) as Sprite;
        spBtn[3, 0] = Resources.Load("Images/ShopUI/Img_BTN_Shop7", typeof(Sprite)) as Sprite; spBtn[3, 1] = Resources.Load("Images/ShopUI/Img_BTN_Shop8", typeof(Sprite)) as Sprite;
        spBtn[4, 0] = Resources.Load("Images/ShopUI/Img_BTN_Shop9", typeof(Sprite)) as Sprite; spBtn[4, 1] = Resources.Load("Images/ShopUI/Img_BTN_Shop10", typeof(Sprite)) as Sprite;
        spBtn[5, 0] = Resources.Load("Images/ShopUI/Img_BTN_Shop11", typeof(Sprite)) as Sprite; spBtn[5, 1] = Resources.Load("Images/ShopUI/Img_BTN_Shop12", typeof(Sprite)) as Sprite;
        spMoneyType[0] = Resources.Load("Images/ShopUI/Img_BG_BuyType0", typeof(Sprite)) as Sprite; spMoneyType[1] = Resources.Load("Images/ShopUI/Img_BG_BuyType1", typeof(Sprite)) as Sprite;
        spMoneyType[2] = Resources.Load("Images/ShopUI/Img_BG_BuyType2", typeof(Sprite)) as Sprite; spMoneyType[3] = Resources.Load("Images/ShopUI/Img_BG_BuyType3", typeof(Sprite)) as Sprite;
		// FindChild returns null for a name that is not in the hierarchy, and the following
		// .gameObject or GetComponent call then throws. These path strings must match the scene
		// exactly.
		ScrollList = ShopMenuUI.transform.FindChild("ScrollList").gameObject;
		ShopList[0] = ScrollList.transform.FindChild("List_RandomPull").gameObject;ShopList[1] = ScrollList.transform.FindChild("List_RedFlags").gameObject;
        ShopList[2] = ScrollList.transform.FindChild("List_GoldSale").gameObject;ShopList[3] = ScrollList.transform.FindChild("List_CashSale").gameObject;
        ShopList[4] = ScrollList.transform.FindChild("List_Free").gameObject;ShopList[5] = ScrollList.transform.FindChild("List_Package").gameObject;
        ScrollRect = ScrollList.GetComponent<ScrollRect>();
        imgBtn[0] = ShopMenuUI.transform.FindChild("btn_Tap_RandomPull").GetComponent<Image>();imgBtn[1] = ShopMenuUI.transform.FindChild("btn_Tap_RedFlags").GetComponent<Image>();
        imgBtn[2] = ShopMenuUI.transform.FindChild("btn_Tap_GoldSale").GetComponent<Image>();imgBtn[3] = ShopMenuUI.transform.FindChild("btn_Tap_CashSale").GetComponent<Image>();
        imgBtn[4] = ShopMenuUI.transform.FindChild("btn_Tap_Free").GetComponent<Image>();imgBtn[5] = ShopMenuUI.transform.FindChild("btn_Tap_Package").GetComponent<Image>();
        btn[0] = ShopMenuUI.transform.FindChild("btn_Tap_RandomPull").GetComponent<Button>();btn[1] = ShopMenuUI.transform.FindChild("btn_Tap_RedFlags").GetComponent<Button>();
        btn[2] = ShopMenuUI.transform.FindChild("btn_Tap_GoldSale").GetComponent<Button>();btn[3] = ShopMenuUI.transform.FindChild("btn_Tap_CashSale").GetComponent<Button>();
        btn[4] = ShopMenuUI.transform.FindChild("btn_Tap_Free").GetComponent<Button>();btn[5] = ShopMenuUI.transform.FindChild("btn_Tap_Package").GetComponent<Button>();
        btn[6] = ShopMenuUI.transform.FindChild("CoolingOff/CoolingOffGroup/tx_CoolingOffBrief/btn_CoolingOff").GetComponent<Button>();
        // Each lambda captures a constant tab id, so every button passes its own id to
        // EventShopMenuButton.
        btn[0].onClick.AddListener(() => EventShopMenuButton(btn_Tap_RandomPull)); btn[1].onClick.AddListener(() => EventShopMenuButton(btn_Tap_RedFlags));
        btn[2].onClick.AddListener(() => EventShopMenuButton(btn_Tap_GoldSale)); btn[3].onClick.AddListener(() => EventShopMenuButton(btn_Tap_CashSale));
        btn[4].onClick.AddListener(() => EventShopMenuButton(btn_Tap_Free)); btn[5].onClick.AddListener(() => EventShopMenuButton(btn_Tap_Package));
        btn[6].onClick.AddListener(() => EventShopMenuButton(btn_CoolingOff));
	}
    public void SetShopData()
    {
        // These arrays run parallel to the ScGData shop arrays, so index i refers to the same item
        // in every one of them.
        objItem = new GameObject[ScGData.gData.nAllShopItemCount]; btn_Buy = new Button[ScGData.gData.nAllShopItemCount]; btn_Watch = new Button[ScGData.gData.nAllShopItemCount];                      
        for(int i=0; i < ScGData.gData.nAllShopItemCount; i++)
        {
            objItem[i] = Instantiate(pfShopItem);
            btn_Buy[i] = objItem[i].transform.FindChild("btn_Buy").GetComponent<Button>(); btn_Watch[i] = objItem[i].transform.FindChild("btn_Watch").GetComponent<Button>();
            // Item types 0–5 pick the target list and bump that list's count. Any other type
            // leaves the row unparented and uncounted.
            switch(ScGData.gData.nShopItemType[i])
            {
                case 0: objItem[i].transform.SetParent(ShopList[0].transform); objItem[i].transform.localPosition = Vector3.zero; nItemCountGambling += 1; break;
                case 1: objItem[i].transform.SetParent(ShopList[1].transform); objItem[i].transform.localPosition = Vector3.zero; nItemCountRedFlags += 1; break;
                case 2: objItem[i].transform.SetParent(ShopList[2].transform); objItem[i].transform.localPosition = Vector3.zero; nItemCountGold += 1;  break;
                case 3: objItem[i].transform.SetParent(ShopList[3].transform); objItem[i].transform.localPosition = Vector3.zero; nItemCountShard += 1;  break;
                case 4: objItem[i].transform.SetParent(ShopList[4].transform); objItem[i].transform.localPosition = Vector3.zero; nItemCountFree += 1;  break;
                case 5: objItem[i].transform.SetParent(ShopList[5].transform); objItem[i].transform.localPosition = Vector3.zero; nItemCountPackage += 1;  break;
            }
            // SetParent keeps the world transform by default, which can change local scale under a
            // scaled canvas. Scale is reset here so every row keeps its prefab size.
            objItem[i].transform.localScale = Vector3.one;
        }
    }
    public void SetItem()
    {
        string strText = string.Empty; 
        for(int i=0; i < ScGData.gData.nAllShopItemCount; i++)
        {
            // Rows are renamed by index, for example "ii12". The sprite key is "I" plus the image
            // number, so image 7 reads sp_UI["I7"].
            objItem[i].name = "ii" + i; objItem[i].transform.FindChild("tx_ItemName").GetComponent<Text>().text = ScGData.gData.strShopItemName[i];
            objItem[i].transform.FindChild("tx_ItemContent").GetComponent<Text>().text = ScGData.gData.strShopItemContents[i];
            objItem[i].transform.FindChild("img_ItemImg").GetComponent<Image>().sprite = ScGData.gData.sp_UI["I" + ScGData.gData.nShopItemImgNum[i]];
            objItem[i].transform.FindChild("img_ItemImg").GetComponent<Image>().SetNativeSize();
            // Product 106 gets Img_BG_Highlight0 and product 108 gets Img_BG_Highlight1. All other
            // rows leave img_Highlight as the prefab set it.
            if(ScGData.gData.nProductId[i] == 106 || ScGData.gData.nProductId[i] == 108)
            {
                Sprite spHighlight;
                if(ScGData.gData.nProductId[i] == 106){ spHighlight = Resources.Load("Images/ShopUI/Img_BG_Highlight0", typeof(Sprite)) as Sprite;}
                else { spHighlight = Resources.Load("Images/ShopUI/Img_BG_Highlight1", typeof(Sprite)) as Sprite;}
                objItem[i].transform.FindChild("img_Highlight").GetComponent<Image>().sprite = spHighlight;
                objItem[i].transform.FindChild("img_Highlight").GetComponent<Image>().SetNativeSize();
                objItem[i].transform.FindChild("img_Highlight").gameObject.SetActive(true);
            }
            // For type-3 rows, img_Double shows when nPayingUser is below 1, and the content text
            // is padded with trailing spaces. Otherwise the badge is hidden.
            if(ScGData.gData.nShopItemType[i] == 3)
            {
                if(ScUserData.gUserData.nPayingUser < 1)
                {
                    objItem[i].transform.FindChild("img_Double").gameObject.SetActive(true);
                    objItem[i].transform.FindChild("tx_ItemContent").GetComponent<Text>().text += "              ";
                }
                else
                {
                    objItem[i].transform.FindChild("img_Double").gameObject.SetActive(false);
                }
            }
            // Money types 4 and above swap the buy button for the watch button. strText is
            // declared outside the loop, so a type above 5 would reuse the label from an earlier
            // row.
            if(ScGData.gData.nShopItemMoneyType[i] >= 4)
            {
                btn_Buy[i].gameObject.SetActive(false); btn_Watch[i].gameObject.SetActive(true);
                switch (ScGData.gData.nShopItemMoneyType[i])
                {
                    case 4:
                        strText = ScLoadLanguage.gLoadLanguage.getString("tx_WatchAd");
                        objItem[i].transform.FindChild("img_Ad").gameObject.SetActive(true);
                        // Ad slots 0, 1 and 2 belong to products 107, 307 and 210. The slot number
                        // is the same index SetAdTimer uses into strAdTime.
                        if (ScGData.gData.nProductId[i] == 107) { nAdIndex[0] = i; }
                        else if (ScGData.gData.nProductId[i] == 307) { nAdIndex[1] = i; }
                        else if (ScGData.gData.nProductId[i] == 210) { nAdIndex[2] = i; }
                        break;
                    case 5:
                        strText = ScLoadLanguage.gLoadLanguage.getString("tx_FreePick");
                        // Free-pick slots 0 and 1 belong to products 413 and 512, matching the
                        // strFreePickTime order used by SetFreePickTimer.
                        if (ScGData.gData.nProductId[i] == 413) { nFreePickIndex[0] = i; }
                        else if (ScGData.gData.nProductId[i] == 512) { nFreePickIndex[1] = i; }
                        break;
                }
                btn_Watch[i].transform.FindChild("tx_WatchAd").GetComponent<Text>().text = strText;
            }
            else
            {
                // Type-3 prices are padded to at least three digits, and a point goes before the
                // last two. So 1099 gives "10.99", 99 gives "099" and then "0.99", and 5 gives
                // "0.05". Other types use "#,#0", so 12000 gives "12,000" with the culture's group
                // separator.
                if(ScGData.gData.nShopItemMoneyType[i] == 3)
                {
                    string strMoneyPrice = ScGData.gData.nShopItemPrice[i].ToString("000");
                    btn_Buy[i].transform.FindChild("tx_ItemPrice").GetComponent<Text>().text = strMoneyPrice.Insert(strMoneyPrice.Length - 2, ".");                                  
                }
                else{btn_Buy[i].transform.FindChild("tx_ItemPrice").GetComponent<Text>().text = ScGData.gData.nShopItemPrice[i].ToString("#,#0");}
                // The money type picks its icon directly from spMoneyType, which has only four
                // entries, so this branch depends on the type being 0–3.
                btn_Buy[i].transform.FindChild("img_Type").GetComponent<Image>().sprite = spMoneyType[ScGData.gData.nShopItemMoneyType[i]];
                btn_Buy[i].transform.FindChild("img_Type").GetComponent<Image>().SetNativeSize();
            }
            // A for loop's variable is shared across iterations, so without the nNum copy every
            // listener would see the final i. Both buttons get listeners even though only one is
            // visible.
            int nNum = i; btn_Buy[i].onClick.AddListener(() => BuyHaveGoldSub(nNum)); btn_Watch[i].onClick.AddListener(() => EventWatchAd(nNum));
            // Products 411, 412 and 511 get an orange name colour (RGB 220, 127, 24) instead of
            // the prefab's colour.
            if(ScGData.gData.nProductId[i] == 411 || ScGData.gData.nProductId[i] == 412 || ScGData.gData.nProductId[i] == 511){ objItem[i].transform.FindChild("tx_ItemName").GetComponent<Text>().color = new Color(220f / 255f, 127f / 255f, 24f / 255f); }
        }
    }
    /// <summary>
    /// Sends the request for the selected ad product under call code 6400, then shows the ad-buy
    /// loading popup while ScNetMgr sends.
    /// </summary>
    public void ResultWatchAd()
    {
        // The request is a string of fields joined by "=". It starts with a saved client value,
        // then three zeros, the user sequence and id, a zero and the product id, and ends with
        // "=".
        ScNetMgr.guNetMgr.SetNetCallData(ScClientSaveData.gSaveData.nClientSaveData[2, 13] + "=0=0=0=" + ScGData.gData.strUserSeq + "=" + ScGData.gData.strUserID + "=0=" + ScGData.gData.nProductId[nNowSelectItemIndex] + "=", true, 6400);
        ScNetMgr.guNetMgr.StartCoroutine("NetSendData");
        StartCoroutine(ScPopUpMenu.gPopUpMenu.SetAdBuyLoading());
    }
    /// <summary>
    /// Forwards the store purchase details under call code 6300: order id, shop product id, store
    /// product id, purchase time and token. Unlike the other sends here, it passes false as the
    /// second argument.
    /// </summary>
    public void ResultCashBuy(string strOrderId,string strProductId,double dPurchaseTime,string strToken)
    {
        ScNetMgr.guNetMgr.SetNetCallData(ScClientSaveData.gSaveData.nClientSaveData[2, 13] + "=0=0=0=" + ScGData.gData.strUserSeq +"="+ ScGData.gData.strUserID +"=0="+ strOrderId +"="+ ScGData.gData.nProductId[nNowSelectItemIndex] +"="+ strProductId  + "=" + dPurchaseTime  + "=" + strToken  + "=", false, 6300);
        ScNetMgr.guNetMgr.StartCoroutine("NetSendData");
        StartCoroutine(ScPopUpMenu.gPopUpMenu.SetCashBuyLoading());
    }
    public void ResultShopBuy()
    {
        // The product id's hundreds digit picks the path. For example, 412 / 100 = 4 goes to the
        // unit purchase, 5xx goes to the item purchase, and every other id is sent straight away.
        // int.Parse throws if strShopItemNumber is not an integer.
        switch (ScGData.gData.nProductId[nNowSelectItemIndex] / 100)
        {
            case 4:ResultShopBuyUnitSub(int.Parse(ScGData.gData.strShopItemNumber[nNowSelectItemIndex])); break;
            case 5: ResultShopBuyItemSub(int.Parse(ScGData.gData.strShopItemNumber[nNowSelectItemIndex])); break;
            default:
                ScNetMgr.guNetMgr.SetNetCallData(ScClientSaveData.gSaveData.nClientSaveData[2, 13] + "=0=0=0=" + ScGData.gData.strUserSeq + "=" + ScGData.gData.strUserID + "=" + ScGData.gData.nProductId[nNowSelectItemIndex] + "=", true, 6200);
                ScNetMgr.guNetMgr.StartCoroutine("NetSendData");
                StartCoroutine(ScTutorial.gTutorial.WaitNextTutorialStep(2, 47));
                StartCoroutine(ScPopUpMenu.gPopUpMenu.SetShopBuyLoading()); StartCoroutine(ScUserData.gUserData.CheckAlram());
                break;
        }
    }
    /// <summary>
    /// Checks that current units plus the bought count stay within nMaxUnit[nUnitMax]. With 48
    /// units, 10 bought and a limit of 50, 58 is over the limit, so only a message shows and
    /// nothing is sent. Reaching exactly the limit is allowed.
    /// </summary>
    public void ResultShopBuyUnitSub(int Num)
    {
        int nResultAfterBuyUnitNum = ScUserData.gUserData.nNowAllUnitNum + Num;
        if (nResultAfterBuyUnitNum > ScGData.gData.nMaxUnit[ScUserData.gUserData.nUnitMax]) {ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message"), ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_ShopOverUnit"), 0);}
        else
        {
            ScNetMgr.guNetMgr.SetNetCallData(ScClientSaveData.gSaveData.nClientSaveData[2, 13] + "=0=0=0=" + ScGData.gData.strUserSeq + "=" + ScGData.gData.strUserID + "=" + ScGData.gData.nProductId[nNowSelectItemIndex] + "=", true, 6200);
            ScNetMgr.guNetMgr.StartCoroutine("NetSendData");
            // After the request is queued, the main menu state is set to 100 and the result
            // animation, card, count, alarm and money updates start. SetFreePickTime waits for the
            // server reply on its own.
            ScMainMenu.gMainMenu.nMainMenuState = 100; StartCoroutine(ScTutorial.gTutorial.WaitNextTutorialStep(2, 66)); StartCoroutine(SetFreePickTime()); StartCoroutine(ScDirection.gDirection.PlayShopUnitGachaResult(ScGData.gData.nShopItemID[nNowSelectItemIndex], Num));
            StartCoroutine(ScUserData.gUserData.AddUserHaveCard()); ScUnitMenu.gUnitMenu.SetUnitCount(); StartCoroutine(ScUserData.gUserData.CheckAlram()); StartCoroutine(ScTopMenu.gTopMenu.SetTopMoney());
        }
    }

    public void ResultShopBuyItemSub(int Num)
    {
        // Same capacity rule as the unit purchase, using nNowAllItemNum against
        // nMaxItem[nItemMax]. Going over the limit shows the over-item message and sends nothing.
        int nResultAfterBuyItemNum = ScUserData.gUserData.nNowAllItemNum + Num;
        if (nResultAfterBuyItemNum > ScGData.gData.nMaxItem[ScUserData.gUserData.nItemMax]) {ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message"), ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_ShopOverItem"), 0);}
        else
        {
            ScNetMgr.guNetMgr.SetNetCallData(ScClientSaveData.gSaveData.nClientSaveData[2, 13] + "=0=0=0=" + ScGData.gData.strUserSeq + "=" + ScGData.gData.strUserID + "=" + ScGData.gData.nProductId[nNowSelectItemIndex] + "=", true, 6200);
            ScNetMgr.guNetMgr.StartCoroutine("NetSendData");
            StartCoroutine(ScTutorial.gTutorial.WaitNextTutorialStep(2, 74)); StartCoroutine(SetFreePickTime()); StartCoroutine(ScPopUpMenu.gPopUpMenu.SetShopBuyLoading());StartCoroutine(ScUserData.gUserData.AddItem());StartCoroutine(ScUserData.gUserData.CheckAlram());
        }
    }
    private IEnumerator SetFreePickTime()
    {
        // Polls once per frame until ScNetMgr reports the reply is complete, so the result fields
        // below come from this purchase's response.
        while(!ScNetMgr.guNetMgr.GetIsServerComplete()) { yield return null;}
        // Result field 0 is skipped. Fields 1 onward are copied into strFreePickTime in slot
        // order, and the timers and Free-tab mark are then refreshed from the new times.
        for(int i=0; i < ScUserData.gUserData.strFreePickTime.Length;i++){ScUserData.gUserData.strFreePickTime[i] = ScNetMgr.guNetMgr.GetNetResultHanStr()[i + 1];}
        SetFreePickTimer(); SetNewMark();
    }
    private void BuyHaveGoldSub(int n)
    {
        ScSound.guSound.PlayButtonSound(); nNowSelectItemIndex = n;
        // Money types 0, 1 and 2 check the price against nShard, nGold and nMedal. A short balance
        // shows a not-enough message, and otherwise the confirm popup opens. For type 3, details
        // "0" goes straight to the store purchase and anything else opens the confirm popup. Types
        // 4 and above do nothing here.
        if (ScGData.gData.nShopItemMoneyType[n] == 0){if (ScUserData.gUserData.nShard < ScGData.gData.nShopItemPrice[n]) { ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message"), ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_NotEnoughShard"),0); } else { ScPopUpMenu.gPopUpMenu.SetShopBuyPopUp(nNowSelectItemIndex); }}
        else if (ScGData.gData.nShopItemMoneyType[n] == 1) {if (ScUserData.gUserData.nGold < ScGData.gData.nShopItemPrice[n]) { ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message"), ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_NotEnoughGold"),0); } else { ScPopUpMenu.gPopUpMenu.SetShopBuyPopUp(nNowSelectItemIndex); }}
        else if (ScGData.gData.nShopItemMoneyType[n] == 2) {if (ScUserData.gUserData.nMedal < ScGData.gData.nShopItemPrice[n]) { ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message"), ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_NotEnoughMedal"),0); } else { ScPopUpMenu.gPopUpMenu.SetShopBuyPopUp(nNowSelectItemIndex); }}
        else if (ScGData.gData.nShopItemMoneyType[n] == 3) { if (ScGData.gData.strShopItemContentsDetails[n] == "0") { SetInAppBilling(); } else { ScPopUpMenu.gPopUpMenu.SetShopBuyPopUp(nNowSelectItemIndex); } }
    }
    public void SetInAppBilling()
    {
        // Maps shop product ids to store product strings. An id not listed here starts no store
        // purchase.
        switch(ScGData.gData.nProductId[nNowSelectItemIndex])
        {
            case 108: ScIAPManager.gIAPMAnager.BuyProductID("shard00"); break;
            case 106: ScIAPManager.gIAPMAnager.BuyProductID("shard01"); break;
            case 105: ScIAPManager.gIAPMAnager.BuyProductID("shard02"); break;
            case 104: ScIAPManager.gIAPMAnager.BuyProductID("shard03"); break;
            case 103: ScIAPManager.gIAPMAnager.BuyProductID("shard04"); break;
            case 102: ScIAPManager.gIAPMAnager.BuyProductID("shard05"); break;
            case 101: ScIAPManager.gIAPMAnager.BuyProductID("shard06"); break;
            case 601: ScIAPManager.gIAPMAnager.BuyProductID("package01"); break;
            case 602: ScIAPManager.gIAPMAnager.BuyProductID("package02"); break;
            case 603: ScIAPManager.gIAPMAnager.BuyProductID("package03"); break;
            case 604: ScIAPManager.gIAPMAnager.BuyProductID("package04"); break;
            case 605: ScIAPManager.gIAPMAnager.BuyProductID("package05"); break;
            case 606: ScIAPManager.gIAPMAnager.BuyProductID("package06"); break;
        }
    }
    /// <summary>
    /// Only records the selection and opens the confirm popup. The ad request itself is sent later
    /// by ResultWatchAd.
    /// </summary>
    private void EventWatchAd(int n) { ScSound.guSound.PlayButtonSound(); nNowSelectItemIndex = n; ScPopUpMenu.gPopUpMenu.SetShopBuyPopUp(nNowSelectItemIndex); }
    public void EventShopMenuButton(int n)
    {
        ScSound.guSound.PlayButtonSound();
        // While nTutorial is below 3, a tab click at tutorial step 39 or 58 advances the tutorial
        // and shifts that list 2000 units left.
        if (ScUserData.gUserData.nTutorial < 3){ if (ScTutorial.gTutorial.GetTutorialStep() == 39 || ScTutorial.gTutorial.GetTutorialStep() == 58){ScTutorial.gTutorial.NextTutorialStep(); ShopList[n].transform.localPosition += new Vector3(-2000, 0, 0); }}
        switch (n)
        {
            case btn_Tap_RandomPull: case btn_Tap_RedFlags: case btn_Tap_GoldSale: case btn_Tap_CashSale: case btn_Tap_Free: case btn_Tap_Package: SetShopUI(n); break;
            case btn_CoolingOff: ScPopUpMenu.gPopUpMenu.SetCoolingOffPopUp(); break;
        }
    }
    public void SetShopUI(int n)
    {
        // Every list is hidden and every tab reset to its idle sprite first, so exactly one list
        // is active and highlighted afterwards. n must be 0–5.
        for (int i = 0; i < ShopList.Length; i++){ShopList[i].SetActive(false); imgBtn[i].sprite = spBtn[i, 0];}
        // The chosen list becomes the ScrollRect content so scrolling moves it rather than a
        // hidden list.
        ScrollRect.content = ShopList[n].GetComponent<RectTransform>(); ShopList[n].SetActive(true); imgBtn[n].sprite = spBtn[n, 1];
    }
    public void SetNewMark()
    {
        // The Free tab's mark shows when any of ad slots 0–2 or free-pick slots 0–1 has no
        // countdown running. So strAdTime needs at least three entries and strFreePickTime at
        // least two.
        if (!isAdTimerOn[0] || !isAdTimerOn[1] || !isAdTimerOn[2] || !isFreePickTimerOn[0] || !isFreePickTimerOn[1]) { btn[btn_Tap_Free].gameObject.transform.FindChild("img_FreeNew").gameObject.SetActive(true); }
        else{ btn[btn_Tap_Free].gameObject.transform.FindChild("img_FreeNew").gameObject.SetActive(false);}
    }
    public void SetAdTimer()
    {
        for (int i = 0; i < ScUserData.gUserData.strAdTime.Length; i++)
        {
            // A slot starts a countdown only when its stored time is not earlier than now and no
            // coroutine already runs for it. A past time leaves the slot usable. DateTime.Parse
            // throws on a string it cannot read.
            if ((System.DateTime.Parse(ScUserData.gUserData.strAdTime[i]) - ScUserData.gUserData.GetTimeNow()).TotalSeconds >= 0 && !isAdTimerOn[i]){ isAdTimerOn[i] = true; StartCoroutine(ProcAdTimer(i, (System.DateTime.Parse(ScUserData.gUserData.strAdTime[i]) - ScUserData.gUserData.GetTimeNow()).TotalSeconds, btn_Watch[nAdIndex[i]], btn_Watch[nAdIndex[i]].transform.FindChild("tx_WatchAd").gameObject, btn_Watch[nAdIndex[i]].transform.FindChild("tx_Timer").gameObject)); }
            
        }
    }
    public void SetFreePickTimer()
    {
        for (int i = 0; i < ScUserData.gUserData.strFreePickTime.Length; i++)
        {
            // Same rule as the ad timers, applied to the free-pick times and rows mapped through
            // nFreePickIndex.
            if ((System.DateTime.Parse(ScUserData.gUserData.strFreePickTime[i]) - ScUserData.gUserData.GetTimeNow()).TotalSeconds >= 0 && !isFreePickTimerOn[i]){ isFreePickTimerOn[i] = true; StartCoroutine(ProcFreePickTimer(i, (System.DateTime.Parse(ScUserData.gUserData.strFreePickTime[i]) - ScUserData.gUserData.GetTimeNow()).TotalSeconds, btn_Watch[nFreePickIndex[i]], btn_Watch[nFreePickIndex[i]].transform.FindChild("tx_WatchAd").gameObject, btn_Watch[nFreePickIndex[i]].transform.FindChild("tx_Timer").gameObject)); }
        }
    }
    public IEnumerator ProcAdTimer(int n, double dTotalSeconds, Button btnWatch, GameObject objWatchAd, GameObject objTimer)
    {
        // The button is locked and its label swapped for the timer text until the countdown ends.
        // The fractional part of dTotalSeconds is dropped by the int cast.
        btnWatch.interactable = false; objWatchAd.SetActive(false); objTimer.SetActive(true);
        Text txTimer = objTimer.GetComponent<Text>(); int nHour = 0, nMinute = 0, nSecond = 0; nAdTimerSeconds[n] = (int)dTotalSeconds;
        while (nAdTimerSeconds[n] > 0)
        {
            // Splits the remaining seconds into hours, minutes and seconds. 3725 shows "1 hour 2
            // minute" with seconds hidden, 125 shows "2 minute 5 second", and 42 shows "42
            // second".
            nHour = nAdTimerSeconds[n] / 3600; nMinute = (nAdTimerSeconds[n] - (nHour * 3600)) / 60; nSecond = nAdTimerSeconds[n] - (nHour * 3600) - (nMinute * 60);
            if (nHour > 0){ txTimer.text = nHour + " " + ScLoadLanguage.gLoadLanguage.getString("tx_Time_Hour2") + " " + nMinute + " " + ScLoadLanguage.gLoadLanguage.getString("tx_Time_Minute"); }
            else if (nMinute > 0){ txTimer.text = nMinute + " " + ScLoadLanguage.gLoadLanguage.getString("tx_Time_Minute") + " " + nSecond + " " + ScLoadLanguage.gLoadLanguage.getString("tx_Time_Second"); }
            else{ txTimer.text = nSecond + " " + ScLoadLanguage.gLoadLanguage.getString("tx_Time_Second"); }
            // WaitForSeconds uses scaled time, and the coroutine stops if this object is disabled,
            // so the count can drift from the stored end time.
            yield return new WaitForSeconds(1); nAdTimerSeconds[n] -= 1;
        }
        // Clearing the flag lets SetAdTimer start this slot again. The Free tab and town marks are
        // then shown because a reward is available.
        isAdTimerOn[n] = false;
        btnWatch.interactable = true; objWatchAd.SetActive(true); objTimer.SetActive(false);
        btn[btn_Tap_Free].gameObject.transform.FindChild("img_FreeNew").gameObject.SetActive(true);
        ScTown.gTown.objNewMark[3].SetActive(true); ScTown.gTown.objFreeReward.SetActive(true);
    }
    public IEnumerator ProcFreePickTimer(int n, double dTotalSeconds, Button btnWatch, GameObject objWatchAd, GameObject objTimer)
    {
        // Same countdown as ProcAdTimer, but it keeps its state in the free-pick arrays and flags.
        btnWatch.interactable = false; objWatchAd.SetActive(false); objTimer.SetActive(true);
        Text txTimer = objTimer.GetComponent<Text>(); int nHour = 0, nMinute = 0, nSecond = 0; nFreePickSeconds[n] = (int)dTotalSeconds;
        while (nFreePickSeconds[n] > 0)
        {
            nHour = nFreePickSeconds[n] / 3600; nMinute = (nFreePickSeconds[n] - (nHour * 3600)) / 60; nSecond = nFreePickSeconds[n] - (nHour * 3600) - (nMinute * 60);
            if (nHour > 0){ txTimer.text = nHour + " " + ScLoadLanguage.gLoadLanguage.getString("tx_Time_Hour2") + " " + nMinute + " " + ScLoadLanguage.gLoadLanguage.getString("tx_Time_Minute"); }
            else if (nMinute > 0){ txTimer.text = nMinute + " " + ScLoadLanguage.gLoadLanguage.getString("tx_Time_Minute") + " " + nSecond + " " + ScLoadLanguage.gLoadLanguage.getString("tx_Time_Second"); }
            else{ txTimer.text = nSecond + " " + ScLoadLanguage.gLoadLanguage.getString("tx_Time_Second"); }
            yield return new WaitForSeconds(1); nFreePickSeconds[n] -= 1;
        }
        // Clearing the flag lets SetFreePickTimer restart this slot after the next server update.
        // The same new marks are then shown.
        isFreePickTimerOn[n] = false; 
        btnWatch.interactable = true; objWatchAd.SetActive(true); objTimer.SetActive(false);
        btn[btn_Tap_Free].gameObject.transform.FindChild("img_FreeNew").gameObject.SetActive(true); ScTown.gTown.objNewMark[3].SetActive(true); ScTown.gTown.objFreeReward.SetActive(true);
    }
}

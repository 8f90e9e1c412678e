/*
 * Runs the item power-up screen, where up to five material items are fed into one base item, which
 * is either an inventory entry or a piece of gear equipped on a character. SetItemPowerUp loads
 * the base item's level, experience and stats into the panels and resets the selection. Two gauge
 * coroutines animate the experience bar up or down as materials change, and they take turns
 * through the isTemp flag. EventItemPowerUpButton sends the chosen material sequence numbers to
 * the server and, once it answers, removes the materials and applies the new level locally.
 * ResultItempPromotion sends a separate refine request and replaces the item with the one the
 * server returns.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ScItemPowerUp : MonoBehaviour
{
    public GameObject ItemPowerUpUI, objBaseItem;
    /// <summary>
    /// Both arrays hold exactly five entries, one per material slot; the slot object is hidden
    /// whenever its slot is empty.
    /// </summary>
    public GameObject[] objTargetItem, objItemSlot;
    public GameObject objPowerUpEff;

    public Image imgGaege;

    public Button[] btn;
    /// <summary>
    /// Indices 0 to 4 are the five material slots, and index 5 or 6 picks the inventory or
    /// equipment confirm button; SetItemResult takes 5 or 6 as its mode.
    /// </summary>
    const int btn_Item1 = 0, btn_Item2 = 1, btn_Item3 = 2, btn_Item4 = 3, btn_Item5 = 4, btn_ItemPowerUp = 5, btn_EquipPowerUp = 6;

    public int NowExp;
    /// <summary>
    /// The gauge coroutines step NowGaugeNum, the level the bar currently shows, one level at a
    /// time towards NextPowerUpNum. SetItemPowerUp sets both to the base item's level.
    /// </summary>
    public int NowGaugeNum, NextPowerUpNum;
    /// <summary>
    /// For each slot, nPowerUpTargetIndex holds the material's index in the item list, or -1 when
    /// empty. nSelectSeq holds that item's sequence number for the server request, or 0 when empty.
    /// </summary>
    public int[] nPowerUpTargetIndex, nSelectSeq;
    public float temp;
    public int nGaegeNum;
    public bool isProcGaege;
    /// <summary>
    /// Counts the consumed materials that sat before the base item in the inventory list, so the
    /// base index can be shifted after the removals.
    /// </summary>
    public int nUseItemNum;
    /// <summary>
    /// Set in Start; other scripts and this class's own coroutine calls reach the single instance
    /// through it.
    /// </summary>
    public static ScItemPowerUp gItemPowerUp;

    GameObject objBaseItemInfo, objNextItemInfo;
    int nItemIndex, nItemPowerUp;
    int nBaseNum, nUnitNum;
    int[] nPowerUpStat;
    int nBaseGrade;
    Text txItemEXP;

    string strTemp;
    /// <summary>
    /// Lock shared by both gauge coroutines: each one waits while it is true and clears it when
    /// done, so only one animation moves the bar at a time.
    /// </summary>
    bool isTemp = false;

    /// <summary>
    /// Caches every UI reference by hierarchy path, so the paths used here must match the scene.
    /// Each of the five slots starts empty with a target index of -1.
    /// </summary>
    void Start()
    {
        gItemPowerUp = this;

        btn = new Button[7];
        objItemSlot = new GameObject[5];
        objTargetItem = new GameObject[5];
        nSelectSeq = new int[5];
        nPowerUpTargetIndex = new int[5];
        nPowerUpStat = new int[2];

        ItemPowerUpUI = GameObject.Find("Canvas Mgr/ItemPowerUpMenu/ItemPowerUpMenu UI");
        objBaseItem = ItemPowerUpUI.transform.FindChild("BaseItem/pfItemIcon/EquipItem").gameObject;
        objPowerUpEff = ItemPowerUpUI.transform.FindChild("ItemPowerUpEff").gameObject;
        imgGaege = (ItemPowerUpUI.transform.FindChild("ItemInfo/img_BG_Guage3").GetComponent<Image>());
        objBaseItemInfo = ItemPowerUpUI.transform.FindChild("ItemInfo/img_ItemNowInfo").gameObject;
        objNextItemInfo = ItemPowerUpUI.transform.FindChild("ItemInfo/img_ItemNextInfo").gameObject;
        txItemEXP = ItemPowerUpUI.transform.FindChild("ItemInfo/tx_TotalPer").GetComponent<Text>();

        for (int i = 0; i < 5; i++)
        {
            objItemSlot[i] = ItemPowerUpUI.transform.FindChild("Item" + (i + 1)).gameObject;
            objTargetItem[i] = objItemSlot[i].transform.FindChild("EquipItem").gameObject;
            nPowerUpTargetIndex[i] = -1;
        }

        btn[btn_Item1] = ItemPowerUpUI.transform.FindChild("Item1/EquipItem").GetComponent<Button>();
        btn[btn_Item2] = ItemPowerUpUI.transform.FindChild("Item2/EquipItem").GetComponent<Button>();
        btn[btn_Item3] = ItemPowerUpUI.transform.FindChild("Item3/EquipItem").GetComponent<Button>();
        btn[btn_Item4] = ItemPowerUpUI.transform.FindChild("Item4/EquipItem").GetComponent<Button>();
        btn[btn_Item5] = ItemPowerUpUI.transform.FindChild("Item5/EquipItem").GetComponent<Button>();

        btn[btn_ItemPowerUp] = ItemPowerUpUI.transform.FindChild("btn_ItemPowerUp").GetComponent<Button>();
        btn[btn_EquipPowerUp] = ItemPowerUpUI.transform.FindChild("btn_EquipPowerUp").GetComponent<Button>();

        // The button indices are constants, so each listener always passes its own slot number.
        btn[btn_Item1].onClick.AddListener(() => { EventItemButton(btn_Item1); });
        btn[btn_Item2].onClick.AddListener(() => { EventItemButton(btn_Item2); });
        btn[btn_Item3].onClick.AddListener(() => { EventItemButton(btn_Item3); });
        btn[btn_Item4].onClick.AddListener(() => { EventItemButton(btn_Item4); });
        btn[btn_Item5].onClick.AddListener(() => { EventItemButton(btn_Item5); });

        btn[btn_ItemPowerUp].onClick.AddListener(() => { EventItemPowerUpButton(btn_ItemPowerUp); });
        btn[btn_EquipPowerUp].onClick.AddListener(() => { EventItemPowerUpButton(btn_EquipPowerUp); });

        strTemp = "";

        // The effect stays hidden until SetItemResult turns it on after a successful server reply.
        objPowerUpEff.SetActive(false);
    }

    /// <summary>
    /// Rebuilds the whole screen for the currently chosen base item and clears any material
    /// selection. It also runs again midway through SetItemResult's effect, so the screen shows the
    /// updated level.
    /// </summary>
    public void SetItemPowerUp()
    {
        for (int i = 0; i < 5; i++)
        {
            objItemSlot[i].SetActive(false);
        }

        // In equipment mode the base item is addressed by equip slot and character as [nBaseNum,
        // nUnitNum]; otherwise it is addressed by its inventory index nNowBtnIndex.
        if (ScEquipMenu.gEquipMenu.isEquipPowerUp)
        {
            nBaseNum = ScEquipMenu.gEquipMenu.nBaseNum; nUnitNum = ScGData.gData.nCharaDetailNum;
            nItemIndex = ScUserData.gUserData.nEquipArrNum[nBaseNum, nUnitNum];
            nBaseGrade = ScGData.gData.nItemGrade[nItemIndex];

            nItemPowerUp = ScUserData.gUserData.nEquipPowerUp[nBaseNum, nUnitNum];
            // ScItemList keeps its own copy of the level and stored experience; EventItemButton
            // reads nPowerUpExp from it to compute gauge targets.
            ScItemList.gItemList.nPowerUp = ScUserData.gUserData.nEquipPowerUp[nBaseNum, ScGData.gData.nCharaDetailNum];
            ScItemList.gItemList.nPowerUpExp = ScUserData.gUserData.nEquipPowerUpExp[nBaseNum, ScGData.gData.nCharaDetailNum];

            NowExp = ScUserData.gUserData.nEquipPowerUpExp[nBaseNum, ScGData.gData.nCharaDetailNum];

            // Only one confirm button is shown, and the one shown decides which mode SetItemResult
            // gets.
            btn[btn_ItemPowerUp].gameObject.SetActive(false);
            btn[btn_EquipPowerUp].gameObject.SetActive(true);
        }
        else
        {
            nBaseNum = ScItemList.gItemList.nNowBtnIndex;

            nItemIndex = ScUserData.gUserData.nItemArrNum[nBaseNum];
            nBaseGrade = ScGData.gData.nItemGrade[nItemIndex];

            nItemPowerUp = ScUserData.gUserData.nItemPowerUp[nBaseNum];
            ScItemList.gItemList.nPowerUp = ScUserData.gUserData.nItemPowerUp[nBaseNum];
            ScItemList.gItemList.nPowerUpExp = ScUserData.gUserData.nItemPowerUpExp[nBaseNum];

            NowExp = ScUserData.gUserData.nItemPowerUpExp[nBaseNum];

            btn[btn_ItemPowerUp].gameObject.SetActive(true);
            btn[btn_EquipPowerUp].gameObject.SetActive(false);
        }

        ScItemList.gItemList.SetItemIcon(nItemIndex, nItemPowerUp, objBaseItem);
        ScItemList.gItemList.SetItemIcon(nItemIndex, nItemPowerUp, objBaseItem);

        ScItemList.gItemList.SetItemListName(ScGData.gData.SetWordBreak(ScGData.gData.strItemName[nItemIndex]), nBaseGrade, nItemPowerUp, objBaseItemInfo);

        string[] sttr = new string[2];
        for (int i = 0; i < 2; i++)
        {
            // A stat is its base value plus its per-level increase times the level, e.g. base 10,
            // increase 3, level 2 gives 16.
            nPowerUpStat[i] = ScGData.gData.nItemBaseStat[i, nItemIndex] + (ScGData.gData.nItemAddStat[i, nItemIndex] * nItemPowerUp);
            sttr[i] = ScGData.gData.strAddStatName[i, nItemIndex];
        }
        ScItemList.gItemList.SetItemStat(sttr, nPowerUpStat, objBaseItemInfo);

        // Labels every inventory entry with the experience it would give as material, looked up by
        // the base item's grade and the material's grade.
        for (int i = 0; i < ScUserData.gUserData.nNowAllItemNum; i++)
        {
            int nGrade = ScGData.gData.nItemGrade[ScUserData.gUserData.nItemArrNum[i]];
            ScItemList.gItemList.objItem[i].
                transform.FindChild("tx_ItemNextExp").GetComponent<Text>().text =
                    ScLoadLanguage.gLoadLanguage.getString("tx_List_PowerUpEXP") + " " + ScGData.gData.nItemExp[nBaseGrade, nGrade] + "%";
        }

        // Both gauge levels start at the current level, so no animation is pending until materials
        // are added.
        NowGaugeNum = nItemPowerUp; NextPowerUpNum = nItemPowerUp;
        ScItemList.gItemList.nTotalExp = 0;
        ScItemList.gItemList.nTotalUseItem = 0;

        SetPowerUpNextInfo();
        // Level 5 is the cap: the bar is shown full and the text is fixed at 500%, whatever
        // experience is stored.
        if (nItemPowerUp == 5)
        {
            txItemEXP.text = 500 + "%";
            imgGaege.fillAmount = 1.0f;
        }
        else
        {
            txItemEXP.text = NowExp + "%";
            // Only the remainder within the current level fills the bar, e.g. NowExp 230 shows
            // "230%" with the bar 0.3 full.
            imgGaege.fillAmount = (NowExp % 100) / 100.0f;
        }

        // With no material selected the confirm button starts disabled and gray, with a price of
        // 0.
        SetBtnPowerUp(false, ScLoadLanguage.gLoadLanguage.getString("tx_Text_NotSelectMaterial"), "0", Color.gray);
        ScItemList.gItemList.SetBtnActive();
    }

    /// <summary>
    /// Fills the next-level panel with the name and stats the item would have at NextPowerUpNum.
    /// </summary>
    public void SetPowerUpNextInfo()
    {
        int nNum = 0;
        int[] nPowerUp = new int[2];
        string[] sttr = new string[2];

        // A NextPowerUpNum of 0 falls back to the base item's current level.
        if (NextPowerUpNum == 0)
        {
            nNum = nItemPowerUp;
        }
        else
        {
            nNum = NextPowerUpNum;
        }
        for (int i = 0; i < 2; i++)
        {
            nPowerUp[i] = ScGData.gData.nItemBaseStat[i, nItemIndex] + (ScGData.gData.nItemAddStat[i, nItemIndex] * nNum);
            sttr[i] = ScGData.gData.strAddStatName[i, nItemIndex];
        }

        ScItemList.gItemList.SetItemListName(ScGData.gData.SetWordBreak(ScGData.gData.strItemName[nItemIndex]), nBaseGrade, nNum, objNextItemInfo);
        ScItemList.gItemList.SetItemStat(sttr, nPowerUp, objNextItemInfo);
    }

    /// <summary>
    /// Sets the message, color, clickability and price of whichever confirm button the current mode
    /// shows. b controls whether the button can be clicked.
    /// </summary>
    public void SetBtnPowerUp(bool b, string str, string strPrice, Color col)
    {
        // At the level cap the caller's message is always replaced by the "no more power-up" text.
        if (nItemPowerUp == 5)
        {
            str = ScLoadLanguage.gLoadLanguage.getString("tx_Text_NoMorePowerUp");
        }

        if (ScEquipMenu.gEquipMenu.isEquipPowerUp)
        {
            ItemPowerUpUI.transform.FindChild("ItemInfo/tx_ItemPowerUp_BTN_MSG").GetComponent<Text>().text = str;
            ItemPowerUpUI.transform.FindChild("btn_EquipPowerUp").GetComponent<Image>().color = col;
            ItemPowerUpUI.transform.FindChild("btn_EquipPowerUp").GetComponent<Button>().enabled = b;
            // strPrice must parse as an integer, or int.Parse throws; "N0" formats it with group
            // separators and no decimals.
            ItemPowerUpUI.transform.FindChild("btn_EquipPowerUp/tx_Price").GetComponent<Text>().text = int.Parse(strPrice).ToString("N0");
        }
        else
        {
            ItemPowerUpUI.transform.FindChild("ItemInfo/tx_ItemPowerUp_BTN_MSG").GetComponent<Text>().text = str;
            ItemPowerUpUI.transform.FindChild("btn_ItemPowerUp").GetComponent<Image>().color = col;
            ItemPowerUpUI.transform.FindChild("btn_ItemPowerUp").GetComponent<Button>().enabled = b;
            ItemPowerUpUI.transform.FindChild("btn_ItemPowerUp/tx_Price").GetComponent<Text>().text = int.Parse(strPrice).ToString("N0");
        }
    }

    /// <summary>
    /// Animates the bar down after a material is removed: it drains one full bar per level lost and
    /// then settles on the remainder within the new level.
    /// </summary>
    public IEnumerator ProcItemPowerUpGaege3(float lastGauge)
    {
        // Waits for any running gauge animation to release the lock before touching the bar.
        while(isTemp)
        {
            yield return null;
        }

        isTemp = true;

        // Number of levels to drop; when it is zero or negative the loop is skipped and only the
        // final adjustment runs.
        int nTemp = NowGaugeNum - NextPowerUpNum;
        // Turns total experience into a bar fraction, e.g. 250 gives 0.5; callers already pass a
        // value modulo 100.
        float fTargetGauge = (lastGauge % 100) / 100.0f;
        for (int j = 0; j < nTemp; j++)
        {
            int n = NowGaugeNum;
            if (n != 5)
            {
                // At level 5 the bar is already full for display, so it is not drained; otherwise
                // it drains at four times frame speed.
                while (imgGaege.fillAmount >= 0.01f)
                {
                    imgGaege.fillAmount -= Time.deltaTime * 4;
                    yield return null;
                }
            }

            if (NowGaugeNum > NextPowerUpNum)
            {
                NowGaugeNum--;
            }
            // After dropping a level the bar refills to show the previous level as complete.
            imgGaege.fillAmount = 1.0f;
        }

        // At level 5 the bar stays full rather than settling on the remainder.
        if (NowGaugeNum != 5)
        {
            // Drains at normal speed and is clamped so it never undershoots the target.
            while (imgGaege.fillAmount > fTargetGauge)
            {
                imgGaege.fillAmount -= Time.deltaTime;

                if (imgGaege.fillAmount < fTargetGauge)
                {
                    imgGaege.fillAmount = fTargetGauge;
                }
                yield return null;
            }
        }
        // The text and next-level panel are updated only after the animation ends, and then the
        // lock is released.
        txItemEXP.text = NowExp.ToString() + "%";
        SetPowerUpNextInfo();
        isTemp = false;
    }

    /// <summary>
    /// Mirror of ProcItemPowerUpGaege3 for adding materials: it fills one bar per level gained at
    /// three times frame speed, then fills to the remainder.
    /// </summary>
    public IEnumerator ProcItemPowerUpGaege2(float lastGauge)
    {
        while(isTemp)
        {
            yield return null;
        }

        isTemp = true;

        // Number of levels to gain; if it is zero or negative only the final fill runs.
        int nTemp = NextPowerUpNum - NowGaugeNum;
        float fTargetGauge = (lastGauge % 100) / 100.0f;
        for (int i = 0; i < nTemp; i++)
        {
            // The bar fills to just under full before the level counts as gained.
            while (imgGaege.fillAmount <= 0.99f)
            {
                imgGaege.fillAmount += Time.deltaTime * 3;
                yield return null;
            }
            if (NowGaugeNum < NextPowerUpNum)
            {
                NowGaugeNum++;
            }
            // Below the cap the bar empties for the next level; on reaching level 5 it stays full,
            // and the final fill loop then does nothing because the bar is already above any
            // target.
            if (NowGaugeNum != 5)
            {
                imgGaege.fillAmount = 0.0f;
            }
            else
            {
                imgGaege.fillAmount = 1.0f;
            }
        }

        // Fills up to the target and is clamped so it never overshoots.
        while (imgGaege.fillAmount < fTargetGauge)
        {
            imgGaege.fillAmount += Time.deltaTime * 3;

            if (imgGaege.fillAmount > fTargetGauge)
            {
                imgGaege.fillAmount = fTargetGauge;
            }
            yield return null;
        }

        txItemEXP.text = NowExp.ToString() + "%";
        SetPowerUpNextInfo();
        isTemp = false;
    }

    /// <summary>
    /// Clicking a filled material slot gives that material back to the list and animates the gauge
    /// down.
    /// </summary>
    public void EventItemButton(int n)
    {
        ScSound.guSound.SoundPlay((int)ScSound.SDSeq.SD3, 3);

        // The click sound plays even for an empty slot, which then does nothing else.
        if (nPowerUpTargetIndex[n] == -1) return;

        // Clearing the sequence number drops this material from the next server request.
        nSelectSeq[n] = 0;

        objItemSlot[n].SetActive(false);

        ScItemList.gItemList.objItem[nPowerUpTargetIndex[n]].transform.FindChild("btn_Select").gameObject.SetActive(true);
        ScItemList.gItemList.objItem[nPowerUpTargetIndex[n]].transform.FindChild("btn_SelectOff").gameObject.SetActive(false);

        // Makes the list entry selectable again and clears its selected-off mark.
        ScItemList.gItemList.nItemSelectOffIndex[nPowerUpTargetIndex[n]] = -1;

        ScItemList.gItemList.nTotalUseItem--;

        // This runs before the gauge target is computed, so the target reads nTotalExp as this
        // call leaves it.
        ScItemList.gItemList.SetNextItemExpPrice(nPowerUpTargetIndex[n], false);

        // The target is the new total of selected and stored experience modulo 100.
        StartCoroutine(gItemPowerUp.ProcItemPowerUpGaege3((ScItemList.gItemList.nTotalExp + ScItemList.gItemList.nPowerUpExp) % 100));

        // The slot is marked empty only after its index has been used above.
        nPowerUpTargetIndex[n] = -1;
    }

    /// <summary>
    /// n is 5 or 6, and SetItemResult uses it to choose the request and the local update.
    /// </summary>
    public void EventItemPowerUpButton(int n)
    {
        ScSound.guSound.PlayButtonSound();
        nUseItemNum = 0;
        StartCoroutine(SetItemResult(n));
    }

    /// <summary>
    /// Sends the power-up request, waits for the server, removes the used materials, applies the
    /// new level and stats, then plays the effect for 135 frames. Menu buttons stay blocked from
    /// the request until the effect ends.
    /// </summary>
    public IEnumerator SetItemResult(int nMode)
    {
        int nBase = 0, nUnitNum = 0;
        string[] sAddStatName = new string[2];
        int[] nAddStat = new int[2];
        int nNowPowerUp = 0;

        strTemp = "";
        // Always five fields, each followed by "=", with 0 for empty slots, e.g. "101=0=0=0=0=".
        for (int i = 0; i < 5; i++)
        {
            strTemp += nSelectSeq[i] + "=";
        }

        switch (nMode)
        {
            case btn_ItemPowerUp:
                // Inventory mode sends 0 in the equip-slot field, then the base item's sequence
                // number.
                ScNetMgr.guNetMgr.SetNetCallData(ScClientSaveData.gSaveData.nClientSaveData[2, (int)ScClientSaveData.SaveData.gameVersion] + "=" + "0=0=0=" + ScGData.gData.strUserSeq + "=" + ScGData.gData.strUserID + "=0=" +
                    ScUserData.gUserData.nItemSeq[ScItemList.gItemList.nNowBtnIndex] + "=" + strTemp, true, (int)ScNetMgr.UserAction.ITEM_EXP);
                break;
            case btn_EquipPowerUp:
                // Equipment mode sends the 1-based equip slot and the character's sequence number
                // in place of an item sequence.
                ScNetMgr.guNetMgr.SetNetCallData(ScClientSaveData.gSaveData.nClientSaveData[2, (int)ScClientSaveData.SaveData.gameVersion] + "=" + "0=0=0=" + ScGData.gData.strUserSeq + "=" + ScGData.gData.strUserID + "=" +
                    (ScEquipMenu.gEquipMenu.nBaseNum + 1) + "=" + ScUserData.gUserData.nUnitSeq[ScGData.gData.nCharaDetailNum] + "=" + strTemp, true, (int)ScNetMgr.UserAction.ITEM_EXP);
                break;
        }

        // The send runs as a separate coroutine; this one polls GetIsServerComplete below until it
        // reports done.
        ScNetMgr.guNetMgr.StartCoroutine("NetSendData");

        ScPopUpMenu.gPopUpMenu.SetButtonBlock(true);

        while (!ScNetMgr.guNetMgr.GetIsServerComplete())
        {
            yield return null;
        }

        // Turning the effect off and then on makes it start again even if it is still active.
        gItemPowerUp.objPowerUpEff.SetActive(false);
        gItemPowerUp.objPowerUpEff.SetActive(true);

        for (int i = 0; i < 5; i++)
        {
            if (nSelectSeq[i] != 0) 
            {
                // Selected materials listed before the base item are counted here; the base index
                // is lowered by this count after the removals.
                if (nPowerUpTargetIndex[i] < ScItemList.gItemList.nNowBtnIndex)
                {
                    nUseItemNum++;
                }

                // Searches the inventory for the item whose sequence matches the slot and removes
                // it. Zeroing the slot's sequence stops any further entries from matching.
                for (int j = 0; j < ScUserData.gUserData.nNowAllItemNum; j++)
                {
                    if (nSelectSeq[i] == ScUserData.gUserData.nItemSeq[j])
                    {
                        ScUserData.gUserData.RemoveItem(j);
                        nSelectSeq[i] = 0;
                    }
                }

                objItemSlot[i].SetActive(false);
            }
        }

        switch (nMode)
        {
            case btn_ItemPowerUp:
                // Moves the base item's index down to account for the materials removed ahead of
                // it.
                ScItemList.gItemList.nNowBtnIndex -= gItemPowerUp.nUseItemNum;

                nBase = ScItemList.gItemList.nNowBtnIndex;

                int nIndex = ScUserData.gUserData.nItemArrNum[nBase];
                string strName = ScGData.gData.strItemName[nIndex];
                int nPowerUp = ScUserData.gUserData.nItemPowerUp[nBase];
                int nGrade = ScGData.gData.nItemGrade[nIndex];

                int nTotalExp = ScItemList.gItemList.nTotalExp;
                // The new level comes from total experience in hundreds, capped at 5, minus the
                // current level; e.g. stored 150 plus 80 new gives 230, so level 2, and from level
                // 1 the gain is 1.
                int nPowerUpNum = Mathf.Clamp((nTotalExp + ScUserData.gUserData.nItemPowerUpExp[nBase]) / 100, 0, 5) - ScUserData.gUserData.nItemPowerUp[nBase];
                ScUserData.gUserData.nItemPowerUp[nBase] += nPowerUpNum;
                // Experience keeps adding up without a cap, even past the level 5 threshold.
                ScUserData.gUserData.nItemPowerUpExp[nBase] += ScItemList.gItemList.nTotalExp;

                nNowPowerUp = ScUserData.gUserData.nItemPowerUp[nBase];

                for (int i = 0; i < 2; i++)
                {
                    nAddStat[i] = ScGData.gData.nItemBaseStat[i, nIndex] + (ScGData.gData.nItemAddStat[i, nIndex] * ScUserData.gUserData.nItemPowerUp[nBase]);
                    sAddStatName[i] = ScGData.gData.strAddStatName[i, nIndex];
                }

                ScItemList.gItemList.SetItemListName(strName, nGrade, nNowPowerUp, ScItemList.gItemList.objItem[nBase]);
                ScItemList.gItemList.SetItemStat(sAddStatName, nAddStat, ScItemList.gItemList.objItem[nBase]);
                break;

            case btn_EquipPowerUp:
                nBase = ScEquipMenu.gEquipMenu.nBaseNum;
                nUnitNum = ScGData.gData.nCharaDetailNum;

                nIndex = ScUserData.gUserData.nEquipArrNum[nBase, nUnitNum];
                strName = ScGData.gData.strItemName[nIndex];
                nPowerUp = ScUserData.gUserData.nEquipPowerUp[nBase, nUnitNum];
                nGrade = ScGData.gData.nItemGrade[nIndex];

                nTotalExp = ScItemList.gItemList.nTotalExp;
                // Same level rule as inventory mode, applied to the equipped item's stored
                // experience.
                nPowerUpNum = Mathf.Clamp((nTotalExp + ScUserData.gUserData.nEquipPowerUpExp[nBase, nUnitNum]) / 100, 0, 5) - nPowerUp;
                ScUserData.gUserData.nEquipPowerUp[nBase, nUnitNum] += nPowerUpNum;
                ScUserData.gUserData.nEquipPowerUpExp[nBase, nUnitNum] += ScItemList.gItemList.nTotalExp;

                nNowPowerUp = ScUserData.gUserData.nEquipPowerUp[nBase, nUnitNum];

                for (int i = 0; i < 2; i++)
                {
                    // Equipped stats are raised by the per-level increase times the levels gained,
                    // rather than rebuilt from the base value.
                    ScUserData.gUserData.nEquipStat[nBase, nUnitNum, i] += ScGData.gData.nItemAddStat[i, nIndex] * nPowerUpNum;
                    nAddStat[i] = ScUserData.gUserData.nEquipStat[nBase, nUnitNum, i];
                    sAddStatName[i] = ScGData.gData.strAddStatName[i, nIndex];
                }

                // Refreshes the character's detail view so it shows the new equipment stats.
                ScUnitMenu.gUnitMenu.SetUnitDetailsMenu(ScGData.gData.nCharaDetailNum, true);

                ScItemList.gItemList.SetItemPowerUp(nNowPowerUp, ScEquipMenu.gEquipMenu.Equip[nBase]);
                ScItemList.gItemList.SetItemStat(sAddStatName, nAddStat, ScEquipMenu.gEquipMenu.EquipInfo[nBase]);
                ScItemList.gItemList.SetItemListName(strName, nGrade, nNowPowerUp, ScEquipMenu.gEquipMenu.EquipInfo[nBase]);

                // Only a real equipped item, with an index other than -1, adds to the character's
                // stat summary.
                if (nIndex != -1)
                {
                    ScEquipMenu.gEquipMenu.AddStatInfo(nUnitNum);
                }
                break;
        }

    // Waits 135 frames while the effect plays; at frame 68 the screen is rebuilt behind it.
    for (int a=0; a<135; a++) 
    {
      if (a==68) 
      {
        if(nNowPowerUp != 5)
        {
          // At the cap the screen is not rebuilt, because it is about to be closed below.
          SetItemPowerUp();
          }
          ScItemList.gItemList.nTotalUseItem = 0;
          StartCoroutine(ScTopMenu.gTopMenu.SetTopMoney());
      }
      
				yield return null;
		}
        
        // Once the effect ends, input is unblocked and the alarm check runs.
        objPowerUpEff.SetActive(false);

        ScPopUpMenu.gPopUpMenu.SetButtonBlock(false);

  base.StartCoroutine(ScUserData.gUserData.CheckAlram());
        // A maxed item can't be powered up again, so the top menu-depth entry is removed and both
        // the main and top menus switch back to the previous menu.
        if (nNowPowerUp == 5)
        {
            ScGData.gData.MenuDepth.RemoveAt(ScGData.gData.MenuDepth.Count - 1); ScMainMenu.gMainMenu.SetMenuActive(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);
            ScTopMenu.gTopMenu.SetTopMenu(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);
            ScItemList.gItemList.SetBtnActive();
        }
    }

    /// <summary>
    /// Sends a refine request carrying nRefine for an inventory item (mode 0) or an equipped item
    /// (mode 1), then shows the resulting item in a popup.
    /// </summary>
    public IEnumerator ResultItempPromotion(int nMode, int nRefine)
    {
        string[] strStatName = new string[2];
        int[] nAddStat = new int[2];

        switch (nMode)
        {
            // The request layout matches SetItemResult's, with nRefine in place of the material
            // list.
            case 0:
                ScNetMgr.guNetMgr.SetNetCallData(ScClientSaveData.gSaveData.nClientSaveData[2, (int)ScClientSaveData.SaveData.gameVersion] + "=" + "0=0=0=" + ScGData.gData.strUserSeq + "=" + ScGData.gData.strUserID + "=0=" +
                    ScUserData.gUserData.nItemSeq[ScItemList.gItemList.nNowBtnIndex] + "=" + nRefine + "=", true, (int)ScNetMgr.UserAction.ITEM_REPAIR);
                ScNetMgr.guNetMgr.StartCoroutine("NetSendData");
                break;
            case 1:
                ScNetMgr.guNetMgr.SetNetCallData(ScClientSaveData.gSaveData.nClientSaveData[2, (int)ScClientSaveData.SaveData.gameVersion] + "=" + "0=0=0=" + ScGData.gData.strUserSeq + "=" + ScGData.gData.strUserID + "=" +
                    (ScEquipMenu.gEquipMenu.nBaseNum + 1) + "=" + ScUserData.gUserData.nUnitSeq[ScGData.gData.nCharaDetailNum] + "=" + nRefine + "=", true, (int)ScNetMgr.UserAction.ITEM_REPAIR);
                ScNetMgr.guNetMgr.StartCoroutine("NetSendData");
                break;
        }

        switch (nMode)
        {
            case 0:
                // The old inventory item is removed and the selection cleared before the server
                // replies.
                ScUserData.gUserData.RemoveItem(ScItemList.gItemList.nNowBtnIndex);
                ScItemList.gItemList.nNowBtnIndex = -1;
                while (!ScNetMgr.guNetMgr.GetIsServerComplete())
                {
                    yield return null;
                }

                StartCoroutine(ScTopMenu.gTopMenu.SetTopMoney());
                StartCoroutine(ScUserData.gUserData.AddItem());

                ScItemList.gItemList.SetBtnActive();

                // The last inventory entry is taken as the item to show in the popup.
                int nBase = ScUserData.gUserData.nNowAllItemNum - 1;

                string strName = ScGData.gData.strItemName[ScUserData.gUserData.nItemArrNum[nBase]];
                int nGrade = ScGData.gData.nItemGrade[ScUserData.gUserData.nItemArrNum[nBase]];
                int  nPowerUp = ScUserData.gUserData.nItemPowerUp[nBase];
                int  nImgNum = ScGData.gData.nItemImgNum[ScUserData.gUserData.nItemArrNum[nBase]];

                for (int i = 0; i < 2; i++)
                {
                    strStatName[i] = ScGData.gData.strAddStatName[i, ScUserData.gUserData.nItemArrNum[nBase]];
                    // The popup shows base stats only, with no per-level increase added.
                    nAddStat[i] = ScGData.gData.nItemBaseStat[i, ScUserData.gUserData.nItemArrNum[nBase]];
                }                

                ScPopUpMenu.gPopUpMenu.SetItemInfoPopUp(strName, nGrade, nPowerUp, nImgNum, strStatName, nAddStat);
                base.StartCoroutine(ScUserData.gUserData.CheckAlram());
                break;
            case 1:
                while (!ScNetMgr.guNetMgr.GetIsServerComplete())
                {
                    yield return null;
                }

                StartCoroutine(ScTopMenu.gTopMenu.SetTopMoney());

                int nBaseNum = ScEquipMenu.gEquipMenu.nBaseNum;
                int nUnitNum = ScGData.gData.nCharaDetailNum;

                // The new equipment ID is read from field 5 of the server result.
                ScUserData.gUserData.nEquipID[nBaseNum, nUnitNum] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[5].ToString());
                // The new item starts at level 0 with no experience.
                ScUserData.gUserData.nEquipPowerUp[nBaseNum, nUnitNum] = 0;
                ScUserData.gUserData.nEquipPowerUpExp[nBaseNum, nUnitNum] = 0;
                ScUserData.gUserData.nEquipArrNum[nBaseNum, nUnitNum] = ScGData.gData.GetItemArrNum(ScUserData.gUserData.nEquipID[nBaseNum, nUnitNum]);

                for (int i=0; i<2; i++ ) 
                {
                    // A stat is base plus increase times level, which at level 0 is just the base;
                    // with no item (-1) it is 0.
                    if (ScUserData.gUserData.nEquipArrNum[nBaseNum, nUnitNum] != -1) 
                    {
                        ScUserData.gUserData.nEquipStat[nBaseNum, nUnitNum, i] = ScGData.gData.nItemBaseStat[i, ScUserData.gUserData.nEquipArrNum[nBaseNum, nUnitNum]] +
                                                     (ScGData.gData.nItemAddStat[i, ScUserData.gUserData.nEquipArrNum[nBaseNum, nUnitNum]] * ScUserData.gUserData.nEquipPowerUp[nBaseNum, nUnitNum]);
                    }
                    else 
                    {
                        ScUserData.gUserData.nEquipStat[nBaseNum, nUnitNum, i] = 0;
                    }
                    
                    strStatName[i] = ScGData.gData.strAddStatName[i, ScUserData.gUserData.nEquipArrNum[nBaseNum, nUnitNum]];
                    nAddStat[i] = ScUserData.gUserData.nEquipStat[nBaseNum, nUnitNum, i];

                    
                }

                strName = ScGData.gData.strItemName[ScUserData.gUserData.nEquipArrNum[nBaseNum, nUnitNum]];
                nGrade = ScGData.gData.nItemGrade[ScUserData.gUserData.nEquipArrNum[nBaseNum, nUnitNum]];
                nPowerUp = ScUserData.gUserData.nEquipPowerUp[nBaseNum, nUnitNum];
                nImgNum = ScGData.gData.nItemImgNum[ScUserData.gUserData.nEquipArrNum[nBaseNum, nUnitNum]];

                ScItemList.gItemList.SetItemImg(ScGData.gData.nItemImgNum[ScUserData.gUserData.nEquipArrNum[nBaseNum, nUnitNum]], ScEquipMenu.gEquipMenu.Equip[nBaseNum]);
                ScItemList.gItemList.SetItemGrade(ScGData.gData.nItemGrade[ScUserData.gUserData.nEquipArrNum[nBaseNum, nUnitNum]], ScEquipMenu.gEquipMenu.Equip[nBaseNum]);
                ScItemList.gItemList.SetItemPowerUp(ScUserData.gUserData.nEquipPowerUp[nBaseNum, nUnitNum], ScEquipMenu.gEquipMenu.Equip[nBaseNum]);

                ScItemList.gItemList.SetItemListName(strName, nGrade, nPowerUp, ScEquipMenu.gEquipMenu.EquipInfo[nBaseNum]);
                ScItemList.gItemList.SetItemStat(strStatName, nAddStat, ScEquipMenu.gEquipMenu.EquipInfo[nBaseNum]);

                ScUnitMenu.gUnitMenu.SetUnitDetailsMenu(ScGData.gData.nCharaDetailNum, true);

                // All three equipment info panels are hidden after the refresh.
                ScEquipMenu.gEquipMenu.EquipInfo[0].SetActive(false);
                ScEquipMenu.gEquipMenu.EquipInfo[1].SetActive(false);
                ScEquipMenu.gEquipMenu.EquipInfo[2].SetActive(false);

                // The stat summary is added to only when the new equipment index is valid.
                if (ScUserData.gUserData.nEquipArrNum[nBaseNum, nUnitNum] != -1)
                {
                    ScEquipMenu.gEquipMenu.AddStatInfo(nUnitNum);
                }

                ScPopUpMenu.gPopUpMenu.SetItemInfoPopUp(strName, nGrade, nPowerUp, nImgNum, strStatName, nAddStat);
                base.StartCoroutine(ScUserData.gUserData.CheckAlram());
                break;
        }
    }
}

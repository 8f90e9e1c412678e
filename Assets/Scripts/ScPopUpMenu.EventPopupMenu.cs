/*
 * Dispatches popup button actions to the game's global managers through one switch keyed by an
 * action code, plus a small handler for the notice popup. EventPopupMenu first closes the active
 * popups, then runs the chosen case, which may send a server request, change user data, switch
 * scenes or push a menu entry. Menu navigation treats ScGData.gData.MenuDepth as a stack whose
 * last element is the current menu; cases that add or remove an entry pass that last element to
 * both the main menu and the top menu so the two stay in step. Scene changes load the empty
 * loading scene first, with the real target stored in strChangeScenesName and passed to the
 * loading coroutine.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public partial class ScPopUpMenu : MonoBehaviour
{
    /// <summary>
    /// n is an action code; a code that matches no case only closes the popups.
    /// </summary>
    public void EventPopupMenu(int n)
    {
        // Runs before any case, so a case that opens another popup does so after the current one
        // is hidden; the power-up cancel case relies on this when it rebinds a button to call back
        // with 0.
        PopUpActiveFalse();

        switch (n)
        {
            //인게임 나가기
            case 2:
                Application.Quit();
                break;
            case 1:
                {
                    // Returning to the main menu resets navigation: the depth list is cleared and
                    // reseeded with 0, so the main menu becomes the only entry.
                    ScGData.gData.MenuDepth.Clear();
                    ScGData.gData.MenuDepth.Add(0);
                    ScGData.gData.strChangeScenesName = "SnMainMenu";
                    // LoadingStart receives the real target name and a 3-second value, and it runs
                    // on the loading component, so the coroutine's lifetime follows that object
                    // rather than this popup.
                    ScGameLoading.gGameLoading.StartCoroutine(ScGameLoading.gGameLoading.LoadingStart(3.0f, "SnMainMenu", Application.LoadLevelAsync(Scenes.SnEmptyLoading.ToString())));
                }
                break;
            case 3:
                {
                    // Pushes menu 2 and shows it; the main and top menus both read the new last
                    // entry.
                    ScGData.gData.MenuDepth.Add(2);
                    ScMainMenu.gMainMenu.SetMenuActive(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);
                    ScTopMenu.gTopMenu.SetTopMenu(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);

                }
                break;
            case ACTION_ITEM_MAXUP:
                // The price of the next inventory slot is indexed by the current slot count, so
                // with nItemMax at 30 the cost is nItemInvenPrice[30]; the count must stay inside
                // the price table.
                if(ScGData.gData.nItemInvenPrice[ScUserData.gUserData.nItemMax] <= ScUserData.gUserData.nShard)
                {
                    // The request line is the language value from client save slot [2, 13], three
                    // zero fields, the user sequence and the user ID joined by '='; with language
                    // 1, sequence 77 and ID abc it reads 1=0=0=0=77=abc.
                    ScNetMgr.guNetMgr.SetNetCallData(ScClientSaveData.gSaveData.nClientSaveData[2, 13] + "=0=0=0=" + ScGData.gData.strUserSeq + "=" + ScGData.gData.strUserID, true, 7204);
                    ScNetMgr.guNetMgr.StartCoroutine("NetSendData");

                    StartCoroutine(ScTopMenu.gTopMenu.SetTopMoney());
                    // The local slot count rises right away, without waiting for the server reply,
                    // and the list count is then refreshed from it.
                    ScUserData.gUserData.nItemMax++;

                    ScItemList.gItemList.SetItemCount();
                }
                else
                {
                    // With too few shards nItemMax is left unchanged and confirm popup 24 opens
                    // instead.
                    SetConfirmPopUp(24, 0);
                }
                break;
            case ACTION_UNIT_MAXUP:
                // Same flow as the inventory expansion above, but with the unit slot count and the
                // unit price table.
                if (ScGData.gData.nUnitInvenPrice[ScUserData.gUserData.nUnitMax] <= ScUserData.gUserData.nShard)
                {
                    ScNetMgr.guNetMgr.SetNetCallData(ScClientSaveData.gSaveData.nClientSaveData[2, 13] + "=0=0=0=" + ScGData.gData.strUserSeq + "=" + ScGData.gData.strUserID, true, 1204);
                    ScNetMgr.guNetMgr.StartCoroutine("NetSendData");

                    StartCoroutine(ScTopMenu.gTopMenu.SetTopMoney());
                    ScUserData.gUserData.nUnitMax++;

                    ScUnitMenu.gUnitMenu.SetUnitCount();
                }
                else
                {
                    SetConfirmPopUp(24, 0);
                }
                break;
            case ACTION_UNIT_SELL:
                // The selected unit's sequence number is appended as the last '='-separated field.
                ScNetMgr.guNetMgr.SetNetCallData(ScClientSaveData.gSaveData.nClientSaveData[2, 13] + "=0=0=0=" + ScGData.gData.strUserSeq + "=" + ScGData.gData.strUserID + "=" + ScUserData.gUserData.nUnitSeq[ScGData.gData.nCharaDetailNum].ToString(), true, 1203);
                ScNetMgr.guNetMgr.StartCoroutine("NetSendData");

                ScMainMenu.gMainMenu.nMainMenuState = 101;

                StartCoroutine(ScTopMenu.gTopMenu.SetTopMoney());
                // The card is removed locally by index right after the request is queued, not
                // after the reply.
                ScUserData.gUserData.RemoveUserHaveCard(ScGData.gData.nCharaDetailNum);

                // Pops the detail menu; the list must hold at least two entries here, since the
                // new last entry is read right after.
                ScGData.gData.MenuDepth.RemoveAt(ScGData.gData.MenuDepth.Count - 1);

                ScTopMenu.gTopMenu.SetTopMenu(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);
                ScMainMenu.gMainMenu.SetMenuActive(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);

                break;
            case ACTION_ITEM_SELL:
                StartCoroutine(ScItemList.gItemList.SellItem());
                break;
            case ACTION_ITEM_PROMOTION_NOMAL:
                // The price lookup reads the item through nNowBtnIndex, so the list selection is
                // copied into it first.
                ScItemList.gItemList.nNowBtnIndex = ScItemList.gItemList.nSelectIndex;

                // The price is found in a chain: selected slot, its item array number, that item's
                // grade, then the promotion price for the grade; slot 3 holding item 10 of grade 2
                // costs nItemPromotionPrice[2] gold.
                if (ScGData.gData.nItemPromotionPrice[ScGData.gData.nItemGrade[ScUserData.gUserData.nItemArrNum[ScItemList.gItemList.nNowBtnIndex]]] <= ScUserData.gUserData.nGold)
                {
                    // First argument 0 marks an item taken from the inventory list; the
                    // equipped-item cases below pass 1.
                    StartCoroutine(ScItemPowerUp.gItemPowerUp.ResultItempPromotion(0, (int)itemUPeventType.NORMAL));
                }
                else
                {
                    SetConfirmPopUp(0, 0);
                }
                break;
            case 57://장비강화팝업 강화하기버튼
                ScItemList.gItemList.nNowBtnIndex = ScItemList.gItemList.nSelectIndex;

                if (ScGData.gData.nItemRefinePrice[ScGData.gData.nItemGrade[ScUserData.gUserData.nItemArrNum[ScItemList.gItemList.nNowBtnIndex]]] <= ScUserData.gUserData.nGold)
                {
                    StartCoroutine(ScItemPowerUp.gItemPowerUp.ResultItempPromotion(0, (int)itemUPeventType.REFINE));
                }
                else
                {
                    SetConfirmPopUp(0, 0);
                }
                break;
            case ACTION_EQUIP_PROMOTION_NORMAL:
                // Here the item comes from the equipment table, indexed by equipment slot and by
                // the unit whose details are open, and its grade picks the promotion price.
                if (ScGData.gData.nItemPromotionPrice[ScGData.gData.nItemGrade[ScUserData.gUserData.nEquipArrNum[ScEquipMenu.gEquipMenu.nEquipNum, ScGData.gData.nCharaDetailNum]]] <= ScUserData.gUserData.nGold)
                {
                    StartCoroutine(ScItemPowerUp.gItemPowerUp.ResultItempPromotion(1, (int)itemUPeventType.NORMAL));
                }
                else
                {
                    SetConfirmPopUp(0, 0);
                }
                break;
            case 58://장비강화팝업 강화하기버튼
                if (ScGData.gData.nItemRefinePrice[ScGData.gData.nItemGrade[ScUserData.gUserData.nEquipArrNum[ScEquipMenu.gEquipMenu.nEquipNum, ScGData.gData.nCharaDetailNum]]] <= ScUserData.gUserData.nGold)
                {
                    StartCoroutine(ScItemPowerUp.gItemPowerUp.ResultItempPromotion(1, (int)itemUPeventType.REFINE));
                }
                else
                {
                    SetConfirmPopUp(0, 0);
                }
                break;
            case ACTION_UNIT_POWERUP:
                // Shows the material card in the power-up panel and marks it as selected in the
                // unit list before its visuals are filled in.
                ScUnitPowerUp.gUnitPowerUp.objUseCard.SetActive(true);
                ScUnitListMenu.gUnitListMenu.objUnitListCard[ScGData.gData.nCharaUseNum].transform.FindChild("img_Select").gameObject.SetActive(true);

                ScUnitListMenu.gUnitListMenu.SetUnitAwakening(ScUserData.gUserData.nAwakeningNum[ScGData.gData.nCharaUseNum], ScUnitPowerUp.gUnitPowerUp.objUseCard);
                ScUnitListMenu.gUnitListMenu.SetUnitPowerUp(ScUserData.gUserData.nPowerUpNum[ScGData.gData.nCharaUseNum], ScUnitPowerUp.gUnitPowerUp.objUseCard);
                ScUnitListMenu.gUnitListMenu.SetUnitListLV(ScUserData.gUserData.nLv[ScGData.gData.nCharaUseNum], ScUnitPowerUp.gUnitPowerUp.objUseCard);
                ScUnitListMenu.gUnitListMenu.SetUnitListGrade(ScUserData.gUserData.nGrade[ScGData.gData.nCharaUseNum], ScUnitPowerUp.gUnitPowerUp.objUseCard);
                ScUnitListMenu.gUnitListMenu.SetUnitListBG(ScUserData.gUserData.nID[ScGData.gData.nCharaUseNum], ScUserData.gUserData.nType[ScGData.gData.nCharaUseNum], ScUnitPowerUp.gUnitPowerUp.objUseCard);
                // The gauge receives the raw rate: the table entry for material grade against
                // detail-unit grade, plus the base unit's bonus, with no cap at 100.
                StartCoroutine(ScUnitPowerUp.gUnitPowerUp.ProcPowerUpGaege(ScGData.gData.nUnitPowerUpRate[ScUserData.gUserData.nGrade[ScGData.gData.nCharaUseNum], ScUserData.gUserData.nGrade[ScGData.gData.nCharaDetailNum]]
                    + ScUserData.gUserData.nPowerUpBonus[ScUnitPowerUp.gUnitPowerUp.nBaseUnitNum], 5.0f, ScUnitPowerUp.gUnitPowerUp.ImgGaege2, 2));
                ScUnitPowerUp.gUnitPowerUp.isUseCard = true;
                ScUnitPowerUp.gUnitPowerUp.CheckGold();

                // The same sum is recomputed for display; a table value of 60 and a bonus of 50
                // give 110, which is shown as 100.
                int _nPowerUpRate = ScGData.gData.nUnitPowerUpRate[ScUserData.gUserData.nGrade[ScGData.gData.nCharaUseNum], ScUserData.gUserData.nGrade[ScGData.gData.nCharaDetailNum]]
                    + ScUserData.gUserData.nPowerUpBonus[ScUnitPowerUp.gUnitPowerUp.nBaseUnitNum];
                int _nPowerUpBouns = ScUserData.gUserData.nPowerUpBonus[ScUnitPowerUp.gUnitPowerUp.nBaseUnitNum];

                if (_nPowerUpRate > 100)
                    _nPowerUpRate = 100;
                // The bonus is capped on its own, while the material value on the labels below is
                // shown uncapped.
                if (_nPowerUpBouns > 100)
                    _nPowerUpBouns = 100;

                ScUnitPowerUp.gUnitPowerUp.UnitPowerUpMenuUI.transform.FindChild("PowerUpInfo/tx_PowerUp_Percent_Value").GetComponent<Text>().text = _nPowerUpRate.ToString();
                ScUnitPowerUp.gUnitPowerUp.UnitPowerUpMenuUI.transform.FindChild("PowerUpInfo/tx_Materia_Percent_Value").GetComponent<Text>().text = ScGData.gData.nUnitPowerUpRate[ScUserData.gUserData.nGrade[ScGData.gData.nCharaUseNum], ScUserData.gUserData.nGrade[ScGData.gData.nCharaDetailNum]].ToString();
                ScUnitPowerUp.gUnitPowerUp.UnitPowerUpMenuUI.transform.FindChild("PowerUpInfo/tx_Bonus_Percent_Value").GetComponent<Text>().text = _nPowerUpBouns.ToString();
                break;
            case ACTION_UNIT_POWERUP_CANCEL:
                // Old listeners are cleared first, so repeated cancels do not stack handlers that
                // would each fire on one click.
                btn[2].onClick.RemoveAllListeners();
                btn[2].onClick.AddListener(() =>
                {
                    // Calling back with 0 runs the opening PopUpActiveFalse.
                    EventPopupMenu(0);
                });
                // Removes the select mark that the power-up case put on the material card.
                ScUnitListMenu.gUnitListMenu.objUnitListCard[ScGData.gData.nCharaUseNum].transform.FindChild("img_Select").gameObject.SetActive(false);
                break;
            case ACTION_ITEM_POWERUP:
                ScItemList.gItemList.SubEventItemSelect(ScItemList.gItemList.nSelectIndex);
                break;
            case ACTION_ITEM_POWERUP_CANCEL:
                // For this code only the popup close at the top runs.
                break;
            case ACTION_BATTLE_SELECT:
                // A user still at tutorial 0 advances the tutorial step before battle menu 17 is
                // pushed.
                if (ScUserData.gUserData.nTutorial == 0)
                {
                    ScTutorial.gTutorial.NextTutorialStep();
                }

                ScGData.gData.MenuDepth.Add(17);
                ScMainMenu.gMainMenu.SetMenuActive(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);
                ScTopMenu.gTopMenu.SetTopMenu(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);
                break;
            //미션 보상팝업 확인버튼
            case ACTION_QUEST_MOVE:
                // Quest IDs below 2000 go to the main quest step; others use the period quest
                // step, with the group number offset by 5, so group 7 becomes 2.
                if (ScUserData.gUserData.nCompleteQuestID < 2000)
                {
                    StartCoroutine(ScQuest.gQuest.SetNetQuestData((int)ENUM_SCENE_STEP.STEP_MAIN_QUEST,
                        ScGData.gData.nQuestGroupNum[ScUserData.gUserData.nCompleteQuestArrNum], true));
                }
                else
                {
                    StartCoroutine(ScQuest.gQuest.SetNetQuestData((int)ENUM_SCENE_STEP.STEP_MAIN_PERIODQUEST,
                        ScGData.gData.nQuestGroupNum[ScUserData.gUserData.nCompleteQuestArrNum] - 5, true));
                }
                ScUserData.gUserData.nCompleteQuestID = 0;

                break;
            case ACTION_QUEST_OK:
                // The same 2000 split decides which achievement flag is raised.
                if (ScUserData.gUserData.nCompleteQuestID < 2000)
                {
                    ScGData.gData.isNormalQuestAchieve = true;
                }
                else
                {
                    ScGData.gData.isPeriodQuestAchieve = true;
                }
                ScUserData.gUserData.nCompleteQuestID = 0;
                break;
            case ACTION_ITEM_EQUIP:
                StartCoroutine(ScItemList.gItemList.ResultEquip());
                break;
            case ACTION_SHOP_BUY:
                ScShopMenu.gShopMenu.ResultShopBuy();
                // While nTutorial is below 3, a purchase advances the tutorial only when the
                // current step is 45, 64 or 72.
                if(ScUserData.gUserData.nTutorial < 3)
                { 
                    if (ScTutorial.gTutorial.GetTutorialStep() == 45 || ScTutorial.gTutorial.GetTutorialStep() == 64 || ScTutorial.gTutorial.GetTutorialStep() == 72)
                    {
                        ScTutorial.gTutorial.NextTutorialStep();
                    }
                }
                break;
            case ACTION_SHOP_BUY_CASH:
                ScShopMenu.gShopMenu.SetInAppBilling();
                break;
            case ACTION_DEFMAP_SELECT:
                // Selecting the map already in use leaves early, so the tactics layout is not
                // rebuilt.
                if(ScUserData.gUserData.nDefMap == _nDefMapNow)
                {
                    break;
                }

                // Stores the new map, then rebuilds tactics set 2 for it and flags the tactics as
                // changed.
                ScUserData.gUserData.nDefMap = _nDefMapNow;
                ScUnitMenu.gUnitMenu.SetTacticsArrObj(2, true);
                ScUnitMenu.gUnitMenu.SetTacticsArrBlockObj(2, ScUserData.gUserData.nDefMap);
                ScUnitMenu.gUnitMenu.SetTacticsArrSeq(2);
                ScUnitMenu.gUnitMenu.isTacticsSetting = true;

                break;
            case ACTION_UNITGACHA_CONFIRM:
                isBack = true;
                UnitGachaPopUp.SetActive(false);

                ScDirection.gDirection.Direction.SetActive(false);
                isPopUpOn = false;

                // While nTutorial is below 3, confirming the gacha result advances the tutorial
                // only at steps 34 or 67.
                if(ScUserData.gUserData.nTutorial < 3)
                { 
                    if(ScTutorial.gTutorial.GetTutorialStep() == 34 || ScTutorial.gTutorial.GetTutorialStep() == 67)
                    {
                        ScTutorial.gTutorial.NextTutorialStep();
                    }
                }

                break;
            case ACTION_DELETE_FREIND:
                StartCoroutine(ScFriendMenu.gFriendMenu.Remove(ScFriendMenu.gFriendMenu.nSelectFriendIndex, ScFriendMenu.gFriendMenu.strSelectFriendID));
                break;
            case ACTION_RECONNECT:
                // Starts the send coroutine again without setting new call data first.
                ScNetMgr.guNetMgr.StartCoroutine("NetSendData");
                break;
            case ACTION_ENTER_ARENA:
                // Arena tactics come from client save slot [2, 9]; the clicked map is reset to 0
                // and battle type 1 is set before the save is written.
                ScBattleSelect.gBattleSelect.nTacticsNum = ScClientSaveData.gSaveData.nClientSaveData[2, 9];
                ScUserData.gUserData.nClickMapNum = 0;

                ScGData.gData.strChangeScenesName = "SnBattle";
                ScGameLoading.gGameLoading.StartCoroutine(ScGameLoading.gGameLoading.LoadingStart(5.0f, "SnBattle", Application.LoadLevelAsync(Scenes.SnEmptyLoading.ToString())));

                ScGData.gData.nBattleType = 1;

                ScClientSaveData.gSaveData.SetWrite();
                break;
            case ACTION_OPTION_NOTICE:
                SetNoticePopUp();
                break;
            case ACTION_OPTION_OFFICAIL:
                Application.OpenURL(ScGData.gData.strOfficialSiteURL);
                break;
            case ACTION_OPTION_ATTENDANCE:
                StartCoroutine(SetAttendancePopUp());
                break;
            case ACTION_EVENTBANNER_NOTTODAY:
                // Stores only today's day of the month, such as 15 on the fifteenth, in save slot
                // [2, 12].
                ScClientSaveData.gSaveData.nClientSaveData[2, 12] = System.DateTime.Today.Day;
                ScClientSaveData.gSaveData.SetWrite();

                EventBanner_PopUp.transform.FindChild("img_NotTodayCheck").gameObject.SetActive(true);
                break;
            case ACTION_ADVERTISEMENT_PURCHASE:
                // Opens shop tab 3, then pushes menu 2 only when it is not already on top, so the
                // depth list gets no duplicate entry.
                ScShopMenu.gShopMenu.EventShopMenuButton(3);
                if (ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1] != 2)
                {
                    ScGData.gData.MenuDepth.Add(2);
                    ScMainMenu.gMainMenu.SetMenuActive(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);
                    ScTopMenu.gTopMenu.SetTopMenu(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);
                }
                break;
            case ACTION_CLIENTCHECK:
                Application.OpenURL("market://details?id=com.dorrizo.tacticscrushgb");
                Application.Quit();
                break;
            case ACTION_SERVERCHECK:
                Application.Quit();
                break;
            case ACTION_OPTION_LANGUAGE:
                SetLanguagePopUp();
                break;
            case ACTION_LANGUAGE_CHANGE:
                // The chosen language goes into slot [2, 13], the same slot that starts each
                // request line built in this switch.
                ScClientSaveData.gSaveData.nClientSaveData[2, 13] = _nSelectLanguage;

                ScClientSaveData.gSaveData.SetWrite();
                // 언어 변경은 종료 후 재시작
                Application.Quit();
                break;
            case ACTION_AGREEMENT:
                // Moves the loading state on to login and records acceptance as 1 in slot [2, 14].
                ScLoading.guLoading.nLoadingState = (int)ScLoading.eLoadingState.Login;
                ScClientSaveData.gSaveData.nClientSaveData[2, 14] = 1;

                ScClientSaveData.gSaveData.SetWrite();
                break;
            case ACTION_WATCH_AD:
                // The ad is blocked only for the MEDAL9 item when current medals plus its amount
                // would pass 999: 995 medals plus 9 gives 1004, so the message shows; int.Parse
                // throws if the amount string is not a number.
                if(ScGData.gData.nShopItemID[ScShopMenu.gShopMenu.nNowSelectItemIndex] == (int)ePurchaseType.MEDAL9 && ScUserData.gUserData.nMedal + int.Parse(ScGData.gData.strShopItemNumber[ScShopMenu.gShopMenu.nNowSelectItemIndex]) > 999)
                {
                    SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message"),
                                    ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_MedalMax") + "\n" + ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_NotGetMedal"), 0);
                }
                else
                {
                    ScAdMgr.gAdMgr.ShowAd();
                }
                break;
            case ACTION_POPUP_RECOMMEND:
                ScNetMgr.guNetMgr.SetNetCallData(ScClientSaveData.gSaveData.nClientSaveData[2, 13] + "=0=0=0=" + ScGData.gData.strUserSeq + "=" + ScGData.gData.strUserID + "=0=", true, 10300);
                ScNetMgr.guNetMgr.StartCoroutine("NetSendData");

                StartCoroutine(SetRecommendPopUp());
                break;
            case ACTION_RECOMMEND:
                // The entered name may not be the user's own; that message carries code 39.
                if (_txInputField.text == ScUserData.gUserData.strUserName)
                {
                    SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message"),
                                    ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_CantMe"), 39);
                }
                else
                {
                    // The entered name follows an extra 0 field and ends with a trailing '='.
                    ScNetMgr.guNetMgr.SetNetCallData(ScClientSaveData.gSaveData.nClientSaveData[2, 13] + "=0=0=0=" + ScGData.gData.strUserSeq + "=" + ScGData.gData.strUserID + "=0=" + _txInputField.text + "=", false, 10301);
                    ScNetMgr.guNetMgr.StartCoroutine("NetSendData");

                    StartCoroutine(SetRecommend());
                }
                break;
            case ACTION_POPUP_COUPON:
                SetCouponPopUp();
                break;
            case ACTION_COUPON:
                // Text is checked with CheckAllowWord mode 2 before sending; a rejected code hands
                // the message ACTION_POPUP_COUPON, the code that opens the coupon popup in this
                // switch.
                if(ScLoading.guLoading.CheckAllowWord(_txInputField.text, 2) == false)
                {
                    SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message"),
                        ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_NowAllowedText"), ACTION_POPUP_COUPON);
                }
                else
                {
                    ScNetMgr.guNetMgr.SetNetCallData(ScClientSaveData.gSaveData.nClientSaveData[2, 13] + "=0=0=0=" + ScGData.gData.strUserSeq + "=" + ScGData.gData.strUserID + "=0=" + _txInputField.text + "=", true, 3100);
                    ScNetMgr.guNetMgr.StartCoroutine("NetSendData");

                    StartCoroutine(SetCoupon());
                }
                break;
            case ACTION_START_DOWNLOAD_ASSET:
                StartCoroutine(ScLoadAsset.gAsset.LoadAsset());

                break;
            case ACTION_REDOWNLOAD_ASSET:
                // Retries the download at the row and column stored as current.
                StartCoroutine(ScLoadAsset.gAsset.DownloadAssetBundle(ScLoadAsset.gAsset.nNowAssetRow, ScLoadAsset.gAsset.nNowAssetColumn));
                break;
            case ACTION_GIVE_UP_ARENA:
                // Time.timeScale is global and survives scene loads, so it is reset to 1 before
                // leaving the arena.
                Time.timeScale = 1.0f;

                // The opponent's ID follows the user fields, then two zero fields and a trailing
                // '='.
                ScNetMgr.guNetMgr.SetNetCallData(ScClientSaveData.gSaveData.nClientSaveData[2, 13] + "=0=0=0=" + ScGData.gData.strUserSeq + "=" + ScGData.gData.strUserID + "=" + ScUserData.gUserData.strArenaOppID + "=0=0=", true, 5011);
                ScNetMgr.guNetMgr.StartCoroutine("NetSendData");

                ScSound.guSound.Audio[ScSound.SOURCE_BGM].Stop();

                // Same depth reset and main-menu load as case 1.
                ScGData.gData.MenuDepth.Clear();
                ScGData.gData.MenuDepth.Add(0);
                ScGData.gData.strChangeScenesName = "SnMainMenu";
                ScGameLoading.gGameLoading.StartCoroutine(ScGameLoading.gGameLoading.LoadingStart(3.0f, "SnMainMenu", Application.LoadLevelAsync(Scenes.SnEmptyLoading.ToString())));
                break;

            case ACTION_UNIT_GROUP_SELL:
                StartCoroutine(ScUnitListMenu.gUnitListMenu.SellGroup());
                break;

            case ACTION_TUTORIAL_0:
                // Tutorials 0 and 1 both enter the battle scene as a tutorial battle with tactics
                // 0; only tutorial 1 also sets nTutorial to 1.
                ScGData.gData.nBattleType = (int)ScGData.BattleType.TUTORIAL;    
                ScTutorial.gTutorial.SetNowTutorialNum(0);
                ScBattleSelect.gBattleSelect.nTacticsNum = 0;

                ScGData.gData.strChangeScenesName = Scenes.SnBattle.ToString();
                ScGameLoading.gGameLoading.StartCoroutine(ScGameLoading.gGameLoading.LoadingStart(5.0f, Scenes.SnBattle.ToString(), Application.LoadLevelAsync(Scenes.SnEmptyLoading.ToString())));
                break;
            case ACTION_TUTORIAL_1:
                ScGData.gData.nBattleType = (int)ScGData.BattleType.TUTORIAL;
                ScUserData.gUserData.nTutorial = 1;
                ScTutorial.gTutorial.SetNowTutorialNum(1);
                ScBattleSelect.gBattleSelect.nTacticsNum = 0;

                ScGData.gData.strChangeScenesName = Scenes.SnBattle.ToString();
                ScGameLoading.gGameLoading.StartCoroutine(ScGameLoading.gGameLoading.LoadingStart(5.0f, Scenes.SnBattle.ToString(), Application.LoadLevelAsync(Scenes.SnEmptyLoading.ToString())));
                break;
            case ACTION_ITEM_UNEQUIP:
                // Unequipping costs shards, priced by the grade of the item in the current
                // equipment slot.
                if (ScGData.gData.nItemUnequipPrice[ScGData.gData.nItemGrade[ScUserData.gUserData.nEquipArrNum[ScEquipMenu.gEquipMenu.nEquipNum, ScGData.gData.nCharaDetailNum]]] <= ScUserData.gUserData.nShard)
                {
                    StartCoroutine(ScItemList.gItemList.ResultUnequip());
                }
                else
                {
                    SetConfirmPopUp(24, 0);
                }
                break;
            case ACTION_REPEAT_MISSION:
                // A repeat run reuses the last clicked map as the map to load and also writes it
                // to save slot [2, 7].
                ScGData.gData.strChangeScenesName = Scenes.SnBattle.ToString();
                ScGameLoading.gGameLoading.StartCoroutine(ScGameLoading.gGameLoading.LoadingStart(5.0f, Scenes.SnBattle.ToString(), Application.LoadLevelAsync(Scenes.SnEmptyLoading.ToString())));

                ScUserData.gUserData.isRepeat = true;
                ScGData.gData.nLoadMapNum = ScUserData.gUserData.nClickMapNum;
                ScGData.gData.nBattleType = (int)ScGData.BattleType.STAGE;
                ScClientSaveData.gSaveData.nClientSaveData[2, 7] = ScUserData.gUserData.nClickMapNum;
                ScClientSaveData.gSaveData.SetWrite();
                break;
            case ACTION_REPEAT_LABYRINTH:
                ScGData.gData.strChangeScenesName = Scenes.SnBattle.ToString();
                ScGameLoading.gGameLoading.StartCoroutine(ScGameLoading.gGameLoading.LoadingStart(5.0f, Scenes.SnBattle.ToString(), Application.LoadLevelAsync(Scenes.SnEmptyLoading.ToString())));

                ScUserData.gUserData.isRepeat = true;
                // Labyrinth repeats take tactics and floor from the labyrinth menu and, unlike the
                // mission repeat, write nothing to client save data.
                ScBattleSelect.gBattleSelect.nTacticsNum = ScLabyrinthMenu.gLabyrinthMenu.GetLabyrinthTacticsNum();
                ScUserData.gUserData.nClickMapNum = ScLabyrinthMenu.gLabyrinthMenu.GetLabyrinthSelectFloor();
                ScGData.gData.nBattleType = (int)ScGData.BattleType.LABYRINTH;
                break;
			case ACTION_BATTLESELECT_MISSION:
				// Same tutorial advance and menu push as ACTION_BATTLE_SELECT, but the pushed
				// entry is STEP_MAIN_BATTLESELECT.
				if (ScUserData.gUserData.nTutorial == 0)
				{
					ScTutorial.gTutorial.NextTutorialStep();
				}

				ScGData.gData.MenuDepth.Add((int)ENUM_SCENE_STEP.STEP_MAIN_BATTLESELECT);
				ScMainMenu.gMainMenu.SetMenuActive(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);
				ScTopMenu.gTopMenu.SetTopMenu(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);
				break;

			case ACTION_BATTLESELECT_ARENA:
				ScGData.gData.MenuDepth.Add((int)ENUM_SCENE_STEP.STEP_MAIN_ARENA);
				ScMainMenu.gMainMenu.SetMenuActive(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);
				ScTopMenu.gTopMenu.SetTopMenu(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);
				// The arena, labyrinth and battlefield menus also hide the banner ad when they
				// open.
				ScAdMob.gAdMob.SetBannerViewActive(false);
				break;
            case ACTION_BATTLESELECT_LABYRINTH:
                ScGData.gData.MenuDepth.Add((int)ENUM_SCENE_STEP.STEP_MAIN_LABYRINTH);
                ScMainMenu.gMainMenu.SetMenuActive(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);
                ScTopMenu.gTopMenu.SetTopMenu(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);
                ScAdMob.gAdMob.SetBannerViewActive(false);
                break;
            case ACTION_BATTLESELECT_BATTLEFIELD:
                ScGData.gData.MenuDepth.Add((int)ENUM_SCENE_STEP.STEP_MAIN_BATTLEFIELD);
                ScMainMenu.gMainMenu.SetMenuActive(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);
                ScTopMenu.gTopMenu.SetTopMenu(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);
                ScAdMob.gAdMob.SetBannerViewActive(false);
                break;

			case ACTION_DEFTEAM_NUM_OK:
                {
                    // Moves the net call state from 0 to 1 only; any other state is left alone.
                    if (ScUnitMenu.gUnitMenu.nNetCallState == 0)
                        ScUnitMenu.gUnitMenu.nNetCallState = 1;

                    ScUnitListMenu.gUnitListMenu.SetDeActiveNewMarkUnitCard();
                }
                break;

            case ACTION_ADMOB_BANNER_HIDE:
                ScAdMob.gAdMob.SetBannerViewActive(false);
                break;

            case ACTION_REVIEW_OK:
                isReviewOn = true;
                Application.OpenURL("market://details?id=com.dorrizo.tacticscrushgb");
                StartCoroutine(SetReviewReward());
                break;
            case ACTION_REVIEW_CANCEL:
                // Records the current review value in the review-click save slot and writes the
                // save.
                ScClientSaveData.gSaveData.nClientSaveData[(int)ScClientSaveData.eClientSaveData.Client, (int)ScClientSaveData.eClientSaveDataIndex.ReviewRewardClick] = _nReviewNow;
                ScClientSaveData.gSaveData.SetWrite();
                break;
            case ACTION_FEED_FACEBOOK:
                ScFacebook.gFacebook.FeedShare();
                break;

        }
    }

    public void EventNoticePopup(int n)
    {
        switch (n)
        {
            // Only this code is handled; other codes do nothing, and unlike EventPopupMenu no
            // popup is closed first.
            case ACTION_CAFE_OPEN:
                Application.OpenURL(ScGData.gData.strOfficialSiteURL);
                break;
        }
    }
}

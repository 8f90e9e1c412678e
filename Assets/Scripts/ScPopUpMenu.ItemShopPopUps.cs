/*
 * Fills and opens the item promotion, trade, equip, shop purchase, item info and quest alarm
 * popups of ScPopUpMenu. It reads static tables from ScGData.gData and player state from
 * ScUserData.gUserData. Most Set...PopUp methods first clear the listeners on their confirm
 * button, then attach a new lambda that calls EventPopupMenu with a code. They fill icons and
 * texts through the ScItemList.gItemList helpers and end with SetPopUpUI on the target panel. The
 * three ...Loading coroutines run after a purchase request: they show a blocking overlay, poll
 * ScNetMgr until the server reports completion, refresh the top money display and then open the
 * reward popup or an error message.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public partial class ScPopUpMenu : MonoBehaviour {

	/// <summary>
	/// Shows the current item next to the item whose ID is 100 higher, with the prices of both
	/// actions. When n is 9, nIndex is an inventory slot; when n is 10, it is an equip slot of the
	/// character picked by nCharaDetailNum. Any other n only clears both buttons and then opens the
	/// panel with whatever it last showed.
	/// </summary>
	public void SetItemPromotionPopUp(int n, int nIndex){
		int[]		nStat = new int[2];
		string[]	strName = new string[2];
		// Listeners are cleared first because the popup is reused; without this, each opening
		// would stack another lambda and one click would fire several events.
		btn[BTN_ITEMPROMOTION_NORMAL].onClick.RemoveAllListeners ();
		btn[BTN_ITEMPROMOTION_REFINE].onClick.RemoveAllListeners ();

		switch(n){
		case 9:
			btn[BTN_ITEMPROMOTION_NORMAL].onClick.AddListener(()=>{ EventPopupMenu(8); });
			btn[BTN_ITEMPROMOTION_REFINE].onClick.AddListener(()=>{ EventPopupMenu(57); });

			ScItemList.gItemList.SetItemImg(ScGData.gData.nItemImgNum[ScUserData.gUserData.nItemArrNum[nIndex]], _PromotionNowIcon);
			ScItemList.gItemList.SetItemGrade(ScGData.gData.nItemGrade[ScUserData.gUserData.nItemArrNum[nIndex]], _PromotionNowIcon);
			ScItemList.gItemList.SetItemPowerUp(ScUserData.gUserData.nItemPowerUp[nIndex], _PromotionNowIcon);
			_PromotionNowIcon.transform.FindChild ("tx_ItemName").GetComponent<Text> ().text = string.Format ("<color=#" + ScItemList.gItemList.strItemNameColor [ScGData.gData.nItemGrade[ScUserData.gUserData.nItemArrNum[nIndex]]] + ">{0}</color>", ScGData.gData.SetWordBreak(ScGData.gData.strItemName [ScUserData.gUserData.nItemArrNum [nIndex]]));

			for(int i=0;i<2;i++){
				// The stat grows linearly with power-up level: add stat 3, power-up 4 and base
				// stat 10 give 3 * 4 + 10 = 22.
				nStat[i] = ScGData.gData.nItemAddStat[i, ScUserData.gUserData.nItemArrNum[nIndex]] * ScUserData.gUserData.nItemPowerUp[nIndex] + ScGData.gData.nItemBaseStat[i, ScUserData.gUserData.nItemArrNum[nIndex]];
				strName[i] = ScGData.gData.strAddStatName[i, ScUserData.gUserData.nItemArrNum[nIndex]];
			}
			ScItemList.gItemList.SetItemStat(strName, nStat, _PromotionNowIcon);

			// The right-hand icon shows the item found by GetItemArrNum for this item's ID plus
			// 100, drawn at power-up 0.
			ScItemList.gItemList.SetItemImg(ScGData.gData.nItemImgNum[ScGData.gData.GetItemArrNum(ScUserData.gUserData.nItemID[nIndex]+100)], _PromotionRefineIcon);
			ScItemList.gItemList.SetItemGrade(ScGData.gData.nItemGrade[ScGData.gData.GetItemArrNum(ScUserData.gUserData.nItemID[nIndex]+100)], _PromotionRefineIcon);
			ScItemList.gItemList.SetItemPowerUp(0, _PromotionRefineIcon);
			_PromotionRefineIcon.transform.FindChild ("tx_ItemName").GetComponent<Text> ().text = string.Format ("<color=#" + ScItemList.gItemList.strItemNameColor [ScGData.gData.nItemGrade[ScGData.gData.GetItemArrNum(ScUserData.gUserData.nItemID[nIndex]+100)]] + ">{0}</color>", ScGData.gData.SetWordBreak(ScGData.gData.strItemName [ScGData.gData.GetItemArrNum(ScUserData.gUserData.nItemID[nIndex]+100)]));

			for(int i=0;i<2;i++){
				// The target item is shown with base stats only, since its power-up level is 0.
				nStat[i] = ScGData.gData.nItemBaseStat[i, ScGData.gData.GetItemArrNum(ScUserData.gUserData.nItemID[nIndex]+100)];
				strName[i] = ScGData.gData.strAddStatName[i, ScGData.gData.GetItemArrNum(ScUserData.gUserData.nItemID[nIndex]+100)];
			}
			ScItemList.gItemList.SetItemStat(strName, nStat, _PromotionRefineIcon);
			// Both prices are looked up by the grade of the current item, not the grade of the
			// target item.
			_txItemPromotionPriceNormal.text = ScGData.gData.nItemPromotionPrice[ScGData.gData.nItemGrade[ScUserData.gUserData.nItemArrNum[nIndex]]].ToString("N0");
			_txItemPromotionPriceRefine.text = ScGData.gData.nItemRefinePrice[ScGData.gData.nItemGrade[ScUserData.gUserData.nItemArrNum[nIndex]]].ToString("N0");
			break;
		case 10:
			btn[BTN_ITEMPROMOTION_NORMAL].onClick.AddListener(()=>{ EventPopupMenu(9); });
			btn[BTN_ITEMPROMOTION_REFINE].onClick.AddListener(()=>{ EventPopupMenu(58); });

			// Same layout as case 9, but all values come from the equipped arrays, indexed by
			// [slot, nCharaDetailNum].
			ScItemList.gItemList.SetItemImg(ScGData.gData.nItemImgNum[ScUserData.gUserData.nEquipArrNum[nIndex, ScGData.gData.nCharaDetailNum]], _PromotionNowIcon);
			ScItemList.gItemList.SetItemGrade(ScGData.gData.nItemGrade[ScUserData.gUserData.nEquipArrNum[nIndex, ScGData.gData.nCharaDetailNum]], _PromotionNowIcon);
			ScItemList.gItemList.SetItemPowerUp(ScUserData.gUserData.nEquipPowerUp[nIndex, ScGData.gData.nCharaDetailNum], _PromotionNowIcon);
			_PromotionNowIcon.transform.FindChild ("tx_ItemName").GetComponent<Text> ().text = string.Format ("<color=#" + ScItemList.gItemList.strItemNameColor [ScGData.gData.nItemGrade[ScUserData.gUserData.nEquipArrNum[nIndex, ScGData.gData.nCharaDetailNum]]] + ">{0}</color>", ScGData.gData.SetWordBreak(ScGData.gData.strItemName [ScUserData.gUserData.nEquipArrNum [nIndex, ScGData.gData.nCharaDetailNum]]));

			for(int i=0;i<2;i++){
				nStat[i] = ScGData.gData.nItemAddStat[i, ScUserData.gUserData.nEquipArrNum[nIndex, ScGData.gData.nCharaDetailNum]] * ScUserData.gUserData.nEquipPowerUp[nIndex, ScGData.gData.nCharaDetailNum] + ScGData.gData.nItemBaseStat[i, ScUserData.gUserData.nEquipArrNum[nIndex, ScGData.gData.nCharaDetailNum]];
				strName[i] = ScGData.gData.strAddStatName[i, ScUserData.gUserData.nEquipArrNum[nIndex, ScGData.gData.nCharaDetailNum]];
			}
			ScItemList.gItemList.SetItemStat(strName, nStat, _PromotionNowIcon);

			ScItemList.gItemList.SetItemImg(ScGData.gData.nItemImgNum[ScGData.gData.GetItemArrNum(ScUserData.gUserData.nEquipID[nIndex, ScGData.gData.nCharaDetailNum]+100)], _PromotionRefineIcon);
			ScItemList.gItemList.SetItemGrade(ScGData.gData.nItemGrade[ScGData.gData.GetItemArrNum(ScUserData.gUserData.nEquipID[nIndex, ScGData.gData.nCharaDetailNum]+100)], _PromotionRefineIcon);
			ScItemList.gItemList.SetItemPowerUp(0, _PromotionRefineIcon);
			_PromotionRefineIcon.transform.FindChild ("tx_ItemName").GetComponent<Text> ().text = string.Format ("<color=#" + ScItemList.gItemList.strItemNameColor [ScGData.gData.nItemGrade[ScGData.gData.GetItemArrNum(ScUserData.gUserData.nEquipID[nIndex, ScGData.gData.nCharaDetailNum]+100)]] + ">{0}</color>", ScGData.gData.SetWordBreak(ScGData.gData.strItemName [ScGData.gData.GetItemArrNum(ScUserData.gUserData.nEquipID[nIndex, ScGData.gData.nCharaDetailNum]+100)]));

			for(int i=0;i<2;i++){
				nStat[i] = ScGData.gData.nItemBaseStat[i, ScGData.gData.GetItemArrNum(ScUserData.gUserData.nEquipID[nIndex, ScGData.gData.nCharaDetailNum]+100)];
				strName[i] = ScGData.gData.strAddStatName[i, ScGData.gData.GetItemArrNum(ScUserData.gUserData.nEquipID[nIndex, ScGData.gData.nCharaDetailNum]+100)];
			}
			ScItemList.gItemList.SetItemStat(strName, nStat, _PromotionRefineIcon);
			_txItemPromotionPriceNormal.text = ScGData.gData.nItemPromotionPrice[ScGData.gData.nItemGrade[ScUserData.gUserData.nEquipArrNum[nIndex, ScGData.gData.nCharaDetailNum]]].ToString("N0");
			_txItemPromotionPriceRefine.text = ScGData.gData.nItemRefinePrice[ScGData.gData.nItemGrade[ScUserData.gUserData.nEquipArrNum[nIndex, ScGData.gData.nCharaDetailNum]]].ToString("N0");
			break;
		}
		SetPopUpUI (ItemPromotionPopUp);
	}

	/// <summary>
	/// Builds the sell or unequip confirmation. Case 8 sells a unit, case 7 sells an inventory
	/// item, and case 11 unequips the item in slot nIndex of the current character. The currency
	/// icon defaults to spMoneyType[1], and only case 11 switches it to spMoneyType[0].
	/// </summary>
	public void SetTradePopUp(int n, int nIndex){
		//	btn[3]입력
		btn [3].onClick.RemoveAllListeners ();
		Sprite		spMoneyType = ScShopMenu.gShopMenu.spMoneyType[1];
		switch(n){
		case 8:
			btn [3].onClick.AddListener (() => {	EventPopupMenu(7);	});

			// The unit face sprite is fetched from sp_UI under the key "UnitFaceS" followed by the
			// unit's image number.
			_TradeIcon.transform.FindChild("img_Icon").GetComponent<Image>().sprite=ScGData.gData.sp_UI["UnitFaceS"+ScUserData.gUserData.nImgNum[nIndex]];
			ScItemList.gItemList.SetItemGrade(ScGData.gData.nGrade[ScUserData.gUserData.nArrNum[nIndex]], _TradeIcon);
			ScItemList.gItemList.SetItemPowerUp(ScUserData.gUserData.nPowerUpNum[nIndex], _TradeIcon);
			// Price is level times a per-level price plus a per-grade price. With a per-level
			// price of 100, level 5 and a grade price of 300, the text reads "800". The grade
			// index here comes from the user's nGrade, while the grade icon uses the table grade
			// of the unit.
			_txTradePrice.text=(ScGData.gData.nUnitSellLvPrice*ScUserData.gUserData.nLv[nIndex]+ScGData.gData.nUnitSellGradePrice[ScUserData.gUserData.nGrade[nIndex]]).ToString("N0");

			_txTradeTitle.text = ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_UnitSell");
			_txTradeMessage.text = ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_UnitSell");
			break;
		case 7:
			btn [3].onClick.AddListener (() => {	EventPopupMenu(6);	});

			ScItemList.gItemList.SetItemImg(ScGData.gData.nItemImgNum[ScUserData.gUserData.nItemArrNum[nIndex]], _TradeIcon);
			ScItemList.gItemList.SetItemGrade(ScGData.gData.nItemGrade[ScUserData.gUserData.nItemArrNum[nIndex]], _TradeIcon);
			ScItemList.gItemList.SetItemPowerUp(ScUserData.gUserData.nItemPowerUp[nIndex], _TradeIcon);
			// Item sell price depends only on grade, not on power-up level.
			_txTradePrice.text=ScGData.gData.nItemSellPrice[ScGData.gData.nItemGrade [ScUserData.gUserData.nItemArrNum [nIndex]]].ToString("N0");

			_txTradeTitle.text = ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_ItemSell");
			_txTradeMessage.text = ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_ItemSell");
			break;
		case 11:
			btn [3].onClick.AddListener (() => {	EventPopupMenu(49);	});

			ScItemList.gItemList.SetItemImg(ScGData.gData.nItemImgNum[ScUserData.gUserData.nEquipArrNum[nIndex, ScGData.gData.nCharaDetailNum]], _TradeIcon);
			ScItemList.gItemList.SetItemGrade(ScGData.gData.nItemGrade[ScUserData.gUserData.nEquipArrNum[nIndex, ScGData.gData.nCharaDetailNum]], _TradeIcon);
			ScItemList.gItemList.SetItemPowerUp(ScUserData.gUserData.nEquipPowerUp[nIndex, ScGData.gData.nCharaDetailNum], _TradeIcon);
			_txTradePrice.text=ScGData.gData.nItemUnequipPrice[ScGData.gData.nItemGrade [ScUserData.gUserData.nEquipArrNum [nIndex, ScGData.gData.nCharaDetailNum]]].ToString("N0");

			_txTradeTitle.text = ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_ItemUnequip");
			_txTradeMessage.text = ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_ItemUnequip");
			spMoneyType = ScShopMenu.gShopMenu.spMoneyType[0];
			break;
		}

		// Applied after the switch so that case 11's currency override takes effect. SetNativeSize
		// resizes the image to the new sprite.
		_imgTradeMoneyType.sprite = spMoneyType;
		_imgTradeMoneyType.SetNativeSize ();
		_MaxUpStatus.SetActive (false);
		_TradeIcon.SetActive (true);
		SetPopUpUI (TradePopUp);
	}

	/// <summary>
	/// Opens the equip confirmation for inventory item nIndex. Its item type picks the equip slot
	/// of the current character. An empty slot (equip ID 0) shows a single panel with a red warning
	/// line. An occupied slot shows the equipped item and the new item side by side.
	/// </summary>
	public void SetEquipPopUp(int nIndex){
		int nTemp = ScGData.gData.nItemType [ScUserData.gUserData.nItemArrNum [nIndex]];
		int[]		nStat = new int[2];
		string[]	strName = new string[2];
		// nTemp, the item type, is also the row index into the nEquip... arrays, so an item's type
		// and its equip slot share one number.
		if (ScUserData.gUserData.nEquipID[nTemp, ScGData.gData.nCharaDetailNum] == 0) {
			for(int i=0;i<2;i++){
				nStat[i] = ScGData.gData.nItemAddStat[i, ScUserData.gUserData.nItemArrNum[nIndex]] * ScUserData.gUserData.nItemPowerUp[nIndex] + ScGData.gData.nItemBaseStat[i, ScUserData.gUserData.nItemArrNum[nIndex]];
				strName[i] = ScGData.gData.strAddStatName[i, ScUserData.gUserData.nItemArrNum[nIndex]];
			}
			ScItemList.gItemList.SetItemImg(ScGData.gData.nItemImgNum[ScUserData.gUserData.nItemArrNum[nIndex]], _EquipNewIcon);
			ScItemList.gItemList.SetItemGrade(ScGData.gData.nItemGrade[ScUserData.gUserData.nItemArrNum[nIndex]], _EquipNewIcon);
			ScItemList.gItemList.SetItemPowerUp(ScUserData.gUserData.nItemPowerUp[nIndex], _EquipNewIcon);
			ScItemList.gItemList.SetItemName(ScGData.gData.strItemName[ScUserData.gUserData.nItemArrNum[nIndex]], _EquipNew);
			// nStat and strName are handed over here and refilled only in the other branch, so
			// each panel gets its own values.
			ScItemList.gItemList.SetItemStat(strName, nStat, _EquipNew);

			_EquipNew.SetActive (true);
			_EquipChange.SetActive (false);
			IconMsgPopUp.transform.FindChild("tx_PopUp_Msg_ItemEquip1").GetComponent<Text>().text = ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_ItemEquip1") + "\n" + string.Format("<color=red>{0}</color>", ("(" + ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_ItemEquipWarning") + ")"));
			IconMsgPopUp.transform.FindChild ("tx_PopUp_Msg_ItemEquip1").gameObject.SetActive (true);
			IconMsgPopUp.transform.FindChild ("tx_PopUp_Msg_ItemEquip2").gameObject.SetActive (false);
		} else {
			for(int i=0;i<2;i++){
				// For the equipped item, stats are read from the stored nEquipStat instead of
				// being recomputed from base and add stats.
				nStat[i] = ScUserData.gUserData.nEquipStat[nTemp, ScGData.gData.nCharaDetailNum, i];
				strName[i] = ScGData.gData.strAddStatName[i, ScUserData.gUserData.nEquipArrNum[nTemp, ScGData.gData.nCharaDetailNum]];
			}
			ScItemList.gItemList.SetItemImg(ScGData.gData.nItemImgNum[ScUserData.gUserData.nEquipArrNum[nTemp, ScGData.gData.nCharaDetailNum]], _EquipNowIcon);
			ScItemList.gItemList.SetItemGrade(ScGData.gData.nItemGrade[ScUserData.gUserData.nEquipArrNum[nTemp, ScGData.gData.nCharaDetailNum]], _EquipNowIcon);
			ScItemList.gItemList.SetItemPowerUp(ScUserData.gUserData.nEquipPowerUp[nTemp, ScGData.gData.nCharaDetailNum], _EquipNowIcon);
			ScItemList.gItemList.SetItemName(ScGData.gData.SetWordBreak(ScGData.gData.strItemName[ScUserData.gUserData.nEquipArrNum[nTemp, ScGData.gData.nCharaDetailNum]]), _EquipItemNow);
			ScItemList.gItemList.SetItemStat(strName, nStat, _EquipItemNow);

			// The same two arrays are refilled for the new item after the equipped panel has
			// already received them.
			for(int i=0;i<2;i++){
				nStat[i] = ScGData.gData.nItemAddStat[i, ScUserData.gUserData.nItemArrNum[nIndex]] * ScUserData.gUserData.nItemPowerUp[nIndex] + ScGData.gData.nItemBaseStat[i, ScUserData.gUserData.nItemArrNum[nIndex]];
				strName[i] = ScGData.gData.strAddStatName[i, ScUserData.gUserData.nItemArrNum[nIndex]];
			}
			ScItemList.gItemList.SetItemImg(ScGData.gData.nItemImgNum[ScUserData.gUserData.nItemArrNum[nIndex]], _EquipChangeIcon);
			ScItemList.gItemList.SetItemGrade(ScGData.gData.nItemGrade[ScUserData.gUserData.nItemArrNum[nIndex]], _EquipChangeIcon);
			ScItemList.gItemList.SetItemPowerUp(ScUserData.gUserData.nItemPowerUp[nIndex], _EquipChangeIcon);
			ScItemList.gItemList.SetItemName(ScGData.gData.SetWordBreak(ScGData.gData.strItemName[ScUserData.gUserData.nItemArrNum[nIndex]]), _EquipItemChange);
			ScItemList.gItemList.SetItemStat(strName, nStat, _EquipItemChange);

			_EquipNew.SetActive (false);
			_EquipChange.SetActive (true);
			IconMsgPopUp.transform.FindChild ("tx_PopUp_Msg_ItemEquip1").gameObject.SetActive (false);
			IconMsgPopUp.transform.FindChild ("tx_PopUp_Msg_ItemEquip2").gameObject.SetActive (true);
		}

		SetPopUpUI(IconMsgPopUp);
	}

	/// <summary>
	/// Builds the purchase confirmation for shop entry n. It picks one of two layouts, sets the
	/// name colour, and wires btn[11] by the entry's money type.
	/// </summary>
	public void SetShopBuyPopUp(int n){
		//	인게임 튜토리얼
		if (ScUserData.gUserData.nTutorial < 3) {
			if (ScTutorial.gTutorial.GetTutorialStep () == 43 || ScTutorial.gTutorial.GetTutorialStep () == 62 || ScTutorial.gTutorial.GetTutorialStep () == 75) {
				ScTutorial.gTutorial.NextTutorialStep ();
			}
		}
		btn [11].onClick.RemoveAllListeners ();

		// Both layouts are hidden first, so exactly one of them ends up visible.
		_objShopItem[0].SetActive(false);
		_objShopItem[1].SetActive(false);
		// The details string "0" selects the plain layout. Any other value is shown as text in the
		// second layout.
		if (ScGData.gData.strShopItemContentsDetails [n] == "0") {
			_objShopItem[0].SetActive(true);
			_objShopItem[0].transform.FindChild("img_BG0/img_Item").GetComponent<Image>().sprite = ScGData.gData.sp_UI["I" + ScGData.gData.nShopItemImgNum [n]];
			_objShopItem[0].transform.FindChild("img_BG0/img_Item").GetComponent<Image>().SetNativeSize();
		} else {
			_objShopItem[1].SetActive(true);
			_objShopItem[1].transform.FindChild("img_BG0/img_Item").GetComponent<Image>().sprite = ScGData.gData.sp_UI["I" + ScGData.gData.nShopItemImgNum [n]];
			_objShopItem[1].transform.FindChild("img_BG0/img_Item").GetComponent<Image>().SetNativeSize();
			Text	txTemp = _objShopItem[1].transform.FindChild ("img_BG1/tx_ItemInfo").GetComponent<Text>();
			txTemp.text = ScGData.gData.strShopItemContentsDetails [n];
			// The text box is resized to the text's preferred size so longer details are not
			// clipped.
			txTemp.gameObject.GetComponent<RectTransform> ().sizeDelta = new Vector2 (txTemp.preferredWidth, txTemp.preferredHeight);
		}

		_txShopGoodsName.text = ScGData.gData.strShopItemName [n];
		// Product IDs 411, 412 and 511 get an orange name colour. Every other product gets a pale
		// yellow one.
		if (ScGData.gData.nProductId [n] == 411 || ScGData.gData.nProductId [n] == 412 || ScGData.gData.nProductId [n] == 511) {
			_txShopGoodsName.color = new Color(0.863f, 0.498f, 0.0941f);
		} else {
			_txShopGoodsName.color = new Color(1f, 0.913f, 0.341f);
		}
		// Money types 4 and 5 hide the price and currency icon and show a label instead. Type 4
		// wires event 38 and type 5 wires event 18.
		if (ScGData.gData.nShopItemMoneyType [n] == 4 || ScGData.gData.nShopItemMoneyType [n] == 5) {
			string	strTemp = string.Empty;
			string	strTemp2 = string.Empty;
			_txWatchAd.gameObject.SetActive (true);
			_imgShopMoneyType.gameObject.SetActive (false);
			_txShopGoodsPrice.text = string.Empty;
			switch(ScGData.gData.nShopItemMoneyType [n]){
			case 4:
				btn [11].onClick.AddListener (() => {	
					EventPopupMenu (38);
				});
				strTemp = ScLoadLanguage.gLoadLanguage.getString ("tx_WatchAd");
				strTemp2 = ScLoadLanguage.gLoadLanguage.getString ("tx_PopUp_Msg_BuyShopAd");
				break;
			case 5:
				btn [11].onClick.AddListener (() => {	
					EventPopupMenu (18);
				});
				strTemp = ScLoadLanguage.gLoadLanguage.getString ("tx_FreePick");
				strTemp2 = ScLoadLanguage.gLoadLanguage.getString ("tx_PopUp_Msg_BuyShop");
				break;
			}
			_txWatchAd.text = strTemp;
			_txPopUp_Msg_BuyShop.text = strTemp2;
		} else {
			string	strPrice = string.Empty;
			// Type 3 prices are stored in hundredths. "000" pads to at least three digits, and a
			// point goes before the last two: 499 becomes "4.99", 5 becomes "005" and then "0.05",
			// and 1999 becomes "19.99". This type wires event 19; other types show a grouped whole
			// number and wire event 18.
			if (ScGData.gData.nShopItemMoneyType [n] == 3) {
				strPrice = ScGData.gData.nShopItemPrice [n].ToString ("000");
				strPrice = strPrice.Insert (strPrice.Length - 2, ".");
				btn [11].onClick.AddListener (() => {	
					EventPopupMenu (19);
				});
			} else {
				strPrice = ScGData.gData.nShopItemPrice [n].ToString ("N0");
				btn [11].onClick.AddListener (() => {	
					EventPopupMenu (18);
				});
			}
			_txWatchAd.gameObject.SetActive (false);
			_imgShopMoneyType.gameObject.SetActive (true);
			_txShopGoodsPrice.text = strPrice;
			// The money type is used directly as an index into spMoneyType, so that array needs an
			// entry for every type that reaches this branch.
			_imgShopMoneyType.sprite = ScShopMenu.gShopMenu.spMoneyType [ScGData.gData.nShopItemMoneyType [n]];
			_txPopUp_Msg_BuyShop.text = ScLoadLanguage.gLoadLanguage.getString ("tx_PopUp_Msg_BuyShop");
		}
		_imgShopMoneyType.SetNativeSize ();
		SetPopUpUI (ShopBuyPopUp);
	}

	/// <summary>
	/// Coroutine for a purchase paid in game currency. It blocks input with the overlay and waits
	/// one frame per check until the server reports completion. It does not check the result for
	/// "ok" before showing the reward.
	/// </summary>
	public IEnumerator SetShopBuyLoading(){
		ShopBuyLoading.SetActive (true);
		BlackBG.SetActive (true);
		while (!ScNetMgr.guNetMgr.GetIsServerComplete ()) {
			yield return null;
		}
		StartCoroutine(ScTopMenu.gTopMenu.SetTopMoney());
		ShopBuyLoading.SetActive (false);
		BlackBG.SetActive (false);
		StartCoroutine(PlayShopResultPopUPEff());
		// Shop IDs below 12000 map to a reward row through GetRewardArrNum. IDs of 13000 and above
		// take the reward row from element 5 of the server result. IDs from 12000 to 12999 open no
		// reward popup here.
		if (ScGData.gData.nShopItemID [ScShopMenu.gShopMenu.nNowSelectItemIndex] < 12000) {
			// The reward count is the shop entry's number string parsed as an int. int.Parse
			// throws if that string is not numeric.
			SetRewardPopUp (16, ScGData.gData.GetRewardArrNum (ScGData.gData.nShopItemID [ScShopMenu.gShopMenu.nNowSelectItemIndex]), 
				int.Parse (ScGData.gData.strShopItemNumber [ScShopMenu.gShopMenu.nNowSelectItemIndex]));
		} else if(ScGData.gData.nShopItemID [ScShopMenu.gShopMenu.nNowSelectItemIndex] >= 13000) {
			while (!ScNetMgr.guNetMgr.GetIsServerComplete ()) {
				yield return null;
			}
			SetRewardPopUp (16, int.Parse (ScNetMgr.guNetMgr.GetNetResultDataStr () [5].ToString ()), 
				int.Parse (ScGData.gData.strShopItemNumber [ScShopMenu.gShopMenu.nNowSelectItemIndex]));
		}
	}

	/// <summary>
	/// Coroutine for a cash purchase. The count is parsed before waiting, and the reward is shown
	/// only when the first result element equals "ok". Otherwise a communication error message
	/// appears.
	/// </summary>
	public IEnumerator SetCashBuyLoading(){
		int		nTemp = 0;
		int		nTemp2 = int.Parse (ScGData.gData.strShopItemNumber [ScShopMenu.gShopMenu.nNowSelectItemIndex]);
		ShopBuyLoading.SetActive (true);
		BlackBG.SetActive (true);
		while (!ScNetMgr.guNetMgr.GetIsServerComplete ()) {
			yield return null;
		}
		ShopBuyLoading.SetActive (false);
		BlackBG.SetActive (false);

		if (ScNetMgr.guNetMgr.GetNetResultDataStr () [0].ToString () == "ok") {
			StartCoroutine (ScTopMenu.gTopMenu.SetTopMoneyCash ());
			StartCoroutine(PlayShopResultPopUPEff());
			// Below 12000 the reward row comes from GetRewardArrNum. Above 61000 the shop ID
			// itself is passed on and nAllMailNum is set to 1. Any other ID leaves nTemp at 0.
			if (ScGData.gData.nShopItemID [ScShopMenu.gShopMenu.nNowSelectItemIndex] < 12000) {
				nTemp = ScGData.gData.GetRewardArrNum (ScGData.gData.nShopItemID [ScShopMenu.gShopMenu.nNowSelectItemIndex]);
			} else if(ScGData.gData.nShopItemID [ScShopMenu.gShopMenu.nNowSelectItemIndex] > 61000) {
				nTemp = ScGData.gData.nShopItemID[ScShopMenu.gShopMenu.nNowSelectItemIndex];
				ScMailMenu.gMailMenu.nAllMailNum = 1;
			} 
			// A user with nPayingUser below 1 gets double the count on this purchase (a count of
			// "100" gives 200) and is marked as paying. Afterwards the double badges on type 3
			// shop items are hidden and their normal content text is restored.
			if (ScUserData.gUserData.nPayingUser < 1) {
				nTemp2 *= 2;
				ScUserData.gUserData.nPayingUser = 1;
				for (int i = 0; i < ScGData.gData.nAllShopItemCount; i++) {
					if (ScGData.gData.nShopItemType [i] == 3) {
						ScShopMenu.gShopMenu.objItem [i].transform.FindChild ("img_Double").gameObject.SetActive (false);
						ScShopMenu.gShopMenu.objItem [i].transform.FindChild ("tx_ItemContent").GetComponent<Text> ().text = ScGData.gData.strShopItemContents [i];
					}
				}
			}
			SetRewardPopUp (16, nTemp, nTemp2);
		} else {
			SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message"),ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_CommunicationError"),0);
		}
	}

	/// <summary>
	/// Coroutine for an ad reward. On "ok" it copies the ad times from the server, shows the reward
	/// for IDs below 12000, and refreshes the shop's ad timer and new mark. Otherwise it shows a
	/// communication error.
	/// </summary>
	public IEnumerator SetAdBuyLoading(){
		ShopBuyLoading.SetActive (true);
		BlackBG.SetActive (true);
		while (!ScNetMgr.guNetMgr.GetIsServerComplete ()) {
			yield return null;
		}
		ShopBuyLoading.SetActive (false);
		BlackBG.SetActive (false);

		if (ScNetMgr.guNetMgr.GetNetResultDataStr () [0].ToString () == "ok") {
			StartCoroutine (ScTopMenu.gTopMenu.SetTopMoneyCash ());
			// Server entries are read from index 1 onward, so the result must hold at least
			// strAdTime.Length + 1 entries.
			for (int i = 0; i < ScUserData.gUserData.strAdTime.Length; i++) {
				ScUserData.gUserData.strAdTime [i] = ScNetMgr.guNetMgr.GetNetResultHanStr () [i + 1];
			}
			StartCoroutine(PlayShopResultPopUPEff());
			if (ScGData.gData.nShopItemID [ScShopMenu.gShopMenu.nNowSelectItemIndex] < 12000) {	//	통상 보상일 경우.
				SetRewardPopUp (16, ScGData.gData.GetRewardArrNum (ScGData.gData.nShopItemID [ScShopMenu.gShopMenu.nNowSelectItemIndex]), 
					int.Parse (ScGData.gData.strShopItemNumber [ScShopMenu.gShopMenu.nNowSelectItemIndex]));
			}
			ScShopMenu.gShopMenu.SetAdTimer();
			ScShopMenu.gShopMenu.SetNewMark();
		} else {
			SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message"),ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_CommunicationError"),0);
		}
	}

	/// <summary>
	/// Reuses BasePopUp to show one item's name, image, stats and grade. Only the _ItemInfo block
	/// is visible and btn[0] is the only button, wired to event 0. It also plays the result effect
	/// and the item gacha direction.
	/// </summary>
	public void SetItemInfoPopUp(string strName, int nGrade, int nPowerUp, int nImgNum, string[] strStatName, int[] nAddStat){
		btn[0].onClick.RemoveAllListeners();
		btn[0].onClick.AddListener(()=>{EventPopupMenu(0);});
		StartCoroutine(PlayShopResultPopUPEff());
		ScDirection.gDirection.PlayItemGachaResult();
		_txBaseTitle.text=ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_ItemPromotion");
		_txBaseMessage.text=string.Empty;
		// The name is wrapped in a rich-text colour tag picked by grade, after SetWordBreak has
		// processed it.
		_ItemInfo.transform.FindChild ("tx_ItemName").GetComponent<Text> ().text = string.Format ("<color=#" + ScItemList.gItemList.strItemNameColor [nGrade] + ">{0}</color>", ScGData.gData.SetWordBreak(strName));
		ScItemList.gItemList.SetItemImg(nImgNum, _ItemInfo);
		ScItemList.gItemList.SetItemStat(strStatName, nAddStat, _ItemInfo);
		ScItemList.gItemList.SetItemGrade(nGrade, _ItemInfo);
		btn[0].gameObject.SetActive(true);

		_ConfirmButton.SetActive(false);
		_RewardItem.SetActive(false);
		_ItemInfo.SetActive(true);
		_TutorialButton.SetActive(false);
		_EmptyButton.SetActive(false);
		SetPopUpUI(BasePopUp);
	}

	/// <summary>
	/// Shows the quest alarm when a quest has been completed (nCompleteQuestID is not 0). If
	/// CheckReviewPopUp returns true, that popup wins and the alarm is not shown on this call.
	/// </summary>
	public void CheckQuestAlram(){
		if (ScUserData.gUserData.nCompleteQuestID == 0) return;
		if (CheckReviewPopUp ()) return;
		// The title is the completed quest's name in square brackets, followed by the localized
		// alarm text.
		_txQuestTitle.text = "[" + ScGData.gData.strQusetName [ScUserData.gUserData.nCompleteQuestArrNum] + "]" + ScLoadLanguage.gLoadLanguage.getString ("tx_PopUp_Title_QuestAlarm");
		SetPopUpUI (QuestAlram);
	}
}

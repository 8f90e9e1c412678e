/*
 * Handles the button events and server replies behind the menu's pop-ups. It closes pop-ups, moves
 * the map selection marker, switches option tabs and writes option flags to client save data. It
 * also toggles the agreement checkboxes, opens banner links and cycles the arena reward list. The
 * coroutines poll the network manager each frame until it reports completion, then branch on the
 * first result string to pick a message or input pop-up. Most handlers play the shared button
 * sound first, and fields such as isPopUpOn, _nRewardListNow and isAgree are shared with the
 * class's other parts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public partial class ScPopUpMenu : MonoBehaviour {
	
	/// <summary>
	/// ExtraButtonAction runs on every call. The rest happens only when isBack is true: the black
	/// background, the button block and every listed pop-up are hidden, and isPopUpOn is cleared
	/// after all of them are off.
	/// </summary>
	public void PopUpActiveFalse() {
		ExtraButtonAction();
		if(isBack != true) {
			return;
		}
		ScSound.guSound.PlayButtonSound();
		BlackBG.SetActive(false);
		ButtonBlock.SetActive(false);
		BattleSelectPopUp.SetActive(false);
		BasePopUp.SetActive(false);
		TradePopUp.SetActive(false);
		IconMsgPopUp.SetActive(false);
		
		ShopBuyPopUp.SetActive(false);
		QuestAlram.SetActive(false);
		DefMapPopUp.SetActive(false);
		ArenaRewardPopUp.SetActive(false);
		UnitGachaPopUp.SetActive(false);
		OptionPopUp.SetActive(false);
		
		NoticePopUp.SetActive(false);
		AttendancePopUp.SetActive(false);
		EventBanner_PopUp.SetActive(false);
		AdvertisementPopUp.SetActive(false);
		
		CoolingOff_PopUp.SetActive(false);
		Language_PopUp.SetActive(false);
		Agreement_PopUp.SetActive(false);
		Input_PopUp.SetActive(false);
		Recommended_PopUp.SetActive(false);
		
		ArenaPointInfo_PopUp.SetActive(false);
		DeployInfo_PopUp.SetActive(false);
		Quit_PopUp.SetActive(false);
		BattleSelectPopUp2.SetActive(false);
		ItemPromotionPopUp.SetActive(false);
		
		isPopUpOn = false;
	}
	
	/// <summary>
	/// The sound plays even when the current map is tapped again, but the marker stays put in that
	/// case. The marker sits 1 unit left of and 4 units above the chosen button, so a button at
	/// (100, 50) puts it at (99, 54). n must be a valid index into _imgDefMapButton.
	/// </summary>
	public void EventDefMapSelect(int n) {
		ScSound.guSound.PlayButtonSound();
		if(_nDefMapNow == n) {
			return;
		}
		
		_imgDefMapSelect.transform.localPosition = new Vector2(_imgDefMapButton[n].transform.localPosition.x - 1,_imgDefMapButton[n].transform.localPosition.y + 4);
		_nDefMapNow = n;
	}
	
	/// <summary>
	/// Codes 19 and 20 select option tabs 0 and 1, and 34 and 42 show and hide the credits. Any
	/// other code returns after only the sound.
	/// </summary>
	public void EventOptionPopUp(int n) {
		ScSound.guSound.PlayButtonSound();
		switch(n) {
		case 19:
			SetOptionTab(0);
			break;
		case 20:
			SetOptionTab(1);
			break;
		case 34:
			Credit.SetActive(true);
			break;
		case 42:
			Credit.SetActive(false);
			break;
		default:
			return;
		}
	}

	/// <summary>
	/// Codes 37, 38 and 39 write 2, 1 and 0 into save slot [1,0]. Each later pair of codes writes 1
	/// or 0 into one slot from [1,2] to [1,6], for example 22 and 23 for [1,2].
	/// </summary>
	public void EventOptionPopUpBtnSetting(int n) {
		ScSound.guSound.PlayButtonSound();
		switch(n) {
		case 37:
			ScClientSaveData.gSaveData.nClientSaveData[1, 0] = 2;
			break;
		case 38:
			ScClientSaveData.gSaveData.nClientSaveData[1, 0] = 1;
			break;
		case 39:
			ScClientSaveData.gSaveData.nClientSaveData[1, 0] = 0;
			break;
		case 22:
			ScClientSaveData.gSaveData.nClientSaveData[1,2] = 1;
			break;
		case 23:
			ScClientSaveData.gSaveData.nClientSaveData[1,2] = 0;
			break;
		case 24:
			ScClientSaveData.gSaveData.nClientSaveData[1,3] = 1;
			break;
		case 25:
			ScClientSaveData.gSaveData.nClientSaveData[1,3] = 0;
			break;
		case 26:
			ScClientSaveData.gSaveData.nClientSaveData[1,4] = 1;
			break;
		case 27:
			ScClientSaveData.gSaveData.nClientSaveData[1,4] = 0;
			break;
		case 28:
			ScClientSaveData.gSaveData.nClientSaveData[1,5] = 1;
			break;
		case 29:
			ScClientSaveData.gSaveData.nClientSaveData[1,5] = 0;
			break;
		case 30:
			ScClientSaveData.gSaveData.nClientSaveData[1,6] = 1;
			break;
		case 31:
			ScClientSaveData.gSaveData.nClientSaveData[1,6] = 0;
			break;
		}
		// These three calls run even when no case matched. The UI is refreshed from the new
		// values, then the save data is written and the options are applied.
		SetOptionPopUpUI();
		ScClientSaveData.gSaveData.SetWrite();
		ScGData.gData.SetOption();
	}

	/// <summary>
	/// Codes 45 to 47 pick entries 0 to 2 of _strEvent. Any other code leaves strTemp as
	/// string.Empty, and that value is still passed to Application.OpenURL.
	/// </summary>
	public void EventEvBannerPopUp(int n) {
		ScSound.guSound.PlayButtonSound();
		string strTemp = string.Empty;
		switch(n) {
		case 45:
			strTemp = _strEvent[0];
			break;
		case 46:
			strTemp = _strEvent[1];
			break;
		case 47:
			strTemp = _strEvent[2];
			break;
		}
		Application.OpenURL(strTemp);
	}

	/// <summary>
	/// Codes 52 and 53 flip one agreement flag and its checkmark. Codes 54 and 55 hide both
	/// agreement panels and open the detail view, with two texts for the first agreement or one
	/// text for the second. Code 56 goes back to the list.
	/// </summary>
	public void EventAgreementPopUp(int n) {
		ScSound.guSound.PlayButtonSound();
		switch(n) {
		case 52:
			if(!isAgree[0]) {
				isAgree[0] = true;
				AgreementCheck[0].SetActive(true);
			}else {
				isAgree[0] = false;
				AgreementCheck[0].SetActive(false);
			} 
			break;
		case 53:
			if(!isAgree[1]) {
				isAgree[1] = true;
				AgreementCheck[1].SetActive(true);
			}else {
				isAgree[1] = false;
				AgreementCheck[1].SetActive(false);
			}
			break;
		case 54:
			Agreement[0].SetActive(false);
			Agreement[1].SetActive(false);
			AgreementDetail.SetActive(true);
			txAgreementTitle.text = ScLoadLanguage.gLoadLanguage.getString("tx_Title_Agreement0" );
			SetAgreementPopUp(ScLoadLanguage.gLoadLanguage.getString("tx_Agreement0"), ScLoadLanguage.gLoadLanguage.getString("tx_Agreement1"));
			break;
		case 55:
			Agreement[0].SetActive(false);
			Agreement[1].SetActive(false);
			AgreementDetail.SetActive(true);
			txAgreementTitle.text = ScLoadLanguage.gLoadLanguage.getString("tx_Title_Agreement2" );
			SetAgreementPopUp(ScLoadLanguage.gLoadLanguage.getString("tx_Agreement2"), string.Empty);
			break;
		case 56:
			Agreement[0].SetActive(true);
			Agreement[1].SetActive(true);
			AgreementDetail.SetActive(false);
			txAgreementTitle.text = ScLoadLanguage.gLoadLanguage.getString("tx_Title_Agreement" );
			// Scroll inertia is stopped before the content is reset to y = 200. Leftover velocity
			// would otherwise carry the content away from the reset position.
			AgreementScroll.GetComponent<ScrollRect>().StopMovement();
			AgreementContent.transform.localPosition = new Vector3(AgreementContent.transform.localPosition.x, 200f, AgreementContent.transform.localPosition.z);
			break;
		}
		// This runs after every code. Button 57 is enabled only when both flags are set, so
		// isAgree {true, false} leaves it disabled.
		if(isAgree[0] && isAgree[1]) {
			btn[57].interactable = true;
		} else {
			btn[57].interactable = false;
		}
	}

	/// <summary>
	/// The chosen index is kept in _nSelectLanguage before the language pop-up closes. The confirm
	/// pop-up of type 21 then receives that index.
	/// </summary>
	public void EventLanguagePopUp(int n) {
		ScSound.guSound.PlayButtonSound();
		_nSelectLanguage = n;
		Language_PopUp.SetActive(false);
		SetConfirmPopUp(21, _nSelectLanguage);
	}

	/// <summary>
	/// Codes 63 and 64 pick the first or second quit banner URL from the global data.
	/// </summary>
	public void EventQuitPopUp(int n) {
		ScSound.guSound.PlayButtonSound();
		string strTemp = string.Empty;
		switch(n) {
		case 63:
			strTemp = ScGData.gData.strQuitBannerURL[0];
			break;
		case 64:
			strTemp = ScGData.gData.strQuitBannerURL[1];
			break;
		}
		Application.OpenURL(strTemp);
	}

	/// <summary>
	/// Codes 21 and 22 step the reward index backward or forward, wrapping inside 0..1. From 0,
	/// code 21 gives -1, which wraps to 1; from 1, code 22 gives 2, which wraps to 0. Code 23
	/// closes the pop-up and clears isPopUpOn.
	/// </summary>
	public void EventArenaReward(int n) {
		ScSound.guSound.PlayButtonSound();
		switch(n) {
		case 21:
			_nRewardListNow--;
			if(_nRewardListNow < 0) {
				_nRewardListNow = 1;
			}
			SetArenaRewardList();
			break;
		case 22:
			_nRewardListNow++;
			if(_nRewardListNow > 1) {
				_nRewardListNow = 0;
			}
			SetArenaRewardList();
			break;
		case 23:
			BlackBG.SetActive(false);
			ArenaRewardPopUp.SetActive(false);
			isPopUpOn = false;
			break;
		default:
			return;
		}
	}

	/// <summary>
	/// All three lists are hidden first, then index 0 shows _RewardAtt and index 1 shows
	/// _RewardStreak. This method never shows _RewardDef.
	/// </summary>
	public void SetArenaRewardList() {
		_RewardAtt.SetActive(false);
		_RewardDef.SetActive(false);
		_RewardStreak.SetActive(false);		
		switch(_nRewardListNow) {
		case 0:
			_RewardAtt.SetActive(true);
			break;
		case 1:
			_RewardStreak.SetActive(true);
			break;
		}
	}
	
	/// <summary>
	/// The coroutine waits frame by frame for the server reply. On "ok" it opens the nickname input
	/// pop-up with confirm type 41, and on "already" it shows the count of recommendations made.
	/// Any other result shows the recommendation error message.
	/// </summary>
	public IEnumerator SetRecommendPopUp() {
		while(!ScNetMgr.guNetMgr.GetIsServerComplete()) {
			yield return null;
		}
		if(ScNetMgr.guNetMgr.GetNetResultDataStr()[0] == "ok") {
			SetInputPopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Recommend") , ScLoadLanguage.gLoadLanguage.getString("tx_Recommend" ) + "\n" + string.Format("<color=#ff2f19><size=22>{0}</size></color>", ScLoadLanguage.gLoadLanguage.getString("tx_NickNameInfo" )), ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Placeholder_RecommendNickName"), 41);
		} else if(ScNetMgr.guNetMgr.GetNetResultDataStr()[0] == "already") {
			// The second result string is the count. A reply {"already", "3"} shows the label, two
			// spaces and "3 / 10" in orange.
			Recommended_PopUp.transform.FindChild("tx_RecommendedCount").GetComponent<Text>().text = string.Format("<color=#ff6609>{0}</color>", ScLoadLanguage.gLoadLanguage.getString("tx_RecommendedCount" ) + "  " + ScNetMgr.guNetMgr.GetNetResultDataStr()[1] + " / " + 10);
			SetPopUpUI(Recommended_PopUp);
		} else {
			SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message") , ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_RecommendError"), 0 );
		}
		yield break;
	}

	/// <summary>
	/// On "ok" the message names the nickname typed into _txInputField in red, and new mark 1 in
	/// the town is switched on. Each error result shows its own message with code 39, while success
	/// uses 0.
	/// </summary>
	public IEnumerator SetRecommend() {
		while(!ScNetMgr.guNetMgr.GetIsServerComplete()) {
			yield return null;
		}
		if(ScNetMgr.guNetMgr.GetNetResultDataStr()[0] == "ok") {
			SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message") , string.Format(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_ResultRecommend" ),  "<color=red>" + _txInputField.text + "</color>"), 0 );
			ScTown.gTown.objNewMark[1].SetActive(true);
		} else if(ScNetMgr.guNetMgr.GetNetResultDataStr()[0] == "ErrorNoUser") {
			SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message") , ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_NotExistNickName"), 39 );
		} else if(ScNetMgr.guNetMgr.GetNetResultDataStr()[0] == "ErrorOverRecom") {
			SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message") , ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_CannotRecommend"), 39 );
		} else if(ScNetMgr.guNetMgr.GetNetResultDataStr()[0] == "ErrorAlreadyRecom") {
			SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message") , ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_ConnectError"), 39 );
		} else if(ScNetMgr.guNetMgr.GetNetResultDataStr()[0] == "ErrorCantMe") {
			SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message") , ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_CantMe"), 39 );
		} else {
			SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message") , ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_RecommendError"), 39);
		}
	}
	
	/// <summary>
	/// All listeners are removed first so that reopening the pop-up does not stack confirm
	/// handlers. The lambda captures nType, so the confirm button calls EventPopupMenu with the
	/// type given here. The input text is cleared on every open.
	/// </summary>
	public void SetInputPopUp(string strTitle, string strMsg, string strPlacehoder, int nType) {
		btn[58].onClick.RemoveAllListeners();
		btn[58].onClick.AddListener(()=>EventPopupMenu(nType));
		Input_PopUp.transform.FindChild("InputField").GetComponent<InputField>().text = string.Empty;
		Input_PopUp.transform.FindChild("tx_Title").GetComponent<Text>().text = strTitle;
		Input_PopUp.transform.FindChild("tx_Msg").GetComponent<Text>().text = strMsg;
		Input_PopUp.transform.FindChild("InputField/Placeholder").GetComponent<Text>().text = strPlacehoder;
		SetPopUpUI(Input_PopUp);
	}
	
	/// <summary>
	/// The coupon input pop-up uses confirm type 42.
	/// </summary>
	public void SetCouponPopUp() {
		SetInputPopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Coupon" ), ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_Coupon"), ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Placeholder_Coupon"), 42);
	}

	/// <summary>
	/// The branching matches SetRecommend. Success shows the coupon message and switches on new
	/// mark 1, and every failure message uses code 40.
	/// </summary>
	public IEnumerator SetCoupon() {
		while(!ScNetMgr.guNetMgr.GetIsServerComplete()) {
			yield return null;
		}
		if(ScNetMgr.guNetMgr.GetNetResultDataStr()[0] == "ok") {
			SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message") , ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_CouponOk"),0 );
			ScTown.gTown.objNewMark[1].SetActive(true);
		} else if(ScNetMgr.guNetMgr.GetNetResultDataStr()[0] == "ErrorNotCoupon") {
			SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message") , ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_WrongCoupon"), 40 );
		} else if(ScNetMgr.guNetMgr.GetNetResultDataStr()[0] == "ErrorAlreadyCoupon") {
			SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message") , ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_AlreadyCoupon"), 40 );
		} else if(ScNetMgr.guNetMgr.GetNetResultDataStr()[0] == "ErrorTimeOver") {
			SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message") , ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_TimeOver"), 40 );
		}else if(ScNetMgr.guNetMgr.GetNetResultDataStr()[0] == "ErrorAlreadyUse") {
			SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message") , ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_AlreadyUse"), 40 );
		} else {
			SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message") , ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_CouponError"), 40 );
		}
	}
	
	/// <summary>
	/// On iPhone and Android the coroutine first waits for isReviewOn to turn false. On other
	/// platforms it sends the request at once.
	/// </summary>
	public IEnumerator SetReviewReward() {
		if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
			while(isReviewOn) {
				yield return null;
			}
		}
		BlackBG.SetActive(true);
		// The payload joins save slot [2,13], three zeros, the user sequence and the user ID with
		// "=", ending in "=". A slot value of 5, sequence "77" and ID "abc" give
		// "5=0=0=0=77=abc=". Request code 3220 is used, and the black background blocks input
		// until the reply arrives.
		ScNetMgr.guNetMgr.SetNetCallData(ScClientSaveData.gSaveData.nClientSaveData[2,13] + "=0=0=0=" + ScGData.gData.strUserSeq + "=" + ScGData.gData.strUserID +  "=", true, 3220);
		ScNetMgr.guNetMgr.StartCoroutine("NetSendData");
		while(!ScNetMgr.guNetMgr.GetIsServerComplete()) {
			yield return null;
		}
		BlackBG.SetActive(false);
		// On "ok" the top money display is refreshed, the shop result effect plays, the reward
		// pop-up opens and nReviewNum is set to 1. Any other result shows the communication error.
		if(ScNetMgr.guNetMgr.GetNetResultDataStr()[0].ToString() == "ok") {
			StartCoroutine(ScTopMenu.gTopMenu.SetTopMoneyCash());		
			StartCoroutine(PlayShopResultPopUPEff());
			SetRewardPopUp(16, ScGData.gData.nRewardImgNum[ScGData.gData.GetRewardArrNum(11001)], 50);
			ScUserData.gUserData.nReviewNum = 1;
		} else {
			SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message"), ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_CommunicationError" ), 0);
		}
	}
}

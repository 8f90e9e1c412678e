/*
 * Posts a staged request to a game server endpoint chosen by a call number and parses the reply
 * into arrays that other scripts read. A caller first stages a payload and call number with
 * SetNetCallData. The NetSendData coroutine then posts it as the form field "revdata" to the URL
 * SelectUrl returns, waits up to seven seconds, and splits the reply into alarm, data and Hangle
 * sections. _bIsServerComplete turns true only after a reply is parsed, so callers poll
 * GetIsServerComplete before reading the result getters. Failures show a localized popup through
 * ScLoadLanguage and ScPopUpMenu instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ProjectTDLL;

public class ScNetMgr : MonoBehaviour 
{
	private string _strServerMain;
	private string _strServerAlternative;

	private string _enc_chars;
	//
	private string _strEncData;							// 접속 데이터
	/// <summary>
	/// Holds the payload actually posted: the encrypted or unchanged copy chosen in SetNetCallData.
	/// </summary>
	private string _strSendEncData;						// 보낸 데이터(z형식 데이터)
	/// <summary>
	/// Raw reply text before it is split; it is compared against "NoServer" before parsing.
	/// </summary>
	private string _strSendWebData;						// 받은 데이터
	//
	private int _nNetCallNum;
	//
	private bool _bIsServerComplete;
	/// <summary>
	/// True from the moment NetSendData starts posting until a reply has been parsed; callers can
	/// also set it through SetIsNowConnecting.
	/// </summary>
	private bool _bIsNowConnecting;
	//
	private string[] _astrTempSplit;
	//
	private string[] _astrNetResultAll;
	/// <summary>
	/// Each of these result arrays is replaced by a fresh array on every parsed reply, so a caller
	/// holding an old reference keeps the old values. A section missing from a reply leaves the
	/// previous array in place, and all of them stay null before the first reply.
	/// </summary>
	private string[] _astrNetResultData;
	private string[] _astrNetResultHangle;
	private string[] _astrNetResultAlarm;

	public string nowUrl;

	// user data
	public static string strUserId;
	public static string strUserPass;
	public static string strUserPass2;
	public static string strUserGold;
	/// <summary>
	/// Only strUserCash starts as an empty string; the other user fields start as null.
	/// </summary>
	public static string strUserCash = string.Empty;

	public static ScNetMgr guNetMgr = null;

	/// <summary>
	/// Matches the '=' that NetSendData and the SetNetResult methods split reply sections on.
	/// </summary>
	public const string SPACE = "=";										// 보내는 데이터의 구분자

	// 통신 번호 (SelectUrl)
	public enum SERVER_PROTOCOL
	{
		/// <summary>
		/// Enum values are the same call numbers SelectUrl tests, so (int)SERVER_PROTOCOL.LOGIN
		/// gives 1101 and selects login.php.
		/// </summary>
		INSERT_USER	= 1050,													// 회원 가입
		LOGIN		= 1101,													// 로그인
	}

	public enum UserAction
	{
		/// <summary>
		/// ITEM_EXP and ITEM_REPAIR map to SelectUrl's 7201 and 7202 in the same way.
		/// </summary>
		ITEM_EXP	= 7201,													// 장비 강화
		ITEM_REPAIR	= 7202,													// 장비 승급
	}

	void Awake ()
	{
		guNetMgr = this;

		// Either delimiter ends a reply section, so "A===B---C" splits into three sections.
		_astrTempSplit = new string[]{"===", "---"};

		_strServerMain = "api.game.example";
		// Both hosts start equal. SetStrServerAlternative can later point only the numbers
		// SelectUrl builds from _strServerAlternative to another host.
		_strServerAlternative = _strServerMain;	// real

		_nNetCallNum = 0;

		_bIsServerComplete = false;
		_bIsNowConnecting = false;

		UnitObj.NetDllSetting();
	}
 
	public void SetNetCallData(string lstrEnc, bool nIsEnc, int lnCallNum)
	{
		// Only stages the request: the plain payload is kept in _strEncData, and the call number
		// decides the URL when NetSendData runs. Nothing is sent here.
		_strEncData = lstrEnc;
		_nNetCallNum = lnCallNum;

		if(nIsEnc)
			_strSendEncData = UnitObj.encrypt(lstrEnc);
		else
			_strSendEncData = lstrEnc;
	}

	private IEnumerator NetSendData()
	{
		float fLoadingTime = 0.0f;

		// The loading overlay is shown only when the current scene number is 1, but the normal
		// completion path hides it regardless.
		if(ScUserData.gUserData.nNowScene == 1)
			ScPopUpMenu.gPopUpMenu.NetLoading.SetActive(true);

		// Cleared before posting so a caller polling GetIsServerComplete cannot read the previous
		// reply as this one's result.
		_bIsServerComplete = false;

		_bIsNowConnecting = true;
		
		string url = SelectUrl(_nNetCallNum);
		
		WWWForm sendData = new WWWForm();

		sendData.AddField("revdata", _strSendEncData);

		WWW webSite = new WWW(url, sendData);

		// Time.deltaTime is summed once per frame, so the wait ends when the request finishes or
		// after about seven seconds of frames, around 420 frames at 60 per second.
		while(webSite.isDone == false && fLoadingTime < 7.0f)
		{
			fLoadingTime += Time.deltaTime;
			yield return null;
		}

		// A timeout shows the connect-error popup and ends the coroutine; _bIsServerComplete stays
		// false, so pollers see no result.
		if(fLoadingTime >= 7.0f)
		{
			ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message")
			                                       , ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_ConnectError")
			                                       , 26);
			yield break;
		}

		if(webSite.error == null)
		{
			_strSendWebData = webSite.text;
			
			// A reply of exactly "NoServer" skips parsing and shows the server-check popup
			// instead.
			if(_strSendWebData == "NoServer")
			{
				ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message")
				                                       , ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_ServerCheck")
				                                       , 34);
				yield break;
			}
			
			// Empty entries are kept (StringSplitOptions.None), so section positions stay fixed
			// even when one is blank.
			_astrNetResultAll = _strSendWebData.Split(_astrTempSplit, System.StringSplitOptions.None);
			
			// Sections 0 and 1 go through UnitObj.decrypt before being split on '=', while section
			// 2 is split as received. For example, a decrypted first section "1=ok" gives the
			// alarm array ["1", "ok"].
			if(_astrNetResultAll.Length > 0)		_astrNetResultAlarm = UnitObj.decrypt(_astrNetResultAll[0]).Split(new char[]{'='});
			if(_astrNetResultAll.Length > 1)		_astrNetResultData = UnitObj.decrypt(_astrNetResultAll[1]).Split(new char[]{'='});
			if(_astrNetResultAll.Length > 2)		_astrNetResultHangle = _astrNetResultAll[2].Split(new char[]{'='});

			// Only this path sets the completion flag and clears the connecting flag.
			_bIsServerComplete = true;
			_bIsNowConnecting = false;
		}
		else
		{
			// A transport error from WWW takes the same connect-error popup as the timeout.
			ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message")
			                                       , ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_ConnectError")
			                                       , 26);
			yield break;
		}

		// Reached only after a successful parse; the error paths above exit before it.
		ScPopUpMenu.gPopUpMenu.NetLoading.SetActive(false);
	}

	public string GetNetResultDecrypt(string str)
	{
		// Passes the string straight to UnitObj.decrypt, for callers that decrypt sections they
		// read through GetNetResultOriginalStr.
		return UnitObj.decrypt(str);
	}

	public string[] GetNetResultOriginalStr()
	{
		// Returns the reply sections as received, before any decryption or '=' splitting.
		return _astrNetResultAll;
	}

	public bool GetIsServerComplete()
	{
		return _bIsServerComplete; 
	}

	public void SetIsServerComplete(bool lbIsload)
	{
		_bIsServerComplete = lbIsload;
	}

	public bool GetIsNowConnecting()
	{
		return _bIsNowConnecting; 
	}
	
	public void SetIsNowConnecting(bool lbIsCon)
	{
		_bIsNowConnecting = lbIsCon;
	}

	public string[] GetNetResultDataStr()
	{
		return _astrNetResultData;
	}

	public string[] GetNetResultAlarm()
	{
		return _astrNetResultAlarm;
	}

	public void SetNetResultDataStr(string str)
	{
		// Overwrites the parsed data array by splitting the given string on '=', as NetSendData
		// does for section 1, but without decrypting it.
		_astrNetResultData = str.Split(new char[]{'='});
	}

	public void SetNetResultHanStr(string str)
	{
		// Same as SetNetResultDataStr, but for the Hangle array, which NetSendData also fills
		// without decryption.
		_astrNetResultHangle = str.Split(new char[]{'='});
	}

	public string[] GetNetResultHanStr()
	{
		return _astrNetResultHangle;
	}

	public void SetStrServerAlternative(string str)
	{
		// Affects only later calls to SelectUrl for numbers built on the alternative host.
		_strServerAlternative = str;
	}

	#region - Net Link
	public string SelectUrl(int lNetNumber)
	{
		// 버전 체크
		if(lNetNumber == 1001)			return "http://" + _strServerMain + "/projectt020/t_adata/get_ver_data.php";					// 버전 데이터 체크
		// The data endpoints under t_adata use _strServerAlternative, except 1001 and 1003, which
		// stay on _strServerMain; every other group uses _strServerMain.
		if(lNetNumber == 1002)			return "http://" + _strServerAlternative + "/projectt020/t_adata/get_system_data.php";			// 시스템 데이터
		if(lNetNumber == 1003)			return "http://" + _strServerMain + "/projectt020/t_adata/get_event_data.php";					// 이벤트 데이터
		if(lNetNumber == 1010)			return "http://" + _strServerAlternative + "/projectt020/t_adata/get_unit_data.php";			// 캐릭터 데이터
		if(lNetNumber == 1011)			return "http://" + _strServerAlternative + "/projectt020/t_adata/get_active_skill_data.php";	// 액티브 스킬 데이터
		// 계정
		if(lNetNumber == 1050)			return "http://" + _strServerMain + "/projectt020/t_member/join_reg.php";						// 회원 가입
		if(lNetNumber == 1101)			return "http://" + _strServerMain + "/projectt020/t_member/login.php";							// 로그인
		// 캐릭터
		if(lNetNumber == 1200)			return "http://" + _strServerMain + "/projectt020/t_unit/powerup.php";							// 캐릭터 강화
		if(lNetNumber == 1201)			return "http://" + _strServerMain + "/projectt020/t_unit/fusion.php";							// 캐릭터 합성
		if(lNetNumber == 1202) 			return "http://" + _strServerMain + "/projectt020/t_unit/awakening.php";						// 캐릭터 각성
		if(lNetNumber == 1203)			return "http://" + _strServerMain + "/projectt020/t_unit/sell.php";								// 캐릭터 판매
		if(lNetNumber == 1204)			return "http://" + _strServerMain + "/projectt020/t_unit/inventory_up.php";						// 캐릭터 슬롯 증가
		if(lNetNumber == 1205)			return "http://" + _strServerMain + "/projectt020/t_unit/evolution.php";						// 캐릭터 승급
		if(lNetNumber == 1206)			return "http://" + _strServerMain + "/projectt020/t_unit/sell_group.php";						// 캐릭터 판매 multi

		if(lNetNumber == 2100)			return "http://" + _strServerMain + "/projectt020/t_group/get_list_all.php";						// 캐릭터, 용병단 정보
		if(lNetNumber == 2201)			return "http://" + _strServerMain + "/projectt020/t_group/set_tacticsdata.php";					// 전술 설정

		// 메뉴  
		if(lNetNumber == 3010)
		{
			// 3010 is written as a block but behaves like the one-line cases around it.
			return "http://" + _strServerMain + "/projectt020/t_menu/get_gamedata.php";				// 게임 데이터 (로그인 연동)
		}

		if(lNetNumber == 3011)			return "http://" + _strServerMain + "/projectt020/t_pvp/get_pvp_data.php";						// PVP
		if(lNetNumber == 3012)			return "http://" + _strServerMain + "/projectt020/t_menu/get_mission_data.php";					// 미션
		if(lNetNumber == 3013)			return "http://" + _strServerMain + "/projectt020/t_menu/get_battle_data.php";					// 미궁, 전장
		if(lNetNumber == 3100)			return "http://" + _strServerMain + "/projectt020/t_menu/register_coupon.php";					// 쿠폰
		if(lNetNumber == 3200)			return "http://" + _strServerMain + "/projectt020/t_menu/set_tutorialdata.php";					// 튜토리얼 데이터 설정
		if(lNetNumber == 3210)			return "http://" + _strServerMain + "/projectt020/t_menu/set_tutorial3.php";					// 튜토리얼 데이터 설정
		if(lNetNumber == 3220)			return "http://" + _strServerMain + "/projectt020/t_menu/set_review.php";						// 리뷰 이벤트

		// 전투-미궁
		if(lNetNumber == 3300)			return "http://" + _strServerAlternative + "/projectt020/t_adata/get_labyrinth_data.php";		// 미궁 시작
		// Each battle mode pairs a start request on the alternative host (3300, 3400, 4001) with
		// list and end requests on the main host.
		if(lNetNumber == 3301)			return "http://" + _strServerMain + "/projectt020/t_battle/get_list_labyrinth.php";				// 미궁 몹 데이터
		if(lNetNumber == 3302)			return "http://" + _strServerMain + "/projectt020/t_battle/set_end_labyrinth.php";				// 미궁 종료 데이터
	  
		// 전투-전장
		if(lNetNumber == 3400)			return "http://" + _strServerAlternative + "/projectt020/t_adata/get_battlefield_data.php";		// 전장 시작
		if(lNetNumber == 3401)			return "http://" + _strServerMain + "/projectt020/t_battle/get_list_battlefield.php";			// 전장 몹 데이터
		if(lNetNumber == 3402)			return "http://" + _strServerMain + "/projectt020/t_battle/set_end_battlefield.php";				// 전장 종료 데이터

		// 전투-미션
		if(lNetNumber == 4001)			return "http://" + _strServerAlternative + "/projectt020/t_adata/get_mission_start.php";		// 미션 시작
		if(lNetNumber == 4002)			return "http://" + _strServerMain + "/projectt020/t_battle/get_list_mission.php";				// 미션 몹 데이터
		if(lNetNumber == 4003)			return "http://" + _strServerMain + "/projectt020/t_battle/get_list_boss.php";					// 미션 보스 데이터
		if(lNetNumber == 4200)			return "http://" + _strServerMain + "/projectt020/t_battle/set_end_mission.php";					// 미션 종료 데이터

		// 보상
		if(lNetNumber == 5001)			return "http://" + _strServerAlternative + "/projectt020/t_adata/get_reward_data.php";			// 전투 보상 데이터

		// PVP
		if(lNetNumber == 5010)			return "http://" + _strServerMain + "/projectt020/t_pvp/get_list_arena.php";						// 아레나
		if(lNetNumber == 5011)			return "http://" + _strServerMain + "/projectt020/t_pvp/set_end_arena.php";						// 아레나 종료
		if(lNetNumber == 5012)			return "http://" + _strServerMain + "/projectt020/t_pvp/get_list_opponent.php";					// 아레나 대전 상대 검색 
		if(lNetNumber == 5013)			return "http://" + _strServerMain + "/projectt020/t_pvp/get_list_ranking.php";					// 아레나 랭킹

		// 상점
		if(lNetNumber == 6000)			return "http://" + _strServerAlternative + "/projectt020/t_adata/get_shop_data.php";			// 상점 상품 리스트
		if(lNetNumber == 6200)			return "http://" + _strServerMain + "/projectt020/t_shop/buy_item.php";							// 상품 구매
		if(lNetNumber == 6300)			return "http://" + _strServerMain + "/projectt020/t_shop/buy_cash.php";							// 캐쉬 구매
		if(lNetNumber == 6400)			return "http://" + _strServerMain + "/projectt020/t_shop/view_ad.php";							// 광고 시청

		// 아이템
		if(lNetNumber == 7000)			return "http://" + _strServerAlternative + "/projectt020/t_adata/get_equip_data.php";			// 장비아이템 데이터
		if(lNetNumber == 7001)			return "http://" + _strServerAlternative + "/projectt020/t_adata/get_item_data.php";				// 소모아이템 데이터
		if(lNetNumber == 7100)			return "http://" + _strServerMain + "/projectt020/t_item/get_list_item.php";						// 유저 아이템 리스트 
		if(lNetNumber == 7200)			return "http://" + _strServerMain + "/projectt020/t_item/equip.php";								// 장비 착용
		if(lNetNumber == 7201)			return "http://" + _strServerMain + "/projectt020/t_item/powerup.php";							// 장비 강화
		if(lNetNumber == 7202)			return "http://" + _strServerMain + "/projectt020/t_item/promotion.php";							// 장비 승급
		if(lNetNumber == 7203)			return "http://" + _strServerMain + "/projectt020/t_item/sell.php";								// 장비 판매
		if(lNetNumber == 7204)			return "http://" + _strServerMain + "/projectt020/t_item/inventory_up.php";						// 장비 슬롯 증가
		if(lNetNumber == 7205)			return "http://" + _strServerMain + "/projectt020/t_item/unequip.php";							// 장비 해제

		// 퀘스트
		if(lNetNumber == 8000) 			return "http://" + _strServerAlternative + "/projectt020/t_adata/get_quest_data.php";			// 퀘스트 데이터
		if(lNetNumber == 8100)			return "http://" + _strServerMain + "/projectt020/t_quest/get_list_quest.php";					// 유저 진행도
		if(lNetNumber == 8200)			return "http://" + _strServerMain + "/projectt020/t_quest/clear_quest.php";						// 일간, 주간 퀘스트 클리어
		if(lNetNumber == 8201)			return "http://" + _strServerMain + "/projectt020/t_quest/clear_group.php";						// 일간, 주간 퀘스트 클리어 - multi

		// 메일
		if(lNetNumber == 9100)			return "http://" + _strServerMain + "/projectt020/t_mail/get_list_mail.php";						// 메일 리스트
		if(lNetNumber == 9200)			return "http://" + _strServerMain + "/projectt020/t_mail/get_mail_item.php";						// 메일 아이템 수령

		// 친구
		if(lNetNumber == 10100) 		return "http://" + _strServerMain + "/projectt020/t_friend/get_list_recom.php";					// 추천 친구 리스트
		if(lNetNumber == 10101)			return "http://" + _strServerMain + "/projectt020/t_friend/get_list_friend.php";					// 친구 리스트
		if(lNetNumber == 10102) 		return "http://" + _strServerMain + "/projectt020/t_friend/search_user.php";					// 친구 검색
		if(lNetNumber == 10103) 		return "http://" + _strServerMain + "/projectt020/t_friend/get_visit_data.php";					// 친구 무덤에 방문
		if(lNetNumber == 10104) 		return "http://" + _strServerMain + "/projectt020/t_friend/get_list_supporter.php";				// 서포트 캐릭터 리스트 요청
		if(lNetNumber == 10200) 		return "http://" + _strServerMain + "/projectt020/t_friend/add_friend.php";						// 친구 요청
		if(lNetNumber == 10201) 		return "http://" + _strServerMain + "/projectt020/t_friend/accept_friend.php";					// 친구 요청 수락
		if(lNetNumber == 10202) 		return "http://" + _strServerMain + "/projectt020/t_friend/reject_friend.php";					// 친구 요청 거절
		if(lNetNumber == 10203) 		return "http://" + _strServerMain + "/projectt020/t_friend/delete_friend.php";					// 친구 삭제
		if(lNetNumber == 10204) 		return "http://" + _strServerMain + "/projectt020/t_friend/send_present.php";					// 추억의 다이아 보완

		if(lNetNumber == 10300) 		return "http://" + _strServerMain + "/projectt020/t_friend/get_recommend.php";					// 추천 코드 초대 여부 및 추천코드
		if(lNetNumber == 10301) 		return "http://" + _strServerMain + "/projectt020/t_friend/send_recommend.php";					// 추천 코드 보상 수령
		if(lNetNumber == 10302) 		return "http://" + _strServerMain + "/projectt020/t_friend/facebookfeed.php";					// 페이스북 피드

		// The returned text includes the unmatched number, so 9999 ends the message with "9999".
		return("잘못된 링크 입니다 => " + lNetNumber);
	}
	#endregion

}

/*
 * Runs the result presentations under the main menu's result overlay. For a unit, it shows a
 * loading scene with two characters, then a win or lose scene. It also shows power-up results for
 * an inventory item or an equipped item, and promotion results for either. Start caches every
 * panel, position and sprite and wires the three OK buttons, so it must run before any other
 * method. Each coroutine waits for ScNetMgr.guNetMgr.GetIsServerComplete before reading the
 * updated data, then writes the values into ScUserData and refreshes the item list, equip menu and
 * unit menu displays. isResultDirection is raised when a promotion sequence begins and cleared
 * when an OK button closes the overlay.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

public class ScResultEff : MonoBehaviour {
	public GameObject UnitResultEffect;
	/// <summary>
	/// Set by CreateResultChar and replaced on each call; ProcUnitResultEff reads its "unit" child
	/// to switch the animation.
	/// </summary>
	public GameObject ResultUnit;					// 플레이어 캐릭터
	/// <summary>
	/// Spawned by CreateResultLoadingChar together with ResultLoadUnit2, and destroyed by
	/// CreateResultChar.
	/// </summary>
	public GameObject ResultLoadUnit1;				// 플레이어 캐릭터
	public GameObject ResultLoadUnit2;				// 플레이어 캐릭터
	public GameObject Result;
	public GameObject ResultLoading;

	public GameObject ItemResult;
	public GameObject ItemPromotionLoading;
	public GameObject ItemPromotionResult;

	/// <summary>
	/// Set true by both promotion coroutines; cleared by Start and by EventUnitResultEffect.
	/// </summary>
	public bool isResultDirection = false;

	Image imgItemGaege;

	Sprite spSuccess;
	Sprite spFail;

	/// <summary>
	/// The index of each button is the value it passes to EventUnitResultEffect: 0 is the unit
	/// result, 1 the item power-up result, 2 the promotion result.
	/// </summary>
	Button[] btn;								// 버튼

	Image imgResult;							// 결과 컷씬 텍스트

	/// <summary>
	/// World positions read once in Start; each spawned character is placed here first and only
	/// then parented to its panel.
	/// </summary>
	Vector3 vResultPos;
	Vector3 vResultLoadingPos1;
	Vector3 vResultLoadingPos2;

	/// <summary>
	/// The "TryItem" cards inside the power-up and promotion result panels; the promotion
	/// coroutines fill _objPromotionResultItem with the new item.
	/// </summary>
	GameObject _objPowerUpResultItem;
	GameObject _objPromotionResultItem;

	/// <summary>
	/// Assigned in Start, so it is null until this component's Start has run.
	/// </summary>
	public static ScResultEff gResultEff;

	// Use this for initialization
	void Start () {
		// Published first, so the lambdas and the coroutines below can reach this instance through
		// the static.
		gResultEff = this;

		btn = new Button[3];

		// Every lookup starts from the main menu's ResultEffect, so ScMainMenu.gMainMenu must
		// already be set. If a path is missing, FindChild returns null and the following
		// .gameObject or GetComponent access throws.
		UnitResultEffect = ScMainMenu.gMainMenu.ResultEffect.transform.FindChild("ResultEffect UI").gameObject;
		Result = UnitResultEffect.transform.FindChild("UnitResult").gameObject;
		ResultLoading = UnitResultEffect.transform.FindChild("UnitResultLoading").gameObject;

		ItemResult = UnitResultEffect.transform.FindChild("ItemResult").gameObject;
		ItemPromotionLoading = UnitResultEffect.transform.FindChild("ItemPromotionLoading").gameObject;
		ItemPromotionResult = UnitResultEffect.transform.FindChild("ItemPromotionResult").gameObject;

		_objPowerUpResultItem = ItemResult.transform.FindChild("TryItem").gameObject;
		_objPromotionResultItem = ItemPromotionResult.transform.FindChild("TryItem").gameObject;

		// If a path does not resolve, Resources.Load returns null and the "as" cast keeps it null,
		// so the win or lose image would be blank.
		spSuccess = Resources.Load ("Images/BattleUI/ImageBattleResult/Img_TXT_Win", typeof(Sprite)) as Sprite;
		spFail = Resources.Load ("Images/BattleUI/ImageBattleResult/Img_TXT_Lose", typeof(Sprite)) as Sprite;

		imgResult = UnitResultEffect.transform.FindChild("UnitResult/img_Result").GetComponent<Image>();;

		vResultPos = UnitResultEffect.transform.FindChild("UnitResult/ResultPos").transform.position;
		vResultLoadingPos1 = UnitResultEffect.transform.FindChild("UnitResultLoading/ResultLoadingPos1").transform.position;
		vResultLoadingPos2 = UnitResultEffect.transform.FindChild("UnitResultLoading/ResultLoadingPos2").transform.position;

		imgItemGaege = ItemResult.transform.FindChild("img_BG_Guage3").GetComponent<Image> ();

		btn[0] = UnitResultEffect.transform.FindChild("UnitResult/btn_Ok").GetComponent<Button>();
		btn[1] = UnitResultEffect.transform.FindChild("ItemResult/btn_Ok").GetComponent<Button>();
		btn[2] = UnitResultEffect.transform.FindChild("ItemPromotionResult/btn_Ok").GetComponent<Button>();

		// Each listener passes a fixed index, so one handler knows which panel to hide.
		btn[0].onClick.AddListener (() => {
			EventUnitResultEffect(0);
		});

		btn[1].onClick.AddListener (() => {
			EventUnitResultEffect(1);
		});

		btn[2].onClick.AddListener (() => {
			EventUnitResultEffect(2);
		});

		// Every action button on both result cards is hidden, so the cards show no item actions.
		_objPowerUpResultItem.transform.FindChild("btn_Equip").gameObject.SetActive(false);
		_objPowerUpResultItem.transform.FindChild("btn_Promotion").gameObject.SetActive(false);
		_objPowerUpResultItem.transform.FindChild("btn_PowerUp").gameObject.SetActive(false);
		_objPowerUpResultItem.transform.FindChild("btn_Sell").gameObject.SetActive(false);
		_objPowerUpResultItem.transform.FindChild("btn_SelectOff").gameObject.SetActive(false);
		_objPowerUpResultItem.transform.FindChild("btn_Select").gameObject.SetActive(false);

		_objPromotionResultItem.transform.FindChild("btn_Equip").gameObject.SetActive(false);
		_objPromotionResultItem.transform.FindChild("btn_Promotion").gameObject.SetActive(false);
		_objPromotionResultItem.transform.FindChild("btn_PowerUp").gameObject.SetActive(false);
		_objPromotionResultItem.transform.FindChild("btn_Sell").gameObject.SetActive(false);
		_objPromotionResultItem.transform.FindChild("btn_SelectOff").gameObject.SetActive(false);
		_objPromotionResultItem.transform.FindChild("btn_Select").gameObject.SetActive(false);

		isResultDirection = false;

		// The overlay is hidden only after all references are cached; the loading and promotion
		// methods reactivate it.
		ScMainMenu.gMainMenu.ResultEffect.SetActive (false);
	}

	// 컷씬 끝나면 Idle 플레이
	public IEnumerator ProcUnitResultEff(){

		// Polls once per frame until the current clip ends. It then crossfades to the idle clip,
		// whose name is built from the image number, for example image number 3 gives "Unit3Idle".
		while(ResultUnit.transform.FindChild("unit").GetComponent<Animation>().isPlaying)
			yield return null;
		
		ResultUnit.transform.FindChild("unit").GetComponent<Animation>().CrossFade("Unit" +
            (ScUserData.gUserData.nImgNum[ScGData.gData.nResultCharaNum]).ToString() + "Idle");
	}

	// 로딩 연출
	public IEnumerator CreateResultLoadingChar(){
		// The overlay and the loading panel are opened before spawning, so the characters appear
		// inside the visible hierarchy.
		ScMainMenu.gMainMenu.ResultEffect.SetActive (true);

		ResultLoading.SetActive(true);

		// The detail character and the used character are spawned at the two loading positions,
		// rotated 180 degrees about Y.
		ResultLoadUnit1 = Instantiate(ScLoadAsset.gAsset.pfChar [ScUserData.gUserData.nImgNum [ScGData.gData.nCharaDetailNum]], vResultLoadingPos1, Quaternion.Euler(0, 180, 0)) as GameObject;
		ResultLoadUnit2 = Instantiate(ScLoadAsset.gAsset.pfChar [ScUserData.gUserData.nImgNum [ScGData.gData.nCharaUseNum]], vResultLoadingPos2, Quaternion.Euler(0, 180, 0)) as GameObject;

		ResultLoadUnit1.transform.parent = ResultLoading.transform;
		ResultLoadUnit2.transform.parent = ResultLoading.transform;

		// The scale is multiplied, so it compounds on the prefab's own scale: a scale of 1 becomes
		// 1.5, and 2 would become 3.
		ResultLoadUnit1.transform.localScale *= 1.5f;
		ResultLoadUnit2.transform.localScale *= 1.5f;

		// The fixed wait comes before the server poll, so the loading scene lasts at least two
		// seconds even if the server answered earlier.
		yield return new WaitForSeconds (2f);

		while (!ScNetMgr.guNetMgr.GetIsServerComplete ()) {
			yield return null;
		}

		// The asset loader is handed the result character's image number; CreateResultChar later
		// removes both loading characters.
		StartCoroutine(ScLoadAsset.gAsset.ResultCharacterLoad (ScUserData.gUserData.nImgNum [ScGData.gData.nResultCharaNum]));
		yield return null;
	}

	// 유닛창 클릭 시 캐릭터 생성
	public void CreateResultChar(bool isResult)	// isResult : 성공여부(true:성공,false:실패)
	{
		// The loading characters are removed before the result panel opens, so the two scenes
		// never show together.
		Destroy (ResultLoadUnit1);
		Destroy (ResultLoadUnit2);

		// Any earlier result character is destroyed, so repeated results do not stack models in
		// the panel.
		if(ResultUnit != null)
		{
			Destroy(ResultUnit);
		}

		ResultLoading.SetActive(false);
		Result.SetActive(true);

		ResultUnit = Instantiate(ScLoadAsset.gAsset.pfChar[ScUserData.gUserData.nImgNum[ScGData.gData.nResultCharaNum]], vResultPos, Quaternion.Euler(0, 180, 0)) as GameObject;
        ResultUnit.transform.parent = Result.transform;
		// The scale is doubled on top of the prefab's scale: 1 becomes 2.
		ResultUnit.transform.localScale *= 2;

		if(isResult){		// 승리시
			imgResult.sprite = spSuccess;
            // On success, the Win clip plays when the model has one, and the Att clip otherwise;
            // GetClip returns null for a missing name. With image number 5, the code looks for
            // "Unit5Win" and falls back to "Unit5Att".
            if (ResultUnit.transform.
                FindChild("unit").GetComponent<Animation>().GetClip("Unit" + (ScUserData.gUserData.nImgNum[ScGData.
                    gData.nResultCharaNum]).ToString() + "Win") == null)
            {
                ResultUnit.transform.FindChild("unit").GetComponent<Animation>().CrossFade("Unit" +
                    (ScUserData.gUserData.nImgNum[ScGData.gData.nResultCharaNum]).ToString() + "Att");
            }
            else
            {
                ResultUnit.transform.FindChild("unit").GetComponent<Animation>().CrossFade("Unit" +
                    (ScUserData.gUserData.nImgNum[ScGData.gData.nResultCharaNum]).ToString() + "Win");
            }
			// ProcUnitResultEff switches to idle once the chosen clip ends; on failure no clip is
			// started and only the sprite changes.
			StartCoroutine(ProcUnitResultEff());
		}
		else{				// 실패시
			imgResult.sprite = spFail;
		}
	}

	public IEnumerator SetItemResult(){
		// Button input stays blocked for the whole sequence and is released only at the end, so
		// this coroutine must run to completion.
		ScPopUpMenu.gPopUpMenu.SetButtonBlock (true);
		while (!ScNetMgr.guNetMgr.GetIsServerComplete ())
			yield return null;

		ScItemPowerUp.gItemPowerUp.objPowerUpEff.SetActive(true);

		// After nUseItemNum is subtracted, nNowBtnIndex is the slot nBase used for every read and
		// write below.
		ScItemList.gItemList.nNowBtnIndex -= ScItemPowerUp.gItemPowerUp.nUseItemNum;
		int nBase = ScItemList.gItemList.nNowBtnIndex;
		int nIndex = ScUserData.gUserData.nItemArrNum [nBase];
		string strName = ScGData.gData.strItemName [nIndex];
		int[] nAddStat = new int[2];
		string[] sAddStatName = new string[2];
		int nPowerUp = ScUserData.gUserData.nItemPowerUp [nBase];
		int nGrade = ScGData.gData.nItemGrade [nIndex];

		int nTotalExp = ScItemList.gItemList.nTotalExp;
		// Exp is stored cumulatively at 100 per level, with the level capped at 5. Example: stored
		// exp 150, level 1 and nTotalExp 120 give (120 + 150) / 100 = 2, so 1 level is gained.
		// With 480 stored and 200 added, 6 is clamped to 5.
		int nPowerUpExp = ScUserData.gUserData.nItemPowerUpExp [ScItemList.gItemList.nNowBtnIndex] - (ScUserData.gUserData.nItemPowerUp [ScItemList.gItemList.nNowBtnIndex] * 100);
		int nPowerUpNum = Mathf.Clamp ((nTotalExp + ScUserData.gUserData.nItemPowerUpExp [ScItemList.gItemList.nNowBtnIndex])/100, 0, 5) - ScUserData.gUserData.nItemPowerUp [ScItemList.gItemList.nNowBtnIndex];
		float fPowerUpPer = (nTotalExp + nPowerUpExp) / 100f;

		ScUserData.gUserData.nItemPowerUp [nBase] += nPowerUpNum;
		// Exp keeps accumulating past the cap; only the level is clamped.
		ScUserData.gUserData.nItemPowerUpExp [nBase] += ScItemList.gItemList.nTotalExp;

		for (int a = 0; a < 2; a++) {
			// Displayed stat = base + per-level bonus × new level. Example: base 10, bonus 3 and
			// level 2 give 16.
			nAddStat [a] = ScGData.gData.nItemBaseStat [a, nIndex] + ScGData.gData.nItemAddStat [a, nIndex] * ScUserData.gUserData.nItemPowerUp [nBase];
			sAddStatName [a] = ScGData.gData.strAddStatName [a, nIndex];
		}
		ScItemList.gItemList.SetItemListName (strName, nGrade, ScUserData.gUserData.nItemPowerUp [nBase], ScItemList.gItemList.objItem [nBase]);
		ScItemList.gItemList.SetItemStat (sAddStatName, nAddStat, ScItemList.gItemList.objItem [nBase]);
		// The gauge shows progress within the current level: exp 270 leaves 70, giving a fill of
		// 0.7.
		ItemResult.transform.FindChild("img_BG_Guage3").GetComponent<Image>().fillAmount = (ScUserData.gUserData.nItemPowerUpExp [nBase] % 100) * 0.01f;
		// The effect runs for 135 frames; SetItemPowerUp is called on frame 68, about halfway
		// through.
		for (int ii = 0; ii < 135; ii++) {
			if (ii == 68) {
				ScItemPowerUp.gItemPowerUp.SetItemPowerUp ();
			}
			yield return null;
		}

		ScItemPowerUp.gItemPowerUp.objPowerUpEff.SetActive (false);
		ScPopUpMenu.gPopUpMenu.SetButtonBlock (false);
	}

	public IEnumerator SetEquipPowerUpResult(){
		ScPopUpMenu.gPopUpMenu.SetButtonBlock (true);
		while (!ScNetMgr.guNetMgr.GetIsServerComplete ())
			yield return null;

		ScItemPowerUp.gItemPowerUp.objPowerUpEff.SetActive(true);

		// nBase is the equipment slot and nUnitNum the detailed character; together they index
		// every equip array below.
		int nBase = ScEquipMenu.gEquipMenu.nBaseNum;
		int nUnitNum = ScGData.gData.nCharaDetailNum;
		int nIndex = ScUserData.gUserData.nEquipArrNum [nBase,nUnitNum];
		int[] nAddStat = new int[2];
		string[] sAddStatName = new string[2];

		string strName = ScGData.gData.strItemName [nIndex];
		int nPowerUp = ScUserData.gUserData.nEquipPowerUp [nBase,nUnitNum];
		int nGrade = ScGData.gData.nItemGrade [nIndex];

		int nTotalExp = ScItemList.gItemList.nTotalExp;
		int nPowerUpExp = nPowerUp - (nPowerUp * 100);
		// This is the same capped-level rule as the item path. Example: exp 90 at level 0 plus 30
		// gives 120 / 100 = 1, so 1 level is gained.
		int nPowerUpNum = Mathf.Clamp ((nTotalExp + ScUserData.gUserData.nEquipPowerUpExp[nBase,nUnitNum])/100, 0, 5) - nPowerUp;
		float fPowerUpPer = (nTotalExp + nPowerUpExp) / 100f;

		ScUserData.gUserData.nEquipPowerUp [nBase,nUnitNum] += nPowerUpNum;
		ScUserData.gUserData.nEquipPowerUpExp [nBase,nUnitNum] += ScItemList.gItemList.nTotalExp;

		for (int a = 0; a < 2; a++) {
			// The stored equip stat grows by the per-level bonus × levels gained; for example, a
			// bonus of 4 over 2 levels adds 8. nAddStat is rebuilt from base for display.
			ScUserData.gUserData.nEquipStat [nBase,nUnitNum, a] += ScGData.gData.nItemAddStat [a, nIndex] * nPowerUpNum;
			nAddStat [a] = ScGData.gData.nItemBaseStat [a, nIndex] + ScGData.gData.nItemAddStat [a, nIndex] * ScUserData.gUserData.nEquipPowerUp [nBase,nUnitNum];
			sAddStatName [a] = ScGData.gData.strAddStatName [a, nIndex];
		}

		ItemResult.transform.FindChild("img_BG_Guage3").GetComponent<Image>().fillAmount = (ScUserData.gUserData.nEquipPowerUpExp [nBase,nUnitNum] % 100) * 0.01f;
		ScItemList.gItemList.SetItemPowerUp (ScUserData.gUserData.nEquipPowerUp [nBase,nUnitNum], ScEquipMenu.gEquipMenu.Equip [nBase]);
		ScItemList.gItemList.SetItemListName (strName, nGrade, ScUserData.gUserData.nEquipPowerUp [nBase,nUnitNum], ScEquipMenu.gEquipMenu.EquipInfo[nBase]);
		ScItemList.gItemList.SetItemStat (sAddStatName, nAddStat, ScEquipMenu.gEquipMenu.EquipInfo[nBase]);

		Text temp = ScUnitMenu.gUnitMenu.EquipInfo[nBase].transform.FindChild("tx_Contents").GetComponent<Text>();
		// The name is wrapped in a rich-text color picked from strItemNameColor by grade, followed
		// by the "+level" suffix and the two stat lines.
		temp.text = string.Format("<color=#" + ScItemList.gItemList.strItemNameColor[nGrade] + ">{0}</color> <color=white>+{1}</color>\n", strName, ScUserData.gUserData.nEquipPowerUp[nBase,nUnitNum]);
		temp.text +=string.Format("<color=#000000>{0}</color>", ScGData.gData.strAddStatName [0,nIndex].ToString() + "      +" + ScUserData.gUserData.nEquipStat[nBase,nUnitNum,0].ToString());
		temp.text+="\n";
		temp.text +=string.Format("<color=#000000>{0}</color>", ScGData.gData.strAddStatName [1,nIndex].ToString() + "      +" + ScUserData.gUserData.nEquipStat[nBase,nUnitNum,1].ToString()); 

		// The panel is sized from the text's preferred size, padded by 30 on both axes for the
		// frame and by 15 width and 30 height for the text.
		float Width = temp.preferredWidth;
		float Heigth= temp.preferredHeight;

		ScUnitMenu.gUnitMenu.EquipInfo[nBase].transform.GetComponent<RectTransform>().sizeDelta=new Vector2(Width+30,Heigth+30);
		ScUnitMenu.gUnitMenu.EquipInfo[nBase].transform.FindChild("tx_Contents").GetComponent<RectTransform>().sizeDelta=new Vector2(Width + 15,Heigth + 30);
		ScUnitMenu.gUnitMenu.SetUnitDetailsMenu(ScGData.gData.nCharaDetailNum, true);

		// These run after SetUnitDetailsMenu, so their values are the last ones written to the
		// equip card.
		ScItemList.gItemList.SetItemPowerUp (ScUserData.gUserData.nEquipPowerUp [nBase,nUnitNum], ScEquipMenu.gEquipMenu.Equip[nBase]);
		ScItemList.gItemList.SetItemStat (sAddStatName, nAddStat, ScEquipMenu.gEquipMenu.EquipInfo[nBase]);

		// A value of -1 marks an empty slot; AddStatInfo runs only for a real item, and
		// SetEquipPromotionEff uses the same check.
		if (nIndex != -1) {
			ScEquipMenu.gEquipMenu.AddStatInfo(nUnitNum);
		}

		for (int ii = 0; ii < 135; ii++) {
			if (ii == 68) {
				ScItemPowerUp.gItemPowerUp.SetItemPowerUp ();
			}
			yield return null;
		}
			
		ScItemPowerUp.gItemPowerUp.objPowerUpEff.SetActive (false);
		ScPopUpMenu.gPopUpMenu.SetButtonBlock (false);
	}

	public IEnumerator SetItemPromotionEff(){
		// The flag is raised and the overlay opened with the loading panel before the request goes
		// out.
		gResultEff.isResultDirection = true;
		ScMainMenu.gMainMenu.ResultEffect.SetActive (true);
		ItemPromotionLoading.SetActive(true);

		// The selected slot becomes the current slot, and the request is built from that slot's
		// item sequence number.
		ScItemList.gItemList.nNowBtnIndex = ScItemList.gItemList.nSelectIndex;

		// The request is a single string of fields joined by "="; the final flag and number go
		// straight to SetNetCallData.
		ScNetMgr.guNetMgr.SetNetCallData (ScClientSaveData.gSaveData.nClientSaveData [2, 13] + "=0=0=0=" + ScGData.gData.strUserSeq + "=" + ScGData.gData.strUserID
			+ "=0=" + ScUserData.gUserData.nItemSeq [ScItemList.gItemList.nNowBtnIndex].ToString () + "=", true, 7202);

		// Started by name on the network manager, so the send runs on that object's coroutine host
		// rather than this one.
		ScNetMgr.guNetMgr.StartCoroutine ("NetSendData");
		StartCoroutine (ScUserData.gUserData.CheckAlram ());

		// The source item is removed locally before the server answers, and the current slot is
		// cleared to -1.
		ScUserData.gUserData.RemoveItem (ScItemList.gItemList.nNowBtnIndex);
		ScItemList.gItemList.nNowBtnIndex = -1;

		yield return new WaitForSeconds (2f);
		while (!ScNetMgr.guNetMgr.GetIsServerComplete ())
			yield return null;

		ScTopMenu.gTopMenu.SetTopMoney ();

		// StartCoroutine runs AddItem up to its first yield before returning; the lines below then
		// read the last slot, nNowAllItemNum - 1, as the promotion result.
		StartCoroutine (ScUserData.gUserData.AddItem ());

		int nBase = ScUserData.gUserData.nNowAllItemNum - 1;
		int[] nStat = new int[2];
		string[] strStat = new string[2];
		// Only base stats are shown on the new item's card, with no power-up bonus.
		for (int a = 0; a < 2; a++) {
			nStat [a] = ScGData.gData.nItemBaseStat [a, ScUserData.gUserData.nItemArrNum [nBase]];
			strStat [a] = ScGData.gData.strAddStatName [a, ScUserData.gUserData.nItemArrNum [nBase]];
		}
		ScItemList.gItemList.SetItemListName (ScGData.gData.strItemName [ScUserData.gUserData.nItemArrNum [nBase]], ScGData.gData.nItemGrade [ScUserData.gUserData.nItemArrNum [nBase]], ScUserData.gUserData.nItemPowerUp [nBase], _objPromotionResultItem);
		ScItemList.gItemList.SetItemImg (ScGData.gData.nItemImgNum [ScUserData.gUserData.nItemArrNum [nBase]], _objPromotionResultItem);
		ScItemList.gItemList.SetItemStat (strStat, nStat, _objPromotionResultItem);
		ScItemList.gItemList.SetItemGrade (ScGData.gData.nItemGrade [ScUserData.gUserData.nItemArrNum [nBase]], _objPromotionResultItem);

		// The loading panel is swapped for the result panel only after the card is filled.
		ItemPromotionLoading.SetActive(false);
		ItemPromotionResult.SetActive (true);
	}

	public IEnumerator SetEquipPromotionEff(){
		gResultEff.isResultDirection = true;
		ScMainMenu.gMainMenu.ResultEffect.SetActive (true);
		ItemPromotionLoading.SetActive(true);

		ScItemList.gItemList.nNowBtnIndex = ScItemList.gItemList.nSelectIndex;

		// Unlike the item version, the request carries a 1-based equip slot (nBaseNum + 1) and the
		// unit's sequence number, and nothing is removed locally.
		ScNetMgr.guNetMgr.SetNetCallData (ScClientSaveData.gSaveData.nClientSaveData [2, 13] + "=0=0=0=" + ScGData.gData.strUserSeq + "=" + ScGData.gData.strUserID
			+ "=" + (ScEquipMenu.gEquipMenu.nBaseNum+1).ToString() + "=" + ScUserData.gUserData.nUnitSeq[ScGData.gData.nResultCharaNum] + "=", true, 7202);

		ScNetMgr.guNetMgr.StartCoroutine ("NetSendData");
		StartCoroutine (ScUserData.gUserData.CheckAlram ());

		yield return new WaitForSeconds (2f);
		while (!ScNetMgr.guNetMgr.GetIsServerComplete ())
			yield return null;

		ScTopMenu.gTopMenu.SetTopMoney ();

		int nBaseNum = ScEquipMenu.gEquipMenu.nBaseNum;
		int nUnitNum = ScGData.gData.nResultCharaNum;

		int[] nStat = new int[2];
		string[] strStat = new string[2];

		// The new equipment ID is parsed from field 5 of the server result, and int.Parse throws
		// if that field is not numeric. The power-up level and exp reset to 0, and the array index
		// is looked up from the ID.
		ScUserData.gUserData.nEquipID[nBaseNum,nUnitNum] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[5].ToString());
		ScUserData.gUserData.nEquipPowerUp [nBaseNum,nUnitNum] = 0;
		ScUserData.gUserData.nEquipPowerUpExp [nBaseNum,nUnitNum] = 0;
		ScUserData.gUserData.nEquipArrNum [nBaseNum,nUnitNum] = ScGData.gData.GetItemArrNum (ScUserData.gUserData.nEquipID [nBaseNum,nUnitNum]);

		for (int a = 0; a < 2; a++) {
			// Because the level was just reset, the stored stat equals the base stat; an index of
			// -1 sets the stats to 0.
			if (ScUserData.gUserData.nEquipArrNum [nBaseNum,nUnitNum] != -1) {
				ScUserData.gUserData.nEquipStat [nBaseNum,nUnitNum, a] = ScGData.gData.nItemBaseStat [a, ScUserData.gUserData.nEquipArrNum [nBaseNum,nUnitNum]] + ScGData.gData.nItemAddStat [a, ScUserData.gUserData.nEquipArrNum [nBaseNum,nUnitNum]] * ScUserData.gUserData.nEquipPowerUp [nBaseNum,nUnitNum];
			} else {
				ScUserData.gUserData.nEquipStat [nBaseNum,nUnitNum, a] = 0;
			}
			nStat [a] = ScGData.gData.nItemBaseStat [a, ScUserData.gUserData.nEquipArrNum [nBaseNum,nUnitNum]];
			strStat [a] = ScGData.gData.strAddStatName [a, ScUserData.gUserData.nEquipArrNum [nBaseNum,nUnitNum]];
		}
		ScItemList.gItemList.SetItemListName (ScGData.gData.strItemName [ScUserData.gUserData.nEquipArrNum [nBaseNum,nUnitNum]], ScGData.gData.nItemGrade [ScUserData.gUserData.nEquipArrNum [nBaseNum,nUnitNum]], ScUserData.gUserData.nEquipPowerUp [nBaseNum,nUnitNum], _objPromotionResultItem);
		ScItemList.gItemList.SetItemImg (ScGData.gData.nItemImgNum [ScUserData.gUserData.nEquipArrNum [nBaseNum,nUnitNum]], _objPromotionResultItem);
		ScItemList.gItemList.SetItemStat (strStat, nStat, _objPromotionResultItem);
		ScItemList.gItemList.SetItemGrade (ScGData.gData.nItemGrade [ScUserData.gUserData.nEquipArrNum [nBaseNum,nUnitNum]], _objPromotionResultItem);

		// The promotion card above keeps base stats, while the equip and unit menu cards below get
		// the stored stats.
		for (int a = 0; a < 2; a++) {
			nStat [a] = ScUserData.gUserData.nEquipStat [nBaseNum,nUnitNum, a];
		}

		ScItemList.gItemList.SetItemImg (ScGData.gData.nItemImgNum [ScUserData.gUserData.nEquipArrNum [nBaseNum,nUnitNum]], ScEquipMenu.gEquipMenu.Equip[nBaseNum]);
		ScItemList.gItemList.SetItemGrade (ScGData.gData.nItemGrade [ScUserData.gUserData.nEquipArrNum [nBaseNum,nUnitNum]], ScEquipMenu.gEquipMenu.Equip[nBaseNum]);
		ScItemList.gItemList.SetItemPowerUp (ScUserData.gUserData.nEquipPowerUp [nBaseNum,nUnitNum], ScEquipMenu.gEquipMenu.Equip[nBaseNum]);
		ScItemList.gItemList.SetItemName (ScGData.gData.strItemName [ScUserData.gUserData.nEquipArrNum [nBaseNum,nUnitNum]],  ScEquipMenu.gEquipMenu.EquipInfo[nBaseNum]);
		ScItemList.gItemList.SetItemStat (strStat, nStat, ScEquipMenu.gEquipMenu.EquipInfo[nBaseNum]);

		ScItemList.gItemList.SetItemImg (ScGData.gData.nItemImgNum [ScUserData.gUserData.nEquipArrNum [nBaseNum,nUnitNum]], ScUnitMenu.gUnitMenu.Equip[nBaseNum]);
		ScItemList.gItemList.SetItemGrade (ScGData.gData.nItemGrade [ScUserData.gUserData.nEquipArrNum [nBaseNum,nUnitNum]], ScUnitMenu.gUnitMenu.Equip[nBaseNum]);
		ScItemList.gItemList.SetItemPowerUp (ScUserData.gUserData.nEquipPowerUp [nBaseNum,nUnitNum], ScUnitMenu.gUnitMenu.Equip[nBaseNum]);

		Text temp = ScUnitMenu.gUnitMenu.EquipInfo[nBaseNum].transform.FindChild("tx_Contents").GetComponent<Text>();
		// Unlike the power-up path, the name here uses one fixed color for every grade and shows
		// no "+level".
		temp.text = string.Format("<color=#CC00CC>{0}</color>", ScGData.gData.strItemName [ScUserData.gUserData.nEquipArrNum [nBaseNum,nUnitNum]]+"\n");
		temp.text +=string.Format("<color=#000000>{0}</color>", ScGData.gData.strAddStatName [0,ScUserData.gUserData.nEquipArrNum [nBaseNum,nUnitNum]].ToString() + "      +" + ScUserData.gUserData.nEquipStat[nBaseNum,nUnitNum,0].ToString());
		temp.text+="\n";
		temp.text +=string.Format("<color=#000000>{0}</color>", ScGData.gData.strAddStatName [1,ScUserData.gUserData.nEquipArrNum [nBaseNum,nUnitNum]].ToString() + "      +" + ScUserData.gUserData.nEquipStat[nBaseNum,nUnitNum,1].ToString());

		float Width = temp.preferredWidth;
		float Heigth= temp.preferredHeight;

		ScUnitMenu.gUnitMenu.EquipInfo[nBaseNum].transform.GetComponent<RectTransform>().sizeDelta=new Vector2(Width+30,Heigth+30);
		ScUnitMenu.gUnitMenu.EquipInfo[nBaseNum].transform.FindChild("tx_Contents").GetComponent<RectTransform>().sizeDelta=new Vector2(Width + 15,Heigth + 30);
		ScUnitMenu.gUnitMenu.SetUnitDetailsMenu(ScGData.gData.nCharaDetailNum, true);

		// All three equip info panels are hidden after the refresh, whichever slot was promoted.
		ScEquipMenu.gEquipMenu.EquipInfo [0].SetActive (false);
		ScEquipMenu.gEquipMenu.EquipInfo [1].SetActive (false);
		ScEquipMenu.gEquipMenu.EquipInfo [2].SetActive (false);
		if (ScUserData.gUserData.nEquipArrNum [nBaseNum,nUnitNum] != -1) {
			ScEquipMenu.gEquipMenu.AddStatInfo(nUnitNum);
		}

		ItemPromotionLoading.SetActive(false);
		ItemPromotionResult.SetActive (true);
	}

	/// <summary>
	/// Called from the OK buttons with 0, 1 or 2. Any other value hides no panel but still clears
	/// the flag and closes the overlay.
	/// </summary>
	public void EventUnitResultEffect(int n){
		ScSound.guSound.PlayButtonSound ();

		switch (n) {
		case 0:
			Result.SetActive (false);
			break;
		case 1:
			ItemResult.SetActive (false);
			break;
		case 2:
			ItemPromotionResult.SetActive (false);
			break;
		}

		gResultEff.isResultDirection = false;
		ScMainMenu.gMainMenu.ResultEffect.SetActive (false);
	}

	/// <summary>
	/// Waits for the server, then hides the three result panels. The overlay, isResultDirection and
	/// any spawned characters are left as they are.
	/// </summary>
	public IEnumerator CloseResult(){
		while (!ScNetMgr.guNetMgr.GetIsServerComplete ()) {
			yield return null;
		}

		Result.SetActive (false);
		ItemResult.SetActive (false);
		ItemPromotionResult.SetActive (false);
	}
}

/*
 * Runs the unit fusion screen, where a base unit is merged with a material unit picked from the
 * unit list. A touch on a list card goes through ButtonDown, then ButtonDowning on each frame,
 * then ButtonUp. A short release marks that card as the material, and a release over "img_BG4"
 * clears the choice. CheckGold enables the enhance button only when a material is chosen and gold
 * covers nPrice. Pressing enhance sends a network request, and ResultFusion waits for the server,
 * then removes the used cards and plays the result.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ScFusionMenu : MonoBehaviour {

	/// <summary>
	/// Index that the enhance button's listener passes to EventUnitFusionMenuButton to select its
	/// switch case.
	/// </summary>
	const int btn_Enhace = 0;

	public GameObject UnitFusionMenuUI;

	public GameObject objBaseCard;
	public GameObject objUseCard;		// 재료 유닛
	public GameObject objBaseCardUI;
	public GameObject objPrevCard;		// 강화될 다음 유닛
	public GameObject objFusionEff;
	public Button[] btn = null;

	public int nBaseUnitNum;		// objBaseCard 유닛 번호
	/// <summary>
	/// Index into the ScUserData unit arrays found by the last ButtonDown search. ButtonUp uses it
	/// as the material index.
	/// </summary>
	public int nTemp;
	public bool isUseCard;
	/// <summary>
	/// Time.time after which ButtonDowning may begin a drag. It is set to 0.15 s after each press.
	/// </summary>
	public float fClickDelay = 0.0f;
	public bool isMoney;

	public bool isHitSuccess;
	public string strStartClickSeq = null;
	public int nPrice;

	/// <summary>
	/// List index whose "img_Select" marker is currently on, or -1 when none is on, so the previous
	/// marker can be turned off.
	/// </summary>
	int nTempCharNum = -1;
	public Vector3 vStartClickPos;

	/// <summary>
	/// Set in Start so other menu scripts can reach this instance.
	/// </summary>
	public static ScFusionMenu gFusionMenu;

	/// <summary>
	/// Caches the menu's child objects by name. A missing child makes the .gameObject or
	/// GetComponent call on the null result throw.
	/// </summary>
	void Start () {
		gFusionMenu = this;

		btn = new Button[1];
		UnitFusionMenuUI = GameObject.Find("Canvas Mgr/UnitFusionMenu/UnitFusionMenu UI");

		objBaseCard = UnitFusionMenuUI.transform.FindChild("img_BaseCard").gameObject;
		objUseCard = UnitFusionMenuUI.transform.FindChild("img_UseCard").gameObject;
		objBaseCardUI = UnitFusionMenuUI.transform.FindChild("img_BaseCardUI").gameObject;
		objPrevCard = UnitFusionMenuUI.transform.FindChild("img_PrevCard").gameObject;
		objFusionEff = UnitFusionMenuUI.transform.FindChild("FusionEffect").gameObject;
		btn [0] = UnitFusionMenuUI.transform.FindChild("btn_Enhace").GetComponent<Button>();
		btn[0].onClick.AddListener(() => { EventUnitFusionMenuButton(btn_Enhace); }	);
	}

	public void ButtonDown(RaycastHit2D temphit)
	{
		vStartClickPos = Input.mousePosition;

		// 터치 이벤트 발생한 시작 카드.
		ScUnitListMenu.gUnitListMenu.objStartHitCard = temphit.collider.gameObject;
		isHitSuccess = false;
		// Characters 1 to 10 of the collider name are read as the unit sequence. A name shorter
		// than 11 characters throws ArgumentOutOfRangeException, and int.Parse throws on
		// non-digits.
		strStartClickSeq = temphit.collider.name.Substring(1, 10);

		// ---------------------------------------------
		// 현재 보유한 유닛리스트 검색처리.
		for (int n = 0; n < ScUserData.gUserData.nNowAllUnitNum; n++) {
			// The first unit with a matching sequence fills the drag card. If nothing matches,
			// isHitSuccess stays false and nTemp keeps its old value.
			if (ScUserData.gUserData.nUnitSeq [n] == int.Parse (strStartClickSeq)) {
				ScUnitListMenu.gUnitListMenu.SetUnitAwakening (ScUserData.gUserData.nAwakeningNum[n] , ScUnitListMenu.gUnitListMenu.objDragUnitListCard);
				ScUnitListMenu.gUnitListMenu.SetUnitPowerUp (ScUserData.gUserData.nPowerUpNum[n] , ScUnitListMenu.gUnitListMenu.objDragUnitListCard);
				ScUnitListMenu.gUnitListMenu.SetUnitListLV (ScUserData.gUserData.nLv [n], ScUnitListMenu.gUnitListMenu.objDragUnitListCard);
				ScUnitListMenu.gUnitListMenu.SetUnitListGrade (ScUserData.gUserData.nGrade [n], ScUnitListMenu.gUnitListMenu.objDragUnitListCard);
				ScUnitListMenu.gUnitListMenu.SetUnitListBG (ScUserData.gUserData.nID [n], ScUserData.gUserData.nType [n], ScUnitListMenu.gUnitListMenu.objDragUnitListCard);
				fClickDelay = Time.time + 0.15f;
				isHitSuccess = true;
				nTemp = n;
				break;
			}
		}
		// ---------------------------------------------
		fClickDelay = Time.time + 0.15f;
	}
	
	/// <summary>
	/// The drag starts only when no unit matched in ButtonDown, the 0.15 s delay has passed, the
	/// pointer is within 15 px of the press point, and the card at nTemp is not already marked.
	/// Once started, the card follows the pointer on every call.
	/// </summary>
	public void ButtonDowning()
	{
		// 드래그 가능하도록.
		if (!isHitSuccess && fClickDelay < Time.time && Vector3.Distance (vStartClickPos, Input.mousePosition) < 15.0f && !ScUnitListMenu.gUnitListMenu.objUnitListCard[nTemp].transform.FindChild("img_Select").gameObject.activeInHierarchy) {
			isHitSuccess = true;
			ScUnitListMenu.gUnitListMenu.UnitListScroll.enabled = false;
			ScUnitListMenu.gUnitListMenu.objDragUnitListCard.SetActive(true);
		}

		// 터치 진행중의 위치처리 및 계산.
		if(isHitSuccess){
			Vector2 move = new Vector2();
			// Turns the screen point into a local point of the list canvas rect, then places the
			// drag card through UnitListMenu's TransformPoint.
			RectTransformUtility.ScreenPointToLocalPointInRectangle(ScUnitListMenu.gUnitListMenu.CanvasUnitList.transform as RectTransform, Input.mousePosition, ScUnitListMenu.gUnitListMenu.CanvasUnitList.worldCamera, out move );
			ScUnitListMenu.gUnitListMenu.objDragUnitListCard.transform.position =
				ScUnitListMenu.gUnitListMenu.UnitListMenu.transform.TransformPoint (move);
		}
	}

	/// <summary>
	/// Restores list scrolling and raycasts through MenuCamera[6]. A release within 15 px of the
	/// press, after a successful hit, selects the material. Otherwise, a release over "img_BG4"
	/// deselects it.
	/// </summary>
	public void ButtonUp()
	{
		ScUnitListMenu.gUnitListMenu.UnitListScroll.enabled = true;
		Vector2 touchPos =  ScMainMenu.gMainMenu.MenuCamera [6].ScreenToWorldPoint (Input.mousePosition);
		var ray = new Ray2D(touchPos, Vector2.zero );
		var hit = Physics2D.Raycast( ray.origin, ray.direction);
		if (isHitSuccess && Vector3.Distance (vStartClickPos, Input.mousePosition) < 15.0f) {
			isHitSuccess = false;

			ScSound.guSound.SoundPlay (5, 3);

			ScGData.gData.nCharaUseNum = nTemp;
			ScUnitListMenu.gUnitListMenu.objUnitListCard [ScGData.gData.nCharaUseNum].transform.FindChild ("img_Select").gameObject.SetActive (true);
			// Example: with card 5 marked and card 3 chosen, 3 is marked, 5 is unmarked, and
			// nTempCharNum becomes 3. Choosing 5 again would leave its marker on.
			if(ScGData.gData.nCharaUseNum != nTempCharNum && nTempCharNum != -1){
				ScUnitListMenu.gUnitListMenu.objUnitListCard [nTempCharNum].transform.FindChild ("img_Select").gameObject.SetActive (false);
			}
			nTempCharNum = ScGData.gData.nCharaUseNum;
			objUseCard.SetActive(true);
			ScUnitListMenu.gUnitListMenu.SetUnitAwakening (ScUserData.gUserData.nAwakeningNum[ScGData.gData.nCharaUseNum] , objUseCard);
			ScUnitListMenu.gUnitListMenu.SetUnitPowerUp (ScUserData.gUserData.nPowerUpNum[ScGData.gData.nCharaUseNum] , objUseCard);
			ScUnitListMenu.gUnitListMenu.SetUnitListLV (ScUserData.gUserData.nLv[ScGData.gData.nCharaUseNum], objUseCard);
			ScUnitListMenu.gUnitListMenu.SetUnitListGrade (ScUserData.gUserData.nGrade[ScGData.gData.nCharaUseNum], objUseCard);
			ScUnitListMenu.gUnitListMenu.SetUnitListBG (ScUserData.gUserData.nID[ScGData.gData.nCharaUseNum], ScUserData.gUserData.nType[ScGData.gData.nCharaUseNum], objUseCard);

			isUseCard = true;
			CheckGold();
		}else if(hit.collider != null && hit.collider.gameObject.name == "img_BG4")
		{
			ScSound.guSound.SoundPlay(6, 3);
			// Clears the marker at the last chosen material index, nCharaUseNum.
			ScUnitListMenu.gUnitListMenu.objUnitListCard [ScGData.gData.nCharaUseNum].transform.FindChild ("img_Select").gameObject.SetActive (false);
			objUseCard.SetActive(false);
			isUseCard = false;
			CheckGold();
		}
		
		ScUnitListMenu.gUnitListMenu.objDragUnitListCard.SetActive(false);
	}

	/// <summary>
	/// Loads the unit at nCharaDetailNum as the base unit. The same data goes to both base card
	/// views. The preview card shows power-up 0, level 1 and grade plus one, and the price is
	/// looked up by the current grade.
	/// </summary>
	public void SetFusionMenu()
	{
		isUseCard = false;
		nBaseUnitNum = ScGData.gData.nCharaDetailNum;

		ScUnitListMenu.gUnitListMenu.SetUnitAwakening(ScUserData.gUserData.nAwakeningNum[nBaseUnitNum], objBaseCard);
		ScUnitListMenu.gUnitListMenu.SetUnitPowerUp(ScUserData.gUserData.nPowerUpNum[nBaseUnitNum], objBaseCard);
		ScUnitListMenu.gUnitListMenu.SetUnitListLV(ScUserData.gUserData.nLv[nBaseUnitNum], objBaseCard);
		ScUnitListMenu.gUnitListMenu.SetUnitListGrade(ScUserData.gUserData.nGrade[nBaseUnitNum], objBaseCard);
		ScUnitListMenu.gUnitListMenu.SetUnitListBG(ScUserData.gUserData.nID[nBaseUnitNum], ScUserData.gUserData.nType[nBaseUnitNum], objBaseCard);

		ScUnitListMenu.gUnitListMenu.SetUnitAwakening(ScUserData.gUserData.nAwakeningNum[nBaseUnitNum], objBaseCardUI);
		ScUnitListMenu.gUnitListMenu.SetUnitPowerUp(ScUserData.gUserData.nPowerUpNum[nBaseUnitNum], objBaseCardUI);
		ScUnitListMenu.gUnitListMenu.SetUnitListLV(ScUserData.gUserData.nLv[nBaseUnitNum], objBaseCardUI);
		ScUnitListMenu.gUnitListMenu.SetUnitListGrade(ScUserData.gUserData.nGrade[nBaseUnitNum], objBaseCardUI);
		ScUnitListMenu.gUnitListMenu.SetUnitListBG(ScUserData.gUserData.nID[nBaseUnitNum], ScUserData.gUserData.nType[nBaseUnitNum], objBaseCardUI);
		
		ScUnitListMenu.gUnitListMenu.SetUnitPowerUp(0, objPrevCard);
		ScUnitListMenu.gUnitListMenu.SetUnitListLV(1, objPrevCard);
		ScUnitListMenu.gUnitListMenu.SetUnitListGrade(ScUserData.gUserData.nGrade[nBaseUnitNum] + 1, objPrevCard);

		nPrice = ScGData.gData.nUnitFusionPrice[ScUserData.gUserData.nGrade[nBaseUnitNum]];

		int i = 0;
		float fTempAttPoint = 0;
		float fTempHpPoint = 0;
		float fTempDefPoint = 0;

		// Clears any material marker left from an earlier visit before the button state is
		// recomputed.
		ResetSelectUnit ();
		// 0 -> 1 처럼 시작처리..
		i = 1;
		
		// Starting at 1 sums the per-level gains for levels already reached. For example, level 4
		// runs i = 1, 2, 3, which is three increments. Attack and defense gains are divided by 10.
		for(; i < ScUserData.gUserData.nLv[nBaseUnitNum]; ++i)
		{
			fTempHpPoint += ScGData.gData.nLvUpHp[ScUserData.gUserData.nArrNum[nBaseUnitNum]];
			fTempAttPoint += ScGData.gData.nLvUpAtt[ScUserData.gUserData.nArrNum[nBaseUnitNum]] / 10f;
			fTempDefPoint += ScGData.gData.nLvUpDef[ScUserData.gUserData.nArrNum[nBaseUnitNum]] / 10f;
		}

		// isUseCard was reset above, so the button starts in the "no material" state.
		CheckGold();
		objBaseCard.SetActive(true);
		objUseCard.SetActive(false);
	}

	/// <summary>
	/// No material is checked before gold, so the notice names the first missing condition.
	/// Example: nPrice 1200 and gold 1000 show the not-enough-money text, a gray disabled button,
	/// and the price "1,200".
	/// </summary>
	public void CheckGold()
	{
		if(!isUseCard){
			SetBtnFusion(false, ScLoadLanguage.gLoadLanguage.getString("tx_Text_NotSelectMaterial"), nPrice.ToString("#,#0"), Color.gray);
		}else if(ScUserData.gUserData.nGold < nPrice){
			SetBtnFusion(false, ScLoadLanguage.gLoadLanguage.getString("tx_Text_NotEnoughMoney"), nPrice.ToString("#,#0"), Color.gray);
		}else{
			SetBtnFusion(true, string.Empty, nPrice.ToString("#,#0"), Color.white);
		}
	}

	/// <summary>
	/// Disabling the Button component stops clicks, and the color only tints the button's image.
	/// </summary>
	public void SetBtnFusion(bool b, string str, string Price, Color col)
	{
		UnitFusionMenuUI.transform.FindChild("tx_Fusion_Notice").GetComponent<Text>().text = str;
		UnitFusionMenuUI.transform.FindChild("btn_Enhace").GetComponent<Image>().color = col;
		UnitFusionMenuUI.transform.FindChild("btn_Enhace").GetComponent<Button>().enabled = b;
		UnitFusionMenuUI.transform.FindChild("btn_Enhace/tx_Price").GetComponent<Text>().text = Price;
	}

	/// <summary>
	/// Sets the main menu state to 100 and polls the server flag once per frame. Only after the
	/// reply does it play the effect and update the card lists.
	/// </summary>
	public IEnumerator ResultFusion() {
		ScMainMenu.gMainMenu.nMainMenuState = 100;
		StartCoroutine (ScTopMenu.gTopMenu.SetTopMoney ());
		while (!ScNetMgr.guNetMgr.GetIsServerComplete ()) {
			yield return null;
		}
		objBaseCard.SetActive (false);
		objUseCard.SetActive (false);
		objFusionEff.SetActive (true);
		ScPopUpMenu.gPopUpMenu.SetButtonBlock (true);
		ScSound.guSound.SoundPlay (9, 3);
		StartCoroutine(ScUserData.gUserData.AddUserHaveCard ());

		// The result index is removed first. The material index is then removed as is when it is
		// lower, or minus one when it is higher. Example: result 2 and material 5 remove 2, then
		// 4. If the two are equal, nothing more is removed.
		ScUserData.gUserData.RemoveUserHaveCard (ScGData.gData.nResultCharaNum);
		if (ScGData.gData.nResultCharaNum > ScGData.gData.nCharaUseNum) {
			ScUserData.gUserData.RemoveUserHaveCard (ScGData.gData.nCharaUseNum);
		} else if (ScGData.gData.nResultCharaNum < ScGData.gData.nCharaUseNum) {
			ScUserData.gUserData.RemoveUserHaveCard (ScGData.gData.nCharaUseNum - 1);
		}
		
		ScUnitMenu.gUnitMenu.SetUnitCount();
		ScGData.gData.MenuDepth.RemoveAt(ScGData.gData.MenuDepth.Count - 1);
		// Treats the last entry in the unit arrays as the fused unit. GetFindTeamOrder maps its
		// sequence to the detail index used for display.
		ScGData.gData.nResultCharaNum = ScUserData.gUserData.nNowAllUnitNum - 1;
		ScGData.gData.nCharaDetailNum = ScUnitMenu.gUnitMenu.GetFindTeamOrder( ScUserData.gUserData.nUnitSeq [ScGData.gData.nResultCharaNum].ToString() );
		ScGData.gData.nCharaDetailID = ScUserData.gUserData.nImgNum[ScGData.gData.nCharaDetailNum];
		ScGData.gData.nResultCharaNum = ScGData.gData.nCharaDetailNum;

		// 합성된 카드 확인을 위해.
		StartCoroutine (ScLoadAsset.gAsset.DetailCharacterLoad (ScUserData.gUserData.nImgNum [ScGData.gData.nResultCharaNum], false));

		ScPopUpMenu.gPopUpMenu.nExtraAction = 1;
		// Waits 60 frames while the buttons stay blocked.
		for(int i = 0; i < 60; ++i){					// 1.0초 갱신기다림.
			yield return null;
		}  

		objFusionEff.SetActive (false);
		ScPopUpMenu.gPopUpMenu.SetButtonBlock (false);
		// 합성세부창 출력. 유닛메인 - 유닛리스트 세부.
		StartCoroutine (ScDirection.gDirection.PlayUnitFusionResult (6));
		StartCoroutine (ScUserData.gUserData.CheckAlram ());
	}

	/// <summary>
	/// The enhance case builds an "="-separated message with a client value, the user seq and ID,
	/// and the base and material unit sequences, using request code 1201. ResultFusion is started
	/// right after sending, so it can wait for the server to finish.
	/// </summary>
	public void EventUnitFusionMenuButton(int n)
	{
		ScSound.guSound.PlayButtonSound ();
		
		switch (n) {
		case (btn_Enhace):
			ScNetMgr.guNetMgr.SetNetCallData(string.Format("{0}=0=0=0={1}={2}={3}={4}="
		                                               ,ScClientSaveData.gSaveData.nClientSaveData[2, 13]
		                                               , ScGData.gData.strUserSeq, ScGData.gData.strUserID
		                                               , ScUserData.gUserData.nUnitSeq[nBaseUnitNum].ToString(), ScUserData.gUserData.nUnitSeq[ScGData.gData.nCharaUseNum].ToString())
			                     , true, 1201);
			ScNetMgr.guNetMgr.StartCoroutine("NetSendData");
			StartCoroutine (ResultFusion ());
			break;
		}
	}

	public void ResetSelectUnit() {
		// Turns off the stored marker unless that list card entry is null, and resets the index to
		// -1 either way.
		if (nTempCharNum != -1) {
			if (ScUnitListMenu.gUnitListMenu.objUnitListCard [nTempCharNum] != null) {
				ScUnitListMenu.gUnitListMenu.objUnitListCard [nTempCharNum].transform.FindChild ("img_Select").gameObject.SetActive (false);
			}
			nTempCharNum = -1;
		}
	}
}

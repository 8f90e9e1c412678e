/*
 * Runs the unit awakening screen. SetAwakeningMenu shows the base unit taken from the detail menu.
 * The player then presses, drags and drops a material card from the unit list through ButtonDown,
 * ButtonDowning and ButtonUp, which preview the resulting awakening experience on two fill gauges.
 * CheckGold enables the awakening button only when a material is chosen and gold covers the price.
 * The button click sends a request, and ResultAwakening waits for the server reply before updating
 * the stored awakening data. Start must run first because every other method uses the UI
 * references it resolves.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ScAwakeningMenu : MonoBehaviour {
	/// <summary>
	/// Index of the awakening button in btn, and also the id that the click listener passes to
	/// EventUnitPowerUpMenuButton.
	/// </summary>
	const int btn_Awakening				= 0;

	public GameObject UnitAwakeningMenuUI;

	// m_ UI전체

	public GameObject objBaseCard;
	public GameObject objUseCard;

	/// <summary>
	/// List index of the card whose img_Select mark is currently shown; -1 means no card is marked.
	/// </summary>
	public int nTempCharNum			= -1 ;			// 중첩 유닛 표시

	public int nBaseUnitNum;
	/// <summary>
	/// Time.time after which a held press may become a drag, about 0.15 seconds after ButtonDown.
	/// </summary>
	public float fClickDelay;

	/// <summary>
	/// Target fill fractions for gauge 1 and gauge 2. They are fields, so a later
	/// ProcAwakeningGaege call with the same n replaces the target that an earlier loop still
	/// compares against.
	/// </summary>
	public float fTemp1;
	public float fTemp2;
	/// <summary>
	/// List index of the unit matched by the last press. It keeps its previous value when no unit
	/// seq matches.
	/// </summary>
	public int nTemp;
	
	public bool isUseCard;
	public bool isProcGaege;
	public bool isMoney;

	/// <summary>
	/// Set once a hold has turned into a drag; ButtonUp accepts a drop only while it is true.
	/// </summary>
	public bool isHitSuccess;
	public string strStartClickSeq;

	/// <summary>
	/// Price text formatted with group separators, which CheckGold parses back into a number.
	/// </summary>
	public string strPrice;
	public Vector3 vStartClickPos;
	
	public Image ImgGaege1;
	public Image ImgGaege2;
	public Text tx_TotalPer;

	public Button[] btn;

	/// <summary>
	/// Static handle to this component, assigned in Start.
	/// </summary>
	public static ScAwakeningMenu	gAwakening;

	/// <summary>
	/// FindChild returns null for a missing path, so a renamed child makes the GetComponent call or
	/// later use throw.
	/// </summary>
	void Start () {
		gAwakening = this;

		btn = new Button[1];
		UnitAwakeningMenuUI = GameObject.Find("Canvas Mgr/UnitAwakeningMenu/UnitAwakeningMenu UI");
		
		objBaseCard		= UnitAwakeningMenuUI.transform.FindChild("img_BaseCard").gameObject;
		objUseCard		= UnitAwakeningMenuUI.transform.FindChild("img_UseCard").gameObject;
		ImgGaege1 		= UnitAwakeningMenuUI.transform.FindChild("AwakeningInfo/img_BG_Guage2").GetComponent<Image>();
		ImgGaege2 		= UnitAwakeningMenuUI.transform.FindChild("AwakeningInfo/img_BG_Guage3").GetComponent<Image>();
		btn[0] = UnitAwakeningMenuUI.transform.FindChild("btn_Awakening").GetComponent<Button>();
		tx_TotalPer		= UnitAwakeningMenuUI.transform.FindChild("AwakeningInfo/tx_TotalPer").GetComponent<Text>();
	
		btn[btn_Awakening].onClick.AddListener(() => { EventUnitPowerUpMenuButton(btn_Awakening); });
	}

	/// <summary>
	/// Moves img.fillAmount toward fNextGaege percent, one step per frame. Each step covers the
	/// fraction deltaTime*speed of the remaining gap, so the motion eases out. Any n other than 1
	/// or 2 does nothing.
	/// </summary>
	public IEnumerator ProcAwakeningGaege(float fNextGaege, float speed, Image img, int n) {
		// Input above 100 is clamped, so 150 gives a target fill of 1.0.
		if(fNextGaege > 100) fNextGaege = 100;
		if(n==1){
			fTemp1 = fNextGaege/100;
			// Stops within 0.001 of the target. For example, at speed 5 and deltaTime 0.02, fill
			// moves from 0 to 0.1 in the first frame, then 0.19, and so on.
			while(Mathf.Abs(img.fillAmount - fTemp1) > 0.001f){
				img.fillAmount = Vector3.Lerp(new Vector3(img.fillAmount,0,0), new Vector3(fTemp1, 0, 0), Time.deltaTime*speed).x;
				yield return null;
			}
		}
		else if(n==2){
			fTemp2 = fNextGaege/100;
			while(Mathf.Abs(img.fillAmount - fTemp2) > 0.001f){
				// The percentage is written before each step, so it lags the bar by one frame.
				tx_TotalPer.text = (img.fillAmount*100).ToString("0") + "%";
				img.fillAmount = Vector3.Lerp(new Vector3(img.fillAmount,0,0), new Vector3(fTemp2, 0, 0), Time.deltaTime*speed).x;
				yield return null;
			}
		}
	}

	/// <summary>
	/// Polls every frame until the network manager reports completion, then applies the result.
	/// </summary>
	public IEnumerator ResultAwakening(){
		while(!ScNetMgr.guNetMgr.GetIsServerComplete()) yield return null;
		StartCoroutine(ScTopMenu.gTopMenu.SetTopMoney());

		// The sixth field of the reply decides success. Success raises the awakening count and
		// resets experience to 0. Any other value adds material experience, without clamping here.
		if(ScNetMgr.guNetMgr.GetNetResultDataStr()[5] == "ok"){
			ScUserData.gUserData.nAwakeningNum[nBaseUnitNum] ++;
			ScUserData.gUserData.nAwakeningExp[nBaseUnitNum] = 0;
		}
		else{
			// Same unit ID for base and material gives nUnitAwakIDPer1; a different ID gives
			// nUnitAwakIDPer2. This is the same rule ButtonUp uses for its preview. The comparison
			// runs before the material card is removed below.
			if(ScUserData.gUserData.nID[nBaseUnitNum] == ScUserData.gUserData.nID[ScGData.gData.nCharaUseNum]){
				ScUserData.gUserData.nAwakeningExp[nBaseUnitNum] += ScGData.gData.nUnitAwakIDPer1;
			}
			else{
				ScUserData.gUserData.nAwakeningExp[nBaseUnitNum] += ScGData.gData.nUnitAwakIDPer2;
			}

		}

		ScMainMenu.gMainMenu.nMainMenuState = 101;
		ScUnitMenu.gUnitMenu.SetUnitDetailsMenu(ScGData.gData.nResultCharaNum,true);
		ScUserData.gUserData.CharaDetailBaseNum(ScGData.gData.nCharaUseNum);
		ScUserData.gUserData.RemoveUserHaveCard(ScGData.gData.nCharaUseNum);
		ScUnitMenu.gUnitMenu.SetUnitCount();
		ScGData.gData.nResultCharaNum = ScGData.gData.nCharaDetailNum;
		// Pops the current menu and shows the new last entry, so MenuDepth needs at least two
		// entries here.
		ScGData.gData.MenuDepth.RemoveAt(ScGData.gData.MenuDepth.Count-1);
		ScTopMenu.gTopMenu.SetTopMenu(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count-1]);
		ScMainMenu.gMainMenu.SetMenuActive(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count-1]);

		ReSetPercentValue();

		// Animates gauge 2 to the updated experience. The value is clamped to 100 for display
		// only.
		StartCoroutine(ProcAwakeningGaege(ScUserData.gUserData.nAwakeningExp[nBaseUnitNum], 5 ,ImgGaege2, 2));
		StartCoroutine(ScUserData.gUserData.CheckAlram());
	}

	/// <summary>
	/// Takes the unit seq from 10 characters after the first character of the collider name. For
	/// example, "X0000012345" gives 12345. A shorter name makes Substring throw, and non-digits
	/// make int.Parse throw.
	/// </summary>
	public void ButtonDown(RaycastHit2D temphit) {
		vStartClickPos = Input.mousePosition;
		ScUnitListMenu.gUnitListMenu.objStartHitCard = temphit.collider.gameObject;
		
		isHitSuccess = false;
		strStartClickSeq = temphit.collider.name.Substring(1,10);
		for(int i=0; i < ScUserData.gUserData.nNowAllUnitNum; i++) {
			if (ScUserData.gUserData.nUnitSeq[i] == int.Parse(strStartClickSeq)) {
				ScUnitListMenu.gUnitListMenu.SetUnitAwakening(ScUserData.gUserData.nAwakeningNum[i],ScUnitListMenu.gUnitListMenu.objDragUnitListCard);
				ScUnitListMenu.gUnitListMenu.SetUnitPowerUp(ScUserData.gUserData.nPowerUpNum[i],ScUnitListMenu.gUnitListMenu.objDragUnitListCard);
				ScUnitListMenu.gUnitListMenu.SetUnitListLV(ScUserData.gUserData.nLv[i],ScUnitListMenu.gUnitListMenu.objDragUnitListCard);
				ScUnitListMenu.gUnitListMenu.SetUnitListGrade(ScUserData.gUserData.nGrade[i],ScUnitListMenu.gUnitListMenu.objDragUnitListCard);
				ScUnitListMenu.gUnitListMenu.SetUnitListBG(ScUserData.gUserData.nID[i],ScUserData.gUserData.nType[i],ScUnitListMenu.gUnitListMenu.objDragUnitListCard);
				fClickDelay = Time.time + 0.15f;
				nTemp = i;
				break;
			}
		}
		// Set again so the delay applies even when no unit matched.
		fClickDelay = Time.time + 0.15f;
	}

	/// <summary>
	/// Runs while the press is held. A drag starts only after the delay, with the pointer still
	/// within 15 pixels of its start, and only on a card that is not already selected.
	/// </summary>
	public void ButtonDowning() {
		if(!isHitSuccess && fClickDelay < Time.time && Vector3.Distance(vStartClickPos, Input.mousePosition) < 15f && !ScUnitListMenu.gUnitListMenu.objUnitListCard[nTemp].transform.FindChild("img_Select").gameObject.activeInHierarchy){


			isHitSuccess = true;
			ScUnitListMenu.gUnitListMenu.UnitListScroll.enabled = false;										// 유닛 리스트 스크롤 엑티브 false
			ScUnitListMenu.gUnitListMenu.objDragUnitListCard.SetActive(true);									// 드래그 카드 붙이기 시작 활성화
		}

		if(isHitSuccess){
			Vector2 touchPos;
			// Converts the pointer to a local point on the list canvas, then to world space
			// through UnitListMenu, so the drag card follows the finger.
			RectTransformUtility.ScreenPointToLocalPointInRectangle(ScUnitListMenu.gUnitListMenu.CanvasUnitList.transform as RectTransform,Input.mousePosition, ScUnitListMenu.gUnitListMenu.CanvasUnitList.worldCamera,out touchPos);
			ScUnitListMenu.gUnitListMenu.objDragUnitListCard.transform.position = ScUnitListMenu.gUnitListMenu.UnitListMenu.transform.TransformPoint(touchPos);
		}
		
	}

	/// <summary>
	/// Re-enables scrolling, then raycasts at the release point through MenuCamera[7]. When nothing
	/// is hit, only the drag card is hidden.
	/// </summary>
	public void ButtonUp() {			// 카드 붙이기전 리턴...
		ScUnitListMenu.gUnitListMenu.UnitListScroll.enabled = true;

		Vector2 touchPosFar = ScMainMenu.gMainMenu.MenuCamera[7].ScreenToWorldPoint(Input.mousePosition);
		
		Ray2D ray = new Ray2D(touchPosFar, Vector2.zero);
		RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction);
		if(hit.collider != null){
			// A drop counts only when a drag was active and the release is over img_BG4. The
			// dragged index then becomes the material.
			if( isHitSuccess && ((hit.collider.gameObject).name == "img_BG4") && ScUnitListMenu.gUnitListMenu.objDragUnitListCard.activeInHierarchy) {				// 카드 내려놓은 자리가 소환카드라면?
				ScGData.gData.nCharaUseNum = nTemp;
				objUseCard.SetActive(true);
				ScUnitListMenu.gUnitListMenu.SetUnitAwakening(ScUserData.gUserData.nAwakeningNum[ScGData.gData.nCharaUseNum],objUseCard);
				ScUnitListMenu.gUnitListMenu.SetUnitPowerUp(ScUserData.gUserData.nPowerUpNum[ScGData.gData.nCharaUseNum],objUseCard);
				ScUnitListMenu.gUnitListMenu.SetUnitListLV(ScUserData.gUserData.nLv[ScGData.gData.nCharaUseNum],objUseCard);
				ScUnitListMenu.gUnitListMenu.SetUnitListGrade(ScUserData.gUserData.nGrade[ScGData.gData.nCharaUseNum],objUseCard);
				ScUnitListMenu.gUnitListMenu.SetUnitListBG(ScUserData.gUserData.nID[ScGData.gData.nCharaUseNum],ScUserData.gUserData.nType[ScGData.gData.nCharaUseNum],objUseCard);
	
				int n = 0;

				ScUnitListMenu.gUnitListMenu.objUnitListCard[ScGData.gData.nCharaUseNum].transform.FindChild("img_Select").gameObject.SetActive(true);
				// Clears the mark on the previously chosen card so that only one card stays
				// marked.
				if(ScGData.gData.nCharaUseNum != nTempCharNum && nTempCharNum != -1) ScUnitListMenu.gUnitListMenu.objUnitListCard[nTempCharNum].transform.FindChild("img_Select").gameObject.SetActive(false);
				nTempCharNum = ScGData.gData.nCharaUseNum;
				
				// Preview total with the bonus. For example, current 80 plus a bonus of 30 gives
				// 110, which is clamped so Final shows 100%.
				if(ScUserData.gUserData.nID[nBaseUnitNum] == ScUserData.gUserData.nID[ScGData.gData.nCharaUseNum]){
					n = ScUserData.gUserData.nAwakeningExp[nBaseUnitNum] + ScGData.gData.nUnitAwakIDPer1;
					if(n > 100) n = 100;
					// This writes the clamp into the stored experience, not just the display.
					if(ScUserData.gUserData.nAwakeningExp[nBaseUnitNum] > 100) ScUserData.gUserData.nAwakeningExp[nBaseUnitNum] = 100;

					UnitAwakeningMenuUI.transform.FindChild("AwakeningInfo/tx_Awakening_MaterialExp").GetComponent<Text>().text = ScGData.gData.nUnitAwakIDPer1.ToString()+ "%";
					UnitAwakeningMenuUI.transform.FindChild("AwakeningInfo/tx_Awakening_FinalExp").GetComponent<Text>().text = n.ToString()+ "%";
					UnitAwakeningMenuUI.transform.FindChild("AwakeningInfo/tx_Awakening_NowExp").GetComponent<Text>().text = ScUserData.gUserData.nAwakeningExp[nBaseUnitNum].ToString()+ "%";

					StartCoroutine(ProcAwakeningGaege(n, 5, ImgGaege2, 2));
				}
				else{
					n = ScUserData.gUserData.nAwakeningExp[nBaseUnitNum] + ScGData.gData.nUnitAwakIDPer2;
					if(n > 100) n = 100;
					if(ScUserData.gUserData.nAwakeningExp[nBaseUnitNum] > 100) ScUserData.gUserData.nAwakeningExp[nBaseUnitNum] = 100;

					UnitAwakeningMenuUI.transform.FindChild("AwakeningInfo/tx_Awakening_MaterialExp").GetComponent<Text>().text = ScGData.gData.nUnitAwakIDPer2.ToString()+ "%";
					UnitAwakeningMenuUI.transform.FindChild("AwakeningInfo/tx_Awakening_FinalExp").GetComponent<Text>().text = n.ToString()+ "%";
					UnitAwakeningMenuUI.transform.FindChild("AwakeningInfo/tx_Awakening_NowExp").GetComponent<Text>().text = ScUserData.gUserData.nAwakeningExp[nBaseUnitNum].ToString()+ "%";

					StartCoroutine(ProcAwakeningGaege(n, 5, ImgGaege2, 2));
				}
				
				isUseCard = true;

				CheckGold();

			}
			else{																																// 카드 내려놓은 자리가 소환카드가 아니라면?
				// Any other hit cancels the selection: texts and gauge return to the current
				// experience and the material card hides. nCharaUseNum keeps its old index.
				UnitAwakeningMenuUI.transform.FindChild("AwakeningInfo/tx_Awakening_MaterialExp").GetComponent<Text>().text = "0%";
				UnitAwakeningMenuUI.transform.FindChild("AwakeningInfo/tx_Awakening_FinalExp").GetComponent<Text>().text = ScUserData.gUserData.nAwakeningExp[nBaseUnitNum].ToString()+ "%";
			
				ScUnitListMenu.gUnitListMenu.objUnitListCard[ScGData.gData.nCharaUseNum].transform.FindChild("img_Select").gameObject.SetActive(false);
				StartCoroutine(ProcAwakeningGaege(ScUserData.gUserData.nAwakeningExp[nBaseUnitNum], 5, ImgGaege2, 2));
				objUseCard.SetActive(false);
				isUseCard = false;

				CheckGold();
			}
		}
			// The drag card is hidden on every release, whether or not a drop happened.
			ScUnitListMenu.gUnitListMenu.objDragUnitListCard.SetActive(false);
	}

	/// <summary>
	/// Rebuilds the screen for the unit in nCharaDetailNum and clears any earlier material
	/// selection. Because isUseCard is false, CheckGold leaves the button disabled.
	/// </summary>
	public void SetAwakeningMenu(){
		isUseCard = false;

		nBaseUnitNum = ScGData.gData.nCharaDetailNum;

		ScUnitListMenu.gUnitListMenu.SetUnitAwakening(ScUserData.gUserData.nAwakeningNum[nBaseUnitNum],objBaseCard);
		ScUnitListMenu.gUnitListMenu.SetUnitPowerUp(ScUserData.gUserData.nPowerUpNum[nBaseUnitNum],objBaseCard);
		ScUnitListMenu.gUnitListMenu.SetUnitListLV(ScUserData.gUserData.nLv[nBaseUnitNum],objBaseCard);
		ScUnitListMenu.gUnitListMenu.SetUnitListGrade(ScUserData.gUserData.nGrade[nBaseUnitNum],objBaseCard);
		ScUnitListMenu.gUnitListMenu.SetUnitListBG(ScUserData.gUserData.nID[nBaseUnitNum],ScUserData.gUserData.nType[nBaseUnitNum],objBaseCard);

		ResetSelectUnit();

		UnitAwakeningMenuUI.transform.FindChild("AwakeningInfo/tx_Awakening_MaterialExp").GetComponent<Text>().text = "0%";
		UnitAwakeningMenuUI.transform.FindChild("AwakeningInfo/tx_Awakening_NowExp").GetComponent<Text>().text = ScUserData.gUserData.nAwakeningExp[nBaseUnitNum].ToString()+ "%";
		UnitAwakeningMenuUI.transform.FindChild("AwakeningInfo/tx_Awakening_FinalExp").GetComponent<Text>().text = ScUserData.gUserData.nAwakeningExp[nBaseUnitNum].ToString()+ "%";
	
		// The price is looked up by the current awakening count. For example, 12000 becomes
		// "12,000" and 0 becomes "0".
		strPrice = ScGData.gData.nUnitAwakPrice[ScUserData.gUserData.nAwakeningNum[nBaseUnitNum]].ToString("#,#0");

		// Both bars restart from empty before animating to the current experience.
		ImgGaege1.fillAmount = 0;
		ImgGaege2.fillAmount = 0;
		tx_TotalPer.text = "0%";
		StartCoroutine(ProcAwakeningGaege(ScUserData.gUserData.nAwakeningExp[nBaseUnitNum], 2, ImgGaege1, 1));				// 게이지 코루틴 텍스트 코루틴보다 먼저 써주지 않으면 텍스트가 NaN값이 뜸.
		StartCoroutine(ProcAwakeningGaege(ScUserData.gUserData.nAwakeningExp[nBaseUnitNum], 2 ,ImgGaege2, 2));

		CheckGold();

		objUseCard.SetActive(false);
	}

	/// <summary>
	/// Picks one of three button states. No material shows the gray "not selected" state. A price
	/// above gold shows the gray "not enough" state. Otherwise the button is white and enabled.
	/// </summary>
	public void CheckGold(){
		
		if(!isUseCard){												// 유닛을 선택하지않았을 때.
			SetBtnAwakening(false, ScLoadLanguage.gLoadLanguage.getString("tx_Text_NotSelectMaterial"), strPrice, Color.gray);				
		}
		else if(ScUserData.gUserData.nGold < int.Parse(strPrice, System.Globalization.NumberStyles.Integer | System.Globalization.NumberStyles.AllowThousands)){	// 돈이 부족할 때.
			SetBtnAwakening(false ,ScLoadLanguage.gLoadLanguage.getString("tx_Text_NotEnoughMoney"), strPrice, Color.gray);
		}
		else{														// 조건 충족시.
			SetBtnAwakening(true, string.Empty, strPrice, Color.white);	
		}
	}

	/// <summary>
	/// Disabling Button.enabled blocks clicks. The price text is written in every state.
	/// </summary>
	public void SetBtnAwakening(bool b, string str, string strPrice, Color col){
		UnitAwakeningMenuUI.transform.FindChild("AwakeningInfo/tx_Awakening_BTN_MSG").GetComponent<Text>().text = str;
		UnitAwakeningMenuUI.transform.FindChild("btn_Awakening").GetComponent<Image>().color = col;
		UnitAwakeningMenuUI.transform.FindChild("btn_Awakening").GetComponent<Button>().enabled = b;
		UnitAwakeningMenuUI.transform.FindChild("btn_Awakening/tx_Price").GetComponent<Text>().text = strPrice;		
	}

	/// <summary>
	/// Resets the texts after a result so that Now and Final both show the updated experience.
	/// </summary>
	public void ReSetPercentValue() {
		UnitAwakeningMenuUI.transform.FindChild("AwakeningInfo/tx_Awakening_MaterialExp").GetComponent<Text>().text = "0";
		UnitAwakeningMenuUI.transform.FindChild("AwakeningInfo/tx_Awakening_NowExp").GetComponent<Text>().text = ScUserData.gUserData.nAwakeningExp[nBaseUnitNum].ToString()+ "%";
		UnitAwakeningMenuUI.transform.FindChild("AwakeningInfo/tx_Awakening_FinalExp").GetComponent<Text>().text = ScUserData.gUserData.nAwakeningExp[nBaseUnitNum].ToString()+ "%";
	}


	public void EventUnitPowerUpMenuButton(int n) {
		ScSound.guSound.PlayButtonSound();					// 버튼 사운드 플레이!

		if(n == btn_Awakening) {
			// Builds an '='-separated request from a saved setting, three zeros, the user seq and
			// ID, the base unit seq and the material unit seq. nCharaUseNum must point at the
			// chosen material, which CheckGold ensures by enabling the button only after a drop.
			ScNetMgr.guNetMgr.SetNetCallData(ScClientSaveData.gSaveData.nClientSaveData[2,13]+ "=0=0=0=" +ScGData.gData.strUserSeq+ "=" +ScGData.gData.strUserID+ "=" + ScUserData.gUserData.nUnitSeq[nBaseUnitNum].ToString() + "=" + ScUserData.gUserData.nUnitSeq[ScGData.gData.nCharaUseNum].ToString()+ "=",true,1202);
			ScNetMgr.guNetMgr.StartCoroutine("NetSendData");
			ScResultEff.gResultEff.isResultDirection = true;
			// ResultAwakening waits on the completion flag of the request started just above.
			StartCoroutine(ResultAwakening());
			StartCoroutine(ScLoadAsset.gAsset.ResultLoadingCharacterLoad(ScUserData.gUserData.nImgNum[ScGData.gData.nCharaDetailNum], ScUserData.gUserData.nImgNum[ScGData.gData.nCharaUseNum]));
		}
	}

	/// <summary>
	/// Clears the mark on the last chosen card, if that card still exists, and forgets the
	/// selection.
	/// </summary>
	public void ResetSelectUnit() {
		if(nTempCharNum != -1){
			if (ScUnitListMenu.gUnitListMenu.objUnitListCard[nTempCharNum] != null) {
				ScUnitListMenu.gUnitListMenu.objUnitListCard[nTempCharNum].transform.FindChild("img_Select").gameObject.SetActive(false);
			}
			nTempCharNum = -1;
		}
	}

}

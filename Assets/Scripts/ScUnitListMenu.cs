/*
 * Builds and maintains the scrollable list of owned unit cards shared by several unit screens,
 * chosen by the last entry of ScGData.gData.MenuDepth (1, 5, 6, 7 or 8). SetHaveAllUnitList
 * creates one card per owned unit and fills its visuals. SetSortCard then sets which cards are
 * active for the current screen and, for depths 1 and 5, reorders them with a key sort and a
 * coroutine that spreads the work over frames. ProcUnitList is the per-frame input entry point: it
 * raycasts clicks onto cards and forwards press, hold and release to the screen that owns the
 * current depth. The sort direction is persisted in ScClientSaveData, and SellGroup asks the
 * server for a bulk sale of unassigned grade 0 units before removing them locally.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;

/// <summary>
/// Single instance reached through gUnitListMenu; index i of objUnitListCard matches index i of the
/// per-unit arrays in ScUserData, and Start must run before any other method here.
/// </summary>
public class ScUnitListMenu : MonoBehaviour {

	/// <summary>
	/// Indices into btn; the button listeners pass these same numbers to EventUnitList.
	/// </summary>
	public const int btn_Sort=0;
	public const int btn_SellAll=1;

	/// <summary>
	/// Cards are created lazily by SetHaveAllUnitList; Start allocates 200 slots, so nNowAllUnitNum
	/// must not exceed 200.
	/// </summary>
	public GameObject[] objUnitListCard;	


	public GameObject UnitListMenu;
	public GameObject ScrollContents;
	public GameObject pfUnitListCard;
	public GameObject objStartHitCard;
	public GameObject objDragUnitListCard;

	public GameObject objBtnSort;
	public GameObject objBtnSellAll;
	public GameObject objMaterialInfo;

	public Button[] btn;

	public Canvas CanvasUnitList;
	public ScrollRect UnitListScroll;
	public Sprite[] sp_CardType;
	public Sprite[] sp_Number;
	public Ray ray;
	public RaycastHit hit;
	public Camera UnitListCamera;

	// 1성 유닛 판매
	public int nFirstGradeUnitNum = 0;
	/// <summary>
	/// Sum of sale prices of the qualifying units, recomputed with nFirstGradeUnitNum by
	/// CheckFirstGradeUnit; SellGroup counts nFirstGradeUnitNum down to zero.
	/// </summary>
	public int nFirstGradeUnitGroupPrice = 0;

	public float fClickDelay=0.0f;
	public bool isHitSuccess=false;
	public string strStartClickSeq = null;
	
	public Vector3 vStartClickPos = Vector3.zero;

	/// <summary>
	/// Holds the running reorder coroutine so SetCardSort can stop one still in progress before
	/// starting another.
	/// </summary>
	public IEnumerator ieCoroutine;


	/// <summary>
	/// Assigned in Start; other scripts reach this component through it.
	/// </summary>
	public static ScUnitListMenu gUnitListMenu;

	void Start () {
		gUnitListMenu=this;

		btn=new Button[2];

		// Scene paths are fixed strings; if one is renamed, Find returns null and the following
		// lines throw.
		UnitListMenu=GameObject.Find("Canvas Mgr/UnitListMenu/UnitListMenu UI");
		UnitListCamera=GameObject.Find("Canvas Mgr/UnitListMenu/UnitListMenu Camera").GetComponent<Camera>();
		ScrollContents=UnitListMenu.transform.FindChild("UnitListScroll/Contents").gameObject;
		UnitListScroll=UnitListMenu.transform.FindChild("UnitListScroll").GetComponent<ScrollRect>();
		objMaterialInfo=UnitListMenu.transform.FindChild("Material_Info").gameObject;

		pfUnitListCard=Resources.Load("Prefebs/SnMenu/pfUnitListCard") as GameObject;
		objDragUnitListCard=UnitListMenu.transform.FindChild("DragUnitListCard").gameObject;

		objBtnSort=UnitListMenu.transform.FindChild("btn_Sort").gameObject;
		objBtnSellAll=UnitListMenu.transform.FindChild("btn_SellAll").gameObject;

		CanvasUnitList=UnitListMenu.GetComponent<Canvas>();

		objMaterialInfo.transform.FindChild("tx_Material_Info").GetComponent<Text>().text=String.Format(ScLoadLanguage.gLoadLanguage.getString("tx_Material_Info0"),"<color=#ffe42b>"+ScLoadLanguage.gLoadLanguage.getString("tx_Material_Info1")+"</color>");

		// Only indices 0 to 3 of sp_CardType are loaded below, and SetUnitListBG indexes it by
		// unit type; sp_Number holds the digit sprites 0 to 9 used for level, power-up and
		// awakening.
		sp_CardType=new Sprite[11];
		sp_Number=new Sprite[10];
		objUnitListCard=new GameObject[200];

		for(int i=0;i<4;i++){
			sp_CardType[i]=Resources.Load("Images/UnitInfoUI/Img_BG_CardType0_"+i, typeof(Sprite)) as Sprite;
		}
		for(int i=0;i<10;i++){
			sp_Number[i]=Resources.Load("Images/NumberUI/Img_Num_"+i, typeof(Sprite)) as Sprite;
		}

		ray=new Ray();

		btn[0]=objBtnSort.GetComponent<Button>();
		btn[1]=objBtnSellAll.GetComponent<Button>();

		// Each lambda passes its button index, so both buttons share EventUnitList.
		btn[0].onClick.AddListener(()=>EventUnitList(0));
		btn[1].onClick.AddListener(()=>EventUnitList(1));
		
	}
	

	/// <summary>
	/// Picks the sort button sprite from the persisted direction flag: slot [2,5] at depth 5 and
	/// slot [2,4] at every other depth, where 1 shows the high sprite.
	/// </summary>
	public void ProcUnitListMenu(){
		if(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count-1]==5){
			if(ScClientSaveData.gSaveData.nClientSaveData[2,5]==1){
				btn[0].gameObject.GetComponent<Image>().sprite=ScGData.gData.sp_UI["SortBtnHigh"];
			}else{
				btn[0].gameObject.GetComponent<Image>().sprite=ScGData.gData.sp_UI["SortBtnLow"];
			}
		}else{
			if(ScClientSaveData.gSaveData.nClientSaveData[2,4]==1){
				btn[0].gameObject.GetComponent<Image>().sprite=ScGData.gData.sp_UI["SortBtnHigh"];
			}else{
				btn[0].gameObject.GetComponent<Image>().sprite=ScGData.gData.sp_UI["SortBtnLow"];
			}		
		}
	}

	public void ProcUnitList(){

		// Input is handled only at depths 1, 5, 6, 7 and 8, the depths that have handlers in the
		// three Proc methods.
		if(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count-1]!=1&&ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count-1]!=5&&ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count-1]!=6&&ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count-1]!=7&&ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count-1]!=8){
			return;
		}

		// While nTutorial is below 3, card input is accepted only at tutorial steps 15, 20 and 28.
		if((ScUserData.gUserData.nTutorial<3)&&ScTutorial.gTutorial.GetTutorialStep()!=15&&ScTutorial.gTutorial.GetTutorialStep()!=20&&ScTutorial.gTutorial.GetTutorialStep()!=28){
			return;
		}

		// Press, hold and release are checked in this order every frame, so a click that starts
		// and ends in one frame reaches both the press and release handlers.
		ProcButtonDown();
		ProcButton();
		ProcButtonUp();
	}


	public void ProcButtonDown(){

		// An open popup swallows the press before any raycast.
		if(Input.GetMouseButtonDown(0)){

			if(ScPopUpMenu.gPopUpMenu.isPopUpOn){
				return;
			}

			// The click is converted to world space through the list's own camera, and a
			// zero-direction 2D raycast tests which collider lies under that point.
			Vector2 vClickPos = (Vector2) UnitListCamera.ScreenToWorldPoint(Input.mousePosition);
	 		Ray2D Vray = new Ray2D(vClickPos, Vector2.zero);
	 		RaycastHit2D Vhit=Physics2D.Raycast(Vray.origin, Vray.direction);

	 		if(Vhit.collider!=null){

	 			// SetHaveAllUnitList names cards "P" plus the unit sequence, so a collider whose
	 			// name starts with anything else is ignored.
	 			if(Vhit.collider.name.Substring(0, 1)!="P"){
	 				return;
	 			}
	 			
	 			if(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count-1]==1){
	 				ScUnitMenu.gUnitMenu.HaveUnitDownSub(Vhit);
	 			}else if(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count-1]==5){
	 				ScUnitPowerUp.gUnitPowerUp.ButtonDown(Vhit);
	 			}else if(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count-1]==6){
	 				ScFusionMenu.gFusionMenu.ButtonDown(Vhit);
	 			}else if(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count-1]==7){
	 				ScAwakeningMenu.gAwakening.ButtonDown(Vhit);
	 			}else if(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count-1]==8){
	 				ScEvolutionMenu.gEvolutionMenu.ButtonDown(Vhit);
	 			}	 			
	 		}
		}
	}

	public void ProcButton(){
		// Only depths 1 and 7 receive held-button updates, and the popup check is not applied
		// here.
		if(Input.GetMouseButton(0)&&ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count-1]==1){
 			ScUnitMenu.gUnitMenu.HaveUnitDowningSub();
		}else if(Input.GetMouseButton(0)&&ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count-1]==7){
			ScAwakeningMenu.gAwakening.ButtonDowning();
		}
	}

	public void ProcButtonUp(){
		// The release goes to the same screen as the press; at depth 1 the tactics arrangement is
		// refreshed after the release is handled.
		if(Input.GetMouseButtonUp(0)){
			if(ScPopUpMenu.gPopUpMenu.isPopUpOn){
				return;
			}
			if(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count-1]==1){
				ScUnitMenu.gUnitMenu.HaveUnitUpSub();
				ScUnitMenu.gUnitMenu.ProcTacticsArrActive();
			}else if(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count-1]==5){
	 			ScUnitPowerUp.gUnitPowerUp.ButtonUp();
	 		}else if(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count-1]==6){
	 			ScFusionMenu.gFusionMenu.ButtonUp();
	 		}else if(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count-1]==7){
	 			ScAwakeningMenu.gAwakening.ButtonUp();
	 		}else if(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count-1]==8){
	 			ScEvolutionMenu.gEvolutionMenu.ButtonUp();
	 		}
		}
	}

	/// <summary>
	/// Cards are created only for empty slots, so earlier cards keep their team badge and sibling
	/// position, while the second loop refreshes awakening, power-up, level, grade and portrait on
	/// every card. A team order of 99 counts as unassigned: such cards get no badge, move to the
	/// front, and isArrUsing records false for the sort.
	/// </summary>
	public void SetHaveAllUnitList(){
		int i=0;
		for(i=0;i<ScUserData.gUserData.nNowAllUnitNum;i++){
			if(objUnitListCard[i]==null){
				objUnitListCard[i]=Instantiate(pfUnitListCard);
				objUnitListCard[i].transform.SetParent(ScrollContents.transform);
				objUnitListCard[i].transform.localScale=Vector3.one;
				objUnitListCard[i].transform.localPosition=Vector3.zero;
				// This "P" prefix is what ProcButtonDown requires of a clicked collider.
				objUnitListCard[i].name="P"+ScUserData.gUserData.nUnitSeq[i];
				objUnitListCard[i].SetActive(false);
				// Badge state for a new card comes from the team selected by save slot [2,0].
				if(ScUserData.gUserData.nTeamOrder[ScClientSaveData.gSaveData.nClientSaveData[2,0],i]!=99){
					objUnitListCard[i].transform.FindChild("img_Using").gameObject.SetActive(true);
					objUnitListCard[i].transform.FindChild("img_Using").GetComponent<Image>().sprite=ScGData.gData.sp_UI["Outline"+ScGData.gData.GetUnitCardOutlineNum(ScUserData.gUserData.nTeamOrder[ScClientSaveData.gSaveData.nClientSaveData[2,0],i])];
					objUnitListCard[i].transform.FindChild("img_Using/img_UsingNum").GetComponent<Image>().sprite=ScGData.gData.sp_UI["Order"+ScUserData.gUserData.nTeamOrder[ScClientSaveData.gSaveData.nClientSaveData[2,0],i]];
					ScUnitMenu.gUnitMenu.isArrUsing[i]=true;
				}else{
					objUnitListCard[i].transform.SetAsFirstSibling();
					ScUnitMenu.gUnitMenu.isArrUsing[i]=false;
				}
				// Team order values above 8 are reset to 99 in each of the three teams.
				if(ScUserData.gUserData.nTeamOrder[0,i]+1>9){
					ScUserData.gUserData.nTeamOrder[0,i]=99;
				}
				if(ScUserData.gUserData.nTeamOrder[1,i]+1>9){
					ScUserData.gUserData.nTeamOrder[1,i]=99;
				}
				if(ScUserData.gUserData.nTeamOrder[2,i]+1>9){
					ScUserData.gUserData.nTeamOrder[2,i]=99;
				}
			}

		}
		for(i=0;i<ScUserData.gUserData.nNowAllUnitNum;i++){
			SetUnitAwakening(ScUserData.gUserData.nAwakeningNum[i],objUnitListCard[i]);
			SetUnitPowerUp(ScUserData.gUserData.nPowerUpNum[i],objUnitListCard[i]);
			SetUnitListLV(ScUserData.gUserData.nLv[i],objUnitListCard[i]);
			SetUnitListGrade(ScUserData.gUserData.nGrade[i],objUnitListCard[i]);
			SetUnitListBG(ScUserData.gUserData.nID[i],ScUserData.gUserData.nType[i],objUnitListCard[i]);
		}
		// The sell-all count and button state are refreshed before filtering and sorting.
		CheckFirstGradeUnit();
		SetSortCard();
	}

	/// <summary>
	/// A unit qualifies when its grade is 0 and it has 99 in all three teams, and each adds
	/// nUnitSellLvPrice * level + nUnitSellGradePrice[0]. For example, units at levels 3 and 5 give
	/// 8 * nUnitSellLvPrice + 2 * nUnitSellGradePrice[0]. The sell-all button is enabled only when
	/// at least one unit qualifies.
	/// </summary>
	public void CheckFirstGradeUnit(){
		nFirstGradeUnitNum=0;
		nFirstGradeUnitGroupPrice=0;
		for(int i=0;i<ScUserData.gUserData.nNowAllUnitNum;i++){
			if(ScUserData.gUserData.nGrade[i]==0&&ScUserData.gUserData.nTeamOrder[0,i]==99&&ScUserData.gUserData.nTeamOrder[1,i]==99&&ScUserData.gUserData.nTeamOrder[2,i]==99){
				nFirstGradeUnitGroupPrice+=ScGData.gData.nUnitSellLvPrice*ScUserData.gUserData.nLv[i]+ScGData.gData.nUnitSellGradePrice[ScUserData.gUserData.nGrade[i]];
				nFirstGradeUnitNum++;
			}
		}
		if(nFirstGradeUnitNum>0){
			btn[1].interactable=true;	
		}else{
			btn[1].interactable=false;	
		}
		
	}

	public void SetUnitListBG(int id,int type,GameObject obj){
		// The portrait key comes from GetImgNum(id), while speciality and name are read at table
		// index GetUnitArrNum(id).
		obj.transform.FindChild("img_Face").GetComponent<Image>().sprite=ScGData.gData.sp_UI["UnitFaceL"+ScGData.gData.GetImgNum(id)];
		obj.transform.FindChild("img_BG").GetComponent<Image>().sprite=sp_CardType[type];
		obj.transform.FindChild("img_Speciality").GetComponent<Image>().sprite=ScGData.gData.spSpecialityIconS[ScGData.gData.nSpeciality[ScGData.gData.GetUnitArrNum(id)]];
		obj.transform.FindChild("tx_Name").GetComponent<Text>().text=ScGData.gData.strUnitName[ScGData.gData.GetUnitArrNum(id)];
	}

	public void SetUnitAwakening(int AwakeningNum,GameObject obj){
		// Zero hides the awakening badge; other values pick a digit sprite directly, so the count
		// must stay within 1 to 9.
		if(AwakeningNum==0){
			obj.transform.FindChild("img_AwakeningNumBack").gameObject.SetActive(false);
		}else{
			obj.transform.FindChild("img_AwakeningNumBack").gameObject.SetActive(true);
			obj.transform.FindChild("img_AwakeningNumBack/img_AwakeningNum").GetComponent<Image>().sprite=sp_Number[AwakeningNum];
		}
	}

	public void SetUnitPowerUp(int PowerUp,GameObject obj){
		// The power-up count indexes the digit sprites directly, so it must be 0 to 9.
		obj.transform.FindChild("img_PowerUpNum").GetComponent<Image>().sprite=sp_Number[PowerUp];
	}

	/// <summary>
	/// Shows the level with one or two digit images: 7 shows only img_LVNum1 as 7 with img_LVNum2
	/// hidden, and 23 splits its text into 2 and 3. Because cards are reused, the position test
	/// checks whether img_LVNum1 sits more than 5 units left of img_LVNum2 (two-digit layout). It
	/// shifts img_LV and img_LVNum1 14 units right, or back left, only when the layout must change.
	/// </summary>
	public void SetUnitListLV(int lv,GameObject obj){
		obj.transform.FindChild("img_LVNum2").gameObject.SetActive(true);
		int nFirstNum=0;
		int nSecondNum=0;
		if(lv<10){
			nFirstNum=int.Parse(lv.ToString().Substring(0,1))	;
			if(obj.transform.FindChild("img_LVNum1").transform.localPosition.x+5.0f<obj.transform.FindChild("img_LVNum2").transform.localPosition.x){
				obj.transform.FindChild("img_LV").transform.localPosition+=new Vector3(14.0f, 0, 0);
				obj.transform.FindChild("img_LVNum1").transform.localPosition+=new Vector3(14.0f, 0, 0);
			}
			obj.transform.FindChild("img_LVNum1").GetComponent<Image>().sprite=sp_Number[nFirstNum];
			obj.transform.FindChild("img_LVNum2").gameObject.SetActive(false);

		}else{
			nFirstNum=int.Parse(lv.ToString().Substring(0,1));
			nSecondNum=int.Parse(lv.ToString().Substring(1,1));
			if(obj.transform.FindChild("img_LVNum1").transform.localPosition.x+5.0f>obj.transform.FindChild("img_LVNum2").transform.localPosition.x){
				obj.transform.FindChild("img_LV").transform.localPosition-=new Vector3(14.0f, 0, 0);
				obj.transform.FindChild("img_LVNum1").transform.localPosition-=new Vector3(14.0f, 0, 0);
			}
			obj.transform.FindChild("img_LVNum1").GetComponent<Image>().sprite=sp_Number[nFirstNum];
			obj.transform.FindChild("img_LVNum2").GetComponent<Image>().sprite=sp_Number[nSecondNum];
		}
	}

	/// <summary>
	/// All six stars are switched on first, then grade g hides stars g+2 to 6, leaving g+1 visible:
	/// grade 0 shows one star, grade 4 shows five, and grade 5 or any value outside 0 to 4 keeps
	/// all six.
	/// </summary>
	public void SetUnitListGrade(int Grade ,GameObject obj){
		obj.transform.FindChild("img_Star1").gameObject.SetActive(true);
		obj.transform.FindChild("img_Star2").gameObject.SetActive(true);
		obj.transform.FindChild("img_Star3").gameObject.SetActive(true);
		obj.transform.FindChild("img_Star4").gameObject.SetActive(true);
		obj.transform.FindChild("img_Star5").gameObject.SetActive(true);
		obj.transform.FindChild("img_Star6").gameObject.SetActive(true);
		switch(Grade){
			case 0:
				obj.transform.FindChild("img_Star2").gameObject.SetActive(false);
				obj.transform.FindChild("img_Star3").gameObject.SetActive(false);
				obj.transform.FindChild("img_Star4").gameObject.SetActive(false);
				obj.transform.FindChild("img_Star5").gameObject.SetActive(false);
				obj.transform.FindChild("img_Star6").gameObject.SetActive(false);
			   break;
			case 1:
				obj.transform.FindChild("img_Star3").gameObject.SetActive(false);
				obj.transform.FindChild("img_Star4").gameObject.SetActive(false);
				obj.transform.FindChild("img_Star5").gameObject.SetActive(false);
				obj.transform.FindChild("img_Star6").gameObject.SetActive(false);
			   break;
			case 2:
				obj.transform.FindChild("img_Star4").gameObject.SetActive(false);
				obj.transform.FindChild("img_Star5").gameObject.SetActive(false);
				obj.transform.FindChild("img_Star6").gameObject.SetActive(false);
			   break;
			case 3:
				obj.transform.FindChild("img_Star5").gameObject.SetActive(false);
				obj.transform.FindChild("img_Star6").gameObject.SetActive(false);
			   break;
			case 4:
				obj.transform.FindChild("img_Star6").gameObject.SetActive(false);
			   break;
		}
	}

	/// <summary>
	/// Each depth first sets which cards are active; only depths 1 and 5 also update the sort
	/// button and reorder, each with its own direction flag. SetList then resets the scroll in
	/// every case.
	/// </summary>
	public void SetSortCard(){

		if(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count-1]==1){
			SetObjUnitMenu();
			SetBtnSortSprite(ScClientSaveData.gSaveData.nClientSaveData[2,4]);
			SetCardSort(ScClientSaveData.gSaveData.nClientSaveData[2,4]);
		}else if(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count-1]==5){
			SetObjPowerUp();
			SetBtnSortSprite(ScClientSaveData.gSaveData.nClientSaveData[2,5]);
			SetCardSort(ScClientSaveData.gSaveData.nClientSaveData[2,5]);
		}else if(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count-1]==6){
			SetObjFusionMenu();
		}else if(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count-1]==7){
			SetObjAwakening();
		}else if(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count-1]==8){
			SetObjEvolution();
		}

		SetList();
	}

	public void SetObjUnitMenu(){
		for(int i=0;i<ScUserData.gUserData.nNowAllUnitNum;i++){
			objUnitListCard[i].SetActive(true);
		}
	}

	/// <summary>
	/// Shows units that are in no team, excluding the unit at nCharaDetailNum. When that unit is
	/// grade 5 with at least 5 power-ups, every card below grade 5 is hidden as well, overriding
	/// the first rule.
	/// </summary>
	public void SetObjPowerUp(){
		for(int i=0;i<ScUserData.gUserData.nNowAllUnitNum;i++){
			if(ScUserData.gUserData.nTeamOrder[0,i]==99&&ScUserData.gUserData.nTeamOrder[1,i]==99&&ScUserData.gUserData.nTeamOrder[2,i]==99&&ScGData.gData.nCharaDetailNum!=i){
				objUnitListCard[i].SetActive(true);
			}else{
				objUnitListCard[i].SetActive(false);
			}

			if(ScUserData.gUserData.nGrade[ScGData.gData.nCharaDetailNum]==5&&ScUserData.gUserData.nPowerUpNum[ScGData.gData.nCharaDetailNum]>=5&&ScUserData.gUserData.nGrade[i]<5){
				objUnitListCard[i].SetActive(false);
			}


		}
	}

	/// <summary>
	/// Shows only units in no team, at power-up 5 and level 30, with the same grade as the unit at
	/// nCharaDetailNum, excluding that unit itself.
	/// </summary>
	public void SetObjFusionMenu(){
		for(int i=0;i<ScUserData.gUserData.nNowAllUnitNum;i++){
			if(ScUserData.gUserData.nTeamOrder[0,i]==99&&ScUserData.gUserData.nTeamOrder[1,i]==99&&ScUserData.gUserData.nTeamOrder[2,i]==99&&ScUserData.gUserData.nPowerUpNum[i]==5&&ScUserData.gUserData.nLv[i]==30&&ScGData.gData.nCharaDetailNum!=i&&ScUserData.gUserData.nGrade[ScGData.gData.nCharaDetailNum]==ScUserData.gUserData.nGrade[i]){
				objUnitListCard[i].SetActive(true);
			}else{
				objUnitListCard[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Shows units in no team at grade 5, excluding the unit at nCharaDetailNum.
	/// </summary>
	public void SetObjAwakening(){
		for(int i=0;i<ScUserData.gUserData.nNowAllUnitNum;i++){
			if(ScUserData.gUserData.nTeamOrder[0,i]==99&&ScUserData.gUserData.nTeamOrder[1,i]==99&&ScUserData.gUserData.nTeamOrder[2,i]==99&&ScUserData.gUserData.nGrade[i]==5&&ScGData.gData.nCharaDetailNum!=i){
				objUnitListCard[i].SetActive(true);
			}else{
				objUnitListCard[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Applies the same conditions as SetObjFusionMenu, checked in a different order.
	/// </summary>
	public void SetObjEvolution(){
		for(int i=0;i<ScUserData.gUserData.nNowAllUnitNum;i++){
			if(ScUserData.gUserData.nTeamOrder[0,i]==99&&ScUserData.gUserData.nTeamOrder[1,i]==99&&ScUserData.gUserData.nTeamOrder[2,i]==99&&ScGData.gData.nCharaDetailNum!=i&&ScUserData.gUserData.nPowerUpNum[i]==5&&ScUserData.gUserData.nLv[i]==30&&ScUserData.gUserData.nGrade[ScGData.gData.nCharaDetailNum]==ScUserData.gUserData.nGrade[i]){
				objUnitListCard[i].SetActive(true);
			}else{
				objUnitListCard[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Scroll inertia is stopped before the content moves; otherwise the ScrollRect would keep
	/// sliding it after the reset to y 480.
	/// </summary>
	public void SetList(){
		UnitListScroll.StopMovement();
		ScrollContents.transform.localPosition=new Vector3(ScrollContents.transform.localPosition.x,480.0f,ScrollContents.transform.localPosition.z);
	}


	/// <summary>
	/// Builds one integer key per unit and bubble sorts keys and unit indices together, ascending
	/// when Type is 0 and descending otherwise; SetCardListPrint then applies the sorted indices to
	/// the hierarchy.
	/// </summary>
	public void SetCardSort(int Type){
		int[] nUnitAllType= new int [ScUserData.gUserData.nNowAllUnitNum];
		int[] nUnitArrayIndex= new int [ScUserData.gUserData.nNowAllUnitNum];
		int i=0;
		int j=0;
		// A reorder still running from an earlier call is stopped, so two coroutines never
		// rearrange siblings at once.
		if(ieCoroutine!=null){
			StopCoroutine(ieCoroutine);	
		}
		
		
		SetList();
		for(i=0;i<ScUserData.gUserData.nNowAllUnitNum;i++){
			// Key bands from high to low are team placement, grade, power-up, level and id/10. For
			// example, grade 2, power-up 3, level 15 and id 10234 give
			// 20000000+3000000+150000+1023 = 23151023. The level band stays below the power-up
			// band only while the level is under 100.
			nUnitAllType[i]=ScUserData.gUserData.nGrade[i]*10000000+ScUserData.gUserData.nPowerUpNum[i]*1000000+ScUserData.gUserData.nLv[i]*10000+(int)(ScUserData.gUserData.nID[i]*0.1f);
			nUnitArrayIndex[i]=i;
			// Ids from 30000 up lose 2000 in the id band; for example, 30000 gives 3000-2000 =
			// 1000.
			if(ScUserData.gUserData.nID[i]>=30000){
				nUnitAllType[i]-=2000;
			}
			// Cards not in a team add 100000000. Team cards add 200000000 plus (8 - order) *
			// 100000000, so order 0 adds 1000000000 and order 8 adds 200000000. The example above
			// becomes 123151023 when unassigned and 1023151023 at order 0, which still fits in an
			// int.
			if(!ScUnitMenu.gUnitMenu.isArrUsing[i]){
				nUnitAllType[i]+=100000000;
			}
			else{
				nUnitAllType[i]+=200000000;
				nUnitAllType[i]+=(8-ScUserData.gUserData.nTeamOrder[ScUnitMenu.gUnitMenu.nTacticsNum,i])*100000000;
			}
		}
		
		// Bubble sort: after pass i, the last i+1 positions hold their final keys, and equal keys
		// are never swapped, so ties keep unit index order.
		for(i=0;i<ScUserData.gUserData.nNowAllUnitNum-1;i++){
			for(j=0;j<ScUserData.gUserData.nNowAllUnitNum-1-i;j++){
				if(Type==0){
					if(nUnitAllType[j]>nUnitAllType[j+1]){
						int nTemp1=nUnitAllType[j];
						nUnitAllType[j]=nUnitAllType[j+1];
						nUnitAllType[j+1]=nTemp1;

						int nTemp2=nUnitArrayIndex[j];
						nUnitArrayIndex[j]=nUnitArrayIndex[j+1];
						nUnitArrayIndex[j+1]=nTemp2;
					}
				}else{
					if(nUnitAllType[j]<nUnitAllType[j+1]){
						int nTemp1=nUnitAllType[j];
						nUnitAllType[j]=nUnitAllType[j+1];
						nUnitAllType[j+1]=nTemp1;

						int nTemp2=nUnitArrayIndex[j];
						nUnitArrayIndex[j]=nUnitArrayIndex[j+1];
						nUnitArrayIndex[j+1]=nTemp2;
					}
				}
			}
		}
		
		ieCoroutine=SetCardListPrint(nUnitArrayIndex);
		StartCoroutine(ieCoroutine);
	}
	
	/// <summary>
	/// Walks units in sorted order and gives each active card the next sibling index, so hidden
	/// cards use no positions. To spread the work, it yields one frame after the first 22 units and
	/// then after every further 21.
	/// </summary>
	IEnumerator SetCardListPrint(int[] nSortIndex){
		int nPrintIndex=0;
		int nPrintDelay=0;

		for(int i=0;i<ScUserData.gUserData.nNowAllUnitNum;i++){
			if(objUnitListCard[nSortIndex[i]].activeInHierarchy){
				objUnitListCard[nSortIndex[i]].transform.SetSiblingIndex(nPrintIndex);	
				nPrintIndex++;
			}
						
			if(nPrintDelay>20){
				nPrintDelay=0;
				yield return null;
			}
			nPrintDelay++;
		}
	}

	/// <summary>
	/// Shows the new mark for each unit flagged new but never hides marks;
	/// SetDeActiveNewMarkUnitCard hides them and also clears the flags.
	/// </summary>
	public void SetActiveNewMarkUnitCard(){
		for(int i=0;i<ScUserData.gUserData.nNowAllUnitNum;i++){
			if(ScUserData.gUserData.isUnitNew[i]){
				objUnitListCard[i].transform.FindChild("img_UnitNew").gameObject.SetActive(true);
			}
		}
	}

	public void SetDeActiveNewMarkUnitCard(){
		for(int i=0;i<ScUserData.gUserData.nNowAllUnitNum;i++){
			if(ScUserData.gUserData.isUnitNew[i]){
				ScUserData.gUserData.isUnitNew[i]=false;
				objUnitListCard[i].transform.FindChild("img_UnitNew").gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Redraws badges for team nTacticsNum on every existing card and rewrites isArrUsing, which
	/// SetCardSort reads for its team band; no reordering happens here.
	/// </summary>
	public void SetTeamUsing(){
		int i=0;
		for(i=0;i<ScUserData.gUserData.nNowAllUnitNum;i++){
			if(ScUserData.gUserData.nTeamOrder[ScUnitMenu.gUnitMenu.nTacticsNum,i]!=99){
				objUnitListCard[i].transform.FindChild("img_Using").gameObject.SetActive(true);
				objUnitListCard[i].transform.FindChild("img_Using").GetComponent<Image>().sprite=ScGData.gData.sp_UI["Outline"+ScGData.gData.GetUnitCardOutlineNum(ScUserData.gUserData.nTeamOrder[ScUnitMenu.gUnitMenu.nTacticsNum,i])];
				objUnitListCard[i].transform.FindChild("img_Using/img_UsingNum").GetComponent<Image>().sprite=ScGData.gData.sp_UI["Order"+ScUserData.gUserData.nTeamOrder[ScUnitMenu.gUnitMenu.nTacticsNum,i]];
				ScUnitMenu.gUnitMenu.isArrUsing[i]=true;
			}else{
				objUnitListCard[i].transform.FindChild("img_Using").gameObject.SetActive(false);
				ScUnitMenu.gUnitMenu.isArrUsing[i]=false;
			}
		}
	}

	/// <summary>
	/// The button sound plays first for either button.
	/// </summary>
	public void EventUnitList(int n){
		ScSound.guSound.PlayButtonSound();	
		switch(n){
			case 0:
				// The sort button flips the 0/1 direction flag for the current depth (slot [2,5]
				// at depth 5, [2,4] otherwise), redraws the icon, re-sorts with the new value and
				// persists it with SetWrite.
				if(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count-1]==5){
					if(ScClientSaveData.gSaveData.nClientSaveData[2,5]==1){
						ScClientSaveData.gSaveData.nClientSaveData[2,5]=0;
					}else{
						ScClientSaveData.gSaveData.nClientSaveData[2,5]=1;
					}
					SetBtnSortSprite(ScClientSaveData.gSaveData.nClientSaveData[2,5]);
					SetCardSort(ScClientSaveData.gSaveData.nClientSaveData[2,5]);
					ScClientSaveData.gSaveData.SetWrite();
				}else{
					if(ScClientSaveData.gSaveData.nClientSaveData[2,4]==1){
						ScClientSaveData.gSaveData.nClientSaveData[2,4]=0;
					}else{
						ScClientSaveData.gSaveData.nClientSaveData[2,4]=1;
					}
					SetBtnSortSprite(ScClientSaveData.gSaveData.nClientSaveData[2,4]);
					SetCardSort(ScClientSaveData.gSaveData.nClientSaveData[2,4]);
					ScClientSaveData.gSaveData.SetWrite();				
				}
			   break;
			case 1:
				// Sell-all only opens a confirmation popup here; no units are sold by this call.
				ScPopUpMenu.gPopUpMenu.SetConfirmPopUp(25,0);
			   break;
		}
	}
	public void SetBtnSortSprite(int n){
		if(n==0){
			btn[0].gameObject.GetComponent<Image>().sprite=ScGData.gData.sp_UI["SortBtnLow"];
		}else{
			btn[0].gameObject.GetComponent<Image>().sprite=ScGData.gData.sp_UI["SortBtnHigh"];
		}
	}

	/// <summary>
	/// Any pending tactics change is applied first. The coroutine then waits until the network
	/// manager is idle, sends request 1206 with "="-joined fields and waits for the reply. A first
	/// result other than "ok" shows a failure message and leaves local unit data untouched.
	/// </summary>
	public IEnumerator SellGroup(){

		if(ScUnitMenu.gUnitMenu.isTacticsSetting){
			ScUnitMenu.gUnitMenu.SetUnitDeployChange();
			ScUnitMenu.gUnitMenu.isTacticsSetting=false;
		}
		
		while(ScNetMgr.guNetMgr.GetIsServerComplete()==false){
			yield return null;
		}
		ScNetMgr.guNetMgr.SetNetCallData(ScClientSaveData.gSaveData.nClientSaveData[2,13]+"=0=0=0="+ScGData.gData.strUserSeq+"="+ScGData.gData.strUserID+"="+0,true,1206);
		ScNetMgr.guNetMgr.StartCoroutine("NetSendData");
		while(ScNetMgr.guNetMgr.GetIsServerComplete()==false){
			yield return null;
		}		


		if(ScNetMgr.guNetMgr.GetNetResultDataStr()[0]!="ok"){
			ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message"),ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_FailAllSell"),0);
			yield break;
		}

		ScMainMenu.gMainMenu.nMainMenuState=101;
		StartCoroutine(ScTopMenu.gTopMenu.SetTopMoneyCash());
		// Removes as many units as the last CheckFirstGradeUnit counted, one per pass, and leaves
		// nFirstGradeUnitNum at 0. Each pass rescans from index 0 and stops at the first
		// qualifying unit instead of continuing with indices the removal may have shifted.
		while(nFirstGradeUnitNum>0){
			for(int i=0;i<ScUserData.gUserData.nNowAllUnitNum;i++){
				if(ScUserData.gUserData.nGrade[i]==0&&ScUserData.gUserData.nTeamOrder[0,i]==99&&ScUserData.gUserData.nTeamOrder[1,i]==99&&ScUserData.gUserData.nTeamOrder[2,i]==99){
					ScUserData.gUserData.RemoveUserHaveCard(i);
					break;
				}
			}
			nFirstGradeUnitNum--;
		}
		ScUnitMenu.gUnitMenu.SetUnitCount();
	}


}

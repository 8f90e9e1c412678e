using UnityEngine;
using UnityEngine.UI;
using System.Collections;

// 아이템 목록 (장비창 9, 아이템 강화 10 에서 보임)
public class ScItemList : MonoBehaviour {

	public const int btn_TabAll=0;
	public const int btn_TabWeapon=1;
	public const int btn_TabArmor=2;
	public const int btn_TabSupporter=3;
	/// <summary>
	/// The values match the indices into btn. SetTabMenu treats 0..3 as tabs, and index 4 is not a
	/// tab.
	/// </summary>
	public const int btn_ItemMaxUp=4;

	public GameObject[] objItem;

	public GameObject ItemListUI;
	public GameObject ScrollContents;
	public GameObject pfItemList;

	public Button[] btn;
	public Text txItemCount;

	public string[] strItemNameColor;	// 등급별 이름 색

	public int nSelectTab;				// 0 전체 1 무기 2 방어구 3 서포터
	public int nSelectIndex;			// 팝업으로 넘긴 아이템
	public int nNowBtnIndex;			// 강화, 승급중인 아이템

	// 강화할 아이템 (장착 아이템이면 ScEquipMenu 가 넣음)
	public int nArrNum;
	public int nPowerUp;
	public int nPowerUpExp;

	// 강화 재료
	public int[] nItemSelectOffIndex;	// 재료로 넣은 슬롯 번호, 없으면 -1
	public int nTotalExp;
	public int nTotalUseItem;

	public static ScItemList gItemList;

	void Awake () {
		gItemList=this;

		btn=new Button[5];
		// At most 100 item cards. nItemSelectOffIndex uses the same index, and -1 means the item
		// is not picked as material.
		objItem=new GameObject[100];
		nItemSelectOffIndex=new int[100];
		for(int i=0;i<100;i++){
			nItemSelectOffIndex[i]=-1;
		}

		// Indexed by item grade, so only grades 0..5 have a color.
		strItemNameColor=new string[6]{"ffffff","7cff5c","4fc3ff","d45cff","ffb22b","ff4a4a"};

		nSelectTab=0;
		nSelectIndex=0;
		nNowBtnIndex=-1;

		ItemListUI=GameObject.Find("Canvas Mgr").transform.FindChild("ItemList/ItemList UI").gameObject;
		ScrollContents=ItemListUI.transform.FindChild("ItemListScroll/Contents").gameObject;
		txItemCount=ItemListUI.transform.FindChild("tx_ItemCount").GetComponent<Text>();

		pfItemList=Resources.Load("Prefebs/SnMenu/pfItemList") as GameObject;

		btn[btn_TabAll]=ItemListUI.transform.FindChild("btn_Tab0").GetComponent<Button>();
		btn[btn_TabWeapon]=ItemListUI.transform.FindChild("btn_Tab1").GetComponent<Button>();
		btn[btn_TabArmor]=ItemListUI.transform.FindChild("btn_Tab2").GetComponent<Button>();
		btn[btn_TabSupporter]=ItemListUI.transform.FindChild("btn_Tab3").GetComponent<Button>();
		btn[btn_ItemMaxUp]=ItemListUI.transform.FindChild("btn_ItemMaxUp").GetComponent<Button>();

		btn[btn_TabAll].onClick.AddListener(()=>EventItemList(btn_TabAll));
		btn[btn_TabWeapon].onClick.AddListener(()=>EventItemList(btn_TabWeapon));
		btn[btn_TabArmor].onClick.AddListener(()=>EventItemList(btn_TabArmor));
		btn[btn_TabSupporter].onClick.AddListener(()=>EventItemList(btn_TabSupporter));
		btn[btn_ItemMaxUp].onClick.AddListener(()=>EventItemList(btn_ItemMaxUp));
	}

	// 가진 아이템 카드 만들기, 갱신
	public void SetUnUsingItemList(){
		int i=0;
		for(i=0;i<ScUserData.gUserData.nNowAllItemNum;i++){
			// Cards are created once and reused on later refreshes. The name and listeners are set
			// only when a card is created.
			if(objItem[i]==null){
				objItem[i]=Instantiate(pfItemList);
				objItem[i].transform.SetParent(ScrollContents.transform);
				objItem[i].transform.localScale=Vector3.one;
				objItem[i].transform.localPosition=Vector3.zero;
				objItem[i].name="I"+ScUserData.gUserData.nItemSeq[i];

				// Each listener needs its own copy of i. All closures share the loop variable, so
				// they would otherwise all see the final count.
				int temp=i;
				objItem[i].transform.FindChild("btn_Equip").GetComponent<Button>().onClick.AddListener(()=>EventItemEquip(temp));
				objItem[i].transform.FindChild("btn_Sell").GetComponent<Button>().onClick.AddListener(()=>EventItemSell(temp));
				objItem[i].transform.FindChild("btn_PowerUp").GetComponent<Button>().onClick.AddListener(()=>EventItemPowerUp(temp));
				objItem[i].transform.FindChild("btn_Promotion").GetComponent<Button>().onClick.AddListener(()=>EventItemPromotion(temp));
				objItem[i].transform.FindChild("btn_Select").GetComponent<Button>().onClick.AddListener(()=>EventItemSelect(temp));
				objItem[i].transform.FindChild("btn_SelectOff").GetComponent<Button>().onClick.AddListener(()=>EventItemSelectOff(temp));
			}
		}
		for(i=0;i<ScUserData.gUserData.nNowAllItemNum;i++){
			int nIndex=ScUserData.gUserData.nItemArrNum[i];
			int[] nStat=new int[2];
			string[] strStat=new string[2];
			for(int j=0;j<2;j++){
				nStat[j]=ScGData.gData.nItemBaseStat[j,nIndex]+ScGData.gData.nItemAddStat[j,nIndex]*ScUserData.gUserData.nItemPowerUp[i];
				strStat[j]=ScGData.gData.strAddStatName[j,nIndex];
			}
			SetItemIcon(nIndex,ScUserData.gUserData.nItemPowerUp[i],objItem[i].transform.FindChild("EquipItem").gameObject);
			SetItemListName(ScGData.gData.strItemName[nIndex],ScGData.gData.nItemGrade[nIndex],ScUserData.gUserData.nItemPowerUp[i],objItem[i]);
			SetItemStat(strStat,nStat,objItem[i]);
			objItem[i].transform.FindChild("img_ItemNew").gameObject.SetActive(ScUserData.gUserData.isItemNew[i]);
		}
		SetTabMenu(nSelectTab);
		SetBtnActive();
	}

	public void SetItemCount(){
		// nItemMax is an index into nMaxItem. At the last index the capacity cannot grow, so the
		// max-up button is disabled.
		if(ScUserData.gUserData.nItemMax==ScGData.gData.nMaxItem.Length-1){
			btn[btn_ItemMaxUp].interactable=false;
		}else{
			btn[btn_ItemMaxUp].interactable=true;
		}
		txItemCount.text=ScUserData.gUserData.nNowAllItemNum.ToString()+"/"+ScGData.gData.nMaxItem[ScUserData.gUserData.nItemMax].ToString();
	}

	// 탭 : 0 전체, 1~3 아이템 타입+1
	public void SetTabMenu(int n){
		nSelectTab=n;
		for(int i=0;i<4;i++){
			// The active tab's button is not interactable, which marks it as selected.
			btn[i].interactable=(i!=n);
		}
		for(int i=0;i<ScUserData.gUserData.nNowAllItemNum;i++){
			// Tab n shows items of type n-1. For example, tab 1 shows type 0.
			if(n==0||ScGData.gData.nItemType[ScUserData.gUserData.nItemArrNum[i]]==n-1){
				objItem[i].SetActive(true);
			}else{
				objItem[i].SetActive(false);
			}
		}
	}

	// 장비창에서는 장착/판매/강화/승급, 강화창에서는 재료 선택 버튼
	public void SetBtnActive(){
		// Reads the top of MenuDepth, so MenuDepth must not be empty.
		bool isPowerUpMenu=ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count-1]==(int)ENUM_SCENE_STEP.STEP_MAIN_ITEM_POWERUP;

		// 강화창을 나갔거나 새로 들어왔으면 재료 선택을 비움
		if(!isPowerUpMenu||nTotalUseItem==0){
			for(int i=0;i<100;i++){
				nItemSelectOffIndex[i]=-1;
			}
			for(int i=0;i<5;i++){
				ScItemPowerUp.gItemPowerUp.nPowerUpTargetIndex[i]=-1;
				ScItemPowerUp.gItemPowerUp.nSelectSeq[i]=0;
			}
			nTotalUseItem=0;
			nTotalExp=0;
		}

		for(int i=0;i<ScUserData.gUserData.nNowAllItemNum;i++){
			Transform tItem=objItem[i].transform;
			bool isMax=ScUserData.gUserData.nItemPowerUp[i]>=5;
			// The bag item being powered up cannot be picked as its own material.
			bool isBase=isPowerUpMenu&&!ScEquipMenu.gEquipMenu.isEquipPowerUp&&i==nNowBtnIndex;

			tItem.FindChild("btn_Equip").gameObject.SetActive(!isPowerUpMenu);
			tItem.FindChild("btn_Sell").gameObject.SetActive(!isPowerUpMenu);
			tItem.FindChild("btn_PowerUp").gameObject.SetActive(!isPowerUpMenu&&!isMax);
			tItem.FindChild("btn_Promotion").gameObject.SetActive(!isPowerUpMenu&&isMax);
			// Promotion needs grade below 5.
			tItem.FindChild("btn_Promotion").GetComponent<Button>().interactable=ScGData.gData.nItemGrade[ScUserData.gUserData.nItemArrNum[i]]<5;

			tItem.FindChild("btn_Select").gameObject.SetActive(isPowerUpMenu&&!isBase&&nItemSelectOffIndex[i]==-1);
			tItem.FindChild("btn_SelectOff").gameObject.SetActive(isPowerUpMenu&&nItemSelectOffIndex[i]!=-1);
			tItem.FindChild("tx_ItemNextExp").gameObject.SetActive(isPowerUpMenu&&!isBase);
		}
	}

	public void SetDeActiveNewMarkItem(){
		for(int i=0;i<ScUserData.gUserData.nNowAllItemNum;i++){
			if(ScUserData.gUserData.isItemNew[i]){
				ScUserData.gUserData.isItemNew[i]=false;
				objItem[i].transform.FindChild("img_ItemNew").gameObject.SetActive(false);
			}
		}
	}

	// 아이템 아이콘 (배경 = 등급, img_Icon, tx_PowerUp)
	public void SetItemIcon(int nIndex,int nPowerUpNum,GameObject obj){
		SetItemImg(ScGData.gData.nItemImgNum[nIndex],obj);
		SetItemGrade(ScGData.gData.nItemGrade[nIndex],obj);
		SetItemPowerUp(nPowerUpNum,obj);
	}

	public void SetItemImg(int nImgNum,GameObject obj){
		obj.transform.FindChild("img_Icon").GetComponent<Image>().sprite=ScGData.gData.sp_UI["Item"+nImgNum];
	}

	public void SetItemGrade(int nGrade,GameObject obj){
		obj.GetComponent<Image>().sprite=ScGData.gData.sp_UI["ItemBack"+nGrade];
	}

	public void SetItemPowerUp(int nPowerUpNum,GameObject obj){
		if(nPowerUpNum==0){
			obj.transform.FindChild("tx_PowerUp").GetComponent<Text>().text=string.Empty;
		}else{
			obj.transform.FindChild("tx_PowerUp").GetComponent<Text>().text="+"+nPowerUpNum;
		}
	}

	// 아이템 정보 (tx_ItemName, tx_ItemStat0, tx_ItemStat1)
	public void SetItemName(string strName,GameObject obj){
		obj.transform.FindChild("tx_ItemName").GetComponent<Text>().text=strName;
	}

	public void SetItemListName(string strName,int nGrade,int nPowerUpNum,GameObject obj){
		// The name is passed as a format argument, so braces in it are printed as text.
		obj.transform.FindChild("tx_ItemName").GetComponent<Text>().text=string.Format("<color=#"+strItemNameColor[nGrade]+">{0}</color> <color=white>+{1}</color>",strName,nPowerUpNum);
	}

	public void SetItemStat(string[] strStatName,int[] nStat,GameObject obj){
		for(int i=0;i<2;i++){
			// A zero stat leaves its line empty.
			if(nStat[i]==0){
				obj.transform.FindChild("tx_ItemStat"+i).GetComponent<Text>().text=string.Empty;
			}else{
				obj.transform.FindChild("tx_ItemStat"+i).GetComponent<Text>().text=strStatName[i]+" +"+nStat[i];
			}
		}
	}

	public void EventItemList(int n){
		ScSound.guSound.PlayButtonSound();
		switch(n){
			case btn_TabAll:
			case btn_TabWeapon:
			case btn_TabArmor:
			case btn_TabSupporter:
				SetTabMenu(n);
			   break;
			case btn_ItemMaxUp:
				ScPopUpMenu.gPopUpMenu.SetMaxUpPopUp(6);
			   break;
		}
	}

	public void EventItemEquip(int n){
		ScSound.guSound.PlayButtonSound();
		nSelectIndex=n;
		ScPopUpMenu.gPopUpMenu.SetEquipPopUp(n);
	}

	public void EventItemSell(int n){
		ScSound.guSound.PlayButtonSound();
		nSelectIndex=n;
		ScPopUpMenu.gPopUpMenu.SetTradePopUp(7,n);
	}

	public void EventItemPowerUp(int n){
		ScSound.guSound.PlayButtonSound();

		ScEquipMenu.gEquipMenu.isEquipPowerUp=false;
		nNowBtnIndex=n;

		nArrNum=ScUserData.gUserData.nItemArrNum[n];
		nPowerUp=ScUserData.gUserData.nItemPowerUp[n];
		nPowerUpExp=ScUserData.gUserData.nItemPowerUpExp[n];

		ScItemPowerUp.gItemPowerUp.SetItemPowerUp();

		ScGData.gData.MenuDepth.Add((int)ENUM_SCENE_STEP.STEP_MAIN_ITEM_POWERUP);
		ScMainMenu.gMainMenu.SetMenuActive(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count-1]);
		ScTopMenu.gTopMenu.SetTopMenu(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count-1]);

		SetBtnActive();
	}

	public void EventItemPromotion(int n){
		ScSound.guSound.PlayButtonSound();
		nSelectIndex=n;
		ScPopUpMenu.gPopUpMenu.SetItemPromotionPopUp(9,n);
		nTotalUseItem=0;
	}

	// 강화 재료 선택 : 높은 등급이나 강화된 아이템이면 확인 팝업(12) 후 SubEventItemSelect
	public void EventItemSelect(int n){
		ScSound.guSound.PlayButtonSound();
		// Stops at 5 materials, or once the experience already reaches power-up level 5.
		if(nTotalUseItem>=5||ScItemPowerUp.gItemPowerUp.NextPowerUpNum>=5){
			return;
		}
		nSelectIndex=n;
		// The grade check comes first, so an item of higher grade that is also powered up gets the
		// grade confirmation (argument 0).
		if(ScGData.gData.nItemGrade[ScUserData.gUserData.nItemArrNum[n]]>ScGData.gData.nItemGrade[nArrNum]){
			ScPopUpMenu.gPopUpMenu.SetConfirmPopUp(12,0);
		}else if(ScUserData.gUserData.nItemPowerUp[n]>0){
			ScPopUpMenu.gPopUpMenu.SetConfirmPopUp(12,1);
		}else{
			SubEventItemSelect(n);
		}
	}

	public void SubEventItemSelect(int n){
		ScItemPowerUp tPowerUp=ScItemPowerUp.gItemPowerUp;
		int nSlot=-1;
		// Uses the first inactive slot. If all five slots are active, nothing is selected.
		for(int i=0;i<5;i++){
			if(!tPowerUp.objItemSlot[i].activeSelf){
				nSlot=i;
				break;
			}
		}
		if(nSlot==-1){
			return;
		}

		tPowerUp.nPowerUpTargetIndex[nSlot]=n;
		tPowerUp.nSelectSeq[nSlot]=ScUserData.gUserData.nItemSeq[n];
		tPowerUp.objItemSlot[nSlot].SetActive(true);
		SetItemIcon(ScUserData.gUserData.nItemArrNum[n],ScUserData.gUserData.nItemPowerUp[n],tPowerUp.objTargetItem[nSlot]);

		objItem[n].transform.FindChild("btn_Select").gameObject.SetActive(false);
		objItem[n].transform.FindChild("btn_SelectOff").gameObject.SetActive(true);
		nItemSelectOffIndex[n]=nSlot;

		nTotalUseItem++;
		// This must run before the gauge, which reads the updated nTotalExp.
		SetNextItemExpPrice(n,true);

		// The gauge shows progress inside the current level. For example, 250 experience gives 50.
		tPowerUp.StartCoroutine(tPowerUp.ProcItemPowerUpGaege2((nTotalExp+nPowerUpExp)%100));
	}

	public void EventItemSelectOff(int n){
		if(nItemSelectOffIndex[n]==-1){
			return;
		}
		ScItemPowerUp.gItemPowerUp.EventItemButton(nItemSelectOffIndex[n]);
	}

	// 재료 하나를 넣거나 뺀 뒤 경험치, 다음 강화 단계, 가격
	public void SetNextItemExpPrice(int n,bool isAdd){
		// The table is indexed by [target grade, material grade]. Removing a material subtracts
		// the same amount it added.
		int nExp=ScGData.gData.nItemExp[ScGData.gData.nItemGrade[nArrNum],ScGData.gData.nItemGrade[ScUserData.gUserData.nItemArrNum[n]]];
		if(isAdd){
			nTotalExp+=nExp;
		}else{
			nTotalExp-=nExp;
		}
		ScItemPowerUp.gItemPowerUp.NowExp=Mathf.Clamp(nPowerUpExp+nTotalExp,0,500);
		// Every 100 experience is one power-up level, capped at 5. For example, 30 + 180 = 210
		// gives 2.
		ScItemPowerUp.gItemPowerUp.NextPowerUpNum=Mathf.Clamp((nPowerUpExp+nTotalExp)/100,0,5);
		CheckGold();
	}

	public void CheckGold(){
		// The cost is the target grade's price per material times the material count. For example,
		// 500 × 3 gives 1500.
		int nPrice=ScGData.gData.nItemPowerUpPrice[ScGData.gData.nItemGrade[nArrNum]]*nTotalUseItem;
		if(nTotalUseItem==0){
			ScItemPowerUp.gItemPowerUp.SetBtnPowerUp(false,ScLoadLanguage.gLoadLanguage.getString("tx_Text_NotSelectMaterial"),nPrice.ToString(),Color.gray);
		}else if(ScUserData.gUserData.nGold<nPrice){
			ScItemPowerUp.gItemPowerUp.SetBtnPowerUp(false,ScLoadLanguage.gLoadLanguage.getString("tx_Text_NotEnoughMoney"),nPrice.ToString(),Color.gray);
		}else{
			ScItemPowerUp.gItemPowerUp.SetBtnPowerUp(true,string.Empty,nPrice.ToString(),Color.white);
		}
	}

	// 장착 (7200) : 보던 유닛의 같은 타입 슬롯에, 있던 장비는 가방으로
	public IEnumerator ResultEquip(){
		// Index and unit are read before the yield, because nSelectIndex can change while waiting.
		int nIndex=nSelectIndex;
		int nUnitNum=ScGData.gData.nCharaDetailNum;
		int nItemIndex=ScUserData.gUserData.nItemArrNum[nIndex];
		// The slot equals the item type, and the server field is slot + 1.
		int nSlot=ScGData.gData.nItemType[nItemIndex];

		yield return SendItemData((nSlot+1)+"="+ScUserData.gUserData.nUnitSeq[nUnitNum]+"="+ScUserData.gUserData.nItemSeq[nIndex]+"=",7200);

		string[] strData=ScNetMgr.guNetMgr.GetNetResultDataStr();
		if(strData[0]!="ok"){
			yield break;
		}
		StartCoroutine(ScTopMenu.gTopMenu.SetTopMoneyCash());

		// The old equipment's power-up values are kept before being overwritten. They go to the
		// item returned to the bag.
		int nOldPowerUp=ScUserData.gUserData.nEquipPowerUp[nSlot,nUnitNum];
		int nOldPowerUpExp=ScUserData.gUserData.nEquipPowerUpExp[nSlot,nUnitNum];

		ScUserData.gUserData.nEquipID[nSlot,nUnitNum]=ScUserData.gUserData.nItemID[nIndex];
		ScUserData.gUserData.nEquipPowerUp[nSlot,nUnitNum]=ScUserData.gUserData.nItemPowerUp[nIndex];
		ScUserData.gUserData.nEquipPowerUpExp[nSlot,nUnitNum]=ScUserData.gUserData.nItemPowerUpExp[nIndex];
		ScUserData.gUserData.nEquipArrNum[nSlot,nUnitNum]=nItemIndex;
		for(int i=0;i<2;i++){
			// Stat is base + add × power-up, stored per slot for AddStatInfo.
			ScUserData.gUserData.nEquipStat[nSlot,nUnitNum,i]=ScGData.gData.nItemBaseStat[i,nItemIndex]+ScGData.gData.nItemAddStat[i,nItemIndex]*ScUserData.gUserData.nEquipPowerUp[nSlot,nUnitNum];
		}
		ScUserData.gUserData.RemoveItem(nIndex);

		// 바뀐 장비 (ID=SEQ)
		if((strData.Length-6)/2>0){
			ScUserData.gUserData.AddItemData(int.Parse(strData[6]),int.Parse(strData[5]),nOldPowerUp,false);
			// Writes to index nNowAllItemNum-1, so it relies on AddItemData appending at the end.
			ScUserData.gUserData.nItemPowerUpExp[ScUserData.gUserData.nNowAllItemNum-1]=nOldPowerUpExp;
			ScUserData.gUserData.isItemNew[ScUserData.gUserData.nNowAllItemNum-1]=false;
		}

		SetEquipResult(nSlot);
		StartCoroutine(ScUserData.gUserData.CheckAlram());
	}

	// 장착 해제 (7205, 유리조각) : 장비는 가방으로
	public IEnumerator ResultUnequip(){
		int nSlot=ScEquipMenu.gEquipMenu.nBaseNum;
		int nUnitNum=ScGData.gData.nCharaDetailNum;

		// Checked before the call, because the unequipped item needs a free bag slot.
		if(ScUserData.gUserData.nNowAllItemNum>=ScGData.gData.nMaxItem[ScUserData.gUserData.nItemMax]){
			ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_NotEnoughItemInven"),ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_NotEnoughItemInven"),0);
			yield break;
		}

		yield return SendItemData((nSlot+1)+"="+ScUserData.gUserData.nUnitSeq[nUnitNum]+"=",7205);

		string[] strData=ScNetMgr.guNetMgr.GetNetResultDataStr();
		if(strData[0]!="ok"){
			yield break;
		}
		StartCoroutine(ScTopMenu.gTopMenu.SetTopMoneyCash());

		// Reads the equipped values before they are zeroed below. Reversing the order would return
		// a +0 item.
		ScUserData.gUserData.AddItemData(int.Parse(strData[6]),int.Parse(strData[5]),ScUserData.gUserData.nEquipPowerUp[nSlot,nUnitNum],false);
		ScUserData.gUserData.nItemPowerUpExp[ScUserData.gUserData.nNowAllItemNum-1]=ScUserData.gUserData.nEquipPowerUpExp[nSlot,nUnitNum];
		ScUserData.gUserData.isItemNew[ScUserData.gUserData.nNowAllItemNum-1]=false;

		ScUserData.gUserData.nEquipID[nSlot,nUnitNum]=0;
		ScUserData.gUserData.nEquipPowerUp[nSlot,nUnitNum]=0;
		ScUserData.gUserData.nEquipPowerUpExp[nSlot,nUnitNum]=0;
		// ID 0 and ArrNum -1 are the empty markers that SetEquipMenu and AddStatInfo test.
		ScUserData.gUserData.nEquipArrNum[nSlot,nUnitNum]=-1;
		ScUserData.gUserData.nEquipStat[nSlot,nUnitNum,0]=0;
		ScUserData.gUserData.nEquipStat[nSlot,nUnitNum,1]=0;

		SetEquipResult(nSlot);
		StartCoroutine(ScUserData.gUserData.CheckAlram());
	}

	// 보내기: 앞부분(언어=0=0=0=유저seq=유저ID) 뒤에 값들, 답이 올 때까지. "ok" 가 아니면 통신 오류 팝업
	IEnumerator SendItemData(string strFields,int nCallNum){
		// Waits for any earlier call to finish before sending. The second wait blocks until this
		// call's reply arrives.
		while(ScNetMgr.guNetMgr.GetIsServerComplete()==false){
			yield return null;
		}
		ScNetMgr.guNetMgr.SetNetCallData(ScClientSaveData.gSaveData.nClientSaveData[2,13]+"=0=0=0="+ScGData.gData.strUserSeq+"="+ScGData.gData.strUserID+"="+strFields,true,nCallNum);
		ScNetMgr.guNetMgr.StartCoroutine("NetSendData");
		while(ScNetMgr.guNetMgr.GetIsServerComplete()==false){
			yield return null;
		}

		// Shows the error only. Callers check the result again and stop on anything but "ok".
		if(ScNetMgr.guNetMgr.GetNetResultDataStr()[0]!="ok"){
			ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message"),ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_CommunicationError"),0);
		}
	}

	// 장착, 해제 후 목록 (가방으로 온 장비의 카드 먼저), 장비창, 유닛 상세 갱신
	void SetEquipResult(int nSlot){
		// SetEquipMenu resets nSelectTab to 0, so the tab is saved here and restored after.
		int nTab=nSelectTab;
		SetUnUsingItemList();
		ScEquipMenu.gEquipMenu.SetEquipMenu();
		ScEquipMenu.gEquipMenu.EquipInfo[nSlot].SetActive(false);
		ScUnitMenu.gUnitMenu.SetUnitDetailsMenu(ScGData.gData.nCharaDetailNum,true);
		nSelectTab=nTab;
		SetItemCount();
	}

	// 판매 (7203)
	public IEnumerator SellItem(){
		// Read before the yield, so a later selection cannot change which item is removed.
		int nIndex=nSelectIndex;

		yield return SendItemData("0="+ScUserData.gUserData.nItemSeq[nIndex]+"=",7203);

		if(ScNetMgr.guNetMgr.GetNetResultDataStr()[0]!="ok"){
			yield break;
		}
		StartCoroutine(ScTopMenu.gTopMenu.SetTopMoneyCash());
		ScUserData.gUserData.RemoveItem(nIndex);
		StartCoroutine(ScUserData.gUserData.CheckAlram());
	}
}

/*
 * Runs the unit evolution screen, where a base unit taken from the detail view is combined with
 * two material units picked from the unit list. ButtonDown, ButtonDowning and ButtonUp run in that
 * order for each press. A short tap on a list card fills the first free material slot, a press
 * held still past the click delay starts a drag card, and releasing over a filled slot's
 * background clears that slot. CheckGold enables the evolution button only when both slots are
 * filled and the user has enough gold. Pressing the button sends the request, and ResultEvolution
 * then waits for the server, removes the materials from the user's cards and plays the result.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ScEvolutionMenu : MonoBehaviour
{
	const int btn_Evolution		= 0;

	public GameObject UnitEvolutionMenuUI;
	public GameObject objBaseCard;
	public GameObject[] objUseCard;
	public GameObject objBaseCardUI;
	public GameObject objNextCardUI;
	public GameObject objEvolutionEff;

	/// <summary>
	/// Index of the base unit in the ScUserData per-unit arrays, copied from nCharaDetailNum by
	/// SetEvolutionMenu.
	/// </summary>
	public int nBaseUnitNum;
	/// <summary>
	/// User-data indices of the two materials, one per slot. A cleared slot keeps its old entry, so
	/// objUseCard[slot].activeInHierarchy is what shows whether the slot is in use.
	/// </summary>
	public int[] nCharUseNum;
	public int nCharUseCount;
	/// <summary>
	/// List-card indices whose img_Select highlight this menu turned on, or -1 for none.
	/// ResetSelectUnit reads this to turn the highlights off.
	/// </summary>
	int[] nSelectCardNum;
	/// <summary>
	/// Slot chosen in ButtonUp: 0 or 1, or 2 when no slot applies.
	/// </summary>
	int nSelectIndex;
	
	/// <summary>
	/// User-data index of the unit under the current press, set by ButtonDown. ResultEvolution
	/// declares a local with the same name that hides this field.
	/// </summary>
	public int nTemp = 0;
	/// <summary>
	/// Time.time after which a press that is held still turns into a drag.
	/// </summary>
	public float fClickDelay;
	public bool isMoney = false;
	public bool isHitSuccess = false;
	public string strStartClickSeq;
	public int nPrice;
	public Vector3 vStartClickPos;
	public Button[] btn;

	public static ScEvolutionMenu gEvolutionMenu;

	void Start()									
	{		
		gEvolutionMenu = this;

		btn = new Button[1];
		objUseCard = new GameObject[2];
		nCharUseNum = new int[2];
		// Both entries start at -1 because no list card is highlighted yet.
		nSelectCardNum = new int[2]{-1,-1};
		nSelectIndex = 0;
		
		// Children are found by name, so a renamed object makes FindChild return null and the
		// .gameObject access throws.
		UnitEvolutionMenuUI = ScMainMenu.gMainMenu.UnitEvolutionMenu.transform.FindChild("UnitEvolutionMenu UI").gameObject;
		
		objBaseCard = UnitEvolutionMenuUI.transform.FindChild("img_BaseCard").gameObject;
		objUseCard[0] = UnitEvolutionMenuUI.transform.FindChild("img_UseCard0").gameObject;
		objUseCard[1] = UnitEvolutionMenuUI.transform.FindChild("img_UseCard1").gameObject;
		
		objBaseCardUI = UnitEvolutionMenuUI.transform.FindChild("img_BaseCardUI").gameObject;
		objNextCardUI = UnitEvolutionMenuUI.transform.FindChild("img_NextCardUI").gameObject;

		objEvolutionEff = UnitEvolutionMenuUI.transform.FindChild("EvolutionEffect").gameObject;
		
		btn[(int)btn_Evolution] = UnitEvolutionMenuUI.transform.FindChild("btn_Evolution").GetComponent<Button>();
		btn[(int)btn_Evolution].onClick.AddListener(()=> { EventUnitEvolutionMenuButton((int)btn_Evolution); });

	}
	
	public void ButtonDown(RaycastHit2D temphit)
	{
		vStartClickPos = Input.mousePosition;
		ScUnitListMenu.gUnitListMenu.objStartHitCard = temphit.collider.gameObject;
		isHitSuccess = false;
		// Characters 1 to 10 of the hit collider's name are read as the unit sequence. Substring
		// throws if the name is shorter than 11 characters, and int.Parse throws if those
		// characters are not digits.
		strStartClickSeq = (temphit.collider.name).Substring(1,10);

		// Linear search for the unit with that sequence. On a match the drag card is dressed like
		// that unit and nTemp records its index.
		for(int i=0;i<ScUserData.gUserData.nNowAllUnitNum;i++)
		{
			if(ScUserData.gUserData.nUnitSeq[i] == int.Parse(strStartClickSeq))
			{
				ScUnitListMenu.gUnitListMenu.SetUnitAwakening(ScUserData.gUserData.nAwakeningNum[i], ScUnitListMenu.gUnitListMenu.objDragUnitListCard);
				ScUnitListMenu.gUnitListMenu.SetUnitPowerUp(ScUserData.gUserData.nPowerUpNum[i], ScUnitListMenu.gUnitListMenu.objDragUnitListCard);
				ScUnitListMenu.gUnitListMenu.SetUnitListLV(ScUserData.gUserData.nLv[i], ScUnitListMenu.gUnitListMenu.objDragUnitListCard);
				ScUnitListMenu.gUnitListMenu.SetUnitListGrade(ScUserData.gUserData.nGrade[i], ScUnitListMenu.gUnitListMenu.objDragUnitListCard);
				ScUnitListMenu.gUnitListMenu.SetUnitListBG(ScUserData.gUserData.nID[i], ScUserData.gUserData.nType[i], ScUnitListMenu.gUnitListMenu.objDragUnitListCard);

				fClickDelay = Time.time + 0.15f;
				isHitSuccess = true;
				nTemp = i;
				break;
			}
		}
		// The 0.15 s delay is reset even when no unit matched.
		fClickDelay = Time.time + 0.15f;
	}

	public void ButtonDowning()
	{
		// A drag starts only after the delay has passed and the pointer has stayed within 15
		// pixels of the press. It is also refused when the card already carries img_Select, so a
		// card in a slot can't be dragged again.
		if(!isHitSuccess && fClickDelay < Time.time && Vector3.Distance(vStartClickPos, Input.mousePosition)<15 && !ScUnitListMenu.gUnitListMenu.objUnitListCard[nTemp].transform.FindChild("img_Select").gameObject.activeInHierarchy)
		{
			isHitSuccess = true;
			ScUnitListMenu.gUnitListMenu.UnitListScroll.enabled = false;
			ScUnitListMenu.gUnitListMenu.objDragUnitListCard.SetActive(true);
		}

		if(isHitSuccess)
		{
			Vector2 localPoint;
			// The screen point is turned into a canvas-local point and then into world space
			// through UnitListMenu, so the drag card follows the pointer whatever the canvas
			// camera is.
			RectTransformUtility.ScreenPointToLocalPointInRectangle(ScUnitListMenu.gUnitListMenu.CanvasUnitList.transform as RectTransform, Input.mousePosition, ScUnitListMenu.gUnitListMenu.CanvasUnitList.worldCamera, out localPoint);
			ScUnitListMenu.gUnitListMenu.objDragUnitListCard.transform.position = ScUnitListMenu.gUnitListMenu.UnitListMenu.transform.TransformPoint(localPoint);
		}
	}

	public void ButtonUp()
	{
		ScUnitListMenu.gUnitListMenu.UnitListScroll.enabled = true;

		// A ray with zero direction hits only colliders under the release point seen through
		// MenuCamera[8].
		Vector2 tPoint = ScMainMenu.gMainMenu.MenuCamera[8].ScreenToWorldPoint(Input.mousePosition);
		Ray2D ray = new Ray2D(tPoint, Vector3.zero);
		RaycastHit2D thit = Physics2D.Raycast(ray.origin, ray.direction);

		if(thit.collider == null)
		{
			// Picks the first empty slot unless the other slot already holds this card. For
			// example, with slot 0 empty and nSelectCardNum[1] == nTemp the card is not put in
			// slot 0; if slot 1 is filled, the result is 2.
			if(!objUseCard[0].activeInHierarchy && nSelectCardNum[1] != nTemp)
			{
				nSelectIndex = 0;
			}
			else if(!objUseCard[1].activeInHierarchy && nSelectCardNum[0] != nTemp)
			{
				nSelectIndex = 1;
			}
			else
			{
				nSelectIndex = 2;
			}

			// Only a release within 15 pixels of the press counts as a tap that fills a slot.
			if(isHitSuccess && Vector3.Distance(vStartClickPos,Input.mousePosition)<15)
			{
				if(nSelectIndex < 2)
				{
					isHitSuccess = false;
					ScSound.guSound.SoundPlay(5,3);
					nCharUseNum[nSelectIndex] = nTemp;
					ScUnitListMenu.gUnitListMenu.objUnitListCard[nCharUseNum[nSelectIndex]].transform.FindChild("img_Select").gameObject.SetActive(true);
					nSelectCardNum[nSelectIndex] = nCharUseNum[nSelectIndex];
					objUseCard[nSelectIndex].SetActive(true);
					nCharUseCount++;
					CheckGold();
					
					ScUnitListMenu.gUnitListMenu.SetUnitAwakening(ScUserData.gUserData.nAwakeningNum[nCharUseNum[nSelectIndex]], objUseCard[nSelectIndex]);
					ScUnitListMenu.gUnitListMenu.SetUnitPowerUp(ScUserData.gUserData.nPowerUpNum[nCharUseNum[nSelectIndex]], objUseCard[nSelectIndex]);
					ScUnitListMenu.gUnitListMenu.SetUnitListLV(ScUserData.gUserData.nLv[nCharUseNum[nSelectIndex]], objUseCard[nSelectIndex]);
					ScUnitListMenu.gUnitListMenu.SetUnitListGrade(ScUserData.gUserData.nGrade[nCharUseNum[nSelectIndex]], objUseCard[nSelectIndex]);
					ScUnitListMenu.gUnitListMenu.SetUnitListBG(ScUserData.gUserData.nID[nCharUseNum[nSelectIndex]], ScUserData.gUserData.nType[nCharUseNum[nSelectIndex]], objUseCard[nSelectIndex]);
					
				}
			}
		}
		else
		{
			// The slot backgrounds are named img_BG4 for slot 0 and img_BG5 for slot 1. Any other
			// hit selects nothing.
			if(thit.collider.gameObject.name == "img_BG4")
			{
				nSelectIndex = 0;
			}
			else if(thit.collider.gameObject.name == "img_BG5")
			{
				nSelectIndex = 1;
			}
			else
			{
				nSelectIndex = 2;
			}

			if(nSelectIndex < 2)
			{
				// Releasing over an empty slot does nothing. Over a filled slot it removes that
				// material and its list highlight.
				if(objUseCard[nSelectIndex].activeInHierarchy)
				{
					ScSound.guSound.SoundPlay(6,3);
					ScUnitListMenu.gUnitListMenu.objUnitListCard[nCharUseNum[nSelectIndex]].transform.FindChild("img_Select").gameObject.SetActive(false);
					objUseCard[nSelectIndex].SetActive(false);
					nCharUseCount--;
					CheckGold();
				}
			}
		}
		// The drag card is hidden on every release, whichever branch ran.
		ScUnitListMenu.gUnitListMenu.objDragUnitListCard.SetActive(false);
	}

	public void SetEvolutionMenu()
	{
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

		// Previews the evolved unit: same ID and type, grade plus one, level 1, with awakening and
		// power-up at 0.
		ScUnitListMenu.gUnitListMenu.SetUnitAwakening(0, objNextCardUI);
		ScUnitListMenu.gUnitListMenu.SetUnitPowerUp(0, objNextCardUI);
		ScUnitListMenu.gUnitListMenu.SetUnitListLV(1, objNextCardUI);
		ScUnitListMenu.gUnitListMenu.SetUnitListGrade(ScUserData.gUserData.nGrade[nBaseUnitNum]+1, objNextCardUI);
		ScUnitListMenu.gUnitListMenu.SetUnitListBG(ScUserData.gUserData.nID[nBaseUnitNum], ScUserData.gUserData.nType[nBaseUnitNum], objNextCardUI);

		// The price table is indexed by the base unit's current grade.
		nPrice = ScGData.gData.nUnitEvolutionPrice[ScUserData.gUserData.nGrade[nBaseUnitNum]];
		nCharUseCount = 0;
		CheckGold();

		objBaseCard.SetActive(true);
		objUseCard[0].SetActive(false);
		objUseCard[1].SetActive(false);
	}

	public void CheckGold()
	{
		if(nCharUseCount < 2)
		{
			// The "#,#0" format groups thousands, so 12345 shows as "12,345" and 0 shows as "0".
			SetBtnEvolution(false, ScLoadLanguage.gLoadLanguage.getString("tx_Text_NotSelectMaterial"),nPrice.ToString("#,#0"));
		}
		else if(ScUserData.gUserData.nGold < nPrice)
		{
			SetBtnEvolution(false, ScLoadLanguage.gLoadLanguage.getString("tx_Text_NotEnoughMoney"),nPrice.ToString("#,#0"));
		}
		else
		{
			SetBtnEvolution(true, string.Empty, nPrice.ToString("#,#0"));
		}
	}

	public void SetBtnEvolution(bool b, string str, string Price)
	{
		UnitEvolutionMenuUI.transform.FindChild("tx_Evolution_Notice").GetComponent<Text>().text = str;
		btn[(int)btn_Evolution].interactable = b;
		UnitEvolutionMenuUI.transform.FindChild("btn_Evolution/tx_Price").GetComponent<Text>().text = Price;
	}


	public IEnumerator ResultEvolution()
	{
		// Switches the main menu into its processing state before the server is waited on.
		ScMainMenu.gMainMenu.nMainMenuState = (int)ScMainMenu.eMenu.ProcessMenu;
		
		StartCoroutine(ScTopMenu.gTopMenu.SetTopMoney());
		
		// Polls once per frame with no timeout until the request started by
		// EventUnitEvolutionMenuButton completes.
		while(!ScNetMgr.guNetMgr.GetIsServerComplete())
		{
			yield return null;
		}
		
		objBaseCard.SetActive(false);
		objUseCard[0].SetActive(false);
		objUseCard[1].SetActive(false);

		ResetSelectUnit();

		objEvolutionEff.SetActive(true);

		ScPopUpMenu.gPopUpMenu.SetButtonBlock(true);
		ScSound.guSound.SoundPlay(9,3);


		// The code treats indices above a removed card as dropping by one. For materials 7 and 3,
		// 7 is removed and 3 is unchanged. For materials 3 and 7, 3 is removed first, so 7 has
		// become 6 and 6 is removed.
		ScUserData.gUserData.RemoveUserHaveCard(nCharUseNum[0]);
		if(nCharUseNum[0] > nCharUseNum[1])
		{
			ScUserData.gUserData. RemoveUserHaveCard(nCharUseNum[1]);
		}
		else
		{
			ScUserData.gUserData.RemoveUserHaveCard(nCharUseNum[1]-1);
		}

		// Shifts the result index down once for each material below it. For example, result 5 with
		// materials 2 and 8 becomes 4.
		int nTemp = ScGData.gData.nResultCharaNum;
		if(nTemp > nCharUseNum[0])
		{
			ScGData.gData.nResultCharaNum -= 1;
		}
		if(nTemp > nCharUseNum[1])
		{
			ScGData.gData.nResultCharaNum -= 1;
		}
		

		ScUserData.gUserData.ChangeUserHaveCard(ScGData.gData.nResultCharaNum);
		ScGData.gData.nCharaDetailNum = ScGData.gData.nResultCharaNum;

		ScUnitMenu.gUnitMenu.SetUnitCount();
		// Pops the top entry of the menu stack.
		ScGData.gData.MenuDepth.RemoveAt(ScGData.gData.MenuDepth.Count-1);

		StartCoroutine(ScLoadAsset.gAsset.DetailCharacterLoad(ScUserData.gUserData.nImgNum[ScGData.gData.nResultCharaNum],false));

		ScPopUpMenu.gPopUpMenu.nExtraAction = 1;

		// The effect shows for 60 frames, so how long it lasts depends on the frame rate.
		for(int i=0;i<60;i++)
		{
			yield return null;
		}

		objEvolutionEff.SetActive(false);
		ScPopUpMenu.gPopUpMenu.SetButtonBlock(false);

		StartCoroutine(ScDirection.gDirection.PlayUnitFusionResult((int)ScDirection.eMenu.Evolution));

		StartCoroutine(ScUserData.gUserData.CheckAlram());
	}

	public void EventUnitEvolutionMenuButton(int n)
	{
		ScSound.guSound.PlayButtonSound();

		if(n == (int)btn_Evolution)
		{			
			// Builds an '='-separated request: a code from the client save data, three zeros, the
			// user seq and ID, then the unit sequences of the base unit and the two materials,
			// with a trailing '='.
			ScNetMgr.guNetMgr.SetNetCallData(ScClientSaveData.gSaveData.nClientSaveData[2,13] +"=0=0=0="+ ScGData.gData.strUserSeq+"="+ScGData.gData.strUserID+"="+
			                                 ScUserData.gUserData.nUnitSeq[nBaseUnitNum].ToString()+"="+
			                                 ScUserData.gUserData.nUnitSeq[nCharUseNum[0]].ToString()+"="+
			                                 ScUserData.gUserData.nUnitSeq[nCharUseNum[1]].ToString()+"=",true,1205);
			
			ScNetMgr.guNetMgr.StartCoroutine("NetSendData");
			// The send is started before ResultEvolution, which then waits on GetIsServerComplete.
			StartCoroutine(ResultEvolution());
		}
	}

	public void ResetSelectUnit()
	{
		for(int i=0;i<2;i++)
		{
			if(nSelectCardNum[i] != -1)
			{
				// A list card may already be destroyed when the reset runs, so its highlight is
				// only cleared if it still exists. The slot entry is set back to -1 either way.
				if(ScUnitListMenu.gUnitListMenu.objUnitListCard[nSelectCardNum[i]] != null)
				{
					ScUnitListMenu.gUnitListMenu.objUnitListCard[nSelectCardNum[i]].transform.FindChild("img_Select").gameObject.SetActive(false);					
				}
				nSelectCardNum[i] = -1;
			}
		}
	}
}

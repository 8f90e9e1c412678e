/*
 * Runs the equipment screen for one character, whose index is read from
 * ScGData.gData.nCharaDetailNum. Start caches three slot icons and their info panels and wires
 * each button to a handler with a fixed slot index. It also sets the static gEquipMenu, so Start
 * must run before SetEquipMenu or any handler. SetEquipMenu fills the base card and each filled
 * slot from the ScUserData and ScGData tables, then calls AddStatInfo. AddStatInfo rebuilds the
 * character's equipment stat totals in ScUserData and writes the stat texts. Slot clicks show one
 * info panel at a time; the power-up, promotion and unequip handlers record the slot in nBaseNum
 * before handing off to other menus or popups.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using UnityEngine.Advertisements;

public class ScEquipMenu : MonoBehaviour {
	/// <summary>
	/// Card that SetEquipMenu passes to the ScUnitListMenu setters to show the selected character.
	/// </summary>
	public GameObject objBaseCard;
	public GameObject EquipListUI;	
	/// <summary>
	/// Slot icons indexed 0 to 2, matching the first index of the nEquip* tables in ScUserData.
	/// </summary>
	public GameObject[] Equip;
	public GameObject[] EquipInfo;

	/// <summary>
	/// Slot of the most recent icon click, set by EventEquipInfo.
	/// </summary>
	public int nEquipNum;

	/// <summary>
	/// Static handle set in Start; it stays null until this component has started.
	/// </summary>
	public static ScEquipMenu gEquipMenu;

	/// <summary>
	/// Slot chosen by the last power-up, promotion or unequip click. EventEquipPowerUp reads it to
	/// pick which item data to copy.
	/// </summary>
	public int nBaseNum;

	/// <summary>
	/// Set to true by EventEquipPowerUp; nothing in this class sets it back to false.
	/// </summary>
	public bool isEquipPowerUp;

	/// <summary>
	/// Set by any slot click and cleared by EventCancelToolTip, which only hides panels while it is
	/// set.
	/// </summary>
	bool _isToolTip;
	int _nPowerUpStat;
	/// <summary>
	/// Replaces any arrays assigned in the Inspector with new three-element arrays. Every lookup
	/// below needs its exact child path; if a path is missing, the .gameObject or GetComponent call
	/// throws.
	/// </summary>
	void Start () {
		gEquipMenu = this;

		Equip = new GameObject[3];
		EquipInfo = new GameObject[3];

		EquipListUI = GameObject.Find ("Canvas Mgr/EquipMenu/EquipMenu UI");

		objBaseCard = EquipListUI.transform.FindChild ("UnitUIInfo/BaseCard").gameObject;
		Equip[0] = EquipListUI.transform.FindChild ("UnitUIInfo/Item1/EquipItem").gameObject;
		Equip[1] = EquipListUI.transform.FindChild ("UnitUIInfo/Item2/EquipItem").gameObject;
		Equip[2] = EquipListUI.transform.FindChild ("UnitUIInfo/Item3/EquipItem").gameObject;

		EquipInfo[0] = EquipListUI.transform.FindChild ("UnitUIInfo/Item1Info").gameObject;
		EquipInfo[1] = EquipListUI.transform.FindChild ("UnitUIInfo/Item2Info").gameObject;
		EquipInfo[2] = EquipListUI.transform.FindChild ("UnitUIInfo/Item3Info").gameObject;

		// Each lambda captures a constant rather than a loop variable, so each button passes its
		// own slot index.
		Equip[0].transform.GetComponent<Button>().onClick.AddListener(() => EventEquipInfo(0));
		Equip[1].transform.GetComponent<Button>().onClick.AddListener(() => EventEquipInfo(1));
		Equip[2].transform.GetComponent<Button>().onClick.AddListener(() => EventEquipInfo(2));

		EquipInfo[0].transform.FindChild ("btn_PowerUp").GetComponent<Button> ().onClick.AddListener (() => EventEquipPowerUp (0));
		EquipInfo[1].transform.FindChild ("btn_PowerUp").GetComponent<Button> ().onClick.AddListener (() => EventEquipPowerUp (1));
		EquipInfo[2].transform.FindChild ("btn_PowerUp").GetComponent<Button> ().onClick.AddListener (() => EventEquipPowerUp (2));

		EquipInfo[0].transform.FindChild ("btn_Promotion").GetComponent<Button> ().onClick.AddListener (() => EventEquipPromotion (0));
		EquipInfo[1].transform.FindChild ("btn_Promotion").GetComponent<Button> ().onClick.AddListener (() => EventEquipPromotion (1));
		EquipInfo[2].transform.FindChild ("btn_Promotion").GetComponent<Button> ().onClick.AddListener (() => EventEquipPromotion (2));

        EquipInfo[0].transform.FindChild("btn_Unequip").GetComponent<Button>().onClick.AddListener(() => EventUnequip(0));
        EquipInfo[1].transform.FindChild("btn_Unequip").GetComponent<Button>().onClick.AddListener(() => EventUnequip(1));
        EquipInfo[2].transform.FindChild("btn_Unequip").GetComponent<Button>().onClick.AddListener(() => EventUnequip(2));

		_isToolTip = false;
	}

	/// <summary>
	/// Reads nCharaDetailNum once and uses it for every table lookup. The ScUnitListMenu calls only
	/// fill objBaseCard.
	/// </summary>
	public void SetEquipMenu() {
		int nSelectNum = ScGData.gData.nCharaDetailNum;

		int [] nArraryStat = new int[2];

		String[] strArraryStat = new String[2];

		// Sets the item list back to its first tab each time the screen is filled.
		ScItemList.gItemList.nSelectTab = 0;
		ScUnitListMenu.gUnitListMenu.SetUnitAwakening (ScUserData.gUserData.nAwakeningNum[nSelectNum], objBaseCard);
		ScUnitListMenu.gUnitListMenu.SetUnitPowerUp (ScUserData.gUserData.nPowerUpNum[nSelectNum], objBaseCard);
		ScUnitListMenu.gUnitListMenu.SetUnitListLV (ScUserData.gUserData.nLv[nSelectNum], objBaseCard);
		ScUnitListMenu.gUnitListMenu.SetUnitListGrade (ScUserData.gUserData.nGrade[nSelectNum], objBaseCard);
		ScUnitListMenu.gUnitListMenu.SetUnitListBG (ScUserData.gUserData.nID[nSelectNum], ScUserData.gUserData.nType[nSelectNum], objBaseCard);

		for (int i = 0; i < 3; i++)
		{
			// A slot counts as filled when nEquipID is not 0. AddStatInfo makes the same choice by
			// checking nEquipArrNum against -1 instead.
			if (ScUserData.gUserData.nEquipID [i, nSelectNum] != 0) {
				Equip [i].SetActive (true);

				ScItemList.gItemList.SetItemIcon (ScUserData.gUserData.nEquipArrNum [i, nSelectNum], ScUserData.gUserData.nEquipPowerUp [i, nSelectNum], Equip [i]);

				ScItemList.gItemList.SetItemListName (ScGData.gData.strItemName [ScUserData.gUserData.nEquipArrNum [i, nSelectNum]], ScGData.gData.nItemGrade [ScUserData.gUserData.nEquipArrNum [i, nSelectNum]], ScUserData.gUserData.nEquipPowerUp [i, nSelectNum], EquipInfo [i]);

				for (int j = 0; j < 2; j++) {
					// Shown stat is base plus bonus times power-up level. For example, base 50,
					// bonus 10 and level 3 give 80.
					nArraryStat [j] = ScGData.gData.nItemBaseStat[j, ScUserData.gUserData.nEquipArrNum [i, nSelectNum]] + ScGData.gData.nItemAddStat[j, ScUserData.gUserData.nEquipArrNum [i, nSelectNum]] * ScUserData.gUserData.nEquipPowerUp [i, nSelectNum];
					
					strArraryStat[j] = ScGData.gData.strAddStatName[j, ScUserData.gUserData.nEquipArrNum [i, nSelectNum]];
				}

				ScItemList.gItemList.SetItemStat (strArraryStat, nArraryStat, EquipInfo [i]);
			} 
			else 
			{
				// Hides the same object as Equip[i] through its path. The slot's info panel is
				// left as it is.
				EquipListUI.transform.FindChild ("UnitUIInfo/Item" + (i+1).ToString() + "/EquipItem").gameObject.SetActive (false);
			}
		}

		// Runs after the slot loop, so totals and texts match the data just displayed.
		AddStatInfo (nSelectNum);


		ScItemList.gItemList.SetBtnActive ();
	}

	/// <summary>
	/// n is a character index into the ScUserData arrays, and nArrNum[n] picks that character's row
	/// in the ScGData tables.
	/// </summary>
	public void AddStatInfo (int n) {
		int i = 0;

		float nArrayHp, nArrayAtt, nArrayDef;

		nArrayHp = ScGData.gData.nHp[ScUserData.gUserData.nArrNum[n]];

		nArrayAtt = ScGData.gData.nAtt[ScUserData.gUserData.nArrNum[n]];

		nArrayDef = ScGData.gData.nDef[ScUserData.gUserData.nArrNum[n]];

		// Level 1 adds nothing. For example, base HP 1000, HP gain 50 and level 4 give 1150.
		nArrayHp += ScGData.gData.nLvUpHp [ScUserData.gUserData.nArrNum[n]] * (ScUserData.gUserData.nLv[n] - 1);
	
		nArrayAtt += ScGData.gData.nLvUpAtt [ScUserData.gUserData.nArrNum[n]] * (ScUserData.gUserData.nLv[n] - 1);

		nArrayDef += ScGData.gData.nLvUpDef [ScUserData.gUserData.nArrNum[n]] * (ScUserData.gUserData.nLv[n] - 1);

		float nTemp = 0;

		// Normally 6% per power-up level. At grade 5 or higher with more than 5 levels, it is 0.3
		// plus 0.12 per level above 5. Level 5 gives about 0.3 either way. Level 7 gives 0.54, so
		// 1150 HP becomes 1771.
		if (ScUserData.gUserData.nGrade[n] >= 5 && ScUserData.gUserData.nPowerUpNum[n] > 5)
			nTemp = (0.29999998f + 0.12f * (ScUserData.gUserData.nPowerUpNum[n]-5));
		else
			nTemp = 0.06f * ScUserData.gUserData.nPowerUpNum[n];

		nArrayHp += (nArrayHp * nTemp); 

		nArrayAtt += (nArrayAtt * nTemp);

		nArrayDef += (nArrayDef * nTemp);

		// Totals are cleared first so that calling this again does not stack old sums.
		ScUserData.gUserData.nEquipHp [n] = 0;
		ScUserData.gUserData.nEquipAtt [n] = 0;
		ScUserData.gUserData.nEquipDef [n] = 0;
		ScUserData.gUserData.nEquipAttSpd [n] = 0;
		ScUserData.gUserData.nEquipRes [n] = 0;
		ScUserData.gUserData.nEquipExtraDmg [n] = 0;
		ScUserData.gUserData.nEquipShd [n] = 0;
		ScUserData.gUserData.nEquipCriPer [n] = 0;
		ScUserData.gUserData.nEquipCriDmg [n] = 0;
		ScUserData.gUserData.nEquipMvSpd [n] = 0;

		for (i = 0; i < 3; i++) {
			if (ScUserData.gUserData.nEquipArrNum [i, n] != (-1))
			{
				for (int j = 0; j < 2; j++)
				{
					// Adds the slot's stored nEquipStat value, not the value SetEquipMenu
					// computes. Stat IDs outside these cases add nothing. Res, Shd and CriPer are
					// summed but not shown by this method.
					switch (ScGData.gData.nItemStatID[j, ScUserData.gUserData.nEquipArrNum [i, n]])
					{
					case 22: 
						ScUserData.gUserData.nEquipHp [n] += ScUserData.gUserData.nEquipStat [i, n, j];
						break;
					case 11:
						ScUserData.gUserData.nEquipAtt [n] += ScUserData.gUserData.nEquipStat [i, n, j];
						break;
					case 21:
						ScUserData.gUserData.nEquipDef [n] += ScUserData.gUserData.nEquipStat [i, n, j];
						break;
					case 13:
						ScUserData.gUserData.nEquipAttSpd [n] += ScUserData.gUserData.nEquipStat [i, n, j];
						break;
					case 23:
						ScUserData.gUserData.nEquipRes [n] += ScUserData.gUserData.nEquipStat [i, n, j];
						break;
					case 14:
						ScUserData.gUserData.nEquipExtraDmg [n] += ScUserData.gUserData.nEquipStat [i, n, j];
						break;
					case 24: 
						ScUserData.gUserData.nEquipShd [n] += ScUserData.gUserData.nEquipStat [i, n, j];
						break;
					case 15: 
						ScUserData.gUserData.nEquipCriPer [n] += ScUserData.gUserData.nEquipStat [i, n, j];
						break;
					case 12:
						ScUserData.gUserData.nEquipCriDmg [n] += ScUserData.gUserData.nEquipStat [i, n, j];
						break;
					case 25: 
						ScUserData.gUserData.nEquipMvSpd [n] += ScUserData.gUserData.nEquipStat [i, n, j];
						break;
					}
				}
			}
		}

		// HP, attack and defence are shown at one tenth and rounded by the "0" format. For
		// example, 1771 plus an item total of 200 gives 197.1, shown as "197".
		EquipListUI.transform.FindChild ("BaseUnitInfo/tx_HP").GetComponent<Text> ().text = ((nArrayHp + ScUserData.gUserData.nEquipHp[n]) * 0.1).ToString ("0");

		EquipListUI.transform.FindChild ("BaseUnitInfo/tx_Att").GetComponent<Text> ().text = ((nArrayAtt + ScUserData.gUserData.nEquipAtt[n]) * 0.1).ToString ("0");

		EquipListUI.transform.FindChild ("BaseUnitInfo/tx_Def").GetComponent<Text> ().text = ((nArrayDef + ScUserData.gUserData.nEquipDef [n])* 0.1).ToString ("0");

		// Attack range text is built by ScUnitMenu and has no equipment part.
		ScUnitMenu.gUnitMenu.ChageToHanAttRange (ScGData.gData.nAttMaxRange [ScUserData.gUserData.nArrNum [n]], EquipListUI.transform.FindChild ("BaseUnitInfo/tx_AttRange").GetComponent<Text> ());

		// Attack speed, crit damage and move speed are shown unscaled, as base plus equipment.
		// Extra damage shows only the equipment total.
		EquipListUI.transform.FindChild ("BaseUnitInfo/tx_AttSpd").GetComponent<Text> ().text = (ScGData.gData.nAttSpd [ScUserData.gUserData.nArrNum [n]] + ScUserData.gUserData.nEquipAttSpd [n]).ToString ();

		EquipListUI.transform.FindChild ("BaseUnitInfo/tx_ExtraDmg").GetComponent<Text> ().text = ScUserData.gUserData.nEquipExtraDmg [n].ToString ();
	
		EquipListUI.transform.FindChild ("BaseUnitInfo/tx_CriDmg").GetComponent<Text> ().text = (ScGData.gData.nCriDmg [ScUserData.gUserData.nArrNum [n]] + ScUserData.gUserData.nEquipCriDmg [n]).ToString () + "%";

		EquipListUI.transform.FindChild ("BaseUnitInfo/tx_MvSpd").GetComponent<Text> ().text = (ScGData.gData.nMvSpd [ScUserData.gUserData.nArrNum [n]] + ScUserData.gUserData.nEquipMvSpd [n]).ToString ();

		// Bonus labels are blank when the total is zero. HP, attack and defence bonuses are scaled
		// by 0.1 and truncated by the int cast, so 205 shows as "(+20)".
		if (ScUserData.gUserData.nEquipHp [n] == 0)
			EquipListUI.transform.FindChild ("BaseUnitInfo/tx_AddHP").GetComponent<Text> ().text = string.Empty;
		else
			EquipListUI.transform.FindChild ("BaseUnitInfo/tx_AddHP").GetComponent<Text> ().text = "(+" + ((int) (ScUserData.gUserData.nEquipHp [n] * 0.1)).ToString ("N0") + ")";

		if (ScUserData.gUserData.nEquipAtt [n] == 0)
			EquipListUI.transform.FindChild ("BaseUnitInfo/tx_AddAtt").GetComponent<Text> ().text = string.Empty;
		else
			EquipListUI.transform.FindChild ("BaseUnitInfo/tx_AddAtt").GetComponent<Text> ().text = "(+" + ((int) (ScUserData.gUserData.nEquipAtt [n] * 0.1)).ToString ("N0") + ")";

		if (ScUserData.gUserData.nEquipDef [n] == 0)
			EquipListUI.transform.FindChild ("BaseUnitInfo/tx_AddDef").GetComponent<Text> ().text = string.Empty;
		else
			EquipListUI.transform.FindChild ("BaseUnitInfo/tx_AddDef").GetComponent<Text> ().text = "(+" + ((int) (ScUserData.gUserData.nEquipDef [n] * 0.1)).ToString ("N0") + ")";

		// The range bonus label is always cleared because no equipment stat feeds range.
		EquipListUI.transform.FindChild ("BaseUnitInfo/tx_AddAttRange").GetComponent<Text> ().text = string.Empty;

		if (ScUserData.gUserData.nEquipAttSpd [n] == 0)
			EquipListUI.transform.FindChild ("BaseUnitInfo/tx_AddAttSpd").GetComponent<Text> ().text = string.Empty;
		else
			EquipListUI.transform.FindChild ("BaseUnitInfo/tx_AddAttSpd").GetComponent<Text> ().text = "(+" + ScUserData.gUserData.nEquipAttSpd [n].ToString () + ")";

		if (ScUserData.gUserData.nEquipExtraDmg [n] == 0)
			EquipListUI.transform.FindChild ("BaseUnitInfo/tx_AddExtraDmg").GetComponent<Text> ().text = string.Empty;
		else
			EquipListUI.transform.FindChild ("BaseUnitInfo/tx_AddExtraDmg").GetComponent<Text> ().text = "(+" + ScUserData.gUserData.nEquipExtraDmg [n].ToString () + ")";

		if (ScUserData.gUserData.nEquipCriDmg [n] == 0)
			EquipListUI.transform.FindChild ("BaseUnitInfo/tx_AddCriDmg").GetComponent<Text> ().text = string.Empty;
		else
			EquipListUI.transform.FindChild ("BaseUnitInfo/tx_AddCriDmg").GetComponent<Text> ().text = "(+" + ScUserData.gUserData.nEquipCriDmg [n].ToString () + ")";

		if (ScUserData.gUserData.nEquipMvSpd [n] == 0)
			EquipListUI.transform.FindChild ("BaseUnitInfo/tx_AddMvSpd").GetComponent<Text> ().text = string.Empty;
		else
			EquipListUI.transform.FindChild ("BaseUnitInfo/tx_AddMvSpd").GetComponent<Text> ().text = "(+" + ScUserData.gUserData.nEquipMvSpd [n].ToString () + ")";
	}

    /// <summary>
    /// Records the slot, opens popup 10 for that slot, and resets the item list's used-item count.
    /// </summary>
    public void EventEquipPromotion(int index)
    {
        ScSound.guSound.PlayButtonSound();

        nBaseNum = index;

        ScPopUpMenu.gPopUpMenu.SetItemPromotionPopUp (10, index);

        ScItemList.gItemList.nTotalUseItem = 0;
    }

    /// <summary>
    /// nBaseNum must be set before the three reads below. Those values are copied into ScItemList
    /// before SetItemPowerUp, which comes next.
    /// </summary>
    public void EventEquipPowerUp(int n) {
        ScSound.guSound.PlayButtonSound();

        isEquipPowerUp = true;

		nBaseNum = n;

		ScItemList.gItemList.nArrNum = ScUserData.gUserData.nEquipArrNum [nBaseNum, ScGData.gData.nCharaDetailNum];
		ScItemList.gItemList.nPowerUp = ScUserData.gUserData.nEquipPowerUp [nBaseNum, ScGData.gData.nCharaDetailNum];
		ScItemList.gItemList.nPowerUpExp = ScUserData.gUserData.nEquipPowerUpExp [nBaseNum, ScGData.gData.nCharaDetailNum];

		ScItemPowerUp.gItemPowerUp.SetItemPowerUp ();

		// Pushes depth 10 onto the menu stack and shows whatever is on top, which is 10. Main and
		// top menus use the same value.
		ScGData.gData.MenuDepth.Add(10);
		ScMainMenu.gMainMenu.SetMenuActive (ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);
		ScTopMenu.gTopMenu.SetTopMenu (ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);

		ScItemList.gItemList.SetBtnActive ();

		// Clears the five power-up item slots so that no earlier selection stays visible.
		for (int i = 0; i < 5; i++)
			ScItemPowerUp.gItemPowerUp.objItemSlot [i].SetActive (false);

		// Closes this slot's panel so it is not showing when the power-up menu returns.
		EquipInfo[n].SetActive(false);
	}

    /// <summary>
    /// Records the slot and opens popup 11 for it. The actual removal happens outside this method.
    /// </summary>
    public void EventUnequip(int n)
    {
        ScSound.guSound.PlayButtonSound();

        nBaseNum = n;

        ScPopUpMenu.gPopUpMenu.SetTradePopUp(11, n);
    }

    public void EventEquipInfo(int n) {
        ScSound.guSound.PlayButtonSound();

        // At power-up level 5 or more, the power-up button is hidden. Promotion is then disabled
        // for item grade 5 and enabled and shown otherwise. Below level 5, the promotion button is
        // left in its previous state.
        if (ScUserData.gUserData.nEquipPowerUp[n, ScGData.gData.nCharaDetailNum] >= 5)
        {
            EquipInfo[n].transform.FindChild("btn_PowerUp").gameObject.SetActive(false);

			if (ScGData.gData.nItemGrade[ScUserData.gUserData.nEquipArrNum [n, ScGData.gData.nCharaDetailNum]] == 5)
				EquipInfo [n].transform.FindChild ("btn_Promotion").GetComponent<Button> ().interactable = false;
			else 
			{
				EquipInfo [n].transform.FindChild ("btn_Promotion").GetComponent<Button> ().interactable = true;
				EquipInfo[n].transform.FindChild("btn_Promotion").gameObject.SetActive(true);
			}
        }
        else
            EquipInfo[n].transform.FindChild("btn_PowerUp").gameObject.SetActive(true);

		// The clicked slot's panel toggles and the other two close, so at most one panel is open.
		switch (n) {
		case 0:
			if (EquipInfo[0].activeInHierarchy == false)
				EquipInfo [0].SetActive(true);
			else
				EquipInfo [0].SetActive(false);
			
			EquipInfo [1].SetActive(false);
			EquipInfo [2].SetActive(false);
			nEquipNum = 0;

			break;
		case 1:
			if (EquipInfo[1].activeInHierarchy == false)
				EquipInfo [1].SetActive(true);
			else
				EquipInfo [1].SetActive(false);
			
			EquipInfo [0].SetActive(false);
			EquipInfo [2].SetActive(false);
			nEquipNum = 1;
			break;
		case 2:
			if (EquipInfo[2].activeInHierarchy == false)
				EquipInfo [2].SetActive(true);
			else
				EquipInfo [2].SetActive(false);
			
			EquipInfo [0].SetActive(false);
			EquipInfo [1].SetActive(false);
			nEquipNum = 2;
			break;
		}
		// Set even when this click closed the panel.
		_isToolTip = true;
	}
    /// <summary>
    /// Hides all three panels only if a slot click has happened since the last cancel.
    /// </summary>
    public void EventCancelToolTip()
    {

		if (_isToolTip) {
			EquipInfo [0].SetActive (false);
			EquipInfo [1].SetActive (false);
			EquipInfo [2].SetActive (false);

			_isToolTip = false;
		}

    }
}

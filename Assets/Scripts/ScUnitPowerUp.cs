/*
 * Runs the unit power-up screen. SetPowerUpMenu reads the base unit index from shared game data,
 * then fills in current and next stats, the price and two animated success gauges. ButtonDown,
 * ButtonDowning and ButtonUp let the player pick a material card from the unit list with a short
 * tap, which sets ScGData.gData.nCharaUseNum and isUseCard. The power-up button sends a network
 * request, and ResultPowerUp waits for the server reply before updating the power-up count or
 * bonus and removing the material. WaitPowerUpResult then rebuilds the menu once the popup closes.
 * nTempCharNum tracks which list card shows its selection mark.
 */
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class ScUnitPowerUp : MonoBehaviour {
    /// <summary>
    /// These constants equal the indices into btn and the arguments the Start listeners pass to
    /// EventUnitPowerUpMenuButton.
    /// </summary>
    private const int btn_PowerUp = 0;
    private const int btn_UseCard = 1;

    public GameObject UnitPowerUpMenuUI;
    public GameObject objBaseCard;
    public GameObject objUseCard;
    public GameObject objPowerUpEff;

    public int nBaseUnitNum;
    public float fClickDelay;    
    public float fTemp1;
    public float fTemp2;
    public int nTemp;    
    public bool isProcGaege;
    public bool isMoney;
    public bool isHitSuccess;
    /// <summary>
    /// Set true only when ButtonUp accepts a material card. CheckGold refuses to enable the
    /// power-up button while it is false.
    /// </summary>
    public bool isUseCard;
    /// <summary>
    /// Holds the ten characters of the pressed collider's name that start at index 1. ButtonDown
    /// parses them as a unit sequence number.
    /// </summary>
    public string strStartClickSeq;
    /// <summary>
    /// Zero once the base unit has 9 or more power-ups. Otherwise it comes from the price table,
    /// indexed by power-up count and grade.
    /// </summary>
    public int nPrice;
    public Vector3 vStartClickPos;

    public Image ImgGaege1;
    public Image ImgGaege2;
    public Text tx_TotalPer;

    public Button[] btn;
    public static ScUnitPowerUp gUnitPowerUp;

    string _strResult;
    /// <summary>
    /// Index of the list card whose img_Select mark is shown, or -1 when no card is marked.
    /// </summary>
    int nTempCharNum = -1;

	/// <summary>
	/// Caches UI objects by hierarchy path. A renamed or missing child makes the .gameObject or
	/// GetComponent call on the null result throw.
	/// </summary>
	void Start () {
        gUnitPowerUp = this;
        btn = new Button[2];
        UnitPowerUpMenuUI = GameObject.Find( "Canvas Mgr/UnitPowerUpMenu/UnitPowerUpMenu UI");
        objBaseCard = UnitPowerUpMenuUI.transform.FindChild("img_BaseCard").gameObject;
        objUseCard = UnitPowerUpMenuUI.transform.FindChild("img_UseCard").gameObject;
        objPowerUpEff = UnitPowerUpMenuUI.transform.FindChild("PowerUpEffect").gameObject;

        ImgGaege1 = UnitPowerUpMenuUI.transform.FindChild("PowerUpInfo/img_BG_Guage2").GetComponent<Image>();
        ImgGaege2 = UnitPowerUpMenuUI.transform.FindChild("PowerUpInfo/img_BG_Guage3").GetComponent<Image>();
        tx_TotalPer = UnitPowerUpMenuUI.transform.FindChild("PowerUpInfo/tx_TotalPer").GetComponent<Text>();

        btn[0] = UnitPowerUpMenuUI.transform.FindChild("btn_PowerUp").GetComponent<Button>();
        btn[1] = objUseCard.GetComponent<Button>();

        // Each lambda passes a fixed index, so both buttons share one handler that switches on it.
        btn[0].onClick.AddListener(() => { EventUnitPowerUpMenuButton(0); });
        btn[1].onClick.AddListener(() => { EventUnitPowerUpMenuButton(1); });

        objPowerUpEff.SetActive(false);
	}
    
    /// <summary>
    /// Rebuilds the whole screen for the unit at ScGData.gData.nResultCharaNum. It clears any
    /// material selection, so the power-up button always ends up disabled until a new material is
    /// picked.
    /// </summary>
    public void SetPowerUpMenu()
    {
        float[] fR = new float[3];
        float[] fN = new float[3];

        // nGRate ends up holding the unit's level. nNGRate is the power-up count after one more
        // success.
        int nGRate = 1;
        int nPowerUpNum = 0;
        int nNGRate = 0;
        int nCharaNum = 0;
   
        isUseCard = false;

        nBaseUnitNum = ScGData.gData.nResultCharaNum;
        nCharaNum = ScUserData.gUserData.nArrNum[nBaseUnitNum];
        nGRate = ScUserData.gUserData.nLv[nBaseUnitNum];
        nPowerUpNum = ScUserData.gUserData.nPowerUpNum[nBaseUnitNum];
        nNGRate = nPowerUpNum + 1;

        ScUnitListMenu.gUnitListMenu.SetUnitAwakening(ScUserData.gUserData.nAwakeningNum[nBaseUnitNum], objBaseCard);
        ScUnitListMenu.gUnitListMenu.SetUnitPowerUp(ScUserData.gUserData.nPowerUpNum[nBaseUnitNum], objBaseCard);
        ScUnitListMenu.gUnitListMenu.SetUnitListLV(nGRate, objBaseCard);
        ScUnitListMenu.gUnitListMenu.SetUnitListGrade(ScUserData.gUserData.nGrade[nBaseUnitNum], objBaseCard);
        ScUnitListMenu.gUnitListMenu.SetUnitListBG(ScUserData.gUserData.nID[nBaseUnitNum], ScUserData.gUserData.nType[nBaseUnitNum], objBaseCard);
        
        ResetSelectUnit();

        // Stats are the table base plus the per-level gain times (level - 1), so a level 1 unit
        // shows raw table values. Example: Hp 1000, LvUpHp 50, level 3 gives 1100.
        float fn_Hp = ScGData.gData.nHp[nCharaNum];
        float fn_Att = ScGData.gData.nAtt[nCharaNum];
        float fn_Def = ScGData.gData.nDef[nCharaNum];

        fn_Hp += ScGData.gData.nLvUpHp[nCharaNum] * (nGRate - 1);
        fn_Att += ScGData.gData.nLvUpAtt[nCharaNum] * (nGRate - 1);
        fn_Def += ScGData.gData.nLvUpDef[nCharaNum] * (nGRate - 1);
      
        // Bonus fraction is 6% per power-up. For grade 5 and above, each step past the fifth
        // counts 12%. Example: grade 5 with 7 power-ups gives 0.30 + 0.24 = 0.54, while grade 4
        // with 7 gives 0.42.
        float fUpNum = 0;
        if (ScUserData.gUserData.nGrade[nBaseUnitNum] >= 5)
        {
            if (nPowerUpNum > 5)
                fUpNum = 0.06f * 5 + (0.12f * (nPowerUpNum - 5));
            else
                fUpNum = 0.06f * nPowerUpNum;
        }
        else
            fUpNum = 0.06f * nPowerUpNum;

        // fR is freshly allocated as zeros, so += here acts as a plain assignment.
        fR[0] += fn_Hp * fUpNum;
        fR[1] += fn_Att * fUpNum;
        fR[2] += fn_Def * fUpNum;

        // Same formula applied to nNGRate, giving the stats after one more successful power-up.
        fUpNum = 0;
        if (ScUserData.gUserData.nGrade[nBaseUnitNum] >= 5)
        {
            if (nNGRate > 5)
                fUpNum = 0.06f * 5 + (0.12f * (nNGRate - 5));
            else
                fUpNum = 0.06f * nNGRate;
        }
        else
            fUpNum = 0.06f * nNGRate; 

        fN[0] = fn_Hp * fUpNum;
        fN[1] = fn_Att * fUpNum;
        fN[2] = fn_Def * fUpNum;

        UnitPowerUpMenuUI.transform.FindChild("PowerUpInfo/tx_Now_Level_Value").GetComponent<Text>().text = nGRate.ToString();
        UnitPowerUpMenuUI.transform.FindChild("PowerUpInfo/tx_Now_Powerup_Value").GetComponent<Text>().text = nPowerUpNum.ToString();
        // Shown values are scaled by 0.1 and rounded by the "0" format. Example: 1100 Hp with
        // fraction 0.54 gives 1694 * 0.1 = 169.4, shown as "169".
        UnitPowerUpMenuUI.transform.FindChild("PowerUpInfo/tx_Now_HP_Value").GetComponent<Text>().text = ((fn_Hp + fR[0]) * 0.1f).ToString("0");
        UnitPowerUpMenuUI.transform.FindChild("PowerUpInfo/tx_Now_Att_Value").GetComponent<Text>().text = ((fn_Att + fR[1]) * 0.1f).ToString("0");
        UnitPowerUpMenuUI.transform.FindChild("PowerUpInfo/tx_Now_Def_Value").GetComponent<Text>().text = ((fn_Def + fR[2]) * 0.1f).ToString("0");

        // The next level shows the current level, since a power-up does not change it.
        UnitPowerUpMenuUI.transform.FindChild("PowerUpInfo/tx_Next_Level_Value").GetComponent<Text>().text = ScUserData.gUserData.nLv[nBaseUnitNum].ToString();
        UnitPowerUpMenuUI.transform.FindChild("PowerUpInfo/tx_Next_Powerup_Value").GetComponent<Text>().text = nNGRate.ToString();
        UnitPowerUpMenuUI.transform.FindChild("PowerUpInfo/tx_Next_HP_Value").GetComponent<Text>().text = ((fn_Hp + fN[0]) * 0.1f).ToString("0");
        UnitPowerUpMenuUI.transform.FindChild("PowerUpInfo/tx_Next_Att_Value").GetComponent<Text>().text = ((fn_Att + fN[1]) * 0.1f).ToString("0");
        UnitPowerUpMenuUI.transform.FindChild("PowerUpInfo/tx_Next_Def_Value").GetComponent<Text>().text = ((fn_Def + fN[2]) * 0.1f).ToString("0");

        // With no material chosen, bonus and total percent both show the stored bonus and the
        // material share is "0". ReSetPercentValue restores the same three values.
        UnitPowerUpMenuUI.transform.FindChild("PowerUpInfo/tx_Bonus_Percent_Value").GetComponent<Text>().text = ScUserData.gUserData.nPowerUpBonus[nBaseUnitNum].ToString();
        UnitPowerUpMenuUI.transform.FindChild("PowerUpInfo/tx_PowerUp_Percent_Value").GetComponent<Text>().text = ScUserData.gUserData.nPowerUpBonus[nBaseUnitNum].ToString();
        UnitPowerUpMenuUI.transform.FindChild("PowerUpInfo/tx_Materia_Percent_Value").GetComponent<Text>().text = "0";

        // The price table is only indexed while the power-up count is below 9.
        if (ScUserData.gUserData.nPowerUpNum[nBaseUnitNum] >= 9)
            nPrice = 0;
        else
            nPrice = ScGData.gData.nUnitPowerUpPrice[ScUserData.gUserData.nPowerUpNum[nBaseUnitNum], ScUserData.gUserData.nGrade[nBaseUnitNum]];

        // Gauges and text start from empty so the coroutines below animate up from zero.
        ImgGaege1.fillAmount = 0;
        ImgGaege2.fillAmount = 0;
        tx_TotalPer.text = "0%";

        StartCoroutine(ProcPowerUpGaege(ScUserData.gUserData.nPowerUpBonus[nBaseUnitNum], 2.0f, ImgGaege1, 1));
        StartCoroutine(ProcPowerUpGaege(ScUserData.gUserData.nPowerUpBonus[nBaseUnitNum], 2.0f, ImgGaege2, 2));

        // isUseCard was cleared above, so this always shows the "not selected material" message
        // with a disabled button.
        CheckGold();
        objUseCard.SetActive(false);
    }

    /// <summary>
    /// Checks run in order: a missing material wins over missing gold, and only when both pass is
    /// the button enabled with white colours.
    /// </summary>
    public void CheckGold()
    {
        if (!isUseCard)
            SetBtnPowerUp(false, ScLoadLanguage.gLoadLanguage.getString("tx_Text_NotSelectMaterial"), nPrice.ToString("#,#0"), Color.gray, Color.red);
        else if (ScUserData.gUserData.nGold < nPrice)
            SetBtnPowerUp(false, ScLoadLanguage.gLoadLanguage.getString("tx_Text_NotEnoughMoney"), nPrice.ToString("#,#0"), Color.gray, Color.red);
        else
            SetBtnPowerUp(true, string.Empty, nPrice.ToString("#,#0"), Color.white, Color.white);
    }

    /// <summary>
    /// Polls each frame until the popup closes, then rebuilds the screen for the unit ResultPowerUp
    /// left in nResultCharaNum.
    /// </summary>
    public IEnumerator WaitPowerUpResult()
    {
        while (ScPopUpMenu.gPopUpMenu.isPopUpOn)
        {
            yield return null;
        }
        SetPowerUpMenu();
    }

    /// <summary>
    /// Caps the target percent at 100 and converts it to a 0–1 fill. Each frame it moves the fill a
    /// fraction deltaTime * speed of the remaining gap until within 0.001. Example: fill 0, target
    /// 0.4, speed 2, deltaTime 0.016 gives a first step of 0.0128. n = 2 also writes the percentage
    /// text, using the fill from before each step. Other values of n end at once.
    /// </summary>
    public IEnumerator ProcPowerUpGaege(float fNextGaege, float speed, Image img, int n)
    {
        if (fNextGaege > 100)
            fNextGaege = 100;

        switch (n)
        {
            case 1:
                fTemp1 = fNextGaege / 100;

                while (Mathf.Abs(img.fillAmount - fTemp1) > 0.001f)
                {
                    img.fillAmount = Vector3.Lerp(new Vector3(img.fillAmount, 0, 0), new Vector3(fTemp1, 0, 0), Time.deltaTime * speed).x;

                    yield return null;
                }
                break;
            case 2:
                fTemp2 = fNextGaege / 100;

                while (Mathf.Abs(img.fillAmount - fTemp2) > 0.001f)
                {
                    tx_TotalPer.text = (img.fillAmount * 100).ToString("0") + "%";
                    img.fillAmount = Vector3.Lerp(new Vector3(img.fillAmount, 0, 0), new Vector3(fTemp2, 0, 0), Time.deltaTime * speed).x;

                    yield return null;
                }
                break;
        }
    }

    /// <summary>
    /// Waits for the server flag, then treats field 5 of the reply row as the result; only "ok"
    /// counts as success.
    /// </summary>
    public IEnumerator ResultPowerUp()
    {
        _strResult = null;

        while (!ScNetMgr.guNetMgr.GetIsServerComplete())
        {
            yield return null;
        }
        string[] row = ScNetMgr.guNetMgr.GetNetResultDataStr();
        _strResult = row[5];

        objUseCard.SetActive(false);
        // The effect stays on and popup buttons stay blocked until the 60-frame wait below ends.
        objPowerUpEff.SetActive(true);
        ScPopUpMenu.gPopUpMenu.SetButtonBlock(true);
        ScSound.guSound.SoundPlay((int)CSound_List.PowerUp, (int)CSound_Type_List.Effect_Sound);
        StartCoroutine(ScTopMenu.gTopMenu.SetTopMoney());

        // Success adds one power-up and clears the accumulated bonus. Failure adds a bonus from a
        // table indexed by the material's grade and the grade at nCharaDetailNum.
        if (_strResult == "ok")
        {
            ScUserData.gUserData.nPowerUpNum[nBaseUnitNum]++;
            ScUserData.gUserData.nPowerUpBonus[nBaseUnitNum] = 0;
        }
        else
        {
            ScUserData.gUserData.nPowerUpBonus[nBaseUnitNum] += ScGData.gData.nUnitPowerUpBonus[ScUserData.gUserData.nGrade[ScGData.gData.nCharaUseNum], ScUserData.gUserData.nGrade[ScGData.gData.nCharaDetailNum]];                         
        }

        // The cap is 5 power-ups below grade 5 and 9 from grade 5 up. Reaching it drops the last
        // MenuDepth entry and sets popup extra action 1.
        if ((ScUserData.gUserData.nGrade[nBaseUnitNum] < 5 && ScUserData.gUserData.nPowerUpNum[nBaseUnitNum] >= 5) ||
            (ScUserData.gUserData.nGrade[nBaseUnitNum] >= 5 && ScUserData.gUserData.nPowerUpNum[nBaseUnitNum] >= 9))
        {
            ScGData.gData.MenuDepth.RemoveAt(ScGData.gData.MenuDepth.Count - 1);
            ScPopUpMenu.gPopUpMenu.nExtraAction = 1;
        }

        ScMainMenu.gMainMenu.nMainMenuState = 101;

        // The detail menu is refreshed before CharaDetailBaseNum and RemoveUserHaveCard run on the
        // material index.
        ScUnitMenu.gUnitMenu.SetUnitDetailsMenu(ScGData.gData.nResultCharaNum, false);
        ScUserData.gUserData.CharaDetailBaseNum(ScGData.gData.nCharaUseNum);
        ScUserData.gUserData.RemoveUserHaveCard(ScGData.gData.nCharaUseNum);
        ScUnitMenu.gUnitMenu.SetUnitCount();

        // Both base indices are reloaded from nCharaDetailNum after those calls, so the result
        // animation and the rebuild use that value.
        ScGData.gData.nResultCharaNum = ScGData.gData.nCharaDetailNum;
        nBaseUnitNum = ScGData.gData.nCharaDetailNum;

        // Holds for 60 frames, about one second at 60 fps, with the effect visible.
        for (int ii = 0; ii < 60; ii++)
        {
            yield return null;
        }

        objPowerUpEff.SetActive(false);
        ScPopUpMenu.gPopUpMenu.SetButtonBlock(false);
        // The result animation, alarm check and rebuild wait all start together. WaitPowerUpResult
        // only rebuilds once the popup closes.
        StartCoroutine(ScDirection.gDirection.PlayUnitPowerUpResult(_strResult, nBaseUnitNum));
        StartCoroutine(ScUserData.gUserData.CheckAlram());
        StartCoroutine(WaitPowerUpResult());
    }

    /// <summary>
    /// While the tutorial is unfinished (nTutorial &lt; 3), presses are ignored unless the step is
    /// 28 and the pointer lies in the screen-pixel box x 829–959, y 389–556.
    /// </summary>
    public void ButtonDown(RaycastHit2D temphit)
    {
        if (ScUserData.gUserData.nTutorial < 3 && (ScTutorial.gTutorial.GetTutorialStep() != 28 ||
            (!(Input.mousePosition.x >= 829 && Input.mousePosition.x <= 959) || !(Input.mousePosition.y <= 556 && Input.mousePosition.y >= 389))))
            return;

        vStartClickPos = Input.mousePosition;
        ScUnitListMenu.gUnitListMenu.objStartHitCard = temphit.collider.gameObject;
        isHitSuccess = false;
        // The collider name must have at least 11 characters, or Substring throws. The ten taken
        // must parse as an int, or int.Parse throws.
        strStartClickSeq = temphit.collider.name.Substring(1, 10);

        // Linear search of owned units for the matching sequence number. On a match the drag
        // preview is styled like that unit, nTemp stores its index, and isHitSuccess is set at
        // once.
        for (int ii = 0; ii < ScUserData.gUserData.nNowAllUnitNum; ii++)
        {
            if (ScUserData.gUserData.nUnitSeq[ii] == int.Parse(strStartClickSeq))
            {
                ScUnitListMenu.gUnitListMenu.SetUnitAwakening(ScUserData.gUserData.nAwakeningNum[ii], ScUnitListMenu.gUnitListMenu.objDragUnitListCard);
                ScUnitListMenu.gUnitListMenu.SetUnitPowerUp(ScUserData.gUserData.nPowerUpNum[ii], ScUnitListMenu.gUnitListMenu.objDragUnitListCard);
                ScUnitListMenu.gUnitListMenu.SetUnitListLV(ScUserData.gUserData.nLv[ii], ScUnitListMenu.gUnitListMenu.objDragUnitListCard);
                ScUnitListMenu.gUnitListMenu.SetUnitListGrade(ScUserData.gUserData.nGrade[ii], ScUnitListMenu.gUnitListMenu.objDragUnitListCard);
                ScUnitListMenu.gUnitListMenu.SetUnitListBG(ScUserData.gUserData.nID[ii], ScUserData.gUserData.nType[ii], ScUnitListMenu.gUnitListMenu.objDragUnitListCard);
                fClickDelay = Time.time + 0.15f;
                isHitSuccess = true;
                nTemp = ii;
                break;
            }
        }
        // Set again after the loop, so the 0.15 s delay applies whether or not a match was found.
        fClickDelay = Time.time + 0.15f;
    }

    /// <summary>
    /// Called each frame while the pointer is held. Without a prior hit, a hold longer than the
    /// delay and within 15 px of the start begins a drag of an unselected card: it stops list
    /// scrolling and shows the preview. While isHitSuccess is true, the preview follows the pointer
    /// by mapping the screen point into the list canvas and then into world space.
    /// </summary>
    public void ButtonDowning()
    {
        if (!isHitSuccess && fClickDelay < Time.time && Vector3.Distance(vStartClickPos, Input.mousePosition) < 15f && !ScUnitListMenu.gUnitListMenu.objUnitListCard[nTemp].transform.FindChild("img_Select").gameObject.activeInHierarchy)
        {
            isHitSuccess = true;
            ScUnitListMenu.gUnitListMenu.UnitListScroll.enabled = false;
            ScUnitListMenu.gUnitListMenu.objDragUnitListCard.SetActive(true);
        }

        if (isHitSuccess)
        {
            Vector2 movePos;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(ScUnitListMenu.gUnitListMenu.CanvasUnitList.transform as RectTransform, Input.mousePosition, ScUnitListMenu.gUnitListMenu.CanvasUnitList.worldCamera, out movePos);                       
            ScUnitListMenu.gUnitListMenu.objDragUnitListCard.transform.position = ScUnitListMenu.gUnitListMenu.UnitListMenu.transform.TransformPoint(movePos);
        }
    }

    /// <summary>
    /// Scrolling is re-enabled on every release. Only a release within 15 px of the press is taken
    /// as choosing nTemp as the material.
    /// </summary>
    public void ButtonUp()
    {
        ScUnitListMenu.gUnitListMenu.UnitListScroll.enabled = true;

        if (isHitSuccess && Vector3.Distance(vStartClickPos, Input.mousePosition) < 15f)
        {
            isHitSuccess = false;
            ScSound.guSound.SoundPlay((int)CSound_List.ButtonClick, (int)CSound_Type_List.Effect_Sound);
            ScGData.gData.nCharaUseNum = nTemp;

            // n is the base unit's grade and rr the material's. The success-rate table is indexed
            // [rr, n].
            int n = ScUserData.gUserData.nGrade[nBaseUnitNum];
            int rr = ScUserData.gUserData.nGrade[ScGData.gData.nCharaUseNum];

            // Clears the previous card's mark when a different card is tapped. nTempCharNum is
            // updated even if the checks below reject the new card.
            if (ScGData.gData.nCharaUseNum != nTempCharNum && nTempCharNum != -1)
                ScUnitListMenu.gUnitListMenu.objUnitListCard[nTempCharNum].transform.FindChild("img_Select").gameObject.SetActive(false);

            nTempCharNum = ScGData.gData.nCharaUseNum;
            // A material of higher grade than the base opens popup (13, 0). One that already has a
            // power-up opens (13, 1). In both cases no card, gauge or button state changes.
            if (ScUserData.gUserData.nGrade[ScGData.gData.nCharaUseNum] > ScUserData.gUserData.nGrade[nBaseUnitNum])
            {
                ScPopUpMenu.gPopUpMenu.SetConfirmPopUp(13, 0);
            }
            else if (ScUserData.gUserData.nPowerUpNum[ScGData.gData.nCharaUseNum] >= 1)
            {
                ScPopUpMenu.gPopUpMenu.SetConfirmPopUp(13, 1);
            }
            else
            {
                objUseCard.SetActive(true);
                ScUnitListMenu.gUnitListMenu.objUnitListCard[ScGData.gData.nCharaUseNum].transform.FindChild("img_Select").gameObject.SetActive(true);

                ScUnitListMenu.gUnitListMenu.SetUnitAwakening(ScUserData.gUserData.nAwakeningNum[ScGData.gData.nCharaUseNum], objUseCard);
                ScUnitListMenu.gUnitListMenu.SetUnitPowerUp(ScUserData.gUserData.nPowerUpNum[ScGData.gData.nCharaUseNum], objUseCard);
                ScUnitListMenu.gUnitListMenu.SetUnitListLV(ScUserData.gUserData.nLv[ScGData.gData.nCharaUseNum], objUseCard);
                ScUnitListMenu.gUnitListMenu.SetUnitListGrade(ScUserData.gUserData.nGrade[ScGData.gData.nCharaUseNum], objUseCard);
                ScUnitListMenu.gUnitListMenu.SetUnitListBG(ScUserData.gUserData.nID[ScGData.gData.nCharaUseNum], ScUserData.gUserData.nType[ScGData.gData.nCharaUseNum], objUseCard);

                // Gauge 2 animates to material rate plus stored bonus, at speed 5 so it responds
                // faster than the initial fill.
                StartCoroutine(ProcPowerUpGaege(ScGData.gData.nUnitPowerUpRate[rr, n] + ScUserData.gUserData.nPowerUpBonus[nBaseUnitNum], 5.0f, ImgGaege2, 2));

                isUseCard = true;

                CheckGold();

                // The total and bonus texts are capped at 100, while the material rate is shown
                // uncapped. Example: rate 30 and bonus 85 show total 100, material 30, bonus 85.
                int nValue = ScGData.gData.nUnitPowerUpRate[rr, n] + ScUserData.gUserData.nPowerUpBonus[nBaseUnitNum];
                int nMaxTemp = ScUserData.gUserData.nPowerUpBonus[nBaseUnitNum];
                if (nValue > 100)
                    nValue = 100;
                if (nMaxTemp > 100)
                    nMaxTemp = 100;

                UnitPowerUpMenuUI.transform.FindChild("PowerUpInfo/tx_PowerUp_Percent_Value").GetComponent<Text>().text = nValue.ToString();
                UnitPowerUpMenuUI.transform.FindChild("PowerUpInfo/tx_Materia_Percent_Value").GetComponent<Text>().text = ScGData.gData.nUnitPowerUpRate[rr, n].ToString();
                UnitPowerUpMenuUI.transform.FindChild("PowerUpInfo/tx_Bonus_Percent_Value").GetComponent<Text>().text = nMaxTemp.ToString();
            }

            // The tutorial advances past step 28 on any accepted tap, including one rejected by
            // the grade or power-up checks above.
            if (ScUserData.gUserData.nTutorial < 3 && ScTutorial.gTutorial.GetTutorialStep() == 28)
                ScTutorial.gTutorial.NextTutorialStep();
        }
        // The drag preview is hidden on every release, tap or not.
        ScUnitListMenu.gUnitListMenu.objDragUnitListCard.SetActive(false);
    }

    /// <summary>
    /// b toggles the Button component only, so a disabled button stays visible but ignores clicks.
    /// col tints the button and col2 tints the message.
    /// </summary>
    public void SetBtnPowerUp(bool b, string str, string strPrice, Color col, Color col2)
    {
        UnitPowerUpMenuUI.transform.FindChild("PowerUpInfo/tx_PowerUp_BTN_MSG").GetComponent<Text>().text = str;
        UnitPowerUpMenuUI.transform.FindChild("btn_PowerUp").GetComponent<Image>().color = col;
        UnitPowerUpMenuUI.transform.FindChild("PowerUpInfo/tx_PowerUp_BTN_MSG").GetComponent<Text>().color = col2;
        UnitPowerUpMenuUI.transform.FindChild("btn_PowerUp").GetComponent<Button>().enabled = b;
        UnitPowerUpMenuUI.transform.FindChild("btn_PowerUp/tx_Price").GetComponent<Text>().text = strPrice;
    }

    public void ReSetPercentValue()
    {
        UnitPowerUpMenuUI.transform.FindChild("PowerUpInfo/tx_Materia_Percent_Value").GetComponent<Text>().text = "0";
        UnitPowerUpMenuUI.transform.FindChild("PowerUpInfo/tx_Bonus_Percent_Value").GetComponent<Text>().text = ScUserData.gUserData.nPowerUpBonus[nBaseUnitNum].ToString();
        UnitPowerUpMenuUI.transform.FindChild("PowerUpInfo/tx_PowerUp_Percent_Value").GetComponent<Text>().text = ScUserData.gUserData.nPowerUpBonus[nBaseUnitNum].ToString();
    }

    public void EventUnitPowerUpMenuButton(int n)
    {                    
        switch (n)
        {
            case btn_PowerUp:
                if (ScUserData.gUserData.nTutorial < 3 && ScTutorial.gTutorial.GetTutorialStep() == 31)
                    ScTutorial.gTutorial.NextTutorialStep();

                ScSound.guSound.PlayButtonSound();
                // The request joins fields with '=': a saved client prefix, three zeros, user
                // sequence, user ID, base unit sequence, material unit sequence, then a trailing
                // '='.
                ScNetMgr.guNetMgr.SetNetCallData(ScClientSaveData.gSaveData.nClientSaveData[2, 13] + "=0=0=0=" + ScGData.gData.strUserSeq + "=" + ScGData.gData.strUserID + "=" + ScUserData.gUserData.nUnitSeq[nBaseUnitNum].ToString() + "=" + ScUserData.gUserData.nUnitSeq[ScGData.gData.nCharaUseNum].ToString() + "=", true, 1200);
                ScNetMgr.guNetMgr.StartCoroutine("NetSendData");
                StartCoroutine(ScTutorial.gTutorial.WaitNextTutorialStep(2, 33));
                // ResultPowerUp starts at once and polls the network manager for completion
                // itself.
                StartCoroutine(ResultPowerUp());
                break;
            // Tapping the material card removes it: the mark clears, gauge 2 returns to the stored
            // bonus, the percent texts reset, and CheckGold disables the power-up button again.
            case btn_UseCard:
                ScSound.guSound.SoundPlay((int)CSound_List.ButtonCancel, (int)CSound_Type_List.Effect_Sound);

                ScUnitListMenu.gUnitListMenu.objUnitListCard[ScGData.gData.nCharaUseNum].transform.FindChild("img_Select").gameObject.SetActive(false);

                StartCoroutine(ProcPowerUpGaege(ScUserData.gUserData.nPowerUpBonus[nBaseUnitNum], 5.0f, ImgGaege2, 2));
                ReSetPercentValue();

                objUseCard.SetActive(false);
                isUseCard = false;
                CheckGold();
                break;
        }
    }

    /// <summary>
    /// Clears the mark left by the last tap. The null check skips list cards that no longer exist,
    /// and the index is always reset to -1.
    /// </summary>
    public void ResetSelectUnit()
    {
        if (nTempCharNum != -1)
        {
            if (ScUnitListMenu.gUnitListMenu.objUnitListCard[nTempCharNum] != null)
                ScUnitListMenu.gUnitListMenu.objUnitListCard[nTempCharNum].transform.FindChild("img_Select").gameObject.SetActive(false);

            nTempCharNum = -1;
        }
    }
}

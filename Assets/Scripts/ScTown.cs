/*
 * Builds and drives the town screen: it looks up its UI widgets, shows the current team's deployed
 * units as 3D models with floating info labels, sets "new" marks and the player banner, and sends
 * the town buttons to other menus. Start must run first, since every other method uses the widgets
 * and arrays it fills. SetUnitImgNum then packs the chosen tactics slot's deployed units into the
 * parallel arrays, and SetUnitObj turns those entries into scene objects. ProcTownMenu, PlayIdle
 * and PlayTownUnitAni share AniDetails, isCharAni and strNowAni to play a one-off action clip on a
 * unit and return it to idle.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ScTown : MonoBehaviour
{
    /// <summary>
    /// Number of valid entries at the front of the parallel unit arrays, reset and recounted by
    /// SetUnitImgNum; entries past it hold data from earlier calls.
    /// </summary>
    public int nUnitCount;
    /// <summary>
    /// Parallel arrays indexed by packed unit index (0 to nUnitCount-1), not by field position;
    /// nArrNum holds the field position used to index vUnitPos and qUnitRot.
    /// </summary>
    public int[] nImgNum, nModelNum, nArrNum, nGrade, nLv;
    public string[] strUnitName;

    public Image imgExpGaege, imgUserImage;
    public Text txUserName, txUserLv;

    public GameObject TownMenu, TownMenuUI;
    public GameObject[] TownUnit, TownUnitInfo, pfDecoEffect;
    public GameObject pfTownUnitInfo;
    /// <summary>
    /// vUnitInfoPos holds screen-centred label positions (screen point minus half the screen size)
    /// before the per-model height offset; vUnitPos holds world anchors read from the scene.
    /// </summary>
    public Vector3[] vUnitInfoPos, vUnitPos;
    public Quaternion[] qUnitRot;
    public Button[] btn;
    public Vector3[] vTwinkleFreeRewardPos;

    public Image img_TwinkleReward;
    public GameObject objFreeReward;

    public Camera TownMenuCamera;
    public Animation[] AniDetails;
    /// <summary>
    /// Per-unit flag set when a click starts an action clip; the next click on that unit clears it
    /// only once strNowAni has stopped playing.
    /// </summary>
    public bool[] isCharAni;
    /// <summary>
    /// Name of the last action clip started on any unit; one value is shared by every unit, so the
    /// busy check in ProcTownMenu compares against the most recent clip.
    /// </summary>
    public string strNowAni;
    public int nSelectCharNum;

    public GameObject[] objNewMark;

    /// <summary>
    /// Indexes into btn; each literal passed to EventTownMenuButton in Start equals the constant of
    /// the same button, so the switch cases line up with these names.
    /// </summary>
    const int btn_UnitMenu = 0;
    const int btn_Dictionary = 1;
    const int btn_NormalQuest = 2;
    const int btn_Shop = 3;
    const int btn_SelectBattle = 4;
    const int btn_FriendMgr = 5;
    const int btn_Help = 6;
    const int btn_Setting = 7;
    const int btn_Mail = 8;
    const int btn_Event = 9;
    const int btn_Tutorial = 10;
    const int btn_Recommend = 11;
    const int btn_Coupon = 12;
    const int btn_Free = 13;
    const int btn_SpecialEvent = 14;
    const int btn_Facebook = 15;


    /// <summary>
    /// Set in Start, so it stays null until this component has started.
    /// </summary>
    public static ScTown gTown;
    AsyncOperation _async;

    void Start()
    {
        // Set first so other scripts can reach this instance through gTown.
        gTown = this;

        // The arrays are rebuilt here at fixed sizes, which replaces anything set in the
        // Inspector: 11 unit slots, 16 buttons and 5 new marks.
        nImgNum = new int[11];
        nModelNum = new int[11];
        nArrNum = new int[11];
        nGrade = new int[11];
        nLv = new int[11];
        strUnitName = new string[11];

        TownUnit = new GameObject[11];
        TownUnitInfo = new GameObject[11];
        pfDecoEffect = new GameObject[11];
        vUnitInfoPos = new Vector3[11];
        vUnitPos = new Vector3[11];
        qUnitRot = new Quaternion[11];

        AniDetails = new Animation[11];
        isCharAni = new bool[11];

        btn = new Button[16];

        objNewMark = new GameObject[5];

        // Six positions handed to the twinkle animation by SetTwinkle; it is given the array's
        // length as its count.
        vTwinkleFreeRewardPos = new Vector3[6] { new Vector3(30f, 20f, 0f), new Vector3(13.4f, 47.2f, 0), new Vector3(-16.4f, 44.8f, 0), new Vector3(-5, 12, 0), new Vector3(-5, 6, 0), new Vector3(12, 1, 0) };

        pfTownUnitInfo = Resources.Load("Prefebs/SnMenu/pfTownUnitInfo") as GameObject;

        GameObject TownUnitPos = GameObject.Find("TownUnitPos");

        // Reads the anchors "Unit0" to "Unit8" under the scene object "TownUnitPos"; indexes 9 and
        // 10 of vUnitPos and qUnitRot stay at their defaults.
        for (int i = 0; i < 9; i++)
        {
            vUnitPos[i] = TownUnitPos.transform.FindChild("Unit" + i).transform.position;
            qUnitRot[i] = TownUnitPos.transform.FindChild("Unit" + i).transform.rotation;
        }

        TownMenu = ScMainMenu.gMainMenu.TownMenu;
        TownMenuUI = TownMenu.transform.FindChild("TownMenu UI").gameObject;
        TownMenuCamera = TownMenu.transform.FindChild("TownMenu Camera").GetComponent<Camera>();

        imgExpGaege = TownMenuUI.transform.FindChild("img_ExpGaege").GetComponent<Image>();
        imgUserImage = TownMenuUI.transform.FindChild("img_BG4/img_User").GetComponent<Image>();
        txUserName = TownMenuUI.transform.FindChild("img_BG5/tx_UserName").GetComponent<Text>();
        txUserLv = TownMenuUI.transform.FindChild("img_BG5/tx_UserLv").GetComponent<Text>();

        // objNewMark index map used by SetNewMark: 0 unit, 1 mail, 2 quest, 3 free reward, 4
        // friend.
        objNewMark[0] = TownMenuUI.transform.FindChild("btn_UnitMenu/img_UnitNew").gameObject;
        objNewMark[1] = TownMenuUI.transform.FindChild("btn_Mail/img_MailNew").gameObject;
        objNewMark[2] = TownMenuUI.transform.FindChild("btn_NormalQuest/img_NormalQuestNew").gameObject;
        objNewMark[3] = TownMenuUI.transform.FindChild("btn_Free/img_FreeNew").gameObject;
        objNewMark[4] = TownMenuUI.transform.FindChild("btn_FriendMgr/img_FriendNew").gameObject;

        btn[0] = TownMenuUI.transform.FindChild("btn_UnitMenu").GetComponent<Button>();
        btn[1] = TownMenuUI.transform.FindChild("btn_Dictionary").GetComponent<Button>();
        btn[2] = TownMenuUI.transform.FindChild("btn_NormalQuest").GetComponent<Button>();
        btn[3] = TownMenuUI.transform.FindChild("btn_Shop").GetComponent<Button>();
        btn[4] = TownMenuUI.transform.FindChild("btn_SelectBattle").GetComponent<Button>();
        btn[5] = TownMenuUI.transform.FindChild("btn_FriendMgr").GetComponent<Button>();
        btn[6] = TownMenuUI.transform.FindChild("btn_Help").GetComponent<Button>();
        btn[7] = TownMenuUI.transform.FindChild("btn_Setting").GetComponent<Button>();
        btn[8] = TownMenuUI.transform.FindChild("btn_Mail").GetComponent<Button>();
        btn[9] = TownMenuUI.transform.FindChild("btn_Event").GetComponent<Button>();
        btn[10] = TownMenuUI.transform.FindChild("btn_Tutorial").GetComponent<Button>();
        btn[11] = TownMenuUI.transform.FindChild("btn_Recommend").GetComponent<Button>();
        btn[12] = TownMenuUI.transform.FindChild("btn_Coupon").GetComponent<Button>();
        btn[13] = TownMenuUI.transform.FindChild("btn_Free").GetComponent<Button>();
        btn[14] = TownMenuUI.transform.FindChild("btn_SpecialEvent").GetComponent<Button>();
        btn[15] = TownMenuUI.transform.FindChild("btn_Facebook").GetComponent<Button>();
        // Each lambda passes a literal rather than the loop-free constant, so any reordering of
        // the constants must be matched here and in the switch.
        btn[btn_UnitMenu].onClick.AddListener(() => EventTownMenuButton(0));
        btn[btn_Dictionary].onClick.AddListener(() => EventTownMenuButton(1));
        btn[btn_NormalQuest].onClick.AddListener(() => EventTownMenuButton(2));
        btn[btn_Shop].onClick.AddListener(() => EventTownMenuButton(3));
        btn[btn_SelectBattle].onClick.AddListener(() => EventTownMenuButton(4));
        btn[btn_FriendMgr].onClick.AddListener(() => EventTownMenuButton(5));
        btn[btn_Help].onClick.AddListener(() => EventTownMenuButton(6));
        btn[btn_Setting].onClick.AddListener(() => EventTownMenuButton(7));
        btn[btn_Mail].onClick.AddListener(() => EventTownMenuButton(8));
        btn[btn_Event].onClick.AddListener(() => EventTownMenuButton(9));
        btn[btn_Tutorial].onClick.AddListener(() => EventTownMenuButton(10));
        btn[btn_Recommend].onClick.AddListener(() => EventTownMenuButton(11));
        btn[btn_Coupon].onClick.AddListener(() => EventTownMenuButton(12));
        btn[btn_Free].onClick.AddListener(() => EventTownMenuButton(13));
        btn[btn_SpecialEvent].onClick.AddListener(() => EventTownMenuButton(14));
        btn[btn_Facebook].onClick.AddListener(() => EventTownMenuButton(15));


        img_TwinkleReward = btn[btn_Free].gameObject.transform.FindChild("img_Twinkle").GetComponent<Image>();
        objFreeReward = TownMenuUI.transform.FindChild("pfFreeReward").gameObject;
    }
    public IEnumerator SetBG()
    {
        // Starts the load in its own coroutine and then polls its result slot once per frame,
        // since the load does not report completion any other way here.
        StartCoroutine(ScLoadAsset.gAsset.UILoad((int)eL_UI_PREFAB.MainBgImg));

        while (ScLoadAsset.gAsset.pfUI[(int)eL_UI_PREFAB.MainBgImg] == null)
        {
            yield return null;
        }

        // Child index is value % 48 / 8 with integer division; for example 61 % 48 = 13 and 13 / 8
        // = 1 gives "IMG_BG1". A value that is not negative gives a result from 0 to 5.
        ScMainMenu.gMainMenu.imgBG.sprite = ScLoadAsset.gAsset.pfUI[(int)eL_UI_PREFAB.MainBgImg]
            .transform.FindChild("IMG_BG" + ScClientSaveData.gSaveData.nClientSaveData[2, 7] % 48 / 8)
            .GetComponent<Image>().sprite;
    }

    /// <summary>
    /// Packs the deployed units of the current tactics slot into the front of the parallel arrays
    /// and sets nUnitCount; SetUnitObj reads the result, so call this first.
    /// </summary>
    public void SetUnitImgNum()
    {
        int nStart = 0;
        nUnitCount = 0;
        nStart = GetTacticsStart();
        // The slot range comes from GetTacticsStart and GetTacticsEnd; for an unknown slot both
        // return -1 and the loop does not run, leaving nUnitCount at 0.
        for (int i = nStart; i < GetTacticsEnd(); i++)
        {
            // The team order is read at the index relative to the slot start; 99 skips the entry,
            // and the +1 <= 9 test keeps only orders up to 8. For example, slot 1 and i = 13 read
            // order index 2.
            if (ScUserData.gUserData.nDeployTeamOrder[ScClientSaveData.gSaveData.nClientSaveData[2, 0], i - GetTacticsStart()] != 99 && ScUserData.gUserData.nDeployTeamOrder[ScClientSaveData.gSaveData.nClientSaveData[2, 0], i - GetTacticsStart()] + 1 <= 9)
            {
                nImgNum[nUnitCount] = ScUserData.gUserData.nDeployImgNum[i];
                nModelNum[nUnitCount] = ScGData.gData.nModelNum[ScUserData.gUserData.nDeployArrNum[i]];
                nArrNum[nUnitCount] = ScUserData.gUserData.nDeployTeamOrder[ScClientSaveData.gSaveData.nClientSaveData[2, 0], i - GetTacticsStart()];
                nGrade[nUnitCount] = ScUserData.gUserData.nDeployGrade[i];
                nLv[nUnitCount] = ScUserData.gUserData.nDeployLv[i];
                strUnitName[nUnitCount] = ScGData.gData.strUnitName[ScUserData.gUserData.nDeployArrNum[i]];
                nUnitCount++;
            }
        }
    }
    /// <summary>
    /// Rebuilds the town scene from the packed arrays: it destroys the previous models and labels,
    /// spawns models for field positions 0 to 2 only, places a label above each, and refreshes the
    /// player banner and experience gauge.
    /// </summary>
    public void SetUnitObj()
    {
        int i;
        // Clears all 11 slots, including ones past nUnitCount from earlier calls, before new
        // objects are created.
        for (i = 0; i < 11; i++)
        {
            if (TownUnit[i] != null)
                Destroy(TownUnit[i]);
            if (TownUnitInfo != null)
                Destroy(TownUnitInfo[i]);
        }

        for (i = 0; i < nUnitCount; i++)
        {
            // Only field positions 0 to 2 get a model; other packed entries are skipped, but their
            // index i is still used, so TownUnit can have gaps.
            if (nArrNum[i] <= 2)
            {
                TownUnit[i] = Instantiate(ScLoadAsset.gAsset.pfChar[nImgNum[i]], vUnitPos[nArrNum[i]], qUnitRot[nArrNum[i]]) as GameObject;
                // Two image numbers receive extra effects: 21 attaches a new effect on the
                // right-hand bone and keeps it in pfDecoEffect so ProcTownMenu can hide it, and 31
                // rescales an effect already in the prefab.
                if (nImgNum[i] == 21)
                {
                    SetUnitEffect(TownUnit[i], "Prefebs/pfEffect/FX_Unit/FX_Unit_Morgana_Attack_001", "unit/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand", 1.35f, new Vector3(-0.13f, 0.4f, 0.09f));
                    pfDecoEffect[i] = TownUnit[i].transform.FindChild("unit/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand/effUnitEffect").gameObject;
                }
                if (nImgNum[i] == 31)
                {
                    GameObject kyaEffect = TownUnit[i].transform.FindChild("unit/Bone01/Dummy01/FX_Unit_Beradin_Attack_001").gameObject;
                    kyaEffect.AddComponent<ScParticleScaler>();
                    kyaEffect.GetComponent<ScParticleScaler>().fParticleScale = 1f;
                    StartCoroutine(kyaEffect.GetComponent<ScParticleScaler>().ReScale());
                }

                // Parenting under TownMenu makes the model show and hide with the town menu.
                TownUnit[i].transform.SetParent(ScMainMenu.gMainMenu.TownMenu.transform);
                TownUnit[i].transform.FindChild("unit/shadow").transform.localRotation = Quaternion.Euler(new Vector3(77.5f, 180f, 180f));
                TownUnit[i].transform.FindChild("unit/shadow").transform.localPosition = new Vector3(0f, 0f, -0.18f);
                TownUnit[i].transform.FindChild("unit/shadow").GetComponent<Renderer>().material.shader = Resources.Load("Shader/Shadow") as Shader;

                // Converts the model's world position to a screen point and moves the origin to
                // the screen centre to get a local UI position. For example, (800, 600) on a
                // 1280x720 screen gives (160, 240), with z fixed at -4000.
                vUnitInfoPos[i] = new Vector3(TownMenuCamera.WorldToScreenPoint(TownUnit[i].transform.position).x - Screen.width * 0.5f, TownMenuCamera.WorldToScreenPoint(TownUnit[i].transform.position).y - Screen.height * 0.5f, -4000);
                // Keeps the y value before the height offset so the offset alone can be measured
                // later.
                float y = vUnitInfoPos[i].y;
                // The label is raised by model type: 0→255, 1→300, 2→330, 3→360, 4→390, 5→410; any
                // other type gets no offset.
                if (ScGData.gData.nUnitModelType[nModelNum[i]] == 0)
                {
                    vUnitInfoPos[i] += new Vector3(0f, 255f, 0f);
                }
                if (ScGData.gData.nUnitModelType[nModelNum[i]] == 1)
                {
                    vUnitInfoPos[i] += new Vector3(0f, 300f, 0f);
                }
                if (ScGData.gData.nUnitModelType[nModelNum[i]] == 2)
                {
                    vUnitInfoPos[i] += new Vector3(0f, 330f, 0f);
                }
                if (ScGData.gData.nUnitModelType[nModelNum[i]] == 3)
                {
                    vUnitInfoPos[i] += new Vector3(0f, 360f, 0f);
                }
                if (ScGData.gData.nUnitModelType[nModelNum[i]] == 4)
                {
                    vUnitInfoPos[i] += new Vector3(0f, 390f, 0f);
                }
                if (ScGData.gData.nUnitModelType[nModelNum[i]] == 5)
                {
                    vUnitInfoPos[i] += new Vector3(0f, 410f, 0f);
                }

                TownUnitInfo[i] = (GameObject)Instantiate(pfTownUnitInfo);
                TownUnitInfo[i].transform.SetParent(ScMainMenu.gMainMenu.TownMenu.transform.FindChild("TownMenu UI"));
                TownUnitInfo[i].transform.localScale = Vector3.one;
                TownUnitInfo[i].transform.localPosition = vUnitInfoPos[i];
                TownUnitInfo[i].name = "char" + i + "Info";

                // Turns on the star child named by the grade, for example grade 3 enables
                // "List_Star/Star3".
                TownUnitInfo[i].transform.FindChild("List_Star/Star" + nGrade[i]).gameObject.SetActive(true);
                TownUnitInfo[i].transform.FindChild("tx_Name").GetComponent<Text>().text =
                    "<color=#f9ac00>" + ScLoadLanguage.gLoadLanguage.getString("tx_List_Lv2") + " " + nLv[i] + "</color> " + strUnitName[i];

                // Since only positions 0 to 2 reach here, % 11 equals the position. Position 0 is
                // scaled by 1.5; positions 1 and 2 are scaled by 1.35 and their label is lowered
                // by a tenth of its height offset, for example 330 * 0.1 = 33 units.
                if (nArrNum[i] % 11 == 0)
                {
                    TownUnit[i].transform.localScale = TownUnit[i].transform.localScale * 1.5f;
                }
                if (nArrNum[i] % 11 == 1)
                {
                    TownUnitInfo[i].transform.localPosition -= new Vector3(0f, (vUnitInfoPos[i].y - y) * 0.1f, 0f);
                    TownUnit[i].transform.localScale = TownUnit[i].transform.localScale * 1.35f;
                }
                if (nArrNum[i] % 11 == 2)
                {
                    TownUnitInfo[i].transform.localPosition -= new Vector3(0f, (vUnitInfoPos[i].y - y) * 0.1f, 0f);
                    TownUnit[i].transform.localScale = TownUnit[i].transform.localScale * 1.35f;
                }

                // The name "char" + i is what ProcTownMenu reads back: the first character "c"
                // marks a unit, and the character at index 4 gives i.
                TownUnit[i].name = "char" + i;
                AniDetails[i] = TownUnit[i].transform.FindChild("unit").GetComponent<Animation>();
            }
        }

        imgUserImage.sprite = ScGData.gData.sp_UI["UnitFaceS" + ScGData.gData.GetImgNum(ScUserData.gUserData.nLeaderID)];
        txUserName.text = ScUserData.gUserData.strUserName.ToString();
        txUserLv.text = "Lv. " + ScUserData.gUserData.nUserLv;
        if (ScUserData.gUserData.nUserLv == 1)
        {
            // At level 1 the fill is the plain ratio of experience to the first threshold.
            imgExpGaege.fillAmount = (float)ScUserData.gUserData.nUserExp / ScGData.gData.nMaxUserExp[ScUserData.gUserData.nUserLv - 1];
        }
        else
        {
            // Above level 1 the fill is measured between the previous and current thresholds; for
            // example, thresholds 100 and 250 with 175 experience give (175 - 100) / 150 = 0.5.
            float now = (float)ScGData.gData.nMaxUserExp[ScUserData.gUserData.nUserLv - 1];
            float before = (float)ScGData.gData.nMaxUserExp[ScUserData.gUserData.nUserLv - 2];
            imgExpGaege.fillAmount = (ScUserData.gUserData.nUserExp - before) / (now - before);
        }
    }
    /// <summary>
    /// Spawns the effect prefab at the unit, attaches it to the named child path, names it
    /// "effUnitEffect" so it can be found by that path, and sets its local offset last, after
    /// parenting, so the offset is relative to the target bone.
    /// </summary>
    public void SetUnitEffect(GameObject objUnit, string strPrefeb, string strTarget, float fScale, Vector3 vPosition)
    {
        GameObject kyaEffect = (GameObject)Instantiate(Resources.Load(strPrefeb) as GameObject, objUnit.transform.position, Quaternion.identity);
        kyaEffect.transform.SetParent(objUnit.transform.FindChild(strTarget).transform);
        kyaEffect.name = "effUnitEffect";
        kyaEffect.AddComponent<ScParticleScaler>();
        kyaEffect.GetComponent<ScParticleScaler>().fParticleScale = fScale;
        StartCoroutine(kyaEffect.GetComponent<ScParticleScaler>().ReScale());
        kyaEffect.transform.localPosition = vPosition;
    }

    public void SetNewMark()
    {
        // Because the loop breaks at the first new unit, this counter is only ever 0 or 1.
        int nCheckUnitNewMark = 0;
        for (int i = 0; i < ScUserData.gUserData.nNowAllUnitNum; i++)
        {
            if (ScUserData.gUserData.isUnitNew[i] == true)
            {
                nCheckUnitNewMark++;
                break;
            }
        }

        if (nCheckUnitNewMark > 0)
        {
            objNewMark[0].SetActive(true);
        }
        else
        {
            objNewMark[0].SetActive(false);
        }

        if (ScFriendMenu.gFriendMenu.nWaitingAcceptedNum > 0)
        {
            objNewMark[4].SetActive(true);
        }
        else
        {
            objNewMark[4].SetActive(false);
        }

        if (ScMailMenu.gMailMenu.nAllMailNum > 0)
        {
            objNewMark[1].SetActive(true);
        }
        else
        {
            objNewMark[1].SetActive(false);
        }

        // The quest mark stays on while either count or either stored flag is set; counts above
        // zero set the flags, and this method never clears them, so once set the mark remains on
        // across calls.
        if (ScQuest.gQuest.nQuestNormalAchieveNum > 0 || ScGData.gData.isNormalQuestAchieve || ScQuest.gQuest.nQuestPeriodAchieveNum > 0 || ScGData.gData.isPeriodQuestAchieve)
        {
            if (ScQuest.gQuest.nQuestNormalAchieveNum > 0 && !ScGData.gData.isNormalQuestAchieve)
            {
                ScGData.gData.isNormalQuestAchieve = true;
            }

            if(ScQuest.gQuest.nQuestPeriodAchieveNum > 0 && !ScGData.gData.isPeriodQuestAchieve)
            {
                ScGData.gData.isPeriodQuestAchieve = true;
            }

            objNewMark[2].SetActive(true);
        }
        else
        {
            objNewMark[2].SetActive(false);
        }

        // The free mark and reward object are hidden only when all five ad and free-pick timers
        // are running; if any one is off, both are shown.
        if (ScShopMenu.gShopMenu.isAdTimerOn[0] && ScShopMenu.gShopMenu.isAdTimerOn[1] && ScShopMenu.gShopMenu.isAdTimerOn[2] && ScShopMenu.gShopMenu.isFreePickTimerOn[0] && ScShopMenu.gShopMenu.isFreePickTimerOn[1])
        {
            objNewMark[3].SetActive(false);
            objFreeReward.SetActive(false);
        }
        else
        {
            objNewMark[3].SetActive(true);
            objFreeReward.SetActive(true);
        }
    }

    public void SetSpecialEventBtn()
    {
        // The string "0" acts as the "no event" value; any other string, including an empty one,
        // shows the button.
        if (ScGData.gData.strSpecialEventURL == "0")
        {
            btn[btn_SpecialEvent].gameObject.SetActive(false);
        }
        else
        {
            btn[btn_SpecialEvent].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Handles taps on unit models each frame, but only while the top of MenuDepth is 0; a tapped
    /// idle unit plays its Win clip (or Att when there is no Win clip), then PlayIdle returns it to
    /// idle.
    /// </summary>
    public void ProcTownMenu()
    {
        if (ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1] == 0)
        {
            if (Input.GetMouseButtonUp(0))
            {
                RaycastHit hit;
                Ray ray = TownMenuCamera.ScreenPointToRay(Input.mousePosition);
                // The ray reaches 200 units, and only colliders whose name starts with "c" count
                // as units.
                if (Physics.Raycast(ray, out hit, 200) && hit.collider.name.Substring(0, 1) == "c")
                {
                    // Reads a single digit at index 4, so "char3" gives 3; only indexes 0 to 9 can
                    // be picked this way.
                    nSelectCharNum = int.Parse(hit.collider.name.Substring(4, 1));

                    // A unit still playing its last action clip ignores the tap; once that clip
                    // has ended, the flag is cleared and the tap goes on.
                    if (isCharAni[nSelectCharNum] == true)
                    {
                        if (AniDetails[nSelectCharNum].IsPlaying(strNowAni) == false)
                        {
                            isCharAni[nSelectCharNum] = false;
                        }
                        else
                        {
                            return;
                        }
                    }

                    // The tap also does nothing unless the idle clip "Unit<model>Idle" is playing,
                    // which stops a crossfade from being interrupted.
                    if (AniDetails[nSelectCharNum].IsPlaying("Unit" + nModelNum[nSelectCharNum] + "Idle") == false)
                    {
                        return;
                    }

                    isCharAni[nSelectCharNum] = true;

                    // Only units given an effect by SetUnitEffect have this set; the effect is
                    // hidden and the unit menu's EffectCheck is given the animation and model to
                    // handle it from there.
                    if (pfDecoEffect[nSelectCharNum])
                    {
                        pfDecoEffect[nSelectCharNum].SetActive(false);
                        StartCoroutine(ScUnitMenu.gUnitMenu.EffectCheck(AniDetails[nSelectCharNum], nModelNum[nSelectCharNum], pfDecoEffect[nSelectCharNum]));
                    }

                    if (AniDetails[nSelectCharNum].GetClip("Unit" + nModelNum[nSelectCharNum] + "Win") != null)
                    {
                        strNowAni = "Unit" + nModelNum[nSelectCharNum] + "Win";
                        AniDetails[nSelectCharNum].CrossFade(strNowAni);
                    }
                    else
                    {
                        strNowAni = "Unit" + nModelNum[nSelectCharNum] + "Att";
                        AniDetails[nSelectCharNum].CrossFade(strNowAni);
                    }
                    StartCoroutine(PlayIdle(nSelectCharNum, strNowAni));
                }
            }
        }
    }
    /// <summary>
    /// Waits one frame at a time until the given clip stops, then plays the model's idle clip;
    /// isCharAni is left for the next tap in ProcTownMenu to clear.
    /// </summary>
    public IEnumerator PlayIdle(int nTemp, string strTemp)
    {
        while (AniDetails[nTemp].IsPlaying(strTemp) == true)
        {
            yield return null;
        }
        AniDetails[nTemp].Play("Unit" + nModelNum[nTemp] + "Idle");
    }

    /// <summary>
    /// Waits until the loading UI is hidden, then plays the action clip on packed unit 0 only,
    /// using the same Win-or-Att choice as a tap.
    /// </summary>
    public IEnumerator PlayTownUnitAni()
    {

        while (ScGameLoading.gGameLoading.objLoadingUI.activeInHierarchy == true)
        {
            yield return null;
        }

        {

            int i = 0;
            if (AniDetails[i].GetClip("Unit" + nModelNum[i] + "Win") != null)
            {
                strNowAni = "Unit" + nModelNum[i] + "Win";
                AniDetails[i].CrossFade(strNowAni);
            }
            else
            {
                strNowAni = "Unit" + nModelNum[i] + "Att";
                AniDetails[i].CrossFade(strNowAni);
            }
            StartCoroutine(PlayIdle(i, strNowAni));
        }
    }

    public void SetTwinkle()
    {
        // Runs the twinkle over the free-reward button image along the six stored positions.
        StartCoroutine(ScAnimation.gAnimation.AnimationTwinkle(img_TwinkleReward, vTwinkleFreeRewardPos, vTwinkleFreeRewardPos.Length));
    }

    /// <summary>
    /// Maps tactics slot 0, 1 or 2 to the start of its 11-entry block (0, 11, 22) in the deploy
    /// arrays; other values return -1.
    /// </summary>
    public int GetTacticsStart()
    {
        if (ScClientSaveData.gSaveData.nClientSaveData[2, 0] == 0)
        {
            return 0;
        }
        else if (ScClientSaveData.gSaveData.nClientSaveData[2, 0] == 1)
        {
            return 11;
        }
        else if (ScClientSaveData.gSaveData.nClientSaveData[2, 0] == 2)
        {
            return 22;
        }

        return -1;
    }
    /// <summary>
    /// Exclusive end of the same block (11, 22, 33); with GetTacticsStart an unknown slot gives the
    /// empty range -1 to -1.
    /// </summary>
    public int GetTacticsEnd()
    {
        if (ScClientSaveData.gSaveData.nClientSaveData[2, 0] == 0)
        {
            return 11;
        }
        else if (ScClientSaveData.gSaveData.nClientSaveData[2, 0] == 1)
        {
            return 22;
        }
        else if (ScClientSaveData.gSaveData.nClientSaveData[2, 0] == 2)
        {
            return 33;
        }

        return -1;
    }

    /// <summary>
    /// Runs the action for the town button at index n; the indexes match the btn_ constants.
    /// </summary>
    public void EventTownMenuButton(int n)
    {
        // Quest, shop and friend buttons skip the click sound here; the friend button therefore
        // makes no sound at all when it is blocked by a connection in progress.
        if (n != 5 && n != 2 && n != 3)
        {
            ScSound.guSound.PlayButtonSound();
        }

        switch (n)
        {
            case 0: //UnitMenu
                // Moves the tutorial on only when tutorial state 2 is at step 3, before the unit
                // menu opens.
                if (ScUserData.gUserData.nTutorial == 2 && ScTutorial.gTutorial.GetTutorialStep() == 3)
                {
                    ScTutorial.gTutorial.NextTutorialStep();
                }
                ScUnitMenu.gUnitMenu.nTacticsNum = ScClientSaveData.gSaveData.nClientSaveData[2, 0];
                // Menu opening pattern: push the new depth onto MenuDepth, then show the menu and
                // top bar for whatever is now on top of the stack.
                ScGData.gData.MenuDepth.Add((int)eDepth.UnitMenu);
                ScMainMenu.gMainMenu.SetMenuActive(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);
                ScTopMenu.gTopMenu.SetTopMenu(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);

                break;
            case 1: //Dictionary
                // Pushes the raw depth 18 instead of an enum value.
                ScGData.gData.MenuDepth.Add(18);
                ScMainMenu.gMainMenu.SetMenuActive(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);
                ScTopMenu.gTopMenu.SetTopMenu(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);
                break;
            case 3: //Shop
                // The shop is set to its Shard tab before the menu is pushed and shown.
                ScShopMenu.gShopMenu.EventShopMenuButton((int)eShopMenuType.Shard);
                ScGData.gData.MenuDepth.Add((int)eDepth.ShopMenu);
                ScMainMenu.gMainMenu.SetMenuActive(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);
                ScTopMenu.gTopMenu.SetTopMenu(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);
                break;
            case 4: //SelectBattle
                // Opens a popup and turns on the ad banner without pushing a menu depth.
                if (ScUserData.gUserData.nTutorial == 0)
                {
                    ScTutorial.gTutorial.NextTutorialStep();
                }
                ScPopUpMenu.gPopUpMenu.SetPopUpUI(ScPopUpMenu.gPopUpMenu.BattleSelectPopUp2);
                ScAdMob.gAdMob.SetBannerViewActive(true);
                break;
            case 2: //NormalQuest
                // Loads quest data through a coroutine instead of pushing a menu depth directly.
                StartCoroutine(ScQuest.gQuest.SetNetQuestData((int)ENUM_SCENE_STEP.STEP_MAIN_QUEST, 0, true));
                break;
            case 5: // FriendMgr
                // While a network call is in progress the tap is ignored entirely.
                if (ScNetMgr.guNetMgr.GetIsNowConnecting() == false)
                {
                    ScFriendMenu.gFriendMenu.EventFriendMenu(0);
                    ScGData.gData.MenuDepth.Add((int)eDepth.FriendMenu);
                    ScMainMenu.gMainMenu.SetMenuActive(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);
                    ScTopMenu.gTopMenu.SetTopMenu(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);
                }
                break;
            case 6: //Help
                ScWebView.gScWebview.StartWebView(ScPopUpMenu.gPopUpMenu.transform.FindChild("PopUpMenu UI"), ScGData.gData.strHelpURL, false, string.Empty, string.Empty);
                break;
            case 7: //Option
                ScPopUpMenu.gPopUpMenu.SetOptionPopUp();
                break;
            case 8: //Mail
                // The mail coroutine starts and the mail menu is shown at once, without waiting
                // for the coroutine to finish.
                StartCoroutine(ScMailMenu.gMailMenu.SetMail());
                ScGData.gData.MenuDepth.Add((int)eDepth.MailMenu);
                ScMainMenu.gMainMenu.SetMenuActive(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);
                ScTopMenu.gTopMenu.SetTopMenu(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);
                break;
            case 9: //EventPopUp
                StartCoroutine(ScPopUpMenu.gPopUpMenu.SetEventBannerPopUp());
                break;
            case 10: //Tutorial
                ScPopUpMenu.gPopUpMenu.SetTutorialPopUp();
                break;
            case 11: //Recommend
                // Sends an "="-separated record of the save value, three zeros, user seq, user id
                // and a trailing 0 with call code 10300, then starts the sender by name and opens
                // the recommend popup without waiting.
                ScNetMgr.guNetMgr.SetNetCallData(ScClientSaveData.gSaveData.nClientSaveData[2, 13] + "=0=0=0=" + ScGData.gData.strUserSeq + "=" + ScGData.gData.strUserID + "=0=", true, 10300);
                ScNetMgr.guNetMgr.StartCoroutine("NetSendData");
                StartCoroutine(ScPopUpMenu.gPopUpMenu.SetRecommendPopUp());
                break;
            case 12: //Coupon
                ScPopUpMenu.gPopUpMenu.SetCouponPopUp();
                break;
            case 13: //FreeMenu
                // Same as the shop button but opens the Free tab.
                ScShopMenu.gShopMenu.EventShopMenuButton((int)eShopMenuType.Free);
                ScGData.gData.MenuDepth.Add((int)eDepth.ShopMenu);
                ScMainMenu.gMainMenu.SetMenuActive(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);
                ScTopMenu.gTopMenu.SetTopMenu(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);
                break;
            case 14: //SpecialEvent
                // Opens the special-event page titled "EVENT" with the user seq added as a query
                // parameter.
                ScWebView.gScWebview.StartWebView(ScPopUpMenu.gPopUpMenu.transform.FindChild("PopUpMenu UI"), ScGData.gData.strSpecialEventURL, true, "EVENT", "?user=" + ScGData.gData.strUserSeq);
                break;
            case 15: //Facebook
                // A feed value below 1 shows popup 31; otherwise the official site URL is opened.
                if (ScUserData.gUserData.nFacebookFeed < 1)
                {
                    ScPopUpMenu.gPopUpMenu.SetEmptyBtnPopUp(31);
                }
                else
                {
                    Application.OpenURL(ScGData.gData.strOfficialSiteURL);
                }
                break;
        }
    }
}

/*
 * Runs the unit menu. It has a tactics board of deployment slots for three team layouts,
 * drag-and-drop of board cards and unit-list cards, a save sequence that sends layouts to the
 * server, and a unit-details screen with stats, equipment, skills and a rotatable character model.
 * Start and StartUnitDetailsMenu cache UI objects by hierarchy path, create the block markers,
 * load sprites and wire buttons by index into the two Event*Button methods. ProcUnitMenu polls the
 * mouse in three phases: press, hold and release. The press handler records shared drag state
 * (nWhatClick, hit1, objStartHitCard, strStartClickSeq, vStartClickPos, isHitSuccess), and the
 * hold and release handlers read it. Board slots keep their state in their own names, "NNseq" plus
 * a ten-digit unit sequence, where all zeros means empty. SetTacticsArrSeq snapshots those names
 * into strTacticsArrSeq, which the save sequence in ProcUnitMenuNetMgr serialises.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class ScUnitMenu : MonoBehaviour
{
    /// <summary>
    /// Which drag the press started: 0 none, 2 a tactics-board slot (ArrUnitDownSub), 3 the details
    /// model (DetailsDownSub). The hold and release handlers dispatch only on 2 and 3.
    /// HaveUnitDownSub stores DragKind.unitListCard here instead.
    /// </summary>
    public int nWhatClick;
    /// <summary>
    /// Step of the save sequence in ProcUnitMenuNetMgr. 0 means idle, and any other value makes
    /// each call advance or wait on one step.
    /// </summary>
    public int nNetCallState;
    /// <summary>
    /// Number of occupied slots among the first nine, recounted by ProcTacticsArrActive.
    /// </summary>
    public int nTacticsUnitCnt;
    /// <summary>
    /// Image number of the unit shown in details. Animation clip names are built from it as
    /// "Unit{n}Idle", "Unit{n}Win", "Unit{n}Att" and "Unit{n}Att2".
    /// </summary>
    public int nDetailsImgNum;
    /// <summary>
    /// Active team layout, 0 to 2. It is the first index of nTeamOrder, nTacticsX/Z and
    /// strTacticsArrSeq for every board edit.
    /// </summary>
    public int nTacticsNum;
    /// <summary>
    /// True while a tap-triggered model animation runs; strNowAni holds its clip name. DetailsUpSub
    /// clears it once that clip stops playing.
    /// </summary>
    public bool isCharAni;
    public string strNowAni;
    /// <summary>
    /// Cycles 0, 1, 2 to pick Win, Att, then Att2 on successive taps of the model. It resets to 0
    /// after the third tap and whenever a new unit is shown.
    /// </summary>
    public int nClickAniCount;

    /// <summary>
    /// Set once the pointer counts as dragging, so the release is not treated as a tap. On the
    /// board this means moving past 5 px, and on the model past 15 px. On a list card it means
    /// holding still past fClickDelay.
    /// </summary>
    public bool isHitSuccess;
    /// <summary>
    /// Time.time after which a held list card may start dragging. Each press pushes it 99999 s
    /// ahead, and HaveUnitDownSub shortens it only for units not yet on the board.
    /// </summary>
    public float fClickDelay;
    /// <summary>
    /// Marks unsaved board edits. Save step 1 uses it to decide whether to send the layout to the
    /// server, and SetUnitDetailsMenu saves right away when it is set.
    /// </summary>
    public bool isTacticsSetting;
    public GameObject UnitMenuUI;
    public GameObject UnitMenuDetailUI;
    public GameObject UnitDetailsInfo;
    public GameObject UnitDetailsTable;
    public GameObject objTacticsBoard;
    public GameObject pfUnitListCard;
    public GameObject objDragTacticsCard;
    public GameObject objStartHitCard;
    public GameObject objUnitInfoChar;
    public GameObject pfDecoEffect;
    public GameObject[] Equip;
    public GameObject[] EquipInfo;
    public GameObject[] Skill;
    public GameObject[] SkillInfo;
    public GameObject Speciality;
    public GameObject SpecialityInfo;
    public GameObject UnitDetailsInfo2;
    public GameObject UnitDetailsInfo3;
    public GameObject objTypeTag;
    public GameObject[] objTag;
    public GameObject[] objStar;
    public GameObject objBtnMoreInfo;
    public GameObject objBtnCloseInfo;
    public GameObject objItemNew;
    /// <summary>
    /// Indices into btn. The detail-menu listeners pass these same numbers, so
    /// EventUnitDetailMenuButton's case values equal the slots. The board-menu listeners pass their
    /// own ids instead (0-2, 4, 5), not these constants.
    /// </summary>
    private const int btn_Tactics1 = 0;
    private const int btn_Tactics2 = 1;
    private const int btn_Tactics3 = 2;
    private const int btn_Tactics1_Select = 3;
    private const int btn_Tactics2_Select = 4;
    private const int btn_Tactics3_Select = 5;
    private const int btn_UnitNumAdd = 6;
    private const int btn_MapSelect = 15;
    private const int btn_Evolution = 7;
    private const int btn_Awakening = 8;
    private const int btn_Powerup = 9;
    private const int btn_Fusion = 10;
    private const int btn_Sell = 11;
    private const int btn_MoreInfo = 12;
    private const int btn_CloseInfo = 13;
    private const int btn_Equip = 14;
    private const int btn_Item1 = 16;
    private const int btn_Item2 = 17;
    private const int btn_Item3 = 18;
    private const int btn_Speciality = 19;
    private const int btn_ActiveSkill = 20;
    private const int btn_PassiveSkill = 21;
    /// <summary>
    /// 22 slots, filled partly in Start and partly in StartUnitDetailsMenu. Slot 15 is the map
    /// button.
    /// </summary>
    public Button[] btn;
    public GameObject[] btnTacticsSelect;
    public GameObject[] objTacticsArr;
    public Image[] img_TacticsArr_Outline;
    public Image[] img_TacticsArr_Face;
    public Sprite[] sp_OutLine_Tactics;
    public Sprite[] sp_CardType;
    public Sprite[] sp_Number;
    public Text txUnitNowNum;
    public Text txSpecialityInfo, txSpecialityName;
    public Text[] txSkillInfo, txSkillName, txSkillCoolTime;
    public Animation AniDetails;
    public Canvas CanvasUnitMenu;
    public Camera UnitMenuCamera;
    public Camera UnitDetailsCamera;
    public RaycastHit2D hit1;
    public RaycastHit2D hit2;
    /// <summary>
    /// Indexed like the user-data unit arrays. True when that unit occupies a board slot in the
    /// current layout, which blocks it from being dragged in again from the list.
    /// </summary>
    public bool[] isArrUsing;
    public string strStartClickSeq;
    /// <summary>
    /// [layout, slot] ten-character unit sequence each slot held at the last snapshot, with
    /// "0000000000" for empty. Only slots 0-8 are written by SetTacticsArrSeq.
    /// </summary>
    public string[,] strTacticsArrSeq;
    /// <summary>
    /// Pointer x of the previous frame while rotating the model. The change from it sets the
    /// rotation speed.
    /// </summary>
    public float fDetailsUnitStartX;
    public Vector3 vStartClickPos;
    /// <summary>
    /// Position and rotation of the Unit0 placeholder, captured once in Start. Each newly spawned
    /// details model is placed with them.
    /// </summary>
    public Vector3 vUnitInfoPos;
    /// <summary>
    /// Four vertical anchor positions, 57 units apart. SetUnitDetailsMenu packs the visible team
    /// tags into them from the top.
    /// </summary>
    public Vector3[] vTag;
    public Quaternion qUnitInfoRot;    

    public GameObject UnitPowerUpMenuUI;
    public GameObject objBaseCard;
    public GameObject objMapButtuon;
    public GameObject objMapSelectUI;
    /// <summary>
    /// Thirty block markers on the board. They are shown only for layout 2, at positions from the
    /// map's block table.
    /// </summary>
    public GameObject[] objBloackArr;
    GameObject _pfBlock;
    /// <summary>
    /// Instance set in Start so other scripts, and this class itself, can reach the menu
    /// statically.
    /// </summary>
    public static ScUnitMenu gUnitMenu;

    /// <summary>
    /// Allocates the arrays with fixed sizes, replacing any inspector values, then finds every
    /// board object, builds the block pool and loads sprites. It must finish before the other
    /// methods run, because they index these arrays and objects directly.
    /// </summary>
    void Start()
    {
        gUnitMenu = this;
        
        btn = new Button[22];
        
        btnTacticsSelect = new GameObject[3];
        Equip = new GameObject[3];
        EquipInfo = new GameObject[3];        
        // One entry per POSCOUNT board slot, though only slots 0-8 are ever shown or used by the
        // board methods.
        objTacticsArr = new GameObject[ScGData.POSCOUNT];
        img_TacticsArr_Outline = new Image[ScGData.POSCOUNT];
        img_TacticsArr_Face = new Image[ScGData.POSCOUNT];
        isArrUsing = new bool[200];
        strTacticsArrSeq = new string[3, ScGData.POSCOUNT];
        sp_OutLine_Tactics = new Sprite[ScGData.POSCOUNT];
        sp_CardType = new Sprite[11];
        sp_Number = new Sprite[10];
        objStar = new GameObject[6];
        Skill = new GameObject[2];
        SkillInfo = new GameObject[2];
        txSkillInfo = new Text[2];
        txSkillName = new Text[2];
        txSkillCoolTime = new Text[2];

        // GameObject.Find needs the exact full path. A renamed or inactive object makes it return
        // null, and the chained GetComponent or transform access then throws.
        UnitMenuUI = GameObject.Find("Canvas Mgr/UnitMenu/UnitMenu UI");
        UnitMenuCamera = GameObject.Find("Canvas Mgr/UnitMenu/UnitMenu Camera").GetComponent<Camera>();
        vUnitInfoPos = GameObject.Find("Canvas Mgr/UnitMenuDetails/UnitMenuDetails UnitPos/Unit0").transform.localPosition;
        qUnitInfoRot = GameObject.Find("Canvas Mgr/UnitMenuDetails/UnitMenuDetails UnitPos/Unit0").transform.localRotation;
        UnitDetailsTable = GameObject.Find("Canvas Mgr/UnitMenuDetails/UnitTable");

        objTacticsBoard = UnitMenuUI.transform.FindChild("UnitTacticsBoard").gameObject;
        btnTacticsSelect[0] = UnitMenuUI.transform.FindChild("btn_Tactics1_Select").gameObject;
        btnTacticsSelect[1] = UnitMenuUI.transform.FindChild("btn_Tactics2_Select").gameObject;
        btnTacticsSelect[2] = UnitMenuUI.transform.FindChild("btn_Tactics3_Select").gameObject;
        objDragTacticsCard = UnitMenuUI.transform.FindChild("DragTacticsCard").gameObject;

        txUnitNowNum = UnitMenuUI.transform.FindChild("tx_HaveAllUnitNowNum").GetComponent<Text>();
        CanvasUnitMenu = UnitMenuUI.GetComponent<Canvas>();

        pfUnitListCard = Resources.Load("Prefebs/SnMenu/pfUnitListCard") as GameObject;        
                
        objMapButtuon = UnitMenuUI.transform.FindChild("btn_Map").gameObject;

        // Restores the last selected layout from save slot [2,0], which EventUnitMenuButton writes
        // on each layout switch.
        nTacticsNum = ScClientSaveData.gSaveData.nClientSaveData[2, 0];

        string strTacticsArrPath;
        // Slot i starts under "img_Space{i%9}{i/9}/u{i}". For example, slot 4 is "img_Space40/u4"
        // and slot 10 is "img_Space11/u10". SetTacticsArrObj later reparents slots to other
        // spaces.
        for (int i = 0; i < ScGData.POSCOUNT; i++)
        {
            int z_Num;
            int x_Num;
            z_Num = i % 9;
            x_Num = i / 9;
            strTacticsArrPath = "img_Space" + z_Num + x_Num + "/u" + i;
            objTacticsArr[i] = objTacticsBoard.transform.FindChild(strTacticsArrPath).gameObject;
            img_TacticsArr_Outline[i] = objTacticsArr[i].transform.FindChild("img_Outline").GetComponent<Image>();
            img_TacticsArr_Face[i] = objTacticsArr[i].transform.FindChild("img_Face").GetComponent<Image>();
        }

        _pfBlock = Resources.Load("Prefebs/SnMenu/pfBlock") as GameObject;

        objBloackArr = new GameObject[30];

        // Blocks are parented to the board at z = -1 with unit scale, then hidden until
        // SetTacticsArrBlockObj places them.
        for (int i = 0; i < 30; i++)
        {
            objBloackArr[i] = Instantiate(_pfBlock) as GameObject;

            objBloackArr[i].name = "block00000" + i;
            objBloackArr[i].transform.SetParent(objTacticsBoard.transform);
            objBloackArr[i].transform.localPosition = new Vector3(0, 0, -1f);
            objBloackArr[i].transform.localScale = Vector3.one;

            objBloackArr[i].SetActive(false);
        }

        // 9 < i + 1 holds for i >= 9, so every slot past the first nine is hidden.
        for (int i = 0; i < ScGData.POSCOUNT; i++)
        {
            if (9 < (i + 1))
            {
                objTacticsArr[i].SetActive(false);
            }
        }
              
        // Loads 9 outline sprites, one per visible slot, 4 of the 11 card-type sprites and the 10
        // digit sprites.
        for (int i = 0; i < 9; i++)
        {
            sp_OutLine_Tactics[i] = Resources.Load("Images/UnitInfoUI/Img_Outline_Tactics" + (i + 1), typeof(Sprite)) as Sprite;
        }
        for (int i = 0; i < 4; i++)
        {
            sp_CardType[i] = Resources.Load("Images/UnitInfoUI/Img_BG_CardType0_" + i, typeof(Sprite)) as Sprite;
        }
        for (int i = 0; i < 10; i++)
        {
            sp_Number[i] = Resources.Load("Images/NumberUI/Img_Num_" + i, typeof(Sprite)) as Sprite;
        }

        // The three tab buttons and the three select buttons share ids 0-2 in EventUnitMenuButton,
        // so both switch layouts. The add-unit button uses id 4 and the map button id 5.
        btn[0] = UnitMenuUI.transform.FindChild("btn_Tactics1").GetComponent<Button>();
        btn[1] = UnitMenuUI.transform.FindChild("btn_Tactics2").GetComponent<Button>();
        btn[2] = UnitMenuUI.transform.FindChild("btn_Tactics3").GetComponent<Button>();
        btn[3] = UnitMenuUI.transform.FindChild("btn_Tactics1_Select").GetComponent<Button>();
        btn[4] = UnitMenuUI.transform.FindChild("btn_Tactics2_Select").GetComponent<Button>();
        btn[5] = UnitMenuUI.transform.FindChild("btn_Tactics3_Select").GetComponent<Button>();
        btn[6] = UnitMenuUI.transform.FindChild("btn_UnitNumAdd").GetComponent<Button>();
        btn[btn_MapSelect] = objMapButtuon.GetComponent<Button>();

        btn[0].onClick.AddListener(() => { EventUnitMenuButton(0); });
        btn[1].onClick.AddListener(() => { EventUnitMenuButton(1); });
        btn[2].onClick.AddListener(() => { EventUnitMenuButton(2); });
        btn[3].onClick.AddListener(() => { EventUnitMenuButton(0); });
        btn[4].onClick.AddListener(() => { EventUnitMenuButton(1); });
        btn[5].onClick.AddListener(() => { EventUnitMenuButton(2); });
        btn[6].onClick.AddListener(() => { EventUnitMenuButton(4); });
        btn[btn_MapSelect].onClick.AddListener(() => { EventUnitMenuButton(5); });

        // Must come after btn is allocated, since it fills the remaining slots.
        StartUnitDetailsMenu();
    }

    /// <summary>
    /// Finds the details-screen objects and fills btn slots 7-14 and 16-21, each listener passing
    /// its own slot index. It also hides all six grade stars until a unit is shown.
    /// </summary>
    public void StartUnitDetailsMenu()
    {
        objTag = new GameObject[4];
        vTag = new Vector3[4];
        vTag[0] = new Vector3(2f, -198f, 0);
        vTag[1] = new Vector3(2f, -255f, 0);
        vTag[2] = new Vector3(2f, -312f, 0);
        vTag[3] = new Vector3(2f, -369f, 0);

        UnitMenuDetailUI = GameObject.Find("Canvas Mgr/UnitMenuDetails/UnitMenuDetails UI");
        UnitDetailsInfo = GameObject.Find("Canvas Mgr/UnitMenuDetails/UnitMenuDetails UI/UnitDetailsInfo");
        UnitDetailsCamera = GameObject.Find("Canvas Mgr/UnitMenuDetails/UnitMenuDetails Camera").GetComponent<Camera>();

        UnitDetailsInfo2 = UnitMenuDetailUI.transform.FindChild("UnitDetailsInfo2").gameObject;
        UnitDetailsInfo3 = UnitMenuDetailUI.transform.FindChild("UnitDetailsInfo3").gameObject;
        
        objTypeTag = UnitMenuDetailUI.transform.FindChild("UnitDetailsEmblem/img_TypeEmblem").gameObject;
        objTag[0] = UnitMenuDetailUI.transform.FindChild("UnitDetailsEmblem/img_Leader").gameObject;
        objTag[1] = UnitMenuDetailUI.transform.FindChild("UnitDetailsEmblem/img_Team1").gameObject;
        objTag[2] = UnitMenuDetailUI.transform.FindChild("UnitDetailsEmblem/img_Team2").gameObject;
        objTag[3] = UnitMenuDetailUI.transform.FindChild("UnitDetailsEmblem/img_Team3").gameObject;

        Equip[0] = UnitMenuDetailUI.transform.FindChild("UnitDetailsInfo/Item1/EquipItem").gameObject;
        Equip[1] = UnitMenuDetailUI.transform.FindChild("UnitDetailsInfo/Item2/EquipItem").gameObject;
        Equip[2] = UnitMenuDetailUI.transform.FindChild("UnitDetailsInfo/Item3/EquipItem").gameObject;
        EquipInfo[0] = UnitMenuDetailUI.transform.FindChild("UnitDetailsInfo/Item1Info").gameObject;
        EquipInfo[1] = UnitMenuDetailUI.transform.FindChild("UnitDetailsInfo/Item2Info").gameObject;
        EquipInfo[2] = UnitMenuDetailUI.transform.FindChild("UnitDetailsInfo/Item3Info").gameObject;

        Skill[0] = UnitMenuDetailUI.transform.FindChild("UnitDetailsInfo/ActiveSkill/btn_Skill").gameObject;
        Skill[1] = UnitMenuDetailUI.transform.FindChild("UnitDetailsInfo/PassiveSkill/btn_Skill").gameObject;

        SkillInfo[0] = UnitMenuDetailUI.transform.FindChild("UnitDetailsInfo/ActiveSkillInfo").gameObject;
        SkillInfo[1] = UnitMenuDetailUI.transform.FindChild("UnitDetailsInfo/PassiveSkillInfo").gameObject;

        Speciality = UnitMenuDetailUI.transform.FindChild("UnitDetailsInfo/Speciality/btn_Speciality").gameObject;
        SpecialityInfo = UnitMenuDetailUI.transform.FindChild("UnitDetailsInfo/SpecialityInfo").gameObject;

        txSpecialityInfo = SpecialityInfo.transform.FindChild("tx_Info").GetComponent<Text>();
        txSpecialityName = SpecialityInfo.transform.FindChild("tx_Name").GetComponent<Text>();

        txSkillInfo[0] = SkillInfo[0].transform.FindChild("tx_Info").GetComponent<Text>();
        txSkillInfo[1] = SkillInfo[1].transform.FindChild("tx_Info").GetComponent<Text>();
        txSkillName[0] = SkillInfo[0].transform.FindChild("tx_Name").GetComponent<Text>();
        txSkillName[1] = SkillInfo[1].transform.FindChild("tx_Name").GetComponent<Text>();
        txSkillCoolTime[0] = SkillInfo[0].transform.FindChild("tx_CoolTime").GetComponent<Text>();
        txSkillCoolTime[1] = SkillInfo[1].transform.FindChild("tx_CoolTime").GetComponent<Text>();

        for (int i = 0; i < 6; i++)
        {
            objStar[i] = UnitMenuDetailUI.transform.FindChild("UnitGrade/List_Star/Star" + i).gameObject;
            objStar[i].SetActive(false);
        }

        objBtnMoreInfo = UnitDetailsInfo.transform.FindChild("btn_MoreInfo").gameObject;
        objBtnCloseInfo = UnitMenuDetailUI.transform.FindChild("UnitDetailsInfo2/btn_CloseInfo").gameObject;

        // Marker on the equip button that SetNewMarkItemMgr shows when any item is flagged new.
        objItemNew = UnitDetailsInfo.transform.FindChild("btn_Equip/img_ItemNew").gameObject;

        btn[7] = UnitDetailsInfo.transform.FindChild("btn_Evolution").GetComponent<Button>();
        btn[8] = UnitDetailsInfo.transform.FindChild("btn_Awakening").GetComponent<Button>();
        btn[9] = UnitDetailsInfo.transform.FindChild("btn_Powerup").GetComponent<Button>();
        btn[btn_Fusion] = UnitDetailsInfo.transform.FindChild("btn_Fusion").GetComponent<Button>();
        btn[btn_Sell] = UnitDetailsInfo.transform.FindChild("btn_Sell").GetComponent<Button>();
        btn[btn_MoreInfo] = objBtnMoreInfo.GetComponent<Button>();
        btn[btn_CloseInfo] = objBtnCloseInfo.GetComponent<Button>();
        btn[btn_Equip] = UnitDetailsInfo.transform.FindChild("btn_Equip").GetComponent<Button>();
        btn[btn_Item1] = Equip[0].GetComponent<Button>();
        btn[btn_Item2] = Equip[1].GetComponent<Button>();
        btn[btn_Item3] = Equip[2].GetComponent<Button>();
        btn[btn_Speciality] = Speciality.GetComponent<Button>();
        btn[btn_ActiveSkill] = Skill[0].GetComponent<Button>();
        btn[btn_PassiveSkill] = Skill[1].GetComponent<Button>();

        btn[7].onClick.AddListener(() => { EventUnitDetailMenuButton(7); });
        btn[8].onClick.AddListener(() => { EventUnitDetailMenuButton(8); });
        btn[9].onClick.AddListener(() => { EventUnitDetailMenuButton(9); });
        btn[btn_Fusion].onClick.AddListener(() => { EventUnitDetailMenuButton(btn_Fusion); });
        btn[btn_Sell].onClick.AddListener(() => { EventUnitDetailMenuButton(btn_Sell); });
        btn[btn_MoreInfo].onClick.AddListener(() => { EventUnitDetailMenuButton(btn_MoreInfo); });
        btn[btn_CloseInfo].onClick.AddListener(() => { EventUnitDetailMenuButton(btn_CloseInfo); });
        btn[btn_Equip].onClick.AddListener(() => { EventUnitDetailMenuButton(btn_Equip); });
        btn[btn_Item1].onClick.AddListener(() => { EventUnitDetailMenuButton(btn_Item1); });
        btn[btn_Item2].onClick.AddListener(() => { EventUnitDetailMenuButton(btn_Item2); });
        btn[btn_Item3].onClick.AddListener(() => { EventUnitDetailMenuButton(btn_Item3); });
        btn[btn_Speciality].onClick.AddListener(() => { EventUnitDetailMenuButton(btn_Speciality); });
        btn[btn_ActiveSkill].onClick.AddListener(() => { EventUnitDetailMenuButton(btn_ActiveSkill); });
        btn[btn_PassiveSkill].onClick.AddListener(() => { EventUnitDetailMenuButton(btn_PassiveSkill); });
    }

    /// <summary>
    /// Only turns the tooltip on. Closing happens through DeactivateToolTip on the next mouse press
    /// or through EventEquipInfo.
    /// </summary>
    public void ActivateToolTip(GameObject obj)
    {
        if (!obj.activeInHierarchy)
        {
            obj.SetActive(true);
        }
    }

    /// <summary>
    /// Called on every mouse press by ProcMouseBtnDown. The button click that opens a tooltip fires
    /// on release, after that press, so the tooltip stays until the next press.
    /// </summary>
    public void DeactivateToolTip()
    {
        EquipInfo[0].SetActive(false);
        EquipInfo[1].SetActive(false);
        EquipInfo[2].SetActive(false);
        SpecialityInfo.SetActive(false);
        SkillInfo[0].SetActive(false);
        SkillInfo[1].SetActive(false);
    }

    /// <summary>
    /// Nothing runs while a popup is open. The mouse phases run even when the unit-menu UI is
    /// hidden, which keeps the details model rotatable. The save sequence advances only while the
    /// unit-menu UI is active.
    /// </summary>
    public void ProcUnitMenu()
    {

        if (ScPopUpMenu.gPopUpMenu.isPopUpOn)
        {
            return;
        }

        ProcMouseBtnDown();
        ProcMouseBtnDowning();
        ProcMouseBtnUp();

        if (!UnitMenuUI.activeInHierarchy)
        {
            return;
        }

        ProcUnitMenuNetMgr();
    }

    /// <summary>
    /// Disables the add-capacity button once nUnitMax is the last index of nMaxUnit. It then shows
    /// "owned/capacity"; for example, with nUnitMax 2 it shows nNowAllUnitNum + "/" + nMaxUnit[2].
    /// </summary>
    public void SetUnitCount()
    {
        if (ScUserData.gUserData.nUnitMax == ScGData.gData.nMaxUnit.Length - 1)
        {
            btn[6].interactable = false;
        }
        else
        {
            btn[6].interactable = true;
        }

        gUnitMenu.txUnitNowNum.text = ScUserData.gUserData.nNowAllUnitNum.ToString() + "/" + ScGData.gData.nMaxUnit[ScUserData.gUserData.nUnitMax].ToString();
    }

    /// <summary>
    /// Does nothing without a live, active model. When no clip is playing, it crossfades to the
    /// unit's idle clip, so the model falls back to idle after any tap animation ends.
    /// </summary>
    public void ProcUnitDetailsMenu()
    {        
        if (objUnitInfoChar == null)
        {
            return;
        }

        if (!objUnitInfoChar.activeInHierarchy)
        {
            return;
        }
        
        if (!AniDetails.isPlaying)
        {
            AniDetails.CrossFade("Unit" + nDetailsImgNum + "Idle");
        }
    }

    /// <summary>
    /// Start of a press. It resets drag state, hides tooltips, then tests a 2D hit on the board and
    /// a 3D hit on the details model. Both can fire on the same press, and the later one sets
    /// nWhatClick.
    /// </summary>
    public void ProcMouseBtnDown()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // During the tutorial (nTutorial < 3) a press counts only at the clickTacticsBoard
            // step and inside the screen-pixel box x 215–295, y 400–475 (Input.mousePosition,
            // origin bottom-left).
            if (ScUserData.gUserData.nTutorial < 3)
            {
                if (ScTutorial.gTutorial.GetTutorialStep() != (int)TutorialStep.clickTacticsBoard)
                {
                    return;
                }
                if (Input.mousePosition.x < 215f || Input.mousePosition.x > 295f || Input.mousePosition.y > 475f || Input.mousePosition.y < 400f)
                {
                    return;
                }
            }
            
            // A 2D raycast with zero direction tests only the point itself, returning the board
            // collider under the pointer in UnitMenuCamera's world.
            Vector2 rayPos = UnitMenuCamera.ScreenToWorldPoint(Input.mousePosition);
            Ray2D ray = new Ray2D(rayPos, Vector3.zero);

            hit1 = Physics2D.Raycast(ray.origin, ray.direction);

            RaycastHit rayhit;
            Ray rayRawUnit = UnitDetailsCamera.ScreenPointToRay(Input.mousePosition);
            
            DeactivateToolTip();

            // Clears the previous drag. The huge fClickDelay keeps list-card drags from starting
            // unless HaveUnitDownSub shortens it.
            nWhatClick = 0;
            fClickDelay = Time.time + 99999f;
            isHitSuccess = false;
            vStartClickPos = Vector3.zero;

            if (hit1.collider != null)
            {
                // Board slots are named "NNseq…", so characters 2-4 equal to "seq" identify a slot
                // rather than a space tile.
                if (hit1.collider.gameObject.name.Substring(2,3) == "seq")
                {
                    // Records the start card, then refreshes slot visibility so empty slots are
                    // transparent during the drag.
                    this.ArrUnitDownSub();
                    this.ProcTacticsArrActive();
                }
            }

            if (Physics.Raycast(rayRawUnit, out rayhit, 200f))
            {
                // Model colliders are recognised by a name starting with "c", hit within 200 units
                // of the details camera.
                if (rayhit.collider.gameObject.name.Substring(0, 1) == "c")
                {
                    this.DetailsDownSub();
                }
            }
        }
    }

    /// <summary>
    /// While the button is held, only the drag type chosen at press time moves. During the tutorial
    /// nothing moves, so tutorial presses on the board end as taps.
    /// </summary>
    public void ProcMouseBtnDowning()
    {
        if (Input.GetMouseButton(0))
        {
            if (ScUserData.gUserData.nTutorial < 3)
            {
                return;
            }

            if (nWhatClick == 2)
            {
                ArrUnitDowningSub();
            }
            else if (nWhatClick == 3)
            {
                DetailsDowningSub();
            }
        }
    }

    /// <summary>
    /// Applies the same tutorial box and step check as the press, then finishes the drag type
    /// chosen at press time.
    /// </summary>
    public void ProcMouseBtnUp()
    {
        if (Input.GetMouseButtonUp(0))
        {
            if (ScUserData.gUserData.nTutorial < 3)
            {
                if (ScTutorial.gTutorial.GetTutorialStep() != (int)TutorialStep.clickTacticsBoard)
                {
                    return;
                }
                if (Input.mousePosition.x < 215f || Input.mousePosition.x > 295f || Input.mousePosition.y > 475f || Input.mousePosition.y < 400f)
                {
                    return;
                }
            }
            if (nWhatClick == 2)
            {
                ArrUnitUpSub();
            }
            else if (nWhatClick == 3)
            {
                DetailsUpSub();
            }
        }
    }

    /// <summary>
    /// Reads the sequence part of each of the nine slot names (characters 5-14). All zeros makes
    /// face and outline fully transparent; any other value makes them opaque white and counts the
    /// slot.
    /// </summary>
    public void ProcTacticsArrActive()
    {
        int i;
        nTacticsUnitCnt = 0;

        for (i = 0; i < 9; i++)
        {
            if (objTacticsArr[i].name.Substring(5,10) == "0000000000")
            {
                img_TacticsArr_Face[i].color = new Color(1f, 1f, 1f, 0f);
                img_TacticsArr_Outline[i].color = new Color(1f, 1f, 1f, 0f);
            }
            else
            {
                nTacticsUnitCnt += 1;
                img_TacticsArr_Face[i].color = Color.white;
                img_TacticsArr_Outline[i].color = Color.white;
            }
        }
    }

    /// <summary>
    /// Counts owned units whose order in the given layout is 0–8, meaning placed on a visible slot;
    /// 99 and other values are not counted. For example, orders {0, 99, 3} give 2. The parameter
    /// hides the field of the same name.
    /// </summary>
    public int CheckTeamNumber(int nTacticsNum)
    {
        int nTN = 0;

        for (int i = 0; i < ScUserData.gUserData.nNowAllUnitNum; i++)
        {
            for (int j = 0; j < 9; j++)
            {
                if (ScUserData.gUserData.nTeamOrder[nTacticsNum, i] == j)
                {
                    nTN++;
                }
            }
        }

        return nTN;
    }

    /// <summary>
    /// Save sequence, one step per call. 1 writes the save file, rebuilds deploy order and sets the
    /// leader from the first deployed id, then goes to 2 if the board changed, otherwise to 4. 2
    /// waits for the network manager, then sends message 2201. 3 waits for that call to complete. 4
    /// refreshes town unit images and starts the team asset load. 5 waits for the load flag and
    /// places town units. 6 pops the menu stack and returns to 0.
    /// </summary>
    public void ProcUnitMenuNetMgr()
    {
        if (nNetCallState == 0)
        {
            return;
        }

        switch (nNetCallState)
        {
            case 1:
                ScClientSaveData.gSaveData.SetWrite();
                SetArrOrder();
                ScUserData.gUserData.SetArrUnit();
                ScUserData.gUserData.nLeaderID = (int)ScUserData.gUserData.nDeployId[0];
                if (isTacticsSetting)
                {
                    nNetCallState += 1;
                }
                else
                {
                    nNetCallState = 4;
                }
                break;
            case 2:
                if (ScNetMgr.guNetMgr.GetIsServerComplete())
                {
                    // Payload fields are joined by "=": save value [2,13], three zeros, user seq,
                    // user id, defence map, the position digits, then the slot sequences. The
                    // sequences already end with "=".
                    ScNetMgr.guNetMgr.SetNetCallData(ScClientSaveData.gSaveData.nClientSaveData[2, 13] + "=0=0=0=" +
                    ScGData.gData.strUserSeq + "=" + ScGData.gData.strUserID + "=" +
                    ScUserData.gUserData.nDefMap + "=" + GetAllArrUnitPos() + "=" +
                    GetAllArrUnitSeq(), true, 2201);
                    ScNetMgr.guNetMgr.StartCoroutine("NetSendData");
                    isTacticsSetting = false;
                    nNetCallState += 1;
                }
                break;
            case 3:
                if (ScNetMgr.guNetMgr.GetIsServerComplete())
                {
                    nNetCallState += 1;
                }
                break;
            case 4:
                ScTown.gTown.SetUnitImgNum();
                ScLoadAsset.gAsset.StartCoroutine("TeamCharacterAssetLoad");

                nNetCallState += 1;
                break;
            case 5:
                if (ScMainMenu.gMainMenu.isAssetLoad)
                {
                    ScTown.gTown.SetUnitObj();
                    ScMainMenu.gMainMenu.isAssetLoad = false;
                    nNetCallState += 1;
                }
                break;
            case 6:
                
                // MenuDepth works as a stack. Popping the unit-menu entry makes the previous menu
                // current, so at least two entries must be present here.
                ScGData.gData.MenuDepth.RemoveAt(ScGData.gData.MenuDepth.Count - 1);
                
                ScTopMenu.gTopMenu.SetTopMenu(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);
                ScMainMenu.gMainMenu.SetMenuActive(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);
                nNetCallState = 0;
                break;
                
        }
    }

    /// <summary>
    /// Redraws the board for nTacticsNum. It sets faces and names, places slots from the saved
    /// coordinates without resetting them, highlights the layout's select button, and shows blocks
    /// for the current defence map.
    /// </summary>
    public void SetTacticsArr()
    {
        SetTacticsArrImg(nTacticsNum);
        SetTacticsArrObj(nTacticsNum, false);
        SetTacticsButtonUI(nTacticsNum);

        SetTacticsArrBlockObj(nTacticsNum, ScUserData.gUserData.nDefMap);
    }    

    /// <summary>
    /// Rebuilds and snapshots each layout in turn. Afterwards the slot names, faces and deployImg
    /// entries reflect layout 2, not nTacticsNum.
    /// </summary>
    public void SetTacticsArrAll()
    {
        SetTacticsArrImg(0);
        SetTacticsArrSeq(0);

        SetTacticsArrImg(1);
        SetTacticsArrSeq(1);

        SetTacticsArrImg(2);
        SetTacticsArrSeq(2);
    }

    /// <summary>
    /// Shows only the chosen layout's select button. tacticsNum must be 0-2.
    /// </summary>
    public void SetTacticsButtonUI(int tacticsNum)
    {
        btnTacticsSelect[0].SetActive(false);
        btnTacticsSelect[1].SetActive(false);
        btnTacticsSelect[2].SetActive(false);
        btnTacticsSelect[tacticsNum].SetActive(true);
    }

    /// <summary>
    /// Copies the sequence part of the first nine slot names into the layout's row. It must run
    /// after any slot rename and before SetArrOrder or GetAllArrUnitSeq read the row.
    /// </summary>
    public void SetTacticsArrSeq(int tacticsNum)
    {
        for (int i = 0; i < 9; i++)
        {
            strTacticsArrSeq[tacticsNum, i] = objTacticsArr[i].name.Substring(5, 10);
        }
    }

    /// <summary>
    /// Renames all nine slots to empty, then, for each owned unit whose order in the layout is a
    /// slot number k, draws its face, sets the slot's outline and writes its sequence into slot k's
    /// name. Cleared slots keep their previous sprite and colour; ProcTacticsArrActive hides empty
    /// ones.
    /// </summary>
    public void SetTacticsArrImg(int tacticsNum)
    {
        int i;
        for (i = 0; i < 9; i++)
        {
            objTacticsArr[i].name = i.ToString("00") + "seq0000000000";
        }
        for (i = 0; i < ScUserData.gUserData.nNowAllUnitNum; i++)
        {
            for (int k = 0; k < 9; k++)
            {
                if (ScUserData.gUserData.nTeamOrder[tacticsNum, i] == k)
                {
                    // nDeployImgNum uses a stride of 11 per layout. For example, layout 1, slot 3
                    // writes index 14.
                    ScUserData.gUserData.nDeployImgNum[tacticsNum * 11 + k] = ScUserData.gUserData.nImgNum[i];

                    img_TacticsArr_Face[k].sprite = ScGData.gData.sp_UI["UnitFaceS" + ScUserData.gUserData.nImgNum[i]];
                    img_TacticsArr_Outline[k].sprite = sp_OutLine_Tactics[k];
                    img_TacticsArr_Face[k].color = Color.white;
                    // Readers take ten characters after "seq", so unit sequences must print as ten
                    // digits.
                    objTacticsArr[k].name = k.ToString("00") + "seq" + ScUserData.gUserData.nUnitSeq[i];
                }
            }
        }
    }

    /// <summary>
    /// Parents each of the nine slots under the space tile named by its X and Z digits; for
    /// example, X 3 and Z 1 give "img_Space31". With isReset, the map's default coordinates are
    /// first copied into the user's layout.
    /// </summary>
    public void SetTacticsArrObj(int tacticsNum, bool isReset)
    {
        string strPath = string.Empty;

        for (int i = 0; i < 9; i++)
        {
            if (isReset)
            {
                strPath = ScGData.gData.nUnitTacticsX[ScUserData.gUserData.nDefMap, i].ToString() + ScGData.gData.nUnitTacticsZ[ScUserData.gUserData.nDefMap, i].ToString();
                ScUserData.gUserData.nTacticsX[tacticsNum, i] = ScGData.gData.nUnitTacticsX[ScUserData.gUserData.nDefMap, i];
                ScUserData.gUserData.nTacticsZ[tacticsNum, i] = ScGData.gData.nUnitTacticsZ[ScUserData.gUserData.nDefMap, i];
            }
            else
            {
                strPath = ScUserData.gUserData.nTacticsX[tacticsNum, i].ToString() + ScUserData.gUserData.nTacticsZ[tacticsNum, i].ToString();
            }

            // "88" marks a slot with no position. That slot stays under its current parent and
            // keeps its local position.
            if (strPath == "88")
            {
                continue;
            }
            objTacticsArr[i].transform.SetParent(objTacticsBoard.transform.FindChild("img_Space" + strPath).transform);
            objTacticsArr[i].transform.localPosition = new Vector3(0, 0, -1f);
        }        
    }

    /// <summary>
    /// Only layout 2 uses blocks and the map button. For it, each of the 30 block entries of the
    /// formation is placed on its tile, or hidden when it reads "88". Other layouts hide every
    /// block and disable the map button.
    /// </summary>
    public void SetTacticsArrBlockObj(int nTacticsNum, int nFormation)
    {
        int i = 0;
        string strPath = string.Empty;

        for (i = 0; i < 30; i++)
        {
            if (nTacticsNum == 2)
            {
                btn[btn_MapSelect].interactable = true;

                strPath = ScGData.gData.nBlockTacticsX[nFormation, i].ToString() + ScGData.gData.nBlockTacticsZ[nFormation, i].ToString();
                if (strPath == "88")
                {
                    objBloackArr[i].SetActive(false);
                }
                else
                {
                    objBloackArr[i].transform.SetParent(objTacticsBoard.transform.FindChild("img_Space" + strPath).transform);
                    objBloackArr[i].transform.localPosition = new Vector3(0, 0, -1f);
                    objBloackArr[i].SetActive(true);
                }
            }
            else
            {
                btn[btn_MapSelect].interactable = false;
                objBloackArr[i].SetActive(false);
            }

        }
    }

    /// <summary>
    /// Fills the details screen for owned unit n and spawns its 3D model. It sets equipment icons
    /// and tooltips, speciality, skills, stars, stats with level, power-up and equipment bonuses,
    /// team tags, experience gauge and button availability. isBShow re-activates the current top
    /// menu afterwards.
    /// </summary>
    public void SetUnitDetailsMenu(int n, bool isBShow)
    {
        for (int i = 0; i < 3; i++)
        {
            // A nonzero equip id with array index -1 is skipped, leaving that slot's icon in
            // whatever state it had.
            if (ScUserData.gUserData.nEquipID[i, n] != 0)
            {
                if (ScUserData.gUserData.nEquipArrNum[i, n] == -1)
                {
                    continue;
                }
                Equip[i].SetActive(true);

                ScItemList.gItemList.SetItemImg(ScGData.gData.nItemImgNum[ScUserData.gUserData.nEquipArrNum[i, n]], Equip[i]);
                ScItemList.gItemList.SetItemGrade(ScGData.gData.nItemGrade[ScUserData.gUserData.nEquipArrNum[i, n]], Equip[i]);
                ScItemList.gItemList.SetItemPowerUp(ScUserData.gUserData.nEquipPowerUp[i,n], Equip[i]);

                // Tooltip text is the coloured item name plus "+power-up", then one line per
                // nonzero stat among the item's two.
                Text t1 = EquipInfo[i].transform.FindChild("tx_Contents").GetComponent<Text>();
                t1.text = "";
                t1.text += string.Format("<color=#" + ScItemList.gItemList.strItemNameColor[ScGData.gData.nItemGrade[ScUserData.gUserData.nEquipArrNum[i, n]]] + ">{0}</color> <color=white>{1}</color>", ScGData.gData.strItemName[ScUserData.gUserData.nEquipArrNum[i, n]], "+" + ScUserData.gUserData.nEquipPowerUp[i, n] + "\n");
                for (int j = 0; j < 2; j++)
                {
                    if (ScUserData.gUserData.nEquipStat[i, n, j] == 0)
                    {
                        continue;
                    }
                    if (j > 0)
                    {
                        t1.text += "\n";
                    }
                    
                    string strStatName = ScGData.gData.strAddStatName[j, ScUserData.gUserData.nEquipArrNum[i, n]].ToString();
                    int statAdd = ScUserData.gUserData.nEquipStat[i, n, j];                    
                    t1.text += string.Format("<color=white><size=23>{0}</size></color>", strStatName + " +");
                    // HP, attack and defence are stored at ten times their shown size, so these
                    // are scaled by 0.1 and truncated; 155 shows as 15. The check compares
                    // localised names, not stat ids.
                    if (strStatName == ScLoadLanguage.gLoadLanguage.getString("tx_List_Att") || strStatName == ScLoadLanguage.gLoadLanguage.getString("tx_List_Def") || strStatName == ScLoadLanguage.gLoadLanguage.getString("tx_List_Hp"))
                    {                        
                        statAdd = (int)(statAdd * 0.1f);                        
                    }
                    t1.text += string.Format("<color=white><size=23>{0}</size></color>", statAdd.ToString("N0"));
                }
                // Width is set to the preferred width first, so the preferred height read next is
                // measured at that width. The panel adds 35 on each axis.
                float width1 = t1.preferredWidth;
                t1.GetComponent<RectTransform>().sizeDelta = new Vector2(width1, t1.rectTransform.rect.height);
                float height1 = t1.preferredHeight;
                t1.GetComponent<RectTransform>().sizeDelta = new Vector2(width1, height1);
                EquipInfo[i].transform.GetComponent<RectTransform>().sizeDelta = new Vector2(width1 + 35f, height1 + 35f);
            }
            else
            {
                Equip[i].SetActive(false);
            }
        }

        // Speciality icon, text and name all come from the unit's table entry nArrNum[n].
        Speciality.GetComponent<Image>().sprite = ScGData.gData.spSpecialityIconL[ScGData.gData.nSpeciality[ScUserData.gUserData.nArrNum[n]]];
        txSpecialityInfo.text = ScGData.gData.strSpecialityInfo[ScGData.gData.nSpeciality[ScUserData.gUserData.nArrNum[n]]];
        txSpecialityName.text = ScGData.gData.strSpecialityName[ScGData.gData.nSpeciality[ScUserData.gUserData.nArrNum[n]]];
        SetToolTip(SpecialityInfo, txSpecialityInfo, txSpecialityName);

        int[] nSkillID = new int[2];
        Sprite[] spSkillSprite = new Sprite[2];

        nSkillID[0] = ScGData.gData.nSkillID1[ScUserData.gUserData.nArrNum[n]];
        nSkillID[1] = ScGData.gData.nSkillID2[ScUserData.gUserData.nArrNum[n]];
        spSkillSprite[0] = ScGData.gData.spActiveSkillIcon[ScGData.gData.nUSkillIcon[ScGData.gData.GetSkillIArrNum(nSkillID[0])]];
        spSkillSprite[1] = ScGData.gData.spPassiveSkillIcon[ScGData.gData.nUSkillIcon[ScGData.gData.GetSkillIArrNum(nSkillID[1])]];

        for (int i = 0; i < 2; i++)
        {            
            // Skill id 9999 hides that skill button and leaves its tooltip untouched.
            if (nSkillID[i] == 9999)
            {
                Skill[i].SetActive(false);
            }
            else
            {
                Skill[i].GetComponent<Image>().sprite = spSkillSprite[i];
                Skill[i].SetActive(true);

                float fCoolTime = ScGData.gData.fUSkillCoolTime[ScGData.gData.GetSkillIArrNum(nSkillID[i])];
                string strName = ScGData.gData.strSkillName[ScGData.gData.GetSkillIArrNum(nSkillID[i])];
                string strText = ScGData.gData.strSkillText[ScGData.gData.GetSkillIArrNum(nSkillID[i])];

                string[] spread1 = new string[] { "--" };
                // Splits the skill's data on "--" and ignores the last piece. Each remaining
                // piece's third '-' field is parsed as an integer, so "007" becomes "7". Nonzero
                // values are coloured and zeros become empty, and they fill placeholders {0}-{4}
                // of the skill text.
                string[] strUSkillData = ScGData.gData.strUSkillData[0, ScGData.gData.GetSkillIArrNum(nSkillID[i])].Split(spread1, System.StringSplitOptions.None);
                string[] strSkillSub = new string[5];

                for (int j = 0; j < strUSkillData.Length - 1; j++)
                {
                    string[] spread2 = strUSkillData[j].Split('-');
                    strSkillSub[j] = int.Parse(spread2[2]).ToString();
                    if (strSkillSub[j] != "0")
                    {
                        strSkillSub[j] = "<color=#ff6609>" + strSkillSub[j] + " </color>";
                    }
                    else
                    {
                        strSkillSub[j] = string.Empty;
                    }
                }
                txSkillInfo[i].text = string.Format(strText, strSkillSub[0], strSkillSub[1], strSkillSub[2], 
                                                    strSkillSub[3], strSkillSub[4]);
                txSkillName[i].text = string.Format("<color=#3acfd1>{0}</color>", strName);
                // Only the active skill (index 0) shows a cooldown line; the passive skill's line
                // is cleared.
                if (i < 1)
                {
                    txSkillCoolTime[i].text = string.Format("<color=#ff6609>{0}</color>", ScLoadLanguage.gLoadLanguage.getString("tx_SkillCoolTime") + " : " + fCoolTime);
                }
                else
                {
                    txSkillCoolTime[i].text = null;
                }
                SetToolTip(SkillInfo[i], txSkillInfo[i], txSkillName[i], txSkillCoolTime[i]);
            }
        }

        for (int i = 0; i < 6; i++)
        {
            objStar[i].SetActive(false);
        }

        // Exactly one star object is shown, chosen by grade 0-5.
        objStar[ScUserData.gUserData.nGrade[n]].SetActive(true);

        nClickAniCount = 0;

        float fGameHp = ScGData.gData.nHp[ScUserData.gUserData.nArrNum[n]];
        float fGameAtt = ScGData.gData.nAtt[ScUserData.gUserData.nArrNum[n]];
        float fGameDef = ScGData.gData.nDef[ScUserData.gUserData.nArrNum[n]];

        // The previous model is destroyed before a new one is spawned, so only one details model
        // exists.
        if (objUnitInfoChar != null)
        {
            Destroy(objUnitInfoChar.gameObject);
        }

        // Each stat is base plus per-level growth times (level − 1).
        fGameHp += ScGData.gData.nLvUpHp[ScUserData.gUserData.nArrNum[n]] * (ScUserData.gUserData.nLv[n] - 1);
        fGameAtt += ScGData.gData.nLvUpAtt[ScUserData.gUserData.nArrNum[n]] * (ScUserData.gUserData.nLv[n] - 1);
        fGameDef += ScGData.gData.nLvUpDef[ScUserData.gUserData.nArrNum[n]] * (ScUserData.gUserData.nLv[n] - 1);

        float fPowerUpStat = 0;
        // Power-ups add 6% each. For grade 5 or more with over five power-ups, the first five add
        // 6% and the rest 12%; grade 5 at +7 gives 0.30 + 0.24 = 0.54, so a base of 1000 becomes
        // 1540.
        if (ScUserData.gUserData.nGrade[n] >= 5 && ScUserData.gUserData.nPowerUpNum[n] > 5)
        {
            fPowerUpStat = 0.06f * 5 + 0.12f * (ScUserData.gUserData.nPowerUpNum[n] - 5);
        }
        else
        {
            fPowerUpStat = 0.06f * (ScUserData.gUserData.nPowerUpNum[n]);
        }
        fGameHp += fGameHp * fPowerUpStat;
        fGameAtt += fGameAtt * fPowerUpStat;
        fGameDef += fGameDef * fPowerUpStat;

        // The model comes from pfChar by image number and is placed at the Unit0 position.
        objUnitInfoChar = Instantiate(ScLoadAsset.gAsset.pfChar[ScUserData.gUserData.nImgNum[n]]) as GameObject;
        objUnitInfoChar.transform.SetParent(ScMainMenu.gMainMenu.UnitMenuDetails.transform);
        objUnitInfoChar.transform.localPosition = vUnitInfoPos;
        // A zero entry in the scale table means no override, so the prefab scale is multiplied by
        // 2.5. A zero rotation entry means Unit0's rotation is used. The override sets world
        // angles, while the fallback sets local rotation.
        if (ScGData.gData.vDetailUnisScale[ScUserData.gUserData.nImgNum[n]] != new Vector3(0, 0, 0))
        {
            objUnitInfoChar.transform.localScale = ScGData.gData.vDetailUnisScale[ScUserData.gUserData.nImgNum[n]];
        }
        else
        {
            objUnitInfoChar.transform.localScale = objUnitInfoChar.transform.localScale * 2.5f;
        }

        if (ScGData.gData.vDetailUnisRotation[ScUserData.gUserData.nImgNum[n]] != new Vector3(0, 0, 0))
        {
            objUnitInfoChar.transform.eulerAngles = ScGData.gData.vDetailUnisRotation[ScUserData.gUserData.nImgNum[n]];
        }
        else
        {
            objUnitInfoChar.transform.localRotation = qUnitInfoRot;
        }
        

        // The model prefab needs a child named "unit" carrying the Animation that the idle and tap
        // logic drive.
        AniDetails = objUnitInfoChar.transform.FindChild("unit").GetComponent<Animation>();

        objTypeTag.GetComponent<Image>().sprite = Resources.Load("Images/UnitDetails/Unit_BG_UnitType" + ScGData.gData.nType[ScUserData.gUserData.nArrNum[n]], typeof(Sprite)) as Sprite;
            
        // The leader tag shows when the unit is slot 0 of layout 0. Each team tag shows when the
        // unit's order in that layout is below 99.
        if (ScUserData.gUserData.nTeamOrder[0, n] == 0)
        {
            objTag[0].SetActive(true);
        }
        else
        {
            objTag[0].SetActive(false);
        }
        if (ScUserData.gUserData.nTeamOrder[0, n] < 99)
        {
            objTag[1].SetActive(true);
        }
        else
        {
            objTag[1].SetActive(false);
        }
        if (ScUserData.gUserData.nTeamOrder[1, n] < 99)
        {
            objTag[2].SetActive(true);
        }
        else
        {
            objTag[2].SetActive(false);
        }
        if (ScUserData.gUserData.nTeamOrder[2, n] < 99)
        {
            objTag[3].SetActive(true);
        }
        else
        {
            objTag[3].SetActive(false);
        }

        // Packs visible tags into vTag from the top. With the leader hidden and teams 1 and 3
        // shown, team 1 goes to vTag[0] and team 3 to vTag[1]. activeInHierarchy is false for all
        // tags while the details UI is hidden, so none move then.
        int tagNum = 0;
        for (int i = 0; i < 4; i++)
        {
            if (!objTag[i].activeInHierarchy)
            {
                continue;
            }
            objTag[i].transform.localPosition = vTag[tagNum];
            tagNum++;
        }

        if (ScUserData.gUserData.nAwakeningNum[n] == 0)
        {
            UnitDetailsInfo.transform.FindChild("img_AwakeningNumBack").gameObject.SetActive(false);
        }
        else
        {
            UnitDetailsInfo.transform.FindChild("img_AwakeningNumBack").gameObject.SetActive(true);
            UnitDetailsInfo.transform.FindChild("img_AwakeningNumBack/tx_AwakeningNum").GetComponent<Text>().text = ScUserData.gUserData.nAwakeningNum[n].ToString();
        }

        // Equipment totals are zeroed, then summed from both stat lines of each equipped item by
        // stat id: 22 HP, 11 attack, 21 defence, 13 attack speed, 23 resistance, 14 extra damage,
        // 24 shield, 15 crit chance, 12 crit damage, 25 move speed. Other ids add nothing.
        ScUserData.gUserData.nEquipHp[n] = 0;
        ScUserData.gUserData.nEquipAtt[n] = 0;
        ScUserData.gUserData.nEquipDef[n] = 0;
        ScUserData.gUserData.nEquipAttSpd[n] = 0;
        ScUserData.gUserData.nEquipRes[n] = 0;
        ScUserData.gUserData.nEquipExtraDmg[n] = 0;
        ScUserData.gUserData.nEquipShd[n] = 0;
        ScUserData.gUserData.nEquipCriPer[n] = 0;
        ScUserData.gUserData.nEquipCriDmg[n] = 0;
        ScUserData.gUserData.nEquipMvSpd[n] = 0;

        for (int p = 0; p < 3; p++)
        {
            if (ScUserData.gUserData.nEquipArrNum[p, n] == -1)
            {
                continue;
            }
            for (int j = 0; j < 2; j++)
            {
                switch (ScGData.gData.nItemStatID[j, ScUserData.gUserData.nEquipArrNum[p, n]])
                {
                    case 22:
                        ScUserData.gUserData.nEquipHp[n] += ScUserData.gUserData.nEquipStat[p, n, j];
                        break;
                    case 11:
                        ScUserData.gUserData.nEquipAtt[n] += ScUserData.gUserData.nEquipStat[p, n, j];
                        break;
                    case 21:
                        ScUserData.gUserData.nEquipDef[n] += ScUserData.gUserData.nEquipStat[p, n, j];
                        break;
                    case 13:
                        ScUserData.gUserData.nEquipAttSpd[n] += ScUserData.gUserData.nEquipStat[p, n, j];
                        break;
                    case 23:
                        ScUserData.gUserData.nEquipRes[n] += ScUserData.gUserData.nEquipStat[p, n, j];
                        break;
                    case 14:
                        ScUserData.gUserData.nEquipExtraDmg[n] += ScUserData.gUserData.nEquipStat[p, n, j];
                        break;
                    case 24:
                        ScUserData.gUserData.nEquipShd[n] += ScUserData.gUserData.nEquipStat[p, n, j];
                        break;
                    case 15:
                        ScUserData.gUserData.nEquipCriPer[n] += ScUserData.gUserData.nEquipStat[p, n, j];
                        break;
                    case 12:
                        ScUserData.gUserData.nEquipCriDmg[n] += ScUserData.gUserData.nEquipStat[p, n, j];
                        break;
                    case 25:
                        ScUserData.gUserData.nEquipMvSpd[n] += ScUserData.gUserData.nEquipStat[p, n, j];
                        break;
                }
            }
        }

        // nMaxUnitExp holds cumulative thresholds. Level 1 shows exp / threshold[0]. Levels 2-29
        // show progress between the previous and current thresholds; for level 3 with thresholds
        // 200 and 500 and exp 350 that is 0.5, shown as "50%". Level 30 or more shows a full gauge
        // and the max-level text.
        if (ScUserData.gUserData.nLv[n] == 1)
        {
            float fNext, fNow, fPer;
            fNext = ScGData.gData.nMaxUnitExp[ScUserData.gUserData.nLv[n] - 1];
            fNow = ScUserData.gUserData.nExp[n];
            fPer = fNow / fNext;
            UnitDetailsInfo3.transform.FindChild("img_Gauge").GetComponent<Image>().fillAmount = fPer;
            UnitDetailsInfo3.transform.FindChild("img_Gauge/tx_Gauge1").GetComponent<Text>().text = (fPer * 100).ToString("0") + "%";
            UnitDetailsInfo3.transform.FindChild("img_Gauge/tx_Gauge2").GetComponent<Text>().text = (fPer * 100).ToString("0") + "%";
        }
        else if (ScUserData.gUserData.nLv[n] < 30)
        {
            float fNext, fNow, fBef;
            fNext = ScGData.gData.nMaxUnitExp[ScUserData.gUserData.nLv[n] - 1];
            fBef = ScGData.gData.nMaxUnitExp[ScUserData.gUserData.nLv[n] - 2];
            fNow = ScUserData.gUserData.nExp[n];

            float fPer;
            fPer = (fNow - fBef) / (fNext - fBef);

            UnitDetailsInfo3.transform.FindChild("img_Gauge").GetComponent<Image>().fillAmount = fPer;
            UnitDetailsInfo3.transform.FindChild("img_Gauge/tx_Gauge1").GetComponent<Text>().text = (fPer * 100).ToString("0") + "%";
            UnitDetailsInfo3.transform.FindChild("img_Gauge/tx_Gauge2").GetComponent<Text>().text = (fPer * 100).ToString("0") + "%";
        }
        else
        {
            UnitDetailsInfo3.transform.FindChild("img_Gauge").GetComponent<Image>().fillAmount = 1f;
            UnitDetailsInfo3.transform.FindChild("img_Gauge/tx_Gauge1").GetComponent<Text>().text = ScLoadLanguage.gLoadLanguage.getString("tx_Text_MaxLv");
            UnitDetailsInfo3.transform.FindChild("img_Gauge/tx_Gauge2").GetComponent<Text>().text = ScLoadLanguage.gLoadLanguage.getString("tx_Text_MaxLv");
        }

        UnitMenuDetailUI.transform.FindChild("tx_Name").GetComponent<Text>().text = ScGData.gData.strUnitTitle[ScUserData.gUserData.nArrNum[n]] + "  " + ScGData.gData.strUnitName[ScUserData.gUserData.nArrNum[n]] +
            " +" + ScUserData.gUserData.nPowerUpNum[n];
        UnitMenuDetailUI.transform.FindChild("tx_NameShadow").GetComponent<Text>().text = ScGData.gData.strUnitTitle[ScUserData.gUserData.nArrNum[n]] + "  " + ScGData.gData.strUnitName[ScUserData.gUserData.nArrNum[n]] +
            " +" + ScUserData.gUserData.nPowerUpNum[n];

        UnitDetailsInfo3.transform.FindChild("tx_NowLV").GetComponent<Text>().text = ScUserData.gUserData.nLv[n].ToString();
        UnitDetailsInfo3.transform.FindChild("tx_MaxLV").GetComponent<Text>().text = "/" + 30.ToString();

        // HP, attack and defence show (computed + equipment) × 0.1, rounded by the "0" format. The
        // "(+x)" labels below truncate instead.
        UnitDetailsInfo3.transform.FindChild("tx_HP").GetComponent<Text>().text = ((fGameHp + ScUserData.gUserData.nEquipHp[n]) * 0.1).ToString("0");
        UnitDetailsInfo3.transform.FindChild("tx_Att").GetComponent<Text>().text = ((fGameAtt + ScUserData.gUserData.nEquipAtt[n]) * 0.1).ToString("0");
        UnitDetailsInfo3.transform.FindChild("tx_Def").GetComponent<Text>().text = ((fGameDef + ScUserData.gUserData.nEquipDef[n]) * 0.1).ToString("0");
        ChageToHanAttRange(ScGData.gData.nAttMaxRange[ScUserData.gUserData.nArrNum[n]],UnitDetailsInfo2.transform.FindChild("tx_AttRange").GetComponent<Text>());

        UnitDetailsInfo2.transform.FindChild("tx_AttSpd").GetComponent<Text>().text = (ScGData.gData.nAttSpd[ScUserData.gUserData.nArrNum[n]] + ScUserData.gUserData.nEquipAttSpd[n]).ToString();
        UnitDetailsInfo2.transform.FindChild("tx_ExtraDmg").GetComponent<Text>().text = (ScUserData.gUserData.nEquipExtraDmg[n]).ToString();
        UnitDetailsInfo2.transform.FindChild("tx_CriDmg").GetComponent<Text>().text = (ScGData.gData.nCriDmg[ScUserData.gUserData.nArrNum[n]] + ScUserData.gUserData.nEquipCriDmg[n]).ToString() + "%";
        UnitDetailsInfo2.transform.FindChild("tx_MvSpd").GetComponent<Text>().text = (ScGData.gData.nMvSpd[ScUserData.gUserData.nArrNum[n]] + ScUserData.gUserData.nEquipMvSpd[n]).ToString();
        

        // Each bonus label appears only when its equipment total is nonzero. HP, attack and
        // defence bonuses use the same 0.1 scale.
        if (ScUserData.gUserData.nEquipHp[n] == 0)
        {
            UnitDetailsInfo3.transform.FindChild("tx_AddHP").GetComponent<Text>().text = string.Empty;
        }
        else
        {
            UnitDetailsInfo3.transform.FindChild("tx_AddHP").GetComponent<Text>().text = "(+" + ((int)(ScUserData.gUserData.nEquipHp[n] * 0.1f)).ToString("N0") + ")";
        }
        
        if (ScUserData.gUserData.nEquipAtt[n] == 0)
        {
            UnitDetailsInfo3.transform.FindChild("tx_AddAtt").GetComponent<Text>().text = string.Empty;
        }
        else
        {
            UnitDetailsInfo3.transform.FindChild("tx_AddAtt").GetComponent<Text>().text = "(+" + ((int)(ScUserData.gUserData.nEquipAtt[n] * 0.1f)).ToString("N0") + ")";
        }       
        if (ScUserData.gUserData.nEquipDef[n] == 0)
        {
            UnitDetailsInfo3.transform.FindChild("tx_AddDef").GetComponent<Text>().text = string.Empty;
        }
        else
        {
            UnitDetailsInfo3.transform.FindChild("tx_AddDef").GetComponent<Text>().text = "(+" + ((int)(ScUserData.gUserData.nEquipDef[n] * 0.1f)).ToString("N0") + ")";
        }

        UnitDetailsInfo2.transform.FindChild("tx_AddAttRange").GetComponent<Text>().text = string.Empty;

        if (ScUserData.gUserData.nEquipAttSpd[n] == 0)
        {
            UnitDetailsInfo2.transform.FindChild("tx_AddAttSpd").GetComponent<Text>().text = string.Empty;
        }
        else
        {
            UnitDetailsInfo2.transform.FindChild("tx_AddAttSpd").GetComponent<Text>().text = "(+" + ScUserData.gUserData.nEquipAttSpd[n] + ")";
        }
        if (ScUserData.gUserData.nEquipExtraDmg[n] == 0)
        {
            UnitDetailsInfo2.transform.FindChild("tx_AddExtraDmg").GetComponent<Text>().text = string.Empty;
        }
        else
        {
            UnitDetailsInfo2.transform.FindChild("tx_AddExtraDmg").GetComponent<Text>().text = "(+" + ScUserData.gUserData.nEquipExtraDmg[n] + ")";
        }
        if (ScUserData.gUserData.nEquipCriDmg[n] == 0)
        {
            UnitDetailsInfo2.transform.FindChild("tx_AddCriDmg").GetComponent<Text>().text = string.Empty;
        }
        else
        {
            UnitDetailsInfo2.transform.FindChild("tx_AddCriDmg").GetComponent<Text>().text = "(+" + ScUserData.gUserData.nEquipCriDmg[n] + ")";
        }
        if (ScUserData.gUserData.nEquipMvSpd[n] == 0)
        {
            UnitDetailsInfo2.transform.FindChild("tx_AddMvSpd").GetComponent<Text>().text = string.Empty;
        }
        else
        {
            UnitDetailsInfo2.transform.FindChild("tx_AddMvSpd").GetComponent<Text>().text = "(+" + ScUserData.gUserData.nEquipMvSpd[n] + ")";
        }

        ScUnitListMenu.gUnitListMenu.SetUnitListGrade(ScUserData.gUserData.nGrade[n], UnitDetailsInfo.transform.FindChild("Grade").gameObject);
        nDetailsImgNum = ScUserData.gUserData.nImgNum[n];

        // Selling is blocked while the unit is deployed in any of the three layouts.
        if (ScUserData.gUserData.nTeamOrder[0, n] != 99 || ScUserData.gUserData.nTeamOrder[1, n] != 99 || ScUserData.gUserData.nTeamOrder[2, n] != 99)
        {
            btn[btn_Sell].interactable = false;
        }
        else
        {
            btn[btn_Sell].interactable = true;
        }

        // Power-up is capped at 5 below grade 5 and at 9 from grade 5.
        if (ScUserData.gUserData.nGrade[n] < 5 && ScUserData.gUserData.nPowerUpNum[n] >= 5)
        {
            btn[9].interactable = false;
        }
        else if (ScUserData.gUserData.nGrade[n] >= 5 && ScUserData.gUserData.nPowerUpNum[n] >= 9)
        {
            btn[9].interactable = false;
        }
        else
        {
            btn[9].interactable = true;
        }

        // At grade 5 both fusion and evolution buttons are disabled.
        if (ScUserData.gUserData.nGrade[n] == 5)
        {
            btn[btn_Fusion].interactable = false;
            btn[7].interactable = false;
        }
        else
        {
            btn[btn_Fusion].interactable = true;
            btn[7].interactable = true;
        }

        // Pending board edits are sent right now, and the flag is cleared so save step 1 skips the
        // send.
        if (isTacticsSetting)
        {
            SetUnitDeployChange();
            isTacticsSetting = false;
        }

        if (isBShow)
        {
            ScMainMenu.gMainMenu.SetMenuActive(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);
            ScTopMenu.gTopMenu.SetTopMenu(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);
        }
    }

    /// <summary>
    /// Adds a decorative effect only when the result unit's image is Morgana or Beradin, a model
    /// exists and the model has no ScParticleScaler yet. For Morgana the effect goes on the
    /// right-hand bone and is kept in pfDecoEffect so tap animations can hide it. For Beradin the
    /// existing effect gets a 1.5 particle scale.
    /// </summary>
    public void SetCharEff()
    {
        if (ScUserData.gUserData.nImgNum[ScGData.gData.nResultCharaNum] != (int)CharacterKind.Morgana && ScUserData.gUserData.nImgNum[ScGData.gData.nResultCharaNum] != (int)CharacterKind.Beradin)
        {
            return; //다른 캐릭터
        }
        if (objUnitInfoChar == null)
        {
            return;
        }
        if (objUnitInfoChar.GetComponentInChildren<ScParticleScaler>() != null)
        {
            return;
        }

        if (ScUserData.gUserData.nImgNum[ScGData.gData.nResultCharaNum] == (int)CharacterKind.Morgana)
        {
            ScTown.gTown.SetUnitEffect(objUnitInfoChar, "Prefebs/pfEffect/FX_Unit/FX_Unit_Morgana_Attack_001", "unit/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand", 2.2f, new Vector3(-0.13f, 0.4f, 0.09f));
            pfDecoEffect = objUnitInfoChar.transform.FindChild("unit/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand/effUnitEffect").gameObject;
        }
        if (ScUserData.gUserData.nImgNum[ScGData.gData.nResultCharaNum] == (int)CharacterKind.Beradin)
        {
            GameObject assetObj = objUnitInfoChar.transform.FindChild("unit/Bone01/Dummy01/FX_Unit_Beradin_Attack_001").gameObject;
            assetObj.AddComponent<ScParticleScaler>();
            assetObj.GetComponent<ScParticleScaler>().fParticleScale = 1.5f;
            StartCoroutine(assetObj.GetComponent<ScParticleScaler>().ReScale());
        }

        
    }

    /// <summary>
    /// Caps the info width at 440 and measures the wrapped height at that width. The panel gets 50
    /// extra width and 100 extra height. Name and optional cooldown texts are sized to their
    /// preferred size.
    /// </summary>
    public void SetToolTip(GameObject obj, Text txInfo, Text txName, Text txCoolTime=null)
    {
        float width1 = txInfo.preferredWidth;
        if (width1 > 440)
        {
            width1 = 440;
        }
        txInfo.GetComponent<RectTransform>().sizeDelta = new Vector2(width1, txInfo.rectTransform.rect.height);
        float height1 = txInfo.preferredHeight;
        txInfo.GetComponent<RectTransform>().sizeDelta = new Vector2(width1, height1);
        obj.GetComponent<RectTransform>().sizeDelta = new Vector2(width1 + 50f, height1 + 100f);

        txName.GetComponent<RectTransform>().sizeDelta = new Vector2(txName.preferredWidth, txName.rectTransform.rect.height);
        txName.GetComponent<RectTransform>().sizeDelta = new Vector2(txName.preferredWidth, txName.preferredHeight);

        if (txCoolTime == null)
        {
            return;
        }

        txCoolTime.GetComponent<RectTransform>().sizeDelta = new Vector2(txCoolTime.preferredWidth, txCoolTime.rectTransform.rect.height);
        txCoolTime.GetComponent<RectTransform>().sizeDelta = new Vector2(txCoolTime.preferredWidth, txCoolTime.preferredHeight);
    }

    /// <summary>
    /// Shows the new-item marker if at least one owned item is flagged new. The loop stops at the
    /// first one found.
    /// </summary>
    public void SetNewMarkItemMgr()
    {
        int num = 0;

        for (int i = 0; i < ScUserData.gUserData.nNowAllItemNum; i++)
        {
            if (ScUserData.gUserData.isItemNew[i] == true)
            {
                num += 1;
                break;
            }
        }

        if (num > 0)
        {
            objItemNew.SetActive(true);
        }
        else
        {
            objItemNew.SetActive(false);
        }
    }

    /// <summary>
    /// Range bands are below 200 short, 200–899 middle, and 900 or more long.
    /// </summary>
    public void ChageToHanAttRange(int nAttRange,Text txText)
    {
        if (nAttRange < 200)
        {
            txText.text = ScLoadLanguage.gLoadLanguage.getString("tx_ShortRange");
        }
        else if (nAttRange < 900)
        {
            txText.text = ScLoadLanguage.gLoadLanguage.getString("tx_MiddleRange");
        }
        else
        {
            txText.text = ScLoadLanguage.gLoadLanguage.getString("tx_LongRange");
        }
    }

    /// <summary>
    /// Writes deploy order per layout and slot, unlike nTeamOrder, which is per unit. An occupied
    /// slot below 9 gets its own slot number; empty slots and slots 9 and up get 99.
    /// </summary>
    public void SetArrOrder()
    {
        for (int i = 0; i < ScGData.POSCOUNT; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                if (strTacticsArrSeq[j, i] != "0000000000" && i < 9)
                {
                    ScUserData.gUserData.nDeployTeamOrder[j, i] = i;
                }
                else
                {
                    ScUserData.gUserData.nDeployTeamOrder[j, i] = 99;
                }
            }
        }
    }
    

    /// <summary>
    /// Saves the currently selected layout immediately. It rebuilds that layout's names and
    /// snapshot from nTeamOrder, updates deploy order and leader, and sends message 2201 without
    /// waiting on GetIsServerComplete. It then starts the tutorial wait for leaving the unit menu.
    /// </summary>
    public void SetUnitDeployChange()
    {        
        ScClientSaveData.gSaveData.SetWrite();

        SetTacticsArrImg(ScClientSaveData.gSaveData.nClientSaveData[2, 0]);
        SetTacticsArrSeq(ScClientSaveData.gSaveData.nClientSaveData[2, 0]);
        SetArrOrder();
        ScUserData.gUserData.SetArrUnit();
        ScUserData.gUserData.nLeaderID = (int)ScUserData.gUserData.nDeployId[0];

        ScNetMgr.guNetMgr.SetNetCallData(ScClientSaveData.gSaveData.nClientSaveData[2, 13] + "=0=0=0=" +
        ScGData.gData.strUserSeq + "=" + ScGData.gData.strUserID + "=" +
        ScUserData.gUserData.nDefMap + "=" + GetAllArrUnitPos() + "=" +
        GetAllArrUnitSeq(), true, 2201);

        ScNetMgr.guNetMgr.StartCoroutine("NetSendData");
        StartCoroutine(ScTutorial.gTutorial.WaitNextTutorialStep((int)EventKind.exitUnitMenu, (int)TutorialStep.startTactical));
    }

    /// <summary>
    /// Start of a model rotation. The press position is kept both for the drag threshold and as the
    /// first x for rotation deltas.
    /// </summary>
    void DetailsDownSub()
    {
        nWhatClick = 3;
        vStartClickPos = Input.mousePosition;
        fDetailsUnitStartX = Input.mousePosition.x;
    }

    void DetailsDowningSub()
    {
        // Rotates about y by (previous x − current x) × 7.5 × deltaTime degrees. A 20 px move in
        // one frame at 60 fps turns the model 2.5°. Moving over 15 px from the press marks a drag,
        // so release won't animate.
        float fCalSpd = (fDetailsUnitStartX - Input.mousePosition.x) * 7.5f;
        objUnitInfoChar.transform.Rotate(new Vector3(0, fCalSpd, 0) * Time.deltaTime);
        fDetailsUnitStartX = Input.mousePosition.x;

        if (Vector3.Distance(vStartClickPos, Input.mousePosition) > 15f)
        {
            isHitSuccess = true;
        }
    }

    /// <summary>
    /// A tap reacts only while the idle clip plays. A tap on the model that was not a drag and has
    /// no running tap animation plays the next clip of the cycle, then queues idle.
    /// </summary>
    void DetailsUpSub()
    {
        if (isCharAni)
        {
            if (!AniDetails.IsPlaying(strNowAni))
            {
                isCharAni = false;
            }
        }

        if (!AniDetails.IsPlaying("Unit" + nDetailsImgNum + "Idle"))
        {
            return;
        }

        RaycastHit hit;
        Ray ray = UnitDetailsCamera.ScreenPointToRay(Input.mousePosition);

        if (Physics.Raycast(ray, out hit, 200f) && hit.collider.gameObject.name.Substring(0, 1) == "c" && !isHitSuccess && !isCharAni)
        {
            isCharAni = true;
            // The decorative effect is hidden for the tap animation, and EffectCheck brings it
            // back once idle resumes.
            if (pfDecoEffect)
            {
                pfDecoEffect.SetActive(false);
                StartCoroutine(EffectCheck(AniDetails, nDetailsImgNum, pfDecoEffect));
            }

            // Missing clips fall through. Without a Win clip the first two taps both play Att, and
            // without Att2 the third falls back to Att.
            if (nClickAniCount < 1 && AniDetails.GetClip("Unit" + nDetailsImgNum + "Win") != null)
            {
                strNowAni = "Unit" + nDetailsImgNum + "Win";
                AniDetails.CrossFade(strNowAni);
            }
            else if (nClickAniCount < 2 && AniDetails.GetClip("Unit" + nDetailsImgNum + "Att") != null)
            {
                strNowAni = "Unit" + nDetailsImgNum + "Att";
                AniDetails.CrossFade(strNowAni);
            }
            else if (nClickAniCount < 3 && AniDetails.GetClip("Unit" + nDetailsImgNum + "Att2") != null)
            {
                strNowAni = "Unit" + nDetailsImgNum + "Att2";
                AniDetails.CrossFade(strNowAni);
            }
            else
            {
                strNowAni = "Unit" + nDetailsImgNum + "Att";
                AniDetails.CrossFade(strNowAni);
            }
            nClickAniCount += 1;
            if (nClickAniCount == 3)
            {
                nClickAniCount = 0;
            }
            AniDetails.PlayQueued("Unit" + nDetailsImgNum + "Idle", QueueMode.CompleteOthers);
        }
    }

    /// <summary>
    /// Waits 0.5 s so the tap clip has started, then checks each frame until idle plays again or
    /// the Animation is destroyed. The effect is re-enabled only if the model still exists.
    /// </summary>
    public IEnumerator EffectCheck(Animation Animation, int n, GameObject obj)
    {
        yield return new WaitForSeconds(0.5f);
        while (Animation!=null && !Animation.IsPlaying("Unit" + n + "Idle"))
        {
            yield return null;
        }
        if (Animation == null)
        {
            yield break;
        }
        obj.SetActive(true);
    }

    /// <summary>
    /// Press on a unit-list card. During the tutorial it counts only at clickDetail or
    /// clickTacticsBoard2 and inside x 829–959, y 389–556. The card name's characters 1-10 give the
    /// unit sequence.
    /// </summary>
    public void HaveUnitDownSub(RaycastHit2D rayhit)
    {
        if (ScUserData.gUserData.nTutorial < 3)
        {
            if (ScTutorial.gTutorial.GetTutorialStep() != (int)TutorialStep.clickDetail && ScTutorial.gTutorial.GetTutorialStep() != (int)TutorialStep.clickTacticsBoard2)
            {
                return;
            }
            if (Input.mousePosition.x < 829f || Input.mousePosition.x > 959f || Input.mousePosition.y > 556f || Input.mousePosition.y < 389f)
            {
                return;
            }
        }

        ScUnitListMenu.gUnitListMenu.objStartHitCard = rayhit.collider.gameObject;
        isHitSuccess = false;
        strStartClickSeq = ScUnitListMenu.gUnitListMenu.objStartHitCard.name.Substring(1,10);
        nWhatClick = (int)DragKind.unitListCard;

        vStartClickPos = Input.mousePosition;

        for (int i = 0; i < ScUserData.gUserData.nNowAllUnitNum; i++)
        {
            if (ScUserData.gUserData.nUnitSeq[i] == int.Parse(strStartClickSeq))
            {
                // Only units not on the board get the drag card set up and a 0.15 s hold delay.
                // For units already placed, fClickDelay stays unchanged.
                if (!isArrUsing[i])
                {
                    ScUnitListMenu.gUnitListMenu.SetUnitAwakening(ScUserData.gUserData.nAwakeningNum[i], ScUnitListMenu.gUnitListMenu.objDragUnitListCard);
                    ScUnitListMenu.gUnitListMenu.SetUnitPowerUp(ScUserData.gUserData.nPowerUpNum[i], ScUnitListMenu.gUnitListMenu.objDragUnitListCard);
                    ScUnitListMenu.gUnitListMenu.SetUnitListLV(ScUserData.gUserData.nLv[i], ScUnitListMenu.gUnitListMenu.objDragUnitListCard);
                    ScUnitListMenu.gUnitListMenu.SetUnitListGrade(ScUserData.gUserData.nGrade[i], ScUnitListMenu.gUnitListMenu.objDragUnitListCard);
                    ScUnitListMenu.gUnitListMenu.SetUnitListBG(ScUserData.gUserData.nID[i], ScUserData.gUserData.nType[i], ScUnitListMenu.gUnitListMenu.objDragUnitListCard);

                    ScUnitListMenu.gUnitListMenu.objDragUnitListCard.transform.FindChild("img_Using").gameObject.SetActive(false);
                        
                    fClickDelay = Time.time + 0.15f;
                }
                break;
            }
        }
    }

    /// <summary>
    /// A list card starts dragging after being held past fClickDelay while staying within 15 px, so
    /// it needs a long press, not movement. List scrolling is turned off so the drag does not
    /// scroll the list.
    /// </summary>
    public void HaveUnitDowningSub()
    {
        if (ScUserData.gUserData.nTutorial < 3 && ScTutorial.gTutorial.GetTutorialStep() == (int)TutorialStep.clickDetail)
        {
            return;
        }

        if (isHitSuccess == false && fClickDelay < Time.time && Vector3.Distance(vStartClickPos, Input.mousePosition) < 15f)
        {
            isHitSuccess = true;
            ScUnitListMenu.gUnitListMenu.UnitListScroll.enabled = false;
            ScUnitListMenu.gUnitListMenu.objDragUnitListCard.SetActive(true);
        }
        if (isHitSuccess)
        {
            Vector2 parent;
            // Converts the pointer into the list canvas's local space, then into world space, so
            // the drag card follows the pointer under that canvas's camera.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(ScUnitListMenu.gUnitListMenu.CanvasUnitList.transform as RectTransform, Input.mousePosition, ScUnitListMenu.gUnitListMenu.CanvasUnitList.worldCamera, out parent);
            ScUnitListMenu.gUnitListMenu.objDragUnitListCard.transform.position = ScUnitListMenu.gUnitListMenu.UnitListMenu.transform.TransformPoint(parent);
        }
    }

    /// <summary>
    /// Release of a list-card press. A drop on a board slot places the unit there. A tap on a list
    /// card whose name starts with "P" opens that unit's details. List scrolling is re-enabled
    /// first in every case.
    /// </summary>
    public void HaveUnitUpSub()
    {
        ScUnitListMenu.gUnitListMenu.UnitListScroll.enabled = true;
        Vector2 rayPos1 = UnitMenuCamera.ScreenToWorldPoint(Input.mousePosition);
        Ray2D ray1 = new Ray2D(rayPos1, Vector3.zero);
        hit1 = Physics2D.Raycast(ray1.origin, ray1.direction);

        Vector2 rayPos2 = ScUnitListMenu.gUnitListMenu.UnitListCamera.ScreenToWorldPoint(Input.mousePosition);
        Ray2D ray2 = new Ray2D(rayPos2, Vector3.zero);
        hit2 = Physics2D.Raycast(ray2.origin, ray2.direction);

        if (hit1.collider != null)
        {
            if (isHitSuccess && hit1.collider.gameObject.name.Substring(2,3) == "seq"
                && ScUnitListMenu.gUnitListMenu.objDragUnitListCard.activeInHierarchy)
            {
                if (ScUserData.gUserData.nTutorial < 3)
                {
                    ScTutorial.gTutorial.NextTutorialStep();
                }

                int switchingOrder = GetFindTeamOrder(hit1.collider.name.Substring(5, 10));
                int findTeamOrder = GetFindTeamOrder(strStartClickSeq);                

                // An occupied target slot gives up its unit: order 99 in this layout, not in use,
                // list mark cleared.
                if (hit1.transform.name.Substring(5, 10) != "0000000000")
                {
                    isArrUsing[switchingOrder] = false;
                    ScUserData.gUserData.nTeamOrder[nTacticsNum, switchingOrder] = 99;
                    ScUnitListMenu.gUnitListMenu.objUnitListCard[switchingOrder].transform.FindChild("img_Using").gameObject.SetActive(false);
                }
                
                hit1.transform.name = hit1.transform.name.Substring(0,5) + strStartClickSeq;
                isArrUsing[findTeamOrder] = true;
                // The dragged unit's order becomes the slot number from the first two characters;
                // slot "04seq…" gives 4.
                ScUserData.gUserData.nTeamOrder[nTacticsNum, findTeamOrder] = int.Parse(hit1.transform.name.Substring(0, 2));                                
                ScUnitListMenu.gUnitListMenu.objUnitListCard[findTeamOrder].transform.FindChild("img_Using").gameObject.SetActive(true);                
                ScUnitListMenu.gUnitListMenu.objUnitListCard[findTeamOrder].transform.FindChild("img_Using").GetComponent<Image>().sprite = ScGData.gData.sp_UI["Outline" + ScGData.gData.GetUnitCardOutlineNum(ScUserData.gUserData.nTeamOrder[nTacticsNum, findTeamOrder])];
                
                ScUnitListMenu.gUnitListMenu.objUnitListCard[findTeamOrder].transform.FindChild("img_Using/img_UsingNum").GetComponent<Image>().sprite = ScGData.gData.sp_UI["Order" + ScUserData.gUserData.nTeamOrder[nTacticsNum, findTeamOrder]];
                
                ScUnitListMenu.gUnitListMenu.CheckFirstGradeUnit();
                
                // The list card's face sprite name must be an integer image number, used to pick
                // the small board face.
                hit1.collider.transform.FindChild("img_Face").GetComponent<Image>().sprite = ScGData.gData.sp_UI["UnitFaceS" + int.Parse(ScUnitListMenu.gUnitListMenu.objStartHitCard.transform.FindChild("img_Face").GetComponent<Image>().sprite.name)];

                SetTacticsArrSeq(nTacticsNum);
                isTacticsSetting = true;
                ScSound.guSound.SoundPlay(5, (int)SeKind.templNum);
            }
            ScUnitListMenu.gUnitListMenu.objDragUnitListCard.SetActive(false);
        }
        if (hit2.collider != null)
        {
            ScUnitListMenu.gUnitListMenu.objDragUnitListCard.SetActive(false);
            if (hit2.collider.gameObject.name.Substring(0,1) != "P")
            {
                return;
            }
            // A tap is a release within 15 px of the press with no drag started.
            if (isHitSuccess == false && Vector3.Distance(vStartClickPos, Input.mousePosition) < 15f)
            {
                if (ScUserData.gUserData.nTutorial < 3)
                {
                    if (ScTutorial.gTutorial.GetTutorialStep() != (int)TutorialStep.clickDetail)
                    {
                        return;
                    }
                    if (Input.mousePosition.x < 829f || Input.mousePosition.x > 959f || Input.mousePosition.y > 556f || Input.mousePosition.y < 389f)
                    {
                        return;
                    }
                    ScTutorial.gTutorial.NextTutorialStep();
                }

                // Stores the unit index, image and result index used by the details buttons. It
                // pushes the unit-menu exit entry so save step 6 or a back action can return, then
                // loads the details character.
                ScGData.gData.nCharaDetailNum = GetFindTeamOrder(strStartClickSeq);
                ScGData.gData.nCharaDetailID = ScUserData.gUserData.nImgNum[GetFindTeamOrder(strStartClickSeq)];
                ScGData.gData.nResultCharaNum = ScGData.gData.nCharaDetailNum;
                ScGData.gData.MenuDepth.Add((int)SceneInformation.exitUnitMenu);

                StartCoroutine(ScLoadAsset.gAsset.DetailCharacterLoad(ScUserData.gUserData.nImgNum[ScGData.gData.nResultCharaNum], true));
                ScSound.guSound.PlayButtonSound();
            }
        }
    }

    /// <summary>
    /// Prepares the drag card from the pressed slot: an empty slot shows only its order image, and
    /// an occupied one shows its face and outline.
    /// </summary>
    void ArrUnitDownSub()
    {
        objStartHitCard = hit1.collider.gameObject;
        strStartClickSeq = objStartHitCard.name.Substring(5, 10);
        vStartClickPos = Input.mousePosition;        
        nWhatClick = 2;

        if (strStartClickSeq == "0000000000")
        {
            objDragTacticsCard.transform.FindChild("img_Order").gameObject.SetActive(true);
            objDragTacticsCard.transform.FindChild("img_Outline").gameObject.SetActive(false);
            objDragTacticsCard.transform.FindChild("img_Face").gameObject.SetActive(false);

            objDragTacticsCard.transform.FindChild("img_Order").GetComponent<Image>().sprite = objStartHitCard.transform.FindChild("img_Order").GetComponent<Image>().sprite;
        }
        else
        {
            objDragTacticsCard.transform.FindChild("img_Order").gameObject.SetActive(false);
            objDragTacticsCard.transform.FindChild("img_Outline").gameObject.SetActive(true);
            objDragTacticsCard.transform.FindChild("img_Face").gameObject.SetActive(true);

            objDragTacticsCard.transform.FindChild("img_Face").GetComponent<Image>().sprite = objStartHitCard.transform.FindChild("img_Face").GetComponent<Image>().sprite;
            objDragTacticsCard.transform.FindChild("img_Outline").GetComponent<Image>().sprite = objStartHitCard.transform.FindChild("img_Outline").GetComponent<Image>().sprite;
        }        
    }

    /// <summary>
    /// A board card starts dragging once the pointer moves more than 5 px, then follows the pointer
    /// through the unit-menu canvas.
    /// </summary>
    void ArrUnitDowningSub()
    {
        if (isHitSuccess == false && Vector3.Distance(vStartClickPos, Input.mousePosition) > 5f)
        {
            isHitSuccess = true;
            objDragTacticsCard.SetActive(true);
        }

        if (isHitSuccess)
        {
            Vector2 parent;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(CanvasUnitMenu.transform as RectTransform, Input.mousePosition, CanvasUnitMenu.worldCamera, out parent);
            objDragTacticsCard.transform.position = UnitMenuUI.transform.TransformPoint(parent);
        }
    }

    /// <summary>
    /// Release of a board press. A drop on a space tile "img_Space{X}{Z}" moves the slot there,
    /// reading X and Z from name characters 9 and 10. A drop on another slot swaps the two slots'
    /// positions. A tap on an occupied slot without dragging removes its unit.
    /// </summary>
    void ArrUnitUpSub()
    {
        int nDragIndex;
        Vector2 rayPos = UnitMenuCamera.ScreenToWorldPoint(Input.mousePosition);
        Ray2D ray = new Ray2D(rayPos, Vector3.zero);
        hit1 = Physics2D.Raycast(ray.origin, ray.direction);

        if (hit1.collider != null)
        {
            if (hit1.collider.name.Substring(0, 9) == "img_Space")
            {
                //TacticsArr & UserData Swap
                nDragIndex = int.Parse(objStartHitCard.name.Substring(0, 2));
                ScUserData.gUserData.nTacticsX[nTacticsNum, nDragIndex] = int.Parse(hit1.collider.name.Substring(9, 1));
                ScUserData.gUserData.nTacticsZ[nTacticsNum, nDragIndex] = int.Parse(hit1.collider.name.Substring(10, 1));

                SetTacticsArrObj(nTacticsNum, false);
                SetTacticsArrSeq(nTacticsNum);
                isTacticsSetting = true;                
                ScSound.guSound.SoundPlay(6, (int)SeKind.templNum);
            }
            else if (hit1.collider.name.Substring(2, 3) == "seq" && objStartHitCard != hit1.collider.gameObject)
            {
                //TacticsArr & UserData Swap
                nDragIndex = int.Parse(objStartHitCard.name.Substring(0, 2));

                // A swap takes each slot's coordinates from its parent tile name, so both slots
                // must sit under "img_Space" tiles.
                ScUserData.gUserData.nTacticsX[nTacticsNum, nDragIndex] = int.Parse(hit1.transform.parent.name.Substring(9, 1));
                ScUserData.gUserData.nTacticsZ[nTacticsNum, nDragIndex] = int.Parse(hit1.transform.parent.name.Substring(10, 1));
                
                nDragIndex = int.Parse(hit1.transform.name.Substring(0, 2));
                ScUserData.gUserData.nTacticsX[nTacticsNum, nDragIndex] = int.Parse(objStartHitCard.transform.parent.name.Substring(9, 1));
                ScUserData.gUserData.nTacticsZ[nTacticsNum, nDragIndex] = int.Parse(objStartHitCard.transform.parent.name.Substring(10, 1));

                SetTacticsArrObj(nTacticsNum, false);
                SetTacticsArrSeq(nTacticsNum);
                isTacticsSetting = true;                
                ScSound.guSound.SoundPlay(5, (int)SeKind.templNum);
            }
            else if (isHitSuccess == false && objStartHitCard == hit1.collider.gameObject && int.Parse(strStartClickSeq) > 0)
            {
                // Slot 00 holds the leader. Removing it is refused with a popup, and drag state is
                // cleared.
                if (objStartHitCard.name.Substring(0, 2) != "00")
                {
                    int nFindIndex = GetFindTeamOrder(strStartClickSeq);
                    objStartHitCard.name = objStartHitCard.name.Substring(0, 2) + "seq0000000000";
                    isArrUsing[nFindIndex] = false;
                    ScUserData.gUserData.nTeamOrder[nTacticsNum, nFindIndex] = 99;
                    ScUnitListMenu.gUnitListMenu.objUnitListCard[nFindIndex].transform.FindChild("img_Using").gameObject.SetActive(false);
                    ScUnitListMenu.gUnitListMenu.SetCardSort(ScClientSaveData.gSaveData.nClientSaveData[2, ((int)SaveKind.unitMenu_sort)]);
                    ScUnitListMenu.gUnitListMenu.CheckFirstGradeUnit();
                    SetTacticsArrSeq(nTacticsNum);
                    isTacticsSetting = true;
                    ScSound.guSound.SoundPlay(6, (int)SeKind.templNum);
                    if (ScUserData.gUserData.nTutorial < 3 && ScTutorial.gTutorial.GetTutorialStep() == (int)TutorialStep.clickTacticsBoard)
                    {
                        ScTutorial.gTutorial.NextTutorialStep();
                        ProcTacticsArrActive();
                    }
                }
                else
                {
                    ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message"), ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_CantLeaderOut"), 0);
                    nWhatClick = 0;
                    isHitSuccess = false;
                    objDragTacticsCard.SetActive(false);
                }
            }
        }
        // The drag card is hidden after every board release, whatever the outcome.
        objDragTacticsCard.SetActive(false);
    }

    /// <summary>
    /// Returns the index of the owned unit with this sequence, or -1 if none matches. findSeq must
    /// be numeric, or int.Parse throws.
    /// </summary>
    public int GetFindTeamOrder(string findSeq)
    {
        for (int i = 0; i < ScUserData.gUserData.nNowAllUnitNum; i++)
        {
            if (int.Parse(findSeq) == ScUserData.gUserData.nUnitSeq[i])
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Joins 3 × POSCOUNT entries, each followed by "=". Null entries, such as slots 9 and up that
    /// SetTacticsArrSeq never writes, add nothing between the separators.
    /// </summary>
    public string GetAllArrUnitSeq()
    {
        int i;
        int j;
        string strSeq = string.Empty;
        for (i = 0; i < 3; i++)
        {
            for (j = 0; j < ScGData.POSCOUNT; j++)
            {
                strSeq += strTacticsArrSeq[i, j] + "=";
            }
        }
        return strSeq;
    }

    /// <summary>
    /// Concatenates X then Z for every slot with no separator. With single-digit coordinates each
    /// slot adds two characters, for example "31" for X 3, Z 1.
    /// </summary>
    public string GetAllArrUnitPos()
    {
        int i;
        int j;
        string strPos = string.Empty;
        for (i = 0; i < 3; i++)
        {
            for (j = 0; j < ScGData.POSCOUNT; j++)
            {
                strPos += ScUserData.gUserData.nTacticsX[i, j].ToString();
                strPos += ScUserData.gUserData.nTacticsZ[i, j].ToString();
            }
        }
        return strPos;
    }

    /// <summary>
    /// Toggles the chosen item tooltip and closes the other two. Other values only play the sound.
    /// </summary>
    public void EventEquipInfo(int n)
    {
        ScSound.guSound.PlayButtonSound();
        switch (n)
        {
            case 0:
                if (!EquipInfo[0].activeInHierarchy)
                {
                    EquipInfo[0].SetActive(true);
                }
                else
                {
                    EquipInfo[0].SetActive(false);
                }
                EquipInfo[1].SetActive(false);
                EquipInfo[2].SetActive(false);
                break;
            case 1:
                if (!EquipInfo[1].activeInHierarchy)
                {
                    EquipInfo[1].SetActive(true);
                }
                else
                {
                    EquipInfo[1].SetActive(false);
                }
                EquipInfo[0].SetActive(false);
                EquipInfo[2].SetActive(false);                
                break;
            case 2:
                if (!EquipInfo[2].activeInHierarchy)
                {
                    EquipInfo[2].SetActive(true);
                }
                else
                {
                    EquipInfo[2].SetActive(false);
                }

                EquipInfo[0].SetActive(false);
                EquipInfo[1].SetActive(false);                
                break;
        }
    }

    /// <summary>
    /// Ids 0-2 switch the board to that layout, store it in save slot [2,0] and refresh list-card
    /// usage. Id 4 opens the capacity popup and id 5 the defence-map popup. Every id then re-sorts
    /// the list, snapshots the saved layout's slot names and writes the save.
    /// </summary>
    public void EventUnitMenuButton(int n)
    {
        ScSound.guSound.PlayButtonSound();
        switch (n)
        {
            case 0:
                SetTacticsArrSeq(0);
                nTacticsNum = 0;
                SetTacticsArr();
                ScClientSaveData.gSaveData.nClientSaveData[2, 0] = 0;
                ScUnitListMenu.gUnitListMenu.SetTeamUsing();
                break;
            case 1:
                SetTacticsArrSeq(1);
                nTacticsNum = 1;
                SetTacticsArr();
                ScClientSaveData.gSaveData.nClientSaveData[2, 0] = 1;
                ScUnitListMenu.gUnitListMenu.SetTeamUsing();
                break;
            case 2:
                SetTacticsArrSeq(2);
                nTacticsNum = 2;
                SetTacticsArr();
                ScClientSaveData.gSaveData.nClientSaveData[2, 0] = 2;
                ScUnitListMenu.gUnitListMenu.SetTeamUsing();
                break;            
            case 4:
                ScPopUpMenu.gPopUpMenu.SetMaxUpPopUp(5);
                break;
            case 5:
                ScPopUpMenu.gPopUpMenu.SetDefMapPopUp();
                break;
        }
        ScUnitListMenu.gUnitListMenu.SetCardSort(ScClientSaveData.gSaveData.nClientSaveData[2, ((int)SaveKind.unitMenu_sort)]);
        SetTacticsArrSeq(ScClientSaveData.gSaveData.nClientSaveData[2, 0]);
        ScClientSaveData.gSaveData.SetWrite();
    }

    /// <summary>
    /// Case values equal the btn slots. Evolution (7) and fusion (10) require power-up exactly 5
    /// and level 30 for nCharaDetailNum. Each menu opened pushes its exit entry on MenuDepth before
    /// showing it.
    /// </summary>
    public void EventUnitDetailMenuButton(int n)
    {
        ScSound.guSound.PlayButtonSound();
        switch (n)
        {
            case 7:
                if (ScUserData.gUserData.nPowerUpNum[ScGData.gData.nCharaDetailNum] == 5 && ScUserData.gUserData.nLv[ScGData.gData.nCharaDetailNum] == 30)
                {
                    ScEvolutionMenu.gEvolutionMenu.SetEvolutionMenu();
                    ScGData.gData.MenuDepth.Add((int)SceneInformation.exitEvolutionMenu);
                    ScTopMenu.gTopMenu.SetTopMenu(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);
                    ScMainMenu.gMainMenu.SetMenuActive(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);
                }
                else
                {
                    ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message"), ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_EvolutionQualification"));
                    break;
                }
                break;
            case 8:
                ScUnitListMenu.gUnitListMenu.objBtnSort.GetComponent<Button>().interactable = false;
                ScAwakeningMenu.gAwakening.SetAwakeningMenu();
                ScGData.gData.MenuDepth.Add((int)SceneInformation.exitAwakeningMenu);                
                ScTopMenu.gTopMenu.SetTopMenu(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);
                ScMainMenu.gMainMenu.SetMenuActive(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);
                //각성 메뉴로　이동
                break;
            case 9:
                if (ScUserData.gUserData.nTutorial < 3 && ScTutorial.gTutorial.GetTutorialStep() == (int)TutorialStep.clickPowerUp)
                {
                    ScTutorial.gTutorial.NextTutorialStep();
                }               

                ScUnitPowerUp.gUnitPowerUp.SetPowerUpMenu();
                ScGData.gData.MenuDepth.Add((int)SceneInformation.exitPowerupMenu);                
                ScTopMenu.gTopMenu.SetTopMenu(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);
                ScMainMenu.gMainMenu.SetMenuActive(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);
                break;
            case 10:
                // Fusion is refused while the unit is deployed. The message lists each layout it
                // is in, joined by "/", such as first/third.
                if (ScUserData.gUserData.nTeamOrder[0, ScGData.gData.nCharaDetailNum] != 99 || ScUserData.gUserData.nTeamOrder[1, ScGData.gData.nCharaDetailNum] != 99 || ScUserData.gUserData.nTeamOrder[2, ScGData.gData.nCharaDetailNum] != 99)
                {
                    int teamNum = 0;
                    string strTeamNum = string.Empty;
                    if (ScUserData.gUserData.nTeamOrder[0, ScGData.gData.nCharaDetailNum] != 99)
                    {
                        teamNum += 1;
                        strTeamNum += ScLoadLanguage.gLoadLanguage.getString("tx_First");
                    }
                    if (ScUserData.gUserData.nTeamOrder[1, ScGData.gData.nCharaDetailNum] != 99)
                    {
                        if (teamNum > 0)
                        {
                            strTeamNum += "/";
                        }
                        teamNum += 1;
                        strTeamNum += ScLoadLanguage.gLoadLanguage.getString("tx_Second");
                    }
                    if (ScUserData.gUserData.nTeamOrder[2, ScGData.gData.nCharaDetailNum] != 99)
                    {
                        if (teamNum > 0)
                        {
                            strTeamNum += "/";
                        }
                        teamNum += 1;
                        strTeamNum += ScLoadLanguage.gLoadLanguage.getString("tx_Thrid");
                    }

                    ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message"), string.Format(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_DischargeDeploy"),"<color=red>" + strTeamNum + "</color>"));
                    break;
                }
                if (ScUserData.gUserData.nPowerUpNum[ScGData.gData.nCharaDetailNum] == 5 && ScUserData.gUserData.nLv[ScGData.gData.nCharaDetailNum] == 30)
                {
                    ScFusionMenu.gFusionMenu.SetFusionMenu();
                    ScGData.gData.MenuDepth.Add((int)SceneInformation.exitFusionMenu);                    
                    ScTopMenu.gTopMenu.SetTopMenu(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);
                    ScMainMenu.gMainMenu.SetMenuActive(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);
                }
                else
                {
                    ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Title_Message"), ScLoadLanguage.gLoadLanguage.getString("tx_PopUp_Msg_FusionQualification"));                    
                    break;
                }
                break;
            case 11:
                ScPopUpMenu.gPopUpMenu.SetTradePopUp((int)ServerKind.sell, ScGData.gData.nCharaDetailNum);
                break;
            case 12:
                objBtnMoreInfo.SetActive(false);
                UnitDetailsInfo2.SetActive(true);
                // More-info and close swap which panel and button are shown, then fade in the
                // newly shown button.
                StartCoroutine(ScAnimation.gAnimation.AniImageAlphaActiveInHierarchy(objBtnCloseInfo, objBtnCloseInfo.GetComponent<Image>(), 0.5f, 1f, 2f, 0.1f));
                break;
            case 13:
                objBtnMoreInfo.SetActive(true);
                UnitDetailsInfo2.SetActive(false);
                StartCoroutine(ScAnimation.gAnimation.AniImageAlphaActiveInHierarchy(objBtnMoreInfo, objBtnMoreInfo.GetComponent<Image>(), 0.5f, 1f, 2f, 0.1f));
                break;
            case 14:
                // Clears the selected item index before the equip menu opens on tab 0.
                ScItemList.gItemList.nNowBtnIndex = -1;
                ScGData.gData.MenuDepth.Add((int)SceneInformation.exitEquipMenu);
                ScEquipMenu.gEquipMenu.SetEquipMenu();
                ScItemList.gItemList.SetTabMenu(0);
                ScTopMenu.gTopMenu.SetTopMenu(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);
                ScMainMenu.gMainMenu.SetMenuActive(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);
                break;
            case 16:
                ActivateToolTip(EquipInfo[0]);
                break;
            case 17:
                ActivateToolTip(EquipInfo[1]);
                break;
            case 18:
                ActivateToolTip(EquipInfo[2]);
                break;
            case 19:
                ActivateToolTip(SpecialityInfo);
                break;
            case 20:
                ActivateToolTip(SkillInfo[0]);
                break;
            case 21:
                ActivateToolTip(SkillInfo[1]);
                break;
        }
    }
}

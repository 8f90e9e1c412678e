/*
 * Drives the screens shown while visiting another player: a town view with that player's
 * characters and profile, and a unit view with their unit list, three team formations and a detail
 * panel for one unit. Start caches UI references, allocates fixed-size arrays and wires the
 * sixteen buttons to EventTownMenuButton. SetHaveAllUnit parses a flat server reply into per-unit
 * arrays, per-formation slot arrays and a town visit list. SetVisitTownObj, the formation methods,
 * SetHaveAllUnitList and the detail methods then read those arrays. The last entry of
 * ScGData.gData.MenuDepth decides which screen the input handlers act on, while nPrevClickNum and
 * objUnitInfoChar track the open detail panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary> 방문 메뉴를 관리한다. </summary>
public class ScVisitMenu : MonoBehaviour
{
  #region 버튼
  ///<summary> 유닛버튼 인덱스 </summary>
  const int btn_UnitMenu = 0;
  ///<summary> 대전버튼 인덱스 </summary>
  const int btn_Battle = 1;
  ///<summary> 선물버튼 인덱스 </summary>
  const int btn_Gift = 2;
  ///<summary> 유닛배치버튼 인덱스 </summary>
  const int btn_Tactics1 = 3;
  ///<summary> 유닛배치버튼 인덱스 </summary>
  const int btn_Tactics2 = 4;
  ///<summary> 유닛배치버튼 인덱스 </summary>
  const int btn_Tactics3 = 5;
  ///<summary> 유닛장비버튼 인덱스 </summary>
  const int btn_Item1 = 8;
  ///<summary> 유닛장비버튼 인덱스 </summary>
  const int btn_Item2 = 10;
  ///<summary> 유닛장비버튼 인덱스 </summary>
  const int btn_Item3 = 11;
  ///<summary> 필터버튼 인덱스 </summary>
  const int btn_SortType = 12;
  ///<summary> 필터버튼 인덱스 </summary>
  const int btn_SortGrade = 13;
  ///<summary> 친구요청버튼 인덱스 </summary>
  const int btn_AddFriend = 14;
  ///<summary> 닫기버튼 인덱스 </summary>
  const int btn_Close = 15;
  ///<summary> 특성버튼 인덱스 </summary>
  const int btn_Speciality = 16;
  ///<summary> 액티브스킬버튼 인덱스 </summary>
  const int btn_ActiveSkill = 17;
  ///<summary> 패시브스킬버튼 인덱스 </summary>
  const int btn_PassiveSkill = 18;
  ///<summary> 보유유닛 </summary>
  public int nUnitCount;
  ///<summary> 방문유닛 얼굴이미지번호 </summary>
  public int[] nVisitImgNum;
  ///<summary> 방문유닛 위치번호 </summary>
  public int[] nVisitArrNum;
  ///<summary> 방문유닛 프리팹넘버 </summary>
  public int[] nVisitModelNum;
  /// <summary> 현재 전체 보유 유닛 수 </summary>
  public int nNowAllUnitNum;
  /// <summary> 배치 정보 인덱스 </summary>
  public int nTacticsIndex;
  /// <summary> 블록위치값 </summary>
  public int nBlockFormation;
  /// <summary> 유닛고유번호 </summary>
  public int[] nUnitSeq;
  /// <summary> 유닛ID </summary>
  public int[] nID;
  /// <summary> 유닛레벨 </summary>
  public int[] nLv;
  /// <summary> 유닛경험치 </summary>
  public int[] nExp;
  /// <summary> 유닛강화정보 </summary>
  public int[] nPowerUpNum;
  /// <summary> 유닛강화보너스 </summary>
  public int[] nPowerUpBonus;
  /// <summary> 유닛각성정보 </summary>
  public int[] nAwakeningNum;
  /// <summary> 유닛각성보너스 </summary>
  public int[] nAwakeningBonus;
  /// <summary> 이미지넘버 </summary>
  public int[] nImgNum;
  /// <summary> 배열넘버 </summary>
  public int[] nArrNum;
  /// <summary> 기동력유형 </summary>
  public int[] nType;
  /// <summary> 등급 </summary>
  public int[] nGrade;
  /// <summary> 장비아이템강화정보 </summary>
  public int[,] nEquipPowerUp;
  /// <summary> 장비아이템강화경험치정보 </summary>
  public int[,] nEquipPowerUpExp;
  /// <summary> 장비아이템ID </summary>
  public int[,] nEquipID;
  /// <summary> 장비아이템배열넘버 </summary>
  public int[,] nEquipArrNum;
  /// <summary> 장비아이템스탯 </summary>
  public int[,,] nEquipStat;
  /// <summary> 팀순서 </summary>
  public int[,] nTeamOrder;
  /// <summary> 체력 </summary>
  public int[] nEquipHp;
  /// <summary> 공격력 </summary>
  public int[] nEquipAtt;
  /// <summary> 방어력 </summary>
  public int[] nEquipDef;
  /// <summary> 공격속도 </summary>
  public int[] nEquipAttSpd;
  /// <summary> 저항력 </summary>
  public int[] nEquipRes;
  /// <summary> 추가데미지 </summary>
  public int[] nEquipExtraDmg;
  /// <summary> 쉴드 </summary>
  public int[] nEquipShd;
  /// <summary> 추가치명타확률 </summary>
  public int[] nEquipCriPer;
  /// <summary> 추가치명타데미지 </summary>
  public int[] nEquipCriRate;
  /// <summary> 이동속도 </summary>
  public int[] nEquipMvSpd;
  /// <summary> 실제 유닛고유번호 </summary>
  public int[] nDeploySeq;
  /// <summary> 실제 유닛ID </summary>
  public int[] nDeployID;
  /// <summary> 실제 유닛레벨 </summary>
  public int[] nDeployLv;
  /// <summary> 실제 유닛경험치 </summary>
  public int[] nDeployExp;
  /// <summary> 실제 유닛강화정보 </summary>
  public int[] nDeployPowUpNum;
  /// <summary> 실제 유닛강화보너스 </summary>
  public int[] nDeployPowUpBonus;
  /// <summary> 실제 유닛각성정보 </summary>
  public int[] nDeployAwakeningNum;
  /// <summary> 실제 유닛장비ID </summary>
  public int[,] nDeployEquipID;
  /// <summary> 실제 이미지넘버 </summary>
  public int[] nDeployImgNum;
  /// <summary> 실제 배열넘버 </summary>
  public int[] nDeployArrNum;
  /// <summary> 실제 기동력유형 </summary>
  public int[] nDeployType;
  /// <summary> 실제 등급 </summary>
  public int[] nDeployGrade;
  /// <summary> 배치정보_X </summary>
  public int[,] nTacticsX;
  /// <summary> 배치정보_Z </summary>
  public int[,] nTacticsZ;
  /// <summary> 실제 팀순서 </summary>
  public int[,] nDeployTeamOrder;
  /// <summary> 경험치게이지 이미지 </summary>
  public Image imgExpGauge;
  /// <summary> 유저캐릭터 이미지 </summary>
  public Image imgUserImage;
  /// <summary> 배치포메이션 아웃라인 유닛 이미지 </summary>
  public Image[] img_TacticsArr_Outline;
  /// <summary> 배치포메이션 아웃라인 유닛 얼굴 이미지 </summary>
  public Image[] img_TacticsArr_Face;
  /// <summary> 유저이름 텍스트 </summary>
  public Text txUserName;
  /// <summary> 유저레벨 텍스트 </summary>
  public Text txUserLv;
  /// <summary> 유저정보 스크립트 </summary>
  public GameObject UnitInfo;
  /// <summary> 전술배치 스크립트 </summary>
  public GameObject TacticsInfo;
  /// <summary> 유저캐릭터 표시오브젝트 </summary>
  public GameObject objUnitInfoChar;
  /// <summary> 유닛목록 스크롤뷰컨텐츠 </summary>
  public GameObject ScrollContents;
  /// <summary> 전술배치보드 </summary>
  public GameObject objTacticsBoard;
  /// <summary> 장비오브젝트 </summary>
  public GameObject[] Equip;
  /// <summary> 장비정보오브젝트 </summary>
  public GameObject[] EquipInfo;
  /// <summary> 특성정보타이틀오브젝트 </summary>
  public GameObject Speciality;
  /// <summary> 스킬 버튼 오브젝트 </summary>
  public GameObject[] Skill;
  /// <summary> 특성정보오브젝트 </summary>
  public GameObject SpecialityInfo;
  /// <summary> 스킬정보오브젝트 </summary>
  public GameObject[] SkillInfo;
  /// <summary> 전술선택버튼 </summary>
  public GameObject[] btnTacticsSelect;
  /// <summary> 배치포메이션 배치 오브젝트 </summary>
  public GameObject[] objTacticsArr;
  /// <summary> 유닛카드오브젝트 </summary>
  public GameObject[] objUnitListCard;
  /// <summary> 마을캐릭터 오브젝트 </summary>
  public GameObject[] TownUnit;
  /// <summary> 특성정보텍스트 </summary>
  public Text txSpecialityInfo;
  /// <summary> 특성이름텍스트 </summary>
  public Text txSpecialityName;
  /// <summary> 스킬정보텍스트 </summary>
  public Text[] txSkillInfo;
  /// <summary> 스킬이름텍스트 </summary>
  public Text[] txSkillName;
  /// <summary> 스킬쿨타임정보텍스트 </summary>
  public Text[] txSkillCoolTime;
  /// <summary> 유저정보 유닛의 위치 </summary>
  public Vector3 vUnitInfoPos;
  /// <summary> 유저정보 유닛의 로테이션 </summary>
  public Quaternion qUnitInfoRot;
  /// <summary> 마을캐릭터 위치좌표 </summary>
  public Vector3[] vUnitPos;
  /// <summary> 마을캐릭터 로테이션좌표 </summary>
  public Quaternion[] qUnitRot;
  /// <summary> 버튼 인스펙터 </summary>
  public Button[] btn;
  /// <summary> 선물보내기1 오브젝트 </summary>
  private GameObject _objSendGift1;
  /// <summary> 선물보내기2 오브젝트 </summary>
  private GameObject _objSendGift2;
  /// <summary> 친구요청보내기 오브젝트 </summary>
  private GameObject _objAddFriend;
  /// <summary> 정렬 순서 </summary>
  private int nSortType = 1;
  /// <summary> 정렬 순서 </summary>
  private int nSortGrade = 1;
  /// <summary> 정렬 순서 </summary>
  private int _nSortOrder;
  /// <summary> 유닛목록 정렬버튼 이미지 </summary>
  private Image _imgSortType;
  /// <summary> 유닛목록 정렬버튼 이미지 </summary>
  private Image _imgSortGrade;
  /// <summary> 스프라이트_sort_기동력1 </summary>
  private Sprite _spSortType1;
  /// <summary> 스프라이트_sort_기동력2 </summary>
  private Sprite _spSortType2;
  /// <summary> 스프라이트_sort_특성1 </summary>
  private Sprite _spSortGrade1;
  /// <summary> 스프라이트_sort_특성2 </summary>
  private Sprite _spSortGrade2;
  /// <summary> 블록 오브젝트 </summary>
  private GameObject _pfBlock;
  /// <summary> 블록 오브젝트 </summary>
  private GameObject[] _objBloackArr;
  /// <summary> 마을카메라 </summary>
  private Camera _VisitTownMenuCamera;
  /// <summary> 마을캐릭터 애니메이션 .</summary>
  private Animation[] _AniTownChar;
  /// <summary> 마을에서 클릭한 캐릭터의 애니메이션 명령 </summary>
  private string strNowAni;
  /// <summary> 마을에서 클릭한 캐릭터의 번호 </summary>
  private int nSelectCharNum;
  /// <summary> 유저정보카메라 </summary>
  private Camera _VisitUnitMenuCamera;
  /// <summary> 유저정보유닛 애니메이션 </summary>
  private Animation _AniDetails;
  /// <summary> 이전에 누른 카드 번호</summary>
  private int nPrevClickNum = -1;  
  /// <summary> ScVisitMenu 객체 자신을 나타낸다. </summary>
  public static ScVisitMenu gVisitMenu;
  #endregion

  /// <summary> Method when starting. </summary>
  void Start()
  {
    // 싱글톤
    gVisitMenu = this;

    // 버튼 인스펙터
    btn = new Button[19];

    // 유닛 리스트 배열
    nUnitSeq = new int[200];
    // Owned-unit arrays are indexed by the unit's position in the server reply and sized for 200
    // units. SetHaveAllUnit fills only the first nNowAllUnitNum entries, and rows past that keep
    // whatever they held before.
    nID = new int[200];
    nLv = new int[200];
    nExp = new int[200];
    nPowerUpNum = new int[200];
    nPowerUpBonus = new int[200];
    nAwakeningNum = new int[200];
    nAwakeningBonus = new int[200];
    nImgNum = new int[200];
    nArrNum = new int[200];
    nType = new int[200];
    nGrade = new int[200];
    // Equipment arrays are indexed [slot 0-2, unit], one row per equipment slot.
    nEquipID = new int[3, 200];
    nEquipArrNum = new int[3, 200];
    // The third index is the item's stat line, 0 or 1, matching the two rows of the ScGData item
    // stat tables.
    nEquipStat = new int[3, 200, 2];
    // Indexed [formation 0-2, unit], this holds the slot the unit occupies in that formation; 99
    // means not placed.
    nTeamOrder = new int[3, 200];
    nEquipPowerUp = new int[3, 200];
    nEquipPowerUpExp = new int[3, 200];
    nEquipHp = new int[200];
    nEquipAtt = new int[200];
    nEquipDef = new int[200];
    nEquipAttSpd = new int[200];
    nEquipRes = new int[200];
    nEquipExtraDmg = new int[200];
    nEquipShd = new int[200];
    nEquipCriPer = new int[200];
    nEquipCriRate = new int[200];
    nEquipMvSpd = new int[200];
    // Deploy arrays hold 3 formations × 11 slots, flattened as slot + 11 × formation, so formation
    // 1 slot 3 lands at index 14.
    nDeploySeq = new int[33];
    nDeployID = new int[33];
    nDeployLv = new int[33];
    nDeployExp = new int[33];
    nDeployPowUpNum = new int[33];
    nDeployPowUpBonus = new int[33];
    nDeployAwakeningNum = new int[33];
    nDeployEquipID = new int[3, 33];
    nDeployImgNum = new int[33];
    nDeployArrNum = new int[33];
    nDeployType = new int[33];
    nDeployGrade = new int[33];
    // Per-formation slot arrays are indexed [formation, slot]. nTacticsX and nTacticsZ each hold a
    // single board digit, parsed in SetHaveAllUnit.
    nDeployTeamOrder = new int[3, 11]; ;
    nTacticsX = new int[3, 11];
    nTacticsZ = new int[3, 11];
    // The town visit list has up to 11 entries. SetHaveAllUnit packs them from index 0 and uses
    // nUnitCount as the used length.
    nVisitImgNum = new int[11];
    nVisitArrNum = new int[11];
    nVisitModelNum = new int[11];
    TownUnit = new GameObject[11];
    vUnitPos = new Vector3[11];
    qUnitRot = new Quaternion[11];
    _AniTownChar = new Animation[11];
    btnTacticsSelect = new GameObject[3];
    Equip = new GameObject[3];
    EquipInfo = new GameObject[3];
    img_TacticsArr_Outline = new Image[11];
    img_TacticsArr_Face = new Image[11];
    objTacticsArr = new GameObject[11];
    // Holds one card per owned unit; SetHaveAllUnitList creates these cards and destroys the old
    // ones.
    objUnitListCard = new GameObject[200];
    Skill = new GameObject[2];
    SkillInfo = new GameObject[2];
    txSkillInfo = new Text[2];
    txSkillName = new Text[2];
    txSkillCoolTime = new Text[2];

    // 전술배치 포지션
    GameObject VisitUnitPos = GameObject.Find("VisitUnitPos");

    // 유닛 목록 Contents 바인딩
    ScrollContents = ScMainMenu.gMainMenu.VisitUnitMenu.transform.FindChild("VisitUnitMenu UI/UnitListScroll/Contents").gameObject;

    // 배치포메이션 정보 오브젝트 가져옴
    objTacticsBoard = ScMainMenu.gMainMenu.VisitUnitMenu.transform.FindChild("VisitUnitMenu UI/TacticsInfo/UnitTacticsBoard").gameObject;

    // 배치포메이션 정보 정렬
    btnTacticsSelect[0] = ScMainMenu.gMainMenu.VisitUnitMenu.transform.FindChild("VisitUnitMenu UI/TacticsInfo/btn_Tactics1_Select").gameObject;
    btnTacticsSelect[1] = ScMainMenu.gMainMenu.VisitUnitMenu.transform.FindChild("VisitUnitMenu UI/TacticsInfo/btn_Tactics2_Select").gameObject;
    btnTacticsSelect[2] = ScMainMenu.gMainMenu.VisitUnitMenu.transform.FindChild("VisitUnitMenu UI/TacticsInfo/btn_Tactics3_Select").gameObject;

    // 유닛정보 오브젝트 가져옴
    UnitInfo = ScMainMenu.gMainMenu.VisitUnitMenu.transform.FindChild("VisitUnitMenu UI/UnitInfo").gameObject;
    // 배치포메이션 정보 오브젝트 가져옴
    TacticsInfo = ScMainMenu.gMainMenu.VisitUnitMenu.transform.FindChild("VisitUnitMenu UI/TacticsInfo").gameObject;

    // 유저정보 유닛 위치 가져옴
    vUnitInfoPos = ScMainMenu.gMainMenu.VisitUnitMenu.transform.FindChild("VisitUnitDetails UnitPos/Unit0").localPosition;
    // The detail model's local position and rotation are read once here and reused for each model
    // that SetVisitUnitDetailsMenu spawns.
    qUnitInfoRot = ScMainMenu.gMainMenu.VisitUnitMenu.transform.FindChild("VisitUnitDetails UnitPos/Unit0").localRotation;

    // 경험치 바 찾아옴
    imgExpGauge = ScMainMenu.gMainMenu.VisitMenu.transform.FindChild("VisitTownMenu UI/img_ExpGaege").GetComponent<Image>();
    // 유저이미지 가져옴
    imgUserImage = ScMainMenu.gMainMenu.VisitMenu.transform.FindChild("VisitTownMenu UI/img_BG4/img_User").GetComponent<Image>();
    // 유저이름 찾아옴
    txUserName = ScMainMenu.gMainMenu.VisitMenu.transform.FindChild("VisitTownMenu UI/img_BG5/tx_UserName").GetComponent<Text>();
    // 유저레벨 찾아옴
    txUserLv = ScMainMenu.gMainMenu.VisitMenu.transform.FindChild("VisitTownMenu UI/img_BG5/tx_UserLv").GetComponent<Text>();

    // 유저정보카메라 가져옴
    _VisitTownMenuCamera = ScMainMenu.gMainMenu.VisitMenu.transform.FindChild("VisitTownMenu Camera").GetComponent<Camera>();
    // ProcMouseButtonUp raycasts from these two cameras, one for each screen.
    _VisitUnitMenuCamera = ScMainMenu.gMainMenu.VisitUnitMenu.transform.FindChild("VisitUnitMenu Camera").GetComponent<Camera>();

    // 아이템 버튼 오브젝트 가져옴
    Equip[0] = UnitInfo.transform.FindChild("Item1/EquipItem").gameObject;
    Equip[1] = UnitInfo.transform.FindChild("Item2/EquipItem").gameObject;
    Equip[2] = UnitInfo.transform.FindChild("Item3/EquipItem").gameObject;
    // 장비정보 찾아옴
    EquipInfo[0] = UnitInfo.transform.FindChild("Item1Info").gameObject;
    EquipInfo[1] = UnitInfo.transform.FindChild("Item2Info").gameObject;
    EquipInfo[2] = UnitInfo.transform.FindChild("Item3Info").gameObject;
    // 특성버튼 찾아옴
    Speciality = UnitInfo.transform.FindChild("Speciality/btn_Speciality").gameObject;
    // 스킬버튼 찾아옴
    Skill[0] = UnitInfo.transform.FindChild("ActiveSkill/btn_Skill").gameObject;
    Skill[1] = UnitInfo.transform.FindChild("PassiveSkill/btn_Skill").gameObject;
    // 특성정보 찾아옴
    SpecialityInfo = UnitInfo.transform.FindChild("SpecialityInfo").gameObject;
    SkillInfo[0] = UnitInfo.transform.FindChild("ActiveSkillInfo").gameObject;
    SkillInfo[1] = UnitInfo.transform.FindChild("PassiveSkillInfo").gameObject;
    // 특성 텍스트 설정
    txSpecialityInfo = SpecialityInfo.transform.FindChild("tx_Info").GetComponent<Text>();
    txSpecialityName = SpecialityInfo.transform.FindChild("tx_Name").GetComponent<Text>();
    // Each tooltip panel's text components are cached, so later methods only assign strings to
    // them.
    txSkillInfo[0] = SkillInfo[0].transform.FindChild("tx_Info").GetComponent<Text>();
    txSkillInfo[1] = SkillInfo[1].transform.FindChild("tx_Info").GetComponent<Text>();
    txSkillName[0] = SkillInfo[0].transform.FindChild("tx_Name").GetComponent<Text>();
    txSkillName[1] = SkillInfo[1].transform.FindChild("tx_Name").GetComponent<Text>();
    txSkillCoolTime[0] = SkillInfo[0].transform.FindChild("tx_CoolTime").GetComponent<Text>();
    txSkillCoolTime[1] = SkillInfo[1].transform.FindChild("tx_CoolTime").GetComponent<Text>();
    // 배치포메이션 오브젝트,버튼,이미지 찾아옴
    for (int i = 0; i < 11; i++)
    {
      // Slot i maps to a board cell with x = i % 9 and z = i / 9. Slots 0-8 live in cells
      // img_Space00 to img_Space80, slot 9 in img_Space01 and slot 10 in img_Space11.
      int x = i % 9;
      int z = i / 9;
      string strPath1 = "img_Space" + x.ToString() + z.ToString() + "/u" + i.ToString();
      objTacticsArr[i] = objTacticsBoard.transform.FindChild(strPath1).gameObject;
      img_TacticsArr_Outline[i] = objTacticsArr[i].transform.FindChild("img_Outline").GetComponent<Image>();
      img_TacticsArr_Face[i] = objTacticsArr[i].transform.FindChild("img_Face").GetComponent<Image>();
    }
    // Slots 9 and 10 are hidden, leaving nine usable slots, which matches the 0-8 loops and the
    // "order + 1 > 9" checks elsewhere.
    for (int i = 0; i < 11; i++) { if (i + 1 > 9) { objTacticsArr[i].SetActive(false); } }

    // 블록 오브젝트 가져옴
    _pfBlock = Resources.Load("Prefebs/SnMenu/pfBlock") as GameObject;
    _objBloackArr = new GameObject[30];
    for (int b = 0; b < 30; b++)
    {
      _objBloackArr[b] = Instantiate(_pfBlock) as GameObject;
      _objBloackArr[b].name = "block00000" + b.ToString();
      _objBloackArr[b].transform.SetParent(objTacticsBoard.transform);
      // Markers use the same local offset (0, 0, -1) that is applied to slot images when those are
      // moved between cells.
      _objBloackArr[b].transform.localPosition = new Vector3(0, 0, -1);
      _objBloackArr[b].transform.localScale = Vector3.one;
      _objBloackArr[b].SetActive(false);
    }

    // 마을캐릭터 위치값 찾아옴
    for (int i = 0; i < 9; i++)
    {
      // Only town positions 0-8 are read, so entries 9 and 10 of vUnitPos and qUnitRot keep their
      // default values.
      vUnitPos[i] = VisitUnitPos.transform.FindChild("Unit" + i).transform.position;
      qUnitRot[i] = VisitUnitPos.transform.FindChild("Unit" + i).transform.rotation;
    }
    
    // 유닛 버튼 가져옴
    btn[btn_UnitMenu] = ScMainMenu.gMainMenu.VisitMenu.transform.FindChild("VisitTownMenu UI/btn_UnitMenu").GetComponent<Button>();
    // 대전 버튼 가져옴
    btn[btn_Battle] = ScMainMenu.gMainMenu.VisitMenu.transform.FindChild("VisitTownMenu UI/btn_Battle").GetComponent<Button>();
    // 선물 버튼 가져옴
    btn[btn_Gift] = ScMainMenu.gMainMenu.VisitMenu.transform.FindChild("VisitTownMenu UI/btn_Gift1").GetComponent<Button>();
    // 배치포메이션 버튼 가져옴
    btn[btn_Tactics1] = ScMainMenu.gMainMenu.VisitUnitMenu.transform.FindChild("VisitUnitMenu UI/TacticsInfo/btn_Tactics1").GetComponent<Button>();
    btn[btn_Tactics2] = ScMainMenu.gMainMenu.VisitUnitMenu.transform.FindChild("VisitUnitMenu UI/TacticsInfo/btn_Tactics2").GetComponent<Button>();
    btn[btn_Tactics3] = ScMainMenu.gMainMenu.VisitUnitMenu.transform.FindChild("VisitUnitMenu UI/TacticsInfo/btn_Tactics3").GetComponent<Button>();
    // 장비버튼 가져옴
    btn[btn_Item1] = Equip[0].GetComponent<Button>();
    btn[btn_Item2] = Equip[1].GetComponent<Button>();
    btn[btn_Item3] = Equip[2].GetComponent<Button>();
    // 특성버튼 가져옴
    btn[btn_Speciality] = Speciality.GetComponent<Button>();
    // 스킬버튼 가져옴
    btn[btn_ActiveSkill] = Skill[0].GetComponent<Button>();
    btn[btn_PassiveSkill] = Skill[1].GetComponent<Button>();
    // 유닛목록 필터버튼 가져옴
    btn[btn_SortType] = ScMainMenu.gMainMenu.VisitUnitMenu.transform.FindChild("VisitUnitMenu UI/btn_SortType").GetComponent<Button>();
    btn[btn_SortGrade] = ScMainMenu.gMainMenu.VisitUnitMenu.transform.FindChild("VisitUnitMenu UI/btn_SortGrade").GetComponent<Button>();
    // 친구요청보내기 버튼 가져옴
    btn[btn_AddFriend] = ScMainMenu.gMainMenu.VisitMenu.transform.FindChild("VisitTownMenu UI/btn_AddFriend").GetComponent<Button>();
    // 닫기버튼 가져옴
    btn[btn_Close] = ScMainMenu.gMainMenu.VisitUnitMenu.transform.FindChild("VisitUnitMenu UI/UnitInfo/btn_Close").GetComponent<Button>();

    // 유닛정보 초기 비활성화 설정
    UnitInfo.SetActive(false);

    // 버튼 이벤트 메서드리스너
    btn[btn_UnitMenu].onClick.AddListener(() => { EventTownMenuButton(btn_UnitMenu); });
    btn[btn_Battle].onClick.AddListener(() => { EventTownMenuButton(btn_Battle); });
    btn[btn_Gift].onClick.AddListener(() => { EventTownMenuButton(btn_Gift); });
    btn[btn_Tactics1].onClick.AddListener(() => { EventTownMenuButton(btn_Tactics1); });
    btn[btn_Tactics2].onClick.AddListener(() => { EventTownMenuButton(btn_Tactics2); });
    btn[btn_Tactics3].onClick.AddListener(() => { EventTownMenuButton(btn_Tactics3); });
    btn[btn_Item1].onClick.AddListener(() => { EventTownMenuButton(btn_Item1); });
    btn[btn_Item2].onClick.AddListener(() => { EventTownMenuButton(btn_Item2); });
    btn[btn_Item3].onClick.AddListener(() => { EventTownMenuButton(btn_Item3); });
    btn[btn_Speciality].onClick.AddListener(() => { EventTownMenuButton(btn_Speciality); });
    btn[btn_ActiveSkill].onClick.AddListener(() => { EventTownMenuButton(btn_ActiveSkill); });
    btn[btn_PassiveSkill].onClick.AddListener(() => { EventTownMenuButton(btn_PassiveSkill); });
    btn[btn_SortType].onClick.AddListener(() => { EventTownMenuButton(btn_SortType); });
    btn[btn_SortGrade].onClick.AddListener(() => { EventTownMenuButton(btn_SortGrade); });
    btn[btn_AddFriend].onClick.AddListener(() => { EventTownMenuButton(btn_AddFriend); });
    btn[btn_Close].onClick.AddListener(() => { EventTownMenuButton(btn_Close); });

    // These objects are kept so their visibility can be toggled; btn_Gift1 is the same object
    // whose Button is wired above.
    _objSendGift1 = ScMainMenu.gMainMenu.VisitMenu.transform.FindChild("VisitTownMenu UI/btn_Gift1").gameObject;
    _objSendGift2 = ScMainMenu.gMainMenu.VisitMenu.transform.FindChild("VisitTownMenu UI/btn_Gift2").gameObject;
    _objAddFriend = ScMainMenu.gMainMenu.VisitMenu.transform.FindChild("VisitTownMenu UI/btn_AddFriend").gameObject;

    // 유닛목록 정렬버튼 가져옴
    _imgSortType = ScMainMenu.gMainMenu.VisitUnitMenu.transform.FindChild("VisitUnitMenu UI/btn_SortType").GetComponent<Image>();
    _imgSortGrade = ScMainMenu.gMainMenu.VisitUnitMenu.transform.FindChild("VisitUnitMenu UI/btn_SortGrade").GetComponent<Image>();
    // Sprite 1 is shown for ascending order and sprite 2 for descending order, as set in
    // EventTownMenuButton and InitCardSort.
    _spSortType1 = Resources.Load("Images/VisitUI/Img_BTN_SortType_01", typeof(Sprite)) as Sprite;
    _spSortType2 = Resources.Load("Images/VisitUI/Img_BTN_SortType_02", typeof(Sprite)) as Sprite;
    _spSortGrade1 = Resources.Load("Images/VisitUI/Img_BTN_SortGrade_01", typeof(Sprite)) as Sprite;
    _spSortGrade2 = Resources.Load("Images/VisitUI/Img_BTN_SortGrade_02", typeof(Sprite)) as Sprite;
  }

  /// <summary> 툴팁 도우미 활성화 유틸 </summary>
  public void ActivateToolTip(GameObject obj)
  {
    // The panel is activated only when it is hidden in the hierarchy, so clicking an already
    // visible tooltip's button leaves it shown.
    if (!obj.activeInHierarchy)
      obj.SetActive(true);
  }
  /// <summary> 툴팁 비활성화 유틸 </summary>
  public void DeactivateToolTip()
  {
    // Hides all six tooltip panels together; ProcMouseButtonDown calls this on each left press in
    // the unit view.
    EquipInfo[0].SetActive(false);
    EquipInfo[1].SetActive(false);
    EquipInfo[2].SetActive(false);
    SpecialityInfo.SetActive(false);
    SkillInfo[0].SetActive(false);
    SkillInfo[1].SetActive(false);
  }

  /// <summary> 방문 메뉴의 액션을 조정한다. </summary>
  public void ProcVisitMenu()
  {
    // Input.GetMouseButtonDown and GetMouseButtonUp are true only during the frame in which the
    // button changes state. This pair must therefore be called once per frame for clicks to be
    // seen, and each handler checks the current screen itself.
    ProcMouseButtonDown();
    ProcMouseButtonUp();
  }
  /// <summary> 버튼 액션 조작 (눌렀을때) </summary>
  public void ProcMouseButtonDown()
  {
    // The last entry of MenuDepth is the current screen; presses are handled only on the unit
    // view.
    if (ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1] != (int)ENUM_SCENE_STEP.STEP_MAIN_OTHERPROFILE)
      return;

    // Tooltip buttons fire on release, so hiding every tooltip on the press closes the old panel
    // before the click opens a new one.
    if (Input.GetMouseButtonDown(0))
    {
      // 버튼위에 마우스 올렸을 때 팝업창이 같이 눌리는 현상 방지
      DeactivateToolTip();
    }
  }
  /// <summary> 버튼 액션 조작 (놓았을때) </summary>
  public void ProcMouseButtonUp()
  {
    // 현재 위치가 유저정보 or 배치포메이션 일 때
    if (ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1] != (int)ENUM_SCENE_STEP.STEP_MAIN_FRIEND_VISIT && 
        ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1] != (int)ENUM_SCENE_STEP.STEP_MAIN_OTHERPROFILE)
      return;

    // 마우스 왼쪽버튼을 놓았을 때
    if (Input.GetMouseButtonUp(0))
    {
      // 현재 위치 조정
      switch (ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1])
      {
        // On the town screen, a ray is cast from the town camera along the pointer, with a reach
        // of 200 units.
        case (int)ENUM_SCENE_STEP.STEP_MAIN_FRIEND_VISIT:
          // 마을 유닛을 눌렀을 때 애니메이션 재생
          Ray ray1 = _VisitTownMenuCamera.ScreenPointToRay(Input.mousePosition);
          RaycastHit hit1;
          if (Physics.Raycast(ray1, out hit1, 200.0f))
          {
            // Collider names starting with "c" are treated as characters. The text after the first
            // four characters is parsed as the town index, matching the "char" + i names given in
            // SetVisitTownObj; for example, "char2" gives 2.
            if (hit1.collider.name.Substring(0, 1) == "c")
            {
              // nSelectCharNum indexes both _AniTownChar and nVisitModelNum, which SetVisitTownObj
              // and SetHaveAllUnit fill with the same list index.
              nSelectCharNum = int.Parse(hit1.collider.name.Substring(4));
              // 선택 유닛의 클릭 애니메이션 재생
              if (_AniTownChar[nSelectCharNum].GetClip("Unit" + nVisitModelNum[nSelectCharNum].ToString() + "Win") != null)
              {
                // Clip names are "Unit" + model number + suffix. A Win clip is preferred, so model
                // 5 plays Unit5Win if the Animation has it and Unit5Att otherwise.
                strNowAni = "Unit" + nVisitModelNum[nSelectCharNum].ToString() + "Win";
                _AniTownChar[nSelectCharNum].CrossFade(strNowAni);
              }
              else
              {
                // The Att clip is the fallback when there is no Win clip. CrossFade blends from
                // the current clip, and the Idle clip queued after it returns the character to its
                // loop.
                strNowAni = "Unit" + nVisitModelNum[nSelectCharNum].ToString() + "Att";
                _AniTownChar[nSelectCharNum].CrossFade(strNowAni);
              }
              // 이후 Idle 애니메이션 재생
              _AniTownChar[nSelectCharNum].PlayQueued("Unit" + nVisitModelNum[nSelectCharNum].ToString() + "Idle");
            }
          }
          break;

        // On the unit view, the detail model is named "char" + image number, so the parsed number
        // is an image number. It goes straight into the clip name, unlike the town case, which
        // looks the number up through nVisitModelNum.
        case (int)ENUM_SCENE_STEP.STEP_MAIN_OTHERPROFILE:
          // 유저정보 유닛을 눌렀을 때 애니메이션 재생
          Ray ray2 = _VisitUnitMenuCamera.ScreenPointToRay(Input.mousePosition);
          RaycastHit hit2;
          if (Physics.Raycast(ray2, out hit2, 200.0f))
          {
            if (hit2.collider.name.Substring(0, 1) == "c")
            {
              nSelectCharNum = int.Parse(hit2.collider.name.Substring(4));
              // 선택 유닛의 클릭 애니메이션 재생
              if (_AniDetails.GetClip("Unit" + nSelectCharNum + "Win") != null)
              {
                // Same Win-then-Att choice as the town case, applied to the single Animation of
                // the detail model.
                strNowAni = "Unit" + nSelectCharNum + "Win";
                _AniDetails.CrossFade(strNowAni);
              }
              else
              {
                strNowAni = "Unit" + nSelectCharNum + "Att";
                _AniDetails.CrossFade(strNowAni);
              }
              // 이후 Idle 애니메이션 재생
              _AniDetails.PlayQueued("Unit" + nSelectCharNum + "Idle");
            }
          }
          break;
      }
    }
  }

  /// <summary> 서버로 부터 받아온 유닛정보를 대입시킴 </summary>
  public void SetHaveAllUnit(int AddData, string strID)
  {
    // 유닛보유 수 불러옴
    nNowAllUnitNum = (ScNetMgr.guNetMgr.GetNetResultDataStr().Length - 1) / 26;
    // The reply is read as 26 fields per unit after one leading field, so the unit count is
    // (Length - 1) / 26 with integer division. The formation string sits third from the end and
    // the block formation number second from the end. A 56-field reply gives 2 units, with the
    // formation string at index 53 and the block formation at 54.
    nTacticsIndex = ScNetMgr.guNetMgr.GetNetResultDataStr().Length - 3;
    // The friend-request button is shown only when field 4 is "0" and the visited ID differs from
    // the user's own; visiting one's own ID hides it.
    if (ScNetMgr.guNetMgr.GetNetResultDataStr()[4].ToString() == "0" && strID != ScGData.gData.strUserSeq)
    {
      _objAddFriend.SetActive(true);
    }
    else
    {
      _objAddFriend.SetActive(false);
    }

    #region 스트링 데이터에서 유닛 기본정보 가져옴 (레벨,경험치,이미지,배열넘버,등급 등)
    // 팀순서 초기화
    for (int i = 0; i < 200; i++)
    {
      // Every unit row starts at 99 (not placed) in all three formations. Rows beyond the parsed
      // count therefore never match a slot in the deploy pass below.
      nTeamOrder[0, i] = 99;
      nTeamOrder[1, i] = 99;
      nTeamOrder[2, i] = 99;
    }
    // 회원정보 유닛정보에Append
    for (int i = 0; i < nNowAllUnitNum; i++)
    {
      // Unit i's fields start at 26 × i + 1 + AddData, so AddData shifts the whole block. For i =
      // 1 and AddData = 0, the sequence is at 27, the ID at 28 and the equipment IDs at 34-36.
      nUnitSeq[i] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26 * i + 1 + AddData].ToString());
      nID[i] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26 * i + 2 + AddData].ToString());
      nLv[i] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26 * i + 3 + AddData].ToString());
      nExp[i] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26 * i + 4 + AddData].ToString());
      nPowerUpNum[i] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26 * i + 5 + AddData].ToString());
      nPowerUpBonus[i] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26 * i + 6 + AddData].ToString());
      nAwakeningNum[i] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26 * i + 7 + AddData].ToString());
      // Within a block, offsets 8-10 are equipment IDs, 11-13 the slot in each formation, 14-16
      // each item's upgrade level, 17 the awakening bonus and 18-20 the item upgrade experience.
      // Offsets above 20 are not read here.
      nEquipID[0, i] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26 * i + 8 + AddData].ToString());
      nEquipID[1, i] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26 * i + 9 + AddData].ToString());
      nEquipID[2, i] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26 * i + 10 + AddData].ToString());
      nTeamOrder[0, i] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26 * i + 11 + AddData].ToString());
      nTeamOrder[1, i] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26 * i + 12 + AddData].ToString());
      nTeamOrder[2, i] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26 * i + 13 + AddData].ToString());
      nEquipPowerUp[0, i] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26 * i + 14 + AddData].ToString());
      nEquipPowerUp[1, i] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26 * i + 15 + AddData].ToString());
      nEquipPowerUp[2, i] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26 * i + 16 + AddData].ToString());
      nAwakeningBonus[i] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26 * i + 17 + AddData].ToString());
      nEquipPowerUpExp[0, i] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26 * i + 18 + AddData].ToString());
      nEquipPowerUpExp[1, i] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26 * i + 19 + AddData].ToString());
      nEquipPowerUpExp[2, i] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26 * i + 20 + AddData].ToString());
      // GetItemArrNum turns an item ID into a table row. A result of -1 marks no match, and the
      // stat entries for that slot are then left untouched.
      nEquipArrNum[0, i] = ScGData.gData.GetItemArrNum(nEquipID[0, i]);
      nEquipArrNum[1, i] = ScGData.gData.GetItemArrNum(nEquipID[1, i]);
      nEquipArrNum[2, i] = ScGData.gData.GetItemArrNum(nEquipID[2, i]);
      for (int j = 0; j < 2; j++)
      {
        // Each item stat line equals base + add × upgrade level, so a row with base 100, add 20
        // and upgrade 3 gives 160.
        if (nEquipArrNum[0, i] != -1) nEquipStat[0, i, j] = ScGData.gData.nItemBaseStat[j, nEquipArrNum[0, i]] + ScGData.gData.nItemAddStat[j, nEquipArrNum[0, i]] * nEquipPowerUp[0, i];
        if (nEquipArrNum[1, i] != -1) nEquipStat[1, i, j] = ScGData.gData.nItemBaseStat[j, nEquipArrNum[1, i]] + ScGData.gData.nItemAddStat[j, nEquipArrNum[1, i]] * nEquipPowerUp[1, i];
        if (nEquipArrNum[2, i] != -1) nEquipStat[2, i, j] = ScGData.gData.nItemBaseStat[j, nEquipArrNum[2, i]] + ScGData.gData.nItemAddStat[j, nEquipArrNum[2, i]] * nEquipPowerUp[2, i];
      }
      // The table row, image number, move type and grade are looked up from the unit ID. nArrNum
      // then indexes the ScGData unit tables that the detail methods read.
      nImgNum[i] = ScGData.gData.GetImgNum(nID[i]);
      nArrNum[i] = ScGData.gData.GetUnitArrNum(nID[i]);
      nType[i] = ScGData.gData.nType[nArrNum[i]];
      nGrade[i] = ScGData.gData.nGrade[nArrNum[i]];

      // Each stat line of each matched item is routed by its nItemStatID into one of ten per-unit
      // totals using +=. AddStatInfo later zeroes and rebuilds these totals for the unit it
      // displays.
      for (int x = 0; x < 3; x++)
      {
        if (nEquipArrNum[x, i] == -1) continue;

        for (int y = 0; y < 2; y++)
        {
          // Stat IDs not listed in this switch add to no total.
          switch (ScGData.gData.nItemStatID[y, nEquipArrNum[x, i]])
          {
            case 22: // 체력
              nEquipHp[i] += nEquipStat[x, i, y]; break;
            case 11: // 공격력
              nEquipAtt[i] += nEquipStat[x, i, y]; break;
            case 21: // 방어력
              nEquipDef[i] += nEquipStat[x, i, y]; break;
            case 13: // 공격속도
              nEquipAttSpd[i] += nEquipStat[x, i, y]; break;
            case 23: // 저항력
              nEquipRes[i] += nEquipStat[x, i, y]; break;
            case 14: // 추가데미지
              nEquipExtraDmg[i] += nEquipStat[x, i, y]; break;
            case 24: // 쉴드
              nEquipShd[i] += nEquipStat[x, i, y]; break;
            case 15: // 추가치명타확률
              nEquipCriPer[i] += nEquipStat[x, i, y]; break;
            case 12: // 추가치명타데미지
              nEquipCriRate[i] += nEquipStat[x, i, y]; break;
            case 25: // 이동속도
              nEquipMvSpd[i] += nEquipStat[x, i, y]; break;
          }
        }
      }
    }
    #endregion

    #region 배치포메이션 정보 갖고옴 (x,z)
    // The formation string holds 33 two-character pairs, x then z, each a single digit. Pair i
    // belongs to formation i / 11, slot i % 11, so pair 12 uses characters 24 and 25 and goes to
    // formation 1, slot 1.
    for (int i = 0; i < 33; i++)
    {
      nTacticsX[i / 11, i % 11] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[nTacticsIndex].Substring(i * 2, 1).ToString());
      nTacticsZ[i / 11, i % 11] = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[nTacticsIndex].Substring((i * 2) + 1, 1).ToString());
    }
    // The block formation number selects the row of ScGData's block tables that
    // SetOppTacticsArrBlockObj lays out.
    nBlockFormation = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[ScNetMgr.guNetMgr.GetNetResultDataStr().Length - 2]);
    #endregion

    #region 배치 유닛 정보 설정
    // 팀순서 초기화
    for (int i = 0; i < 11; i++)
    {
      // Slot entries reset to 99 so that a slot no unit occupies stays marked as empty.
      nDeployTeamOrder[0, i] = 99;
      nDeployTeamOrder[1, i] = 99;
      nDeployTeamOrder[2, i] = 99;
    }
    // For each unit, formation and slot, a unit whose team order equals the slot is copied to
    // deploy index slot + 11 × formation. Units at 99 never match, because slots only run to 10.
    // If two units held one slot, the later unit in the list would overwrite the earlier one.
    for (int i = 0; i < 200; i++)
    {
      for (int j = 0; j < 11; j++)
      {
        for (int k = 0; k < 3; k++)
        {
          if (nTeamOrder[k, i] == j)
          {
            nDeploySeq[j + (11 * k)] = nUnitSeq[i];
            nDeployID[j + (11 * k)] = nID[i];
            nDeployLv[j + (11 * k)] = nLv[i];
            nDeployExp[j + (11 * k)] = nExp[i];
            nDeployPowUpNum[j + (11 * k)] = nPowerUpNum[i];
            nDeployPowUpBonus[j + (11 * k)] = nPowerUpBonus[i];
            nDeployAwakeningNum[j + (11 * k)] = nAwakeningNum[i];
            nDeployEquipID[0, j + (11 * k)] = nEquipID[0, i];
            nDeployEquipID[1, j + (11 * k)] = nEquipID[1, i];
            nDeployEquipID[2, j + (11 * k)] = nEquipID[2, i];
            nDeployImgNum[j + (11 * k)] = nImgNum[i];
            nDeployArrNum[j + (11 * k)] = nArrNum[i];
            nDeployType[j + (11 * k)] = nType[i];
            nDeployGrade[j + (11 * k)] = nGrade[i];
            // The stored value equals j, which marks slot j of formation k as taken.
            nDeployTeamOrder[k, j] = nTeamOrder[k, i];
          }
        }
      }
    }
    // The town visit list uses formation 0 only, skips empty slots and slots 9-10, and is packed
    // in slot order. nVisitArrNum keeps the slot number, which SetVisitTownObj uses as the town
    // position index.
    nUnitCount = 0;
    for (int i = 0; i < 11; i++)
    {
      if (nDeployTeamOrder[0, i] == 99 || nDeployTeamOrder[0, i] + 1 > 9) continue;

      nVisitImgNum[nUnitCount] = nDeployImgNum[i];
      nVisitArrNum[nUnitCount] = nDeployTeamOrder[0, i];
      // The model number from the unit table later names the animation clips played in
      // ProcMouseButtonUp.
      nVisitModelNum[nUnitCount] = ScGData.gData.nModelNum[nDeployArrNum[i]];
      nUnitCount++;
    }
    #endregion
  }
  /// <summary> 방문 마을에 캐릭터들을 배치한다. </summary>
  public void SetVisitTownObj()
  {
    int i = 0;
    #region 유저 마을에 캐릭터 배치
    // 초기화
    for (i = 0; i < 11; i++)
      if (TownUnit[i] != null) Destroy(TownUnit[i]);

    // 유저마을 캐릭터 배치
    for (i = 0; i < nUnitCount; i++)
    {
      // Only town positions 0-2 get a character, so at most three formation-0 units appear in town
      // even though nine positions are read. TownUnit stays indexed by visit-list position, not by
      // town position.
      if (nVisitArrNum[i] > 2)
        continue;

      // The prefab is chosen by image number and spawned at the town position's world pose, then
      // parented under the visit menu root.
      TownUnit[i] = Instantiate(ScLoadAsset.gAsset.pfChar[nVisitImgNum[i]], vUnitPos[nVisitArrNum[i]], qUnitRot[nVisitArrNum[i]]) as GameObject;
      TownUnit[i].transform.SetParent(ScMainMenu.gMainMenu.VisitMenu.transform);
      // After spawning, the shadow child is re-posed with a fixed rotation and offset.
      TownUnit[i].transform.FindChild("unit/shadow").transform.localRotation = Quaternion.Euler(new Vector3(77.5f, 180, 180));
      TownUnit[i].transform.FindChild("unit/shadow").transform.localPosition = new Vector3(0.0f, 0, -0.18f);
      // Scale multipliers follow the visit-list index. Since i is below 11, i % 11 equals i, so
      // entry 0 is scaled by 1.5 and entries 1 and 2 by 1.35.
      if (i % 11 == 0) TownUnit[i].transform.localScale = TownUnit[i].transform.localScale * 1.5f;
      if (i % 11 == 1) TownUnit[i].transform.localScale = TownUnit[i].transform.localScale * 1.35f;
      if (i % 11 == 2) TownUnit[i].transform.localScale = TownUnit[i].transform.localScale * 1.35f;

      // ProcMouseButtonUp parses this "char" + index name back from a hit collider.
      TownUnit[i].name = "char" + i;
      _AniTownChar[i] = TownUnit[i].transform.FindChild("unit").GetComponent<Animation>();
    }
    #endregion

    #region 친구정보창 텍스트 대입
    // Profile fields are read as 1 = level, 2 = experience and 3 = profile image ID. The image ID
    // is converted through GetImgNum into a face sprite key.
    int nUserLevel = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[1]);
    int nUserExp = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[2]);
    int nUserImageNum = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[3]);
    // 유저이미지 설정
    imgUserImage.sprite = ScGData.gData.sp_UI["UnitFaceS" + ScGData.gData.GetImgNum(nUserImageNum)];
    txUserName.text = ScNetMgr.guNetMgr.GetNetResultHanStr()[0].ToString();
    txUserLv.text = "Lv. " + ScNetMgr.guNetMgr.GetNetResultDataStr()[1].ToString();
    // At level 1 the gauge fills from zero as experience / threshold[0].
    if (nUserLevel == 1)
    {
      float nToNextExp = ScGData.gData.nMaxUserExp[nUserLevel - 1];
      imgExpGauge.fillAmount = nUserExp / nToNextExp;
    }
    else
    {
      // Other levels fill across the band between the previous and current thresholds. With
      // thresholds 200 and 500 and 350 experience, the gauge shows (350 - 200) / (500 - 200) =
      // 0.5, which treats nMaxUserExp as cumulative.
      float nToNextExp = ScGData.gData.nMaxUserExp[nUserLevel - 1];
      float nFromPrevExp = ScGData.gData.nMaxUserExp[nUserLevel - 2];
      float nNowExp = (float)nUserExp;
      imgExpGauge.fillAmount = (nNowExp - nFromPrevExp) / (nToNextExp - nFromPrevExp);
    }
    #endregion
  }
  /// <summary> 배치포메이션 아웃라인 및 얼굴 이미지 갱신 </summary>
  /// <param name="nTacticsNum"></param> 현재 배치포메이션 번호
  public void SetTacticsArr(int nTacticsNum)
  {
    // Refreshes one formation in four steps: face and outline images, slot positions on the board,
    // the selected-tab marker, and the block markers for the stored nBlockFormation.
    SetTacticsArrImg(nTacticsNum);
    SetTacticsArrObj(nTacticsNum);
    SetTacticsButtonUI(nTacticsNum);
    SetOppTacticsArrBlockObj(nTacticsNum, nBlockFormation);
  }
  /// <summary> 배치포메이션 배치 UI </summary>
  /// <param name="tacticsNum"></param> 현재 배치포메이션 번호 
  public void SetTacticsButtonUI(int tacticsNum)
  {
    // All three markers are hidden before the chosen one is shown, leaving one visible. tacticsNum
    // must be 0-2.
    btnTacticsSelect[0].SetActive(false);
    btnTacticsSelect[1].SetActive(false);
    btnTacticsSelect[2].SetActive(false);
    btnTacticsSelect[tacticsNum].SetActive(true);
  }
  /// <summary> 배치포메이션 아웃라인 및 얼굴 이미지 갱신 </summary>
  /// <param name="tacticsNum"></param> 현재 배치포메이션 번호
  public void SetTacticsArrImg(int tacticsNum)
  {
    int i = 0;

    // 유저 배치포메이션 아웃라인, 얼굴 이미지 초기화 (이미지, 오브젝트이름)
    for (i = 0; i < 9; i++)
      objTacticsArr[i].name = i.ToString("00") + "seq0000000000";

    // Slot object names double as state. Each is reset to a two-digit slot + "seq" + ten zeros,
    // then renamed to slot + "seq" + unit sequence when a unit in this formation holds that slot.
    for (i = 0; i < nNowAllUnitNum; i++)
    {
      // 배치포메이션 아웃라인, 얼굴 이미지 설정
      for (int j = 0; j < 9; j++)
      {
        if (nTeamOrder[tacticsNum, i] == j)
        {
          // This also refreshes the deploy image number for the formation's slot, at index
          // formation × 11 + slot.
          nDeployImgNum[tacticsNum * 11 + j] = nImgNum[i];
          img_TacticsArr_Face[j].sprite = ScGData.gData.sp_UI["UnitFaceS" + nImgNum[i]];
          // The outline sprite for each slot comes from ScUnitMenu's tactics outline set.
          img_TacticsArr_Outline[j].sprite = ScUnitMenu.gUnitMenu.sp_OutLine_Tactics[j];
          img_TacticsArr_Face[j].color = Color.white;
          objTacticsArr[j].name = j.ToString("00") + "seq" + nUnitSeq[i];
        }
      }
    }

    // Characters 5-14 of the name are the ten characters after "seq". Ten zeros, as in
    // "03seq0000000000", means no unit was assigned, so both images become fully transparent;
    // otherwise both are opaque white.
    for (i = 0; i < 9; i++)
    {
      // 배치포메이션 아웃라인, 얼굴 이미지 초기화 (색)
      if (objTacticsArr[i].name.Substring(5, 10) == "0000000000")
      {
        img_TacticsArr_Face[i].color = new Color(1f, 1f, 1f, 0f);
        img_TacticsArr_Outline[i].color = new Color(1f, 1f, 1f, 0f);
      }
      else
      {
        img_TacticsArr_Face[i].color = Color.white;
        img_TacticsArr_Outline[i].color = Color.white;
      }
    }
  }
  /// <summary> 배치포메이션 아웃라인 배치 </summary>
  /// <param name="tacticsNum"></param> 현재 배치포메이션 번호
  public void SetTacticsArrObj(int tacticsNum)
  {
    int i = 0;
    string strSpacePos = string.Empty;

    // 유저 배치포메이션 이미지 배치
    for (i = 0; i < 9; i++)
    {
      // The x and z digits are joined into a cell suffix, so x 4 and z 2 gives img_Space42. "88"
      // means unplaced, and the slot object is then left in whatever cell it was in.
      strSpacePos = nTacticsX[tacticsNum, i].ToString() + nTacticsZ[tacticsNum, i].ToString();
      if (strSpacePos == "88") continue;
      objTacticsArr[i].transform.SetParent(objTacticsBoard.transform.FindChild("img_Space" + strSpacePos).transform);
      // Re-parenting and then setting local position (0, 0, -1) centers the slot in its new cell.
      objTacticsArr[i].transform.localPosition = new Vector3(0, 0, -1);
    }
  }
  /// <summary> 배치포메이션 블록 배치 </summary>
  /// <param name="nTacticsNum"></param> 현재 배치포메이션 번호
  public void SetOppTacticsArrBlockObj(int nTacticsNum, int nFormation)
  {
    int i = 0;
    string strSpacePos = string.Empty;
    // 유저 배치포메이션 블록 배치
    for (i = 0; i < 30; i++)
    {
      // Blocks appear only for formation index 2, laid out from row nFormation of ScGData's block
      // tables. For formations 0 and 1, all 30 markers are hidden.
      if (nTacticsNum == 2)
      {
        strSpacePos = ScGData.gData.nBlockTacticsX[nFormation, i].ToString() + ScGData.gData.nBlockTacticsZ[nFormation, i].ToString();
        // "88" marks an unused block entry in that row, and its marker is hidden.
        if (strSpacePos == "88")
        {
          _objBloackArr[i].SetActive(false);
        }
        else
        {
          _objBloackArr[i].transform.SetParent(objTacticsBoard.transform.FindChild("img_Space" + strSpacePos).transform);
          _objBloackArr[i].transform.localPosition = new Vector3(0, 0, -1);
          _objBloackArr[i].SetActive(true);
        }
      }
      else
      {
        _objBloackArr[i].SetActive(false);
      }
    }
  }
  /// <summary> 전술배치 시작값 구함 </summary>
  /// <returns></returns>
  public int GetTacticsStart()
  {
    // Maps the saved formation choice 0, 1 or 2 to the start of its 11-wide slice of the 33 deploy
    // entries; any other value returns -1.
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
  /// <summary> 전술배치 끝값 구함 </summary>
  /// <returns></returns>
  public int GetTacticsEnd()
  {
    // Returns the exclusive end of the same slice, so choice 1 covers 11 up to 22; unknown values
    // return -1.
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
  /// <summary> 전술배치 유닛 UI 표시 </summary>
  public void SetTeamUsing(int n)
  {
    // Cards of units placed in formation n show a badge whose outline and order sprites are keyed
    // by the slot number; unplaced cards hide the badge. Card i must exist for each i below
    // nNowAllUnitNum, so SetHaveAllUnitList has to run first.
    for (int i = 0; i < nNowAllUnitNum; i++)
    {
      if (nTeamOrder[n, i] != 99)
      {
        objUnitListCard[i].transform.FindChild("img_Using").gameObject.SetActive(true);
        objUnitListCard[i].transform.FindChild("img_Using").GetComponent<Image>().sprite = ScGData.gData.sp_UI["Outline" + ScGData.gData.GetUnitCardOutlineNum(nTeamOrder[n, i])];
        objUnitListCard[i].transform.FindChild("img_Using/img_UsingNum").GetComponent<Image>().sprite = ScGData.gData.sp_UI["Order" + nTeamOrder[n, i]];
      }
      else
      {
        objUnitListCard[i].transform.FindChild("img_Using").gameObject.SetActive(false);
      }
    }
  }
  /// <summary> 서버로 부터 받아온 유닛정보를 표시함. </summary>
  public void SetHaveAllUnitList()
  {
    int i = 0;

    // 유닛 리스트 초기화
    for (i = 0; i < 200; i++)
    {
      // Listeners are removed before Destroy, which Unity completes at the end of the frame.
      if (objUnitListCard[i] != null)
      {
        // 버튼 이벤트 리스너 초기화
        objUnitListCard[i].transform.GetComponent<Button>().onClick.RemoveAllListeners();
        Destroy(objUnitListCard[i]);
      }
    }

    // 유닛목록을 구성한다.
    for (i = 0; i < nNowAllUnitNum; i++)
    {
      // The card is parented to the scroll content with unit scale and zero local position, then
      // named "P" + unit sequence.
      objUnitListCard[i] = Instantiate(ScUnitListMenu.gUnitListMenu.pfUnitListCard) as GameObject;
      objUnitListCard[i].transform.SetParent(ScrollContents.transform);
      objUnitListCard[i].transform.localScale = Vector3.one;
      objUnitListCard[i].transform.localPosition = Vector3.zero;
      objUnitListCard[i].name = "P" + nUnitSeq[i];
      objUnitListCard[i].SetActive(true);

      // 카드 클릭 이벤트 정의
      int j = i;
      // The lambda captures j, a fresh copy per iteration. Capturing the shared loop variable i
      // instead would hand every card the final loop count.
      objUnitListCard[i].transform.GetComponent<Button>().onClick.AddListener(() => { EventUnitCard(j); });

      // The badge uses the formation saved in nClientSaveData[2, 0]. Cards not in that formation
      // move to the front of the content, while placed cards keep their creation order.
      if (nTeamOrder[ScClientSaveData.gSaveData.nClientSaveData[2, 0], i] != 99)
      {
        objUnitListCard[i].transform.FindChild("img_Using").gameObject.SetActive(true);
        objUnitListCard[i].transform.FindChild("img_Using").GetComponent<Image>().sprite = ScGData.gData.sp_UI["Outline" + ScGData.gData.GetUnitCardOutlineNum(nTeamOrder[ScClientSaveData.gSaveData.nClientSaveData[2, 0], i])];
        objUnitListCard[i].transform.FindChild("img_Using/img_UsingNum").GetComponent<Image>().sprite = ScGData.gData.sp_UI["Order" + nTeamOrder[ScClientSaveData.gSaveData.nClientSaveData[2, 0], i]];
      }
      else
      {
        objUnitListCard[i].transform.SetAsFirstSibling();
      }
      // Team orders of 9 and above become 99 after the badge is drawn, so later SetTeamUsing calls
      // treat slots 9 and 10 as unplaced.
      if (nTeamOrder[0, i] + 1 > 9) nTeamOrder[0, i] = 99;
      if (nTeamOrder[1, i] + 1 > 9) nTeamOrder[1, i] = 99;
      if (nTeamOrder[2, i] + 1 > 9) nTeamOrder[2, i] = 99;
    }

    for (i = 0; i < nNowAllUnitNum; i++)
    {
      // A second pass decorates each card through ScUnitListMenu with its awakening, upgrade,
      // level, grade and background.
      ScUnitListMenu.gUnitListMenu.SetUnitAwakening(nAwakeningNum[i], objUnitListCard[i]);
      ScUnitListMenu.gUnitListMenu.SetUnitPowerUp(nPowerUpNum[i], objUnitListCard[i]);
      ScUnitListMenu.gUnitListMenu.SetUnitListLV(nLv[i], objUnitListCard[i]);
      ScUnitListMenu.gUnitListMenu.SetUnitListGrade(nGrade[i], objUnitListCard[i]);
      ScUnitListMenu.gUnitListMenu.SetUnitListBG(nID[i], nType[i], objUnitListCard[i]);
    }
  }
  /// <summary> 정렬 초기화</summary>
  public void InitCardSort()
  {
    // Both orders reset to -1 (descending) with their descending sprites, then a type sort runs.
    // With descending order, badged cards come first because they carry the larger 200000 offset.
    nSortType = -1;
    nSortGrade = -1;

    _imgSortType.sprite = _spSortType2;
    _imgSortGrade.sprite = _spSortGrade2;
    SetCardSort(btn_SortType, nSortType, nSortGrade);
  }
  /// <summary> 유닛카드의 유닛 정보를 시각화 시킨다. </summary>
  public void SetVisitUnitDetailsMenu(int n)
  {
    #region 유닛정보 표시
    // The detail panel replaces the formation panel. The previous model is destroyed before a new
    // one is spawned, so only the newest model is kept.
    TacticsInfo.SetActive(false);
    if (objUnitInfoChar != null) Destroy(objUnitInfoChar);
    // The model comes from the index in ScGData.gData.nResultCharaNum, which EventUnitCard sets,
    // while the stats below use n. Model and stats therefore agree only when n equals that index.
    objUnitInfoChar = Instantiate(ScLoadAsset.gAsset.pfChar[nImgNum[ScGData.gData.nResultCharaNum]]) as GameObject;
    objUnitInfoChar.transform.SetParent(ScMainMenu.gMainMenu.VisitUnitMenu.transform);
    objUnitInfoChar.transform.localScale = objUnitInfoChar.transform.localScale * 1.8f;
    objUnitInfoChar.transform.localPosition = vUnitInfoPos;
    objUnitInfoChar.transform.localRotation = qUnitInfoRot;
    // The model is named "char" + image number, and ProcMouseButtonUp parses that number into the
    // clip name.
    objUnitInfoChar.name = "char" + nImgNum[ScGData.gData.nResultCharaNum];
    _AniDetails = objUnitInfoChar.transform.FindChild("unit").GetComponent<Animation>();
    #endregion

    #region 정보창 스탯표시
    int i = 0;
    // Each stat is (base + level gain × (level - 1)) × (1 + 0.06 × upgrade), shown at one tenth.
    // Base HP 1000, gain 50, level 11 and upgrade 2 give 1500 × 1.12 = 1680, shown as 168.
    // AddStatInfo, called at the end, rewrites these labels with equipment added.
    float hp = ScGData.gData.nHp[nArrNum[n]];
    float att = ScGData.gData.nAtt[nArrNum[n]];
    float def = ScGData.gData.nDef[nArrNum[n]];
    hp += ScGData.gData.nLvUpHp[nArrNum[n]] * (nLv[n] - 1);
    att += ScGData.gData.nLvUpAtt[nArrNum[n]] * (nLv[n] - 1);
    def += ScGData.gData.nLvUpDef[nArrNum[n]] * (nLv[n] - 1);
    hp += hp * (0.06f * nPowerUpNum[n]);
    att += att * (0.06f * nPowerUpNum[n]);
    def += def * (0.06f * nPowerUpNum[n]);
    UnitInfo.transform.FindChild("BaseUnitInfo/tx_HP").GetComponent<Text>().text = (hp * 0.1f).ToString("0");
    UnitInfo.transform.FindChild("BaseUnitInfo/tx_Att").GetComponent<Text>().text = (att * 0.1f).ToString("0");
    UnitInfo.transform.FindChild("BaseUnitInfo/tx_Def").GetComponent<Text>().text = (def * 0.1f).ToString("0");
    UnitInfo.transform.FindChild("BaseUnitInfo/tx_AttSpd").GetComponent<Text>().text = ScGData.gData.nAttSpd[nArrNum[n]].ToString();
    UnitInfo.transform.FindChild("BaseUnitInfo/tx_CriDmg").GetComponent<Text>().text = ScGData.gData.nCriDmg[nArrNum[n]].ToString() + "%";
    UnitInfo.transform.FindChild("BaseUnitInfo/tx_MvSpd").GetComponent<Text>().text = ScGData.gData.nMvSpd[nArrNum[n]].ToString();
    #endregion

    #region 장비이미지정보 및 강화수치 반영
    #region 유닛정보창 장비 스텟표시
    for (i = 0; i < 3; i++)
    {
      // Item ID 0 hides the slot's button. A nonzero ID with no table row (-1) skips the slot and
      // leaves its button as it was.
      if (nEquipID[i, n] != 0)
      {
        if (nEquipArrNum[i, n] == -1) continue;
        Equip[i].SetActive(true);
        // ScItemList draws the button's item image, grade frame and upgrade level.
        ScItemList.gItemList.SetItemImg(ScGData.gData.nItemImgNum[nEquipArrNum[i, n]], Equip[i]);
        ScItemList.gItemList.SetItemGrade(ScGData.gData.nItemGrade[nEquipArrNum[i, n]], Equip[i]);
        ScItemList.gItemList.SetItemPowerUp(nEquipPowerUp[i, n], Equip[i]);

        Text txContents = EquipInfo[i].transform.FindChild("tx_Contents").GetComponent<Text>();
        // The tooltip header shows the item name colored by grade, then "+upgrade" and a newline.
        txContents.text = string.Format("<color=#" + ScItemList.gItemList.strItemNameColor[ScGData.gData.nItemGrade[nEquipArrNum[i, n]]] + ">{0}</color> <color=white>+{1}</color>"
                                        , ScGData.gData.strItemName[nEquipArrNum[i, n]]
                                        , nEquipPowerUp[i, n] + "\n");

        int j = 0;
        string strStatName;
        int nStat;
        for (j = 0; j < 2; j++)
        {
          if (nEquipStat[i, n, j] == 0) continue;
          if (j > 0) txContents.text += "\n";
          strStatName = ScGData.gData.strAddStatName[j, nEquipArrNum[i, n]].ToString();
          nStat = nEquipStat[i, n, j];
          txContents.text += string.Format("<color=white><size=23>{0}</size></color>", strStatName + " +");       
          // Attack, defense and HP are recognised by comparing the localized stat name, then shown
          // at one tenth and truncated like the base stats, so 157 shows as 15.
          if (strStatName == ScLoadLanguage.gLoadLanguage.getString("tx_List_Att") ||
              strStatName == ScLoadLanguage.gLoadLanguage.getString("tx_List_Def") ||
              strStatName == ScLoadLanguage.gLoadLanguage.getString("tx_List_Hp")
              )
          {
            nStat = (int)(nStat * 0.1f);
          }
          txContents.text += string.Format("<color=white><size=23>{0}</size></color>", nStat.ToString("N0"));
        }

        // 텍스트 크기 조정
        float fWidth = txContents.preferredWidth;
        // The width is fixed at the preferred width first, so the preferredHeight read next
        // reflects wrapping at that width. The panel then adds 35 to both width and height as
        // padding.
        txContents.GetComponent<RectTransform>().sizeDelta = new Vector2(fWidth, txContents.rectTransform.rect.height);
        float fHeight = txContents.preferredHeight;
        txContents.GetComponent<RectTransform>().sizeDelta = new Vector2(fWidth, fHeight);
        EquipInfo[i].transform.GetComponent<RectTransform>().sizeDelta = new Vector2(fWidth + 35.0f, fHeight + 35.0f);
      }
      else
      {
        Equip[i].SetActive(false);
      }
    }
    #endregion
    #endregion

    #region 특성 정보 표시
    // The speciality icon, description and name all come from the unit's speciality index.
    // ScUnitMenu.SetToolTip receives the panel and its texts, with no cooldown text.
    Speciality.GetComponent<Image>().sprite = ScGData.gData.spSpecialityIconL[ScGData.gData.nSpeciality[nArrNum[n]]];
    // 메뉴 초기화
    txSpecialityInfo.text = ScGData.gData.strSpecialityInfo[ScGData.gData.nSpeciality[nArrNum[n]]];
    txSpecialityName.text = ScGData.gData.strSpecialityName[ScGData.gData.nSpeciality[nArrNum[n]]];
    ScUnitMenu.gUnitMenu.SetToolTip(SpecialityInfo, txSpecialityInfo, txSpecialityName, null);
    #endregion

    #region 스킬 정보 표시
    int[] nSkillID = new int[2];
    Sprite[] spSkillIcon = new Sprite[2];
    // Each unit has two skill IDs: the first is active and the second passive. The value 9999
    // means no skill and hides that button.
    nSkillID[0] = ScGData.gData.nSkillID1[nArrNum[n]];
    nSkillID[1] = ScGData.gData.nSkillID2[nArrNum[n]];
    spSkillIcon[0] = ScGData.gData.spActiveSkillIcon[ScGData.gData.nUSkillIcon[ScGData.gData.GetSkillIArrNum(nSkillID[0])]];
    spSkillIcon[1] = ScGData.gData.spPassiveSkillIcon[ScGData.gData.nUSkillIcon[ScGData.gData.GetSkillIArrNum(nSkillID[1])]];
    // 정보 초기화
    for (int j = 0; j < 2; j++)
    {
      if (nSkillID[j] == 9999)
      {
        Skill[j].SetActive(false);
      }
      else
      {
        Skill[j].GetComponent<Image>().sprite = spSkillIcon[j];
        Skill[j].SetActive(true);
        float fCoolTime = ScGData.gData.fUSkillCoolTime[ScGData.gData.GetSkillIArrNum(nSkillID[j])];
        string strName = ScGData.gData.strSkillName[ScGData.gData.GetSkillIArrNum(nSkillID[j])];
        string strInfo = ScGData.gData.strSkillText[ScGData.gData.GetSkillIArrNum(nSkillID[j])];
        string[] splitTE = { "--" };
        // The skill data string is split on "--" and its last piece dropped; for each remaining
        // piece, the third "-" field is parsed as a number. Nonzero values become orange text and
        // zeros become empty. Unused placeholders stay null, which string.Format prints as
        // nothing.
        string[] split1 = ScGData.gData.strUSkillData[0, ScGData.gData.GetSkillIArrNum(nSkillID[j])].Split(splitTE, System.StringSplitOptions.None);
        int k = 0;
        string[] strSplit1 = new string[5];
        for (k = 0; k < split1.Length - 1; k++)
        {
          string[] split2 = split1[k].Split('-');
          strSplit1[k] = int.Parse(split2[2]).ToString();
          if (strSplit1[k] != "0") strSplit1[k] = "<color=#ff6609>" + strSplit1[k] + " </color>";
          else strSplit1[k] = string.Empty;
        }
        // strSkillText serves as a format string whose placeholders {0}-{4} are filled with the
        // parsed values.
        txSkillInfo[j].text = string.Format(strInfo, strSplit1[0], strSplit1[1], strSplit1[2], strSplit1[3], strSplit1[4]);
        txSkillName[j].text = string.Format("<color=#3acfd1>{0}</color>", strName);
        // Only the active skill shows a cooldown line; the passive skill's cooldown text is
        // cleared.
        if (j < 1)
        {
          txSkillCoolTime[j].text = string.Format("<color=#ff6609>{0}</color>", ScLoadLanguage.gLoadLanguage.getString("tx_SkillCoolTime") + " : " + fCoolTime);
        }
        else
        {
          txSkillCoolTime[j].text = null;
        }

        ScUnitMenu.gUnitMenu.SetToolTip(SkillInfo[j], txSkillInfo[j], txSkillName[j], txSkillCoolTime[j]);
      }
    }
    #endregion


    // Recomputes the stats with equipment included and makes the panel visible.
    AddStatInfo(n);
  }

  /// <summary> 추가 스탯 정보를 표시하는 메서드이다. </summary>
  /// <param name="n"></param>
  public void AddStatInfo(int n)
  {
    int i = 0;
    // Uses the same base, level and upgrade formula as SetVisitUnitDetailsMenu; the labels written
    // here are the ones left on screen.
    float hp = ScGData.gData.nHp[nArrNum[n]];
    float att = ScGData.gData.nAtt[nArrNum[n]];
    float def = ScGData.gData.nDef[nArrNum[n]];
    hp += ScGData.gData.nLvUpHp[nArrNum[n]] * (nLv[n] - 1);
    att += ScGData.gData.nLvUpAtt[nArrNum[n]] * (nLv[n] - 1);
    def += ScGData.gData.nLvUpDef[nArrNum[n]] * (nLv[n] - 1);
    hp += hp * (0.06f * nPowerUpNum[n]);
    att += att * (0.06f * nPowerUpNum[n]);
    def += def * (0.06f * nPowerUpNum[n]);

    #region 장비 종합
    // Totals for unit n are zeroed and rebuilt from nEquipStat, so repeated calls do not stack.
    // Other units' totals are untouched.
    nEquipHp[n] = 0;
    nEquipAtt[n] = 0;
    nEquipDef[n] = 0;
    nEquipAttSpd[n] = 0;
    nEquipRes[n] = 0;
    nEquipExtraDmg[n] = 0;
    nEquipShd[n] = 0;
    nEquipCriPer[n] = 0;
    nEquipCriRate[n] = 0;
    nEquipMvSpd[n] = 0;
    for (i = 0; i < 3; i++)
    {
      if (nEquipArrNum[i, n] == -1) continue;
      for (int j = 0; j < 2; j++)
      {
        // Stat IDs route into the same ten totals as in SetHaveAllUnit, and unlisted IDs are
        // ignored.
        switch (ScGData.gData.nItemStatID[j, nEquipArrNum[i, n]])
        {
          case 22: // 체력
            nEquipHp[n] += nEquipStat[i, n, j]; break;
          case 11: // 공격력
            nEquipAtt[n] += nEquipStat[i, n, j]; break;
          case 21: // 방어력
            nEquipDef[n] += nEquipStat[i, n, j]; break;
          case 13: // 공격속도
            nEquipAttSpd[n] += nEquipStat[i, n, j]; break;
          case 23: // 저항력
            nEquipRes[n] += nEquipStat[i, n, j]; break;
          case 14: // 추가데미지
            nEquipExtraDmg[n] += nEquipStat[i, n, j]; break;
          case 24: // 쉴드
            nEquipShd[n] += nEquipStat[i, n, j]; break;
          case 15: // 추가치명타확률
            nEquipCriPer[n] += nEquipStat[i, n, j]; break;
          case 12: // 추가치명타데미지
            nEquipCriRate[n] += nEquipStat[i, n, j]; break;
          case 25: // 이동속도
            nEquipMvSpd[n] += nEquipStat[i, n, j]; break;
        }
      }
    }
    #endregion

    #region 추가 스탯정보 갱신
    // 유닛 종류
    UnitInfo.transform.FindChild("UnitDetailsEmblem/img_TypeEmblem").GetComponent<Image>().sprite = Resources.Load("Images/UnitDetails/Unit_BG_UnitType" + nType[n], typeof(Sprite)) as Sprite;

    // 이름 + 강화
    UnitInfo.transform.FindChild("BaseUnitInfo/tx_Name").GetComponent<Text>().text = ScGData.gData.strUnitTitle[nArrNum[n]] + "  " + ScGData.gData.strUnitName[nArrNum[n]] + " +" + nPowerUpNum[n];

    // 레벨
    UnitInfo.transform.FindChild("BaseUnitInfo/tx_NowLV").GetComponent<Text>().text = nLv[n].ToString();
    // The maximum level label is fixed at 30.
    UnitInfo.transform.FindChild("BaseUnitInfo/tx_MaxLV").GetComponent<Text>().text = (30).ToString();

    // 체력
    UnitInfo.transform.FindChild("BaseUnitInfo/tx_HP").GetComponent<Text>().text = ((hp + nEquipHp[n]) * 0.1).ToString("0");
    // HP, attack and defense show (stat + equipment) at one tenth, so HP 1680 with +200 from
    // equipment reads 188.
    UnitInfo.transform.FindChild("BaseUnitInfo/tx_Att").GetComponent<Text>().text = ((att + nEquipAtt[n]) * 0.1).ToString("0");
    UnitInfo.transform.FindChild("BaseUnitInfo/tx_Def").GetComponent<Text>().text = ((def + nEquipDef[n]) * 0.1).ToString("0");
    // 사거리
    ScUnitMenu.gUnitMenu.ChageToHanAttRange(ScGData.gData.nAttMaxRange[nArrNum[n]], UnitInfo.transform.FindChild("BaseUnitInfo/tx_AttRange").GetComponent<Text>());
    // 공격속도
    UnitInfo.transform.FindChild("BaseUnitInfo/tx_AttSpd").GetComponent<Text>().text = (ScGData.gData.nAttSpd[nArrNum[n]] + nEquipAttSpd[n]).ToString();
    // 추가데미지
    UnitInfo.transform.FindChild("BaseUnitInfo/tx_ExtraDmg").GetComponent<Text>().text = (nEquipExtraDmg[n]).ToString();
    // 치명타 데미지
    UnitInfo.transform.FindChild("BaseUnitInfo/tx_CriDmg").GetComponent<Text>().text = (ScGData.gData.nCriDmg[nArrNum[n]] + nEquipCriRate[n]).ToString() + "%";
    // 이동속도
    UnitInfo.transform.FindChild("BaseUnitInfo/tx_MvSpd").GetComponent<Text>().text = (ScGData.gData.nMvSpd[nArrNum[n]] + nEquipMvSpd[n]).ToString();

    // 체력 추가
    if (nEquipHp[n] == 0) UnitInfo.transform.FindChild("BaseUnitInfo/tx_AddHP").GetComponent<Text>().text = string.Empty;
    else UnitInfo.transform.FindChild("BaseUnitInfo/tx_AddHP").GetComponent<Text>().text = "( + " + ((int)((nEquipHp[n]) * 0.1f)).ToString("N0") + " )";
    // Bonus labels stay empty when their total is zero. HP, attack and defense bonuses are shown
    // at one tenth and truncated; the other bonuses are shown as raw values.
    if (nEquipAtt[n] == 0) UnitInfo.transform.FindChild("BaseUnitInfo/tx_AddAtt").GetComponent<Text>().text = string.Empty;
    else UnitInfo.transform.FindChild("BaseUnitInfo/tx_AddAtt").GetComponent<Text>().text = "( + " + ((int)((nEquipAtt[n]) * 0.1f)).ToString("N0") + " )";
    if (nEquipDef[n] == 0) UnitInfo.transform.FindChild("BaseUnitInfo/tx_AddDef").GetComponent<Text>().text = string.Empty;
    else UnitInfo.transform.FindChild("BaseUnitInfo/tx_AddDef").GetComponent<Text>().text = "( + " + ((int)((nEquipDef[n]) * 0.1f)).ToString("N0") + " )";
    // Range has no equipment bonus, so its bonus label is always cleared.
    UnitInfo.transform.FindChild("BaseUnitInfo/tx_AddAttRange").GetComponent<Text>().text = string.Empty;
    if (nEquipAttSpd[n] == 0) UnitInfo.transform.FindChild("BaseUnitInfo/tx_AddAttSpd").GetComponent<Text>().text = string.Empty;
    else UnitInfo.transform.FindChild("BaseUnitInfo/tx_AddAttSpd").GetComponent<Text>().text = "( + " + nEquipAttSpd[n] + " )";
    if (nEquipExtraDmg[n] == 0) UnitInfo.transform.FindChild("BaseUnitInfo/tx_AddExtraDmg").GetComponent<Text>().text = string.Empty;
    else UnitInfo.transform.FindChild("BaseUnitInfo/tx_AddExtraDmg").GetComponent<Text>().text = "( + " + nEquipExtraDmg[n] + " )";
    if (nEquipCriRate[n] == 0) UnitInfo.transform.FindChild("BaseUnitInfo/tx_AddCriDmg").GetComponent<Text>().text = string.Empty;
    else UnitInfo.transform.FindChild("BaseUnitInfo/tx_AddCriDmg").GetComponent<Text>().text = "( + " + nEquipCriRate[n] + " )";
    if (nEquipMvSpd[n] == 0) UnitInfo.transform.FindChild("BaseUnitInfo/tx_AddMvSpd").GetComponent<Text>().text = string.Empty;
    else UnitInfo.transform.FindChild("BaseUnitInfo/tx_AddMvSpd").GetComponent<Text>().text = "( + " + nEquipMvSpd[n] + " )";

    // The panel is shown only after its labels have been filled.
    UnitInfo.SetActive(true);
    #endregion
  }
  /// <summary> 유닛카드 정렬 (TypeSort : 기동력 순,GradeSort : 희귀도 순) </summary>
  /// <param name="nSort">분류</param>
  /// <param name="nSortT">기동력정렬</param>
  /// <param name="nSortG">등급</param>
  public void SetCardSort(int nSort, int nSortT, int nSortG)
  {
    // Sorting works on separate arrays of keys and card indices; the cards themselves are
    // reordered only at the end.
    int[] nCardValue = new int[nNowAllUnitNum];
    int[] nCardNum = new int[nNowAllUnitNum];
    int m = 0;
    int n = 0;

    for (m = 0; m < nNowAllUnitNum; m++)
    {
      if (nSort == btn_SortType)
      {
        // The key packs fields by place value. A type sort uses type × 10000 + grade × 1000 +
        // upgrade × 100 + level, and a grade sort swaps type and grade, so type 2, grade 3,
        // upgrade 1, level 15 gives 23115. Fields stay separate only while level is below 100 and
        // upgrade, grade and type are each below 10.
        nCardValue[m] = (nType[m] * 10000) + (nGrade[m] * 1000) + (nPowerUpNum[m] * 100) + nLv[m];
      }
      else
      {
        nCardValue[m] = (nGrade[m] * 10000) + (nType[m] * 1000) + (nPowerUpNum[m] * 100) + nLv[m];
      }
      nCardNum[m] = m;
      // Cards with a hidden badge get +100000 and badged cards +200000, so badged cards group
      // together: above the rest when descending, below when ascending. The example card, if
      // badged, becomes 223115.
      if (!objUnitListCard[m].transform.FindChild("img_Using").gameObject.activeInHierarchy)
      {
        nCardValue[m] += 100000;
      }
      else
      {
        nCardValue[m] += 200000;
      }
    }
    if (nSort == btn_SortType)
    {
      // An order value of 1 sorts ascending; any other value sorts descending.
      _nSortOrder = nSortT;
    }
    else
    {
      _nSortOrder = nSortG;
    }
    // 정렬을 수행하는 반복문
    for (m = 0; m < nNowAllUnitNum - 1; m++)
    {
      // This is a bubble sort. Its strict comparisons never swap equal keys, so ties keep their
      // card index order.
      for (n = 0; n < nNowAllUnitNum - 1 - m; n++)
      {
        // 오름차순정렬
        if (_nSortOrder == 1)
        {
          if (nCardValue[n] > nCardValue[n + 1])
          {
            // 정렬 번호 스왑
            int nSwapPos = nCardValue[n];
            nCardValue[n] = nCardValue[n + 1];
            nCardValue[n + 1] = nSwapPos;
            // 정렬 순서 스왑
            int nSwapNum = nCardNum[n];
            nCardNum[n] = nCardNum[n + 1];
            nCardNum[n + 1] = nSwapNum;
          }
        }
        else
        {
          if (nCardValue[n] < nCardValue[n + 1])
          {
            // 정렬 번호 스왑
            int nSwapPos = nCardValue[n];
            nCardValue[n] = nCardValue[n + 1];
            nCardValue[n + 1] = nSwapPos;
            // 정렬 순서 스왑
            int nSwapNum = nCardNum[n];
            nCardNum[n] = nCardNum[n + 1];
            nCardNum[n + 1] = nSwapNum;
          }
        }
      }
    }
    for (m = 0; m < nNowAllUnitNum; m++)
    {
      // Active cards are re-appended in sorted order, so the last one appended ends up at the
      // bottom; each is toggled off and on before moving. Inactive cards are not moved.
      if (objUnitListCard[nCardNum[m]].activeInHierarchy)
      {
        objUnitListCard[nCardNum[m]].SetActive(false);
        objUnitListCard[nCardNum[m]].SetActive(true);
        objUnitListCard[nCardNum[m]].transform.SetAsLastSibling();
      }
    }
  }
  /// <summary> 유닛카드 버튼이벤트 </summary>
  public void EventUnitCard(int n)
  {
    ScSound.guSound.PlayButtonSound();
    // Clicking the open card again closes the detail panel, removes the model and clears
    // nPrevClickNum, so the next click on any card opens it.
    if (nPrevClickNum == n)
    {
      Destroy(objUnitInfoChar);
      TacticsInfo.SetActive(true);
      UnitInfo.SetActive(false);
      nPrevClickNum = -1;
      return;
    }
    nPrevClickNum = n;
    // The selected index is stored in ScGData for later use, and the load coroutine receives the
    // unit's image number.
    ScGData.gData.nResultCharaNum = n;
    StartCoroutine(ScLoadAsset.gAsset.VisitDetailCharacterLoad(nImgNum[ScGData.gData.nResultCharaNum]));
  }
  /// <summary> 유저메뉴 버튼이벤트 </summary>
  public void EventTownMenuButton(int n)
  {
    ScSound.guSound.PlayButtonSound();
    switch (n)
    {
      case btn_UnitMenu:                 // 유닛 보기 버튼
        // The scroll content resets to y 480, the detail state is cleared, and the unit view is
        // pushed onto MenuDepth. That push activates ProcMouseButtonDown and the unit-view branch
        // of ProcMouseButtonUp.
        ScrollContents.transform.localPosition = new Vector3(ScrollContents.transform.localPosition.x, 480, 0);
        nPrevClickNum = -1;
        if (objUnitInfoChar != null) Destroy(objUnitInfoChar);
        TacticsInfo.SetActive(true);
        UnitInfo.SetActive(false);
        ScGData.gData.MenuDepth.Add((int)ENUM_SCENE_STEP.STEP_MAIN_OTHERPROFILE);
        ScMainMenu.gMainMenu.SetMenuActive(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);
        ScTopMenu.gTopMenu.SetTopMenu(ScGData.gData.MenuDepth[ScGData.gData.MenuDepth.Count - 1]);
        // Each entry into the unit view restarts the card order as descending by type.
        InitCardSort();
        break;
      case btn_Gift:                  // 선물 보내기 버튼
        {
          // The gift buttons on this screen and on the friend's row in the friend menu both switch
          // to their second state, showing "24" plus the localized hour label, before the gift
          // request starts.
          _objSendGift2.SetActive(true);
          _objSendGift2.transform.FindChild("tx_Gift").GetComponent<Text>().text = "24" + ScLoadLanguage.gLoadLanguage.getString("tx_Time_Hour");
          ScFriendMenu.gFriendMenu.objFriendMain[ScGData.gData.nVisitIndex].transform.FindChild("btn_Gift2").gameObject.SetActive(true);
          ScFriendMenu.gFriendMenu.objFriendMain[ScGData.gData.nVisitIndex].transform.FindChild("btn_Gift2/tx_Gift").GetComponent<Text>().text = "24" + ScLoadLanguage.gLoadLanguage.getString("tx_Time_Hour");
          StartCoroutine(ScFriendMenu.gFriendMenu.Gift(ScFriendMenu.gFriendMenu.nTargetNum, ScFriendMenu.gFriendMenu.strVisitID));
          StartCoroutine(ScUserData.gUserData.CheckAlram());
        }
        break;
      case btn_Battle:
        // A saved formation of 2 is changed to 0 before entering battle, and the battle selector
        // takes the resulting value.
        if (ScClientSaveData.gSaveData.nClientSaveData[2, 0] == 2) ScClientSaveData.gSaveData.nClientSaveData[2, 0] = 0;
        ScBattleSelect.gBattleSelect.nTacticsNum = ScClientSaveData.gSaveData.nClientSaveData[2, 0];
        ScGData.gData.strChangeScenesName = "SnBattle";
        // An empty loading scene loads asynchronously while ScGameLoading drives the move to
        // SnBattle. The friend ID and battle type 3 are set right after, in the same call.
        AsyncOperation async = Application.LoadLevelAsync("SnEmptyLoading");
        ScGameLoading.gGameLoading.StartCoroutine(ScGameLoading.gGameLoading.LoadingStart(5.0f, "SnBattle", async));

        ScGData.gData.strFriendID = ScFriendMenu.gFriendMenu.strVisitID;
        ScGData.gData.nBattleType = 3;
        break;
      case btn_Tactics1:                // 배치포메이션1 버튼
        // Each formation tab redraws the board, updates the card badges for that formation and
        // resets the sort.
        SetTacticsArr(0);
        SetTeamUsing(0);
        InitCardSort();
        break;
      case btn_Tactics2:                // 배치포메이션2 버튼
        SetTacticsArr(1);
        SetTeamUsing(1);
        InitCardSort();
        break;
      case btn_Tactics3:                // 배치포메이션3 버튼
        SetTacticsArr(2);
        SetTeamUsing(2);
        InitCardSort();
        break;
      case btn_Item1:                   // 장비1 버튼
        // Tooltip buttons only show their panel; ProcMouseButtonDown hides it again on the next
        // press.
        ActivateToolTip(EquipInfo[0]);
        break;
      case btn_Item2:                   // 장비2 버튼
        ActivateToolTip(EquipInfo[1]);
        break;
      case btn_Item3:                   // 장비3 버튼
        ActivateToolTip(EquipInfo[2]);
        break;
      case btn_Speciality:
        ActivateToolTip(SpecialityInfo);
        break;
      case btn_ActiveSkill:
        ActivateToolTip(SkillInfo[0]);
        break;
      case btn_PassiveSkill:
        ActivateToolTip(SkillInfo[1]);
        break;
      case btn_SortType:
        // Flips the order between 1 and -1 and swaps the button sprite. The other order is passed
        // unchanged, but SetCardSort reads only the one for the pressed button.
        nSortType *= -1;
        if (nSortType == 1)
        {
          _imgSortType.sprite = _spSortType1;
        }
        else
        {
          _imgSortType.sprite = _spSortType2;
        }
        SetCardSort(btn_SortType, nSortType, nSortGrade);
        break;
      case btn_SortGrade:
        nSortGrade *= -1;
        if (nSortGrade == 1)
        {
          _imgSortGrade.sprite = _spSortGrade1;
        }
        else
        {
          _imgSortGrade.sprite = _spSortGrade2;
        }
        SetCardSort(btn_SortGrade, nSortType, nSortGrade);
        break;
      case btn_AddFriend:
        // Sends the friend request as a coroutine so the loading overlay can wait for the server.
        StartCoroutine(AddFriend());
        break;
      case btn_Close:
        // Close behaves like a second click on the open card: the model is destroyed, the
        // formation panel returns and nPrevClickNum resets.
        Destroy(objUnitInfoChar);
        TacticsInfo.SetActive(true);
        UnitInfo.SetActive(false);
        nPrevClickNum = -1;
        break;
    }
  }
  /// <summary> 친구요청 및 수락 </summary>
  /// <returns></returns>
  public IEnumerator AddFriend()
  {
    // Does nothing while another network request is in flight.
    if (ScNetMgr.guNetMgr.GetIsNowConnecting())
    {
      yield break;
    }
    // The loading overlay stays up from the start of the request until GetIsServerComplete returns
    // true, which is polled once per frame.
    ScPopUpMenu.gPopUpMenu.NetLoading.SetActive(true);
    StartCoroutine(ScFriendMenu.gFriendMenu.AddFriendSub(ScFriendMenu.gFriendMenu.nTargetNum, ScFriendMenu.gFriendMenu.strVisitID));
    while (!ScNetMgr.guNetMgr.GetIsServerComplete())
    {
      yield return null;
    }
    ScPopUpMenu.gPopUpMenu.NetLoading.SetActive(false);
  }
}

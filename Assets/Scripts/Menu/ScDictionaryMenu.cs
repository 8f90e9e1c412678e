/*
 * Drives a unit encyclopedia screen. It builds one card per listed unit, sorted into hero or
 * soldier groups and three type tabs. When a unit is picked, it fills stat text, grade stars, and
 * the skill and speciality tooltips for it, and SetCharObj places its 3D model for dragging and
 * tapping. Start must run first: it resolves every UI reference, builds the card list and wires
 * the buttons to EventUI and EventUnitCard. A selection is an index into the per-unit arrays of
 * ScGData.gData, while _nGradeNum and _nPowerUpNum are kept here and fed into the stats and stars.
 * ProcDictionaryMenu is the per-frame input entry.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class ScDictionaryMenu : MonoBehaviour {
	/// <summary>
	/// Each button constant is both the slot of that button in _btn and the code passed to EventUI
	/// by its click listener, so the two sets of numbers must stay equal.
	/// </summary>
	private	const int _btnPlusGrade = 0;
	private	const int _btnMinusGrade = 1;
	private	const int _btnPlusPowerUp = 2;
	private	const int _btnMinusPowerUp = 3;
	private	const int _btnSpeciality = 4;
	private	const int _btnActiveSkill = 5;
	private const int _btnPassiveSkill = 6;
	private const int _btnHeroes = 7;
	private const int _btnSoldiers = 8;
	private const int _btnDef = 9;
	private const int _btnAtt = 10;
	private const int _btnSup = 11;

	/// <summary>
	/// Type codes equal the values stored in ScGData.gData.nType and are the second index of
	/// _UnitContents and _nFirstUnitNum.
	/// </summary>
	private	const int TYPE_DEF = 0;
	private	const int TYPE_ATT = 1;
	private	const int TYPE_SUP = 2;

	/// <summary>
	/// Group codes are the first index of _UnitScroll, _UnitContents and _nFirstUnitNum; a unit's
	/// group comes from its ID in SetUnitCardList.
	/// </summary>
	private	const int GROUP_HERO = 0;
	private	const int GROUP_SOLDIER = 1;

	private	const int GROUP_COUNT = 2;
	private	const int TYPE_COUNT = 3;

	/// <summary>
	/// Array index of the unit whose data is shown; every per-unit lookup into ScGData.gData uses
	/// it.
	/// </summary>
	private int	_nSelectedUnit = 0;
	private	int	_nSelectedGroup = 0;
	private	int	_nSelectedType = TYPE_DEF;

	private	int	_nUnitMaxNum;

	/// <summary>
	/// Mouse x from the previous frame while dragging, so each frame rotates only by the movement
	/// since the last one.
	/// </summary>
	private	float	_fDetailsUnitStartX = 0.0f;

	private	Camera			_DictionaryMenuCamera;
	/// <summary>
	/// Holds one card per unit index; entries stay null for units whose nDictionary value is 0.
	/// </summary>
	private	GameObject []	_objUnitListCard;

	private	GameObject	_DictionaryMenuUI;
	private	GameObject	_objCharImgInfo;
	private	GameObject	_objCharDetailsInfo;
	private	GameObject	_objUnitCardList;
	private	GameObject	_objDetailEffect;
	private	GameObject	_pfUnitListCard;
	private	GameObject	_objCharModel;
	private	GameObject []	_UnitScroll;
	private	GameObject []	_SkillInfo;
	private	GameObject		_SpecialityInfo;
	/// <summary>
	/// One scroll content per group and type, [group, type], each holding that tab's cards.
	/// </summary>
	private	GameObject	[,] _UnitContents;
	/// <summary>
	/// One star object per grade, Star0 to Star5; SetStar shows only the one at _nGradeNum.
	/// </summary>
	private	GameObject []	_objStar;
	private	GameObject	_Speciality;
	private	GameObject []	_Skill;
	private	GameObject	_PassiveSkill;
	/// <summary>
	/// Effect object under the hand bone of model 21, hidden while a click animation plays; after
	/// its model is destroyed, Unity's overloaded null test reads it as false.
	/// </summary>
	private	GameObject	_pfDecoEffect;

	private	Image	_imgUnitType;
	private	Image	_imgSpeciality;
	private	Image	_imgActiveSkill;
	private	Image	_imgBtnHeroes;
	private	Image	_imgBtnSoldiers;
	private	Image	_imgBtnDef;
	private	Image	_imgBtnAtt;
	private	Image	_imgBtnSup;
	private	Sprite	_spBtnHeroes;
	private	Sprite	_spBtnHeroesSelect;
	private	Sprite	_spBtnSoldiers;
	private	Sprite	_spBtnSoldiersSelect;
	private	Sprite	_spBtnDef;
	private	Sprite	_spBtnDefSelect;
	private	Sprite	_spBtnAtt;
	private	Sprite	_spBtnAttSelect;
	private	Sprite	_spBtnSup;
	private	Sprite	_spBtnSupSelect;
	/// <summary>
	/// Outline sprite given to the cards of the four IDs singled out in SetUnitCardList.
	/// </summary>
	private	Sprite	_spOutLineHiddenChar;

	private	Text	_txUnitName;
	private	Text	_txUnitNameShadow;
	private	Text	_txLv;
	private	Text	_txPowerUp;
	private	Text	_txHp;
	private	Text	_txAtt;
	private	Text	_txDef;
	private	Text	_txAttRange;
	private	Text	_txAttSpd;
	private	Text	_txCriRate;
	private	Text	_txCriDmg;
	private	Text	_txMvSpd;
	private	Text	_txSpecialityInfo;
	private	Text	_txSpecialityName;

	private	Text[]	_txSkillInfo;
	private	Text[]	_txSkillCoolTime;
	private	Text[]	_txSkillName;

	private	int		_nSkillID1 =0;
	private	int 	_nMinGrade = 0;
	private	int 	_nMaxGrade;


	/// <summary>
	/// Flat flags, index group * 3 + type, marking which tabs already have their first unit
	/// recorded.
	/// </summary>
	private	bool	[] _isGetFirstUnitNum;

	/// <summary>
	/// First unit index found in each [group, type]; a tab with no units keeps 0, so SetList would
	/// then show unit 0.
	/// </summary>
	private	int	[,]	_nFirstUnitNum;

	/// <summary>
	/// Power-up level, 0 up to 5, or up to 9 once _nGradeNum is 5 or more.
	/// </summary>
	private	int		_nPowerUpNum;
	/// <summary>
	/// Grade of the shown unit, used as the star index and to raise the power-up cap, so it must
	/// stay within 0 to 5.
	/// </summary>
	private	int		_nGradeNum;

	private	Button[] _btn;
	private	Button[] _btn_UnitCard;
	// 이벤트 월드맵 변경시 사용하지 말것!!
	private	Button[] _btn_HeroList;
	private	Button[] _btn_SoldierList;


	/// <summary>
	/// Local position and rotation of the Unit0 marker, read once in Start and reused for every
	/// model.
	/// </summary>
	private	Vector3			_vUnitPos;
	/// <summary>
	/// Mouse position at press time; moving more than one pixel away from it turns a tap into a
	/// drag.
	/// </summary>
	private	Vector3			_vStartClickPos;
	private	Quaternion		_qUnitRot;
	private	Animation		_AniDetails;

	/// <summary>
	/// True only when the press began on a collider whose name starts with "c"; gates both rotation
	/// and the release handling.
	/// </summary>
	private	bool			_isRotSuccess;
	private	bool _isClickSuccess;

	/// <summary>
	/// Set while a click animation is running, so further taps are ignored until _strNowAni stops
	/// playing.
	/// </summary>
	private	bool	_isCharAni = false;

	private	string	_strNowAni;

	/// <summary>
	/// Picks the next click animation; it cycles 0, 1, 2.
	/// </summary>
	private	int	_nClickAniCount = 0;

	/// <summary>
	/// Set in Start so other scripts can reach this instance.
	/// </summary>
	public	static	ScDictionaryMenu	gDictionaryMenu;

	/// <summary>
	/// Resolves all UI objects by fixed hierarchy paths, loads the tab sprites, builds the card
	/// list and wires listeners. A renamed object in the scene makes FindChild return null and the
	/// following .gameObject or GetComponent call fails.
	/// </summary>
	void	Start(){
		gDictionaryMenu = this;
		_nUnitMaxNum = ScGData.gData.nMaxBaseUnitNum;

		//	멤버변수 선언
		_btn						= new Button[ 15 ];
		_UnitScroll					= new GameObject[ GROUP_COUNT ];
		_UnitContents				= new GameObject[ GROUP_COUNT, TYPE_COUNT ];
		_nFirstUnitNum				= new int[ GROUP_COUNT, TYPE_COUNT ];
		_isGetFirstUnitNum			= new bool[ GROUP_COUNT * TYPE_COUNT ];
		_objStar					= new GameObject[ 6 ];
		_Skill						= new GameObject[ 2 ];
		_SkillInfo					= new GameObject[ 2 ];
		_txSkillInfo				= new Text[ 2 ];
		_txSkillCoolTime			= new Text[ 2 ];
		_txSkillName				= new Text[ 2 ];
		// Sized by the unit count so an array index from ScGData.gData can address its card
		// directly.
		_btn_UnitCard				= new Button[ _nUnitMaxNum ];
		_objUnitListCard			= new GameObject[ _nUnitMaxNum ];


		// 초기값 설정
		_nSelectedUnit	= 0;
		_nSelectedGroup	= GROUP_HERO;
		_nSelectedType	= TYPE_DEF;


		//	UI 오브젝트 탐색
		_DictionaryMenuUI			= GameObject.Find( "Canvas Mgr/DictionaryMenu/DictionaryMenu UI" );
		_DictionaryMenuCamera		= GameObject.Find( "Canvas Mgr/DictionaryMenu/DictionaryMenu Camera" ).GetComponent <Camera>();

		_objDetailEffect		= _DictionaryMenuUI.transform.FindChild( "Eff_UnitDetail" ).gameObject;
		_objCharImgInfo			= _DictionaryMenuUI.transform.FindChild( "CharImgInfo" ).gameObject;
		_objCharDetailsInfo		= _DictionaryMenuUI.transform.FindChild( "CharDetailsInfo" ).gameObject;
		_objUnitCardList		= _DictionaryMenuUI.transform.FindChild( "UnitCardList" ).gameObject;
		_UnitScroll[ 0 ]		= _objUnitCardList.transform.FindChild( "HeroUnitScroll" ).gameObject;
		_UnitScroll[ 1 ]		= _objUnitCardList.transform.FindChild( "SoldierUnitScroll" ).gameObject;
		_UnitContents[ 0, 0 ]	= _UnitScroll[ 0 ].transform.FindChild( "DefHeroContent" ).gameObject;
		_UnitContents[ 0, 1 ]	= _UnitScroll[ 0 ].transform.FindChild( "AttHeroContent" ).gameObject;
		_UnitContents[ 0, 2 ]	= _UnitScroll[ 0 ].transform.FindChild( "SupHeroContent" ).gameObject;
		_UnitContents[ 1, 0 ]	= _UnitScroll[ 1 ].transform.FindChild( "DefSoldierContent" ).gameObject;
		_UnitContents[ 1, 1 ]	= _UnitScroll[ 1 ].transform.FindChild( "AttSoldierContent" ).gameObject;
		_UnitContents[ 1, 2 ]	= _UnitScroll[ 1 ].transform.FindChild( "SupSoldierContent" ).gameObject;
		// Only the marker's transform values are kept; SetCharObj applies them as local values
		// under the dictionary menu.
		_vUnitPos				= GameObject.Find( "Canvas Mgr/DictionaryMenu/UnitPos/Unit0" ).transform.localPosition;
		_qUnitRot				= GameObject.Find( "Canvas Mgr/DictionaryMenu/UnitPos/Unit0" ).transform.localRotation;

		_Speciality				= _objCharDetailsInfo.transform.FindChild( "Speciality" ).gameObject;
		_Skill[ 0 ]				= _objCharDetailsInfo.transform.FindChild( "ActiveSkill/btn_ActiveSkill" ).gameObject;
		_Skill[ 1 ]				= _objCharDetailsInfo.transform.FindChild( "PassiveSkill/btn_PassiveSkill" ).gameObject;

		_SpecialityInfo			= _Speciality.transform.FindChild( "SpecialityInfo" ).gameObject;

		_SkillInfo[ 0 ]			= _objCharDetailsInfo.transform.FindChild( "ActiveSkill/SkillInfo" ).gameObject;
		_SkillInfo[ 1 ]			= _objCharDetailsInfo.transform.FindChild( "PassiveSkill/SkillInfo" ).gameObject;

		_txUnitName				= _objCharImgInfo.transform.FindChild( "tx_UnitName" ).GetComponent <Text>();
		_txUnitNameShadow		= _objCharImgInfo.transform.FindChild( "tx_UnitNameShadow" ).GetComponent <Text>();
		_txLv					= _objCharDetailsInfo.transform.FindChild( "Detailsinfo/tx_Lv" ).GetComponent <Text>();
		_txPowerUp				= _objCharDetailsInfo.transform.FindChild( "Detailsinfo/tx_PowerUp" ).GetComponent <Text>();
		_txHp					= _objCharDetailsInfo.transform.FindChild( "Detailsinfo/tx_Hp" ).GetComponent <Text>();
		_txAtt					= _objCharDetailsInfo.transform.FindChild( "Detailsinfo/tx_Att" ).GetComponent <Text>();
		_txDef					= _objCharDetailsInfo.transform.FindChild( "Detailsinfo/tx_Def" ).GetComponent <Text>();
		_txAttRange				= _objCharDetailsInfo.transform.FindChild( "Detailsinfo/tx_AttRange" ).GetComponent <Text>();
		_txAttSpd				= _objCharDetailsInfo.transform.FindChild( "Detailsinfo/tx_AttSpd" ).GetComponent <Text>();
		_txCriDmg				= _objCharDetailsInfo.transform.FindChild( "Detailsinfo/tx_CriDmg" ).GetComponent <Text>();
		_txMvSpd				= _objCharDetailsInfo.transform.FindChild( "Detailsinfo/tx_MvSpd" ).GetComponent <Text>();

		_txSpecialityInfo		= _SpecialityInfo.transform.FindChild( "tx_Info" ).GetComponent <Text>();
		_txSpecialityName		= _SpecialityInfo.transform.FindChild( "tx_Name" ).GetComponent <Text>();

		_txSkillInfo[ 0 ]		= _SkillInfo[ 0 ].transform.FindChild( "tx_Info" ).GetComponent <Text>();
		_txSkillInfo[ 1 ]		= _SkillInfo[ 1 ].transform.FindChild( "tx_Info" ).GetComponent <Text>();
		_txSkillCoolTime[ 0 ]	= _SkillInfo[ 0 ].transform.FindChild( "tx_CoolTime" ).GetComponent <Text>();
		_txSkillCoolTime[ 1 ]	= _SkillInfo[ 1 ].transform.FindChild( "tx_CoolTime" ).GetComponent <Text>();
		_txSkillName[ 0 ]		= _SkillInfo[ 0 ].transform.FindChild( "tx_Name" ).GetComponent <Text>();
		_txSkillName[ 1 ]		= _SkillInfo[ 1 ].transform.FindChild( "tx_Name" ).GetComponent <Text>();

		_btn[ _btnPlusGrade ]	= _objCharImgInfo.transform.FindChild( "btn_PlusGrade" ).GetComponent <Button>();
		_btn[ _btnMinusGrade ]	= _objCharImgInfo.transform.FindChild( "btn_MinusGrade" ).GetComponent <Button>();
		_btn[ _btnPlusPowerUp ]	= _objCharDetailsInfo.transform.FindChild( "Detailsinfo/btn_PlusPowerUp" ).GetComponent <Button>();
		_btn[ _btnMinusPowerUp ]	= _objCharDetailsInfo.transform.FindChild( "Detailsinfo/btn_MinusPowerUp" ).GetComponent <Button>();
		_btn[ _btnSpeciality ]	= _Speciality.transform.FindChild( "btn_Speciality" ).GetComponent <Button>();
		_btn[ _btnActiveSkill ]	= _Skill[ 0 ].GetComponent <Button>();
		_btn[ _btnPassiveSkill ]	= _Skill[ 1 ].GetComponent <Button>();

		_btn[ _btnHeroes ]		= _objUnitCardList.transform.FindChild( "btn_Heroes" ).GetComponent <Button>();
		_btn[ _btnSoldiers ]		= _objUnitCardList.transform.FindChild( "btn_Soldiers" ).GetComponent <Button>();
		_btn[ _btnDef ]			= _objUnitCardList.transform.FindChild( "btn_Def" ).GetComponent <Button>();
		_btn[ _btnAtt ]			= _objUnitCardList.transform.FindChild( "btn_Att" ).GetComponent <Button>();
		_btn[ _btnSup ]			= _objUnitCardList.transform.FindChild( "btn_Sup" ).GetComponent <Button>();

		_imgUnitType			= _objCharImgInfo.transform.FindChild( "img_UnitType" ).GetComponent <Image>();
		_imgSpeciality			= _objCharDetailsInfo.transform.FindChild( "Speciality/btn_Speciality" ).GetComponent <Image>();
		_imgActiveSkill			= _objCharDetailsInfo.transform.FindChild( "ActiveSkill/btn_ActiveSkill" ).GetComponent <Image>();
		_imgBtnHeroes			= _objUnitCardList.transform.FindChild( "btn_Heroes" ).GetComponent <Image>();
		_imgBtnSoldiers			= _objUnitCardList.transform.FindChild( "btn_Soldiers" ).GetComponent <Image>();
		_imgBtnDef				= _objUnitCardList.transform.FindChild( "btn_Def" ).GetComponent <Image>();
		_imgBtnAtt				= _objUnitCardList.transform.FindChild( "btn_Att" ).GetComponent <Image>();
		_imgBtnSup				= _objUnitCardList.transform.FindChild( "btn_Sup" ).GetComponent <Image>();

		_spBtnHeroes			= Resources.Load( "Images/DictionaryUI/Img_BTN_Heroes_01", typeof ( Sprite ) )		as Sprite;
		_spBtnHeroesSelect		= Resources.Load( "Images/DictionaryUI/Img_BTN_Heroes_02", typeof ( Sprite ) )		as Sprite;
		_spBtnSoldiers			= Resources.Load( "Images/DictionaryUI/Img_BTN_Soldiers_01", typeof ( Sprite ) )	as Sprite;
		_spBtnSoldiersSelect		= Resources.Load( "Images/DictionaryUI/Img_BTN_Soldiers_02", typeof ( Sprite ) )	as Sprite;
		_spBtnDef				= Resources.Load( "Images/DictionaryUI/Img_BTN_Def_01", typeof ( Sprite ) )			as Sprite;
		_spBtnDefSelect			= Resources.Load( "Images/DictionaryUI/Img_BTN_Def_02", typeof ( Sprite ) )			as Sprite;
		_spBtnAtt				= Resources.Load( "Images/DictionaryUI/Img_BTN_Att_01", typeof ( Sprite ) )			as Sprite;
		_spBtnAttSelect			= Resources.Load( "Images/DictionaryUI/Img_BTN_Att_02", typeof ( Sprite ) )			as Sprite;
		_spBtnSup				= Resources.Load( "Images/DictionaryUI/Img_BTN_Sup_01", typeof ( Sprite ) )			as Sprite;
		_spBtnSupSelect			= Resources.Load( "Images/DictionaryUI/Img_BTN_Sup_02", typeof ( Sprite ) )			as Sprite;

		_spOutLineHiddenChar		= Resources.Load( "Images/DictionaryUI/Img_BG4", typeof ( Sprite ) )			as Sprite;

		// Paths are built as "List_Star/Star0" to "List_Star/Star5", one for each slot of
		// _objStar.
		for( int i = 0; i< _objStar.Length; i++ ){
			_objStar[ i ]		= _objCharImgInfo.transform.FindChild( "List_Star/Star" + i ).gameObject;
		}

		// The level text is fixed at 30, which matches SetCharDetailsInfo adding 29 level-up
		// increments to the base stats.
		_txLv.text				= 30.ToString ();
		// 초기상태 설정
		_btn[ _btnMinusPowerUp ].interactable = false;
		// Power-up starts at 0 and the grade minus button starts off until a unit's neighbours are
		// checked in CheckGradeBtnEnable.
		_btn[ _btnMinusGrade ].interactable = false;

		_SkillInfo[ 0 ].SetActive( false );
		_SkillInfo[ 1 ].SetActive( false );

		// The initial view is heroes with the defence tab, so the soldier scroll and the other two
		// hero contents are hidden to match.
		_UnitScroll[ GROUP_SOLDIER ].SetActive( false );

		// The card prefab must be loaded before SetUnitCardList runs, since that method
		// instantiates it.
		_pfUnitListCard			= Resources.Load( "Prefebs/SnMenu/pfDictionaryUnitCard" ) as GameObject;

		_UnitContents[ 0, 1 ].SetActive( false );
		_UnitContents[ 0, 2 ].SetActive( false );

		// 유닛카드리스트 생성
		SetUnitCardList();

		// Listeners are added only where SetUnitCardList created a card, using the same
		// nDictionary test, so no null card is touched.
		for( int i = 0; i < _nUnitMaxNum; i++ ){
			if ( ScGData.gData.nDictionary [ i ] != 0 )
			{
				// Copying the loop variable gives each lambda its own value; capturing i directly
				// could leave every card reporting the same index under older C# closure rules.
				int i2 = i;
				// 유닛 그룹 목록 초기화
				_btn_UnitCard[ i2 ] = _objUnitListCard[ i2 ].GetComponent <Button>();
				_btn_UnitCard[ i2 ].onClick.AddListener( () => { EventUnitCard( i2 ); });
			}

		}

		// The numbers passed here are the values of the _btn constants that EventUI switches on.
		_btn[ _btnPlusGrade ].onClick.AddListener( () => { EventUI( 0 ); });
		_btn[ _btnMinusGrade ].onClick.AddListener( () => { EventUI( 1 ); });
		_btn[ _btnPlusPowerUp ].onClick.AddListener( () => { EventUI( 2 ); });
		_btn[ _btnMinusPowerUp ].onClick.AddListener( () => { EventUI( 3 ); });
		_btn[ _btnSpeciality ].onClick.AddListener( () => { EventUI( 4 ); });
		_btn[ _btnActiveSkill].onClick.AddListener( () => { EventUI( 5 ); });
		_btn[ _btnPassiveSkill].onClick.AddListener( () => { EventUI( 6 ); });
		_btn[ _btnHeroes ].onClick.AddListener( () => { EventUI( 7 ); });
		_btn[ _btnSoldiers ].onClick.AddListener( () => { EventUI( 8 ); });
		_btn[ _btnDef ].onClick.AddListener( () => { EventUI( 9 ); });
		_btn[ _btnAtt ].onClick.AddListener( () => { EventUI( 10 ); });
		_btn[ _btnSup ].onClick.AddListener( () => { EventUI( 11 ); });
	}

	/// <summary>
	/// Shows the unit at array index n. It starts the asynchronous model load, resets the power-up,
	/// and then refreshes every panel from that index. The order matters because SetCharDetailsInfo
	/// reads _nPowerUpNum, which InitStat has just set to 0.
	/// </summary>
	public	void	SetDictionaryMenu( int n )
	{
		_nSelectedUnit = n;

		// 초기화
		StartCoroutine( ScLoadAsset.gAsset.DictionaryCharacterLoad( ScGData.gData.nModelNum[ _nSelectedUnit ] ) );

		InitStat();

		SetCharDetailsInfo();
		SetCharImgInfo();
		// Stars use _nGradeNum as it stands: SetGrade changes it before calling here, while
		// EventUnitCard and SetList reload it afterward through SetGradeMain.
		SetStar();
		SetSkillInfo();
		SetSpeciality();
	}

	/// <summary>
	/// The type badge path is the base name followed by the unit's nType value, so types 0 to 2
	/// need matching sprites under Resources.
	/// </summary>
	public	void	SetCharImgInfo(){
		_imgUnitType.sprite	= Resources.Load( "Images/UnitDetails/Unit_BG_UnitType" + ScGData.gData.nType [ _nSelectedUnit ],
			typeof ( Sprite ) ) as Sprite;

		// The name and title are joined on two lines, and the shadow text copies the result so
		// both always match.
		_txUnitName.text	= ScGData.gData.strUnitName[ _nSelectedUnit] + "\n" + ScGData.gData.strUnitTitle[ _nSelectedUnit];
		_txUnitNameShadow.text	= _txUnitName.text;
	}

	/// <summary>
	/// Replaces the shown model with a new instance of the prefab for the selected unit's model
	/// number, placed at the Unit0 marker. It then caches the model's Animation, which the click
	/// handling in ProcMouseBtnUp needs.
	/// </summary>
	public	void	SetCharObj(){

		if( _objCharModel != null ){
			// The old model is destroyed at once rather than at frame end, so it never coexists
			// with the new one under the menu.
			DestroyImmediate( _objCharModel );
		}

		_objCharModel = ( GameObject ) Instantiate( ScLoadAsset.gAsset.pfChar[ ScGData.gData.nModelNum[ _nSelectedUnit ] ] );
		_objCharModel.transform.SetParent( ScMainMenu.gMainMenu.DictionaryMenu.transform );
		_objCharModel.transform.localPosition = _vUnitPos;

		// A zero vector in vDetailUnisScale means no per-model scale, so the prefab's own scale is
		// doubled; otherwise the stored scale is used at 80 percent, for example (2, 2, 2) becomes
		// (1.6, 1.6, 1.6).
		if( ScGData.gData.vDetailUnisScale[ ScGData.gData.nModelNum[ _nSelectedUnit ] ] != new Vector3( 0, 0, 0 ) ){
			_objCharModel.transform.localScale = ScGData.gData.vDetailUnisScale[ ScGData.gData.nModelNum[ _nSelectedUnit ] ] * 0.8f;
		}
		else{
			_objCharModel.transform.localScale = _objCharModel.transform.localScale * 2;
		}

		// A stored rotation is applied as world euler angles, while the fallback uses the marker's
		// local rotation.
		if( ScGData.gData.vDetailUnisRotation[ ScGData.gData.nModelNum[ _nSelectedUnit ] ] != new Vector3( 0, 0, 0 ) ){
			_objCharModel.transform.eulerAngles = ScGData.gData.vDetailUnisRotation[ ScGData.gData.nModelNum[ _nSelectedUnit ] ] ;
		}
		else{
			_objCharModel.transform.localRotation = _qUnitRot;
		}

		// Only model 21 gets an effect attached to its right-hand bone; the reference kept in
		// _pfDecoEffect lets ProcMouseBtnUp hide it during click animations.
		if( ScGData.gData.nModelNum[ _nSelectedUnit ] == 21 ){	// 모르가나 반지
			ScTown.gTown.SetUnitEffect( _objCharModel, "Prefebs/pfEffect/FX_Unit/FX_Unit_Morgana_Attack_001", "unit/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand", 2.2f, new Vector3( -0.13f, 0.4f, 0.09f ) );
			_pfDecoEffect = _objCharModel.transform.FindChild( "unit/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand/effUnitEffect" ).gameObject;
		}

		// For model 31 a ScParticleScaler is added to an existing effect child with scale 1.5, and
		// its ReScale coroutine runs on this component.
		if( ScGData.gData.nModelNum[ _nSelectedUnit ] == 31 ){	// 베라딘 이펙트 사이즈
			GameObject		objDown = _objCharModel.transform.FindChild( "unit/Bone01/Dummy01/FX_Unit_Beradin_Attack_001" ).gameObject;
			objDown.AddComponent<ScParticleScaler>();
			objDown.GetComponent<ScParticleScaler> ().fParticleScale = 1.5f;
			StartCoroutine( objDown.GetComponent<ScParticleScaler>().ReScale ());
		}

		// Every model prefab is expected to have a child named "unit" with an Animation component.
		_AniDetails = _objCharModel.transform.FindChild( "unit" ).GetComponent <Animation>();
	}

	/// <summary>
	/// Computes displayed HP, attack and defence at the fixed level 30 with the current power-up
	/// bonus, then fills the remaining stat texts straight from the data arrays.
	/// </summary>
	public	void	SetCharDetailsInfo()
	{
		float	fHp	= ScGData.gData.nHp[ _nSelectedUnit ];
		float	fAtt	= ScGData.gData.nAtt[ _nSelectedUnit ];
		float	fDef	= ScGData.gData.nDef[ _nSelectedUnit ];

		// Base values plus 29 level-ups, matching the level 30 shown in the label.
		fHp			+= ScGData.gData.nLvUpHp[ _nSelectedUnit ] * 29;
		fAtt		+= ScGData.gData.nLvUpAtt[ _nSelectedUnit ] * 29;
		fDef		+= ScGData.gData.nLvUpDef[ _nSelectedUnit ] * 29;

		float fPowerUpStat = 0;

		// Below the grade 5 threshold, or at up to +5, each power-up adds 6 percent. Beyond +5 at
		// grade 5 or above, the bonus starts near 0.30, which is the lower branch's value at +5,
		// and adds 12 percent per step, so +7 gives 0.30 + 0.24 = 0.54.
		if( _nGradeNum >= 5 && _nPowerUpNum > 5 ){
			fPowerUpStat = 0.29999998f + ( 0.12f * ( _nPowerUpNum - 5 ) );
		}
		else{
			fPowerUpStat = ( 0.06f* _nPowerUpNum );
		}

		// The bonus multiplies the level-30 value. For example, HP base 1000 with 50 per level
		// gives 2450, and at +2 (0.12) that becomes 2744.
		fHp			+= fHp * fPowerUpStat;
		fAtt		+= fAtt * fPowerUpStat;
		fDef		+= fDef * fPowerUpStat;

		_txPowerUp.text		= "+" + _nPowerUpNum;
		// Stored values are shown at one tenth and rounded to a whole number, so 2744 is displayed
		// as "274".
		_txHp.text			= ( fHp * 0.1 ).ToString( "0" );
		_txAtt.text			= ( fAtt * 0.1 ).ToString( "0" );
		_txDef.text			= ( fDef * 0.1 ).ToString( "0" );
		_txAttRange.text	= ScGData.gData.nAttMaxRange[ _nSelectedUnit ].ToString ();
		// The raw range number is written first; the text component and the same range are then
		// handed to ScUnitMenu for its own formatting.
		ScUnitMenu.gUnitMenu.ChageToHanAttRange(ScGData.gData.nAttMaxRange[ _nSelectedUnit ], _txAttRange);
		_txAttSpd.text		= ScGData.gData.nAttSpd[ _nSelectedUnit ].ToString ();
		_txCriDmg.text		= ScGData.gData.nCriDmg[ _nSelectedUnit ].ToString () + "%";
		_txMvSpd.text		= ScGData.gData.nMvSpd[ _nSelectedUnit ].ToString ();
	}

	/// <summary>
	/// Creates a card for every unit with a nonzero nDictionary entry and parents it into the
	/// content for its group and type. It also records the first unit index of each tab. IDs below
	/// 30000 count as heroes and the rest as soldiers, and nType must be 0 to 2 to index
	/// _UnitContents.
	/// </summary>
	public	void	SetUnitCardList(){

		int nUnitGroup;

		for( int i = 0; i < _nUnitMaxNum; i++ ){
			if( ScGData.gData.nDictionary[ i ] != 0 ){

				// 실제로 사용하는 유닛일시 생성
				_objUnitListCard[ i ] = (GameObject)Instantiate( _pfUnitListCard );

				if( ScGData.gData.nID[ i ] < 30000 ){
					nUnitGroup = GROUP_HERO;
				}
				else{
					nUnitGroup = GROUP_SOLDIER;
				}

				_objUnitListCard[ i ].transform.SetParent( _UnitContents[ nUnitGroup , ScGData.gData.nType[ i ] ].transform );


				// 타입 별 그룹 첫 읽은
				if( !_isGetFirstUnitNum[ 0 ] && nUnitGroup == 0 && ScGData.gData.nType[ i ] == 0 ){
					// Each tab keeps only the lowest unit index that falls into it, since its flag
					// blocks later matches; SetList selects that unit when the tab opens.
					_nFirstUnitNum[ 0, 0 ] = i;
					_isGetFirstUnitNum[ 0 ] = true;
				}
				if( !_isGetFirstUnitNum[ 1 ] && nUnitGroup == 0 && ScGData.gData.nType[ i ] == 1 ){
					_nFirstUnitNum[ 0, 1 ] = i;
					_isGetFirstUnitNum[ 1 ] = true;
				}
				if( !_isGetFirstUnitNum[ 2 ] && nUnitGroup == 0 && ScGData.gData.nType[ i ] == 2 ){
					_nFirstUnitNum[ 0, 2 ] = i;
					_isGetFirstUnitNum[ 2 ] = true;
				}
				if( !_isGetFirstUnitNum[ 3 ] && nUnitGroup == 1 && ScGData.gData.nType[ i ] == 0 ){
					_nFirstUnitNum[ 1, 0 ] = i;
					_isGetFirstUnitNum[ 3 ] = true;
				}
				if( !_isGetFirstUnitNum[ 4 ] && nUnitGroup == 1 && ScGData.gData.nType[ i ] == 1 ){
					_nFirstUnitNum[ 1, 1 ] = i;
					_isGetFirstUnitNum[ 4 ] = true;
				}
				if( !_isGetFirstUnitNum[ 5 ] && nUnitGroup == 1 && ScGData.gData.nType[ i ] == 2 ){
					_nFirstUnitNum[ 1, 2 ] = i;
					_isGetFirstUnitNum[ 5 ] = true;
				}

				// Parenting keeps the world transform, so local scale and position are reset to
				// place the card cleanly in its layout.
				_objUnitListCard[ i ].transform.localScale = Vector3.one;
				_objUnitListCard[ i ].transform.localPosition = Vector3.zero;
				// Card names follow ScGData.gData.nArrNum, not the loop index.
				_objUnitListCard[ i ].name = "P" + ScGData.gData.nArrNum[ i ];

				// 이미지 적용
				_objUnitListCard[ i ].transform.FindChild( "img_Face" ).GetComponent<Image>().sprite = ScGData.gData.sp_UI[ "UnitFaceS" + ScGData.gData.nImgNum[ i ] ];

				// Two listed IDs show a "new" badge, and all four listed IDs get the alternate
				// outline.
				if ( ScGData.gData.nID[ i ] == 22022 || ScGData.gData.nID[ i ] == 22032 ){
				_objUnitListCard[ i ].transform.FindChild( "img_New" ).gameObject.SetActive( true );
				}
				if ( ScGData.gData.nID[ i ] == 22002 || ScGData.gData.nID[ i ] == 22012 || ScGData.gData.nID[ i ] == 22022 || ScGData.gData.nID[ i ] == 22032 )
				{
					_objUnitListCard [ i ].transform.FindChild ( "img_Outline" ).GetComponent<Image>().sprite = _spOutLineHiddenChar;
				}
			}
		}

		// Moving the four singled-out cards last is done in a separate pass after all cards exist;
		// in the creation loop, later cards would be appended after them.
		for (int i = 0; i < _nUnitMaxNum; i++) {
			if (ScGData.gData.nDictionary [ i ] != 0) {
				if (ScGData.gData.nID [ i ] == 22002 || ScGData.gData.nID [ i ] == 22012 || ScGData.gData.nID [ i ] == 22022 || ScGData.gData.nID [ i ] == 22032) {
					_objUnitListCard [ i ].transform.SetAsLastSibling ();
				}
			}
		}
	}

	/// <summary>
	/// Switches the visible scroll content to the current group and type, and then shows the first
	/// unit of that tab. Soldiers have no support tab: a soldier-support request is rewritten to
	/// defence and the method runs again. Other groups and types are hidden at the end.
	/// </summary>
	public	void	SetList()
	{
		// 스크롤을 멈추고
		_UnitScroll[ _nSelectedGroup ].GetComponent <ScrollRect>().StopMovement();
		// 컨텐츠 연결을 변경
		_UnitScroll[ _nSelectedGroup ].GetComponent <ScrollRect>().content = _UnitContents[ _nSelectedGroup, _nSelectedType ].GetComponent <RectTransform>();
		// The content is moved to y 221.1 each time the tab is shown; the old y value is carried
		// into z.
		_UnitContents[ _nSelectedGroup, _nSelectedType ].transform.localPosition = new Vector3( 
			_UnitContents[ _nSelectedGroup, _nSelectedType ].transform.localPosition.x, 221.1f,
			_UnitContents[ _nSelectedGroup, _nSelectedType ].transform.localPosition.y );
		// The content and scroll are activated before the soldier-support check, so in that case
		// the soldier support content is briefly on until the recursive call hides it.
		_UnitContents[ _nSelectedGroup, _nSelectedType ].SetActive( true );
		_UnitScroll[ _nSelectedGroup ].SetActive( true );

		// 클릭시 MC로드 속도 줄이기용
		if( _nSelectedGroup == GROUP_SOLDIER && _nSelectedType == TYPE_SUP){
			// The recursion runs the whole method for defence, and returning here skips the rest
			// so the unit is not selected twice; EventUI's later SetButtonUI then sees TYPE_DEF.
			_nSelectedType = TYPE_DEF;
			SetList();
			return;
		}
		else{
			// SetGradeMain follows so the grade is read from the newly selected unit before the
			// stars and grade buttons are updated.
			SetDictionaryMenu( _nFirstUnitNum[ _nSelectedGroup, _nSelectedType ] );

			SetGradeMain();
		}

		// Only the scroll of the selected group stays on, and within it only the content of the
		// selected type.
		for( int i = 0; i < GROUP_COUNT ; i++ ){
			if( i != _nSelectedGroup ){
				_UnitScroll[ i ].SetActive( false );
			}
			else{
				for( int j = 0; j < TYPE_COUNT ; j++ ){
					if( j != _nSelectedType ){
						_UnitContents[ i, j ].SetActive( false );
					}
				}
			}
		}
	}

	/// <summary>
	/// Steps the power-up count by one for the plus or minus code and updates both buttons. Minus
	/// turns off at 0, and plus turns off at 5, or at 9 when the grade is 5 or more. Any value in
	/// between turns both on, so going from 0 to 1 re-enables minus.
	/// </summary>
	public	void	SetPowerUpStat( int n )
	{
		switch( n ){
		case _btnPlusPowerUp:	_nPowerUpNum++;	break;
		case _btnMinusPowerUp:	_nPowerUpNum--;	break;
		}

		if( _nPowerUpNum == 0 ){
			_btn[ _btnMinusPowerUp ].interactable = false;
		}
		else if( ( _nGradeNum < 5 && _nPowerUpNum == 5 ) 
			||	( _nGradeNum >= 5 && _nPowerUpNum == 9 ) ){
			// At the cap only plus is changed; minus keeps the enabled state it got on the way up.
			_btn[ _btnPlusPowerUp ].interactable = false;
		}
		else{
			_btn[ _btnPlusPowerUp ].interactable = true;
			_btn[ _btnMinusPowerUp ].interactable = true;
		}
	}

	/// <summary>
	/// Loads the grade stored for the selected unit and syncs the grade buttons and stars with it.
	/// </summary>
	public	void	SetGradeMain(){
		_nGradeNum = ScGData.gData.nGrade[ _nSelectedUnit ];
		CheckGradeBtnEnable();
		SetStar();
	}

	/// <summary>
	/// Grades of one unit line are reached by adding or subtracting 1 from the unit ID;
	/// GetUnitArrNum returning -1 means no such neighbour, and that direction's button is disabled.
	/// </summary>
	public	void	CheckGradeBtnEnable(){
		_btn[ _btnPlusGrade ].interactable = true;
		_btn[ _btnMinusGrade ].interactable = true;

		if( ScGData.gData.GetUnitArrNum( ScGData.gData.nID[ _nSelectedUnit ] - 1) == -1 ){
			_btn[ _btnMinusGrade ].interactable = false;
		}
		if( ScGData.gData.GetUnitArrNum( ScGData.gData.nID[ _nSelectedUnit ] + 1) == -1 ){
			_btn[ _btnPlusGrade ].interactable = false;
		}
	}

	/// <summary>
	/// Moves to the unit whose ID is one higher or lower and adjusts _nGradeNum by one, rather than
	/// reading the new unit's stored grade. SetDictionaryMenu also resets the power-up to 0 for the
	/// new grade.
	/// </summary>
	public	void	SetGrade( int n )
	{
		switch( n ){
		case _btnPlusGrade:
			// The grade is changed before SetDictionaryMenu so the stars drawn inside it already
			// show the new grade.
			_nGradeNum++;
			SetDictionaryMenu( ScGData.gData.GetUnitArrNum( ScGData.gData.nID[ _nSelectedUnit ] + 1) );
			break;

		case _btnMinusGrade:
			_nGradeNum--;
			SetDictionaryMenu( ScGData.gData.GetUnitArrNum( ScGData.gData.nID[ _nSelectedUnit ] - 1) );
			break;
		}

		CheckGradeBtnEnable();

		SetStar();
	}

	/// <summary>
	/// Hides all star objects and then shows only the one at _nGradeNum, so a grade outside 0 to 5
	/// would index past the array.
	/// </summary>
	public	void	SetStar(){
		for( int i = 0; i < _objStar.Length ; i++ ){
			_objStar[ i ].SetActive( false );
		}
		_objStar[ _nGradeNum ].SetActive( true );
	}

	/// <summary>
	/// Resets per-unit state: the click animation restarts from its first choice, and the power-up
	/// returns to 0 with only plus enabled.
	/// </summary>
	public	void	InitStat()
	{
		_nClickAniCount = 0;

		_nPowerUpNum = 0;
		_btn[ _btnPlusPowerUp ].interactable = true;
		_btn[ _btnMinusPowerUp ].interactable = false;
	}

	/// <summary>
	/// Returns the tab selection to heroes and defence; the visible lists change only when SetList
	/// runs.
	/// </summary>
	public	void	InitSelected(){
		_nSelectedGroup = GROUP_HERO;
		_nSelectedType = TYPE_DEF;
	}

	/// <summary>
	/// Per-frame input for the screen. It runs only while the last entry of MenuDepth equals 18.
	/// Press, hold and release are handled in that order, so a press and release in one frame are
	/// still seen in sequence.
	/// </summary>
	public	void	ProcDictionaryMenu()
	{
		if ( ScGData.gData.MenuDepth[ ScGData.gData.MenuDepth.Count - 1 ] != 18 ) {
			return; }

		ProcMouseBtnDown();
		ProcMouseBtnDowning();
		ProcMouseBtnUp();
	}

	/// <summary>
	/// On a new press, any open tooltip is closed and drag state is reset. A raycast from the
	/// dictionary camera up to 200 units then checks whether the press landed on a collider whose
	/// name starts with "c". Only then are rotation and tap detection armed, with the start
	/// position recorded.
	/// </summary>
	public	void	ProcMouseBtnDown()
	{
		if( Input.GetMouseButtonDown( 0 ) ){
			Ray ray = _DictionaryMenuCamera.ScreenPointToRay( Input.mousePosition );
			// Closing tooltips on every press lets a tooltip button reopen its panel when its
			// click fires on release, while a press anywhere else leaves it closed.
			DeactivateToolTip();
			_isRotSuccess = false;
			_isClickSuccess = true;
			_vStartClickPos = Vector3.zero;

			RaycastHit hit;
			if( Physics.Raycast( ray, out hit, 200.0f ) 
				&& hit.collider.gameObject.name.Substring( 0, 1 ) == "c"
				){
				_isRotSuccess = true;
				_vStartClickPos = Input.mousePosition;
                _fDetailsUnitStartX = Input.mousePosition.x;
			}
		}
	}

	/// <summary>
	/// While the button is held after a press on the model, rotates the model about Y by the
	/// horizontal mouse movement since the last frame times 7.5 times Time.deltaTime. For example,
	/// 10 pixels left at 60 frames per second gives 75 / 60 = 1.25 degrees. Dragging right gives a
	/// negative angle.
	/// </summary>
	public	void	ProcMouseBtnDowning()
	{
		if( _isRotSuccess && Input.GetMouseButton ( 0 ) ){
			float x = ( _fDetailsUnitStartX - Input.mousePosition.x ) * 7.5f;
			_objCharModel.transform.Rotate( new Vector3( 0, x, 0 ) * Time.deltaTime );
			_fDetailsUnitStartX = Input.mousePosition.x;

			// Moving more than one pixel from the press point at any time cancels the tap, even if
			// the mouse returns.
			if( Vector3.Distance( _vStartClickPos, Input.mousePosition ) > 1.0f ){
				_isClickSuccess = false;
			}
		}
	}

	/// <summary>
	/// On release after a press on the model, plays a click animation if the model is idle and the
	/// release was a tap still over the model. The chosen clip is followed by a queued return to
	/// idle.
	/// </summary>
	public	void	ProcMouseBtnUp()
	{
		if( _isRotSuccess && Input.GetMouseButtonUp ( 0 ) ){
			// 클릭중인 에니메이션이 끝나면
			if ( _isCharAni && ! _AniDetails.IsPlaying ( _strNowAni ) ) {

				// The busy flag is cleared only here, once the last click clip has stopped, so it
				// lags by one release.
				_isCharAni = false;
			}

			// Releases are ignored unless the model's "Unit<model>Idle" clip is playing, which
			// also blocks taps during a queued transition.
			if ( ! _AniDetails.IsPlaying ( "Unit" + ScGData.gData.nModelNum [ _nSelectedUnit ].ToString () + "Idle" ) ) {
				return; }

			// 현재 재생중이지 않을때
			RaycastHit hit;
			// A second raycast at release requires the pointer to still be over a "c" collider, on
			// top of the tap and busy checks.
			Ray ray = _DictionaryMenuCamera.ScreenPointToRay( Input.mousePosition );
			// 버튼이 아닌 캐릭터를 클릭
			if( Physics.Raycast( ray, out hit, 200.0f ) 
				&& hit.collider.name.Substring( 0, 1 ) == "c" 
				&& _isClickSuccess
				&& ! _isCharAni 
				){
				
				// 클릭 이벤트가 이펙트 때문에 안되는 심각한 오류...
				_isCharAni = true;
				// 디코이팩트 먼저 끄기

				if ( _pfDecoEffect ) {
					// The hand effect is turned off before the animation, and ScUnitMenu's
					// EffectCheck coroutine receives the animation, model number and effect.
					_pfDecoEffect.SetActive ( false );
					// 투명도 조절 루틴 작동시키기
					StartCoroutine( ScUnitMenu.gUnitMenu.EffectCheck( _AniDetails, ScGData.gData.nModelNum[ _nSelectedUnit ], _pfDecoEffect) );
				}
				// Clips are tried in order from the counter: at 0 "Win", below 2 "Att", below 3
				// "Att2", falling back to "Att". A missing clip drops to the next test, so a model
				// without "Win" plays "Att" on its first tap.
				if( _nClickAniCount < 1 && _AniDetails.GetClip( "Unit" + ScGData.gData.nModelNum[ _nSelectedUnit ].ToString () + "Win" ) != null ){
					_strNowAni = "Unit" + ScGData.gData.nModelNum [ _nSelectedUnit ].ToString () + "Win";
					_AniDetails.CrossFade( _strNowAni );
				} else if( _nClickAniCount < 2 && _AniDetails.GetClip( "Unit" + ScGData.gData.nModelNum[ _nSelectedUnit ].ToString () + "Att" ) != null ){
					_strNowAni = "Unit" + ScGData.gData.nModelNum [ _nSelectedUnit ].ToString () + "Att";
					_AniDetails.CrossFade( _strNowAni );
				} else if( _nClickAniCount < 3 && _AniDetails.GetClip( "Unit" + ScGData.gData.nModelNum[ _nSelectedUnit ].ToString () + "Att2" ) != null ){
					_strNowAni = "Unit" + ScGData.gData.nModelNum [ _nSelectedUnit ].ToString () + "Att2";
					_AniDetails.CrossFade( _strNowAni );
				} 
				else{
					_strNowAni = "Unit" + ScGData.gData.nModelNum [ _nSelectedUnit ].ToString () + "Att";
					_AniDetails.CrossFade( _strNowAni );
				}

				// The counter cycles 0, 1, 2 and then wraps, so taps rotate through the clip
				// choices; InitStat also returns it to 0 when another unit is shown.
				_nClickAniCount++;
				if( _nClickAniCount == 3 ){
					_nClickAniCount = 0;
				}

				// CompleteOthers waits for the crossfaded clip to finish before idle starts, which
				// the idle check above relies on.
				_AniDetails.PlayQueued ( "Unit" + ScGData.gData.nModelNum [ _nSelectedUnit ].ToString () + "Idle", QueueMode.CompleteOthers );
			}
		}
	}

	/// <summary>
	/// Hides the two skill panels and the speciality panel, the only popups EventUI opens.
	/// </summary>
	public	void	DeactivateToolTip(){
		_SkillInfo[ 0 ].SetActive( false );
		_SkillInfo[ 1 ].SetActive( false );
		_SpecialityInfo.SetActive( false );
	}

	/// <summary>
	/// The unit's nSpeciality value indexes the icon, description and name arrays together, and
	/// ScUnitMenu's tooltip setup receives null in place of a cool-time text.
	/// </summary>
	public	void	SetSpeciality(){
		_imgSpeciality.sprite = ScGData.gData.spSpecialityIconL[ ScGData.gData.nSpeciality[ _nSelectedUnit ] ];
		_txSpecialityInfo.text	= ScGData.gData.strSpecialityInfo[ ScGData.gData.nSpeciality[ _nSelectedUnit ] ];
		_txSpecialityName.text	= ScGData.gData.strSpecialityName[ ScGData.gData.nSpeciality[ _nSelectedUnit ] ];

		ScUnitMenu.gUnitMenu.SetToolTip( _SpecialityInfo, _txSpecialityInfo, _txSpecialityName, null );
	}

	/// <summary>
	/// Fills both skill slots from nSkillID1 and nSkillID2. Each skill ID is turned into a table
	/// index through GetSkillIArrNum, and the description template is formatted with up to five
	/// highlighted numbers. The first slot uses active-skill icons and the second passive-skill
	/// icons.
	/// </summary>
	public	void	SetSkillInfo(){

		int[] nSkillType = new int[ _Skill.Length ];
		Sprite [] spImg = new Sprite[ _Skill.Length ];

		nSkillType[ 0 ] = ScGData.gData.nSkillID1[ _nSelectedUnit ];
		nSkillType[ 1 ] = ScGData.gData.nSkillID2[ _nSelectedUnit ];

		spImg[ 0 ] = ScGData.gData.spActiveSkillIcon [ ScGData.gData.nUSkillIcon [ ScGData.gData.GetSkillIArrNum ( nSkillType [ 0 ] ) ] ];
		spImg[ 1 ] = ScGData.gData.spPassiveSkillIcon [ ScGData.gData.nUSkillIcon [ ScGData.gData.GetSkillIArrNum ( nSkillType [ 1 ] ) ] ];

		for( int i = 0; i < _Skill.Length ; i++ ){
			// 스킬 있는지 체크
			if( nSkillType[ i ] == 9999 ){
				// A skill ID of 9999 hides that slot and skips its text and tooltip.
				_Skill[ i ].SetActive( false );
				continue;
			}
			else{
				_Skill[ i ].GetComponent<Image>().sprite = spImg[ i ];
				_Skill[ i ].SetActive( true );
			}

			// 스킬정보를 담고
			float fSkillCoolT	= ScGData.gData.fUSkillCoolTime[ ScGData.gData.GetSkillIArrNum ( nSkillType [  i ] ) ];
			// The same table index is used for cool time, name, description and the packed data
			// string.
			string strName		= ScGData.gData.strSkillName[ ScGData.gData.GetSkillIArrNum ( nSkillType [ i ] ) ];
			string strInfo		= ScGData.gData.strSkillText[ ScGData.gData.GetSkillIArrNum ( nSkillType [ i ] ) ];

			// The data string is split on "--" into entries and each entry on '-'; the third field
			// is parsed as an integer. For "a-b-15--c-d-0--" the pieces are "a-b-15", "c-d-0" and
			// an empty last piece. The loop stops before the last piece, so the values are a
			// highlighted "15 " and an empty string.
			string[] mark		= { "--" };
			string [] strSkillDatas	= ScGData.gData.strUSkillData [ 0 ,
				ScGData.gData.GetSkillIArrNum ( nSkillType [ i ] ) ].Split ( mark,
					System.StringSplitOptions.None );

			// Five slots match the five placeholders passed to string.Format; slots the loop never
			// fills stay null and format as empty text.
			string[] strValue	= new string[ 5 ];

			for( int j = 0; j < strSkillDatas.Length - 1 ; j++ ){
				string[] strData = strSkillDatas [ j ].Split( new char[]{ '-' } );

				// Parsing and printing again normalises the number, so "007" shows as "7" and zero
				// becomes an empty string instead of a highlighted 0.
				strValue[ j ] = int.Parse( strData [ 2 ] ).ToString ();
				if( strValue[ j ] != "0" ){
					strValue[ j ] = "<color=#ff6609>" + strValue[ j ] + " </color>";
				}
				else{
					strValue[ j ] = string.Empty;
				}
			}

			// 정보 표시
			_txSkillInfo[ i ].text = string.Format( strInfo,
				strValue[ 0 ], strValue[ 1 ], strValue[ 2 ], strValue[ 3 ], strValue[ 4 ]);
			_txSkillName[ i ].text = string.Format( "<color=#3acfd1>{0}</color>", strName );

			// Only the first slot shows a cool time, built from a localised label, " : " and the
			// value; the second slot's text is cleared.
			if( i < 1){
				_txSkillCoolTime[ i ].text = string.Format( "<color=#ff6609>{0}</color>"
					, ( ScLoadLanguage.gLoadLanguage.getString("tx_SkillCoolTime") + " : " + fSkillCoolT )
				);
			}
			else{
				_txSkillCoolTime[ i ].text = null;
			}

			// Tool Tip Set
			ScUnitMenu.gUnitMenu.SetToolTip( _SkillInfo[ i ], _txSkillInfo[ i ], _txSkillName[ i ], _txSkillCoolTime[ i ] );
		}
	}

	#region UI_EVENT

	/// <summary>
	/// Handles all twelve menu buttons by the codes set in Start, playing the button sound first.
	/// Grade and power-up buttons update counters and stat text. Speciality and skill buttons open
	/// their tooltip panels. Group and type buttons change the selection, rebuild the list and then
	/// restyle the tabs.
	/// </summary>
	public	void	EventUI( int n )
	{
		ScSound.guSound.PlayButtonSound();
		switch( n ){
		// 등급 변화
		case _btnPlusGrade:	SetGrade( ScDictionaryMenu._btnPlusGrade );	break;
		case _btnMinusGrade:	SetGrade( ScDictionaryMenu._btnMinusGrade );	break;

		// 파워업 변화
		case _btnPlusPowerUp:
			// The count is changed first so SetCharDetailsInfo computes with the new power-up
			// level.
			SetPowerUpStat( _btnPlusPowerUp );
			SetCharDetailsInfo();
			break;
		case _btnMinusPowerUp:
			SetPowerUpStat( _btnMinusPowerUp );
			SetCharDetailsInfo();
			break;

		// 특성 정보
		case _btnSpeciality:	_SpecialityInfo.SetActive( true );	break;

		// 스킬 정보
		case _btnActiveSkill:	_SkillInfo[ 0 ].SetActive( true );	break;
		case _btnPassiveSkill:	_SkillInfo[ 1 ].SetActive( true );	break;

		// 유닛 목록
		case _btnHeroes:
			// SetButtonUI runs after SetList because SetList can rewrite soldier support to
			// defence, and the tab sprites must show that corrected type.
			_nSelectedGroup = GROUP_HERO;
			SetList();
			SetButtonUI();
			break;
		case _btnSoldiers:
			_nSelectedGroup = GROUP_SOLDIER;
			SetList();
			SetButtonUI();
			break;
		case _btnDef:
			_nSelectedType = TYPE_DEF;
			SetList();
			SetButtonUI();
			break;
		case _btnAtt:
			_nSelectedType = TYPE_ATT;
			SetList();
			SetButtonUI();
			break;
		case _btnSup:
			_nSelectedType = TYPE_SUP;
			SetList();
			SetButtonUI();
			break;
		default:	break;
		}
	}

	/// <summary>
	/// A card click shows unit n and then loads its stored grade, which also refreshes the grade
	/// buttons and stars.
	/// </summary>
	public	void	EventUnitCard( int n )
	{
		ScSound.guSound.PlayButtonSound();
		SetDictionaryMenu( n );
		SetGradeMain();
	}

	/// <summary>
	/// Gives the selected group and type tabs their "select" sprites and the others their normal
	/// sprites. The support tab button is shown only for heroes, matching SetList's rule that
	/// soldiers have no support list.
	/// </summary>
	public	void	SetButtonUI()
	{
		switch( _nSelectedGroup ) {
		case GROUP_HERO:
			_imgBtnHeroes.sprite = _spBtnHeroesSelect;
			_imgBtnSoldiers.sprite = _spBtnSoldiers;
			_objUnitCardList.transform.FindChild( "btn_Sup" ).gameObject.SetActive( true );
			break;

		case GROUP_SOLDIER:
			_imgBtnHeroes.sprite = _spBtnHeroes;
			_imgBtnSoldiers.sprite = _spBtnSoldiersSelect;
			_objUnitCardList.transform.FindChild( "btn_Sup" ).gameObject.SetActive( false );
			break;
		}

		switch( _nSelectedType ){
		case TYPE_DEF:
			_imgBtnDef.sprite = _spBtnDefSelect;
			_imgBtnAtt.sprite = _spBtnAtt;
			_imgBtnSup.sprite = _spBtnSup;
			break;

		case TYPE_ATT:
			_imgBtnDef.sprite = _spBtnDef;
			_imgBtnAtt.sprite = _spBtnAttSelect;
			_imgBtnSup.sprite = _spBtnSup;
			break;

		case TYPE_SUP:
			_imgBtnDef.sprite = _spBtnDef;
			_imgBtnAtt.sprite = _spBtnAtt;
			_imgBtnSup.sprite = _spBtnSupSelect;
			break;
		}
	}
	#endregion
}

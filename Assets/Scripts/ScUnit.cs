/*
 * Holds one battle unit's data as a ScriptableObject: its stats derived from the ScGData tables,
 * the scene objects built for it, animation clip names, sound indices, and the counters and flags
 * that other battle code reads and writes through the many Get/Set pairs. StartUnit resets every
 * field and allocates the fixed-size arrays, so it has to run first. SetStatUnit derives stats,
 * SetBossStat can then enlarge HP or scale, SetUnitStr builds clip names, SetMakeObjUnit
 * instantiates the model and fills in missing clips, and SetEachChar/SetChar read that model's
 * animation, so each step relies on the ones before it. SetUnitScale then multiplies distances and
 * speed by 12, the same factor that SetFinalStatus and SetUnitStatus reapply when buffs change
 * move speed.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One unit's state and its scene objects; being a ScriptableObject it has no Update or coroutines
/// of its own, so timing and coroutines are driven from outside (see SetMakeObjUnit).
/// </summary>
public class ScUnit : ScriptableObject {
	/// <summary>
	/// StartUnit points this at the same instance; it is an instance field, so each unit holds only
	/// a reference to itself.
	/// </summary>
	public ScUnit 	gUnit;
	private int     _nUnitNum;
	private bool    _isProcAI;
	private bool	_isFindTarget;
	private bool	_isSkill;
	private int     _nProcAICnt;
	private int     _nFindTargetCnt;
	private int     _nSkillAICnt;
	private int     _nBossSkillAmount;
	/// <summary>
	/// Ten boss skill rows: column 0 holds the percent and column 1 the skill ID, both written by
	/// SetBossSkillArray; a row index above 9 throws IndexOutOfRangeException.
	/// </summary>
	int[,]    _nBossSkillArray = new int[10,2];
	private AudioSource _audBossSkill;
	private bool _isSight;
	private bool _isBoss;
	/// <summary>
	/// Stays 1 unless SetBossStat raises it to 2.5 or 1.5; SetMakeObjUnit applies it to the model
	/// only when it is above 1.
	/// </summary>
	private float _fUnitScale;
	private int _nUseBSAttack = 0;
	private GameObject[] _objBSANotice;
	/// <summary>
	/// StartUnit allocates 9 positions and 50 target slots; the Get/Set accessors index them
	/// directly, so n must stay below 9 and 50.
	/// </summary>
	private Vector3[] _vSkillEffectPos;
	private int[] _nSkillTarget;
	private int _nBosLoopCnt = 0;
	private int _nSkillPhase = 0;
	private bool _isSummon = false;
	private int _nSummonOwner;
	private int[] _nSummonUnit;
	private bool _isSupporterLeader = false;
	private bool _isOutOfScreen;
	private GameObject 	_objUnit;
	private GameObject 	_objShadow;
	private GameObject	_objHpUI;
	private GameObject	_objLeaderUI;
	private GameObject  _objSpecialityUI;
	private GameObject 	_objAtt1Effect;
	private GameObject 	_objAtt2Effect;
	private GameObject 	_objBullet;
	/// <summary>
	/// 40 buff effect slots, indexed the same way as _arrBuffTime and _arrBuffValue.
	/// </summary>
	private GameObject[] _objBuffEffect;
	private GameObject [] _objSkillEffect;
	private GameObject _objBombEffect;
	private AudioSource _audBomb;
	private GameObject _objUnitModel;
	public	GameObject	objMoveDir;
	/// <summary>
	/// Changed only through SetState, which also triggers animation or death handling for states 0,
	/// 1, 3 and 8.
	/// </summary>
	private int 	_nUnitState 			= 0;
	private int 	_nAttState;
	private int 	_nAttFrameNun 			;
	private int 	_nAttType				= 0;
	private int 	_nBulletTarget 			= 0;
	private int 	_nAttAniTermCnt			= 0;
	private int 	_nUnitCnt				= 0;
	private int 	_nStopFps;
	private int 	_nGroupNum;
	private int		_nTeamNumber 			= 0;
	private int 	_nHealTargetIndex 		= 0;
	private int 	_nWaveNum 				= 0;
	private int 	_nManualSkillState 		= 0;
	private int 	_nCharacteristicMoveType= 0;
	private int		_nNowAttAni				= 0;
	private int 	_nNowAttSound			= 0;
	private int		_nDecHeal				= 0;
	private int		_nResFear				= 0;
	private int		_nResStun				= 0;
	private int		_nResProvoke			= 0;
	private int		_nResSkill				= 0;
	private int		_nResRange				= 0;
	private int		_nSiege					= 0;
	private int 	_nPassiveUse			= 0;
	private int		_nRes;
	private int		_nExtraDmg;
	private float 	_fAttDelay				= 0f;
	private float	_fBackMvSpd;
	private float	_fNowAttPointTime		= 0f;
	private float	_fFindTargetNowRange	= 0f;
	private float 	_fAttMaxRange			= 0;
	private float	_fSightRange			= 0;
	private bool	_isActiveSkill;
	private bool	_isFly					= false;
	private bool	_isHide					= false;
	private bool 	_isDead 				= false;
	private bool	_isMove;
	private bool	_isStopProc				= false;
	private bool	_isKnockBack			= false;
	private bool	_isCharacteristicMove	= false;
	private bool	_isTargetBlock			= false;
	private bool	_isGetBack				= false;
	public bool		isSelect				= false;
	public bool		isCmdMove				= false;
	public int		isCmdFindPathRun		= 0;
	private string 	_strAttack;
	private string	_strAttack1;
	private string	_strAttack2;
	private string	_strIdle;
	private string	_strRun;
	private string	_strSkill;
	private string	_strWin;
	private string	_strDead;
	private string	_strSoundAtt1;
	private string	_strSoundAtt2;
	private string	_strSoundDead;
	private int		_nSoundAtt1;
	private int 	_nSoundAtt2;
	private int 	_nSoundDead;
	private int		_nSoundSkill;
	private bool	_bSoundSkillLoopType	= false;
	private int		_nActionSkillID;
	private int 	_nPassiveSkillID;
	private int 	_nKillNum				= 0;
	private bool	_isDefUp				= false;
	private bool	_isStun					= false;
	private bool	_isHeal					= false;
	private bool	_isPoision				= false;
	private GameObject 			_objSelect;
	private GameObject 			_objUnitSelect;
	private ScState 	_uState;
	private ScEffectMgr _uEffectMgr;
	private Animation 	_aUnitAni;
	private Image		_imgHp;
	private Image		_imgHpAni;
	/// <summary>
	/// Two skill AudioSources, created only for hero units in SetMakeObjUnit; for soldiers the
	/// entries stay null.
	/// </summary>
	private AudioSource[] _audioSkill;
	// 유닛 정보.
	private int 	_nAttPossibleNum;
	private int 	_nAttSpd 				;
	private int		_nGrade;
	private int		_nCriRate				;
	private Vector3 _vBulletTargetPos		;
	private Vector3 _vStartPos				;
	private Vector3 _vOriginPos				;
	public	Vector3 vCmdMovePos				;
	private Quaternion	_qStartRot			;
	private Quaternion 	_qKnockBackRot		;
	public 	Vector3 v3FindFirstTargetPos	;
	private Vector3		_v3OldPos			;
	private int 	_nUnitSeq				;
	private int 	_nUnitID				;
	private int 	_nUnitLv				;
	private int 	_nUnitExp				;
	private int 	_nOldGridX				= 0;
	private int 	_nOldGridY				= 0;
	private int		_nNextFailCnt			= 0;
	public	int 	_nTargetIndex			= 0;
	private int 	_nOldTargetGridX		= 0;
	private int 	_nOldTargetGridY		= 0;
	public	bool	isTargetExist			= false;
	public	int 	nEffHitType				;
	public 	float 	fLongAttY				;
	public 	float 	fLongAttEndY			;
	public 	float 	fBulletSpd				;	
	public 	float 	fHitRange				;
	private float 	_fAttackEffTime			; //실제 어택 이펙트 나와야 하는 시간.
	private float 	_fAttackEff1Time		; //실제 어택 이펙트 나와야 하는 시간.
	private float 	_fAttackEff2Time		; //실제 어택 이펙트 나와야 하는 시간.
	private float 	_fAttackHitTime			;
	private float 	_fSkillCastTime			;
	private float 	_fSkillSecondTime		;
	private int 	_nArrayNum				;
	private int 	_nImageNum				;
	private int 	_nModelNum				;
	private int 	_nItempTempNum;
	/// <summary>
	/// Stats are kept in layers: base values from the tables scaled by level and power-up,
	/// equipment sums, final values (base plus equipment, then the wave adjustment), and the battle
	/// values further down, which are final values rescaled for combat.
	/// </summary>
	private float	_fBaseHP				;
	private float 	_fBaseAtt				;
	private float 	_fBaseDef				;
	private float	_fBaseCriDmg			;
	private float 	_fBaseMvSpd				;
	private int		_nBaseCriRate			;
	private int 	_nBaseAttSpd			;
	private int 	_nEquipHP				;
	private int 	_nEquipAtt				;
	private int 	_nEquipDef				;
	private int 	_nEquipCriDmg			;
	private int 	_nEquipCriRate			;
	private int 	_nEquipMvSpd			;
	private int 	_nEquipAttSpd			;
	private int 	_nEquipRes				;
	private int 	_nEquipExtraDmg			;
	private float 	_fFinalHP				;
	private float 	_fFinalAtt				;
	private float 	_fFinalDef				;
	private float	_fFinalCriDmg			;
	private float 	_fFinalMvSpd			;
	private int		_nFinalCriRate			;
	private int		_nFinalAttSpd			;
	private int		_nFinalRes				;
	private int		_nFinalExtraDmg			;
	/// <summary>
	/// Battle values: HP, attack and defense are final values times 0.1, crit damage is a percent
	/// divided by 100, and move speed is final times 0.001 and later times 12 in SetUnitScale.
	/// </summary>
	private float 	_fNowHp					;
	private float 	_fMaxHp					;
	private float 	_fAtt					;
	private float 	_fDef					;
	private float	_fAttMinRange			;
	private float	_fAttAngle				;
	private float 	_fMvSpd					;
	private float 	_fTempMvSpd				;
	private float 	_fCriDmg				;
	/// <summary>
	/// Three entries each, allocated in StartUnit; SetUnitScale multiplies min, max and range by 12
	/// but leaves power and angle as they are.
	/// </summary>
	private float[] _arrSkillMin;
	private float[] _arrSkillMax;
	private float[] _arrSkillRange;
	private float[] _arrSkillPower;
	private float[] _arrSkillAngle;
	private float[] _arrAttPointTime		;
	private float[] _arrBuffTime;
	private float[] _arrBuffValue;
	/// <summary>
	/// Three entries, all set to 99 by StartUnit; SetMakeObjUnit and SetChar treat an entry below 3
	/// as a hero slot, so until SetUnitOrder writes a smaller value the unit is built as a soldier.
	/// </summary>
	private int[]	_nTeamOrder;
	// Use this for initialization
	public void StartUnit(int n){
		gUnit = this;
		_nUnitNum 				= n;
		_isProcAI				= true;
		_isFindTarget			= true;
		_nProcAICnt				= 0;
		_nFindTargetCnt			= 0;
		_nSkillAICnt			= 0;
		_isSight				= false;
		_isBoss					= false;
		_fUnitScale				= 1f;
		_nBosLoopCnt			= 0;
		_nUseBSAttack			= 0;
		_vSkillEffectPos		= new Vector3[9];
		_nSkillTarget			= new int[50];
		_nSkillPhase			= 0;
		_isSummon				= false;
		_nUnitState 			= 0;
		// Attack state starts at 1, not 0, unlike the other counters.
		_nAttState 				= 1;
		_nAttType				= 0;
		_nBulletTarget 			= 0;
		_nAttAniTermCnt 		= 0;
		_nUnitCnt				= 0;
		// Group -1 marks an ungrouped unit; SetChar chooses its sight-range rule from this value.
		_nGroupNum 				= -1;
		_nTeamNumber			= 0;
		_nHealTargetIndex 		= 0;
		_nWaveNum 				= 0;
		_nManualSkillState 		= 0;
		_nCharacteristicMoveType= 0;
		_nNowAttAni				= 0;
		_nNowAttSound			= 0;
		_nDecHeal				= 0;
		_nResFear				= 0;
		_nResStun				= 0;
		_nResProvoke			= 0;
		_nResSkill				= 0;
		_nResRange				= 0;
		_nSiege					= 0;
		_nPassiveUse			= 0;
		_fAttDelay				= 0f;
		// Back-move speed starts at 1 and changes only through SetBackMoveSpeed.
		_fBackMvSpd				= 1f;
		_fNowAttPointTime		= 0f;
		_fFindTargetNowRange	= 0f;
		_fAttMaxRange			= 0;
		_fSightRange			= 0;
		_isActiveSkill			= true;
		_isFly					= false;
		_isHide					= false;
		_isDead 				= false;
		_isMove					= true;
		_isStopProc				= false;
		_isCharacteristicMove	= false;
		_isTargetBlock			= false;
		_isGetBack				= false;
		
		_isSupporterLeader		= false;
		// Clip and sound names stay empty until SetUnitStr or the Setstr methods fill them.
		_strAttack				= string.Empty;
		_strAttack1				= string.Empty;
		_strAttack2				= string.Empty;
		_strIdle				= string.Empty;
		_strRun					= string.Empty;
		_strWin					= string.Empty;
		_strSkill				= string.Empty;
		_strDead				= string.Empty;
		_strSoundAtt1			= string.Empty;
		_strSoundAtt2			= string.Empty;
		_strSoundDead			= string.Empty;
		
		_vStartPos				= Vector3.zero;
		_vBulletTargetPos		= Vector3.zero;
		_qStartRot				= Quaternion.identity;
		
		_objUnit				= null;
		_objHpUI				= null;
		_objLeaderUI			= null;
		_objSpecialityUI		= null;

		// Five attack point times, each set to 0.5 by the loop below.
		_arrAttPointTime		= new float[5];
		_nTeamOrder				= new int[3];
		_arrSkillMin			= new float[3];
		_arrSkillMax			= new float[3];
		_arrSkillRange			= new float[3];
		_arrSkillPower			= new float[3];
		_arrSkillAngle			= new float[3];

		_nTeamOrder[0]		= 99;
		_nTeamOrder[1]		= 99;
		_nTeamOrder[2]		= 99;
		
		// SetState forwards states 0, 1 and 8 to this ScState to play animations, so it must exist
		// before SetState is called.
		_uState 			= ScriptableObject.CreateInstance<ScState> ();
		for( int i = 0; i < 5; i++ ) {
			_arrAttPointTime[i] = 0.5f;
		}
		
		_nTargetIndex			=0;
		_nNextFailCnt			= 0;
		_nOldGridX				= 0;
		_nOldGridY				= 0;
		_nOldTargetGridX		= 0;
		_nOldTargetGridY		= 0;

		//BUFF
		_isDefUp				= false;
		_isStun					= false;
		_isHeal					= false;
		_isPoision				= false;
		_objSkillEffect			= new GameObject[10];  //유닛 최대 스킬 개수
		// Buff slots are parallel arrays of 40: effect object, remaining time and value share an
		// index; SetState reads slot 18.
		_objBuffEffect			= new GameObject[40];
		_arrBuffTime	 		= new float[40];
    	_arrBuffValue 			= new float[40];
    	_audioSkill				= new AudioSource[2];
	}

	/// <summary>
	/// Instantiates the model prefab pfChar[_nModelNum] and builds what hangs off it: effect
	/// manager, selection ring, audio sources and per-model extras. It reads _nModelNum,
	/// _fUnitScale, _isBoss, _nTeamNumber, _nTeamOrder, _nUnitID and the clip names, so those must
	/// be set first. The prefab needs a child "unit" with an Animation and a child "unit/shadow";
	/// if either is absent FindChild returns null and the next access throws.
	/// </summary>
	public void SetMakeObjUnit() {
		_objUnit 				= Instantiate(ScLoadAsset.gAsset.pfChar[_nModelNum]) as GameObject;

		// Only scales up: with a boss scale of 2.5 a local scale of 1 becomes 2.5, while the
		// default 1 leaves the prefab untouched.
		if(_fUnitScale>1f)
			_objUnit.transform.localScale=_objUnit.transform.localScale*_fUnitScale;

		// A boss's Rigidbody is frozen in every axis, and it gets its own AudioSource that does
		// not play on awake.
		if(_isBoss) {
			SetUnitFreezeAll();

			_audBossSkill						= _objUnit.AddComponent<AudioSource>();
			_audBossSkill.playOnAwake			= false;
		}


		// The effect manager is added here and read back, so the unit's ScEffectMgr exists only
		// after this method.
		_objUnit.AddComponent<ScEffectMgr>();
		_uEffectMgr				= _objUnit.GetComponent<ScEffectMgr>();
		_objUnitModel			= _objUnit.transform.FindChild("unit").gameObject;
		_aUnitAni				= _objUnit.transform.FindChild("unit").GetComponent<Animation>();
		_objShadow				= _objUnit.transform.FindChild("unit/shadow").gameObject;
		// AlwaysAnimate keeps the animation running even when the renderer is off screen.
		_aUnitAni.cullingType	= AnimationCullingType.AlwaysAnimate;
		
		// Unit numbers below the friend count are friends: with 5 friends, units 0 to 4 get the
		// friend ring and 5 onward the enemy ring.
		if(_nUnitNum< ScUnitMain.guUnitMain.GetFriendCount()) {
			_objSelect	= Instantiate(ScUnitMain.guUnitMain.pfFriendCircle) as GameObject;
		} else {
			_objSelect	= Instantiate(ScUnitMain.guUnitMain.pfEnemyCircle) as GameObject;
		}
		// Hero test: with _nTeamNumber 0 to 2 it reads that team's order entry, for any larger
		// team number it reads entry 0; a value below 3 means hero. With the defaults of 99 the
		// soldier branch runs.
		if((_nTeamNumber < _nTeamOrder.Length && _nTeamOrder[_nTeamNumber] < 3)
		   || (_nTeamNumber >= _nTeamOrder.Length && _nTeamOrder[0] < 3)) {
			// Heroes get two skill AudioSources; UnitSound columns 3 and 4 hold the skill clip
			// index, and -1 leaves the source without a clip.
			for(int i=0; i<_audioSkill.Length; i++) {
				_audioSkill[i]				= _objUnit.AddComponent<AudioSource>();
				_audioSkill[i].playOnAwake	= false;
				if(ScGData.gData.UnitSound[_nModelNum, 3+i] != -1)
					_audioSkill[i].clip		= ScSound.guSound.AudClipSkill[ScGData.gData.UnitSound[_nModelNum, 3+i]];
			}
			
			// Keeps the "Hero" visual and hides "Soldier"; the ring is the shadow's scale plus 1.2
			// per axis, so a shadow of scale 1 gives 2.2.
			_objUnitSelect		= _objSelect.transform.FindChild ("Hero").gameObject;
			_objSelect.transform.FindChild ("Soldier").gameObject.SetActive (false);
			_objSelect.transform.localScale = _objShadow.transform.localScale + new Vector3(1.2f,1.2f,1.2f);
		} else {
			// Soldiers keep the "Soldier" visual and get the shadow scale plus 0.7 per axis, for
			// example 1 becomes 1.7.
			_objUnitSelect		= _objSelect.transform.FindChild ("Soldier").gameObject;
			_objSelect.transform.FindChild ("Hero").gameObject.SetActive (false);
			_objSelect.transform.localScale = _objShadow.transform.localScale + new Vector3(0.7f,0.7f,0.7f);
		}

		// A ScriptableObject cannot start coroutines, so ScNetMgr's instance runs the loop that
		// scales the ring between its current size and 70% of it.
		ScNetMgr.guNetMgr.StartCoroutine (ScAnimation.gAnimation.AniScaleChageLoop(_objSelect, 
		                                                                           _objSelect.transform.localScale,
		                                                                           _objSelect.transform.localScale*0.7f,
		                                                                           20f,
		                                                                           0.5f));
		// The ring is moved to the unit before parenting; SetParent keeps world position by
		// default, so the ring stays at the unit's origin and follows it afterwards.
		_objSelect.transform.position = _objUnit.transform.position;
		_objSelect.transform.SetParent (_objUnit.transform);
		
		// One unit ID gets an extra effect from buff effect prefab 38, parented to the unit, and
		// its own AudioSource loaded with skill clip 3.
		if(_nUnitID == 29011) {
			_objBombEffect				= Instantiate(ScUnitMain.guUnitMain.GetPfBuffEffect(38)) as GameObject;
			_objBombEffect.transform.SetParent(_objUnit.transform);
			_audBomb					= _objUnit.AddComponent<AudioSource>();
			_audBomb.playOnAwake		= false;
			_audBomb.clip				= ScSound.guSound.AudClipSkill[3];
		}

// 예외 이펙트 처리
		switch(_nModelNum){
		case 21: //구르타타
			// Attaches bullet effect 4 to the right-hand bone path through ScEffectMgr with the
			// given offset; the path has to match the model's bone names or the lookup inside the
			// manager will not find the hand.
			_uEffectMgr.SetUnitEffect (_objUnit, 
			                           ScUnitMain.guUnitMain.GetPfBulletEffect(4), 
			                           "unit/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand", 
			                           1f, 
			                           new Vector3(-0.2f,0.4f,0.12f));
			break;
		case 26: //레이니스
			// Loads a prefab from Resources and keeps it inactive in skill effect slot 0, parented
			// to the unit, for later activation.
			_objSkillEffect[0]		= Instantiate(Resources.Load ("Prefebs/SnBattle/PfDragHand")) as GameObject;
			_objSkillEffect[0].transform.SetParent(_objUnit.transform);
			_objSkillEffect[0].SetActive(false);
			break;

		}
		
		//예외처리
		if(_aUnitAni.GetClip (_strAttack2) == null 		) {
			_strAttack2		= _strAttack1;
		}
		if(_aUnitAni.GetClip (_strWin) == null 		) {
			_strWin			= _strAttack1;
		}
		if(_aUnitAni.GetClip (_strSkill) == null 	) {
			_strSkill		= _strAttack1;
		}

	}

	/// <summary>
	/// Swaps the "Select" and "Normal" children of the ring chosen in SetMakeObjUnit, which must
	/// have run first.
	/// </summary>
	public void SetUnitSelect(bool b) {
		if (b) {
			_objUnitSelect.transform.FindChild ("Select").gameObject.SetActive (true);
			_objUnitSelect.transform.FindChild ("Normal").gameObject.SetActive (false);
		} else {
			_objUnitSelect.transform.FindChild ("Select").gameObject.SetActive (false);
			_objUnitSelect.transform.FindChild ("Normal").gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// Builds base, equipment, final and battle stats from table row _nArrayNum, the level,
	/// power-up count and the three equipment slots, and sets current HP to the new maximum.
	/// Calling it again recomputes everything from scratch, dropping earlier SetFinalStatus
	/// changes.
	/// </summary>
	public void SetStatUnit(int Lv, int PowerUp, int Grade, int Type, int[] nEqiup, int[] nEquipPowerUp ) {	
		float powerup = 0;
		
		// Up to power-up 5 each step adds 6%; with _nGrade 5 or more, steps above 5 add 12% each.
		// PowerUp 7 at grade 5 gives 0.3 + 0.12*2 = 0.54, a 1.54 multiplier; PowerUp 5 gives 0.3
		// either way.
		if(_nGrade >= 5 && PowerUp >5) {
			powerup = 0.29999998f + (0.12f * (PowerUp-5));
		}else{
			powerup = 0.06f*PowerUp;
		}
		
		// Level growth is added before the power-up multiplier: HP 1000, growth 50, level 10 and
		// power-up 0.3 give (1000 + 450) * 1.3 = 1885.
		_fBaseHP 				= (ScGData.gData.nHp[_nArrayNum] 				+ (ScGData.gData.nLvUpHp[_nArrayNum] * (Lv-1)))	*	(1+powerup);
		_fBaseAtt				= (ScGData.gData.nAtt[_nArrayNum] 				+ (ScGData.gData.nLvUpAtt[_nArrayNum] * (Lv-1)))	*	(1+powerup);
		_fBaseDef 				= (ScGData.gData.nDef[_nArrayNum]				+ (ScGData.gData.nLvUpDef[_nArrayNum] * (Lv-1)))	*	(1+powerup);
		// Crit, attack speed and move speed come straight from the table, unaffected by level or
		// power-up.
		_fBaseCriDmg 			= ScGData.gData.nCriDmg[_nArrayNum];
		_nBaseCriRate 			= ScGData.gData.nCriRate[_nArrayNum];
		_nBaseAttSpd	 		= ScGData.gData.nAttSpd[_nArrayNum];
		_fBaseMvSpd 			= ScGData.gData.nMvSpd[_nArrayNum];
		
		_nEquipHP				= 0;	
		_nEquipAtt				= 0;  
		_nEquipDef 				= 0; 
		_nEquipCriDmg			= 0;
		_nEquipCriRate			= 0;
		_nEquipMvSpd			= 0;
		_nEquipAttSpd			= 0;
		_nEquipRes				= 0;
		_nEquipExtraDmg			= 0;
		
		// Exactly three slots are read, so nEqiup and nEquipPowerUp need at least three entries;
		// an item ID that GetItemArrNum maps to -1 is skipped.
		for( int i=0; i<3; i++) {
			_nItempTempNum = ScGData.gData.GetItemArrNum(nEqiup[i]);
			
			if(_nItempTempNum == -1) 
				continue;
			
			// Each item has two stat lines; the switch routes each line by stat ID, and IDs not
			// listed are ignored.
			for(int j = 0; j <2; j++) {
				switch( ScGData.gData.nItemStatID[j, _nItempTempNum] ) {
				case 22:
					// Each line adds base + growth * item power-up: base 20, growth 5 and power-up
					// 3 add 35.
					_nEquipHP 				+= ScGData.gData.nItemBaseStat[j, _nItempTempNum] + (ScGData.gData.nItemAddStat[j, _nItempTempNum]*nEquipPowerUp[i]);
					break;
				case 11:
					_nEquipAtt 				+= ScGData.gData.nItemBaseStat[j, _nItempTempNum] + (ScGData.gData.nItemAddStat[j, _nItempTempNum]*nEquipPowerUp[i]);
					break;
				case 21:
					_nEquipDef 				+= ScGData.gData.nItemBaseStat[j, _nItempTempNum] + (ScGData.gData.nItemAddStat[j, _nItempTempNum]*nEquipPowerUp[i]);
					break;
				case 13:
					_nEquipAttSpd 			+= ScGData.gData.nItemBaseStat[j, _nItempTempNum] + (ScGData.gData.nItemAddStat[j, _nItempTempNum]*nEquipPowerUp[i]);
					break;
				case 23:
					_nEquipRes				+= ScGData.gData.nItemBaseStat[j, _nItempTempNum] + (ScGData.gData.nItemAddStat[j, _nItempTempNum]*nEquipPowerUp[i]);
					break;
				case 14:
					_nEquipExtraDmg			+= ScGData.gData.nItemBaseStat[j, _nItempTempNum] + (ScGData.gData.nItemAddStat[j, _nItempTempNum]*nEquipPowerUp[i]);
					break;
				case 15:
					_nEquipCriRate			+= ScGData.gData.nItemBaseStat[j, _nItempTempNum] + (ScGData.gData.nItemAddStat[j, _nItempTempNum]*nEquipPowerUp[i]);
					break;	
				case 12:
					_nEquipCriDmg			+= ScGData.gData.nItemBaseStat[j, _nItempTempNum] + (ScGData.gData.nItemAddStat[j, _nItempTempNum]*nEquipPowerUp[i]);
					break;
				case 25:
					_nEquipMvSpd			+= ScGData.gData.nItemBaseStat[j, _nItempTempNum] + (ScGData.gData.nItemAddStat[j, _nItempTempNum]*nEquipPowerUp[i]);
					break;
				}
			}
		}
			
		// Final is base plus equipment; resistance and extra damage have no base part and come
		// only from equipment.
		_fFinalHP				= _fBaseHP 				+ _nEquipHP; 
		_fFinalAtt 				= _fBaseAtt 			+ _nEquipAtt;
		_fFinalDef 				= _fBaseDef 			+ _nEquipDef; 
		_fFinalCriDmg 			= _fBaseCriDmg			+ _nEquipCriDmg; 
		_nFinalCriRate 			= _nBaseCriRate 		+ _nEquipCriRate; 	
		_fFinalMvSpd 			= _fBaseMvSpd 			+ _nEquipMvSpd;
		_nFinalAttSpd 			= _nBaseAttSpd 			+ _nEquipAttSpd; 
		_nFinalRes				= 0					 	+ _nEquipRes; 
		_nFinalExtraDmg 		= 0					 	+ _nEquipExtraDmg; 
		
	// 외부적인 스테이터스 조정
		if(_nWaveNum == 8) {
			_fFinalHP			*= 0.8f;
			_fFinalAtt			*= 1.3f;
			_fFinalDef			*= 0.2f;
		} else if(_nWaveNum == 9) {
			_fFinalHP			*= 0.6f;
			_fFinalAtt			*= 0.6f;
			_fFinalDef			*= 0.6f;
		}

		// Converts to battle scale: final HP 1885 gives max HP 188.5 and full current HP, crit
		// damage 150 becomes 1.5, move speed 3000 becomes 3.0 (36 after SetUnitScale), and a range
		// of 500 becomes 0.5.
		_fMaxHp 				= _fFinalHP*0.1f;
		_fNowHp 				= _fMaxHp;
		_fAtt 					= _fFinalAtt*0.1f;
		_fDef 					= _fFinalDef*0.1f;
		_fCriDmg 				= _fFinalCriDmg / 100;
		_fMvSpd 				= _fFinalMvSpd * 0.001f;
		_nCriRate 				= _nFinalCriRate;
		_nAttSpd 				= _nFinalAttSpd;
		_nRes 					= _nFinalRes;
		_nExtraDmg 				= _nFinalExtraDmg;
		_nAttPossibleNum 		= ScGData.gData.nHitnum[_nArrayNum];
		_fAttAngle				= ScGData.gData.nAttAngle[_nArrayNum];
		_fAttMinRange			= ScGData.gData.nAttMinRange[_nArrayNum]*0.001f;
		_fAttMaxRange			= ScGData.gData.nAttMaxRange[_nArrayNum]*0.001f;
	}
	
	/// <summary>
	/// Type 1 marks a boss and sets scale 2.5, which must happen before SetMakeObjUnit to take
	/// effect on the model. Type 2 doubles max HP and refills it, so it must follow SetStatUnit,
	/// which would otherwise overwrite it; any other type changes nothing.
	/// </summary>
	public void SetBossStat(int nType) {
		switch(nType) {
		case 1:
			_isBoss					= true;
			_fUnitScale				= 2.5f;
			break;
		case 2:
			_fMaxHp					= _fMaxHp*2;
			_fNowHp					= _fMaxHp;
			_fUnitScale				= 1.5f;
			break;
		}
	}

	/// <summary>
	/// Clip names follow "Unit" + model number + suffix, so model 7 gives "Unit7Att" and
	/// "Unit7Att2"; _strAttack and _strAttack1 start equal, which SetstrAttack relies on to choose
	/// its timing.
	/// </summary>
	public void SetUnitStr() {
		_strAttack 		= "Unit"+_nModelNum.ToString()+"Att";
		_strAttack1 	= "Unit"+_nModelNum.ToString()+"Att";
		_strAttack2 	= "Unit"+_nModelNum.ToString()+"Att2";
		_strIdle 		= "Unit"+_nModelNum.ToString()+"Idle";
		_strRun 		= "Unit"+_nModelNum.ToString()+"Run";
		_strWin 		= "Unit"+_nModelNum.ToString()+"Win";
		_strSkill 		= "Unit"+_nModelNum.ToString()+"Skill";
		_strDead 		= "Unit"+_nModelNum.ToString()+"Dead";
	}

	
	/// <summary>
	/// The action skill comes from the nSkillID1 table row; the passive comes from nSkillID2 except
	/// on wave 8, where it is fixed at 9999. _nWaveNum must be set first.
	/// </summary>
	public void SetSkill() {
		_nActionSkillID			= ScGData.gData.nSkillID1[_nArrayNum];
		if(_nWaveNum == 8) 
			_nPassiveSkillID	= 9999;
		else
			_nPassiveSkillID	= ScGData.gData.nSkillID2[_nArrayNum];
	}

	/// <summary>
	/// Gives each model number a fixed SetChar argument set; a model number not listed skips
	/// SetChar entirely, leaving no effect or bullet objects and zero timings.
	/// </summary>
	public void SetEachChar() {
		switch(_nModelNum) {
			// Melly
		case 0:
			// Melee pattern: attack type 0, no special move, first and second attack effect
			// prefabs, and effect, hit and cast timings.
			SetChar( 0, 0, 0, -1, 0.2f, 0.0f, 1f, 5,
			        ScUnitMain.guUnitMain.GetPfNormalAttEffect (24),
			        ScUnitMain.guUnitMain.GetPfNormalAttEffect (25),
			        0.33f, 0.33f, 0.5f, 0.6f, 0f);
			break;
			// Carol
		case 1:
			SetChar( 0, 0, 0, -1, 0.2f, 0.0f, 1f, 5,
			        ScUnitMain.guUnitMain.GetPfNormalAttEffect (14),
			        ScUnitMain.guUnitMain.GetPfNormalAttEffect (15),
			        0.33f, 0.33f, 0.5f, 0.6f, 0f);
			break;
			// anri
		case 2:
			SetChar( 0, 0, 0, -1, 0.2f, 0.0f, 1f, 5,
			        ScUnitMain.guUnitMain.GetPfNormalAttEffect (9),
			        ScUnitMain.guUnitMain.GetPfNormalAttEffect (10),
			        0.33f, 0.33f, 0.5f, 0.6f, 0f);
			break;
		case 3:
			// Model 3 differs from the other ranged models: bullet target 1, hit type 11 and
			// bullet speed 2, with zero end height.
			SetChar( 1, 1, 0, 11, 0.4f, 8, 0f, 2,
			        ScUnitMain.guUnitMain.GetPfBulletEffect(2),
			        null,
			        0.33f, 0.33f, 0.5f, 0.6f, 0f);
			break;
			// luna
		case 4:
			SetChar( 0, 0, 0, -1, 0.2f, 0.0f, 1f, 5,
			        ScUnitMain.guUnitMain.GetPfNormalAttEffect(30),
			        ScUnitMain.guUnitMain.GetPfNormalAttEffect(31),
			        0.33f, 0.33f, 0.5f, 0.0f, 0f);
			break;
			// miru
		case 5:
			SetChar( 0, 0, 0, -1, 0.2f, 0.0f, 1f, 5,
			        ScUnitMain.guUnitMain.GetPfNormalAttEffect (2),
			        ScUnitMain.guUnitMain.GetPfNormalAttEffect (3),
			        0.33f, 0.33f, 0.5f, 0.6f, 0f);
			break;
			// Cap
		case 6:
			// Ranged pattern: attack type 1 with a single bullet prefab; SetChar ignores the
			// second prefab for ranged units, so it is passed as null.
			SetChar( 1, 0, 0, -1, 0.2f, 1, 1.4f, 5,
			        ScUnitMain.guUnitMain.GetPfBulletEffect (0),
			        null,
			        0.33f, 0.33f, 0.5f, 0.6f, 0f);
			break;
			// liss
		case 7:
			SetChar( 1, 0, 0, -1, 0.2f, 0.0f, 1.4f, 5,
			        ScUnitMain.guUnitMain.GetPfBulletEffect(1),
			        null,
			        0.33f, 0.33f, 0.5f, 0.4f, 0f);
			break;
			// suji
		case 8:
			SetChar( 0, 0, 0, -1, 0.2f, 0.0f, 1f, 5,
			        ScUnitMain.guUnitMain.GetPfNormalAttEffect(26),
			        ScUnitMain.guUnitMain.GetPfNormalAttEffect(27),
			        0.33f, 0.33f, 0.5f, 0.6f, 0f);
			break;
			// kasber
		case 9:
			SetChar( 0, 0, 0, -1, 0.2f, 0.0f, 1f, 5,
			        ScUnitMain.guUnitMain.GetPfNormalAttEffect(32),
			        ScUnitMain.guUnitMain.GetPfNormalAttEffect(33),
			        0.33f, 0.33f, 0.5f, 0.6f, 0f);
			break;
			//elia
		case 10:
			SetChar( 1, 0, 0, -1, 0.2f, 1f, 1.4f, 3,
			        ScUnitMain.guUnitMain.GetPfBulletEffect(3),
			        null,
			        0.33f, 0.33f, 0.5f, 0.6f, 0f);
			break;
			//Ares
		case 11:
			SetChar( 1, 0, 0, -1, 0.2f, 1, 1.4f, 5,
			        ScUnitMain.guUnitMain.GetPfBulletEffect(0),
			        null,
			        0.33f, 0.33f, 0.5f, 0.6f, 0f);
			break;
			//Billy
		case 12:
			SetChar( 0, 0, 0, -1, 0.2f, 0.0f, 1f, 5,
			        ScUnitMain.guUnitMain.GetPfNormalAttEffect(22),
			        ScUnitMain.guUnitMain.GetPfNormalAttEffect(22),
			        0.33f, 0.33f, 0.5f, 0.6f, 0f);
			break;
			//Luxi
		case 13:
			SetChar( 0, 0, 0, -1, 0.2f, 0.0f, 1f, 5,
			        ScUnitMain.guUnitMain.GetPfNormalAttEffect(23),
			        ScUnitMain.guUnitMain.GetPfNormalAttEffect(23),
			        0.33f, 0.33f, 0.5f, 0.6f, 0f);
			break;
			//markusE
		case 14:
			SetChar( 1, 0, 0, -1, 0.2f, 1, 1.4f, 5,
			        ScUnitMain.guUnitMain.GetPfBulletEffect(0),
			        null,
			        0.33f, 0.33f, 0.5f, 0.6f, 0f);
			break;
			//Reinha
		case 15:
			SetChar( 0, 0, 0, -1, 0.2f, 0.0f, 1f, 5,
			        ScUnitMain.guUnitMain.GetPfNormalAttEffect(22),
			        ScUnitMain.guUnitMain.GetPfNormalAttEffect(22),
			        0.33f, 0.33f, 0.5f, 0.6f, 0f);
			break;
			//Mirant
		case 16:
			SetChar( 0, 0, 0, -1, 0.2f, 0.0f, 1f, 5,
			        ScUnitMain.guUnitMain.GetPfNormalAttEffect(23),
			        ScUnitMain.guUnitMain.GetPfNormalAttEffect(23),
			        0.33f, 0.33f, 0.5f, 0.6f, 0f);
			break;
			//Klein
		case 17:
			SetChar( 1, 0, 0, -1, 0.2f, 1f, 1.4f, 5,
			        ScUnitMain.guUnitMain.GetPfBulletEffect(0),
			        null,
			        0.33f, 0.33f, 0.5f, 0.6f, 0f);
			break;
			// Elaine
		case 18:
			SetChar( 1, 0, 0, -1, 0.2f, 1.0f, 1.4f, 3,
			        ScUnitMain.guUnitMain.GetPfBulletEffect(3),
			        null,
			        0.33f, 0.33f, 0.5f, 0.6f, 0f);
			break;
			// Reina
		case 19:
			SetChar( 0, 0, 0, -1, 0.2f, 0.0f, 1f, 5,
			        ScUnitMain.guUnitMain.GetPfNormalAttEffect(18),
			        ScUnitMain.guUnitMain.GetPfNormalAttEffect(19),
			        0.33f, 0.33f, 0.5f, 0.6f, 0f);
			break;
			//Arisa
		case 20:
			SetChar( 0, 0, 0, -1, 0.2f, 0.0f, 1f, 5,
			        ScUnitMain.guUnitMain.GetPfNormalAttEffect(0),
			        ScUnitMain.guUnitMain.GetPfNormalAttEffect(1),
			        0.33f, 0.33f, 0.5f, 0.6f, 0f);
			break;
			//Gurutata
		case 21:
			SetChar( 1, 0, 0, -1, 0.2f, 1, 1.4f, 5,
			        ScUnitMain.guUnitMain.GetPfBulletEffect(4),
			        null,
			        0.33f, 0.33f, 0.5f, 0.45f, 0f);
			break;
			//Laylah
		case 22:
			SetChar( 0, 0, 0, -1, 0.2f, 0.0f, 1f, 5,
			        ScUnitMain.guUnitMain.GetPfNormalAttEffect(20),
			        ScUnitMain.guUnitMain.GetPfNormalAttEffect(21),
			        0.41f, 0.33f, 0.5f, 0.86f, 0f);
			break;
			//Memi
		case 23:
			SetChar( 0, 0, 0, -1, 0.2f, 0.0f, 1f, 5,
			        ScUnitMain.guUnitMain.GetPfNormalAttEffect(7),
			        ScUnitMain.guUnitMain.GetPfNormalAttEffect(8),
			        0.33f, 0.33f, 0.5f, 0.4f, 0f);
			break;
			//Elk
		case 24:
			SetChar( 0, 0, 0, -1, 0.2f, 0.0f, 1f, 5,
			        ScUnitMain.guUnitMain.GetPfNormalAttEffect(28),
			        ScUnitMain.guUnitMain.GetPfNormalAttEffect(29),
			        0.33f, 0.33f, 0.5f, 0.6f, 0f);
			break;
			//Nazu
		case 25:
			// Model 25 passes special move type 1, which makes SetChar mark the unit as flying; no
			// other model in this switch does.
			SetChar( 1, 0, 1, -1, 0.2f, 1f, 1.4f, 3,
			        ScUnitMain.guUnitMain.GetPfBulletEffect(6),
			        null,
			        0.33f, 0.33f, 0.5f, 0.6f, 0f);
			break;
			// Lanisse
		case 26:
			SetChar( 0, 0, 0, -1, 0.2f, 0.0f, 1f, 5,
			        ScUnitMain.guUnitMain.GetPfNormalAttEffect(4),
			        ScUnitMain.guUnitMain.GetPfNormalAttEffect(5),
			        0.33f, 0.33f, 0.5f, 0.6f, 0f);
			break;
			//Alfons
		case 27:
			SetChar( 1, 0, 0, -1, 0.2f, 1f, 1.4f, 3,
			        ScUnitMain.guUnitMain.GetPfBulletEffect(4),
			        null,
			        0.33f, 0.33f, 0.5f, 0.6f, 0f);
			break;
			//Carma
		case 28:
			SetChar( 0, 0, 0, -1, 0.2f, 0.0f, 1f, 5,
			        ScUnitMain.guUnitMain.GetPfNormalAttEffect(11),
			        ScUnitMain.guUnitMain.GetPfNormalAttEffect(12),
			        0.33f, 0.33f, 0.5f, 0.6f, 0f);
			break;
			//Annett
		case 29:
			SetChar( 0, 0, 0, -1, 0.2f, 0.0f, 1f, 5,
			        ScUnitMain.guUnitMain.GetPfNormalAttEffect(16),
			        ScUnitMain.guUnitMain.GetPfNormalAttEffect(17),
			        0.4f, 0.43f, 0.5f, 0.4f, 0f);
			break;
			//BB
		case 30:
			SetChar( 0, 0, 0, -1, 0.2f, 0.0f, 1f, 5,
			        ScUnitMain.guUnitMain.GetPfNormalAttEffect(13),
			        ScUnitMain.guUnitMain.GetPfNormalAttEffect(13),
			        0.4f, 0.4f, 0.5f, 0.6f, 0f);
			break;
			//Lacus
		case 31:
			SetChar( 1, 0, 0, -1, 0.2f, 1.0f, 1.4f, 3,
			        ScUnitMain.guUnitMain.GetPfBulletEffect(5),
			        null,
			        0.33f, 0.27f, 0.5f, 0.6f, 0f);
			break;
			//Eloise
		case 32:
			SetChar( 0, 0, 0, -1, 0.2f, 0.0f, 1f, 5,
			        ScUnitMain.guUnitMain.GetPfNormalAttEffect(6),
			        ScUnitMain.guUnitMain.GetPfNormalAttEffect(6),
			        0.33f, 0.33f, 0.5f, 0.6f, 0f);
			break;
			//Mini
		case 33:
			SetChar( 0, 0, 0, -1, 0.2f, 0.0f, 1f, 5,
			        ScUnitMain.guUnitMain.GetPfNormalAttEffect(36),
			        ScUnitMain.guUnitMain.GetPfNormalAttEffect(37),
			        0.33f, 0.33f, 0.5f, 0.4f, 0f);
			break;
		case 34:
			// Model 34 is the only model here with a non-zero skill second time.
			SetChar( 0, 0, 0, -1, 0.2f, 0.0f, 1f, 5,
			        ScUnitMain.guUnitMain.GetPfNormalAttEffect(34),
			        ScUnitMain.guUnitMain.GetPfNormalAttEffect(35),
			        0.33f, 0.33f, 0.5f, 0.6f, 2f);
			break;
		}
	}
	
	/// <summary>
	/// Copies the per-model attack settings into the unit, creates the bullet or the two melee
	/// effect objects, reads sound indices and sets the sight range. It needs _aUnitAni and
	/// _objUnit from SetMakeObjUnit and a skill clip (or its fallback), because GetClip returning
	/// null makes .length throw; it also scales _fAttMaxRange, so SetStatUnit must run before it.
	/// </summary>
	public void SetChar( int AttType, int BulletTarget, int SpecialMoveType, int EffHitType, float AttRange, float LongAttY, float LongAttEndY, float BulletSpd,
	                    GameObject pfAttEffect1, GameObject pfAttEffect2, float fAttackEff1Time, float fAttackEff2Time, float fAttackHitTime, float fSkillCastRate, float fSkillSecondTime ) {
		_nAttType				= AttType;
		_nBulletTarget			= BulletTarget;
		fLongAttY				= LongAttY;
		fBulletSpd				= BulletSpd;
		nEffHitType				= EffHitType;
		fHitRange				= AttRange;
		fLongAttEndY			= LongAttEndY;
		// The current effect timing starts at the attack-1 value until SetstrAttack switches it.
		_fAttackEffTime			= fAttackEff1Time;
		_fAttackEff1Time		= fAttackEff1Time;
		_fAttackEff2Time		= fAttackEff2Time;
		_fAttackHitTime			= fAttackHitTime;
		// Cast time is a fraction of the skill clip: a 1.2 s clip with rate 0.6 gives 0.72 s.
		_fSkillCastTime			= (_aUnitAni.GetClip(_strSkill).length)*fSkillCastRate;
		_fSkillSecondTime		= fSkillSecondTime;

		// UnitSound columns 0 to 2 hold attack 1, attack 2 and death sound indices for this model.
		_nSoundAtt1				= ScGData.gData.UnitSound[_nModelNum, 0];
		_nSoundAtt2				= ScGData.gData.UnitSound[_nModelNum, 1];
		_nSoundDead				= ScGData.gData.UnitSound[_nModelNum, 2];

		// Ranged units get one bullet, not parented to the unit, named by unit number (unit 4
		// gives "unit_4_bullet") and hidden until fired.
		if(AttType == 1) {
			_objBullet = Instantiate(pfAttEffect1) as GameObject;
			_objBullet.name	= "unit_"+_nUnitNum+"_bullet";
			_objBullet.SetActive(false);
			
			// Grouped ranged units reach 45% farther except on wave 8, and their sight equals that
			// range: 0.5 becomes 0.725. SetUnitScale does not scale _fSightRange.
			if(_nGroupNum != -1) {
				if(_nWaveNum != 8) {
					_fAttMaxRange	*= 1.45f;
				}
				_fSightRange 	= _fAttMaxRange;
			}
		}else{
			// Unity's Object bool check treats a null or destroyed prefab as missing; melee units
			// then fall back to normal attack effects 0 and 1.
			if(!pfAttEffect1) {
				pfAttEffect1	= ScUnitMain.guUnitMain.GetPfNormalAttEffect(0);
				pfAttEffect2	= ScUnitMain.guUnitMain.GetPfNormalAttEffect(1);
			}
			_objAtt1Effect = Instantiate(pfAttEffect1) as GameObject;
			_objAtt2Effect = Instantiate(pfAttEffect2) as GameObject;
			// Both melee effects are parented to the unit and named after the unit and model, then
			// hidden until an attack shows them.
			_objAtt1Effect.transform.SetParent(_objUnit.transform);
			_objAtt2Effect.transform.SetParent(_objUnit.transform);
			_objAtt1Effect.name		= _objUnit.name+"_AttackEffect1_"+_nModelNum;
			_objAtt2Effect.name		= _objUnit.name+"_AttackEffect2_"+_nModelNum;
			
			if(_nGroupNum != -1) {
				// Grouped melee units get a fixed sight range of 14.1.
				_fSightRange 	= 14.1f;
			}
			
			_objAtt1Effect.SetActive(false);
			_objAtt2Effect.SetActive(false);
		}

		// On the battlefield, ungrouped units always see; their sight equals the attack range when
		// ranged or when on team 3 with a hero order in entry 0, otherwise it is 10.5 * 1.2 =
		// 12.6.
		if( ScUnitMain.guUnitMain.GetIsBattleField() ) {
			if(_nGroupNum == -1) {
				_isSight 		= true;
				
				if(AttType == 1 || (_nTeamNumber == 3 && _nTeamOrder[0] < 3)) {
					_fSightRange		= _fAttMaxRange;
				}else {
					_fSightRange		= 10.5f*1.2f;
				}
			}
		}
		
		// Only special move type 1 sets flying; nothing here clears it.
		if(SpecialMoveType == 1) {
			_isFly		= true;
		}
	}
	
	/// <summary>
	/// Converts battle distances and speed to world units by multiplying by 12. It is not
	/// idempotent: a second call makes the factor 144. The scaled speed is saved in _fTempMvSpd as
	/// a reference copy.
	/// </summary>
	public void SetUnitScale() {
		_fMvSpd					*= 12;
		_fAttMaxRange 			*= 12;
		_fAttMinRange			*= 12;
		for(int i = 0; i < 3; i++) {
			_arrSkillMax[i] *= 12;
			_arrSkillMin[i] *= 12;
			_arrSkillRange[i] *= 12;
		}
		_fTempMvSpd				= _fMvSpd;
	}

	/// <summary>
	/// Returns the final-layer stat for a buff code; odd and even codes in a pair (increase and
	/// decrease) map to the same stat, matching SetFinalStatus. Codes not listed, such as 10 or 13,
	/// return -1.
	/// </summary>
	public float GetUnitStatus(int n) {
		switch(n) {
		case 1:
		case 2:
			return _fFinalDef;
		case 3:
		case 4:
			return _fFinalAtt;
		case 5:
		case 6:
			return _fFinalMvSpd;
		case 7:
		case 8:
			return _nFinalAttSpd;
		case 9:
			return _nFinalExtraDmg;
		case 11:
		case 12:
			return _nFinalRes;
		case 14:
			return _nDecHeal;
		case 17:
		case 18:
			return _nResStun;
		case 19:
		case 20:
			return _nResFear;
		case 23:
		case 24:
			return _nResProvoke;
		case 25:
			return _nResSkill;
		case 27:
			return _nSiege;
		case 29:
			return _nResRange;
		default:
			return -1;
		}
	}
	
	/// <summary>
	/// Returns battle-scale values by index 1 to 11 and -1 for any other index.
	/// </summary>
	public float GetUnitBattleStatus(int n) {
		switch(n) {
		case 1:
			return _fMaxHp;
		case 2:
			return _fNowHp;
		case 3:
			return _fAtt;
		case 4:
			return _fDef;
		case 5:
			return _fAttMaxRange;
		case 6:
			return _nAttSpd;
		case 7:
			return _nCriRate;
		case 8:
			return _fCriDmg;
		case 9:
			return _fMvSpd;
		case 10:
			return _nExtraDmg;
		case 11:
			return _nRes;
		default:
			return -1;
		}
	}
	
	/// <summary>
	/// Returns base plus equipment before the wave adjustment and the 0.1 factor; indexes 1 and 2
	/// both give HP, 5 gives the scaled battle range, and 10 and 11 report equipment only.
	/// </summary>
	public float GetUnitBaseStatus(int n) {
		switch(n) {
		case 1:
			return _fBaseHP + _nEquipHP;
		case 2:
			return _fBaseHP + _nEquipHP;
		case 3:
			return _fBaseAtt + _nEquipAtt;
		case 4:
			return _fBaseDef + _nEquipDef;
		case 5:
			return _fAttMaxRange;
		case 6:
			return _nBaseAttSpd + _nEquipAttSpd;
		case 7:
			return _nBaseCriRate + _nEquipCriRate;
		case 8:
			return _fBaseCriDmg + _nEquipCriDmg;
		case 9:
			return _fBaseMvSpd + _nEquipMvSpd;
		case 10:
			return _nEquipExtraDmg;
		case 11:
			return _nEquipRes;
		default:
			return -1;
		}
	}
	
	/// <summary>
	/// Permanently changes a final stat and recomputes its battle value with the same factors as
	/// SetStatUnit and SetUnitScale. Odd codes add and even codes subtract; integer stats truncate
	/// f, so 2.9 adds 2.
	/// </summary>
	public void SetFinalStatus(int n, float f) {
		switch(n) {
		case 33:
			// HP codes also refill current HP to the new maximum: final HP 2000 plus 500 gives 250
			// max and 250 current.
			_fFinalHP += f;
			_fMaxHp = _fFinalHP * 0.1f;
			_fNowHp = _fMaxHp;
			break;
		case 34:
			_fFinalHP -= f;
			_fMaxHp = _fFinalHP * 0.1f;
			_fNowHp = _fMaxHp;
			break;
		case 1:
			_fFinalDef += f;
			_fDef = _fFinalDef * 0.1f;
			break;
		case 2:
			_fFinalDef -= f;
			_fDef = _fFinalDef * 0.1f;
			break;
		case 3:
			_fFinalAtt += f;
			_fAtt = _fFinalAtt * 0.1f;
			break;
		case 4:
			_fFinalAtt -= f;
			_fAtt = _fFinalAtt * 0.1f;
			break;
		case 5:
			// Move speed is rebuilt with the 12 factor: final 3000 plus 500 gives 3500 * 0.001 *
			// 12 = 42.
			_fFinalMvSpd += f;
			_fMvSpd = _fFinalMvSpd * 0.001f * 12;
			break;
		case 6:
			_fFinalMvSpd -= f;
			_fMvSpd = _fFinalMvSpd * 0.001f * 12;
			break;
		case 7:
		case 8:
			// Codes 7 and 8 ignore f and copy the final attack speed back into the battle value.
			_nAttSpd = _nFinalAttSpd;
			break;
		case 9:
			_nFinalExtraDmg += (int)f;
			_nExtraDmg = _nFinalExtraDmg;
			break;
		case 11:
		case 12:
			_nFinalRes += (int)f;
			_nRes = _nFinalRes;
			break;
		case 14:
			_nDecHeal += (int)f;
			break;
		case 17:
		case 18:
			_nResStun += (int)f;
			break;
		case 19:
		case 20:
			_nResFear += (int)f;
			break;
		case 23:
		case 24:
			_nResProvoke += (int)f;
			break;
		case 25:
			_nResSkill += (int)f;
			break;
		case 27:
			_nSiege += (int)f;
			break;
		case 29:
			_nResRange += (int)f;
			break;
		}
	}

	/// <summary>
	/// Applies a temporary change computed from the final value, so repeated calls replace each
	/// other instead of stacking: final attack 1000 with code 3 and f 200 gives 120, code 4 gives
	/// 80. Codes 7 to 12 restore battle values from the final ones, and code 31 hides the unit when
	/// f is non-zero.
	/// </summary>
	public void SetUnitStatus(int n, float f) {
		switch(n) {
		case 1:
			_fDef = (_fFinalDef + f) * 0.1f;
			break;
		case 2:
			_fDef = (_fFinalDef - f) * 0.1f;
			break;
		case 3:
			_fAtt = (_fFinalAtt + f) * 0.1f;
			break;
		case 4:
			_fAtt = (_fFinalAtt - f) * 0.1f;
			break;
		case 5:
			_fMvSpd = (_fFinalMvSpd + f) * 0.001f * 12;
			break;
		case 6:
			_fMvSpd = (_fFinalMvSpd - f) * 0.001f * 12;
			break;
		case 7:
		case 8:
			_nAttSpd = _nFinalAttSpd;
			break;
		case 9:
			_nExtraDmg = _nFinalExtraDmg;
			break;
		case 11:
		case 12:
			_nRes = _nFinalRes;
			break;
		case 31:
			if(f != 0) {
				_isHide = true;
			} else {
				_isHide = false;
			}
			break;
		}
	}
	
	/// <summary>
	/// Reloads the attack countdown with the current attack speed.
	/// </summary>
	public void SetAttAniTermCnt() {
		_nAttAniTermCnt=_nAttSpd;
	}
	public GameObject GetObjUnit() {
		return _objUnit;
	}
	
	public GameObject GetObjHpUI() {
		return _objHpUI;
	}
	
	public GameObject GetObjLeaderUI() {
		return _objLeaderUI;
	}
	
	public GameObject GetObjSpecialityUI() {
		return _objSpecialityUI;
	}
	
	/// <summary>
	/// Attack animation 1 selects the first effect and any other value the second; ranged units
	/// have neither effect, so both return null.
	/// </summary>
	public GameObject GetObjAttEffect() {
		if( _nNowAttAni == 1 )
			return _objAtt1Effect;
		else
			return _objAtt2Effect;
	}
	
	public GameObject GetObjAttEffect(int n) {
		if( n == 1 )
			return _objAtt1Effect;
		else
			return _objAtt2Effect;
	}

	/// <summary>
	/// n must be 0 to 39, the buff slot count from StartUnit.
	/// </summary>
	public void SetArrBuffTime(int n, float f) {
		_arrBuffTime[n] = f;
	}

	public void SetArrBuffValue(int n,float f) {
		_arrBuffValue[n] = f;
	}

	public GameObject GetObjBullet() {
		return _objBullet;
	}

	public ScState GetUnitState() {
		return _uState;
	}

	public Animation GetUnitAni() {
		return _aUnitAni;
	}

	public ScEffectMgr GetEffectMgr() {
		return _uEffectMgr;
	}

	public Image GetImgHp() {
		return _imgHp;
	}

	public Image GetImgHpAni() {
		return _imgHpAni;
	}

	public GameObject GetObjShadow() {
		return _objShadow;
	}

	public GameObject GetObjUnitModel() {
		return _objUnitModel;
	}

	public float GetTargetRange() {
		return _fFindTargetNowRange;
	}

	public float GetMaxHp() {
		return _fMaxHp;
	}
	
	public float GetNowHp() {
		return _fNowHp;
	}
	
	public float GetAttackRange() {
		return _fAttMaxRange;
	}

	public float GetSightRange() {
		return _fSightRange;
	}

	public float GetAttackAngle() {
		return _fAttAngle;
	}

	public float GetAttackPower() {
		return _fAtt;
	}

	public float GetDef() {
		return _fDef;
	}

	public float GetCriDmg() {
		return _fCriDmg;
	}

	public float GetAttackDelay() {
		return _fAttDelay;
	}

	public float GetMoveSpeed() {
		return _fMvSpd;
	}

	public float GetBackMoveSpeed() {
		return _fBackMvSpd;
	}

	public float GetNowAttPointTime() {
		return _fNowAttPointTime;
	}
	
	public float GetTempMoveSpeed() {
		return _fTempMvSpd;
	}
	
	public float GetAttackEffTime() {
		return _fAttackEffTime;
	}

	public float GetAttackHitTime() {
		return _fAttackHitTime;
	}
	
	public float GetSkillCastTime() {
		return _fSkillCastTime;
	}
	
	public float GetSkillSecondTime() {
		return _fSkillSecondTime;
	}

	public float GetAttMinRange() {
		return _fAttMinRange;
	}

	public float GetBaseHP() {
		return _fBaseHP;
	}

	public float GetBaseAtt() {
		return _fBaseAtt;
	}

	public float GetBaseDef() {
		return _fBaseDef;
	}

	public float GetBaseCriDmg() {
		return _fBaseCriDmg;
	}

	public float GetBaseMvSpd() {
		return _fBaseMvSpd;
	}

	public float GetFinalHP() {
		return _fFinalHP;
	}

	public float GetFinalAtt() {
		return _fFinalAtt;
	}

	public float GetFinalDef() {
		return _fFinalDef;
	}

	public float GetFinalCriDmg() {
		return _fFinalCriDmg;
	}

	public float GetFinalMvSpd() {
		return _fFinalMvSpd;
	}

	public float[] GetArrSkillMin() {
		return _arrSkillMin;
	}

	public float[] GetArrSkillMax() {
		return _arrSkillMax;
	}

	public float[] GetArrSkillRange() {
		return _arrSkillRange;
	}

	public float[] GetArrSkillPower() {
		return _arrSkillPower;
	}

	public float[] GetArrSkillAngle() {
		return _arrSkillAngle;
	}

	public float[] GetArrAttPointTime() {
		return _arrAttPointTime;
	}

	public float[] GetArrBuffTime() {
		return _arrBuffTime;
	}

	public float[] GetArrBuffValue() {
		return _arrBuffValue;
	}
	
	public int GetUnitNum()	{
		return _nUnitNum;
	}
	
	public int GetGroupNum()	{
		return _nGroupNum;
	}
	
	public int GetState()	{
		return _nUnitState;
	}

	public int GetTargetIndex() {
		return _nTargetIndex;
	}

	public int GetAttackPossibleNum() {
		return _nAttPossibleNum;
	}

	public int GetAttackState() {
		return _nAttState;
	}
	
	public int GetAttFrameNum() {
		return _nAttFrameNun;
	}

	public int GetUnitSeq() {
		return _nUnitSeq;
	}

	public int GetUnitId() {
		return _nUnitID;
	}
	
	public int[] GetUnitOrder() {
		return _nTeamOrder;
	}

	public int GetHealTargetIndex() {
		return _nHealTargetIndex;
	}
	
	public int GetUnitLv()	{
		return _nUnitLv;
	}
	
	public int GetUnitExp()	{
		return _nUnitExp;
	}
	
	public int GetUnitArrayNum()	{
		return _nArrayNum;
	}
	
	public int GetUnitImgNum()	{
		return _nImageNum;
	}
	
	public int GetUnitModelNum()	{
		return _nModelNum;
	}
	
	public int GetAttackType()	{
		return _nAttType;
	}
	
	public int GetBulletTarget()	{
		return _nBulletTarget;
	}
	
	public int GetAttAniTermCnt()	{
		return _nAttAniTermCnt;
	}
	
	public int GetAttSpd() {
		return _nAttSpd;
	}
	
	public int GetCriRate() {
		return _nCriRate;
	}
	
	public int GetEquipAtt() {
		return _nEquipAtt;
	}
	
	public int GetEquipDef() {
		return _nEquipDef;
	}
	
	public int GetEquipHP() {
		return _nEquipHP;
	}
	
	public int GetPassiveUse() {
		return _nPassiveUse;
	}
	
	public int GetUnitCnt() {
		return _nUnitCnt;
	}

	public int GetStopFps() {
		return _nStopFps;
	}

	public int GetWaveNum() {
		return _nWaveNum;
	}
	
	public int GetManualSkillState() {
		return _nManualSkillState;
	}
	
	public int GetCharacteristicMoveType() {
		return _nCharacteristicMoveType;
	}
	
	public int GetTeamNumber() {
		return _nTeamNumber;
	}

	public int GetNowAttAni() {
		return _nNowAttAni;
	}

	public int GetNowAttSound() {
		return _nNowAttSound;
	}

	public int GetBosLoopCnt() {
		return _nBosLoopCnt;
	}

	public int GetExtraDmg() {
		return _nExtraDmg;
	}

	public int GetBaseCriRate() {
		return _nBaseCriRate;
	}

	public int GetBaseAttSpd() {
		return _nBaseAttSpd;
	}

	public int GetFinalCriRate() {
		return _nFinalCriRate;
	}

	public int GetFinalAttSpd() {
		return _nFinalAttSpd;
	}

	public int GetActionSkillID() {
		return _nActionSkillID;
	}

	public int GetPassiveSkillID() {
		return _nPassiveSkillID;
	}

	public int GetSkillPhase() {
		return _nSkillPhase;
	}

	public int GetKillNum() {
		return _nKillNum;
	}

	public int GetSoundAtt1() {
		return _nSoundAtt1;
	}

	public int GetSoundAtt2() {
		return _nSoundAtt2;
	}

	public int GetSoundDead() {
		return _nSoundDead;
	}

	public int GetSoundSkill() {
		return _nSoundSkill;
	}

	public int GetBossSkillAmount() {
		return _nBossSkillAmount;
	}

	/// <summary>
	/// n must be 0 to 9 and m 0 or 1.
	/// </summary>
	public int GetBossSkillArray(int n, int m) {
		return _nBossSkillArray[n,m];
	}

	public int GetProcAICnt() {
		return _nProcAICnt;
	}

	public int GetFindTargetCnt() {
		return _nFindTargetCnt;
	}

	public int GetSkillAICnt() {
		return _nSkillAICnt;
	}

	public string GetStrIdle()	{
		return _strIdle;
	}
	
	public string GetStrRun()	{
		return _strRun;
	}
	
	public string GetStrAttack()	{
		return _strAttack;
	}
	
	public string GetStrAttack1()	{
		return _strAttack1;
	}
	
	public string GetStrAttack2()	{
		return _strAttack2;
	}
	
	public string GetStrWin()	{
		return _strWin;
	}
	
	public string GetStrDead()	{
		return _strDead;
	}
	
	public string GetStrSkill()	{
		return _strSkill;
	}
	
	public string GetStrSoundAtt1()	{
		return _strSoundAtt1;
	}
	
	public string GetStrSoundAtt2()	{
		return _strSoundAtt2;
	}
	
	public string GetStrSoundDead()	{
		return _strSoundDead;
	}
	
	public bool GetIsActiveSkill() {
		return _isActiveSkill;
	}
	
	public bool GetIsFly() {
		return _isFly;
	}
	
	public bool GetIsHide() {
		return _isHide;
	}
	
	public bool GetIsDead() {
		return _isDead;
	}
	
	public bool GetIsMove() {
		return _isMove;
	}
	
	public bool GetIsSummon() {
		return _isSummon;
	}
	
	public bool GetIsStopProc() {
		return _isStopProc;
	}
	
	public bool GetIsCharacteristicMove() {
		return _isCharacteristicMove;
	}
	
	public bool GetIsKnockBack() {
		return _isKnockBack;
	}
	
	public bool GetIsTargetBlock() {
		return _isTargetBlock;
	}
	
	public bool GetIsGetBack() {
		return _isGetBack;
	}
	
	public bool GetIsSupporterLeader() {
		return _isSupporterLeader;
	}
	
	public bool GetIsOutOfScreen() {
		return _isOutOfScreen;
	}
	
	public bool GetSoundSkillLoopType() {
		return _bSoundSkillLoopType;
	}
	
	public bool GetIsProcAI() {
		return _isProcAI;
	}
	
	public bool GetIsFindTarget() {
		return _isFindTarget;
	}

	public bool GetIsDefUp() {
		return _isDefUp;
	}

	public bool GetIsStun() {
		return _isStun;
	}

	public bool GetIsHeal() {
		return _isHeal;
	}

	public bool GetIsPoision() {
		return _isPoision;
	}
	
	/// <summary>
	/// Returns the zero vector while no model exists.
	/// </summary>
	public Vector3 GetObjPos() {
		if(_objUnit == null)
			return Vector3.zero;
		
		return _objUnit.transform.position;
	}
	
	/// <summary>
	/// Adds the "unit" child's local offset to the root position; the offset is not rotated or
	/// scaled by the parent.
	/// </summary>
	public Vector3 GetUnitHitPos() {
		if(_objUnit == null)
			return Vector3.zero;
		
		return _objUnit.transform.position + _objUnitModel.transform.localPosition;
	}
	
	public Vector3 GetStartPos()	{
		return _vStartPos;
	}
	
	public Vector3 GetOriginPos()	{
		return _vOriginPos;
	}
	
	public Vector3 GetBulletTargetPos()	{
		return _vBulletTargetPos;
	}
	
	public Vector3 GetOldPos() {
		return _v3OldPos;
	}

	public Quaternion GetKnockBackRot()	{
		return _qKnockBackRot;
	}

	public Quaternion GetStartRot()	{
		return _qStartRot;
	}

	public int GetOldGridX() {
		return _nOldGridX;
	}
	
	public int GetOldGridY() {
		return _nOldGridY;
	}
	
	public int GetOldTargetGridX() {
		return _nOldTargetGridX;
	}
	
	public int GetOldTargetGridY() {
		return _nOldTargetGridY;
	}
	
	public int GetNextFailCnt() {
		return _nNextFailCnt;
	}
	
	public GameObject GetUnitSelect()	{
		return _objUnitSelect;
	}

	public bool GetIsSight() {
		return _isSight;
	}

	public bool GetIsBoss() {
		return _isBoss;
	}
	
	public int GetUseBSAttack() {
		return _nUseBSAttack;
	}

	public GameObject[] GetBSANotice() {
		return _objBSANotice;
	}

	public Vector3 GetSkillEffectPos(int n) {
		return _vSkillEffectPos[n];
	}

	public int GetSkillTarget(int n) {
		return _nSkillTarget[n];
	}

	public float GetUnitSacle() {
		return _fUnitScale;
	}

	public GameObject[] GetSkillEffect() {
		return _objSkillEffect;
	}

	public GameObject GetObjBombEffect() {
		return _objBombEffect;
	}

	public AudioSource GetAudioSkill(int n) {
		return _audioSkill[n];
	}

	public AudioSource GetAudioBSSKIll() {
		return _audBossSkill;
	}

	public AudioSource GetAudioBomb() {
		return _audBomb;
	}

	/// <summary>
	/// Applies a unit state: states 0 and 1 play their animation, 8 stops target searching, 3 hands
	/// the unit to ProcUnitDead; the new state is then stored and the AI counter reset for any
	/// value.
	/// </summary>
	public void SetState(int n)	{
		// Leaving state 8 re-enables target searching; if n is 8 again, the case below turns it
		// off once more.
		if(_nUnitState == 8)
			_isFindTarget = true;

		switch( n ) {
		case 0:
			_uState.ProcAniState(this, 0);
			break;
		case 1:
			_uState.ProcAniState(this, 1);
			break;
		case 8:
			_isFindTarget = false;
			// While buff slot 18 still has time left, state 8 skips the animation and counter
			// reset, but the state is still recorded.
			if(_arrBuffTime[18] <= 0) {
				_nFindTargetCnt = 0;
				_uState.ProcAniState(this, 1);
			}
			break;
		case 3:
			// ProcUnitDead runs before _nUnitState changes, so anything it reads through GetState
			// still sees the previous state.
			ScUnitMain.guUnitMain.ProcUnitDead(_nUnitNum);
			break;
		}
		
		// Any n is stored, including values with no case above.
		_nUnitState = n;
		_nProcAICnt = 0;
	}

	/// <summary>
	/// Needs a Rigidbody on the model; GetComponent returns null without one and the assignment
	/// throws.
	/// </summary>
	public void SetUnitFreezeAll() {
		_objUnit.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
	}
	
	public void SetUnitUnFreeze() {
		// Restores movement on X and Z while rotation and Y position stay locked.
		_objUnit.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY;
	}

	public void SetObjUnit(GameObject o) {
		_objUnit 	= o;
	}
	
	public void SetObjHpUI(GameObject o) {
		_objHpUI 	= o;
	}
	
	public void SetObjLeaderUI(GameObject o) {
		_objLeaderUI 	= o;
	}
	
	public void SetObjSpecialityUI(GameObject o) {
		_objSpecialityUI = o;
	}
	
	public void SetObjBullet(GameObject o) {
		_objBullet 	= o;
	}

	public void SetUnitAni(Animation a) {
		_aUnitAni	= a;
	}

	public void SetUnitState(ScState c) {
		_uState		= c;
	}

	public void SetEffectMgr(ScEffectMgr c) {
		_uEffectMgr		= c;
	}

	public void SetImgHp(Image i) {
		_imgHp		= i;
	}

	public void SetImgHpAni(Image i) {
		_imgHpAni		= i;
	}

	public void SetObjRot(Quaternion q) {
		// Needs the model object from SetMakeObjUnit or SetObjUnit.
		_objUnit.transform.rotation = q;
	}

	public void SetKnockBackRot(Quaternion q) {
		_qKnockBackRot = q;
	}
	
	public void SetObjPos( Vector3 v ) {
		_objUnit.transform.position = v;
	}
	
	public void SetStartPos( Vector3 v ) {
		_vStartPos = v;
	}

	public void SetOriginPos( Vector3 v ) {
		_vOriginPos = v;
	}
	
	public void SetBulletTargetPos( Vector3 v )	{
		_vBulletTargetPos = v;
	}

	public void SetTargetRange(float f) {
		_fFindTargetNowRange = f;
	}

	public void SetMaxHp(float f) {
		_fMaxHp = f;
	}
	
	public void SetNowHp(float f) {
		_fNowHp = f;
	}

	public void SetAttackRange(float f) {
		_fAttMaxRange = f;
	}
	
	public void SetSightRange(float f) {
		_fSightRange = f;
	}

	public void SetAttackAngle(float f) {
		_fAttAngle = f;
	}

	/// <summary>
	/// Nothing clamps the result, so HP can drop below zero.
	/// </summary>
	public void SetNowHpMinus(float f) {
		_fNowHp -= f;
	}

	public void SetAttackDelay(float f) {
		_fAttDelay = f;
	}
	
	public void SetMoveSpeed(float f) {
		_fMvSpd = f;
	}
	
	public void SetBackMoveSpeed(float f) {
		_fBackMvSpd = f;
	}
	
	public void SetAttackPower(float f) {
		_fAtt = f;
	}

	public void SetDef(float f) {
		_fDef = f;
	}

	public void SetCriDmg(float f) {
		_fCriDmg = f;
	}

	public void SetNowAttPointTime(float f) {
		_fNowAttPointTime = f;
	}

	/// <summary>
	/// index must be 0 to 4.
	/// </summary>
	public void SetArrAttPointTime(float f,int index) {
		_arrAttPointTime[index] = f;
	}

	public void SetGroupNum(int n) {
		_nGroupNum = n;
	}

	public void SetTargetIndex(int n) {
		_nTargetIndex = n;
	}

	public void SetAttackPossibleNum(int n) {
		_nAttPossibleNum = n;
	}

	public void SetAttackState(int n) {
		_nAttState = n;
	}
	
	public void SetAttFrameNum(int n) {
		_nAttFrameNun = n;
	}

	public void SetUnitSeq(int n) {
		_nUnitSeq = n;
	}

	public void SetUnitId(int n) {
		_nUnitID = n;
	}

	public void SetHealTargetIndex(int n) {
		_nHealTargetIndex = n;
	}
	
	public void SetUnitLv(int n) {
		_nUnitLv	= n;
	}
	
	public void SetUnitExp(int n) {
		_nUnitExp	= n;
	}
	
	public void SetUnitArrayNum(int n) {
		_nArrayNum = n;
	}
	
	public void SetUnitImgNum(int n) {
		_nImageNum = n;
	}
	
	public void SetUnitModelNum(int n) {
		_nModelNum = n;
	}
	
	public void SetAttAniTermCnt(int n) {
		_nAttAniTermCnt = n;
	}
	
	public void SetAttSpd(int n) {
		_nAttSpd 	= n;
	}
	
	public void SetCriRate(int n) {
		_nCriRate 	= n;
	}
	
	public void SetUnitCnt(int n) {
		_nUnitCnt = n;
	}
	
	public void SetAttackType(int n) {
		_nAttType = n;
	}
	
	public void SetBulletTarget(int n) {
		_nBulletTarget = n;
	}

	public void SetStopFps(int n) {
		_nStopFps = n;
	}

	public void SetWaveNum(int n) {
		_nWaveNum = n;
	}
	
	public void SetManualSkillState(int n) {
		_nManualSkillState = n;
	}
	
	public void SetCharacteristicMoveType(int n) {
		_nCharacteristicMoveType = n;
	}
	
	public void SetTeamNumber(int n) {
		_nTeamNumber = n;
	}

	public void SetNowAttAni(int n) {
		_nNowAttAni = n;
	}

	public void SetNowAttSound(int n) {
		_nNowAttSound = n;
	}

	public void SetSkillPhase(int n) {
		_nSkillPhase = n;
	}

	public void SetKillNum(int n) {
		_nKillNum = n;
	}

	public void SetPassiveUse(int n) {
		_nPassiveUse	= n;
	}
	
	/// <summary>
	/// index must be 0 to 2.
	/// </summary>
	public void SetUnitOrder(int n, int index) {
		_nTeamOrder[index] = n;
	}

	public void SetBossSkillAmount(int n) {
		_nBossSkillAmount = n;
	}
	
	/// <summary>
	/// Writes one boss skill row: percent to column 0 and skill ID to column 1.
	/// </summary>
	public void SetBossSkillArray(int n, int nPercent, int nID) {
		_nBossSkillArray[n,0] = nPercent;
		_nBossSkillArray[n,1] = nID;
	}

	public void SetProcAICnt(int n) {
		_nProcAICnt = n;
	}

	public void SetProcAICntPlus() {
		_nProcAICnt++;
	}

	public void SetFindTargetCnt(int n) {
		_nFindTargetCnt = n;
	}

	public void SetSkillAICnt(int n) {
		_nSkillAICnt = n;
	}

	public void SetIsProcAI(bool b) {
		_isProcAI 	= b;
	}
	
	public void SetIsFindTarget(bool b) {
		_isFindTarget 	= b;
	}
	
	public void SetIsActiveSkill(bool b) {
		_isActiveSkill = b;
	}
	
	public void SetIsHide(bool b) {
		_isHide = b;
	}
	
	public void SetIsDead(bool b) {
		_isDead = b;
	}
	
	public void SetIsMove(bool b) {
		_isMove = b;
	}
	
	public void SetIsStopProc(bool b) {
		_isStopProc = b;
	}
	
	public void SetIsCharacteristicMove(bool b) {
		_isCharacteristicMove = b;
	}
	
	public void SetIsKnockBack(bool b) {
		_isKnockBack = b;
	}
	
	public void SetIsTargetBlock(bool b) {
		_isTargetBlock = b;
	}
	
	public void SetIsGetBack(bool b) {
		_isGetBack = b;
	}
	
	public void SetIsSupporterLeader(bool b) {
		_isSupporterLeader = b;
	}
	
	public void SetIsOutOfScreen(bool b) {
		_isOutOfScreen = b;
	}
	
	public void SetIsDefUp(bool b) {
		_isDefUp = b;
	}
	
	public void SetIsStun(bool b) {
		_isStun	= b;
	}
	
	public void SetIsHeal(bool b) {
		_isHeal = b;
	}
	
	public void SetIsPoision(bool b) {
		_isPoision = b;
	}
	
	public void SetstrRun(string s) {
		_strRun 	= s;
	}
	
	public void SetstrIdle(string s) {
		_strIdle 	= s;
	}
	
	/// <summary>
	/// Picks the effect timing by comparing with the attack-1 name: equal gives the attack-1
	/// timing, any other name the attack-2 timing. When SetMakeObjUnit has made _strAttack2 equal
	/// to _strAttack1, passing it still selects the attack-1 timing.
	/// </summary>
	public void SetstrAttack(string s) {
		if( s == _strAttack1 )
			_fAttackEffTime = _fAttackEff1Time;
		else
			_fAttackEffTime = _fAttackEff2Time;
		
		_strAttack = s;
	}
	
	public void SetstrDead(string s) {
		_strDead = s;
	}
	
	public void SetstrSoundAtt1(string s) {
		_strSoundAtt1 = s;
	}
	
	public void SetstrSoundAtt2(string s) {
		_strSoundAtt2 = s;
	}
	
	public void SetstrSoundDead(string s) {
		_strSoundDead = s;
	}
	
	public void SetOldPos(Vector3 oldpos) {
		_v3OldPos	= oldpos;
	}
	
	public void SetOldGridX(int oldgrid)	{
		_nOldGridX	= oldgrid;
	}
	
	public void SetOldGridY(int oldgrid)	{
		_nOldGridY	= oldgrid;
	}
	
	public void SetOldTargetGridX(int oldgrid)	{
		_nOldTargetGridX	= oldgrid;
	}
	
	public void SetOldTargetGridY(int oldgrid)	{
		_nOldTargetGridY	= oldgrid;
	}
	
	public void SetNextFailCnt(int NextFailCnt)	{
		_nNextFailCnt	= NextFailCnt;
	}
	
	public void SetBosLoopCnt(int nBosLoopCnt) {
		_nBosLoopCnt = nBosLoopCnt;
	}

	public void SetIsSight(bool b) {
		_isSight = b;
	}

	public void SetIsBoss(bool b) {
		_isBoss = b;
	}

	public void SetUseBSAttack(int n) {
		_nUseBSAttack = n;
	}

	public void SetBSANotice(GameObject[] obj) {
		_objBSANotice = obj;
	}

	/// <summary>
	/// n must be 0 to 8.
	/// </summary>
	public void SetSkillEffectPos(int n, Vector3 v) {
		_vSkillEffectPos[n] = v;
	}

	/// <summary>
	/// n must be 0 to 49.
	/// </summary>
	public void SetSkillTarget(int n, int nTarget) {
		_nSkillTarget[n] = nTarget;
	}
}

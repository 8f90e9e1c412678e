/*
 * Runs unit and boss skills in battle: it shows aiming previews, starts a skill, advances it step
 * by step on each call, spawns its effect prefabs and applies damage, buffs or passive stat
 * changes to the units it finds. Skill parameters come either from the ScGData tables through
 * SetUnitSkillValue or from hard-coded boss values in ProcBossSkill. Both write the same private
 * fields, which the other methods then read, so each caller reloads them right before use. Effects
 * are strings of records separated by "--", each a row of "-"-separated numbers that ProcSkill,
 * GetSkillTarget and AddPassiveStatus parse. Targets are found in two steps: an index range is
 * chosen (GetTargetForce, then SetTargetStartEnd), then a search (SearchTarget,
 * SearchRandomTarget, FilterTarget) fills a shared buffer whose unused slots hold 999. Lasting,
 * moving and delayed effects run as coroutines on this component.
 */
using System;
using System.Collections;
using UnityEngine;

public class ScSkill : MonoBehaviour
{
    /// <summary>
    /// Set to this component in Awake; other scripts reach the skill logic through this static
    /// field rather than a scene lookup.
    /// </summary>
    public static ScSkill guSkill;
    public Vector3 vForward;
    public int n;
    /// <summary>
    /// Number of notices and targets for the current boss skill; the state-1 and state-3 loops of
    /// ProcBossSkill run this many times, and some branches lower it while running.
    /// </summary>
    private int _nTargetNum = 0;
    /// <summary>
    /// Only read and written through GetIsTacticsSkill and SetIsTacticsSkill here; ProcUnitSkill
    /// clears it when a unit's skill animation ends.
    /// </summary>
    private bool _isTacticsSkill = false;
    private int _nUseUnit;
    private int _nSkillType;
    /// <summary>
    /// Gate for the player skill flow: ProcSkillPreview, ResetUnitSkill and UseUnitSkill do nothing
    /// unless it is set, and UseUnitSkill clears it.
    /// </summary>
    private bool _isPreview = false;
    private int _nPreviewSkillID;
    /// <summary>
    /// Start of the half-open unit index range [start, end) written by SetTargetStartEnd; every
    /// search method reads these two fields, so the range must be set before searching.
    /// </summary>
    private int _nTargetStart;
    private int _nTargetEnd;
    /// <summary>
    /// Search result buffer with room for 350 units; searches fill it from slot 0 in order and mark
    /// every other slot up to _nTargetEnd with 999, which readers treat as the end of the list.
    /// </summary>
    private int[] _nSerchTargetIndex;
    private float[] _fSerchTargetRange;
    private int _nSkillEffect;
    private float _fSkillEffectScale;
    private float _fSkillRemainTime;
    private float _fSkillIntervalTime;
    private float _fSkillDistance;
    private float _fSkillRange;
    /// <summary>
    /// Three effect rows loaded from strUSkillData; row 0 is the main effect that ProcSkill
    /// applies, and row 1 is an extra self-centred hit used by skill type 4 unless it is the string
    /// "0".
    /// </summary>
    private string[] _strSkill;
    private int _nSkillLv;
    private Vector3 _vTempPos;
    /// <summary>
    /// Record separator "--"; because skill strings end with "--", Split leaves one trailing empty
    /// entry, which is why every parsing loop stops at Length - 1.
    /// </summary>
    private string[] _astrTempSplit;
    /// <summary>
    /// Boss timing in attack frames: ProcBossSkill resets these to 100 and 130 on each call, and
    /// skills 54 to 56 lower them to 35 and 50.
    /// </summary>
    private int _nSkillEffectFrame;
    private int _nSkillWaitFrame;

    /// <summary>
    /// Allocates the shared buffers and registers the singleton, so no skill method may run before
    /// this component has woken.
    /// </summary>
    void Awake()
    {
        guSkill = this;
        this._astrTempSplit = new string[1] { "--" };
        this._nTargetNum = 0;
        this._isPreview = false;
        this._isTacticsSkill = false;
        this._nSerchTargetIndex = new int[350];
        this._fSerchTargetRange = new float[350];
        this._strSkill = new string[3];
        this.vForward = this.transform.forward;
    }

    /// <summary>
    /// Writes unit index 0 into all 50 skill-target slots of the unit, which are the slots that
    /// boss skill 55 fills with the units it is pulling.
    /// </summary>
    public void ResetUnitSkillTarget(ScUnit Unit)
    {
        for (int i = 0; i < 50; ++i)
        {
            Unit.SetSkillTarget(i, 0);
        }
    }

    /// <summary>
    /// Reloads the previewed skill's values on every call and repositions the range marker from the
    /// caster's current position and rotation, so the marker follows the unit while it moves or
    /// turns.
    /// </summary>
    public void ProcSkillPreview()
    {
        if (!this._isPreview)
        {
            return;
        }
        this.SetUnitSkillValue(this._nPreviewSkillID);
        switch (this._nSkillType)
        {
            // Circle marker placed at the unit and pushed forward by the skill distance along the
            // unit's facing; its scale is the diameter, e.g. range 4 gives 8 by 8, and a range of
            // exactly 1 keeps the prefab's own scale.
            case 1:
                ScUnitMain.guUnitMain.objSkillCircle2.SetActive(true);
                ScUnitMain.guUnitMain.objSkillCircle2.transform.position = ScUnitMain.guUnitMain.GetUnit()[this._nUseUnit].GetObjPos();
                ScUnitMain.guUnitMain.objSkillCircle2.transform.localRotation = ScUnitMain.guUnitMain.GetUnit()[this._nUseUnit].GetObjUnit().transform.localRotation;
                if (this._fSkillDistance > 0f)
                    ScUnitMain.guUnitMain.objSkillCircle2.transform.Translate(Vector3.forward * this._fSkillDistance);
                if (this._fSkillRange != 1f)
                    ScUnitMain.guUnitMain.objSkillCircle2.transform.localScale = new Vector3(this._fSkillRange * 2f, 1f, this._fSkillRange * 2f);
                break;
            // Strip marker for a dash: width is twice the range and length is distance times 4.2,
            // e.g. distance 3 gives a strip 12.6 long.
            case 4:
                ScUnitMain.guUnitMain.objSkillCircle3.SetActive(true);
                ScUnitMain.guUnitMain.objSkillCircle3.transform.position = ScUnitMain.guUnitMain.GetUnit()[this._nUseUnit].GetObjPos();
                ScUnitMain.guUnitMain.objSkillCircle3.transform.localRotation = ScUnitMain.guUnitMain.GetUnit()[this._nUseUnit].GetObjUnit().transform.localRotation;
                ScUnitMain.guUnitMain.objSkillCircle3.transform.localScale = new Vector3(this._fSkillRange * 2f, 1f, this._fSkillDistance * 4.2f);
                break;
            // Line marker aimed at the caster's current target: its length is the actual distance
            // between the two units and its width is half the range.
            case 5:
                ScUnitMain.guUnitMain.objSkillCircle3.SetActive(true);
                ScUnitMain.guUnitMain.objSkillCircle3.transform.position = ScUnitMain.guUnitMain.GetUnit()[this._nUseUnit].GetObjPos();
                ScUnitMain.guUnitMain.objSkillCircle3.transform.LookAt(ScUnitMain.guUnitMain.GetUnit()[ScUnitMain.guUnitMain.GetUnit()[this._nUseUnit].GetTargetIndex()].GetObjPos());
                ScUnitMain.guUnitMain.objSkillCircle3.transform.localScale = new Vector3(this._fSkillRange * 0.5f, 1f, Vector3.Distance(ScUnitMain.guUnitMain.GetUnit()[this._nUseUnit].GetObjPos(), ScUnitMain.guUnitMain.GetUnit()[ScUnitMain.guUnitMain.GetUnit()[this._nUseUnit].GetTargetIndex()].GetObjPos()));
                break;
            // Strip marker for a travelling effect: length is distance times remaining time, i.e.
            // travel speed multiplied by lifetime, e.g. 10 × 2 gives 20.
            case 6:
                ScUnitMain.guUnitMain.objSkillCircle3.SetActive(true);
                ScUnitMain.guUnitMain.objSkillCircle3.transform.position = ScUnitMain.guUnitMain.GetUnit()[this._nUseUnit].GetObjPos();
                ScUnitMain.guUnitMain.objSkillCircle3.transform.localRotation = ScUnitMain.guUnitMain.GetUnit()[this._nUseUnit].GetObjUnit().transform.localRotation;
                ScUnitMain.guUnitMain.objSkillCircle3.transform.localScale = new Vector3(this._fSkillRange * 2f, 1f, this._fSkillDistance * this._fSkillRemainTime);
                break;
            // Types 7 and 8 size the circle from the skill distance, not the range, but the resize
            // is still skipped when the range equals 1.
            case 7:
            case 8:
                ScUnitMain.guUnitMain.objSkillCircle2.SetActive(true);
                ScUnitMain.guUnitMain.objSkillCircle2.transform.position = ScUnitMain.guUnitMain.GetUnit()[this._nUseUnit].GetObjPos();
                ScUnitMain.guUnitMain.objSkillCircle2.transform.localRotation = ScUnitMain.guUnitMain.GetUnit()[this._nUseUnit].GetObjUnit().transform.localRotation;
                if (this._fSkillRange != 1f)
                    ScUnitMain.guUnitMain.objSkillCircle2.transform.localScale = new Vector3(this._fSkillDistance * 2f, 1f, this._fSkillDistance * 2f);
                break;
        }
    }

    /// <summary>
    /// Finds the leader unit for the current tactics group and skill slot nSkill, and arms the
    /// preview with that unit's action skill unless the unit is dead.
    /// </summary>
    public void SetUnitSkillPreview(int nSkill, ScUnit[] Unit)
    {
        this._nUseUnit = ScUnitMain.guUnitMain.GetLeaderUnit(ScUnitMain.guUnitMain.GetTacticsNum(), nSkill);
        if (Unit[this._nUseUnit].GetIsDead())
        {
            return;
        }
        this._nPreviewSkillID = Unit[this._nUseUnit].GetActionSkillID();
        this._isPreview = true;
    }

    /// <summary>
    /// Clears the preview flag and hides both marker objects; this does nothing if no preview was
    /// armed.
    /// </summary>
    public void ResetUnitSkill()
    {
        if (!this._isPreview)
        {
            return;
        }
        this._isPreview = false;
        ScUnitMain.guUnitMain.objSkillCircle2.SetActive(false);
        ScUnitMain.guUnitMain.objSkillCircle3.SetActive(false);
    }

    /// <summary>
    /// Starts a unit skill for a player or AI side; both paths need _isPreview set beforehand
    /// (SetUnitSkillPreview or SetIsPreview), and clearing it at once makes a repeated call do
    /// nothing.
    /// </summary>
    public void UseUnitSkill(bool isPlayer, int nTactics, int nOrder, ref ScUnit[] Unit)
    {
        int nTacticsNum = nTactics;
        if (!this._isPreview)
            return;
        this._isPreview = false;
        // The player path ignores nTactics and uses the current tactics number, then shows the
        // slot's cooldown image and disables the skill buttons.
        if (isPlayer)
        {
            nTacticsNum = ScUnitMain.guUnitMain.GetTacticsNum();
            this._nUseUnit = ScUnitMain.guUnitMain.GetLeaderUnit(nTacticsNum, nOrder);
            ScUnitMain.guUnitMain.GetImgUnitSkillCoolTime(nOrder).SetActive(true);
            ScUnitMain.guUnitMain.DisableUnitSkillBTN();
        }
        else
            this._nUseUnit = ScUnitMain.guUnitMain.GetLeaderUnit(nTacticsNum, nOrder);
        // A dead leader stops here with the preview flag already cleared, so neither cooldowns nor
        // the skill start.
        if (Unit[this._nUseUnit].GetIsDead())
            return;
        ScUnitMain.guUnitMain.objSkillCircle2.SetActive(false);
        ScUnitMain.guUnitMain.objSkillCircle3.SetActive(false);
        // Sets the slot and global cooldowns, then gives every unit an AI count of 90.
        ScUnitMain.guUnitMain.SetUnitSkillCoolTime(nTacticsNum, nOrder);
        ScUnitMain.guUnitMain.SetGlobalCoolTime(isPlayer);
        ScUnitMain.guUnitMain.SetAllUnitSkillAICnt(90);
        // State 5 with attack frame 0 and skill phase 0 is the starting point that ProcUnitSkill
        // expects; its phase-0 branch runs first.
        Unit[this._nUseUnit].SetState(5);
        Unit[this._nUseUnit].SetAttFrameNum(0);
        Unit[this._nUseUnit].SetSkillPhase(0);
        // A cast-effect table value of 0 uses the shared default cast effect, rescaled through its
        // ScParticleScaler; any other value indexes _pfEff, and that effect is turned to match the
        // unit's rotation.
        if (ScGData.gData.nUSkillCastEff[ScGData.gData.GetSkillIArrNum(Unit[this._nUseUnit].GetActionSkillID())] == 0)
        {
            GameObject objCastEffect = Instantiate(ScUnitMain.guUnitMain.GetPfSkillCastEffect(0), Unit[this._nUseUnit].GetObjPos(), Quaternion.identity);
            this.StartCoroutine(objCastEffect.GetComponent<ScParticleScaler>().ReScale());
        }
        else
        {
            GameObject objCastEffect = Instantiate(ScUnitMain.guUnitMain._pfEff[ScGData.gData.nUSkillCastEff[ScGData.gData.GetSkillIArrNum(Unit[this._nUseUnit].GetActionSkillID())]], Unit[this._nUseUnit].GetObjPos(), Quaternion.identity);
            objCastEffect.transform.localRotation = Unit[this._nUseUnit].GetObjUnit().transform.localRotation;
        }
        // In the tutorial with battle type 6, using a skill at step 8, 17 or 25 moves the tutorial
        // on to its next step.
        if (ScMissionMain.guMissionMain.isTutorial && ScGData.gData.nBattleType == 6 && (ScTutorial.gTutorial.GetTutorialStep() == 8 || ScTutorial.gTutorial.GetTutorialStep() == 17 || ScTutorial.gTutorial.GetTutorialStep() == 25))
            ScTutorial.gTutorial.NextTutorialStep();
    }

    /// <summary>
    /// Boss skill state machine keyed on UseUnit's attack state; each call does one step. State 1
    /// sets up warning notices, state 2 counts wind-up frames, state 3 releases the effect, state 4
    /// plays the recovery, and state 5 returns the boss to normal movement.
    /// </summary>
    public void ProcBossSkill(ScUnit UseUnit, int nUserIndex, int nSkillType)
    {
        // Defaults used by skills that do not set them: target force 1, unscaled notices, notice
        // type 0 and search type 0. The force goes through GetTargetForce before it picks a range.
        int nTargetForce = 1;
        float fNoticeScale = 1f;
        int nNoticeType = 0;
        int nSearchType = 0;
        this._nSkillWaitFrame = 100;
        this._nSkillEffectFrame = 130;
        // The per-skill values are reloaded on every call, not only in state 1, so each later
        // state reads this skill's numbers even if another call changed the shared fields in
        // between.
        switch (nSkillType)
        {
            case 51:
                this._nTargetNum = 3;
                nNoticeType = 0;
                fNoticeScale = 1.2f;
                nSearchType = 2;
                this._nSkillEffect = 31;
                this._fSkillDistance = 0.0f;
                this._fSkillEffectScale = 0.8f;
                this._fSkillRemainTime = 0.0f;
                this._fSkillRange = 4f;
                this._nSkillLv = 1;
                // Parsed by ProcSkill as one damage record (first field "0") on target 1, with
                // power 500 plus 40 per level above 1, and status type 3. At level 1 the value is
                // the user's battle status 3 × 500 × 0.01, i.e. five times that status.
                this._strSkill[0] = "0-1-500-40-3-0-0-0-0-0-0-0--";
                break;
            case 52:
                nTargetForce = 3;
                this._nTargetNum = 1;
                nNoticeType = 0;
                fNoticeScale = 2.4f;
                nSearchType = 1;
                this._nSkillEffect = 55;
                this._fSkillDistance = 0.0f;
                this._fSkillEffectScale = 1.6f;
                this._fSkillRemainTime = 0.0f;
                this._fSkillRange = 8f;
                this._nSkillLv = 1;
                this._strSkill[0] = "0-1-650-40-3-0-0-0-0-0-0-0--";
                break;
            case 50:
                nTargetForce = 1;
                this._nTargetNum = 1;
                nNoticeType = 1;
                fNoticeScale = 1.5f;
                nSearchType = 0;
                this._nSkillEffect = 55;
                this._fSkillDistance = 0.0f;
                this._fSkillEffectScale = 1f;
                this._fSkillRemainTime = 0.0f;
                this._fSkillRange = 4f;
                this._nSkillLv = 1;
                this._strSkill[0] = "0-1-100-40-3-0-0-0-0-0-0-0--";
                break;
            case 53:
                nTargetForce = 1;
                this._nTargetNum = 3;
                nNoticeType = 0;
                fNoticeScale = 0.5f;
                nSearchType = 4;
                this._nSkillEffect = 55;
                this._fSkillDistance = 0.0f;
                this._fSkillEffectScale = 1f;
                this._fSkillRemainTime = 0.0f;
                this._fSkillRange = 5f;
                this._nSkillLv = 1;
                this._strSkill[0] = "0-1-50-40-0-0-0-0-0-0-0-0--";
                break;
            case 54:
                nTargetForce = 0;
                this._nTargetNum = 1;
                nNoticeType = 0;
                fNoticeScale = 1f;
                nSearchType = 1;
                this._nSkillEffect = 14;
                this._fSkillDistance = 0.0f;
                this._fSkillEffectScale = 0.5f;
                this._fSkillRemainTime = 0.0f;
                this._fSkillRange = 35f;
                this._nSkillLv = 1;
                this._strSkill[0] = "2-0-50-40-3-0-0-0-0-0-0-0--";
                // Skills 54 to 56 use the shorter 35/50-frame timing, so their wind-up pause and
                // release happen much sooner than the default 100/130.
                this._nSkillWaitFrame = 35;
                this._nSkillEffectFrame = 50;
                break;
            case 55:
                nTargetForce = 1;
                this._nTargetNum = 12;
                // Type 99 matches no notice or search case, so for skill 55 the notices are
                // created only by its own branch after the general loop.
                nNoticeType = 99;
                fNoticeScale = 1f;
                nSearchType = 99;
                this._nSkillEffect = 14;
                this._fSkillDistance = 0.0f;
                this._fSkillEffectScale = 0.5f;
                this._fSkillRemainTime = 0.0f;
                this._fSkillRange = 35f;
                this._nSkillLv = 1;
                this._strSkill[0] = "2-0-50-40-3-0-0-0-0-0-0-0--";
                this._nSkillWaitFrame = 35;
                this._nSkillEffectFrame = 50;
                break;
            case 56:
                nTargetForce = 0;
                this._nTargetNum = 1;
                nNoticeType = 0;
                fNoticeScale = 1f;
                nSearchType = 1;
                this._nSkillEffect = 14;
                this._fSkillDistance = 0.0f;
                this._fSkillEffectScale = 0.5f;
                this._fSkillRemainTime = 0.0f;
                this._fSkillRange = 35f;
                this._nSkillLv = 1;
                this._strSkill[0] = "0-0-2200-10-3-1-1-0-0-0-0-0--";
                this._nSkillWaitFrame = 35;
                this._nSkillEffectFrame = 50;
                break;
            case 57:
                this._nTargetNum = 1;
                nNoticeType = 0;
                fNoticeScale = 2.4f;
                nSearchType = 2;
                this._nSkillEffect = 69;
                this._fSkillDistance = 0.0f;
                this._fSkillEffectScale = 4f;
                this._fSkillRemainTime = 4f;
                this._fSkillIntervalTime = 0.8f;
                this._fSkillRange = 10f;
                this._nSkillLv = 1;
                this._strSkill[0] = "0-1-100-40-3-0-0-0-0-0-0-0--";
                break;
            case 58:
                nTargetForce = 3;
                this._nTargetNum = 1;
                nNoticeType = 0;
                fNoticeScale = 2.4f;
                nSearchType = 1;
                this._nSkillEffect = 55;
                this._fSkillDistance = 0.0f;
                this._fSkillEffectScale = 1.6f;
                this._fSkillRemainTime = 0.0f;
                this._fSkillRange = 8f;
                this._nSkillLv = 1;
                // Three records applied in turn by ProcSkill: a damage record, then two buff
                // records (first field "1"). The last one scales by status type 3 at 10 percent
                // and lasts 30 × 0.1 = 3 seconds at rate 1000.
                this._strSkill[0] = "0-1-200-40-3-0-0-0-0-0-0-0--1-1-14-0-0-0-22-0-1000-0-0-0--1-1-10-10-3-0-18-30-1000-0-0-0--";
                break;
            case 59:
                this._nTargetNum = 3;
                nNoticeType = 0;
                fNoticeScale = 1.2f;
                nSearchType = 2;
                this._nSkillEffect = 51;
                this._fSkillDistance = 0.0f;
                this._fSkillEffectScale = 0.6f;
                this._fSkillRemainTime = 1.5f;
                this._fSkillIntervalTime = 0.5f;
                this._fSkillRange = 4f;
                this._nSkillLv = 1;
                // Two records: the damage hit, then a buff record on target 1 whose flat value is
                // 0, buff type 20 and duration 3 seconds at rate 1000.
                this._strSkill[0] = "0-1-80-40-3-0-0-0-0-0-0-0--1-1-0-0-3-0-20-30-1000-0-0-0--";
                break;
            case 60:
                this._nTargetNum = 1;
                nNoticeType = 0;
                fNoticeScale = 2.4f;
                nSearchType = 2;
                this._nSkillEffect = 26;
                this._fSkillDistance = 0.0f;
                this._fSkillEffectScale = 2.4f;
                this._fSkillRemainTime = 1f;
                this._fSkillIntervalTime = 0.25f;
                this._fSkillRange = 8f;
                this._nSkillLv = 1;
                this._strSkill[0] = "0-1-120-40-3-0-0-0-0-0-0-0--";
                break;
        }
        // Only states 1 to 5 do anything; each case either waits on a frame count or moves to the
        // next state and resets the attack frame to 0.
        switch (UseUnit.GetAttackState())
        {
            case 1:
                // Skill 53 first empties the three unit slots after the boss (hp 0, state 3); its
                // state-3 step fills the same slots again through MakeSummonUnit.
                if (nSkillType == 53)
                {
                    ScUnitMain.guUnitMain.GetUnit()[nUserIndex + 1].SetNowHp(0.0f);
                    ScUnitMain.guUnitMain.GetUnit()[nUserIndex + 2].SetNowHp(0.0f);
                    ScUnitMain.guUnitMain.GetUnit()[nUserIndex + 3].SetNowHp(0.0f);
                    ScUnitMain.guUnitMain.GetUnit()[nUserIndex + 1].SetState(3);
                    ScUnitMain.guUnitMain.GetUnit()[nUserIndex + 2].SetState(3);
                    ScUnitMain.guUnitMain.GetUnit()[nUserIndex + 3].SetState(3);
                }
                // Plays animation state 20 and turns the boss to face its current target before
                // any notice is placed.
                UseUnit.GetUnitState().ProcAniState(UseUnit, 20);
                UseUnit.GetObjUnit().transform.LookAt(ScUnitMain.guUnitMain.GetUnit()[UseUnit.GetTargetIndex()].GetObjPos());
                // The notice array is sized from the target count and stored on the unit, so state
                // 3 and BossSkillCancle can destroy the same objects later.
                GameObject[] aobjNotice = new GameObject[this._nTargetNum];
                for (int index = 0; index < this._nTargetNum; ++index)
                {
                    switch (nNoticeType)
                    {
                        case 0:
                            // Type 0 notices take the boss's rotation and point at the boss's own
                            // index for now; the search below usually moves them onto their
                            // targets.
                            aobjNotice[index] = Instantiate(ScUnitMain.guUnitMain.pfSAttMagicCircle);
                            aobjNotice[index].transform.LookAt(ScUnitMain.guUnitMain.GetUnit()[UseUnit.GetTargetIndex()].GetObjPos());
                            aobjNotice[index].transform.rotation = UseUnit.GetObjUnit().transform.rotation;
                            this._nSerchTargetIndex[index] = nUserIndex;
                            break;
                        case 1:
                            aobjNotice[index] = Instantiate(ScUnitMain.guUnitMain.pfSAttBGLine);
                            aobjNotice[index].transform.position = UseUnit.GetObjPos();
                            aobjNotice[index].transform.LookAt(ScUnitMain.guUnitMain.GetUnit()[UseUnit.GetTargetIndex()].GetObjPos());
                            aobjNotice[index].transform.Translate(Vector3.forward * 10f);
                            this._nTargetNum = 0;
                            break;
                        case 2:
                            // Type 2 places a drag-hand marker 10 units in front of the boss along
                            // the line to its target.
                            aobjNotice[index] = Instantiate(Resources.Load("Prefebs/SnBattle/PfDragHand")) as GameObject;
                            aobjNotice[index].transform.position = UseUnit.GetObjPos();
                            aobjNotice[index].transform.LookAt(ScUnitMain.guUnitMain.GetUnit()[UseUnit.GetTargetIndex()].GetObjPos());
                            aobjNotice[index].transform.Translate(Vector3.forward * 10f);
                            break;
                    }
                }
                UseUnit.SetBSANotice(aobjNotice);
                UseUnit.SetAttackState(2);
                UseUnit.SetAttFrameNum(0);
                // Slows the attack animation to 0.2 speed for the wind-up; state 2 stops it at
                // frame 35 and restores battle speed at the wait frame.
                UseUnit.GetUnitAni()[UseUnit.GetStrAttack()].speed = 0.2f;
                Instantiate(ScUnitMain.guUnitMain.GetPfSkillCastEffect(0), UseUnit.GetObjPos(), Quaternion.identity);
                // Sets the search range from the skill's target force; for a boss index at or
                // beyond the friend count, GetTargetForce swaps forces 0 and 1.
                this.SetTargetStartEnd(nUserIndex, this.GetTargetForce(nUserIndex, nTargetForce));
                // Skill 55 takes up to 12 living units in range that are at least 10 units from
                // the boss. It stores each one in the boss's skill-target slots for state 2 and
                // stretches a line to it at height 1; _nTargetNum ends as the number actually
                // taken.
                if (nSkillType == 55)
                {
                    int nTargetStart = this._nTargetStart;
                    int index = 0;
                    while (nTargetStart < this._nTargetEnd && index < aobjNotice.Length)
                    {
                        if (!ScUnitMain.guUnitMain.GetUnit()[nTargetStart].GetIsDead() && ScUnitMain.guUnitMain.GetUnit()[nTargetStart].GetObjUnit() != null && Vector3.Distance(ScUnitMain.guUnitMain.GetUnit()[nTargetStart].GetObjPos(), UseUnit.GetObjPos()) >= 10f)
                        {
                            this._nSerchTargetIndex[index] = nTargetStart;
                            ScUnitMain.guUnitMain.GetUnit()[nUserIndex].SetSkillTarget(index, nTargetStart);
                            aobjNotice[index] = Instantiate(Resources.Load("Prefebs/SnBattle/PfDragHand")) as GameObject;
                            aobjNotice[index].transform.position = new Vector3(UseUnit.GetObjPos().x, 1f, UseUnit.GetObjPos().z);
                            Vector3 vTargetPos = ScUnitMain.guUnitMain.GetUnit()[nTargetStart].GetObjUnit().transform.position;
                            aobjNotice[index].transform.localScale = new Vector3(1f, 1f, Vector3.Distance(UseUnit.GetObjPos(), vTargetPos));
                            aobjNotice[index].transform.LookAt(new Vector3(vTargetPos.x, 1f, vTargetPos.z));
                            ++index;
                            this._nTargetNum = index;
                        }
                        ++nTargetStart;
                    }
                    UseUnit.SetBSANotice(aobjNotice);
                }
                else
                {
                    // Search types: 1 centres the only notice on the boss, 2 picks random living
                    // units in the range, 3 uses the boss's current target, and 4 starts every
                    // slot on the boss and moves them just below.
                    switch (nSearchType)
                    {
                        case 1:
                            this._nSerchTargetIndex[0] = nUserIndex;
                            break;
                        case 2:
                            this.SearchRandomTarget(this._nTargetNum);
                            break;
                        case 3:
                            this._nSerchTargetIndex[0] = UseUnit.GetTargetIndex();
                            break;
                        case 4:
                            for (int index = 0; index < this._nTargetNum; ++index)
                                this._nSerchTargetIndex[index] = nUserIndex;
                            break;
                    }
                    // Moves each notice onto its target; a 999 slot means the search found nothing
                    // more, so the remaining notices stay where they are.
                    for (int index = 0; index < this._nTargetNum; ++index)
                    {
                        if (this._nSerchTargetIndex[index] == 999)
                            break;
                        UseUnit.GetBSANotice()[index].transform.position = ScUnitMain.guUnitMain.GetUnit()[this._nSerchTargetIndex[index]].GetObjPos();
                        // On the last slot of skill 53, one of three layouts is chosen at random:
                        // three points 5 apart in z, offset from wave point 3 by x = 20 or x = 54,
                        // or three fixed points at x = 70, 75 and 80.
                        if (nSearchType == 4 && index == this._nTargetNum - 1)
                        {
                            switch (UnityEngine.Random.Range(0, 3))
                            {
                                case 0:
                                    UseUnit.GetBSANotice()[0].transform.position = ScMap.guMap.GetWavePos()[3] + new Vector3(20f, 0.0f, 5f);
                                    UseUnit.GetBSANotice()[1].transform.position = ScMap.guMap.GetWavePos()[3] + new Vector3(20f, 0.0f, 0.0f);
                                    UseUnit.GetBSANotice()[2].transform.position = ScMap.guMap.GetWavePos()[3] + new Vector3(20f, 0.0f, -5f);
                                    break;
                                case 1:
                                    UseUnit.GetBSANotice()[0].transform.position = ScMap.guMap.GetWavePos()[3] + new Vector3(54f, 0.0f, 5f);
                                    UseUnit.GetBSANotice()[1].transform.position = ScMap.guMap.GetWavePos()[3] + new Vector3(54f, 0.0f, 0.0f);
                                    UseUnit.GetBSANotice()[2].transform.position = ScMap.guMap.GetWavePos()[3] + new Vector3(54f, 0.0f, -5f);
                                    break;
                                case 2:
                                    UseUnit.GetBSANotice()[0].transform.position = new Vector3(70f, 0.0f, 0.0f);
                                    UseUnit.GetBSANotice()[1].transform.position = new Vector3(75f, 0.0f, 0.0f);
                                    UseUnit.GetBSANotice()[2].transform.position = new Vector3(80f, 0.0f, 0.0f);
                                    break;
                            }
                            UseUnit.SetSkillEffectPos(0, UseUnit.GetBSANotice()[0].transform.position);
                            UseUnit.SetSkillEffectPos(1, UseUnit.GetBSANotice()[1].transform.position);
                            UseUnit.SetSkillEffectPos(2, UseUnit.GetBSANotice()[2].transform.position);
                        }
                        // A notice scale other than 1 is applied through the notice's
                        // ScParticleScaler; every notice position is then saved as an effect
                        // position so state 3 can still use it after destroying the notices.
                        if (fNoticeScale != 1f)
                        {
                            UseUnit.GetBSANotice()[index].GetComponent<ScParticleScaler>().fParticleScale = fNoticeScale;
                            this.StartCoroutine(UseUnit.GetBSANotice()[index].GetComponent<ScParticleScaler>().ReScale());
                        }
                        UseUnit.SetSkillEffectPos(index, UseUnit.GetBSANotice()[index].transform.position);
                    }
                    break;
                }
                break;
            // Wind-up counter. With the default 100/130, the animation stops at frame 35, resumes
            // at frame 100, and release starts when the frame reaches 131. For the 35/50 skills,
            // stop and resume fall on the same call, so there is no visible pause.
            case 2:
                UseUnit.SetAttFrameNum(UseUnit.GetAttFrameNum() + 1);
                if (UseUnit.GetAttFrameNum() == 35)
                    UseUnit.GetUnitAni()[UseUnit.GetStrAttack()].speed = 0.0f;
                // Each call pulls every listed living target of skill 55 to 96 percent of its
                // offset from the boss, e.g. 20 → 19.2 → 18.43, and re-aims and restretches its
                // line. The loop stops at the first missing notice or target object.
                if (nSkillType == 55)
                {
                    for (int index = 0; index < 12; ++index)
                    {
                        if (UseUnit.GetBSANotice()[index] == null || ScUnitMain.guUnitMain.GetUnit()[UseUnit.GetSkillTarget(index)].GetObjUnit() == null)
                            break;
                        if (!ScUnitMain.guUnitMain.GetUnit()[UseUnit.GetSkillTarget(index)].GetIsDead())
                        {
                            ScUnitMain.guUnitMain.GetUnit()[UseUnit.GetSkillTarget(index)].GetObjUnit().transform.position = UseUnit.GetObjPos() - (UseUnit.GetObjPos() - ScUnitMain.guUnitMain.GetUnit()[UseUnit.GetSkillTarget(index)].GetObjUnit().transform.position) * 0.96f;
                            Vector3 vTargetPos = ScUnitMain.guUnitMain.GetUnit()[UseUnit.GetSkillTarget(index)].GetObjUnit().transform.position;
                            UseUnit.GetBSANotice()[index].transform.LookAt(vTargetPos);
                            UseUnit.GetBSANotice()[index].transform.localScale = new Vector3(1f, 1f, Vector3.Distance(UseUnit.GetObjPos(), vTargetPos));
                        }
                    }
                }
                if (UseUnit.GetAttFrameNum() == this._nSkillWaitFrame)
                    UseUnit.GetUnitAni()[UseUnit.GetStrAttack()].speed = ScUnitMain.guUnitMain.fBattleSpeed;
                if (UseUnit.GetAttFrameNum() <= this._nSkillEffectFrame)
                    break;
                UseUnit.SetAttackState(3);
                UseUnit.SetAttFrameNum(0);
                // At release, skill 50 also switches the boss to animation state 1.
                if (nSkillType == 50)
                {
                    UseUnit.GetUnitState().ProcAniState(UseUnit, 1);
                    break;
                }
                else
                    break;
            case 3:
                // Sound clip chosen by skill number: an instant skill plays it once, and a lasting
                // skill loops it and stops it after the remaining time.
                UseUnit.GetAudioBSSKIll().clip = ScGData.gData.aud_BS_Skill[nSkillType];
                if (this._fSkillRemainTime == 0f)
                {
                    UseUnit.GetAudioBSSKIll().loop = false;
                    this.PlaySkillSound(UseUnit.GetAudioBSSKIll());
                }
                else
                {
                    UseUnit.GetAudioBSSKIll().loop = true;
                    this.StartCoroutine(this.PlaySkillSoundTime(UseUnit.GetAudioBSSKIll(), this._fSkillRemainTime));
                }
                // Notices are destroyed before the effects spawn; the targets survive in the
                // effect positions saved during state 1.
                for (int index = 0; index < this._nTargetNum; ++index)
                    Destroy(UseUnit.GetBSANotice()[index]);
                switch (nSkillType)
                {
                    // Instant skills: one effect and one ProcSkill hit at each saved position,
                    // with the effect's returned position as the hit centre.
                    case 51:
                    case 52:
                    case 56:
                    case 58:
                        for (int index = 0; index < this._nTargetNum; ++index)
                        {
                            this._vTempPos = this.SetSkillEffectPos(this._nSkillEffect, UseUnit.GetSkillEffectPos(index), UseUnit.GetObjUnit().transform.localEulerAngles, Vector3.forward, this._fSkillDistance, this._fSkillEffectScale, this._fSkillRemainTime);
                            this.ProcSkill(nUserIndex, this._vTempPos, this._fSkillRange, this._nSkillLv, this._strSkill[0]);
                        }
                        break;
                    // Lasting areas that hit through ProcRemainSkill, e.g. skill 57 hits every 0.8
                    // s for 4 s, about five times depending on frame steps.
                    case 57:
                    case 59:
                        for (int index = 0; index < this._nTargetNum; ++index)
                        {
                            this._vTempPos = this.SetSkillEffectPos(this._nSkillEffect, UseUnit.GetSkillEffectPos(index), UseUnit.GetObjUnit().transform.localEulerAngles, Vector3.forward, this._fSkillDistance, this._fSkillEffectScale, this._fSkillRemainTime);
                            this.StartCoroutine(this.ProcRemainSkill(nUserIndex, this._vTempPos, this._fSkillRange, this._nSkillLv, this._fSkillRemainTime, this._fSkillIntervalTime, this._strSkill[0]));
                        }
                        break;
                    // Skill 60 hides the boss model and moves the boss to each effect point in
                    // turn, ending on the last; state 5 shows the model again.
                    case 60:
                        UseUnit.GetObjUnitModel().SetActive(false);
                        for (int index = 0; index < this._nTargetNum; ++index)
                        {
                            this._vTempPos = this.SetSkillEffectPos(this._nSkillEffect, UseUnit.GetSkillEffectPos(index), UseUnit.GetObjUnit().transform.localEulerAngles, Vector3.forward, this._fSkillDistance, this._fSkillEffectScale, this._fSkillRemainTime);
                            this.StartCoroutine(this.ProcRemainSkill(nUserIndex, this._vTempPos, this._fSkillRange, this._nSkillLv, this._fSkillRemainTime, this._fSkillIntervalTime, this._strSkill[0]));
                            UseUnit.GetObjUnit().transform.position = this._vTempPos;
                        }
                        break;
                    // Charge: the attack frame was reset to 0 when state 3 began, so this branch
                    // runs once per call. It moves forward by 4 × move speed × battle delta and
                    // hits at frames 0, 3, 6, 9, 12 and 15 (six hits), returning early until the
                    // frame passes 15.
                    case 50:
                        UseUnit.GetObjUnit().transform.Translate(Vector3.forward * (ScUnitMain.guUnitMain.fBattleDeltaTime * UseUnit.GetMoveSpeed() * 4f));
                        if (UseUnit.GetAttFrameNum() % 3 == 0)
                            this.ProcSkill(nUserIndex, UseUnit.GetObjPos(), this._fSkillRange, this._nSkillLv, this._strSkill[0]);
                        UseUnit.SetAttFrameNum(UseUnit.GetAttFrameNum() + 1);
                        if (UseUnit.GetAttFrameNum() <= 15)
                            return;
                        UseUnit.SetAttackState(4);
                        break;
                    case 53:
                        // Skill 53 spawns an effect at each of the three saved positions, then
                        // summons into the three slots after the boss that were emptied in state
                        // 1.
                        this._vTempPos = this.SetSkillEffectPos(this._nSkillEffect, UseUnit.GetSkillEffectPos(0), UseUnit.GetObjUnit().transform.localEulerAngles, Vector3.forward, this._fSkillDistance, this._fSkillEffectScale, this._fSkillRemainTime);
                        this._vTempPos = this.SetSkillEffectPos(this._nSkillEffect, UseUnit.GetSkillEffectPos(1), UseUnit.GetObjUnit().transform.localEulerAngles, Vector3.forward, this._fSkillDistance, this._fSkillEffectScale, this._fSkillRemainTime);
                        this._vTempPos = this.SetSkillEffectPos(this._nSkillEffect, UseUnit.GetSkillEffectPos(2), UseUnit.GetObjUnit().transform.localEulerAngles, Vector3.forward, this._fSkillDistance, this._fSkillEffectScale, this._fSkillRemainTime);
                        ScUnitMain.guUnitMain.MakeSummonUnit(nUserIndex + 1, UseUnit.GetSkillEffectPos(0));
                        ScUnitMain.guUnitMain.MakeSummonUnit(nUserIndex + 2, UseUnit.GetSkillEffectPos(1));
                        ScUnitMain.guUnitMain.MakeSummonUnit(nUserIndex + 3, UseUnit.GetSkillEffectPos(2));
                        break;
                    // Skill 54 spawns a large effect at the boss. It then goes through the force-0
                    // range and passes every unit that is dead but still has its object to
                    // MakeSummonUnit at that unit's own position, with an effect there.
                    case 54:
                        this.SetSkillEffectPos(15, UseUnit.GetObjPos(), UseUnit.GetObjUnit().transform.localEulerAngles, Vector3.forward, 0.0f, 3f, 0.0f);
                        this.SetTargetStartEnd(nUserIndex, this.GetTargetForce(nUserIndex, nTargetForce));
                        for (int nTargetStart = this._nTargetStart; nTargetStart < this._nTargetEnd; ++nTargetStart)
                        {
                            if (ScUnitMain.guUnitMain.GetUnit()[nTargetStart].GetIsDead() && ScUnitMain.guUnitMain.GetUnit()[nTargetStart].GetObjUnit() != null)
                            {
                                this.SetSkillEffectPos(this._nSkillEffect, ScUnitMain.guUnitMain.GetUnit()[nTargetStart].GetObjPos(), UseUnit.GetObjUnit().transform.localEulerAngles, Vector3.forward, this._fSkillDistance, this._fSkillEffectScale, this._fSkillRemainTime);
                                ScUnitMain.guUnitMain.MakeSummonUnit(nTargetStart, ScUnitMain.guUnitMain.GetUnit()[nTargetStart].GetObjPos());
                            }
                        }
                        break;
                }
                // Reached by every skill after release, including skill 50 once its charge ends;
                // the recovery count restarts from 0.
                UseUnit.SetAttackState(4);
                UseUnit.SetAttFrameNum(0);
                break;
            // Recovery replays the animation for 20 more calls before the final state.
            case 4:
                UseUnit.GetUnitAni().Play();
                UseUnit.SetAttFrameNum(UseUnit.GetAttFrameNum() + 1);
                if (UseUnit.GetAttFrameNum() <= 20)
                    break;
                UseUnit.SetAttackState(5);
                break;
            case 5:
                // Restores the model hidden by skill 60 and returns the boss to state 1, attack
                // state 1 and free movement.
                UseUnit.GetObjUnitModel().SetActive(true);
                UseUnit.SetState(1);
                UseUnit.SetAttackState(1);
                UseUnit.SetIsMove(true);
                break;
        }
    }

    /// <summary>
    /// Applies only to a boss in state 20. Notices exist only before state 3 (state 3 destroys
    /// them), so they are removed only then. Coroutines already started by the release keep
    /// running.
    /// </summary>
    public void BossSkillCancle(ScUnit UseUnit)
    {
        if (!UseUnit.GetIsBoss() || UseUnit.GetState() != 20)
            return;
        if (UseUnit.GetAttackState() < 3)
        {
            for (int index = 0; index < UseUnit.GetBSANotice().Length; ++index)
                Destroy(UseUnit.GetBSANotice()[index]);
        }
        UseUnit.SetAttackState(1);
        UseUnit.SetIsMove(true);
    }

    /// <summary>
    /// Hits repeatedly at a fixed point until fTime runs out, using fPassDeltaTime. The first hit
    /// comes after one interval, not at once. Adding the interval back, instead of resetting it,
    /// keeps late frames from drifting the schedule, and the frame that takes fTime past zero still
    /// checks for a hit.
    /// </summary>
    public IEnumerator ProcRemainSkill(int nUserIndex, Vector3 vSkillPos, float fSkillRange, int nSkillLv, float fTime, float fInterval, string strSkill)
    {
        float temp = fInterval;
        while (fTime > 0f)
        {
            fTime -= ScUnitMain.guUnitMain.fPassDeltaTime;
            temp -= ScUnitMain.guUnitMain.fPassDeltaTime;
            if (temp < 0f)
            {
                this.ProcSkill(nUserIndex, vSkillPos, fSkillRange, nSkillLv, strSkill);
                temp += fInterval;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Moves a spawned effect forward at fMove per battle second and hits at its current position
    /// each interval. While timeScale is 0 it only waits, and it ends early if the effect object
    /// has been destroyed while moving.
    /// </summary>
    public IEnumerator ProcMoveSkill(int nUserIndex, GameObject objSkill, float fSkillRange, float fMove, int nSkillLv, float fTime, float fInterval, string strSkill)
    {
        float temp = fInterval;
        while (fTime > 0f)
        {
            if (Time.timeScale == 0f)
            {
                yield return null;
            }
            else
            {
                if (fMove > 0f)
                {
                    if (objSkill != null)
                        objSkill.transform.Translate(Vector3.forward * ScUnitMain.guUnitMain.fBattleDeltaTime * fMove);
                    else
                        yield break;
                }
                fTime -= ScUnitMain.guUnitMain.fPassDeltaTime;
                temp -= ScUnitMain.guUnitMain.fPassDeltaTime;
                if (temp < 0f)
                {
                    this.ProcSkill(nUserIndex, objSkill.transform.position, fSkillRange, nSkillLv, strSkill);
                    temp += fInterval;
                }
                yield return null;
            }
        }
    }

    /// <summary>
    /// Estimates how many units the unit's current skill would hit now, from the point where the
    /// skill would land; types 5, 7 and 8 return a fixed or range-based answer instead.
    /// </summary>
    public int CheckSkillTarget(ScUnit UseUnit, int nUserIndex)
    {
        Vector3 vSkillPos = UseUnit.GetObjPos();
        this.SetUnitSkillValue(UseUnit.GetActionSkillID());
        switch (this._nSkillType)
        {
            case 1:
                // Type 1 lands the skill distance straight ahead along the unit's rotation.
                vSkillPos = UseUnit.GetObjPos() + Quaternion.Euler(UseUnit.GetObjUnit().transform.eulerAngles) * Vector3.forward * this._fSkillDistance;
                break;
            case 4:
                // Type 4 lands at the target's distance, capped at four times the skill distance,
                // or twice for skill 13. E.g. distance 3 gives a cap of 12: a target 8 away lands
                // at 8, and one 15 away lands at 12.
                float fMaxDistance = this._fSkillDistance * 4f;
                if (UseUnit.GetActionSkillID() == 13)
                    fMaxDistance = this._fSkillDistance * 2f;
                vSkillPos = UseUnit.GetTargetRange() >= fMaxDistance ? UseUnit.GetObjPos() + Quaternion.Euler(UseUnit.GetObjUnit().transform.eulerAngles) * Vector3.forward * fMaxDistance : UseUnit.GetObjPos() + Quaternion.Euler(UseUnit.GetObjUnit().transform.eulerAngles) * Vector3.forward * UseUnit.GetTargetRange();
                break;
            case 5:
                // Type 5 reports 1 when the current target is at least 5 units away and 0
                // otherwise, without searching.
                return UseUnit.GetTargetRange() >= 5f ? 1 : 0;
            case 6:
                // Type 6 lands at the target's distance capped at distance × remaining time, the
                // same length ProcSkillPreview draws.
                vSkillPos = (double)UseUnit.GetTargetRange() >= (double)this._fSkillDistance * (double)this._fSkillRemainTime ? UseUnit.GetObjPos() + Quaternion.Euler(UseUnit.GetObjUnit().transform.eulerAngles) * Vector3.forward * this._fSkillDistance * this._fSkillRemainTime : UseUnit.GetObjPos() + Quaternion.Euler(UseUnit.GetObjUnit().transform.eulerAngles) * Vector3.forward * UseUnit.GetTargetRange();
                break;
            case 7:
                return 1;
            case 8:
                return 0;
        }
        return this.GetSkillTarget(nUserIndex, vSkillPos, this._fSkillRange, this._strSkill[0]);
    }

    /// <summary>
    /// For each record, sets the range from its target field and counts living active units within
    /// fSkillRange of the point, then sums the counts. A unit covered by two records therefore
    /// counts twice.
    /// </summary>
    public int GetSkillTarget(int nUserIndex, Vector3 vSkillPos, float fSkillRange, string strSkill)
    {
        string[] astrSkill = strSkill.Split(this._astrTempSplit, StringSplitOptions.None);
        int nTargetCount = 0;
        for (int index = 0; index < astrSkill.Length - 1; ++index)
        {
            string[] astrValue = astrSkill[index].Split('-');
            int nTarget = int.Parse(astrValue[1]);
            this.SetTargetStartEnd(nUserIndex, this.GetTargetForce(nUserIndex, nTarget));
            nTargetCount += this.SearchTarget(0, fSkillRange, vSkillPos);
        }
        return nTargetCount;
    }

    /// <summary>
    /// Applies every record of a skill string at one point: it works out the power, chooses the
    /// target range, searches within fSkillRange, then deals damage or a buff to each living unit
    /// found.
    /// </summary>
    public void ProcSkill(int nUserIndex, Vector3 vSkillPos, float fSkillRange, int nSkillLv, string strSkill)
    {
        string[] astrSkill = strSkill.Split(this._astrTempSplit, StringSplitOptions.None);
        for (int nSkillIndex = 0; nSkillIndex < astrSkill.Length - 1; ++nSkillIndex)
        {
            string[] astrValue = astrSkill[nSkillIndex].Split('-');
            int nTarget = int.Parse(astrValue[1]);
            // Power grows linearly with level, e.g. "500" and "40" at level 3 give 500 + 40 × 2 =
            // 580; at level 1 it is the base value alone.
            int nPower = int.Parse(astrValue[2]) + int.Parse(astrValue[3]) * (nSkillLv - 1);
            int nValue = nPower;
            int nStatusType = int.Parse(astrValue[4]);
            int nOption = int.Parse(astrValue[5]);
            this.SetTargetStartEnd(nUserIndex, this.GetTargetForce(nUserIndex, nTarget));
            this.SearchTarget(0, fSkillRange, vSkillPos);
            // The buffer is filled from slot 0, so the first 999 marks the end of this record's
            // targets.
            for (int nFound = 0; nFound < this._nTargetEnd; ++nFound)
            {
                if (this._nSerchTargetIndex[nFound] != 999)
                {
                    // Units already at 0 hp are skipped but do not end the loop.
                    if (ScUnitMain.guUnitMain.GetUnit()[this._nSerchTargetIndex[nFound]].GetNowHp() > 0f)
                    {
                        if (astrValue[0] == "0")
                        {
                            int nDamageType = int.Parse(astrValue[6]);
                            // A status type of 0 keeps the flat power. Types below 20 scale the
                            // user's battle status and types from 20 up scale the target's (3 ×
                            // 0.05 = 0.15 → 0; 21 × 0.05 = 1.05 → 1). The value is status × power
                            // percent, e.g. 800 × 150 × 0.01 = 1200.
                            if (nStatusType != 0)
                            {
                                if ((int)(nStatusType * 0.05f) == 0)
                                    nValue = (int)(ScUnitMain.guUnitMain.GetUnit()[nUserIndex].GetUnitBattleStatus(nStatusType) * nPower * 0.01f);
                                else
                                    nValue = (int)(ScUnitMain.guUnitMain.GetUnit()[this._nSerchTargetIndex[nFound]].GetUnitBattleStatus(nStatusType) * nPower * 0.01f);
                            }
                            ScUnitMain.guUnitMain.GetUnit()[this._nSerchTargetIndex[nFound]].GetUnitState().SkillDamageHit(ScUnitMain.guUnitMain.GetUnit()[nUserIndex], ScUnitMain.guUnitMain.GetUnit()[this._nSerchTargetIndex[nFound]], nDamageType, nValue, 0);
                        }
                        else
                        {
                            // Buff records keep the buff type in field 6, the duration in tenths
                            // of a second in field 7 (30 gives 3 s) and the rate in field 8.
                            int nBuffType = int.Parse(astrValue[6]);
                            float fBuffTime = float.Parse(astrValue[7]) * 0.1f;
                            int nBuffRate = int.Parse(astrValue[8]);
                            if (nStatusType != 0)
                            {
                                // For buffs, the target-side branch scales the target's
                                // GetUnitStatus value for the buff type rather than the status
                                // type.
                                if ((int)(nStatusType * 0.05f) == 0)
                                    nValue = (int)(ScUnitMain.guUnitMain.GetUnit()[nUserIndex].GetUnitBattleStatus(nStatusType) * nPower * 0.01f);
                                else
                                    nValue = (int)(ScUnitMain.guUnitMain.GetUnit()[this._nSerchTargetIndex[nFound]].GetUnitStatus(nBuffType) * nPower * 0.01f);
                            }
                            ScUnitMain.guUnitMain.GetUnit()[this._nSerchTargetIndex[nFound]].GetUnitState().SkillBuffHit(ScUnitMain.guUnitMain.GetUnit()[nUserIndex], ScUnitMain.guUnitMain.GetUnit()[this._nSerchTargetIndex[nFound]], nBuffType, nBuffRate, nValue, fBuffTime, 0);
                        }
                    }
                }
                else
                    break;
            }
        }
    }

    /// <summary>
    /// Returns field 2 of record nTemp, the level-1 base power, without the per-level bonus.
    /// </summary>
    public int GetSkillPowerValue(string strSkill, int nTemp)
    {
        return int.Parse(strSkill.Split(this._astrTempSplit, StringSplitOptions.None)[nTemp].Split('-')[2]);
    }

    /// <summary>
    /// Returns the raw fields of record nTemp, where index 0 is the first record.
    /// </summary>
    public string[] GetSkillValue(string strSkill, int nTemp)
    {
        return strSkill.Split(this._astrTempSplit, StringSplitOptions.None)[nTemp].Split('-');
    }

    /// <summary>
    /// Applies passive records once: for each record it narrows the range from field 1, keeps units
    /// matching the type filter in field 9 and the speciality filter in field 10, and sets final
    /// status field 6 on each of them to the computed value.
    /// </summary>
    public void AddPassiveStatus(int nUserIndex, int nSkillLv, string strSkill)
    {
        string[] astrSkill = strSkill.Split(this._astrTempSplit, StringSplitOptions.None);
        for (int nSkillIndex = 0; nSkillIndex < astrSkill.Length - 1; ++nSkillIndex)
        {
            string[] astrValue = astrSkill[nSkillIndex].Split('-');
            int nTarget = int.Parse(astrValue[1]);
            int nPower = int.Parse(astrValue[2]) + int.Parse(astrValue[3]) * (nSkillLv - 1);
            int nValue = nPower;
            int nStatusType = int.Parse(astrValue[4]);
            int nOption = int.Parse(astrValue[5]);
            int nFinalStatus = int.Parse(astrValue[6]);
            this.SetTargetStartEnd(nUserIndex, this.GetTargetForce(nUserIndex, nTarget));
            int nTargetCount = this.FilterTarget(int.Parse(astrValue[9]), int.Parse(astrValue[10]));
            for (int nFound = 0; nFound < nTargetCount; ++nFound)
            {
                if (nStatusType != 0)
                {
                    // Types below 20 scale the user's base status; from 20 up, the target's base
                    // status is read at type − 20, e.g. 23 reads status 3.
                    if ((int)(nStatusType * 0.05f) == 0)
                        nValue = (int)(ScUnitMain.guUnitMain.GetUnit()[nUserIndex].GetUnitBaseStatus(nStatusType) * nPower * 0.01f);
                    else
                        nValue = (int)(ScUnitMain.guUnitMain.GetUnit()[this._nSerchTargetIndex[nFound]].GetUnitBaseStatus(nStatusType - 20) * nPower * 0.01f);
                }
                ScUnitMain.guUnitMain.GetUnit()[this._nSerchTargetIndex[nFound]].SetFinalStatus(nFinalStatus, nValue);
            }
        }
    }

    /// <summary>
    /// Target fields are relative to the caller's side. For an index at or beyond the friend count,
    /// 0 and 1 swap: e.g. with 10 friends, index 12 asking for 1 gets 0, which is the range [0,
    /// 10). Values 2 and 3 pass through unchanged.
    /// </summary>
    public int GetTargetForce(int nIndex, int nTarget)
    {
        if (nIndex >= ScUnitMain.guUnitMain.GetFriendCount())
        {
            switch (nTarget)
            {
                case 0:
                    return 1;
                case 1:
                    return 0;
            }
        }
        return nTarget;
    }

    /// <summary>
    /// Sets the half-open index range: 0 is the friend block, 1 runs from the friend count to the
    /// total, 2 is every unit, and 3 is only nIndex. Any other value leaves the previous range in
    /// place.
    /// </summary>
    public void SetTargetStartEnd(int nIndex, int n)
    {
        switch (n)
        {
            case 0:
                this._nTargetStart = 0;
                this._nTargetEnd = ScUnitMain.guUnitMain.GetFriendCount();
                break;
            case 1:
                this._nTargetStart = ScUnitMain.guUnitMain.GetFriendCount();
                this._nTargetEnd = ScUnitMain.guUnitMain.GetAllUnitCount();
                break;
            case 2:
                this._nTargetStart = 0;
                this._nTargetEnd = ScUnitMain.guUnitMain.GetAllUnitCount();
                break;
            case 3:
                this._nTargetStart = nIndex;
                this._nTargetEnd = nIndex + 1;
                break;
        }
    }

    /// <summary>
    /// Fills the first n buffer slots with random living, active units drawn from the current
    /// range, ignoring distance. Draws are with replacement, and the loop keeps drawing until n
    /// acceptable units have been found.
    /// </summary>
    public void SearchRandomTarget(int n)
    {
        int nFound = 0;
        for (int i = 0; i < this._nTargetEnd; ++i)
        {
            this._nSerchTargetIndex[i] = 999;
            this._fSerchTargetRange[i] = 100f;
        }
        while (nFound < n)
        {
            int nRandom = UnityEngine.Random.Range(this._nTargetStart, this._nTargetEnd);
            if (!ScUnitMain.guUnitMain.GetUnit()[nRandom].GetIsDead() && ScUnitMain.guUnitMain.GetUnit()[nRandom].GetObjUnit() != null && ScUnitMain.guUnitMain.GetUnit()[nRandom].GetObjUnit().activeInHierarchy)
            {
                this._fSerchTargetRange[nFound] = 0.0f;
                this._nSerchTargetIndex[nFound] = nRandom;
                ++nFound;
            }
        }
    }

    /// <summary>
    /// Clears the buffer, then stores every living, active unit in the range that is strictly
    /// closer than Range to the point, in index order, with its distance. E.g. with Range 4, a unit
    /// 3.9 away counts and one exactly 4 away does not. Returns the count.
    /// </summary>
    public int SearchTarget(int thisIndex, float Range, Vector3 v3TargetPos)
    {
        for (int i = 0; i < this._nTargetEnd; ++i)
        {
            this._nSerchTargetIndex[i] = 999;
            this._fSerchTargetRange[i] = 100f;
        }
        int nTargetStart = this._nTargetStart;
        int nFound = 0;
        while (nTargetStart < this._nTargetEnd)
        {
            if (!ScUnitMain.guUnitMain.GetUnit()[nTargetStart].GetIsDead() && ScUnitMain.guUnitMain.GetUnit()[nTargetStart].GetObjUnit() != null && ScUnitMain.guUnitMain.GetUnit()[nTargetStart].GetObjUnit().activeInHierarchy)
            {
                float fRange = Vector3.Distance(ScUnitMain.guUnitMain.GetUnit()[nTargetStart].GetObjPos(), v3TargetPos);
                if (fRange < Range)
                {
                    this._fSerchTargetRange[nFound] = fRange;
                    this._nSerchTargetIndex[nFound] = nTargetStart;
                    ++nFound;
                }
            }
            ++nTargetStart;
        }
        return nFound;
    }

    /// <summary>
    /// Collects living, active units in the range that pass both filters. A filter value of 0 or
    /// less accepts all; otherwise the table value must equal the filter minus one, e.g. speciality
    /// 3 matches table value 2. Returns the count.
    /// </summary>
    public int FilterTarget(int nType, int nSpeciality)
    {
        for (int i = 0; i < this._nTargetEnd; ++i)
        {
            this._nSerchTargetIndex[i] = 999;
            this._fSerchTargetRange[i] = 100f;
        }
        int nTargetStart = this._nTargetStart;
        int nFound = 0;
        while (nTargetStart < this._nTargetEnd)
        {
            if (!ScUnitMain.guUnitMain.GetUnit()[nTargetStart].GetIsDead() && ScUnitMain.guUnitMain.GetUnit()[nTargetStart].GetObjUnit() != null && ScUnitMain.guUnitMain.GetUnit()[nTargetStart].GetObjUnit().activeInHierarchy && (nType <= 0 || ScGData.gData.nType[ScUnitMain.guUnitMain.GetUnit()[nTargetStart].GetUnitArrayNum()] == nType - 1) && (nSpeciality <= 0 || ScGData.gData.nSpeciality[ScUnitMain.guUnitMain.GetUnit()[nTargetStart].GetUnitArrayNum()] == nSpeciality - 1))
            {
                this._nSerchTargetIndex[nFound] = nTargetStart;
                ++nFound;
            }
            ++nTargetStart;
        }
        return nFound;
    }

    public int SearchFarTarget(int thisIndex, Vector3 v3TargetPos)
    {
        int nShift = 0;
        for (int i = 0; i < this._nTargetEnd; ++i)
        {
            this._nSerchTargetIndex[i] = 999;
            this._fSerchTargetRange[i] = 100f;
        }
        int nTargetStart = this._nTargetStart;
        int nFound = 0;
        while (nTargetStart < this._nTargetEnd)
        {
            if (!ScUnitMain.guUnitMain.GetUnit()[nTargetStart].GetIsDead() && ScUnitMain.guUnitMain.GetUnit()[nTargetStart].GetObjUnit() != null && ScUnitMain.guUnitMain.GetUnit()[nTargetStart].GetObjUnit().activeInHierarchy)
            {
                float fRange = Vector3.Distance(ScUnitMain.guUnitMain.GetUnit()[nTargetStart].GetObjPos(), v3TargetPos);
                if (fRange > this._fSerchTargetRange[nFound])
                {
                    for (nShift = 0; nShift < this._nTargetEnd - this._nTargetStart; ++nShift)
                    {
                        this._fSerchTargetRange[nShift + 1] = this._fSerchTargetRange[nShift];
                        this._nSerchTargetIndex[nShift + 1] = this._nSerchTargetIndex[nShift];
                    }
                    this._fSerchTargetRange[0] = fRange;
                    this._nSerchTargetIndex[0] = nTargetStart;
                }
                else
                {
                    for (nShift = 0; nShift < this._nTargetEnd - this._nTargetStart; ++nShift)
                    {
                        this._fSerchTargetRange[nShift + 1] = this._fSerchTargetRange[nShift];
                        this._nSerchTargetIndex[nShift + 1] = this._nSerchTargetIndex[nShift];
                    }
                    this._fSerchTargetRange[0] = fRange;
                    this._nSerchTargetIndex[0] = nTargetStart;
                }
            }
            ++nTargetStart;
        }
        return nFound;
    }

    /// <summary>
    /// Runs one step of a unit's active skill on each call. Phase 0 sets up once, phase 1 waits for
    /// the cast time, phases 2 to 8 keep types 4, 5 and 6 going, and phase 9 means released. The
    /// skill ends once its animation stops playing.
    /// </summary>
    public void ProcUnitSkill(ScUnit UseUnit, int nUserIndex)
    {
        if (UseUnit.GetSkillPhase() == 0)
        {
            // A mass of 100 keeps the caster from being pushed by physics during the skill; it
            // goes back to 1 when the skill ends.
            UseUnit.GetObjUnit().GetComponent<Rigidbody>().mass = 100f;
            UseUnit.GetUnitState().ProcAniState(UseUnit, 5);
            UseUnit.SetSkillPhase(1);
            UseUnit.SetIsProcAI(false);
            ScSound.guSound.SoundPlay(13, 3);
        }
        this.SetUnitSkillValue(UseUnit.GetActionSkillID());
        // Release happens on the first call after the animation passes the cast time. Setting
        // phase 9 at once prevents a second release, and types that keep going lower it to 2
        // again.
        if (UseUnit.GetUnitAni()[UseUnit.GetStrSkill()].time > UseUnit.GetSkillCastTime() && UseUnit.GetSkillPhase() == 1)
        {
            this.SetPlaySkillSound(UseUnit);
            UseUnit.SetSkillPhase(9);
            switch (this._nSkillType)
            {
                // Type 1 places the effect the skill distance ahead; with no remaining time it
                // hits once, otherwise it becomes a lasting area through ProcRemainSkill.
                case 1:
                    this._vTempPos = this.SetSkillEffectPos(this._nSkillEffect, UseUnit.GetObjPos(), UseUnit.GetObjUnit().transform.localEulerAngles, Vector3.forward, this._fSkillDistance, this._fSkillEffectScale, this._fSkillRemainTime);
                    if (this._fSkillRemainTime == 0f)
                        this.ProcSkill(nUserIndex, this._vTempPos, this._fSkillRange, this._nSkillLv, this._strSkill[0]);
                    else
                        this.StartCoroutine(this.ProcRemainSkill(nUserIndex, this._vTempPos, this._fSkillRange, this._nSkillLv, this._fSkillRemainTime, this._fSkillIntervalTime, this._strSkill[0]));
                    break;
                // Type 2 spawns a centre effect with no hit, then three effects one unit out at
                // yaw 0, 120 and 240 degrees, each with its own hit. When the main effect is 28,
                // the three outer effects use 46 instead.
                case 2:
                    this.SetSkillEffectPos(this._nSkillEffect, UseUnit.GetObjPos(), Vector3.zero, Vector3.zero, 0.0f, this._fSkillEffectScale, this._fSkillRemainTime);
                    if (this._nSkillEffect == 28)
                        this._nSkillEffect = 46;
                    this._vTempPos = this.SetSkillEffectPos(this._nSkillEffect, UseUnit.GetObjPos(), new Vector3(0.0f, 0.0f, 0.0f), Vector3.forward, 1f, this._fSkillEffectScale, this._fSkillRemainTime);
                    this.ProcSkill(nUserIndex, this._vTempPos, this._fSkillRange, this._nSkillLv, this._strSkill[0]);
                    this._vTempPos = this.SetSkillEffectPos(this._nSkillEffect, UseUnit.GetObjPos(), new Vector3(0.0f, 120f, 0.0f), Vector3.forward, 1f, this._fSkillEffectScale, this._fSkillRemainTime);
                    this.ProcSkill(nUserIndex, this._vTempPos, this._fSkillRange, this._nSkillLv, this._strSkill[0]);
                    this._vTempPos = this.SetSkillEffectPos(this._nSkillEffect, UseUnit.GetObjPos(), new Vector3(0.0f, 240f, 0.0f), Vector3.forward, 1f, this._fSkillEffectScale, this._fSkillRemainTime);
                    this.ProcSkill(nUserIndex, this._vTempPos, this._fSkillRange, this._nSkillLv, this._strSkill[0]);
                    break;
                // Type 3 hits 1 unit ahead now, then again 15 and 30 frames later at 3 and 5 units
                // ahead, using the facing the unit had at release.
                case 3:
                    this._vTempPos = this.SetSkillEffectPos(this._nSkillEffect, UseUnit.GetObjPos(), UseUnit.GetObjUnit().transform.localEulerAngles, Vector3.forward, 1f, this._fSkillEffectScale, this._fSkillRemainTime);
                    this.ProcSkill(nUserIndex, this._vTempPos, this._fSkillRange, this._nSkillLv, this._strSkill[0]);
                    this.StartCoroutine(this.ProcDelaySkill(15, UseUnit, nUserIndex, this._nSkillEffect, UseUnit.GetObjUnit().transform.localEulerAngles, 3f, this._fSkillEffectScale, this._fSkillRemainTime));
                    this.StartCoroutine(this.ProcDelaySkill(30, UseUnit, nUserIndex, this._nSkillEffect, UseUnit.GetObjUnit().transform.localEulerAngles, 5f, this._fSkillEffectScale, this._fSkillRemainTime));
                    break;
                // Type 4 dash: row 1 may add an immediate hit of radius 1 around the caster, and
                // the effect is attached to the child named "unit" so it travels with the dash.
                case 4:
                    if (this._strSkill[1] != "0")
                        this.ProcSkill(nUserIndex, UseUnit.GetObjPos(), 1f, this._nSkillLv, this._strSkill[1]);
                    this.SetSkillEffectObj(this._nSkillEffect, UseUnit.GetObjUnit(), "unit", this._fSkillEffectScale, this._fSkillRemainTime);
                    UseUnit.SetSkillPhase(2);
                    UseUnit.SetAttFrameNum(0);
                    break;
                // Type 5 pull: a line effect runs from the caster to its target at height 1, and
                // the target's box collider is off until the skill ends.
                case 5:
                    UseUnit.GetSkillEffect()[0].SetActive(true);
                    UseUnit.GetSkillEffect()[0].transform.position = new Vector3(UseUnit.GetObjPos().x, 1f, UseUnit.GetObjPos().z);
                    ScUnitMain.guUnitMain.GetUnit()[UseUnit.GetTargetIndex()].GetObjUnit().GetComponent<BoxCollider>().enabled = false;
                    Vector3 vTargetPos = ScUnitMain.guUnitMain.GetUnit()[UseUnit.GetTargetIndex()].GetObjUnit().transform.position;
                    UseUnit.GetSkillEffect()[0].transform.localScale = new Vector3(1f, 1f, Vector3.Distance(UseUnit.GetObjPos(), vTargetPos));
                    UseUnit.GetSkillEffect()[0].transform.LookAt(new Vector3(vTargetPos.x, 1f, vTargetPos.z));
                    UseUnit.SetSkillPhase(2);
                    UseUnit.SetAttFrameNum(0);
                    break;
                // Type 6 fires a projectile 0.5 ahead that travels at the skill distance per
                // battle second; a non-zero second time keeps the skill going for a second shot.
                case 6:
                    GameObject objSkill = this.SetSkillEffectPos2(this._nSkillEffect, UseUnit.GetObjPos(), UseUnit.GetObjUnit().transform.localEulerAngles, Vector3.forward, 0.5f, this._fSkillEffectScale, this._fSkillRemainTime);
                    this.StartCoroutine(this.ProcMoveSkill(nUserIndex, objSkill, this._fSkillRange, this._fSkillDistance, this._nSkillLv, this._fSkillRemainTime, this._fSkillIntervalTime, this._strSkill[0]));
                    if (UseUnit.GetSkillSecondTime() != 0f)
                    {
                        UseUnit.SetSkillPhase(2);
                        break;
                    }
                    else
                        break;
                // Type 7 summons into the two slots after the caster, placed the skill distance to
                // its left and right.
                case 7:
                    this._vTempPos = this.SetSkillEffectPos(this._nSkillEffect, UseUnit.GetObjPos(), UseUnit.GetObjUnit().transform.localEulerAngles, Vector3.left, this._fSkillDistance, this._fSkillEffectScale, this._fSkillRemainTime);
                    ScUnitMain.guUnitMain.MakeSummonUnit(nUserIndex + 1, this._vTempPos);
                    this._vTempPos = this.SetSkillEffectPos(this._nSkillEffect, UseUnit.GetObjPos(), UseUnit.GetObjUnit().transform.localEulerAngles, Vector3.right, this._fSkillDistance, this._fSkillEffectScale, this._fSkillRemainTime);
                    ScUnitMain.guUnitMain.MakeSummonUnit(nUserIndex + 2, this._vTempPos);
                    break;
                // Type 8 moves every other living unit of the force-0 range to a random point
                // around the caster, within about 1.4 times the skill distance since both axes
                // range over ±1. It then hits once at the caster.
                case 8:
                    this.SetTargetStartEnd(nUserIndex, this.GetTargetForce(nUserIndex, 0));
                    for (int nTargetStart = this._nTargetStart; nTargetStart < this._nTargetEnd; ++nTargetStart)
                    {
                        if (nTargetStart != nUserIndex && !ScUnitMain.guUnitMain.GetUnit()[nTargetStart].GetIsDead())
                        {
                            this._vTempPos = this.SetSkillEffectPos(this._nSkillEffect, UseUnit.GetObjPos(), UseUnit.GetObjUnit().transform.localEulerAngles, new Vector3(UnityEngine.Random.Range(-1f, 1f), 0.0f, UnityEngine.Random.Range(-1f, 1f)), this._fSkillDistance, this._fSkillEffectScale, this._fSkillRemainTime);
                            ScUnitMain.guUnitMain.GetUnit()[nTargetStart].GetObjUnit().transform.position = this._vTempPos;
                        }
                    }
                    this.ProcSkill(nUserIndex, UseUnit.GetObjPos(), this._fSkillRange, this._nSkillLv, this._strSkill[0]);
                    break;
            }
        }
        if (UseUnit.GetSkillPhase() > 1 && UseUnit.GetSkillPhase() < 9)
        {
            switch (this._nSkillType)
            {
                case 4:
                    // Dash speed falls linearly with the frame. E.g. a 2 s animation with a 1 s
                    // cast gives (30 − frame) × 0.05: 1.5 at frame 0, 0.5 at frame 20 and 0 at
                    // frame 30, further scaled by move speed and distance.
                    UseUnit.GetObjUnit().transform.Translate(Vector3.forward * (ScUnitMain.guUnitMain.fBattleDeltaTime * UseUnit.GetMoveSpeed() * this._fSkillDistance * ((UseUnit.GetUnitAni()[UseUnit.GetStrSkill()].length - UseUnit.GetSkillCastTime()) * 30f - UseUnit.GetAttFrameNum()) * 0.05f));
                    // Skill 13 ends its dash with a burst effect and hit once the animation passes
                    // 1.1 s; skill 10 hits around itself every 5 frames while dashing.
                    if (UseUnit.GetActionSkillID() == 13 && UseUnit.GetUnitAni()[UseUnit.GetStrSkill()].time >= 1.1f)
                    {
                        this._vTempPos = this.SetSkillEffectPos(11, UseUnit.GetObjPos(), UseUnit.GetObjUnit().transform.localEulerAngles, Vector3.forward, 0.0f, 1f, 0.0f);
                        this.ProcSkill(nUserIndex, this._vTempPos, this._fSkillRange, this._nSkillLv, this._strSkill[0]);
                        UseUnit.SetSkillPhase(9);
                    }
                    if (UseUnit.GetActionSkillID() == 10 && UseUnit.GetAttFrameNum() % 5 == 0)
                    {
                        this.ProcSkill(nUserIndex, UseUnit.GetObjPos(), this._fSkillRange, this._nSkillLv, this._strSkill[0]);
                        break;
                    }
                    else
                        break;
                case 5:
                    // Each call pulls the target to 91 percent of its offset, e.g. 10 → 9.1 →
                    // 8.28, and stretches the line to match.
                    ScUnitMain.guUnitMain.GetUnit()[UseUnit.GetTargetIndex()].GetObjUnit().transform.position = UseUnit.GetObjPos() - (UseUnit.GetObjPos() - ScUnitMain.guUnitMain.GetUnit()[UseUnit.GetTargetIndex()].GetObjUnit().transform.position) * 0.91f;
                    Vector3 vTargetPos = ScUnitMain.guUnitMain.GetUnit()[UseUnit.GetTargetIndex()].GetObjUnit().transform.position;
                    UseUnit.GetSkillEffect()[0].transform.localScale = new Vector3(1f, 1f, Vector3.Distance(UseUnit.GetObjPos(), vTargetPos));
                    break;
                case 6:
                    // The second projectile waits until the animation reaches the unit's second
                    // time, then fires and marks the skill released.
                    if (UseUnit.GetUnitAni()[UseUnit.GetStrSkill()].time < UseUnit.GetSkillSecondTime())
                        break;
                    GameObject objSkill = this.SetSkillEffectPos2(this._nSkillEffect, UseUnit.GetObjPos(), UseUnit.GetObjUnit().transform.localEulerAngles, Vector3.forward, 0.5f, this._fSkillEffectScale, this._fSkillRemainTime);
                    this.StartCoroutine(this.ProcMoveSkill(nUserIndex, objSkill, this._fSkillRange, this._fSkillDistance, this._nSkillLv, this._fSkillRemainTime, this._fSkillIntervalTime, this._strSkill[0]));
                    this.SetPlaySkillSound(UseUnit);
                    UseUnit.SetSkillPhase(9);
                    break;
            }
        }
        if (!UseUnit.GetUnitAni().IsPlaying(UseUnit.GetStrSkill()))
        {
            // When a pull ends, the target's grid entry is cleared and it gets the first record's
            // buff: type from field 6, rate from field 8, the unscaled base power from field 2,
            // and duration from field 7 in tenths. Its collider comes back and the line is hidden.
            if (this._nSkillType == 5)
            {
                ScUnitMain.guUnitMain.objJumpGo.ClearGridList(UseUnit.GetTargetIndex());
                string[] astrValue = this.GetSkillValue(this._strSkill[0], 0);
                ScUnitMain.guUnitMain.GetUnit()[UseUnit.GetTargetIndex()].GetUnitState().SkillBuffHit(UseUnit, ScUnitMain.guUnitMain.GetUnit()[UseUnit.GetTargetIndex()], int.Parse(astrValue[6]), int.Parse(astrValue[8]), int.Parse(astrValue[2]), float.Parse(astrValue[7]) * 0.1f, 0);
                ScUnitMain.guUnitMain.GetUnit()[UseUnit.GetTargetIndex()].GetObjUnit().GetComponent<BoxCollider>().enabled = true;
                UseUnit.GetSkillEffect()[0].SetActive(false);
            }
            this._isTacticsSkill = false;
            UseUnit.GetObjUnit().GetComponent<Rigidbody>().mass = 1f;
            UseUnit.SetAttackState(1);
            // A pending move command takes priority; otherwise the unit returns to state 1 if it
            // still has a target and to state 0 if not.
            if (UseUnit.isCmdMove)
            {
                UseUnit.SetState(8);
            }
            else
            {
                if (UseUnit.isTargetExist)
                    UseUnit.SetState(1);
                else
                    UseUnit.SetState(0);
            }
            ScUnitMain.guUnitMain.EnsableUnitSkillBTN();
            UseUnit.SetIsProcAI(true);
            this.n = 0;
        }
        // Counts every call, including the final one, so the frame-based timing above measures
        // calls since the last reset.
        UseUnit.SetAttFrameNum(UseUnit.GetAttFrameNum() + 1);
    }

    /// <summary>
    /// Instant skills play audio source 0 once; lasting skills also loop source 1 and stop it after
    /// the remaining time.
    /// </summary>
    public void SetPlaySkillSound(ScUnit UseUnit)
    {
        if (this._fSkillRemainTime == 0f)
        {
            this.PlaySkillSound(UseUnit.GetAudioSkill(0));
        }
        else
        {
            UseUnit.GetAudioSkill(1).loop = true;
            this.PlaySkillSound(UseUnit.GetAudioSkill(0));
            this.StartCoroutine(this.PlaySkillSoundTime(UseUnit.GetAudioSkill(1), this._fSkillRemainTime));
        }
    }

    public void PlaySkillSound(AudioSource audio)
    {
        // Save slot [1, 3] acts as the skill sound switch: a value of 0 skips playback.
        if (ScClientSaveData.gSaveData.nClientSaveData[1, 3] == 0)
            return;
        audio.Play();
    }

    /// <summary>
    /// Plays the source, waits fTime seconds, then stops it; with the sound switch off it does
    /// nothing.
    /// </summary>
    public IEnumerator PlaySkillSoundTime(AudioSource audio, float fTime)
    {
        if (ScClientSaveData.gSaveData.nClientSaveData[1, 3] == 0)
        {
            yield break;
        }
        else
        {
            audio.Play();
            yield return new WaitForSeconds(fTime);
            audio.Stop();
        }
    }

    /// <summary>
    /// Waits nDelayFrame frames by yielding, then spawns the effect and hits. The skill values are
    /// loaded before the wait, but the hit reads the shared range, level and record afterwards.
    /// </summary>
    public IEnumerator ProcDelaySkill(int nDelayFrame, ScUnit UseUnit, int nUserIndex, int nSkillEffect, Vector3 vLookAt, float fPar, float fSkillEffectScale, float fSkillRemainTime)
    {
        int nTemp = 0;
        this.SetUnitSkillValue(UseUnit.GetActionSkillID());
        while (nTemp < nDelayFrame)
        {
            ++nTemp;
            yield return null;
        }
        this._vTempPos = this.SetSkillEffectPos(nSkillEffect, UseUnit.GetObjPos(), vLookAt, Vector3.forward, fPar, fSkillEffectScale, fSkillRemainTime);
        this.ProcSkill(nUserIndex, this._vTempPos, this._fSkillRange, this._nSkillLv, this._strSkill[0]);
    }

    /// <summary>
    /// Spawns effect nEffect at vPos. A non-zero vRot sets its world rotation, and Translate moves
    /// it in its own space, so the move follows that rotation, e.g. vRot (0, 120, 0) with forward
    /// and 1 lands one unit along yaw 120. Returns the final position, which callers use as the hit
    /// centre.
    /// </summary>
    public Vector3 SetSkillEffectPos(int nEffect, Vector3 vPos, Vector3 vRot, Vector3 vLookat, float fMove, float fScale, float fTime)
    {
        GameObject objEffect = Instantiate(ScUnitMain.guUnitMain._pfEff[nEffect], vPos, Quaternion.identity);
        if (vRot != Vector3.zero)
            objEffect.transform.rotation = Quaternion.Euler(vRot);
        if (fMove > 0f)
            objEffect.transform.Translate(vLookat * fMove);
        // Scales other than 1 are applied by adding a ScParticleScaler and running its ReScale
        // coroutine on this component.
        if (fScale != 1f)
        {
            objEffect.AddComponent<ScParticleScaler>();
            objEffect.GetComponent<ScParticleScaler>().fParticleScale = fScale;
            this.StartCoroutine(objEffect.GetComponent<ScParticleScaler>().ReScale());
        }
        // A positive fTime destroys the effect after that many seconds; otherwise this method
        // never destroys it.
        if (fTime > 0f)
            Destroy(objEffect, fTime);
        return objEffect.transform.position;
    }

    /// <summary>
    /// Same as SetSkillEffectPos but returns the object so ProcMoveSkill can move it; the object
    /// has no parent, so localRotation acts as world rotation.
    /// </summary>
    public GameObject SetSkillEffectPos2(int nEffect, Vector3 vPos, Vector3 vRot, Vector3 vLookat, float fMove, float fScale, float fTime)
    {
        GameObject objEffect = Instantiate(ScUnitMain.guUnitMain._pfEff[nEffect], vPos, Quaternion.identity);
        if (vRot != Vector3.zero)
            objEffect.transform.localRotation = Quaternion.Euler(vRot);
        if (fMove > 0f)
            objEffect.transform.Translate(vLookat * fMove);
        if (fScale != 1f)
        {
            objEffect.AddComponent<ScParticleScaler>();
            objEffect.GetComponent<ScParticleScaler>().fParticleScale = fScale;
            this.StartCoroutine(objEffect.GetComponent<ScParticleScaler>().ReScale());
        }
        if (fTime > 0f)
            Destroy(objEffect, fTime);
        return objEffect;
    }

    /// <summary>
    /// Attaches the effect at the local origin of the unit's child named strTarget, so it moves
    /// with that child; it is destroyed after fTime only when fTime is positive.
    /// </summary>
    public void SetSkillEffectObj(int nEffect, GameObject objUnit, string strTarget, float fScale, float fTime)
    {
        GameObject objEffect = Instantiate(ScUnitMain.guUnitMain._pfEff[nEffect]);
        objEffect.transform.SetParent(objUnit.transform.FindChild(strTarget).transform);
        objEffect.transform.localPosition = Vector3.zero;
        objEffect.transform.localRotation = Quaternion.Euler(Vector3.zero);
        if (fScale != 1f)
        {
            objEffect.AddComponent<ScParticleScaler>();
            objEffect.GetComponent<ScParticleScaler>().fParticleScale = fScale;
            this.StartCoroutine(objEffect.GetComponent<ScParticleScaler>().ReScale());
        }
        if (fTime <= 0f)
            return;
        Destroy(objEffect, fTime);
    }

    /// <summary>
    /// Fixed death blast: effect 11 at the unit and a damage record on target 1 in radius 5, with
    /// power 200 scaled by the user's battle status 3. This overwrites the shared skill fields.
    /// </summary>
    public void ActiveDeadSkill(ScUnit UseUnit, int nUserIndex, int n)
    {
        this._nSkillEffect = 11;
        this._fSkillEffectScale = 1f;
        this._fSkillDistance = 0.0f;
        this._fSkillRemainTime = 0.0f;
        this._nSkillLv = 1;
        this._fSkillRange = 5f;
        this._strSkill[0] = "0-1-200-40-3-0-0-0-0-0-0--";
        this._vTempPos = this.SetSkillEffectPos(this._nSkillEffect, UseUnit.GetObjPos(), UseUnit.GetObjUnit().transform.localEulerAngles, Vector3.forward, this._fSkillDistance, this._fSkillEffectScale, this._fSkillRemainTime);
        this.ProcSkill(nUserIndex, this._vTempPos, this._fSkillRange, this._nSkillLv, this._strSkill[0]);
    }

    public void SetUnitSkillValue(int n)
    {
        // Skill IDs map to table rows through GetSkillIArrNum; the level is always set to 1, so
        // the per-level power terms add nothing here.
        n = ScGData.gData.GetSkillIArrNum(n);
        this._nSkillEffect = ScGData.gData.nUSkillActiveEff[n];
        this._fSkillEffectScale = ScGData.gData.fUSkillEffectScale[n];
        this._fSkillRange = ScGData.gData.fUSkillRange[n];
        this._fSkillRemainTime = ScGData.gData.fUSkillRemainTime[n];
        this._fSkillIntervalTime = ScGData.gData.fUSkillIntervalTime[n];
        this._nSkillType = ScGData.gData.nUSkillType[n];
        this._fSkillDistance = ScGData.gData.fUSkillDistance[n];
        this._strSkill[0] = ScGData.gData.strUSkillData[0, n];
        this._strSkill[1] = ScGData.gData.strUSkillData[1, n];
        this._strSkill[2] = ScGData.gData.strUSkillData[2, n];
        this._nSkillLv = 1;
    }

    /// <summary>
    /// Also overwrites _strSkill[0] with the skill's main record string; the returned array ends
    /// with the empty entry left after the final "--".
    /// </summary>
    public string[] GetSkillValue(int n)
    {
        this._strSkill[0] = ScGData.gData.strUSkillData[0, ScGData.gData.GetSkillIArrNum(n)];
        return this._strSkill[0].Split(this._astrTempSplit, StringSplitOptions.None);
    }

    public bool GetIsTacticsSkill()
    {
        return this._isTacticsSkill;
    }

    public void SetIsTacticsSkill(bool b)
    {
        this._isTacticsSkill = b;
    }

    /// <summary>
    /// Lets a caller arm UseUnitSkill directly, without the dead-leader check that
    /// SetUnitSkillPreview performs.
    /// </summary>
    public void SetIsPreview(bool b)
    {
        this._isPreview = b;
    }
}

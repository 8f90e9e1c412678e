/*
 * Resolves per-unit battle actions: moving and turning toward a target, computing melee and ranged
 * damage, applying skill damage, heals and buffs, flying a projectile, switching animations and
 * clearing a dead unit. Every method acts on the ScUnit passed in and scales motion by
 * ScUnitMain.guUnitMain.fBattleDeltaTime. Passive and skill parameters come from ScGData.gData
 * tables, split into strings by ScSkill.guSkill.GetSkillValue and parsed by index. BulletMove
 * keeps its flight in this instance's fields across frames: isSetBullet gates a one-time launch
 * setup, fTime then advances every call, and both reset when the shot lands.
 */
using UnityEngine;


/// <summary>
/// 스테이트들 만음
/// </summary>
public class ScState : ScriptableObject
{
    /// <summary>
    /// Index into ScUnitMain.guUnitMain.GetUnit(), captured at launch and checked on arrival to see
    /// whether the target is still alive.
    /// </summary>
    public int nBulletTarget; 
    /// <summary>
    /// Flight progress. It is zeroed at launch and grows by delta time times fBulletSpd each frame;
    /// for arcing shots the horizontal travel is complete at 2.
    /// </summary>
    private float fTime;
    /// <summary>
    /// Share of attack range still unused at launch: range 10 and distance 4 give (10 - 4) / 10 =
    /// 0.6. It is 0 at maximum range and negative beyond it.
    /// </summary>
    private float fdist;
    /// <summary>
    /// Step length for the current frame, and also the arrival tolerance tested at the end of
    /// BulletMove.
    /// </summary>
    private float fTempMove;

    /// <summary>
    /// True means the next BulletMove call performs launch setup. Setup sets it false, and landing
    /// or cancelling sets it true again.
    /// </summary>
    public bool isSetBullet = true;

    public Vector3 vTemp1 = Vector3.zero;//탄환 투사체 운동 start
    public Vector3 vTemp2 = Vector3.zero;//탄환 투사체 운동 end
    /// <summary>
    /// Holds half the start-to-end displacement, not a midpoint position, so it acts as the
    /// velocity per unit of fTime.
    /// </summary>
    public Vector3 vCenter = Vector3.zero;//탄환 투사체 운동 center

    /// <summary>
    /// Turns to face the point, then moves along local forward at 12 units per second times
    /// fSpeedRate; a delta of 0.02 at rate 1 gives 0.24 units.
    /// </summary>
    public void ActionWaveTacticsMove(ScUnit Unit, Vector3 Target, float fSpeedRate)
    {
        if (Unit.GetObjUnit() == null)
            return;
        Unit.GetObjUnit().transform.LookAt(Target);
        Unit.GetObjUnit().transform.Translate(Vector3.forward * ScUnitMain.guUnitMain.fBattleDeltaTime * 12.0f * fSpeedRate);
    }

    public void AttackRotation(ScUnit Unit, ScUnit Target)
    {
        // The Slerp factor is delta times 10, so a 0.02 frame closes 20% of the remaining turn;
        // the turn eases in over several frames instead of snapping.
        Quaternion AngleOfRotation = Quaternion.LookRotation((Target.GetObjPos() - Unit.GetObjPos()).normalized);
        Unit.GetObjUnit().transform.rotation = Quaternion.Slerp(Unit.GetObjUnit().transform.rotation, AngleOfRotation, ScUnitMain.guUnitMain.fBattleDeltaTime * 10f);
    }

    /// <summary>
    /// Damage is applied only when the target lies within AttAngle degrees of the unit's forward,
    /// or when attack type is 1; otherwise the call does nothing.
    /// </summary>
    public void MathOnceAttack(ScUnit Unit, ScUnit Target, float AttAngle)//공격에 대한 값 계산
    {
        int nCritical = 0;
        bool isHit = false;
        bool isBlockCri = false;
        float DamageHit = 0;
        float UnitDir = Unit.GetObjUnit().transform.eulerAngles.y;
        float TargetDir = Target.GetObjUnit().transform.eulerAngles.y;
        Vector3 d = Target.GetObjPos() - Unit.GetObjPos();//타겟유닛에서 현재 유닛을 뺀 값

        if (Vector3.Angle(Unit.GetObjUnit().transform.forward, d) < AttAngle || Unit.GetAttackType() == 1)//공격 각도 안이거나 원거리 공격일때 데미지 계산
        {
            //angle dir 은 0 ~ 360까지를 값으로 가진다
            if (0 <= UnitDir && UnitDir < 90 && 270 <= TargetDir && TargetDir < 360)
                TargetDir -= 360;
            // Together with the check above, this unwraps yaw across 0/360 so the gap is measured
            // the short way: unit 10 and target 350 become 10 and -10, a gap of 20.
            if (0 <= TargetDir && TargetDir < 90 && 270 <= UnitDir && UnitDir < 360)
                UnitDir -= 360;

            // Base damage is A*A/(A+D)*0.5 plus extra damage. For attack 100 and defence 100 that
            // gives 10000/200*0.5 = 25 before the extra.
            DamageHit = Unit.GetAttackPower() * Unit.GetAttackPower() / (Unit.GetAttackPower() + Target.GetDef()) * 0.5f + Unit.GetExtraDmg();

            // The hit counts as critical when both units face within 40 degrees of the same yaw,
            // as when the attacker strikes from behind.
            if (Mathf.Abs(UnitDir - TargetDir) < 40)
                isHit = true;

            if (ScUnitMain.guUnitMain.CheckPassiveSkill(Unit))
            {
                // Each skill type reads its own indexes from this array; int.Parse and float.Parse
                // throw if a field is not numeric.
                string[] SkillValue = ScSkill.guSkill.GetSkillValue(ScGData.gData.strUSkillData[0, ScGData.gData.GetSkillIArrNum(Unit.GetPassiveSkillID())], 0);
                switch (ScGData.gData.nUSkillType[ScGData.gData.GetSkillIArrNum(Unit.GetPassiveSkillID())])
                {
                    // Random.Range(0, 100) yields 0 to 99, so a value of 30 forces a critical on
                    // 30% of attacks.
                    case 1002:
                        if (int.Parse(SkillValue[2]) > Random.Range(0, 100))
                            isHit = true;
                        break;
                    case 1003:
                        // Applies a buff through the target's own state, with field 6 as the buff
                        // id, field 8 as the chance out of 1000, field 2 as power and field 7
                        // tenths as duration.
                        Target.GetUnitState().SkillBuffHit(Unit, Target, int.Parse(SkillValue[6]), int.Parse(SkillValue[8]), int.Parse(SkillValue[2]), float.Parse(SkillValue[7]) * 0.1f, 0);
                        break;
                    case 1004:
                        // Fields 9 and 10 filter by target type and speciality: 0 matches any
                        // target, and otherwise value minus one must equal the table entry.
                        if (int.Parse(SkillValue[9]) > 0 && ScGData.gData.nType[Target.GetUnitArrayNum()] != int.Parse(SkillValue[9]) - 1)
                            break;
                        if (int.Parse(SkillValue[10]) > 0 && ScGData.gData.nSpeciality[Target.GetUnitArrayNum()] != int.Parse(SkillValue[10]) - 1)
                            break;
                        // Recomputes base damage while ignoring part of defence: a field 2 of 20
                        // leaves 80% of defence.
                        DamageHit = Unit.GetAttackPower() * Unit.GetAttackPower() / (Unit.GetAttackPower() + Target.GetDef() * (1f - float.Parse(SkillValue[2]) * 0.01f)) * 0.5f + Unit.GetExtraDmg();
                        break;
                }
            }
            // Target passives run after attacker passives, so they can override a critical that
            // 1002 forced.
            if (ScUnitMain.guUnitMain.CheckPassiveSkill(Target))
            {
                string[] SkillValue = ScSkill.guSkill.GetSkillValue(ScGData.gData.strUSkillData[0, ScGData.gData.GetSkillIArrNum(Target.GetPassiveSkillID())], 0);
                switch (ScGData.gData.nUSkillType[ScGData.gData.GetSkillIArrNum(Target.GetPassiveSkillID())])
                {
                    case 1005:
                        // Same type and speciality filter as 1004, applied to the attacker; on
                        // success the roll cancels both damage and critical.
                        if (int.Parse(SkillValue[9]) > 0 && ScGData.gData.nType[Unit.GetUnitArrayNum()] != int.Parse(SkillValue[9]) - 1)
                            break;
                        if (int.Parse(SkillValue[10]) > 0 && ScGData.gData.nSpeciality[Unit.GetUnitArrayNum()] != int.Parse(SkillValue[10]) - 1)
                            break;
                        if (int.Parse(SkillValue[2]) > Random.Range(0, 100))
                        {
                            DamageHit = 0;
                            isHit = false;
                        }
                        break;
                    case 1006:
                        // This dodge only rolls against attack type 1.
                        if(Unit.GetAttackType() == 1 && int.Parse(SkillValue[2]) > Random.Range(0, 100))
                        {
                            DamageHit = 0;
                            isHit = false;
                        }
                        break;
                    case 1007:
                        // Always removes the critical bonus, but base damage still lands.
                        isHit = false;
                        break;
                    case 1012:
                        // Marks the low-health passive so it can trigger after damage is applied
                        // below.
                        isBlockCri = true;
                        break;
                }
            }

            if (isHit)// 타격성공
            {
                // nCritical picks the hit effect variant played on the target.
                nCritical = 1;
                DamageHit *= Unit.GetCriDmg();
            }
            if(Unit.GetAttackType() == 1)
            {
                // Status 29 is a percent reduction against type 1 attacks: 25 leaves 75% of the
                // damage.
                DamageHit *= (100f - Target.GetUnitStatus(29)) * 0.01f;
            }
            // On a battle field, the supporter slot always takes exactly 1 damage, and that same 1
            // is reported to the field's HP counter.
            if (ScUnitMain.guUnitMain.GetIsBattleField() && Target.GetUnitNum() == ScUnitMain.guUnitMain.GetSuppoterStartNum())
            {
                DamageHit = 1;
                ScUnitMain.guUnitMain.SetBattleFieldHpMinus((int)DamageHit);
            }

            Target.SetNowHpMinus(DamageHit);
            Target.GetEffectMgr().EffBasicsPlay(nCritical, Target.GetUnitHitPos(), Vector3.zero, 1.5f, true);
            // Popup style depends on the target: group -1 uses style 1, a non-critical positive
            // hit uses 0, and critical or zero damage uses 2.
            if (Target.GetGroupNum() == -1)
                Target.GetEffectMgr().EffPlay(2, DamageHit.ToString("0"), Vector3.zero, 1, isHit, 0);
            else if (!isHit && DamageHit > 0)
                Target.GetEffectMgr().EffPlay(2, DamageHit.ToString("0"), Vector3.zero, 0, isHit, 0);
            else
                Target.GetEffectMgr().EffPlay(2, DamageHit.ToString("0"), Vector3.zero, 2, isHit, 0);

            // The threshold is fUSkillDistance tenths of max HP, so 3 means below 30%.
            // GetPassiveUse 0 limits the trigger to once until something resets it.
            if (isBlockCri && Target.GetPassiveUse() == 0 && Target.GetNowHp() < Target.GetMaxHp() * ScGData.gData.fUSkillDistance[ScGData.gData.GetSkillIArrNum(Target.GetPassiveSkillID())] * 0.1f)
            {
                ScSkill.guSkill.ProcSkill(Target.GetUnitNum(), Target.GetObjPos(), ScGData.gData.fUSkillRange[ScGData.gData.GetSkillIArrNum(Target.GetPassiveSkillID())], 1, ScGData.gData.strUSkillData[0, ScGData.gData.GetSkillIArrNum(Target.GetPassiveSkillID())]);
                Target.SetPassiveUse(1);
            }

            // On death the target enters state 3, and the attacker resets its target search and
            // counts a kill.
            if (Target.GetNowHp() <= 0)
            {
                Target.SetState(3);
                Unit.SetFindTargetCnt(0);
                Unit.SetKillNum(Unit.GetKillNum() + 1);
            }
        }
    }

    /// <summary>
    /// nType 0 deals skill damage and 1 heals; any other value does nothing.
    /// </summary>
    public void SkillDamageHit(ScUnit User, ScUnit Target, int nType, float fSkillPower, int nExtra)
    {
        switch (nType)
        {
            case 0:
                Target.GetEffectMgr().EffBasicsPlay(0, Target.GetObjPos(), Vector3.zero, 1.5f, true);

                Target.GetEffectMgr().EffPlay(1, string.Empty, Vector3.zero, 0, false, 0);
                // Uses the same curve as a normal attack but without extra damage, reduced by
                // status 25 percent: power 200 and defence 100 give 40000/300*0.5 ≈ 66.7, and
                // status 10 lowers that to 60.
                float DamageHit = fSkillPower * fSkillPower / (fSkillPower + Target.GetDef()) * 0.5f * (100f - Target.GetUnitStatus(25)) * 0.01f;
                if (ScUnitMain.guUnitMain.GetIsBattleField() && Target.GetUnitNum() == ScUnitMain.guUnitMain.GetSuppoterStartNum())
                {
                    DamageHit = 1;
                    ScUnitMain.guUnitMain.SetBattleFieldHpMinus((int)DamageHit);
                }

                if (Target.GetGroupNum() == -1)
                {
                    Target.GetEffectMgr().EffPlay(2, DamageHit.ToString("0"), Vector3.zero, 2, false, 1);
                }
                else
                    Target.GetEffectMgr().EffPlay(2, DamageHit.ToString("0"), Vector3.zero, 2, false, 1);
                // HP drops after the popup is queued, so the displayed number is exactly the
                // amount subtracted.
                Target.SetNowHpMinus(DamageHit);


                if (Target.GetNowHp() <= 0)
                {
                    Target.SetState(3);
                    User.SetFindTargetCnt(0);
                    User.SetKillNum(User.GetKillNum() + 1);
                }
                break;
            case 1:
                // Heals have no effect on the battle-field supporter slot.
                if (ScUnitMain.guUnitMain.GetIsBattleField() && Target.GetUnitNum() == ScUnitMain.guUnitMain.GetSuppoterStartNum())
                {
                    
                }
                else
                {
                    // Status 14 is a percent cut to incoming heals: 20 turns a 100 heal into 80.
                    fSkillPower = fSkillPower * (100f - Target.GetUnitStatus(14)) * 0.01f;
                    ProcHealEffect(Target, fSkillPower);
                }

                break;
        }
    }

    /// <summary>
    /// Clamps HP to max, so the popup shows the requested amount even when less HP is actually
    /// gained.
    /// </summary>
    public void ProcHealEffect(ScUnit Unit, float fSkillPower)
    {
        if (Unit.GetNowHp() + fSkillPower > Unit.GetMaxHp())
            Unit.SetNowHp(Unit.GetMaxHp());
        else
            Unit.SetNowHp(Unit.GetNowHp() + fSkillPower);

        Unit.GetEffectMgr().EffBasicsPlay(14, Unit.GetObjPos(), Vector3.zero, 0, false);
        // Attaches a scaler to the heal effect and runs its ReScale coroutine on the effect
        // manager, shrinking the particles to half size.
        Unit.GetEffectMgr().GetEffectObject().AddComponent<ScParticleScaler>();
        Unit.GetEffectMgr().GetEffectObject().GetComponent<ScParticleScaler>().fParticleScale = 0.5f;//이펙트가 너무 커보이는 문제 해결
        Unit.GetEffectMgr().StartCoroutine(Unit.GetEffectMgr().GetEffectObject().GetComponent<ScParticleScaler>().ReScale());//이펙트가 너무 커보이는 문제 해결
        // The amount is truncated toward zero for display.
        Unit.GetEffectMgr().EffPlay(2, ((int)fSkillPower).ToString(), Vector3.zero, 3, false, 0);
    }

    /// <summary>
    /// 스킬 발동시 각 유닛별 버프와 디버프 추가
    /// 스텟 너프의 경우 %수치에서 들어오고, 디버프 스킬을 가지고 있을 경우 디버프 스킬에 대한 상수값을 뺀다
    /// </summary>
    /// <param name="nChance">0.1 1000은 10 100은 1로 표현</param>
    public void SkillBuffHit(ScUnit User, ScUnit Target, int nBuff, int nChance, float fSkillPower, float fTime, int nExtra)
    {
        int n = Random.Range(0, 1000);
        if(nBuff%2 == 0)
        {
            if (nBuff > 10)
                nChance -= (int)Target.GetUnitStatus(nBuff) * 10;
            else
                nChance -= (int)Target.GetUnitStatus(11) * 10;
        }

        if (n < nChance)
        {
            // Id 22 is knockback: the target turns toward the user and stores a rotation with zero
            // y. Power is truncated into the unit counter.
            if (nBuff == 22) {
                Target.SetIsKnockBack (true);
                Target.GetObjUnit ().transform.LookAt (User.GetObjPos ());
                Target.SetKnockBackRot (Quaternion.Euler (new Vector3 (Target.GetObjUnit ().transform.rotation.x, 0, Target.GetObjUnit ().transform.rotation.z)));
                Target.SetUnitCnt ((int)fSkillPower);
            }
            else {
                // Other ids go to the buff manager; id 24 also pins the target's target index to
                // the user first.
                if (nBuff == 24)  //head anchor 같은 구속 스킬에서 대상을 고정시키기 위해 사용
                    Target.SetTargetIndex (User.GetUnitNum ());
                ScBuffMgr.gBuffMgr.AddBuff (Target, nBuff, fSkillPower, fTime);
            }
        }
    }

    /// <summary>
    /// Called every frame while a projectile is out. It exits when there is no active bullet, and
    /// it hides the bullet if the shooter has died.
    /// </summary>
    public void BulletMove(ScUnit Unit, ScUnit Target)
    {
        if (Unit.GetObjBullet () == null || !Unit.GetObjBullet ().activeInHierarchy)
            return;
        else if (Unit.GetNowHp () <= 0) {
            Unit.GetObjBullet ().SetActive (false);
            return;
        }

        if (Unit.GetObjBullet().activeInHierarchy && isSetBullet)
        {

            nBulletTarget = Unit.GetTargetIndex();
            fdist = (Unit.GetAttackRange() - Vector3.Distance(Unit.GetObjPos(), Target.GetObjPos())) / Unit.GetAttackRange();// (0~1)
            vTemp1 = Unit.GetObjBullet().transform.position;
            vTemp2 = Target.GetUnitHitPos();
            Unit.SetIsTargetBlock(false);

            fTime = 0;
            // Only group -1 shooters with low trajectories cast a blocking ray at height 1 along
            // their facing. Hitting an object whose name starts with "bl" gives a (30 minus status
            // 27)% chance to redirect the shot to that object at y -0.6.
            if (Unit.GetGroupNum() == -1 && Unit.fLongAttY < 2)
            {
                Vector3 RayPos = new Vector3(Unit.GetObjPos().x, 1f, Unit.GetObjPos().z);
                Ray _ray = new Ray(RayPos, Unit.GetObjUnit().transform.forward);
                RaycastHit hit;
                if (Physics.Raycast(_ray, out hit, Unit.GetAttackRange()))
                {
                    if (hit.transform.name.Substring(0, 2) == "bl")
                    {
                        int nRandShieldBlock = Random.Range(0, 100);
                        if (nRandShieldBlock < 30 - Unit.GetUnitStatus(27))
                        {
                            vTemp2 = new Vector3(hit.transform.position.x, -0.6f, hit.transform.position.z);
                            Unit.SetIsTargetBlock(true);
                        }
                    }
                }
            }

            // The end height correction is added after any block redirect, so it applies to both
            // kinds of endpoint.
            vTemp2.y += Unit.fLongAttEndY;//투사체 공격이 날라가는 최종 y 교정 
            vCenter.x = (vTemp2.x - vTemp1.x) * 0.5f;
            vCenter.y = (vTemp2.y - vTemp1.y) * 0.5f;
            vCenter.z = (vTemp2.z - vTemp1.z) * 0.5f;

            if (Unit.fLongAttY > 2f)
            {
                // High arcs replace the vertical rate with fLongAttY grown by closeness: 4 at
                // fdist 0.5 gives 4 + 4*0.5*0.75 = 5.5.
                vCenter.y = Unit.fLongAttY + Unit.fLongAttY * fdist * 0.75f;
            }

            isSetBullet = false;
            
            Unit.GetObjBullet().transform.LookAt(vTemp2);
        }
        
        fTempMove = ScUnitMain.guUnitMain.fBattleDeltaTime * Unit.fBulletSpd;
        fTime += fTempMove;

        if (Unit.fLongAttY > 1f)
        {
            // For arcs, the step becomes this frame's horizontal distance, used as the arrival
            // tolerance below.
            fTempMove = Vector2.Distance(Vector2.zero, new Vector2(vCenter.x * fTempMove, vCenter.z * fTempMove));
            // Height follows y0 + c*t - 0.5*c*t², which peaks at t = 1 and returns to the start
            // height at t = 2, when x and z reach the end point.
            Unit.GetObjBullet().transform.position = new Vector3(vTemp1.x + vCenter.x * fTime, vTemp1.y + vCenter.y * fTime - vCenter.y * 0.5f * fTime * fTime, vTemp1.z + vCenter.z * fTime);
        }
        else
        {
            // Straight shots re-aim every frame and move five times the step.
            fTempMove *= 5;
            Unit.GetObjBullet().transform.LookAt(vTemp2);
            Unit.GetObjBullet().transform.Translate(Vector3.forward * fTempMove);
        }

        // Arrival compares only x and z, through Vector2 values, against the step length.
        if (Vector3.Distance(new Vector2(Unit.GetObjBullet().transform.position.x, Unit.GetObjBullet().transform.position.z), new Vector2(vTemp2.x, vTemp2.z)) <= fTempMove)
        {
            // A strictly negative HP cancels the shot, sets attack state 4 and hides the bullet
            // without a hit effect.
            if (ScUnitMain.guUnitMain.GetUnit()[nBulletTarget].GetNowHp() < 0)
            {
                isSetBullet = true;
                Unit.SetAttackState(4);
                Unit.GetObjBullet().SetActive(false);
            }
            else
            {
                // The hit effect plays at the endpoint and the bullet resets to its start before
                // ProcBullet handles the shooter's hit.
                Unit.GetEffectMgr().EffBasicsPlay(Unit.nEffHitType, vTemp2, Vector3.zero, 0f, false);
                Unit.GetObjBullet().transform.position = vTemp1;
                Unit.GetObjBullet().SetActive(false);

                ScUnitMain.guUnitMain.ProcBullet(Unit.GetUnitNum());
                if (Unit.GetState() == 2)
                {
                    Unit.SetState(2);
                }
                isSetBullet = true;
                fTime = 0;
                // A blocked shot also plays block effects at the redirected endpoint.
                if (Unit.GetIsTargetBlock())
                {
                    Unit.GetEffectMgr().EffBasicsPlay(2, vTemp2, Vector3.zero, 0f, false);
                    Unit.GetEffectMgr().EffPlay(4, string.Empty, vTemp2, 0, false, 0);
                }

            }
        }
    }

    /// <summary>
    /// nType selects 0 idle, 1 run, 2 attack, 3 dead, 5 skill, 6 win or 20 forced attack restart;
    /// other values do nothing, as do hidden or missing units.
    /// </summary>
    public void ProcAniState(ScUnit Unit, int nType)
    {
        if (Unit.GetObjUnit() == null)
            return;
        else if (!Unit.GetObjUnit().activeInHierarchy)
            return;
        switch (nType)
        {
            case 0:
                Unit.GetEffectMgr().DecoEffectOn();
                Unit.GetUnitAni().CrossFade(Unit.GetStrIdle());
                break;
            case 1:
                Unit.GetUnitAni().CrossFade(Unit.GetStrRun());
                break;
            case 2:
                // Between attacks the unit idles, and the counter cycles 1, 2 … AttSpd-1, 0. With
                // AttSpd 3 a new attack starts on the third idle call, while AttSpd of 1 or less
                // attacks at once.
                if (!Unit.GetUnitAni().IsPlaying(Unit.GetStrAttack()))
                {
                    Unit.GetUnitAni().CrossFade(Unit.GetStrIdle());
                    //연사 시스템
                    Unit.SetAttAniTermCnt(Unit.GetAttAniTermCnt() + 1);
                    if (Unit.GetAttAniTermCnt() >= Unit.GetAttSpd())
                    {
                        Unit.SetAttAniTermCnt(0);
                    }
                }
                if (!Unit.GetUnitAni().IsPlaying(Unit.GetStrAttack()) && Unit.GetAttAniTermCnt() < 1)
                {
                    // Random.Range(0, 2) gives 0 or 1, selecting attack 1 or 2 with its matching
                    // sound; the stored value is 1 or 2.
                    int nRandAtt = Random.Range(0, 2);
                    Unit.GetUnitAni().Stop();

                    Unit.GetEffectMgr().DecoEffectOff();

                    if (nRandAtt == 0)
                    {
                        Unit.SetstrAttack(Unit.GetStrAttack1());
                        Unit.SetNowAttSound(Unit.GetSoundAtt1());
                    }
                    else
                    {
                        Unit.SetstrAttack(Unit.GetStrAttack2());
                        Unit.SetNowAttSound(Unit.GetSoundAtt2());
                    }
                    // The first entry of the hit point times is used for both attack variants.
                    Unit.SetNowAttPointTime(Unit.GetArrAttPointTime()[0]);
                    Unit.GetUnitAni().CrossFade(Unit.GetStrAttack());
                    Unit.SetNowAttAni(nRandAtt + 1);
                }
                break;
            case 6:
                Unit.GetEffectMgr().DecoEffectOff();
                Unit.GetUnitAni().CrossFade(Unit.GetStrWin());
                break;
            case 3:
                Unit.GetEffectMgr().DecoEffectOff();
                // Play instead of CrossFade starts the death pose immediately.
                Unit.GetUnitAni().Play(Unit.GetStrDead());
                break;
            case 5:
                Unit.GetEffectMgr().DecoEffectOff();
                Unit.GetUnitAni().CrossFade(Unit.GetStrSkill());
                break;
            // Always restarts attack 1 from the beginning, unlike case 2's random choice.
            case 20:
                //공격사거리 밖으로 나갈시 이펙트 제거
                Unit.GetUnitAni().Stop();
                Unit.GetEffectMgr().DecoEffectOff();
                Unit.SetstrAttack(Unit.GetStrAttack1());
                Unit.SetNowAttPointTime(Unit.GetArrAttPointTime()[0]);
                Unit.GetUnitAni().CrossFade(Unit.GetStrAttack());
                break;
        }
    }

    /// <summary>
    /// Disables the BoxCollider so the body stops colliding, then hides the shadow if one exists.
    /// </summary>
    public void ActionDead(ScUnit Unit)
    {
        Unit.GetObjUnit().GetComponent<BoxCollider>().enabled = false;
        if (Unit.GetObjShadow() == null)
            return;
        Unit.GetObjShadow().SetActive(false);
    }
}

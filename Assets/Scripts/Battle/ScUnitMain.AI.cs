/*
 * Drives battle units each tick through integer state machines kept on each unit object. ProcAI
 * reads a unit's state and either moves it toward a target or command point through objJumpGo's
 * fly, jump and grid path calls, or hands it to the attack, skill and boss-skill handlers.
 * ProcSpecialAttack advances one step of a boss attack per call, using the unit's attack state and
 * frame counter to place markers or magic circles, wait out a timed delay, then deal damage or
 * summon units, and finally restore the unit to state 1. The area hits fill the shared
 * _nSerchTargetIndex buffer through LongMultTarget, so each search must be read before the next
 * one runs. ProcBossDead forces the remaining units into state 3.
 */
using UnityEngine;

public partial class ScUnitMain : MonoBehaviour
{
    /// <summary>
    /// Runs one step of the boss special attack chosen by attType (50, 51, 52 or 53) for the unit
    /// at thisIndex. Progress lives in the unit's attack state and frame counter, not in locals, so
    /// the caller must call this repeatedly until the attack reaches its last state. Other attType
    /// values do nothing.
    /// </summary>
    public void ProcSpecialAttack(int thisIndex, int attType)                    // 보스들의 특수 공격.
    {
        // iLoopCount starts at 3 for the three markers of type 51; types 52 and 53 overwrite it
        // with their own circle counts.
        int i = 0, iLoopCount = 3;
        //attType = 51;                                                             //테스트.

        if (attType == 51)                                                        // 타입 1. (보스1)
        {
            // Attack states 1 to 5 run in order: setup, timed delay, hit or summon, closing
            // motion, reset.
            switch (_uUnit[thisIndex].GetAttackState())
            {
                case 1:

                    // Picks three living units and moves one notice marker onto each. A dead pick
                    // is retried by decrementing i, so the loop ends only after three living
                    // picks. Nothing stops the same unit from being picked twice.
                    for (i = 0; i < iLoopCount; i++)                            // 랜덤 캐릭터 3명 세팅.
                    {
                        // The int overload of Random.Range excludes its upper bound, so
                        // MathEndIndex() itself is never picked.
                        int tmpRand = UnityEngine.Random.Range(MathStartIndex(), MathEndIndex());

                        if (!_uUnit[tmpRand].GetIsDead())
                        {
                            _uUnit[thisIndex].GetBSANotice()[i].transform.position = _uUnit[tmpRand].GetObjPos();
                        }
                        else
                        {
                            i--;
                        }
                    }

                    // Copies the marker positions into the unit's skill-effect slots now, because
                    // the hit in state 3 reads these slots rather than the markers.
                    _uUnit[thisIndex].SetSkillEffectPos(0, _uUnit[thisIndex].GetBSANotice()[0].transform.position);
                    _uUnit[thisIndex].SetSkillEffectPos(1, _uUnit[thisIndex].GetBSANotice()[1].transform.position);
                    _uUnit[thisIndex].SetSkillEffectPos(2, _uUnit[thisIndex].GetBSANotice()[2].transform.position);
                    _uUnit[thisIndex].SetAttackState(2);
                    _uUnit[thisIndex].SetAttFrameNum(0);
                    break;

                // Counts calls. At frame 35 it freezes the attack animation, at 45 it resumes it,
                // and once the count passes 80 it moves on. The count is reset to 0 and
                // incremented before the checks, so state 3 starts on the 81st call.
                case 2:                                                                     // 딜레이.
                    _uUnit[thisIndex].SetAttFrameNum(_uUnit[thisIndex].GetAttFrameNum() + 1);

                    if (_uUnit[thisIndex].GetAttFrameNum() == 35)
                    {
                        _uUnit[thisIndex].GetUnitAni()[_uUnit[thisIndex].GetStrAttack()].speed = 0;
                    }

                    if (_uUnit[thisIndex].GetAttFrameNum() == 45)
                    {
                        _uUnit[thisIndex].GetUnitAni()[_uUnit[thisIndex].GetStrAttack()].speed = 1;
                    }

                    if (_uUnit[thisIndex].GetAttFrameNum() > 80)
                    {
                        _uUnit[thisIndex].SetAttackState(3);    //턴바꿈.
                    }
                    break;

                case 3:
                    // Spawns one effect at each of the three positions saved in state 1, all in
                    // this single call.
                    var objEff1 = Instantiate(_pfEff[31]);                      //스킬 이펙트.
                    var objEff2 = Instantiate(_pfEff[31]);
                    var objEff3 = Instantiate(_pfEff[31]);
                    objEff1.transform.position = _uUnit[thisIndex].GetSkillEffectPos(0);
                    objEff2.transform.position = _uUnit[thisIndex].GetSkillEffectPos(1);
                    objEff3.transform.position = _uUnit[thisIndex].GetSkillEffectPos(2);

                    // LongMultTarget refills _nSerchTargetIndex around one point, so each of the
                    // three areas searches and applies its hits before the next search overwrites
                    // the buffer. A unit standing in overlapping areas is hit once per area.
                    LongMultTarget(thisIndex, _uUnit[thisIndex].fHitRange, _uUnit[thisIndex].GetSkillEffectPos(0));     //타격대상 서치.
                    // Scans a fixed 30 slots. Slots at or beyond the total friend plus enemy count
                    // are skipped, so a smaller battle reads fewer entries.
                    for (i = 0; i < 30; i++)
                    {
                        if (i >= (_nAllFriendCount + _nAllEnemyCount)) continue;    // 대기.
                        // 999 marks an empty search slot.
                        if (_nSerchTargetIndex[i] == 999) continue;                 // 대기.
                        // Skips units in the attacker's own group, so only the opposing side takes
                        // damage.
                        if (_uUnit[thisIndex].GetGroupNum() == _uUnit[_nSerchTargetIndex[i]].GetGroupNum()) continue;	        // 아군이면 대기.

                        // Passes 360 as the last argument, where the cyclops charge passes the
                        // unit's GetAttackAngle().
                        _uUnit[thisIndex].GetUnitState().MathOnceAttack(_uUnit[thisIndex], _uUnit[_nSerchTargetIndex[i]], 360); //OnceAttack (데미지).
                    }

                    LongMultTarget(thisIndex, _uUnit[thisIndex].fHitRange, _uUnit[thisIndex].GetSkillEffectPos(1));
                    for (i = 0; i < 30; i++)
                    {
                        if (i >= (_nAllFriendCount + _nAllEnemyCount)) continue;    // 대기.
                        if (_nSerchTargetIndex[i] == 999) continue;                 // 대기.
                        if (_uUnit[thisIndex].GetGroupNum() == _uUnit[_nSerchTargetIndex[i]].GetGroupNum()) continue;   // 아군이면 대기.

                        _uUnit[thisIndex].GetUnitState().MathOnceAttack(_uUnit[thisIndex], _uUnit[_nSerchTargetIndex[i]], 360); //OnceAttack (데미지).
                    }

                    LongMultTarget(thisIndex, _uUnit[thisIndex].fHitRange, _uUnit[thisIndex].GetSkillEffectPos(2));
                    for (i = 0; i < 30; i++)
                    {
                        if (i >= (_nAllFriendCount + _nAllEnemyCount)) continue;    // 대기.
                        if (_nSerchTargetIndex[i] == 999) continue;                 // 대기.
                        if (_uUnit[thisIndex].GetGroupNum() == _uUnit[_nSerchTargetIndex[i]].GetGroupNum()) continue;   // 아군이면 대기.

                        _uUnit[thisIndex].GetUnitState().MathOnceAttack(_uUnit[thisIndex], _uUnit[_nSerchTargetIndex[i]], 360); //OnceAttack (데미지).
                    }

                    // Resets the frame counter so the closing motion in state 4 times itself from
                    // zero.
                    _uUnit[thisIndex].SetAttackState(4);
                    _uUnit[thisIndex].SetAttFrameNum(0);
                    break;

                // The counter passes 20 on the 21st call, which then hands over to the reset
                // state.
                case 4:                                                         // 마무리 모션.
                    _uUnit[thisIndex].SetAttFrameNum(_uUnit[thisIndex].GetAttFrameNum() + 1);

                    if (_uUnit[thisIndex].GetAttFrameNum() > 20)
                    {
                        _uUnit[thisIndex].SetAttackState(5);
                    }
                    break;

                // Puts the unit back in state 1 and makes it movable. The attack state goes back
                // to 1 so the next special attack starts again from setup.
                case 5:                                                         // 끝 & set default.
                    _uUnit[thisIndex].SetState(1);
                    _uUnit[thisIndex].SetAttackState(1);
                    _uUnit[thisIndex].SetIsMove(true);
                    break;
            }
        }
        else if (attType == 53)                     // 타입 3. (보스3)
        {
            // Type 53 summons two units instead of dealing damage. Its states follow the same 1 to
            // 5 order as type 51.
            switch (_uUnit[thisIndex].GetAttackState())
            {
                case 1:
                    // Two summon slots are needed. Example: with nSummonUnitNowNum 8 and
                    // nSummonUnitEndNum 9, 8 + 2 = 10 > 9, so the unit drops back to state 1 and
                    // the attack state stays 1.
                    if (nSummonUnitNowNum + 2 > nSummonUnitEndNum)               // 한계 인원 체크.
                    {
                        _uUnit[thisIndex].SetState(1);
                        _uUnit[thisIndex].SetIsMove(true);
                        break;
                    }

                    _uUnit[thisIndex].GetUnitState().ProcAniState(_uUnit[thisIndex], 20);                 // 애니메이션 등록.
                    // Turns the boss toward its current target before the circles are aimed the
                    // same way.
                    _uUnit[thisIndex].GetObjUnit().transform.LookAt(_uUnit[_uUnit[thisIndex].GetTargetIndex()].GetObjPos());

                    iLoopCount = 2;

                    // A new three-slot array is made on each cast, but this type fills only the
                    // first two slots.
                    objSAttMagicCircle = new GameObject[3];                 // 오브젝트 생성.

                    for (i = 0; i < iLoopCount; i++)
                    {
                        objSAttMagicCircle[i] = Instantiate(pfSAttMagicCircle);
                        objSAttMagicCircle[i].transform.position = _uUnit[thisIndex].GetObjPos();
                        objSAttMagicCircle[i].transform.LookAt(_uUnit[_uUnit[thisIndex].GetTargetIndex()].GetObjPos());

                        // Sets the scale field before the ReScale coroutine starts, so the
                        // coroutine reads 0.5.
                        objSAttMagicCircle[i].GetComponent<ScParticleScaler>().fParticleScale = 0.5f;       //렐루틴.
                        StartCoroutine(objSAttMagicCircle[i].GetComponent<ScParticleScaler>().ReScale());   //렐루틴.

                        // Each circle destroys itself two seconds after it is made, without
                        // waiting for the summon step.
                        Destroy(objSAttMagicCircle[i], 2f);
                    }

                    // Transform.Translate moves in local space by default, so after LookAt the two
                    // circles sit 5 units to the left and right of the line to the target.
                    objSAttMagicCircle[0].transform.Translate(Vector3.left * 5);
                    objSAttMagicCircle[1].transform.Translate(Vector3.right * 5);

                    // Stores the circle positions now because the circles may already be destroyed
                    // when state 3 reads them.
                    _uUnit[thisIndex].SetSkillEffectPos(0, objSAttMagicCircle[0].transform.position);
                    _uUnit[thisIndex].SetSkillEffectPos(1, objSAttMagicCircle[1].transform.position);
                    _uUnit[thisIndex].SetAttackState(2);
                    _uUnit[thisIndex].SetAttFrameNum(0);
                    GameObject tmpObjEF0 = Instantiate(guUnitMain.GetPfSkillCastEffect(0), _uUnit[thisIndex].GetObjPos(), Quaternion.identity);
                    break;

                case 2:                                                                     // 딜레이.
                    // The animation freezes at frame 6 and resumes at 45, and the counter must
                    // pass 60, so this delay is shorter than the 80 used by types 51 and 52.
                    _uUnit[thisIndex].SetAttFrameNum(_uUnit[thisIndex].GetAttFrameNum() + 1);

                    if (_uUnit[thisIndex].GetAttFrameNum() == 6)
                    {
                        _uUnit[thisIndex].GetUnitAni()[_uUnit[thisIndex].GetStrAttack()].speed = 0;
                    }

                    if (_uUnit[thisIndex].GetAttFrameNum() == 45)
                    {
                        _uUnit[thisIndex].GetUnitAni()[_uUnit[thisIndex].GetStrAttack()].speed = 1;
                    }

                    if (_uUnit[thisIndex].GetAttFrameNum() > 60)
                    {
                        _uUnit[thisIndex].SetAttackState(3);    //턴바꿈.
                    }
                    break;

                case 3:
                    // Plays the cast effect at both stored spots and rescales each through
                    // ScParticleScaler.
                    var objEff1 = Instantiate(guUnitMain.GetPfSkillCastEffect(0));                      //스킬 이펙트.
                    var objEff2 = Instantiate(guUnitMain.GetPfSkillCastEffect(0));
                    objEff1.transform.position = _uUnit[thisIndex].GetSkillEffectPos(0);
                    objEff2.transform.position = _uUnit[thisIndex].GetSkillEffectPos(1);
                    StartCoroutine(objEff1.GetComponent<ScParticleScaler>().ReScale());                 //렐루틴.
                    StartCoroutine(objEff2.GetComponent<ScParticleScaler>().ReScale());                 //렐루틴.

                    // Reuses the pre-built unit at index nSummonUnitNowNum: it is placed at the
                    // first spot, activated, marked alive, given state 0 and tagged with the
                    // current wave.
                    _uUnit[nSummonUnitNowNum].GetObjUnit().transform.position = _uUnit[thisIndex].GetSkillEffectPos(0);
                    _uUnit[nSummonUnitNowNum].GetObjUnit().SetActive(true);
                    _uUnit[nSummonUnitNowNum].SetIsDead(false);
                    _uUnit[nSummonUnitNowNum].SetState(0);
                    _uUnit[nSummonUnitNowNum].SetWaveNum(_nNowWaveNum);
                    // The counter is incremented after each summon, so the two summons take
                    // consecutive slots and the next cast continues from the slot after them. The
                    // check in state 1 is what keeps both slots inside nSummonUnitEndNum.
                    nSummonUnitNowNum++;

                    _uUnit[nSummonUnitNowNum].GetObjUnit().transform.position = _uUnit[thisIndex].GetSkillEffectPos(1);
                    _uUnit[nSummonUnitNowNum].GetObjUnit().SetActive(true);
                    _uUnit[nSummonUnitNowNum].SetIsDead(false);
                    _uUnit[nSummonUnitNowNum].SetState(0);
                    _uUnit[nSummonUnitNowNum].SetWaveNum(_nNowWaveNum);
                    nSummonUnitNowNum++;

                    // Both summons happen in the same call, then the closing motion begins.
                    _uUnit[thisIndex].SetAttackState(4);
                    _uUnit[thisIndex].SetAttFrameNum(0);
                    break;

                case 4:                                                         // 마무리 모션.
                    // Restarts the unit's animation on every call during the closing motion.
                    _uUnit[thisIndex].GetUnitAni().Play();
                    _uUnit[thisIndex].SetAttFrameNum(_uUnit[thisIndex].GetAttFrameNum() + 1);

                    if (_uUnit[thisIndex].GetAttFrameNum() > 20)        // 모션 시간.
                    {
                        _uUnit[thisIndex].SetAttackState(5);
                    }
                    break;

                case 5:                                                         // 끝 & set default.
                    _uUnit[thisIndex].SetState(1);
                    _uUnit[thisIndex].SetAttackState(1);
                    _uUnit[thisIndex].SetIsMove(true);
                    break;
            }
        }
        else if (attType == 52)                         //타입 2 (보스2).
        {
            // Type 52 casts one large circle at the boss's own position and later hits everything
            // around that spot.
            switch (_uUnit[thisIndex].GetAttackState())
            {
                case 1:
                    _uUnit[thisIndex].GetUnitState().ProcAniState(_uUnit[thisIndex], 20);                 // 애니메이션 등록.
                    _uUnit[thisIndex].GetObjUnit().transform.LookAt(_uUnit[_uUnit[thisIndex].GetTargetIndex()].GetObjPos());

                    iLoopCount = 1;

                    // Only slot 0 of the new three-slot array is filled here.
                    objSAttMagicCircle = new GameObject[3];                 // 오브젝트 생성.

                    for (i = 0; i < iLoopCount; i++)
                    {
                        objSAttMagicCircle[i] = Instantiate(pfSAttMagicCircle);
                        objSAttMagicCircle[i].transform.position = _uUnit[thisIndex].GetObjPos();
                        objSAttMagicCircle[i].transform.LookAt(_uUnit[_uUnit[thisIndex].GetTargetIndex()].GetObjPos());

                        // Scale 2.0 and a 2.6 second lifetime make this circle larger and
                        // longer-lived than type 53's circles (0.5 and 2 seconds).
                        objSAttMagicCircle[i].GetComponent<ScParticleScaler>().fParticleScale = 2.0f;       //렐루틴.
                        StartCoroutine(objSAttMagicCircle[i].GetComponent<ScParticleScaler>().ReScale());   //렐루틴.

                        Destroy(objSAttMagicCircle[i], 2.6f);
                    }

                    // The hit centre is saved from the circle, which was placed at the boss's
                    // position when it was created.
                    _uUnit[thisIndex].SetSkillEffectPos(0, objSAttMagicCircle[0].transform.position);

                    _uUnit[thisIndex].SetAttackState(2);
                    _uUnit[thisIndex].SetAttFrameNum(0);
                    GameObject tmpObjEF1 = Instantiate(guUnitMain.GetPfSkillCastEffect(0), _uUnit[thisIndex].GetObjPos(), Quaternion.identity);
                    break;

                case 2:                                                                     // 딜레이.
                    _uUnit[thisIndex].SetAttFrameNum(_uUnit[thisIndex].GetAttFrameNum() + 1);

                    if (_uUnit[thisIndex].GetAttFrameNum() == 6)
                    {
                        _uUnit[thisIndex].GetUnitAni()[_uUnit[thisIndex].GetStrAttack()].speed = 0;
                    }

                    if (_uUnit[thisIndex].GetAttFrameNum() == 45)
                    {
                        _uUnit[thisIndex].GetUnitAni()[_uUnit[thisIndex].GetStrAttack()].speed = 1;
                    }

                    // Pauses at frame 6 and resumes at 45 like type 53, but waits until the count
                    // passes 80 before striking.
                    if (_uUnit[thisIndex].GetAttFrameNum() > 80)
                    {
                        _uUnit[thisIndex].SetAttackState(3);    //턴바꿈.
                    }
                    break;

                case 3:
                    // The strike effect is also given scale 2.0 to match the circle.
                    var objEff00 = Instantiate(_pfEff[55]);                      //스킬 이펙트.
                    objEff00.transform.position = _uUnit[thisIndex].GetSkillEffectPos(0);
					objEff00.GetComponent<ScParticleScaler>().fParticleScale = 2.0f;   //렐루틴.
                    StartCoroutine(objEff00.GetComponent<ScParticleScaler>().ReScale());                 //렐루틴.

                    // Doubles fHitRange for this single search, so this area is twice as wide as
                    // one area of type 51.
                    LongMultTarget(thisIndex, _uUnit[thisIndex].fHitRange * 2, _uUnit[thisIndex].GetSkillEffectPos(0));     //타격대상 서치.
                    for (i = 0; i < 30; i++)
                    {
                        if (i >= (_nAllFriendCount + _nAllEnemyCount)) continue;    // 대기.
                        if (_nSerchTargetIndex[i] == 999) continue;                 // 대기.
                        if (_uUnit[thisIndex].GetGroupNum() == _uUnit[_nSerchTargetIndex[i]].GetGroupNum()) continue;           // 아군이면 대기.

                        _uUnit[thisIndex].GetUnitState().MathOnceAttack(_uUnit[thisIndex], _uUnit[_nSerchTargetIndex[i]], 360); //OnceAttack (데미지).
                    }

                    _uUnit[thisIndex].SetAttackState(4);
                    _uUnit[thisIndex].SetAttFrameNum(0);
                    break;

                case 4:                                                         // 마무리 모션.
                    _uUnit[thisIndex].GetUnitAni().Play();
                    _uUnit[thisIndex].SetAttFrameNum(_uUnit[thisIndex].GetAttFrameNum() + 1);

                    if (_uUnit[thisIndex].GetAttFrameNum() > 20)
                    {
                        _uUnit[thisIndex].SetAttackState(5);
                    }
                    break;

                case 5:                                                         // 끝 & set default.
                    _uUnit[thisIndex].SetState(1);
                    _uUnit[thisIndex].SetAttackState(1);
                    _uUnit[thisIndex].SetIsMove(true);
                    break;
            }
        }
        else if (attType == 50)                     // 타입 0 사이클롭스.
        {
            // Type 50 is a charge: setup and delay, then a forward dash through states 10 and 11,
            // which repeatedly hits around the target.
            switch (_uUnit[thisIndex].GetAttackState())
            {
                case 1:
                    _uUnit[thisIndex].GetUnitState().ProcAniState(_uUnit[thisIndex], 20);                 // 애니메이션 등록.
                    _uUnit[thisIndex].GetObjUnit().transform.LookAt(_uUnit[_uUnit[thisIndex].GetTargetIndex()].GetObjPos());

                    GameObject objSAttBG;                                                       // 오브젝트 생성.
                    // A background line is created at the boss, turned toward the target and
                    // removed after two seconds.
                    objSAttBG = Instantiate(pfSAttBGLine);
                    objSAttBG.transform.position = _uUnit[thisIndex].GetObjPos();               // 스킬 1의 배경 오브젝트.
                    objSAttBG.transform.LookAt(_uUnit[_uUnit[thisIndex].GetTargetIndex()].GetObjPos());
                    objSAttBG.transform.Translate(Vector3.forward * 10);
                    Destroy(objSAttBG, 2f);

                    _uUnit[thisIndex].SetAttackState(2);
                    _uUnit[thisIndex].SetAttFrameNum(0);
                    GameObject tmpObjEF2 = Instantiate(guUnitMain.GetPfSkillCastEffect(0), _uUnit[thisIndex].GetObjPos(), Quaternion.identity);
                    break;

                case 2:                                                                     // 딜레이.
                    _uUnit[thisIndex].SetAttFrameNum(_uUnit[thisIndex].GetAttFrameNum() + 1);

                    if (_uUnit[thisIndex].GetAttFrameNum() == 6)
                    {
                        _uUnit[thisIndex].GetUnitAni()[_uUnit[thisIndex].GetStrAttack()].speed = 0;
                    }

                    if (_uUnit[thisIndex].GetAttFrameNum() == 45)
                    {
                        _uUnit[thisIndex].GetUnitAni()[_uUnit[thisIndex].GetStrAttack()].speed = 1;
                    }

                    if (_uUnit[thisIndex].GetAttFrameNum() > 60)
                    {
                        _uUnit[thisIndex].SetAttackState(3);    //턴바꿈.
                    }
                    break;

                case 3:
                    // Stops the frozen delay animation, asks ProcAniState for state 1, then jumps
                    // to attack state 10 instead of 4.
                    _uUnit[thisIndex].GetUnitAni().Stop();
                    _uUnit[thisIndex].GetUnitState().ProcAniState(_uUnit[thisIndex], 1);  // 공격으로 돌아가라는 명령.
                    _uUnit[thisIndex].SetAttackState(10);
                    _uUnit[thisIndex].SetAttFrameNum(0);
                    break;

                case 10:
                    // Moves forward in local space at four times the move speed, scaled by
                    // fBattleDeltaTime.
                    _uUnit[thisIndex].GetObjUnit().transform.Translate(Vector3.forward * (fBattleDeltaTime * _uUnit[thisIndex].GetMoveSpeed() * 4)); //전진이동.

                    // Hits only when the counter is a multiple of 3. The counter runs 0 to 15, so
                    // the hit runs at 0, 3, 6, 9, 12 and 15, which is six times per charge.
                    if ((_uUnit[thisIndex].GetAttFrameNum() % 3) == 0)                                                              // 타격.
                    {
                        // The search is centred on the target's current position, not on the
                        // charging boss.
                        LongMultTarget(thisIndex, _uUnit[thisIndex].fHitRange, _uUnit[_uUnit[thisIndex].GetTargetIndex()].GetObjPos());     //타격대상 서치.

                        for (i = 0; i < 30; i++)
                        {
                            if (i >= (_nAllFriendCount + _nAllEnemyCount)) continue;    // 대기.
                            if (_nSerchTargetIndex[i] == 999) continue;                 // 대기.
                            if (_uUnit[thisIndex].GetGroupNum() == _uUnit[_nSerchTargetIndex[i]].GetGroupNum()) continue;           // 아군이면 대기.

                            // Uses the unit's own attack angle here instead of the 360 passed by
                            // the other boss hits.
                            _uUnit[thisIndex].GetUnitState().MathOnceAttack(_uUnit[thisIndex], _uUnit[_nSerchTargetIndex[i]], _uUnit[thisIndex].GetAttackAngle()); //OnceAttack (데미지).
                        }
                    }

                    _uUnit[thisIndex].SetAttFrameNum(_uUnit[thisIndex].GetAttFrameNum() + 1);
                    // The counter passes 15 on the 16th call, which ends the charge.
                    if (_uUnit[thisIndex].GetAttFrameNum() > 15)     // 모션 시간.
                    {
                        _uUnit[thisIndex].SetAttackState(11);
                    }
                    break;

                case 11:
                    // Same reset as state 5 of the other types, reached here from state 11.
                    _uUnit[thisIndex].SetState(1);
                    _uUnit[thisIndex].SetAttackState(1);
                    _uUnit[thisIndex].SetIsMove(true);
                    break;
            }
        }
    }

    /// <summary>
    /// Runs one AI tick for the unit at nowIndex by switching on its state. Branches that return
    /// early skip the SetProcAICntPlus call at the end, and so does an unlisted state; only
    /// branches that break or fall out of the switch reach it.
    /// </summary>
    public void ProcAI(int nowIndex)
    {
        switch (_uUnit[nowIndex].GetState())
        {
            case 1:                        // 상태 1.
                {
                    // On the battle field every unit flies straight instead of jumping along a
                    // path, and the tick ends here.
                    if (_isBattleField)                      // 배틀 필드로 진입.
                    {
                        Vector3 vCheckTargetPos;
                        int nResult;

                        // Indices below _nAllFriendCount are friends and fly to their own target;
                        // all other units head for the unit at _nSupporterStartNum.
                        if (nowIndex < _nAllFriendCount)
                        {
                            vCheckTargetPos = _uUnit[_uUnit[nowIndex].GetTargetIndex()].GetObjUnit().transform.position;        // 아군이면 적 위치.
                        }
                        else
                        {
                            vCheckTargetPos = _uUnit[_nSupporterStartNum].GetObjPos();                                          // 적이면 아군 주력 유닛 위치.
                        }

                        nResult = objJumpGo.ProcFlyMove(_uUnit[nowIndex], _uUnit[nowIndex].GetObjUnit().transform, vCheckTargetPos);
                        return;
                    }
                    else  //스킬 몬스터 테스트를 위한 else.
                    {
                        // Off the battle field, an enemy that can see and has strayed more than
                        // 13.6 from its origin is sent back. The IsGetBack flag keeps this from
                        // firing again while it is already returning.
                        if (nowIndex >= _nAllFriendCount && _uUnit[nowIndex].GetIsSight() == true && Vector3.Distance(_uUnit[nowIndex].GetObjPos(), _uUnit[nowIndex].GetOriginPos()) > 13.6f && !_uUnit[nowIndex].GetIsGetBack())
                        {
                            // Switches to command move (state 8). Setting isCmdFindPathRun to 0
                            // forces a path search on the first state 8 tick, and speed is set to
                            // 7.2.
                            _uUnit[nowIndex].isCmdMove = true;
                            _uUnit[nowIndex].SetState(8);
                            _uUnit[nowIndex].isCmdFindPathRun = 0;
                            _uUnit[nowIndex].SetIsGetBack(true);
                            // State 8 halves this speed when the return ends, so 7.2 becomes 3.6.
                            _uUnit[nowIndex].SetMoveSpeed(7.2f);
                        }
                    }

                    // This still runs after the return above has set state 8, so the unit also
                    // moves this tick.
                    if (_uUnit[nowIndex].GetIsFly())        // 이동 방식 체크.
                    {
                        Vector3 vCheckTargetPos;
                        int nResult;

                        vCheckTargetPos = _uUnit[_uUnit[nowIndex].GetTargetIndex()].GetObjUnit().transform.position;           // 플라이 이동.
                        nResult = objJumpGo.ProcFlyMove(_uUnit[nowIndex], _uUnit[nowIndex].GetObjUnit().transform, vCheckTargetPos);
                        return;
                    }
                    else                                    // 점프 이동.
                    {
                        int nResult;
                        // ProcJumpMove's result picks what happens next: 1 or 2 start a path
                        // search, 99 counts a failure, and other values do nothing more here.
                        nResult = objJumpGo.ProcJumpMove(_uUnit[nowIndex], _uUnit[nowIndex].GetObjUnit().transform, nowIndex);

                        // Once any search has been counted in the shared mission counter, this
                        // result is forced to 0, so only one search is started until that counter
                        // drops back to 0.
                        if (ScMissionMain.guMissionMain.GetcntJumpFindUse() > 0) nResult = 0;           // 길찾기 사용 횟수 체크.

					// This runs after the counter check and can override it. If the target has
					// moved more than 6 since the last flag 1 search, a new search is forced.
					// Example: a target found at x 0 that is now at x 7 gives a distance of 7 > 6,
					// so nResult becomes 1.
					if (Vector3.Distance(_uUnit[nowIndex].v3FindFirstTargetPos, _uUnit[_uUnit[nowIndex].GetTargetIndex()].GetObjPos()) > 6)           // 적이 이동한거리(6 이상이면 다시 길찾기)
					{
						nResult = 1;                                                                            // 플레이어블이여도 다시 길찻기 실행.
					}

					// A result of 99 puts the unit in state 0 and adds one to its fail count. The
					// sixth consecutive failure gives a count of 6 > 5, which turns the result
					// into a forced search.
					if (nResult == 99)
					{
						_uUnit[nowIndex].SetState(0);
						_uUnit[nowIndex].SetNextFailCnt(_uUnit[nowIndex].GetNextFailCnt() + 1);	// 실패횟수 추가. 
						if (_uUnit[nowIndex].GetNextFailCnt() > 5)
						{
							nResult = 1;
						}
					}

                        // World positions are converted to the current wave's grid and rounded to
                        // the nearest cell before the path query.
                        if (nResult == 1)             // (flag 1) 길찾기 실행. 
                        {
                            Vector2 _vGridStart;
                            Vector2 _vGridEnd;

                            _vGridStart = objJumpGo.MathV3ToGrid(_uUnit[nowIndex].GetObjPos(), _nNowWaveNum);
                            _vGridEnd = objJumpGo.MathV3ToGrid(_uUnit[_uUnit[nowIndex].GetTargetIndex()].GetObjPos(), _nNowWaveNum);

                            _vGridStart.x = Mathf.Round(_vGridStart.x);
                            _vGridStart.y = Mathf.Round(_vGridStart.y);
                            _vGridEnd.x = Mathf.Round(_vGridEnd.x);
                            _vGridEnd.y = Mathf.Round(_vGridEnd.y);

                            // If SetStartEnd returns 0 the search is dropped. The break leaves the
                            // switch, so v3FindFirstTargetPos and the fail count are left
                            // unchanged.
                            if (objJumpGo.SetStartEnd((int)_vGridStart.x, (int)_vGridStart.y, (int)_vGridEnd.x, (int)_vGridEnd.y) == 0) break; // 이동할 수 없는 지역이면 취소.
							// Records where the target stood when this search began; the distance
							// check above compares against it on later ticks.
							_uUnit[nowIndex].v3FindFirstTargetPos = _uUnit[_uUnit[nowIndex].GetTargetIndex()].GetObjPos();
                            objJumpGo.arrObjNum = nowIndex;
                            objJumpGo.Search_JumpPoint(nowIndex);

                            // A started search clears the fail count and adds to the shared search
                            // counter.
                            _uUnit[nowIndex].SetNextFailCnt(0);
                            ScMissionMain.guMissionMain.SetcntJumpFindUsePlus(1);
                            break;
                        }
                        else if (nResult == 2)             // (flag 2) 길찾기 실행, 마스터 경로 올리는거 실행안함. 
                        {
                            // Same search as flag 1, except that v3FindFirstTargetPos is not
                            // updated.
                            Vector2 _vGridStart;
                            Vector2 _vGridEnd;

                            _vGridStart = objJumpGo.MathV3ToGrid(_uUnit[nowIndex].GetObjPos(), _nNowWaveNum);
                            _vGridEnd = objJumpGo.MathV3ToGrid(_uUnit[_uUnit[nowIndex].GetTargetIndex()].GetObjPos(), _nNowWaveNum);

                            _vGridStart.x = Mathf.Round(_vGridStart.x);
                            _vGridStart.y = Mathf.Round(_vGridStart.y);
                            _vGridEnd.x = Mathf.Round(_vGridEnd.x);
                            _vGridEnd.y = Mathf.Round(_vGridEnd.y);

                            if (objJumpGo.SetStartEnd((int)_vGridStart.x, (int)_vGridStart.y, (int)_vGridEnd.x, (int)_vGridEnd.y) == 0) break; // 이동할 수 없는 지역이면 취소.
                            objJumpGo.arrObjNum = nowIndex;
                            objJumpGo.Search_JumpPoint(nowIndex);

                            _uUnit[nowIndex].SetNextFailCnt(0);
                            ScMissionMain.guMissionMain.SetcntJumpFindUsePlus(1);
                            break;
                        }
                    }
                    break;
                }

            case 2:                         // 상태 2.
                // States 2, 5 and 20 are handed to the attack, unit skill and boss skill handlers,
                // and the boss skill also receives the unit's chosen special attack.
                ProcAttack(nowIndex);                            // 공격 함수.
                break;

            case 5:                          // 상태 5.
                ScSkill.guSkill.ProcUnitSkill(_uUnit[nowIndex], nowIndex);
                break;

            case 20:                      // 상태 20.
                ScSkill.guSkill.ProcBossSkill(_uUnit[nowIndex], nowIndex, _uUnit[nowIndex].GetUseBSAttack());
                break;

            // Command move takes the unit to vCmdMovePos, or to its origin while it is returning
            // after straying.
            case 8:                      // 커맨드 무브.
            {
                int nResult;

                // On the battle field, a unit flagged off screen is redirected to the field
                // centre.
                if (_isBattleField == true && _uUnit[nowIndex].GetIsOutOfScreen() == true)                  // 배틀 필드에서 벗어났는지 체크.
                {
                    _uUnit[nowIndex].vCmdMovePos = _vBattleFieldCenterPos;                                 // 타겟 지점은 배틀 필드 중심으로.

                    // The supporter leader clears the flag once it is within 0.5 of the centre;
                    // other units clear it as soon as CheckUnitOutOfScreen reports them back on
                    // screen.
                    if (_uUnit[nowIndex].GetIsSupporterLeader())                                            // 배틀 필드에 커맨드 무브 중인 주력 유닛?
                    {
                        if (Vector3.Distance(_uUnit[nowIndex].GetObjPos(), _uUnit[nowIndex].vCmdMovePos) < 0.5f)
                        {
                            _uUnit[nowIndex].SetIsOutOfScreen(false);
                        }
                    }
                    else                                                                                    // 배틀 필드에 커맨드 무브 중인 일반 유닛?
                    {
                        if (CheckUnitOutOfScreen(nowIndex)) {}
                        else
                        {
                            _uUnit[nowIndex].SetIsOutOfScreen(false);
                        }
                    }

                    // While still off screen the unit flies toward the centre and the tick ends.
                    // Once back on screen it gets state 0, and the rest of this branch still runs
                    // this tick.
                    if (_uUnit[nowIndex].GetIsOutOfScreen() == true)
                    {
                        nResult = objJumpGo.ProcFlyMove(_uUnit[nowIndex], _uUnit[nowIndex].GetObjUnit().transform, _uUnit[nowIndex].vCmdMovePos);
                        return;
                    }
                    else
                    {
                        _uUnit[nowIndex].SetState(0);
                    }
                }

                if (_uUnit[nowIndex].GetIsFly())        // 이동 방식 체크.
                {
                    nResult = objJumpGo.ProcFlyMove(_uUnit[nowIndex], _uUnit[nowIndex].GetObjUnit().transform, _uUnit[nowIndex].vCmdMovePos);
                }
                else                                    // 점프 이동.
                {
                    nResult = objJumpGo.ProcJumpMove(_uUnit[nowIndex], _uUnit[nowIndex].GetObjUnit().transform, nowIndex);
                }

                // The shared search counter blocks new searches, but the first-entry check below
                // comes after it and still forces one.
                if (ScMissionMain.guMissionMain.GetcntJumpFindUse() > 0) nResult = 0;           // 길찾기 사용 횟수 체크.
                // isCmdFindPathRun is 0 only on the first tick of a command move, so the first
                // tick always searches.
                if (_uUnit[nowIndex].isCmdFindPathRun == 0) nResult = 1;                        // 첨 들어오면 찾기.

                if (nResult == 1)           // (flag 1) 길찾기 실행. 
                {
                    Vector2 _vGridStart;
                    Vector2 _vGridEnd;

                    _vGridStart = objJumpGo.MathV3ToGrid(_uUnit[nowIndex].GetObjPos(), _nNowWaveNum);

                    // While the unit is returning, the path ends at its origin instead of the
                    // command point.
                    if (_uUnit[nowIndex].GetIsGetBack())
                    {
                        _vGridEnd = objJumpGo.MathV3ToGrid(_uUnit[nowIndex].GetOriginPos(), _nNowWaveNum);
                    }
                    else
                    {
                        _vGridEnd = objJumpGo.MathV3ToGrid(_uUnit[nowIndex].vCmdMovePos, _nNowWaveNum);
                    }

                    _vGridStart.x = Mathf.Round(_vGridStart.x);
                    _vGridStart.y = Mathf.Round(_vGridStart.y);
                    _vGridEnd.x = Mathf.Round(_vGridEnd.x);
                    _vGridEnd.y = Mathf.Round(_vGridEnd.y);

                    // Unlike state 1, a 0 from SetStartEnd does not cancel here; the search flag
                    // is set and the search is started anyway.
                    objJumpGo.SetStartEnd((int)_vGridStart.x, (int)_vGridStart.y, (int)_vGridEnd.x, (int)_vGridEnd.y);

                    objJumpGo.arrObjNum = nowIndex;
                    _uUnit[nowIndex].isCmdFindPathRun = 1;
                    objJumpGo.Search_JumpPoint(nowIndex);

                    _uUnit[nowIndex].SetNextFailCnt(0);
                    ScMissionMain.guMissionMain.SetcntJumpFindUsePlus(1);
                }

                // A result of 2 or 99 ends the command move. A stuck or finished unit therefore
                // goes back to state 1.
                if (nResult == 2 || nResult == 99)          // (flag 2) 길찾기 실패, 마스터 경로 도착지점 올림.
                {
                    // While buff slot 20 is active, the unit is instead given a new command move
                    // to a random nearby point. The int Random.Range returns -6 to 5 on each axis,
                    // with y set to 0.
                    if (_uUnit[nowIndex].GetArrBuffTime()[20] > 0)          // 혼동 체크.
                    {
                        SetCMDMove(_uUnit[nowIndex], new Vector3(_uUnit[nowIndex].GetObjPos().x + UnityEngine.Random.Range(-6, 6), 0, _uUnit[nowIndex].GetObjPos().z + UnityEngine.Random.Range(-6, 6)));
                        break;
                    }

                    // Hides the move-direction marker, if the unit has one, before leaving command
                    // move.
                    if (_uUnit[nowIndex].objMoveDir != null)
                    {
                        _uUnit[nowIndex].objMoveDir.SetActive(false);
                    }

                    _uUnit[nowIndex].isCmdMove = false;
                    _uUnit[nowIndex].SetState(1);

                    // Ending a return clears the flag and halves the speed, undoing the 7.2 set
                    // when the return began.
                    if (_uUnit[nowIndex].GetIsGetBack())
                    {
                        _uUnit[nowIndex].SetIsGetBack(false);
                        _uUnit[nowIndex].SetMoveSpeed(_uUnit[nowIndex].GetMoveSpeed() * 0.5f);
                    }
                }
                break;
            }

            case 9:                        // 상태 9.

                // Moves the unit forward along its local z by move speed scaled by
                // fBattleDeltaTime.
                _uUnit[nowIndex].GetObjUnit().transform.Translate(Vector3.forward * (fBattleDeltaTime * _uUnit[nowIndex].GetMoveSpeed())); //z우선 발사.
                // Stops when the unit is more than 12 past wave position 1 on x, or when it moved
                // less than 0.07 on x since the last tick. Example: an old x of 10.00 and a new x
                // of 10.05 give 0.05 < 0.07, so the unit returns to state 1 and its grid list is
                // cleared.
                if (_uUnit[nowIndex].GetObjPos().x > ScMap.guMap.GetWavePos()[1].x + 12 || Mathf.Abs(_uUnit[nowIndex].GetOldPos().x - _uUnit[nowIndex].GetObjPos().x) < 0.07f)                    // 발사시 몇 미터 이후 자동 바 꿈.
                {
                    _uUnit[nowIndex].SetState(1);
                    objJumpGo.ClearGridList(nowIndex);
                }

                // OldPos is saved after the check, so each tick compares against the previous
                // tick's position.
                _uUnit[nowIndex].SetOldPos(_uUnit[nowIndex].GetObjPos());
                break;
        }

        // Only ticks that reach the end of the switch are counted here.
        _uUnit[nowIndex].SetProcAICntPlus();
    }                                          // 유닛들의 인공 지능.

    /// <summary>
    /// Puts every unit from index _nAllFriendCount + 1 up to _nAllUnitCount - 1 into state 3. Units
    /// already in state 3 are left as they are.
    /// </summary>
    public void ProcBossDead()									// 게임 오버 핸들링.
    {
        // The loop starts one index past _nAllFriendCount, so the unit at _nAllFriendCount is not
        // changed.
        int i = _nAllFriendCount + 1;
        while (i < _nAllUnitCount)
        {
            // Both branches advance i, so the loop always finishes after one pass.
            if (_uUnit[i].GetState() != 3)
            {
                _uUnit[i].SetState(3);
                i++;
            }
            else
            {
                i++;
            }
        }

    }
}

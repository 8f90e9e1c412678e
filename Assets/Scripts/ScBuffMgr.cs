/*
 * Applies timed buffs to units and tears them down when they expire. AddBuff writes a buff's time
 * and power into the unit's per-index arrays, clears the paired buff slot and starts effects. It
 * then starts a BuffManager coroutine, which counts that time down each frame and undoes
 * everything once it reaches zero. Other code reaches the single instance through the static field
 * set in Awake.
 */
using UnityEngine;
using System.Collections;

public class ScBuffMgr : MonoBehaviour {
    public static ScBuffMgr gBuffMgr;

    void Awake() {
        gBuffMgr = this;
    }

    /// <summary>
    /// 버프 테이블에 지정되어있는 버프를 추가
    /// </summary>
    public void AddBuff( ScUnit unit, int nBuff, float fSkillPower, float fTime ) {

        int nEraseBuff = 0;

        // Bosses ignore stun and can't-attack entirely, so neither the state change nor the skill
        // lock below ever applies to them.
        if ( unit.GetIsBoss() ) {

            if ( nBuff == (int)EBUFF.EBUFF_STUN || nBuff == (int)EBUFF.EBUFF_CANTATTACK )
                return;
        }

        // A zero time means the buff is inactive, so this is the only path that starts a countdown
        // coroutine; an active buff is only refreshed below.
        if ( unit.GetArrBuffTime()[nBuff] == 0 ) {

            unit.SetArrBuffTime( nBuff, fTime );
            unit.SetArrBuffValue( nBuff, fSkillPower );

            // Buffs come in adjacent index pairs that exclude each other: buff 3 clears 4, and
            // buff 4 clears 3. Zeroing the partner's time lets its own coroutine exit and run its
            // teardown.
            if ( nBuff % 2 == 1 ) {

                nEraseBuff = nBuff + 1;
            } else {

                nEraseBuff = nBuff - 1;
            }
            unit.SetArrBuffValue( nEraseBuff, 0 );
            unit.SetArrBuffTime( nEraseBuff, 0 );
            unit.SetUnitStatus( nBuff, fSkillPower );

            switch ( nBuff ) {
                case (int)EBUFF.EBUFF_STUN:

                    // Random.Range with ints excludes the upper bound, so a stunned unit wanders
                    // to an offset of -6 to 5 on x and z.
                    ScUnitMain.guUnitMain.SetCMDMove( unit, new Vector3( unit.GetObjPos().x + Random.Range( -6, 6 ), 0, unit.GetObjPos().z + Random.Range( -6, 6 ) ) );
                    break;

                case (int)EBUFF.EBUFF_CANTATTACK:
                    unit.SetIsFindTarget( false );
                    unit.SetState( (int)EUnitState.ES_STOP );
                    break;
            }

            if ( nBuff == (int)EBUFF.EBUFF_STEALTH ||
                             nBuff == (int)EBUFF.EBUFF_CANTATTACK ||
                             nBuff == (int)EBUFF.EBUFF_STUN ) {

                ScUnitMain.guUnitMain.DisableActiveSkill( unit.GetUnitNum() );
            }

            if ( nBuff == (int)EBUFF.EBUFF_BERSERK ) {

                StartCoroutine( unit.GetObjUnit().GetComponent<ScEffectMgr>().HideUnitColorEff() );
            } else {

                unit.GetEffectMgr().SetUnitBuffEffect( unit.GetObjUnit(), ScUnitMain.guUnitMain.GetPfBuffEffect( nBuff ), nBuff.ToString(), "unit", 1f, Vector3.zero );
            }
            StartCoroutine( BuffManager( unit, nBuff, fTime ) );
        } else {

            // A stronger or equal buff resets the timer and power in place; the coroutine already
            // running keeps counting down the new time.
            if ( unit.GetArrBuffValue()[nBuff] <= fSkillPower ) {

                unit.SetArrBuffTime( nBuff, fTime );
                unit.SetArrBuffValue( nBuff, fSkillPower );
                unit.SetUnitStatus( nBuff, fSkillPower );
            }
        }
    }

    /// <summary>
    /// 버프 유지
    /// </summary>
    public IEnumerator BuffManager( ScUnit unit, int nBuff, float fTime ) {

        // Ticks at battle speed, scaled from the frame's delta time. A dead unit's time is forced
        // to zero and then goes negative, so the loop ends this frame.
        while ( unit.GetArrBuffTime()[nBuff] > 0f ) {

            if ( unit.GetIsDead() ) {

                unit.SetArrBuffTime( nBuff, 0 );
            }

            unit.SetArrBuffTime( nBuff, unit.GetArrBuffTime()[nBuff] - ScUnitMain.guUnitMain.fPassDeltaTime * ScUnitMain.guUnitMain.fBattleSpeed );

            yield return null;
        }

        unit.SetUnitStatus( nBuff, 0 );
        unit.SetArrBuffTime( nBuff, 0 );
        unit.SetArrBuffValue( nBuff, 0 );

        // The active skill comes back only when none of stun, can't-attack or stealth still has
        // time left.
        if ( !unit.GetIsActiveSkill() && unit.GetArrBuffTime()[(int)EBUFF.EBUFF_STUN] + unit.GetArrBuffTime()[(int)EBUFF.EBUFF_CANTATTACK] + unit.GetArrBuffTime()[(int)EBUFF.EBUFF_STEALTH] <= 0f ) {

            unit.SetIsActiveSkill( true );
        }

        if ( nBuff == (int)EBUFF.EBUFF_CANTATTACK ) {

            if ( unit.GetState() == (int)EUnitState.ES_WIN ) {

                unit.GetUnitState().ProcAniState( unit, (int)EUnitState.ES_MOVE );
            }

            unit.SetIsFindTarget( true );

            if ( unit.GetIsGetBack() ) {

                unit.SetState( (int)EUnitState.ES_MOVE );
                unit.SetIsGetBack( false );
            }
        }

        if ( nBuff == (int)EBUFF.EBUFF_BERSERK ) {

            unit.GetObjUnit().GetComponent<ScEffectMgr>().ResetUnitColorEff();
        } else {

            // Removes the effect object found under the unit by a path built from the buff index.
            Destroy( unit.GetObjUnit().transform.FindChild( "unit/effBuff_" + nBuff.ToString() ).gameObject );
        }
    }

    /// <summary>
    /// 유닛이 죽을때 버프 타임 초기화
    /// </summary>
    public void RemoveAllBuff( ScUnit unit ) {

        // Zeroing every time makes each running BuffManager exit on its next tick and do its own
        // teardown.
        for ( int i = 0; i < 40; i++ ) {

            unit.SetArrBuffTime( i, 0 );
        }
    }
}

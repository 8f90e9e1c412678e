/*
 * Handles a unit's death and the end-of-battle sequence for the battle controller. ProcUnitDead
 * frees the dying unit's grid cell and hides its UI and effects. It then re-runs leader passive
 * skills for surviving leaders, marks the unit dead and calls CheckResult. CheckResult recounts
 * living friendly and enemy units and, once one side is empty, sets the wave state to E_RESULT_02.
 * ProcResult is a state machine stepped through _nProcResultState: it clears the battle UI, waits
 * for camera effects and win animations, then starts the win or lose coroutine and the result
 * coroutine for the current battle type before returning to E_NON. Unit indexes below
 * _nAllFriendCount are friendly; indexes from there up to _nAllUnitCount are enemies.
 */
using UnityEngine;
using UnityEngine.UI;
using EpPathFinding.cs;



public partial class ScUnitMain : MonoBehaviour
{
    /// <summary>
    /// Only the first call for a unit does anything: the body is guarded by GetIsDead, and
    /// SetIsDead(true) is set near the end, so later calls fall through. Cleanup, leader passives,
    /// the dead flag, the death animation, CheckResult and boss handling run in that order.
    /// </summary>
    public void ProcUnitDead(int nIndex)
    {

        // The unit is still flagged alive for every step inside this block until SetIsDead below,
        // which matters for the leader checks.
        if (_uUnit[nIndex].GetIsDead() == false)
        {

            //넙게 점유를 해방 합니다.
            Vector2 v2NT = objJumpGo.MathV3ToGrid(_uUnit[nIndex].GetObjPos(),_nNowWaveNum);

            // World position is mapped to the grid of the current wave and rounded to the nearest
            // cell, e.g. (3.6, 2.4) becomes cell (4, 2).
            int nGridX = (int)Mathf.Round(v2NT.x);
            int nGridZ = (int)Mathf.Round(v2NT.y);              
            

            // Writes eStatic into the cell under the unit; only this one rounded cell is reset.
            objJumpGo.SetNeviMesh(nGridX, nGridZ, FINDING_CODE.eGridType.eStatic);

            // The leader marker is optional and null-checked, while the HP bar and selection
            // marker are used without a check.
            if (_uUnit[nIndex].GetObjLeaderUI() != null)
            {
                _uUnit[nIndex].GetObjLeaderUI().SetActive(false);
            }
            _uUnit[nIndex].GetObjHpUI().SetActive(false);
            _uUnit[nIndex].GetUnitSelect().SetActive(false);

            // The coroutine is started on this controller rather than on the unit, so it runs
            // under ScUnitMain's lifetime.
            StartCoroutine(_uUnit[nIndex].GetObjUnit().GetComponent<ScEffectMgr>().DeadUnitColorEff());

            //스킬 이펙트 모두 비활성화
            foreach (GameObject obj in _uUnit[nIndex].GetSkillEffect())
            {
                // Null slots in the skill effect array are skipped rather than throwing.
                if (obj == null) { continue; }
                obj.SetActive(false);
            }

            if (_uUnit[nIndex].GetIsFly())
            {
                // Flying units are moved with a -1.0f direction by the same coroutine that
                // ProcResult uses for winners.
                StartCoroutine(ProcUpDownFlyUnit(nIndex, -1.0f));
            }

            if (_uUnit[nIndex].GetIsBoss())
            {
                // Boss notice objects are destroyed, not hidden, so they cannot be re-shown after
                // this.
                if (_uUnit[nIndex].GetBSANotice() != null)
                {
                    for(int i=0; i<_uUnit[nIndex].GetBSANotice().Length; i ++)
                    {
                        Destroy(_uUnit[nIndex].GetBSANotice()[i]);
                    }
                }
            }
            //스킬 초기화
            ScSkill.guSkill.ResetUnitSkill();
            // ActiveDeadSkill runs after ResetUnitSkill, while the unit is still not flagged dead.
            if (_uUnit[nIndex].GetUnitId() == 29011)
            {//자폭 유닛 사망 스킬
                ScSkill.guSkill.ActiveDeadSkill(_uUnit[nIndex], nIndex, 1);
                _uUnit[nIndex].GetAudioBomb().Play();
                _uUnit[nIndex].GetObjBombEffect().SetActive(false);
            }

            // Only friendly units carry a move-direction marker and selection state, so enemies
            // skip this.
            if (nIndex < _nAllFriendCount)
            {
                _uUnit[nIndex].isSelect = false;
                _uUnit[nIndex].objMoveDir.SetActive(false);
                _uUnit[nIndex].SetUnitSelect(false);
            }
            //---------UI는 내편만 적용합니다.----------
            if (_uUnit[nIndex].GetUnitOrder()[_nTacticsNum] < (int)E_UNITNUMBER.E_MAX &&
                 nIndex < _nAllFriendCount &&
                _uUnit[nIndex].GetTeamNumber() < 2)
            {
                // The slot is the unit's order under the current tactics; the E_MAX bound keeps it
                // inside the button arrays. For example, order 2 disables skill button 2 and hero
                // button 2.
                _btnUnitSkill[_uUnit[nIndex].GetUnitOrder()[_nTacticsNum]].interactable = false;

                //도우미 앞에 쿨타임 화살표 유닛은 사라지지않도록
                if (_uUnit[nIndex].GetActionSkillID() != 9999)
                {
                    // A fill of 1 shows the full cooldown overlay on the dead unit's slot; it is
                    // skipped when the action skill ID is 9999.
                    _imgUnitSkillCoolTime[_uUnit[nIndex].GetUnitOrder()[_nTacticsNum]].fillAmount = 1;
                    _imgUnitSkillCoolTime[_uUnit[nIndex].GetUnitOrder()[_nTacticsNum]].gameObject.SetActive(true);
                }

                _btnHeroSelect[_uUnit[nIndex].GetUnitOrder()[_nTacticsNum]].interactable = false;
                //선택중이라면 다시 풀어주고 지워주어야 합니다.
                if (_nSelectHero == _uUnit[nIndex].GetUnitOrder()[_nTacticsNum])
                {
                    // If the dead unit's slot was selected, the selection is cleared; -1 means no
                    // hero is selected and the move-selection state drops back to 0.
                    _SelectHeroEff[_nSelectHero].SetActive(false);
                    _nStateHeroMoveSel = 0;
                    _nSelectHero = -1;
                }

            }

            //237328 - 리더의 패시브힐이 사망한 유닛으로 인해 발동후 유닛 자동 생성시 발동하지 않습니다. 
            //      - 패시브 힐이 사망한 닷을 찍지 못하도록 수정, 리더 닷 채크는 진행
            //내편의 리더닷을 채크합니다.(힐 증가, 공격력/마법력 증가)
            if (nIndex < _nAllFriendCount)
            {
                // _nLeaderUnit[_nTacticsNum, i] holds the unit index leading slot i, or -1. A
                // leader counts only if its order under the current tactics is still i, it is
                // alive and its passive ID is not 9999. When a friend dies, this row reacts to
                // types 1009/1011 and row 3 reacts to 1008/1010.
                for (int i = 0; i < (int)E_UNITNUMBER.E_MAX; i++)
                {
                    nTemp = _nLeaderUnit[_nTacticsNum, i];
                    if (nTemp == -1) { continue; }
                    if (_uUnit[nTemp].GetUnitOrder()[_nTacticsNum] != i) { continue; }
                    if (_uUnit[nTemp].GetIsDead() == true) { continue; }

                    if (_uUnit[nTemp].GetPassiveSkillID() == 9999)
                    {
                        continue;
                    }

                    // strT[2] is read as a percentage of max HP, e.g. MaxHp 2000 and "5" heal 2000
                    // * 5 * 0.01 = 100; a non-numeric value makes float.Parse throw.
                    string[] strT = ScSkill.guSkill.GetSkillValue(ScGData.gData.strUSkillData[0, ScGData.gData.GetSkillIArrNum(_uUnit[nTemp].GetPassiveSkillID())], 0);
                    switch (ScGData.gData.nUSkillType[ScGData.gData.GetSkillIArrNum(_uUnit[nTemp].GetPassiveSkillID())])
                    {
                        case 1009:  //힐증가
                            // The dying unit still passes the IsDead check above, so this compare
                            // keeps it from healing itself; continue here moves to the next slot
                            // of the for loop.
                            if (nTemp == nIndex ) { continue; }
                            _uUnit[nTemp].GetUnitState().ProcHealEffect(_uUnit[nTemp], _uUnit[nTemp].GetMaxHp() * float.Parse(strT[2]) * 0.01f);
                            break;
                        case 1011:  //물리/마법증가
                            if (nTemp == nIndex) { continue; }
                            ScSkill.guSkill.AddPassiveStatus(nTemp, 1, ScGData.gData.strUSkillData[0, ScGData.gData.GetSkillIArrNum(_uUnit[nTemp].GetPassiveSkillID())]);
                            break;
                    }
                }

                // Row 3 is indexed by i - E_MAX, and its order is checked in column 0 rather than
                // under _nTacticsNum.
                for (int i = (int)E_UNITNUMBER.E_MAX; i < (int)E_UNITNUMBER.E_MAX * 2; i++)
                {
                    nTemp = _nLeaderUnit[3, i - (int)E_UNITNUMBER.E_MAX];
                    if (nTemp == -1) { continue; }
                    if (_uUnit[nTemp].GetUnitOrder()[0] != i - (int)E_UNITNUMBER.E_MAX) { continue; }
                    if (_uUnit[nTemp].GetIsDead() == true) { continue; }

                    if (_uUnit[nTemp].GetPassiveSkillID() == 9999)
                    {
                        continue;
                    }

                    string[] strT = ScSkill.guSkill.GetSkillValue(ScGData.gData.strUSkillData[0, ScGData.gData.GetSkillIArrNum(_uUnit[nTemp].GetPassiveSkillID())], 0);

                    switch (ScGData.gData.nUSkillType[ScGData.gData.GetSkillIArrNum(_uUnit[nTemp].GetPassiveSkillID())])
                    {
                        case 1008:  //힐증가
                            _uUnit[nTemp].GetUnitState().ProcHealEffect(_uUnit[nTemp], _uUnit[nTemp].GetMaxHp() * float.Parse(strT[2]) * 0.01f);
                            break;
                        case 1010:  //물리/마법증가
                            ScSkill.guSkill.AddPassiveStatus(nTemp, 1, ScGData.gData.strUSkillData[0, ScGData.gData.GetSkillIArrNum(_uUnit[nTemp].GetPassiveSkillID())]);
                            break;
                    }

                }
            }
            else
            {
                // When an enemy dies, the same two tables are read with the skill types swapped:
                // 1008/1010 for the current tactics row and 1009/1011 for row 3.
                for (int i = 0; i < (int)E_UNITNUMBER.E_MAX; i++)
                {
                    nTemp = _nLeaderUnit[_nTacticsNum, i];
                    if (nTemp == -1) { continue; }
                    if (_uUnit[nTemp].GetUnitOrder()[_nTacticsNum] != i) { continue; }
                    if (_uUnit[nTemp].GetIsDead() == true) { continue; }

                    if (_uUnit[nTemp].GetPassiveSkillID() == 9999)
                    {
                        continue;
                    }

                    string[] strT = ScSkill.guSkill.GetSkillValue(ScGData.gData.strUSkillData[0, ScGData.gData.GetSkillIArrNum(_uUnit[nTemp].GetPassiveSkillID())], 0);
                    switch (ScGData.gData.nUSkillType[ScGData.gData.GetSkillIArrNum(_uUnit[nTemp].GetPassiveSkillID())])
                    {
                        case 1008:  //힐증가
                            _uUnit[nTemp].GetUnitState().ProcHealEffect(_uUnit[nTemp], _uUnit[nTemp].GetMaxHp() * float.Parse(strT[2]) * 0.01f);
                            break;
                        case 1010:  //물리/마법증가
                            ScSkill.guSkill.AddPassiveStatus(nTemp, 1, ScGData.gData.strUSkillData[0, ScGData.gData.GetSkillIArrNum(_uUnit[nTemp].GetPassiveSkillID())]);
                            break;
                    }
                }

                for (int i = (int)E_UNITNUMBER.E_MAX; i < (int)E_UNITNUMBER.E_MAX * 2; i++)
                {
                    nTemp = _nLeaderUnit[3, i - (int)E_UNITNUMBER.E_MAX];
                    if (nTemp == -1) { continue; }
                    if (_uUnit[nTemp].GetUnitOrder()[0] != i - (int)E_UNITNUMBER.E_MAX) { continue; }
                    if (_uUnit[nTemp].GetIsDead() == true) { continue; }

                    if (_uUnit[nTemp].GetPassiveSkillID() == 9999)
                    {
                        continue;
                    }

                    string[] strT = ScSkill.guSkill.GetSkillValue(ScGData.gData.strUSkillData[0, ScGData.gData.GetSkillIArrNum(_uUnit[nTemp].GetPassiveSkillID())], 0);

                    switch (ScGData.gData.nUSkillType[ScGData.gData.GetSkillIArrNum(_uUnit[nTemp].GetPassiveSkillID())])
                    {
                        case 1009:  //힐증가
                            // As with the friendly branch, this stops the dying unit from
                            // triggering its own passive.
                            if (nTemp == nIndex) { continue; }
                            _uUnit[nTemp].GetUnitState().ProcHealEffect(_uUnit[nTemp], _uUnit[nTemp].GetMaxHp() * float.Parse(strT[2]) * 0.01f);
                            break;
                        case 1011:  //물리/마법증가
                            if (nTemp == nIndex) { continue; }
                            ScSkill.guSkill.AddPassiveStatus(nTemp, 1, ScGData.gData.strUSkillData[0, ScGData.gData.GetSkillIArrNum(_uUnit[nTemp].GetPassiveSkillID())]);
                            break;
                    }

                }
            }

            // The flag is set after the leader passes and before CheckResult, so the counts below
            // already exclude this unit.
            _uUnit[nIndex].SetIsDead(true);
            _uUnit[nIndex].GetUnitState().ProcAniState(_uUnit[nIndex], (int)E_UNITSTATE.E_DEAD);
            _uUnit[nIndex].GetUnitState().ActionDead(_uUnit[nIndex]);

            // A result may be flagged here before the boss handling below runs.
            CheckResult();

            if (_uUnit[nIndex].GetIsBoss())
            {
                ProcBossDead();
            }

        }

    }
    /// <summary>
    /// Friends are counted over MathStartIndex..MathEndIndex plus the last _nTeamFriendNum[3]
    /// friendly slots for supporters, and enemies over _nAllFriendCount.._nAllUnitCount. The last
    /// living index on each side is kept for the camera and win steps.
    /// </summary>
    public void CheckResult()
    {
        _nFriendLiveCount = 0;
        _nEnemyLiveCount = 0;
        for (int i = MathStartIndex(); i < MathEndIndex(); i++)
        {//모든 유닛숫자 만큼
            if (_uUnit[i].GetIsDead() == false)
            {
                _nFriendLiveCount++;
                _nLastFriendIndex = i;
            }
        }
        //지원 유닛 숫자
        for (int i = _nAllFriendCount - _nTeamFriendNum[3]; i < _nAllFriendCount; i++)
        {
            if (_uUnit[i].GetIsDead() == false)
            {
                _nFriendLiveCount++;
                _nLastFriendIndex = i;
            }
            else
            {//지원캐릭터가 있었는데 지원으로 전투인 상황일 가능성이 잇음
                //(캐릭터가 모두 죽지 않아도 전투 종료)
				if( _isBattleField )
                {
                    // On a battle field, a dead supporter at _nSupporterStartNum zeroes the friend
                    // count gathered so far; supporters after it in the loop still add to it.
                    if(i == _nSupporterStartNum)
                    {
                        _nFriendLiveCount = 0;
                    }
                }
            }
        }
        for (int i = _nAllFriendCount; i < _nAllUnitCount; i++)
        {//모든 유닛숫자 만큼
            if (_uUnit[i].GetIsDead() == false)
            {
                _nEnemyLiveCount++;
                _nLastEnemyIndex = i;
            }
        }
        // When no enemy is alive, _nLastEnemyIndex may be stale or friendly, so it is pulled up to
        // the first enemy slot for the camera effects in ProcResult.
        if (_nLastEnemyIndex < _nAllFriendCount)
        {
            _nLastEnemyIndex = _nAllFriendCount;
        }
        //적군이 젖힌상황에서 다음 그룹이 남아있는지 채크합니다.
        if (_isBattleField == true)
        {
            // On a battle field with groups still to come, an empty enemy side is not a result,
            // e.g. group 1 of 3 start indexes returns here.
            if ((_nEnemyLiveCount == 0) && (_nNowBattleFieldUnitGroup != _nBattleFieldUnitGroupStartIndex.Length ) )
            {
                return;
            }
        }
        //적군이 젖힌상황을 채크합니다.
        if ((_nEnemyLiveCount == 0) || (_nFriendLiveCount == 0))
        {
            // _nKillNum takes the living enemy count, which is 0 whenever the enemy side is the
            // one wiped out.
            _nKillNum = _nEnemyLiveCount;
            _nProcWaveState = (int)E_PROC_WAVE_STATE.E_RESULT_02;
        }
    }
    /// <summary>
    /// Returns the first living unit in the MathStartIndex range, or 0 if none is alive; it shares
    /// the nTemp field with ProcUnitDead.
    /// </summary>
    public int SearchFirstUnit()
    {
        nTemp = 0;
        for (int i = MathStartIndex(); i < MathEndIndex(); i++)
        {//모든 유닛숫자 만큼
            if (_uUnit[i].GetIsDead() == false)
            {
                nTemp = i;
                break;
            }
        }
        return nTemp;
    }
    /// <summary>
    /// Each call advances at most one step, and some steps repeat until their wait ends; nothing
    /// runs while the game is paused at timeScale 0 or while the state is E_NON.
    /// </summary>
    public void ProcResult()
    {       
        //시간이 멈추어 있을때 연출 끝나도록
        if (Time.timeScale == 0.0f)
        {
            return;
        }


        if (_nProcResultState == (int)E_RESULT_STATE.E_NON)
        {
            return;
        }

        switch (_nProcResultState)
        {//결과 처리....
            // One-shot cleanup that hides the battle UI, removes every buff and puts living units
            // in idle, then moves to the next state.
            case (int)E_RESULT_STATE.E_RS_00:
                _isResult = true;
                _isGamePlay = false;

                //스킬 버튼 비활성화
                DisableUnitSkillBTN();
                //리더 표시 비활성화
                SetLeaderUIActive(false);
                //체력바 비활성화
                SetHpUIActive(false);

                //혹시 모를 대비해 이팩트 추가
                //슬로우 이펙트
                DeactiveAllEff();
                //보스 카운터전 이팩트
                DeactiveAllSkillEff();

                //코인위치 표시 이펙트
                HideAllEffObject();

                _BossUI.SetActive(false);
                //타이머 비활성화
                _Timer.SetActive(false);
                //아레나 보상 정보 창 비활성화
                _ArenaInfo.SetActive(false);
                //유닛 느려진 것 복구
                SetUnitAnimaitonSpeed(1);

                //모든 최상단 버튼 비활성화
                SetAllButtonActive(false);
                _BattleFieldUI.gameObject.SetActive(false);

                objRegCircle.SetActive(false);

                int nT = 0;
                for (nT = 0; nT < _nAllUnitCount; nT++)
                {
                    // Slots without a unit object are skipped, so buffs are only removed from
                    // units that exist.
                    if (guUnitMain.GetUnit()[nT].GetObjUnit() == null)
                    {
                        continue;
                    }
                    //모든 버프 비활성화
                    ScBuffMgr.gBuffMgr.RemoveAllBuff(_uUnit[nT]);

                    if (nT < _nAllFriendCount)
                    {//아군만 
                        if (_uUnit[nT].isSelect == true)
                        {
                            _uUnit[nT].objMoveDir.SetActive(false);
                        }
                        _uUnit[nT].GetUnitSelect().SetActive(false);
                    }
                    if (_uUnit[nT].GetIsDead() == false)
                    {
                        _uUnit[nT].GetUnitState().ProcAniState(_uUnit[nT], (int)E_UNITSTATE.E_IDLE);
                    }
                }
                _nProcResultState++;
                break;
            case (int)E_RESULT_STATE.E_RS_01:
                // Loss or time-over idles the surviving enemies and jumps straight to the lose
                // step, skipping the win animations and the wait.
                if ((_nFriendLiveCount == 0) || (_isTimeOver == true))
                {
                    for (int i = _nAllFriendCount; i < _nAllUnitCount; i++)
                    {//적군 모두
                        if (_uUnit[i].GetIsDead() == true)
                        {
                            continue;
                        }
                        _uUnit[i].GetUnitState().ProcAniState(_uUnit[i], (int)E_UNITSTATE.E_IDLE);
                    }
                    _nProcResultState = (int)E_RESULT_STATE.E_RS_05;
                }
                else
                {
                    if (_nEnemyLiveCount == 0)
                    {

                        // Each camera effect returns false while it is still running, so this
                        // state repeats until both finish; if neither side is wiped out and time
                        // has not run out, the state also stays.
                        if (ScCamera.guTouchCamera.ResultCameraEff1(_nLastEnemyIndex) == false) { return; }
                        if (ScCamera.guTouchCamera.ResultCameraEff2(_nLastEnemyIndex) == false) { return; }

                        // The win animation range is every friendly slot, 0 to _nAllFriendCount.
                        _nResultMin = 0;
                        _nResultMax = _nAllFriendCount;
                        _nUnitMax = _nAllFriendCount;
                        _nisResultWin = true;


                        _nProcResultState++;
                    }
                }

                break;
            case (int)E_RESULT_STATE.E_RS_02:
                // Game speed is restored in case it was slowed, and living friends are turned to
                // face 180 degrees.
                Time.timeScale = 1.0f;
                for (int i = _nResultMin; i < _nResultMax; i++)
                {
                    if (_uUnit[i].GetIsDead() == false)
                    {
                        if (_uUnit[i].GetIsFly() == true)
                        {
                            StartCoroutine(ProcUpDownFlyUnit(i, -1.0f));
                        }
                        _uUnit[i].GetObjUnit().transform.eulerAngles = new Vector3(0f, 180.0f, 0f);
                        _uUnit[i].GetUnitState().ProcAniState(_uUnit[i], (int)E_UNITSTATE.E_RES_WIN);
                        // Idle is queued with CompleteOthers, so it only starts once the win clip
                        // ends.
                        _uUnit[i].GetUnitAni().PlayQueued(_uUnit[i].GetStrIdle(), QueueMode.CompleteOthers);
                    }
                }
                _nProcResultState++;
                break;
            case (int)E_RESULT_STATE.E_RS_03:
                // Waits while the first living unit still plays its win clip; that single unit
                // stands in for all of them.
                if (_uUnit[SearchFirstUnit()].GetUnitAni().IsPlaying(_uUnit[SearchFirstUnit()].GetStrWin()) == true)
                {
                    break;
                }
                else
                {
                    if (_nisResultWin == true)
                    {
                        _nProcResultState = (int)E_RESULT_STATE.E_RS_04;
                    }
                    else
                    {
                        _nProcResultState = (int)E_RESULT_STATE.E_RS_05;
                    }
                }
                break;
            case (int)E_RESULT_STATE.E_RS_04:
                // Win path: _nisResultWin is only set true in the enemy-wiped branch, so this
                // state is reached only after a win.
                _isBattleResult = true;
                StartCoroutine(AniResultWin());

                if( ScUserData.gUserData.isRepeat == true )
                {
                    _objRepeat.transform.FindChild("img_Back").gameObject.SetActive(true);
                }
                if (ScGData.gData.nBattleType == 0)
                {
                    //최신 스테이지 갱신
                    if ((ScUserData.gUserData.nClickMapNum + 1) == (int)ENUM_SAVE_INFO.eMAX_STAGENUM)
                    {
                        // Clearing the last map disables the next-battle button. Clearing the
                        // newest unlocked map advances nStageNum instead.
                        _btnNextBattle.interactable = false;
                    }
                    else if (ScUserData.gUserData.nClickMapNum == ScUserData.gUserData.nStageNum)
                    {
                        ScUserData.gUserData.nStageNum++;

                        //클라이언트 세이브 데이터 채크
                        if( (ScUserData.gUserData.nStageNum % 144)%8 == 0 )
                        {
                            // E.g. nStageNum 16 gives 16 % 144 % 8 = 0 and is below 144, so the
                            // counter rises; 152 also gives 0 but fails the bound.
                            if( ScUserData.gUserData.nStageNum < 144 )
                            {
                                ScClientSaveData.gSaveData.nClientSaveData[2 , 7] += 1;
                            }
                        }
                    }
                    // Both coroutines are started in the same call and run alongside each other.
                    StartCoroutine(CheckScenario());
                    StartCoroutine(SetResultData());
                }
                else if (ScGData.gData.nBattleType == 1)
                {
                    StartCoroutine(SetArenaResultData());
                }
                else if (ScGData.gData.nBattleType == 5)
                {
                    StartCoroutine(SetLabyrinthResultData());
                }
                else if (ScGData.gData.nBattleType == 7)
                {
                    StartCoroutine(SetBattleFieldResultData());
                }
				else if(( ScGData.gData.nBattleType == 3 )||( ScGData.gData.nBattleType == 6 ))
				{
					StartCoroutine( SetNoResult() );
				}

                // Setting E_NON makes later calls return early, so the result coroutines start
                // only once. Battle types other than 0, 1, 3, 5, 6 and 7 start no result
                // coroutine.
                _nProcResultState = (int)E_RESULT_STATE.E_NON;
                break;
            case (int)E_RESULT_STATE.E_RS_05:
                _isBattleResult = false;
                StartCoroutine(AniResultLose());

                // On a loss, repeat mode is switched off and its panel hidden, while a win only
                // shows img_Back.
                if (ScUserData.gUserData.isRepeat == true)
                {
                    ScUserData.gUserData.isRepeat = false;
                    _objRepeat.SetActive(false);
                }

                if (ScGData.gData.nBattleType == 0)
                {
                    //최신 스테이지 갱신
                    if ((ScUserData.gUserData.nClickMapNum + 1) == (int)ENUM_SAVE_INFO.eMAX_STAGENUM || ScUserData.gUserData.nClickMapNum == ScUserData.gUserData.nStageNum)
                    {
                        // After a loss, next-battle is also disabled when the clicked map is the
                        // newest unlocked one, and nStageNum is not advanced.
                        _btnNextBattle.interactable = false;
                    }
                    StartCoroutine(SetResultData());
                }
                else if (ScGData.gData.nBattleType == 1)
                {
                    StartCoroutine(SetArenaResultData());
                }
                else if (ScGData.gData.nBattleType == 5)
                {
                    StartCoroutine(SetLabyrinthResultData());
                }
                else if (ScGData.gData.nBattleType == 7)
                {
                    StartCoroutine(SetBattleFieldResultData());
                }
                else if (( ScGData.gData.nBattleType == 3 )||( ScGData.gData.nBattleType == 6 ))
                {
                    StartCoroutine(SetNoResult());
                }

                _nProcResultState = (int)E_RESULT_STATE.E_NON;
                break;
        }
    }
}

using UnityEngine;
using EpPathFinding.cs;

// 매 프레임 전투 진행 (ScMissionMain.ProcAdventureArea 가 부름): 웨이브, 유닛, 카메라, 선택, 전장
public partial class ScUnitMain : MonoBehaviour
{
	// _nProcWaveState
	//   0 : 전술 배치 (시작 버튼을 기다림)
	//   2 : 전투 전 이야기,  3 : 보스 등장 이야기
	//   ProcWaveState.eBattle_Ready_Action : 시작 연출 (ScMissionMain.PlayReadyGo), 카메라가 전장으로
	//   100 : 전투 중
	//   E_PROC_WAVE_STATE.E_RESULT_02 : 한쪽이 전멸 → 결과 시작,  그 다음 : 결과 연출 (ProcResult)

	int _nBattleFieldSpawnNum;		// 전장: 다음 무리가 나올 곳
	float _fBattleFieldAlarmTime;	// 전장: 다음 무리 알림이 남은 시간

	//======================================================
	// 웨이브 진행
	//======================================================
	public void ProcWave()
	{
		fPassDeltaTime = Time.deltaTime;
		fBattleDeltaTime = Time.deltaTime;
		_fTimeDeltaTime = Time.deltaTime;

		switch(_nProcWaveState)
		{
		case 0:
			if(_isGameStart == false)
			{
				ProcTacticsChange();
				MathTeamChangeDirection();
				Sub_CharMoveAndRun(1f);
				break;
			}

			// ProcCamera sees this flag and flies the camera back, and the ready-action state
			// waits until ProcCamera clears it.
			_isReturnCamera = true;
			_isDoneReadyGo = false;

			StartScenario((int)ScScenarioKinds.eBeforeBattle);
			_nProcWaveState = 2;
			break;

		case 2:
			if(_isScenarioPlay)
				break;

			StartScenario((int)ScScenarioKinds.eEncountBoss);
			_nProcWaveState = 3;
			break;

		case 3:
			if(_isScenarioPlay)
				break;

			_nProcWaveState = (int)ProcWaveState.eBattle_Ready_Action;
			break;

		case (int)ProcWaveState.eBattle_Ready_Action:
			// PlayReadyGo is polled once per frame until it reports true.
			if(_isDoneReadyGo == false)
			{
				_isDoneReadyGo = ScMissionMain.guMissionMain.PlayReadyGo();
				break;
			}

			//카메라가 전장에 도착하면 시작
			if(_isReturnCamera)
				break;

			StartWave();
			break;

		case (int)E_PROC_WAVE_STATE.E_RESULT_02:
			// _nProcResultState is reset only when no result is running yet. The state then steps
			// past this case, so the reset happens once.
			if(_isResult == false)
				_nProcResultState = (int)E_RESULT_STATE.E_RS_00;

			_nProcWaveState = (int)E_PROC_WAVE_STATE.E_RESULT_02 + 1;
			break;

		case (int)E_PROC_WAVE_STATE.E_RESULT_02 + 1:
			ProcResult();
			break;
		}
	}

	//웨이브 시작: 패시브, 맵 버프를 넣고 전투로 (전장은 지킬 유닛을 불러냄)
	void StartWave()
	{
		_nNowWaveNum++;
		_isGamePlay = true;

		SetPassiveSkillStatus();
		SetDefMapBuffStatus();

		if(_isBattleField)
		{
			// The field HP bar is taken from the unit at _nSupporterStartNum, so the guarded unit
			// must be summoned first. SetBattleFieldHpMinus(0) only redraws the bar.
			SummonSupporterTroop();
			_nBattleFieldMaxHp = (int)_uUnit[_nSupporterStartNum].GetMaxHp();
			_nBattleFieldNowHp = _nBattleFieldMaxHp;
			SetBattleFieldHpMinus(0);
		}

		_nProcWaveState = 100;
	}

	//스테이지의 이야기가 있으면 띄움 (첫 클리어 때만 _isScenario, LoadScenarioSprite)
	void StartScenario(int nKind)
	{
		if(_isScenario == false)
			return;

		// The row is the clicked map and nKind picks the column. An ID of zero or below, or one
		// with no script, shows nothing.
		int nID = ScLoadScenario.gLoadScenario.lStageScenario[ScUserData.gUserData.nClickMapNum][nKind];
		if(nID <= 0 || ScLoadScenario.gLoadScenario.lScript.ContainsKey(nID) == false)
			return;

		StartCoroutine(PlayScenario(nID));
	}

	//======================================================
	// 전투 전 카메라: 전술 배치 때는 아군 쪽 (적 보기면 적 쪽),
	// 시작하면 전장으로 돌아가고, 도착하면 전투가 시작됨
	// (전투 중에는 ScCamera.MathAutoCameraZoomInOut / ProcBattleField, 결과는 ScCamera)
	//======================================================
	public void ProcCamera()
	{
		if(_nProcWaveState >= 100)
			return;

		Transform trCamera = _MainCamera.transform;

		if(_isReturnCamera)
		{
			Vector3 vPos = new Vector3(51f, 50f, -16.2f);
			Quaternion qRot = Quaternion.Euler(52.6f, 43.696f, 0f);

			if(_isBattleField)
			{
				vPos = _vBattleFieldCameraPos;
				qRot = _qBattleFieldCameraQuaternion;
			}

			_isWaveStart = true;
			ScCamera.guTouchCamera.MathCameraMove(vPos, trCamera.position);		//움직이는 동안은 _isWaveStart = false
			trCamera.rotation = Quaternion.Lerp(trCamera.rotation, qRot, 0.1f);

			if(_isWaveStart)
			{
				trCamera.position = vPos;
				trCamera.rotation = qRot;
				_isReturnCamera = false;
			}
			return;
		}

		if(_nProcWaveState != 0)
			return;

		int nStart = 0;
		int nEnd = _nAllFriendCount;
		_nCameraState = 1;

		if(isEnemyView)
		{
			nStart = _nAllFriendCount;
			nEnd = _nAllUnitCount;
			_nCameraState = 0;
		}

		// Dead, missing or inactive units are left out of the average; when none are left, the
		// camera stays where it is.
		int nCount = 0;
		_CameraLookPos = Vector3.zero;
		for(int i = nStart; i < nEnd; i++)
		{
			if(_uUnit[i].GetIsDead()) continue;
			if(_uUnit[i].GetObjUnit() == null) continue;
			if(_uUnit[i].GetObjUnit().activeInHierarchy == false) continue;

			_CameraLookPos = _CameraLookPos + _uUnit[i].GetObjPos();
			nCount++;
		}

		if(nCount == 0)
			return;

		// This is the mean position of the counted units. For example, two units at x 10 and 20
		// give x 15, and the camera aims for x 15 - 25.22425.
		_CameraLookPos = _CameraLookPos * (1f / nCount);
		_vTargetCameraPos = _CameraLookPos + new Vector3(-25.22425f, 30f, -27.22425f);

		trCamera.position = Vector3.Lerp(trCamera.position, _vTargetCameraPos, 0.1f);
		trCamera.rotation = Quaternion.Lerp(trCamera.rotation, Quaternion.Euler(40f, 43.696f, 0f), 0.1f);
	}

	//======================================================
	// 유닛 한 명의 한 프레임: 넉백, 대상 찾기, 사거리, 스킬, 그리고 상태별 행동 (ProcAI)
	//======================================================
	public void ProcUnit(int nIndex)
	{
		ScUnit uUnit = _uUnit[nIndex];

		if(uUnit.GetIsDead())
			return;
		if(uUnit.GetObjUnit().activeInHierarchy == false)
			return;

		// A unit with no HP that is not yet flagged dead gets state 3, the state MakeUnitAll pairs
		// with SetIsDead.
		if(uUnit.GetNowHp() <= 0f)
		{
			uUnit.SetState(3);
			return;
		}

		//넉백: 밀려나는 동안은 아무것도 못함
		if(uUnit.GetIsKnockBack())
		{
			// The unit moves backwards 12 units per second of battle time, and GetUnitCnt counts
			// the remaining knockback frames.
			uUnit.GetObjUnit().transform.Translate(Vector3.forward * (-fBattleDeltaTime * 12f));
			uUnit.SetUnitCnt(uUnit.GetUnitCnt() - 1);

			if(uUnit.GetUnitCnt() <= 0)
			{
				uUnit.SetIsKnockBack(false);
				objJumpGo.ClearGridList(nIndex);
			}
			return;
		}

		if(uUnit.GetIsProcAI() && uUnit.GetIsFindTarget())
		{
			switch(uUnit.GetState())
			{
			case 0:
			case 1:
			case 2:
				ProcTarget(nIndex);
				break;
			}
		}

		ProcSkillAI(nIndex);

		ProcAI(nIndex);
	}

	//대상을 찾고, 사거리 안이면 공격(2), 밖이면 이동(1), 없으면 대기(0)
	void ProcTarget(int nIndex)
	{
		ScUnit uUnit = _uUnit[nIndex];
		ScUnit uTarget = _uUnit[uUnit.GetTargetIndex()];

		// The stored index may point at a unit that has since died, been hidden or joined the same
		// side, so all of these are rechecked every frame.
		bool isTargetLive = uUnit.isTargetExist
			&& uTarget.GetIsDead() == false
			&& uTarget.GetObjUnit() != null
			&& uTarget.GetObjUnit().activeInHierarchy
			&& uTarget.GetGroupNum() != uUnit.GetGroupNum();

		//처음, 대상이 죽었을 때, 그리고 1초마다 가장 가까운 적으로 다시 찾음
		if(isTargetLive == false || uUnit.GetFindTargetCnt() <= 0)
		{
			int nTarget = SearchNearTarget(nIndex);

			uUnit.isTargetExist = (nTarget != -1);
			if(uUnit.isTargetExist)
				uUnit.SetTargetIndex(nTarget);

			// While the target stays valid, it is kept for 30 calls before the nearest enemy is
			// searched again.
			uUnit.SetFindTargetCnt(30);
		}
		else
		{
			uUnit.SetFindTargetCnt(uUnit.GetFindTargetCnt() - 1);
		}

		if(uUnit.isTargetExist == false)
		{
			if(uUnit.GetState() != 0 && uUnit.GetAttackState() <= 2)
			{
				uUnit.SetAttackState(1);
				uUnit.SetState(0);
			}
			return;
		}

		uTarget = _uUnit[uUnit.GetTargetIndex()];
		float fRange = Vector3.Distance(uUnit.GetObjPos(), uTarget.GetObjPos());
		uUnit.SetTargetRange(fRange);

		if(fRange <= uUnit.GetAttackRange())
		{
			if(uUnit.GetState() != 2)
			{
				objJumpGo.ClearGridList(nIndex);
				uUnit.SetAttackState(1);
				uUnit.SetState(2);
			}
		}
		else if(uUnit.GetState() != 1)
		{
			//공격 중이면 한 번 휘두른 뒤에 쫓아감
			if(uUnit.GetAttackState() <= 2)
			{
				uUnit.SetAttackState(1);
				uUnit.SetState(1);
			}
		}
	}

	//가장 가까운 적 (시야가 있는 유닛은 시야 안에서만)
	int SearchNearTarget(int nIndex)
	{
		ScUnit uUnit = _uUnit[nIndex];
		int nStart = _nAllFriendCount;
		int nEnd = _nAllUnitCount;
		int nTarget = -1;
		float fMin = float.MaxValue;

		// Friends search the enemy range [_nAllFriendCount, _nAllUnitCount) and enemies search the
		// friend range. Hidden units are never picked.
		if(nIndex >= _nAllFriendCount)
		{
			nStart = 0;
			nEnd = _nAllFriendCount;
		}

		for(int i = nStart; i < nEnd; i++)
		{
			if(_uUnit[i].GetIsDead()) continue;
			if(_uUnit[i].GetObjUnit() == null) continue;
			if(_uUnit[i].GetObjUnit().activeInHierarchy == false) continue;
			if(_uUnit[i].GetIsHide()) continue;

			float fRange = Vector3.Distance(uUnit.GetObjPos(), _uUnit[i].GetObjPos());

			if(uUnit.GetIsSight() && fRange > uUnit.GetSightRange()) continue;
			// A tie keeps the lower index. Returns -1 when nothing qualifies.
			if(fRange >= fMin) continue;

			fMin = fRange;
			nTarget = i;
		}
		return nTarget;
	}

	//보스의 특수 공격과 부대장 스킬 (적은 항상, 아군은 자동 스킬일 때). 공격을 준비할 때만 씀
	void ProcSkillAI(int nIndex)
	{
		ScUnit uUnit = _uUnit[nIndex];

		// Both counters tick every frame, even when the unit is not about to attack.
		if(uUnit.GetSkillAICnt() > 0)
			uUnit.SetSkillAICnt(uUnit.GetSkillAICnt() - 1);
		if(uUnit.GetIsBoss())
			uUnit.SetBosLoopCnt(uUnit.GetBosLoopCnt() + 1);

		if(uUnit.GetState() != 2 || uUnit.GetAttackState() != 1)
			return;

		//보스: 5초마다 확률로 특수 공격
		if(uUnit.GetIsBoss())
		{
			// There are 150 frames between boss attempts. Each boss skill is rolled in order with
			// its own percent chance from BossSkillArray(i, 0), and the first hit uses
			// BossSkillArray(i, 1). If every roll fails, the counter still restarts.
			if(uUnit.GetBosLoopCnt() < 150)
				return;
			uUnit.SetBosLoopCnt(0);

			for(int i = 0; i < uUnit.GetBossSkillAmount(); i++)
			{
				if(Random.Range(0, 100) >= uUnit.GetBossSkillArray(i, 0))
					continue;

				uUnit.SetUseBSAttack(uUnit.GetBossSkillArray(i, 1));
				uUnit.SetAttFrameNum(0);
				uUnit.SetState(20);
				return;
			}
			return;
		}

		// Enemies always use tactics row 3 and their first unit order; players use the current
		// tactics.
		bool isPlayer = nIndex < _nAllFriendCount;
		int nTactics = 3;
		int nOrder = uUnit.GetUnitOrder()[0];

		if(isPlayer)
		{
			if(_nAutoSkillActivate == 0)
				return;
			nTactics = _nTacticsNum;
			nOrder = uUnit.GetUnitOrder()[_nTacticsNum];
		}

		// The order is checked against E_MAX before indexing, since summons carry order 99. Only
		// the registered leader of that order may cast.
		if(nOrder >= (int)E_UNITNUMBER.E_MAX || _nLeaderUnit[nTactics, nOrder] != nIndex)
			return;
		if(uUnit.GetActionSkillID() >= 9000 || uUnit.GetIsActiveSkill() == false || uUnit.GetSkillAICnt() > 0)
			return;

		//재사용 시간 (ProcSkillCoolTime): 아군은 스킬 버튼이 눌릴 수 있을 때
		if(isPlayer && _btnUnitSkill[nOrder].interactable == false)
			return;
		// Enemy casts also wait on the enemy timer for this order and on _nUserSkillCoolTime[1].
		if(isPlayer == false && (_fUnitSkillNowTime[3, nOrder] > 0 || _nUserSkillCoolTime[1] > 0))
			return;

		if(ScSkill.guSkill.CheckSkillTarget(uUnit, nIndex) <= 0)
			return;

		if(isPlayer)
			ScSkill.guSkill.SetUnitSkillPreview(nOrder, _uUnit);
		else
			ScSkill.guSkill.SetIsPreview(true);

		ScSkill.guSkill.UseUnitSkill(isPlayer, nTactics, nOrder, ref _uUnit);
	}

	//======================================================
	// 유닛이 선 칸을 길찾기 격자에 올림 (한 프레임에 한 유닛씩)
	//======================================================
	public void MathWall(int nIndex)
	{
		if(_uUnit[nIndex].GetIsDead() || _uUnit[nIndex].GetIsFly())
			return;

		Vector2 vGrid = objJumpGo.MathV3ToGrid(_uUnit[nIndex].GetObjPos(), _nNowWaveNum);
		int nGridX = (int)Mathf.Round(vGrid.x);
		int nGridZ = (int)Mathf.Round(vGrid.y);

		// Nothing is written while the unit stays in the same rounded cell. Otherwise its old cell
		// goes back to eStatic and the new one becomes eUnit.
		if(nGridX == _uUnit[nIndex].GetOldGridX() && nGridZ == _uUnit[nIndex].GetOldGridY())
			return;

		objJumpGo.SetNeviMesh(_uUnit[nIndex].GetOldGridX(), _uUnit[nIndex].GetOldGridY(), FINDING_CODE.eGridType.eStatic);
		objJumpGo.SetNeviMesh(nGridX, nGridZ, FINDING_CODE.eGridType.eUnit);

		_uUnit[nIndex].SetOldGridX(nGridX);
		_uUnit[nIndex].SetOldGridY(nGridZ);
	}

	//======================================================
	// 유닛을 그 자리로 보냄 (터치 명령, 혼란, 복귀). 도착하면 다시 싸움 (ProcAI 8)
	//======================================================
	public void SetCMDMove(ScUnit uUnit, Vector3 vPos)
	{
		if(uUnit.GetIsDead())
			return;

		vPos.y = 0f;
		uUnit.vCmdMovePos = vPos;
		uUnit.isCmdMove = true;
		uUnit.isCmdFindPathRun = 0;
		objJumpGo.ClearGridList(uUnit.GetUnitNum());

		if(uUnit.objMoveDir != null)
		{
			uUnit.objMoveDir.transform.position = vPos;
			uUnit.objMoveDir.SetActive(true);
		}

		//스킬 중이면 스킬이 끝난 뒤에 감 (ScSkill.ProcUnitSkill)
		if(uUnit.GetState() == 5 || uUnit.GetState() == 20)
			return;

		uUnit.SetAttackState(1);
		uUnit.SetState(8);
	}

	//======================================================
	// vPos 에서 fRange 안의 적들을 가까운 순서로 _nSerchTargetIndex 에 (빈 곳은 999)
	//======================================================
	public void LongMultTarget(int thisIndex, float fRange, Vector3 vPos)
	{
		int nFound = 0;

		// Unused slots keep index 999 and range 100 after the call.
		for(int i = 0; i < _nSerchTargetIndex.Length; i++)
		{
			_nSerchTargetIndex[i] = 999;
			_fSerchTargetRange[i] = 100f;
		}

		for(int i = 0; i < _nAllUnitCount; i++)
		{
			if(_uUnit[i].GetGroupNum() == _uUnit[thisIndex].GetGroupNum()) continue;
			if(_uUnit[i].GetIsDead()) continue;
			if(_uUnit[i].GetObjUnit() == null) continue;
			if(_uUnit[i].GetObjUnit().activeInHierarchy == false) continue;

			float fDist = Vector3.Distance(_uUnit[i].GetObjPos(), vPos);
			if(fDist > fRange) continue;

			// Insertion keeps both arrays sorted by distance. For example, hits at 5, 2 and 7 end
			// as ranges 2, 5, 7 with their unit indices alongside.
			int j = nFound;
			while(j > 0 && _fSerchTargetRange[j - 1] > fDist)
			{
				_fSerchTargetRange[j] = _fSerchTargetRange[j - 1];
				_nSerchTargetIndex[j] = _nSerchTargetIndex[j - 1];
				j--;
			}
			_fSerchTargetRange[j] = fDist;
			_nSerchTargetIndex[j] = i;
			nFound++;
		}
	}

	//지금 전술(부대)의 아군 유닛 번호 범위 [MathStartIndex, MathEndIndex)
	public int MathStartIndex()
	{
		// Friend units are stored team by team. For example, team sizes 4, 3 and 5 with
		// _nTacticsNum 2 give the range [7, 12).
		int nStart = 0;
		for(int i = 0; i < _nTacticsNum; i++)
			nStart += _nTeamFriendNum[i];
		return nStart;
	}

	public int MathEndIndex()
	{
		return MathStartIndex() + _nTeamFriendNum[_nTacticsNum];
	}

	//======================================================
	// 내 유닛 고르기: 누르면 고르고, 다른 곳을 누르거나 끌어다 놓으면 그리로 보냄
	//======================================================
	public void ProcUnitSelect()
	{
		int nSelect = -1;
		for(int i = 0; i < _nAllFriendCount; i++)
		{
			if(_uUnit[i].isSelect)
			{
				nSelect = i;
				break;
			}
		}

		if(nSelect != -1)
			objRegCircle.transform.position = _uUnit[nSelect].GetObjPos();

		Ray ray;

		if(Input.GetMouseButtonDown(0))
		{
			ray = _MainCamera.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);

			if(Physics.Raycast(ray, out _hitInfo, 100) == false)
				return;

			// MakeUnitAll names friendly units "ff" plus their index in _uUnit, so the suffix is
			// that index; enemies are named "ee" and can't be picked here.
			string strName = _hitInfo.collider.transform.root.name;

			if(strName.Length > 2 && strName.Substring(0, 2) == "ff")
			{
				int nUnit = int.Parse(strName.Substring(2));

				if(_uUnit[nUnit].GetIsDead() == false)
				{
					if(nSelect != -1)
						SetSelectUnit(nSelect, false);

					SetSelectUnit(nUnit, true);
					v3DragMoveStartPos = _hitInfo.point;
					nDragMoveStep = 1;
					return;
				}
			}

			if(nSelect != -1)
			{
				SetCMDMove(_uUnit[nSelect], _hitInfo.point);
				SetSelectUnit(nSelect, false);
			}
			return;
		}

		if(nDragMoveStep == 0)
			return;

		if(nSelect == -1)
		{
			nDragMoveStep = 0;
			return;
		}

		ray = _MainCamera.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
		bool isHit = Physics.Raycast(ray, out _hitInfo, 100);

		//원 밖으로 끌면 갈 곳을 보여줌
		if(Input.GetMouseButton(0) && isHit && Vector3.Distance(v3DragMoveStartPos, _hitInfo.point) > fRegCircle)
		{
			nDragMoveStep = 2;
			_uUnit[nSelect].objMoveDir.transform.position = _hitInfo.point;
			_uUnit[nSelect].objMoveDir.SetActive(true);
		}

		if(Input.GetMouseButtonUp(0))
		{
			if(nDragMoveStep == 2 && isHit)
			{
				SetCMDMove(_uUnit[nSelect], _hitInfo.point);
				SetSelectUnit(nSelect, false);
			}
			nDragMoveStep = 0;
		}
	}

	void SetSelectUnit(int nIndex, bool b)
	{
		_uUnit[nIndex].isSelect = b;
		_uUnit[nIndex].SetUnitSelect(b);

		objRegCircle.transform.position = _uUnit[nIndex].GetObjPos();
		objRegCircle.SetActive(b);
	}

	//======================================================
	// 전장: 카메라는 전장 위, 적 무리가 다 죽으면 알림 뒤에 다음 무리가 나옴
	// (마지막 무리까지 죽으면 CheckResult 가 끝냄)
	//======================================================
	public void ProcBattleField()
	{
		_MainCamera.transform.position = Vector3.Lerp(_MainCamera.transform.position, _vBattleFieldCameraPos, 0.15f);
		_MainCamera.transform.rotation = Quaternion.Lerp(_MainCamera.transform.rotation, _qBattleFieldCameraQuaternion, 0.15f);

		if(_nNowBattleFieldUnitGroup >= _nBattleFieldUnitGroupStartIndex.Length)
			return;

		// The next group comes only after every enemy unit is dead.
		for(int i = _nAllFriendCount; i < _nAllUnitCount; i++)
		{
			if(_uUnit[i].GetIsDead() == false)
				return;
		}

		//다음 무리가 나올 곳을 알림
		if(_objBattleFieldAlarm.activeInHierarchy == false)
		{
			// The alarm and the spawn point share this index, so both arrays must have the same
			// length.
			_nBattleFieldSpawnNum = Random.Range(0, _vBattleFieldSpawnPos.Length);
			_objBattleFieldAlarm.transform.position = _vBattleFieldSpawnAlarmPos[_nBattleFieldSpawnNum];
			_objBattleFieldAlarm.SetActive(true);
			_fBattleFieldAlarmTime = 2f;
			return;
		}

		_fBattleFieldAlarmTime -= fPassDeltaTime;
		if(_fBattleFieldAlarmTime > 0f)
			return;

		_objBattleFieldAlarm.SetActive(false);

		//무리를 진형대로 불러냄
		int nGroup = _nNowBattleFieldUnitGroup;
		// Each formation string holds one digit pair per member. For example, the pair "4","2"
		// gives aa 0 and bb 2.
		string strPos = _strBattleFieldEnemyTacticsTypePos[nBattleFieldEnemyDeployType[nGroup] % _strBattleFieldEnemyTacticsTypePos.Length];

		for(int j = 0; j < nBattleFieldGroupMemberNum; j++)
		{
			int nIndex = _nBattleFieldUnitGroupStartIndex[nGroup] + j;
			int nOrder = nBattleFieldEnemyDeploy[nGroup, j] % nBattleFieldGroupMemberNum;
			int aa = 4 - int.Parse(strPos.Substring(nOrder * 2, 1));
			int bb = 4 - int.Parse(strPos.Substring(nOrder * 2 + 1, 1));

			SetTacticsDir(_vFriendTacticsPos, nIndex, 3, aa, bb, _vBattleFieldSpawnPos[_nBattleFieldSpawnNum]);
			MakeSummonUnit(nIndex, _vFriendTacticsPos[nIndex]);
			_uUnit[nIndex].GetObjUnit().transform.rotation = Quaternion.LookRotation(_vBattleFieldCenterPos - _vFriendTacticsPos[nIndex]);
		}

		_nNowBattleFieldUnitGroup++;
		_tx_BattleFieldWaveNum.text = ScLoadLanguage.gLoadLanguage.getString("tx_List_BattleFieldWave")+" "+_nNowBattleFieldUnitGroup+"/"+(nBattleFieldDataRow);
	}

	//전장: 지키는 유닛이 맞은 만큼 체력 표시를 깎음 (맞는 값은 ScState 가 유닛에도 깎음)
	public void SetBattleFieldHpMinus(int n)
	{
		_nBattleFieldNowHp -= n;
		// The shown HP is clamped at 0. For example, a max of 1000 with 250 taken leaves 750 and a
		// fill of 0.75.
		if(_nBattleFieldNowHp < 0)
			_nBattleFieldNowHp = 0;

		_imgBattlelFieldHp.fillAmount = (float)_nBattleFieldNowHp / _nBattleFieldMaxHp;
		_tx_BattleFieldHp.text = _nBattleFieldNowHp + "/" + _nBattleFieldMaxHp;
		_tx_BattleFieldHpShadow.text = _tx_BattleFieldHp.text;
	}
}

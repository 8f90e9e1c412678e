/*
 * Builds every unit record for a battle, then creates and places the unit objects and applies map
 * and passive bonuses. SetUnitAll fills the shared _uUnit array in order: deployed friendly units
 * from the tutorial table or the user's deploy slots, then supporters, then enemies from the
 * network result array or the battle-field group tables. Any units a summon skill adds follow
 * right after their owner. The running counters it keeps (_nSupporterStartNum, _nAllFriendCount,
 * _nAllUnitCount) become the index boundaries that MakeUnitAll, SummonSupporterTroop and
 * SetDefMapBuffStatus loop over. MakeUnitAll must therefore run after SetUnitAll, and it fills the
 * _nLeaderUnit table that SetPassiveSkillStatus reads.
 */
using UnityEngine;

public partial class ScUnitMain : MonoBehaviour 
{
	//======================================================
	// 전투 전 유닛 초기벋 and 로비에서 쓰는거 다 하는 함수
	//======================================================
	public void SetUnitAll()
	{
		int _nStage;
		int bb;
		int ii;
		int kk;
		int nn;
		
		// The stage number is used only at the end, where SetBlock receives it.
		_nStage = ScGData.gData.nLoadMapNum;
		
		// These are fixed capacities: 150 blocks, and 350 unit slots shared by every per-unit
		// array and the pathfinder below, so kk must stay under 350.
		_uBlock = new ScBlock[150];
		_vTacticsPosAll = new Vector2[7, _nMaxSlot];
		_vBlockTacticsPos = new Vector3[150];
		_nMaxWaveNum = 1;

		//유닛 정보 생성
		_uUnit = new ScUnit[350];
		_vFriendTacticsPos = new Vector3[350];
		_vMoveTargetPos = new Vector3[350];
		_nSerchTargetIndex = new int[350];
		_fSerchTargetRange = new float[350];

		// The pathfinder is sized to the map grid and to the same 350-unit capacity as _uUnit.
		objJumpGo = new EpPathFinding.cs.JumpGo(_nGridMaxNumX, _nGridMaxNumY, 350);

		// 전투에 들어갈 유닛 정보 입력(초기값, 데이터 빼옴)
		// 최종 공격력 같은 경우는 아래 함수에서 설정함
		kk = 0;
		// Of the 33 deploy slots, bb/_nMaxSlot gives the team index and bb%_nMaxSlot the slot
		// within that team. kk is the next free _uUnit index; it advances by one for each base
		// unit plus however many units its summon skill adds.
		for(bb = 0 ; bb < 33 ; bb++)
		{
			if(ScGData.gData.nBattleType == 6) //튜토리얼
			{ //tutorial
				if(bb >= _nMaxSlot)
					continue;
				// A zero unit id marks an empty tutorial slot.
				if(ScTutorial.gTutorial.GetDeployId()[ScTutorial.gTutorial.GetNowTutorialNum(), bb] == 0)
					continue;
				
				// Tutorial units get no power-up or equipment, and the same tutorial order value
				// is passed for all three team-order parameters.
				SetUnit_Sub(ScTutorial.gTutorial.GetDeployId()[ScTutorial.gTutorial.GetNowTutorialNum(), bb],
				            ScTutorial.gTutorial.GetDeployLv()[ScTutorial.gTutorial.GetNowTutorialNum(), bb], 0, 
				            new int[]{0,0,0}, new int[]{0,0,0}, kk,
				            ScTutorial.gTutorial.GetDeployTeamOrder()[ScTutorial.gTutorial.GetNowTutorialNum(), bb],
				            ScTutorial.gTutorial.GetDeployTeamOrder()[ScTutorial.gTutorial.GetNowTutorialNum(), bb],
				            ScTutorial.gTutorial.GetDeployTeamOrder()[ScTutorial.gTutorial.GetNowTutorialNum(), bb],
				            bb/_nMaxSlot, -1, 0, bb );
				kk++;
				nn = 0;
				// Only units whose order is below 3 run their first skill as a summon;
				// SetSummonUnit returns 0 when that skill is not a summon type, so nn stays 0.
				if(ScTutorial.gTutorial.GetDeployTeamOrder()[ScTutorial.gTutorial.GetNowTutorialNum(), bb] < 3)
				{
					nn = SetSummonUnit(ScGData.gData.nSkillID1[ScGData.gData.GetUnitArrNum(ScTutorial.gTutorial.GetDeployId()[ScTutorial.gTutorial.GetNowTutorialNum(), bb])], 
					                   ScTutorial.gTutorial.GetDeployLv()[ScTutorial.gTutorial.GetNowTutorialNum(), bb], //팀 순서
					                   bb/_nMaxSlot, -1, 9, bb, kk
					                   ); 
				}
				kk += nn;
				// The team count includes summoned units, while the base-unit count grows by only
				// the deployed unit itself.
				_nTeamFriendNum[bb/_nMaxSlot] += 1 + nn;
				_nTeamBaseUnitNum[bb/_nMaxSlot] ++;
				_nAllFriendCount += 1 + nn;
			}
			else
			{
				if(ScUserData.gUserData.nDeployId[bb] == 0)
					continue;
				
				// The three order parameters come from rows 0, 1 and 2 of nDeployTeamOrder for
				// this slot within its team, so one unit carries an order value for each team
				// formation.
				SetUnit_Sub(ScUserData.gUserData.nDeployId[bb],
				            ScUserData.gUserData.nDeployLv[bb], 
				            ScUserData.gUserData.nDeployPowUpNum[bb], 
				            new int[]{ScUserData.gUserData.nDeployEquipID[0, bb], 
					ScUserData.gUserData.nDeployEquipID[1, bb], 
					ScUserData.gUserData.nDeployEquipID[2, bb]}, 
				            new int[]{ScUserData.gUserData.nDeployEquipPowerUp[0, bb], 
					ScUserData.gUserData.nDeployEquipPowerUp[1, bb], 
					ScUserData.gUserData.nDeployEquipPowerUp[2, bb]}, kk,
				            ScUserData.gUserData.nDeployTeamOrder[0, bb%_nMaxSlot],
				            ScUserData.gUserData.nDeployTeamOrder[1, bb%_nMaxSlot],
				            ScUserData.gUserData.nDeployTeamOrder[2, bb%_nMaxSlot],
				            bb/_nMaxSlot, -1, 0, bb );
				kk++;
				nn = 0;
				// Here the row is the unit's own team; for example, a slot in the second team
				// (bb/_nMaxSlot == 1) checks row 1.
				if(ScUserData.gUserData.nDeployTeamOrder[bb/_nMaxSlot, bb%_nMaxSlot] < 3)
				{
					nn = SetSummonUnit(ScGData.gData.nSkillID1[ScGData.gData.GetUnitArrNum(ScUserData.gUserData.nDeployId[bb])], 
					                   ScUserData.gUserData.nDeployLv[bb], //팀 순서
					                   bb/_nMaxSlot, -1, 9, bb, kk
					                   ); 
				}
				kk += nn;
				_nTeamFriendNum[bb/_nMaxSlot] += 1 + nn;
				_nTeamBaseUnitNum[bb/_nMaxSlot] ++;
				_nAllFriendCount += 1 + nn;
				
			}
		}
		
		//supporter
		if(ScGData.gData.nBattleType == 0)
		{
			// Supporters start at this index, and both SummonSupporterTroop and MakeUnitAll loop
			// from here to _nAllFriendCount.
			_nSupporterStartNum = kk;
			// Each supporter's record takes 26 consecutive fields of the network result, starting
			// at field 289. For example, supporter 1 reads its flag at 315, unit id at 316 and
			// level at 317.
			for(bb = 0 ; bb < 3 ; bb++)
			{
				// Formation row 6 holds the supporter positions as single digits from a fixed
				// digit string, with two characters per supporter: x at bb*2 and y at bb*2+1.
				_vTacticsPosAll[6, bb%_nMaxSlot].x = int.Parse("422262444042632383000035850524505323123388883121515363732341330000".Substring(bb*2,1).ToString());
				_vTacticsPosAll[6, bb%_nMaxSlot].y = int.Parse("422262444042632383000035850524505323123388883121515363732341330000".Substring(bb*2+1,1).ToString());
				
				// A "0" in the record's first field skips an empty supporter, but its formation
				// position has already been written.
				if( ScNetMgr.guNetMgr.GetNetResultDataStr()[26*bb+289].ToString() == "0")
					continue;
				
				// Supporters get team number 3, and their slot index bb becomes their first order
				// value; MakeUnitAll later compares that value with 3 and with 99.
				SetUnit_Sub(int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26*bb+290]), 
				            int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26*bb+291]),
				            int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26*bb+293]),
				            new int[]{int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26*bb+296]),
						int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26*bb+297]),
						int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26*bb+298])},
				            new int[]{int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26*bb+302]),
						int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26*bb+303]),
						int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26*bb+304])}, kk,
				            bb,
				            int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26*bb+300]),
				            int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26*bb+301]),
				            3, -1, 0, bb );
				kk++;
				
				nn = 0;
				// Unlike deployed units, supporters run the summon check whatever their order
				// value is.
				nn = SetSummonUnit(ScGData.gData.nSkillID1[ScGData.gData.GetUnitArrNum(int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26*bb+290]))],
				                   int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26*bb+291]),
				                   3, -1, 9, bb, kk
				                   );
				kk += nn;
				
				_nTeamFriendNum[3] += 1 + nn;
				_nTeamBaseUnitNum[3] += 1;
				_nAllFriendCount += 1 + nn;
				
			}
		}
		else if(_isBattleField)
		{
			// In battle-field mode the single supporter comes from fields 2, 3 and 5 with every
			// order value set to 0, so MakeUnitAll treats it as the supporter leader in slot 0.
			_nSupporterStartNum = kk;
			
			SetUnit_Sub(int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[2]), 
			            int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[3]),
			            int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[5]),
			            new int[]{0,0,0},
			            new int[]{0,0,0}, kk,
			            0,
			            0,
			            0,
			            3, -1, 0, bb );
			kk++;
			
			nn = 0;
			nn = SetSummonUnit(ScGData.gData.nSkillID1[ScGData.gData.GetUnitArrNum(int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[2]))],
			                   int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[3]),
			                   3, -1, 9, bb, kk
			                   );
			kk += nn;
			_nTeamFriendNum[3] += 1 + nn;
			_nTeamBaseUnitNum[3] += 1;
			_nAllFriendCount += 1 + nn;
		}
		
		// 적 정보 입력
		if(_isBattleField == false)
		{
			// The defence-map index read here is used by SetDefMapBuffStatus to select the enemy
			// buff.
			_nDefMap = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr()[287] );
			
			// The enemy formation comes from the digit string in field 286, two characters per
			// slot, and is written into formation rows starting at 3. For example, slot 0 reads
			// characters 0 and 1.
			for(bb = 0 ; bb < 33 ; bb ++)
			{
				_vTacticsPosAll[bb/_nMaxSlot + 3, bb%_nMaxSlot].x = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[286].Substring(bb*2,1).ToString());
				_vTacticsPosAll[bb/_nMaxSlot + 3, bb%_nMaxSlot].y = int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[286].Substring(bb*2+1,1).ToString());
			}
			
			// Enemy records use the same 26-field stride starting at field 1, and each enemy gets
			// team 2, group 0 and wave 1.
			for(bb = 0; bb < _nMaxSlot; bb ++)
			{
				if( ScNetMgr.guNetMgr.GetNetResultDataStr()[26*bb+1].ToString() == "0")
					continue;
				
				SetUnit_Sub(int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26*bb+2]), 
				            int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26*bb+3]),
				            int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26*bb+5]),
				            new int[]{int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26*bb+8]),
						int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26*bb+9]),
						int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26*bb+10])}, 
				            new int[]{int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26*bb+14]),
						int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26*bb+15]),
						int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26*bb+16])}, kk,
				            int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26*bb+13]),
				            int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26*bb+13]),
				            int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26*bb+13]),
				            2, 0, 1, bb );
				// nUnitIdx keeps the base unit's index because a boss's summons advance kk before
				// the normal kk++.
				int nUnitIdx = kk;
				if(_isBossOn == true)
				{
					// Only the first enemy slot becomes the boss. The switch maps the boss unit id
					// to the unit it summons (HitID) and fills its skill table; an unlisted id
					// leaves HitID at 0.
					if(bb == 0)
					{
						_uUnit[kk].SetBossStat(1);
						
						int HitID = 0;
									switch(int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26*bb+2]))
									{			
									// In every case the SetBossSkillAmount value equals the number
									// of SetBossSkillArray entries written after it.
									case 29001:	HitID = 31010;_uUnit[kk].SetBossSkillAmount(3); _uUnit[kk].SetBossSkillArray(0, 10, 50); _uUnit[kk].SetBossSkillArray(1, 10, 52); _uUnit[kk].SetBossSkillArray(2, 8, 53); break;
									case 29002:	HitID = 31011;_uUnit[kk].SetBossSkillAmount(3); _uUnit[kk].SetBossSkillArray(0, 10, 52); _uUnit[kk].SetBossSkillArray(1, 10, 55); _uUnit[kk].SetBossSkillArray(2, 8, 53); break;
									case 29003:	HitID = 32002;_uUnit[kk].SetBossSkillAmount(3); _uUnit[kk].SetBossSkillArray(0, 20, 50); _uUnit[kk].SetBossSkillArray(1, 10, 51); _uUnit[kk].SetBossSkillArray(2, 8, 53); break;
									case 29004:	HitID = 32003;_uUnit[kk].SetBossSkillAmount(4); _uUnit[kk].SetBossSkillArray(0, 10, 50); _uUnit[kk].SetBossSkillArray(1, 10, 51); _uUnit[kk].SetBossSkillArray(2, 8, 53); _uUnit[kk].SetBossSkillArray(3, 20, 57);  break;
									case 29005:	HitID = 29011;_uUnit[kk].SetBossSkillAmount(3); _uUnit[kk].SetBossSkillArray(0, 10, 52); _uUnit[kk].SetBossSkillArray(1, 10, 55); _uUnit[kk].SetBossSkillArray(2, 8, 53); break;
									case 29006:	HitID = 32025;_uUnit[kk].SetBossSkillAmount(4); _uUnit[kk].SetBossSkillArray(0, 10, 50); _uUnit[kk].SetBossSkillArray(1, 10, 51); _uUnit[kk].SetBossSkillArray(2, 10, 52); _uUnit[kk].SetBossSkillArray(3, 8, 53); break;
									// HitID 9999 makes SetSummonUnit return 0, so this boss
									// summons nothing.
									case 29007:	HitID = 9999;_uUnit[kk].SetBossSkillAmount(3); _uUnit[kk].SetBossSkillArray(0, 20, 56); _uUnit[kk].SetBossSkillArray(1, 20, 58); _uUnit[kk].SetBossSkillArray(2, 10, 54); break;
									case 29008:	HitID = 29011;_uUnit[kk].SetBossSkillAmount(3); _uUnit[kk].SetBossSkillArray(0, 8, 53); _uUnit[kk].SetBossSkillArray(1, 10, 51); _uUnit[kk].SetBossSkillArray(2, 20, 60); break;
									case 29009:	HitID = 32005;_uUnit[kk].SetBossSkillAmount(4); _uUnit[kk].SetBossSkillArray(0, 5, 50); _uUnit[kk].SetBossSkillArray(1, 10, 52); _uUnit[kk].SetBossSkillArray(2, 10, 55); _uUnit[kk].SetBossSkillArray(3, 8, 53); break;
									case 29010:	HitID = 32005;_uUnit[kk].SetBossSkillAmount(4); _uUnit[kk].SetBossSkillArray(0, 10, 59); _uUnit[kk].SetBossSkillArray(1, 10, 51); _uUnit[kk].SetBossSkillArray(2, 10, 58); _uUnit[kk].SetBossSkillArray(3, 8, 53); break;
									}
						// Because the HitID values are at least 9000, SetSummonUnit creates three
						// copies of that unit at kk+1 to kk+3, leaving kk for the boss. The two
						// increments that follow then leave kk on the next free slot.
						nn = SetSummonUnit(HitID, //팀 순서
						                   int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26*bb+3]),
						                   0, 0, 9, bb, kk+1
						                   ); 		
						kk += nn;
						_nAllEnemyCount += nn;
					}
				}
				else
				{
					// Outside boss battles, every enemy is marked visible.
					_uUnit[kk].SetIsSight(true);
				}
				
				kk++;
				nn = 0;
				// Non-boss enemies with an order below 3 summon through the action skill read back
				// from the unit just built at nUnitIdx.
				if(int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr()[26*bb+13] )  < 3)
				{
					nn = SetSummonUnit(_uUnit[nUnitIdx].GetActionSkillID(), //팀 순서
					                   int.Parse(ScNetMgr.guNetMgr.GetNetResultDataStr()[26*bb+3]),
					                   0, 0, 9, bb, kk
					                   ); 
				}
				kk += nn;
				_nAllEnemyCount += 1 + nn;
			}
		}
		else
		{
			// This value is unused in battle-field mode because SetDefMapBuffStatus returns early
			// there.
			_nDefMap = 4;
			
			SetBattleFieldEnemyData();
			
			nn = 0;
			// All battle-field enemy groups are built at once into contiguous slots, and their
			// start indexes are recorded for each group.
			nn = SetBattleFieldUnit(kk);
			kk += nn;
			_nAllEnemyCount += nn;
			
		}
		
		//마지막 지점
		nSummonUnitEndNum = kk;
		
		// Blocks are placed only outside boss battles.
		if(_isBossOn == false)
			SetBlock(_nStage);
		
		_nAllUnitCount = _nAllFriendCount + _nAllEnemyCount;
		// The loading screen counts one asset per unit.
		ScGameLoading.gGameLoading.nMaxAssetCnt = _nAllUnitCount;
	}
	//전투 서포터 팀 세팅
	public void SummonSupporterTroop()//서포터의 소환  및 배치
	{
		// Only supporters are deployed here; units with team 3 whose wave is 9 are supporter
		// summons and are skipped.
		for(int bb = _nSupporterStartNum ; bb < _nAllFriendCount ; bb++)
		{
			if(_uUnit[bb].GetTeamNumber() != 3)
				continue;
			
			if(_uUnit[bb].GetWaveNum() == 9)
				continue;

			// In battle-field mode the supporter appears at the field centre with its HP and
			// leader UI hidden and animation state 0. Otherwise it appears at the position
			// MakeUnitAll assigned and receives the buff.
			if(_isBattleField)
			{
				MakeSummonUnit(bb, _vBattleFieldCenterPos);
				_uUnit[bb].GetObjHpUI().SetActive(false);
				_uUnit[bb].GetObjLeaderUI().SetActive(false);

				_uUnit[bb].GetUnitState().ProcAniState(_uUnit[bb], 0);
			}
			else
			{
				
				MakeSummonUnit(bb, _uUnit[bb].GetObjPos());
				
				ScBuffMgr.gBuffMgr.AddBuff(_uUnit[bb], 5, 200.0f, 5.0f);//ATK
			}
		}
	}
	//소환 유닛을 세팅 해줌. 
	//nSkillID - 스킬 번호, 유닛아이디, 스킬 번호 등 입력
	//nLv : 기본 레벨
	//tNum : 팀 넘버
	//gNum : 그룹 넘버
	//wNum : 웨이브 넘버 - 
	public int SetSummonUnit(int nSkillID, int nLv, int tNum, int gNum, int wNum, int ii, int kk )
	{
		// i counts the units created and is the return value, which callers add to kk so that the
		// next unit lands after the summons.
		int i = 0;
		int j = 0;
		int j2 = 0;
		//9999는 유닛 소환 없다 이거임. 소환 없는게 특별 조건이 있어서 이렇게 함.
		if(nSkillID == 9999)
			return i;
		// Ids below 9000 are treated as skill ids, and larger ids are used directly as the unit to
		// summon, as the boss HitID values are.
		if(nSkillID < 9000)
		{
			// 소환 유닛 스킬 넘버가 아니면 빠져나감
			if(ScGData.gData.nUSkillType[ScGData.gData.GetSkillIArrNum(nSkillID)] != 7)
				return i;
			
			// Every entry except the last one in the skill value list is split on '-'. Field 6 is
			// the summoned unit id and field 7 the count, so an entry whose field 7 is "2" creates
			// two units.
			string[] str = ScSkill.guSkill.GetSkillValue(nSkillID);
			for(j = 0 ; j < str.Length-1 ; j++)
			{
				string[] str2 = str[j].Split('-');
				for(j2 = 0 ; j2 < int.Parse(str2[7]) ; j2++)
				{
					// Summons get order 99 in all three teams, which MakeUnitAll's supporter
					// placement skips and which fails the order-below-3 leader checks.
					SetUnit_Sub(int.Parse(str2[6]), nLv, 0, 
					            new int[]{0,0,0}, new int[]{0,0,0}, kk+i,
					            99,
					            99,
					            99,
					            tNum, gNum, wNum, ii );
					i++;
				}
			}
		}
		else
		{
			// Ids at 9000 or above always produce exactly three units.
			for(j = 0 ; j < 3 ; j++)
			{ // 보스가 정해진 수만큼 유닛을 소환시키는 곳.
				SetUnit_Sub(nSkillID, nLv, 0, 
				            new int[]{0,0,0}, new int[]{0,0,0}, kk+i,
				            99,
				            99,
				            99,
				            tNum, gNum, wNum, ii );
				i ++;
			}
		}
		return i;
	}
	/// <summary>
	/// Each data row forms one group of nBattleFieldGroupMemberNum units. With kk = 20 and 5
	/// members, group 0 starts at 20 and group 1 at 25; tempCount always equals i. The return value
	/// is rows times members.
	/// </summary>
	public int SetBattleFieldUnit(int kk)
	{
		int hitCount = 0;
		int tempCount = 0;
		_nBattleFieldUnitGroupStartIndex = new int[nBattleFieldDataRow];
		
		for(int i=0; i<nBattleFieldDataRow; ++i)
		{
			_nBattleFieldUnitGroupStartIndex[tempCount] = kk+hitCount;
			
			for(int j=0; j<nBattleFieldGroupMemberNum; ++j)
			{
				// Battle-field enemies are team 2, group 0 and wave 8, and each uses its deploy
				// value for all three order values.
				SetUnit_Sub(nBattleFieldEnemyGroup[i,j],
				            nBattleFieldEnemyLv[i,j],
				            nBattleFieldEnemyPowerUp[i,j],
				            new int[]{0,0,0},
				            new int[]{0,0,0},
				            kk+hitCount,
				            nBattleFieldEnemyDeploy[i,j],
				            nBattleFieldEnemyDeploy[i,j],
				            nBattleFieldEnemyDeploy[i,j],
				            2, 0, 8, 0);
				
				
				hitCount ++;
			}
			
			tempCount ++;
		}
		return hitCount;
	}
	
	//서버에서 받은 데이터를 영역을 나눔 전투캠페인에서 쓰임
	public void SetBattleFieldEnemyData()
	{
		// There is one row per boss stage plus one, 26 fields per record and 5 members per group.
		nBattleFieldDataRow         = ScGData.nMaxBossStage+1;
		nBattleFieldDataColumn      = 26;
		nBattleFieldGroupMemberNum = 5;
		
		nBattleFieldEnemyGroup      = new int[nBattleFieldDataRow, nBattleFieldGroupMemberNum];
		nBattleFieldEnemyLv         = new int[nBattleFieldDataRow, nBattleFieldGroupMemberNum];
		nBattleFieldEnemyPowerUp    = new int[nBattleFieldDataRow, nBattleFieldGroupMemberNum];
		nBattleFieldEnemyDeploy     = new int[nBattleFieldDataRow, nBattleFieldGroupMemberNum];
		nBattleFieldEnemyDeployType = new int[nBattleFieldDataRow];
		
		nBattleFieldProtectUnitID      = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr()[2] );
		nBattleFieldProtectUnitLv      = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr()[3] );
		nBattleFieldProtectUnitPowerUp = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr()[5] );
		
		for(int i=0; i<nBattleFieldDataRow; ++i)
		{
			for(int j=0; j<nBattleFieldGroupMemberNum; ++j)
			{
				// The field index is 26 + i*5*26 + j*26 + offset. For example, row 1, member 2
				// reads its unit id at 26+130+52+2 = 210.
				nBattleFieldEnemyGroup[i,j]   = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr()[nBattleFieldDataColumn+i*nBattleFieldGroupMemberNum*nBattleFieldDataColumn+j*nBattleFieldDataColumn+2] );
				nBattleFieldEnemyLv[i,j]      = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr()[nBattleFieldDataColumn+i*nBattleFieldGroupMemberNum*nBattleFieldDataColumn+j*nBattleFieldDataColumn+3] );
				nBattleFieldEnemyPowerUp[i,j] = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr()[nBattleFieldDataColumn+i*nBattleFieldGroupMemberNum*nBattleFieldDataColumn+j*nBattleFieldDataColumn+5] );
				nBattleFieldEnemyDeploy[i,j]  = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr()[nBattleFieldDataColumn+i*nBattleFieldGroupMemberNum*nBattleFieldDataColumn+j*nBattleFieldDataColumn+_nMaxSlot] );
			}
			// The deploy-type values follow immediately after all member records, one per row.
			nBattleFieldEnemyDeployType[i] = int.Parse( ScNetMgr.guNetMgr.GetNetResultDataStr()[nBattleFieldDataColumn+nBattleFieldDataRow*nBattleFieldGroupMemberNum*nBattleFieldDataColumn+i] );
		}
		
		// The enemy tactics board is instantiated hidden and is only used to look up its card
		// objects.
		_objBattleFieldEnemyTacticsBoard = (GameObject)Instantiate(_pfBattleTacticsBoard);
		_objBattleFieldEnemyTacticsBoard.SetActive(false);
		
		_objBattleFieldEnemyTacticsCard = new GameObject[_nMaxSlot];
		_strBattleFieldEnemyTacticsTypePos = new string[]{ "4220601171",//1전방
			"4032522060",//2배치
			"4021610282",//3원진
			"4020600080",//4단독집합
			"4230502262",//5방형
			"4230503454",//6어린잦은모양
			"4200802161",//7길게늘인홀수열
			"4101812060",//8예각
			"4122622060",//9둔각
			"4280001272"//10집합
			};
		
		// Cards are found by the child path "<row><column>/u<i>" on a 9-column grid. For example,
		// i = 10 gives gridX 1 and gridY 1, so the path is "22/u10".
		for(int i=0; i<_nMaxSlot; ++i)
		{
			//ff영역의 가로세로 위치
			int gridX    = (i) % 9;
			int gridY    = (i) / 9;
			
			_objBattleFieldEnemyTacticsCard[i] = ((Transform)_objBattleFieldEnemyTacticsBoard.transform.FindChild((gridY+1).ToString() + (gridX+1).ToString()+"/u"+i)).gameObject;
			
			if(i+1 > nBattleFieldGroupMemberNum)
				_objBattleFieldEnemyTacticsCard[i].gameObject.SetActive(false);
		}
		
		// The spawn points and the alarm points each hold seven positions.
		_vBattleFieldSpawnPos       = new Vector3[]{ new Vector3(74.0f, 0.0f, 53.8f),
			new Vector3(102.3f, 0.0f, 42.1f),
			new Vector3(114.0f, 0.0f, 13.8f),
			new Vector3(74.0f, 0.0f, -26.2f),
			new Vector3(45.7f, 0.0f, -14.5f),
			new Vector3(34.0f, 0.0f, 13.8f),
			new Vector3(45.7f, 0.0f, 42.1f) };
		
		_vBattleFieldSpawnAlarmPos  = new Vector3[]{ new Vector3(74.0f, 0.0f, 25.8f),
			new Vector3(88.1f, 0.0f, 27.9f),
			new Vector3(89.0f, 0.0f, 13.8f),
			new Vector3(74.0f, 0.0f, 1.8f),
			new Vector3(63.4f, 0.0f, 3.2f),
			new Vector3(54.0f, 0.0f, 13.8f),
			new Vector3(59.9f, 0.0f, 27.9f) };
		
		_vBattleFieldCameraPos      = new Vector3(74.0f, 50.0f, -28.0f);
		_vBattleFieldCenterPos      = new Vector3(74.0f, 0.0f, 13.8f);
		
		_qBattleFieldCameraQuaternion.eulerAngles = new Vector3(52.0f, 0.0f, 0.0f);
		
		// This disables the colliders on map children wall01 to wall03 and skips any child that
		// has no collider.
		for(int i=0; i<3; ++i)
		{
			if( ((Transform)ScMap.guMap.GetMap().transform.FindChild("wall"+(i+1).ToString("00"))).gameObject.GetComponent<Collider>() == null)
				continue;
			
			((Transform)ScMap.guMap.GetMap().transform.FindChild("wall"+(i+1).ToString("00"))).gameObject.GetComponent<Collider>().enabled = false;
		}
		
		// The alarm marker is instantiated hidden.
		_objBattleFieldAlarm = (GameObject)Instantiate(_pfExclamationMark);
		_objBattleFieldAlarm.SetActive(false);
		
		// The wave label shows the current group number over the total number of rows.
		_tx_BattleFieldWaveNum.text = ScLoadLanguage.gLoadLanguage.getString("tx_List_BattleFieldWave")+" "+_nNowBattleFieldUnitGroup+"/"+(nBattleFieldDataRow);
	}
	//유닛를 전부 보여줌.
	public void MakeUnitAll()
	{
		int i;
		int j;
		
		// Every unit record gets its object built here, including supporters and summons, which
		// are then hidden.
		for(i = 0 ; i < _nAllUnitCount ; i++)
		{
			int aaa = _uUnit[i].GetTeamNumber() ;
			
			_uUnit[i].SetMakeObjUnit();
			_uUnit[i].SetEachChar();
			// Group -1 marks friendly units, which are named "ff" and face right; all others are
			// named "ee" and face left.
			if(_uUnit[i].GetGroupNum() == -1)
			{
				_uUnit[i].GetObjUnit().name = "ff"+i;
				_uUnit[i].GetObjUnit().transform.rotation = Quaternion.LookRotation(Vector3.right);
			}
			else
			{
				_uUnit[i].GetObjUnit().name = "ee"+i;
				_uUnit[i].GetObjUnit().transform.rotation = Quaternion.LookRotation(Vector3.left);
			}
			
			SetHpUI(i);
			
			// 서포터와 소환 유닛인 경우는 그 부대 지휘관이 아니니깐 리더 UI 표시 안함 
			if(_uUnit[i].GetTeamNumber() == 3 || _uUnit[i].GetWaveNum() == 9)
			{
				if(_uUnit[i].GetTeamNumber() == 3 && _uUnit[i].GetUnitOrder()[0] < 3)
				{
					_uUnit[i].SetIsSupporterLeader(true);
					if(_isBattleField)
					{
						// In battle-field mode, supporter leaders are recorded in _nLeaderUnit row
						// 4.
						_nLeaderUnit[4, _uUnit[i].GetUnitOrder()[0]] = i;
						SetLeaderUI(i, _uUnit[i].GetUnitOrder()[0], 4);
						SetSpecialityUI(i, _uUnit[i].GetUnitOrder()[0], ScGData.gData.nSpeciality[_uUnit[i].GetUnitArrayNum()]);
					}
				}
				
				_uUnit[i].GetObjUnit().SetActive(false);
				_uUnit[i].SetIsDead(true);
				_uUnit[i].SetState(3);
			}
			else
			{
				//리더여부의 UI를 생성함
				if(_uUnit[i].GetUnitOrder()[aaa] < 3)
				{
					int kk;
					if(i >= _nAllFriendCount)
						kk = 3; //적에 대한 유닛
					else
						kk = aaa;
					
					_nLeaderUnit[kk, _uUnit[i].GetUnitOrder()[aaa]] = i;
					SetLeaderUI(i, _uUnit[i].GetUnitOrder()[aaa], kk);
				}
				
				// In battle-field mode, all enemies start hidden and flagged dead instead of
				// receiving the speciality UI.
				if(_isBattleField && i >= _nAllFriendCount)
				{
					_uUnit[i].GetObjUnit().SetActive(false);
					_uUnit[i].SetIsDead(true);
					_uUnit[i].SetState(3);
				}
				else
					SetSpecialityUI(i, _uUnit[i].GetUnitOrder()[aaa], ScGData.gData.nSpeciality[_uUnit[i].GetUnitArrayNum()]);
			}
		}
		
		// In battle type 0, supporter positions are mirrored around the formation centre: with x =
		// 4, aa is 0. Units with order 99 are skipped.
		if(ScGData.gData.nBattleType == 0)
		{
			for(i = _nSupporterStartNum ; i < _nAllFriendCount ; i++)
			{
				//서폿이니깐
				if(_uUnit[i].GetUnitOrder()[0] == 99)
					continue;
				
				int aa = 4 - (int)_vTacticsPosAll[6,_uUnit[i].GetUnitOrder()[0]].x;
				int bb = 4 - (int)_vTacticsPosAll[6,_uUnit[i].GetUnitOrder()[0]].y;
				SetTacticsDir(_vFriendTacticsPos, i, 3, aa, bb, ScMap.guMap.GetWavePos()[3]);
				
				_uUnit[i].SetObjPos(_vFriendTacticsPos[i]);
			}
		}
		
		//자신 진영을 결성
		if(_isBattleField == false)
		{
			// Enemy offsets are aa = x - 4. For team 2 they are read from formation row 3 (team +
			// 1) and order index 0 (team - 2), which is the row SetUnitAll wrote, and are shifted
			// 24 units along x from the wave position.
			for(i = _nAllFriendCount ; i < _nAllUnitCount ; i++)
			{
				//소환 유닛은 별도 
				if(_uUnit[i].GetTeamNumber() == 0 && 
				   _uUnit[i].GetWaveNum() == 9)
					continue;
				
				int aa = 4 - (8-(int)_vTacticsPosAll[_uUnit[i].GetTeamNumber()+1,_uUnit[i].GetUnitOrder()[_uUnit[i].GetTeamNumber()-2]].x);
				int bb = 4 - (8-(int)_vTacticsPosAll[_uUnit[i].GetTeamNumber()+1,_uUnit[i].GetUnitOrder()[_uUnit[i].GetTeamNumber()-2]].y);
				
				SetTacticsDir(_vFriendTacticsPos, i, 3, aa, bb, ScMap.guMap.GetWavePos()[_uUnit[i].GetTeamNumber()-1] + new Vector3(24.0f, 0.0f, 0.0f) );
				_uUnit[i].SetObjPos(_vFriendTacticsPos[i]
				                    +new Vector3(0.1f, 0.0f, 0.1f)
				                    );
				// The spawn position is saved as the unit's origin.
				_uUnit[i].SetOriginPos(_uUnit[i].GetObjPos());
			}
		}
		
		//우리편 유닛 방향표시기 만들어줌
		for(i = 0 ; i < _nAllFriendCount ; i++)
		{
			_uUnit[i].objMoveDir = (GameObject)GameObject.Instantiate(_pfMoveDir);
			_uUnit[i].objMoveDir.name = "MoveDir_" + _uUnit[i].GetObjUnit().name;
			_uUnit[i].objMoveDir.transform.position = Vector3.zero + new Vector3(0.0f, 1.0f, 0.0f);
			_uUnit[i].objMoveDir.SetActive(false);
		}
		
		// SetTeam and SetUnitSkillInfo run only after every object and leader entry exists.
		SetTeam();
		
		SetUnitSkillInfo();
	}
	
	//맵의 전역 버프 갱신
	public void SetDefMapBuffStatus()
	{
		// Map buffs apply only in normal defence battles, not in battle-field or boss fights.
		if(_isBattleField || _isBossOn)
			return;
		
		//맵 버프 타입
		int nBuffType = ScGData.gData.nDefMapBuffType[_nDefMap];
		//버프 퍼센트
		int nBuffRate = ScGData.gData.nDefMapBuffRate[_nDefMap];
		//버프할 기준 스탯
		int nBuffBase = ScGData.gData.nDefMapBuffBase[_nDefMap];
		
		//적 전체 대상
		for(int i = _nAllFriendCount ; i < _nAllUnitCount ; i++)
		{
			// Dead units and units without objects are skipped, which excludes hidden supporters
			// and summons.
			if(_uUnit[i].GetIsDead() == true)
				continue;
			if(_uUnit[i].GetObjUnit() == null)
				continue;
			
			// The bonus is the base stat at index nBuffBase-20 times the rate percent. For
			// example, a base of 500 at rate 10 adds 50 to stat nBuffType.
			_uUnit[i].SetFinalStatus(nBuffType, 
			                         _uUnit[i].GetUnitBaseStatus(nBuffBase-20)*nBuffRate*0.01f ); 
		}
	}
	/// <summary>
	/// This applies passives from the three friendly leaders of the current tactic (_nTacticsNum),
	/// then from the three enemy leaders in row 3.
	/// </summary>
	public void SetPassiveSkillStatus()
	{
		// 일단 전술에 따라서 그 전술에 관련된 유닛만 영향을 주도록 설계했습니다.
		int i;
		// Each leader must still hold the order value of the slot being checked, and a passive id
		// of 9999 means it has none. Only skill type 1001 is applied, using row 0 of the skill
		// data.
		int bb;
		
		string[] aa = new string[1]{"--"};
		for(i = 0 ; i < 3 ; i++)
		{
			bb = _nTacticsNum;
			// 리더만 패시브 스킬 적용됨
			int nn = _nLeaderUnit[bb,i];
			
			// 전술에 구분 없이 배치된 애들은 제낌
			if( nn == -1)
				continue;
			
			// 배치된 유닛이 부대장인 경우에만
			if(_uUnit[nn].GetUnitOrder()[bb] != i)
				continue;
			
			// 패시브 스킬이 없는 녀석은 제낌
			if(_uUnit[nn].GetPassiveSkillID() == 9999)
				continue;
			
			// 패시브 스킬 실행
			// 일단 1001번만.
			if( ScGData.gData.nUSkillType[ScGData.gData.GetSkillIArrNum(_uUnit[nn].GetPassiveSkillID())] == 1001 )
				ScSkill.guSkill.AddPassiveStatus(nn, 
				                                 1, 
				                                 ScGData.gData.strUSkillData[0, ScGData.gData.GetSkillIArrNum(_uUnit[nn].GetPassiveSkillID())]
				                                 );
		}
		// The second pass reads enemy leaders from _nLeaderUnit row 3, which MakeUnitAll fills for
		// units at or above _nAllFriendCount.
		bb = 3;
		for(i = 3 ; i < 6 ; i++)
		{
			// 리더만 패시브 스킬 적용됨
			int nn = _nLeaderUnit[bb,i-3];
			
			// 전술에 구분 없이 배치된 애들은 제낌
			if(nn == -1)
				continue;
			
			// 배치된 유닛이 부대장인 경우에만
			if(_uUnit[nn].GetUnitOrder()[bb-3] != i-3)
				continue;
			
			// 패시브 스킬이 없는 녀석은 제낌
			if(_uUnit[nn].GetPassiveSkillID() == 9999)
				continue;
			
			// 패시브 스킬 실행
			// 일단 1001번만.
			if( ScGData.gData.nUSkillType[ScGData.gData.GetSkillIArrNum(_uUnit[nn].GetPassiveSkillID())] == 1001 )
				ScSkill.guSkill.AddPassiveStatus(nn, 
				                                 1, 
				                                 ScGData.gData.strUSkillData[0, ScGData.gData.GetSkillIArrNum(_uUnit[nn].GetPassiveSkillID())]
				                                 );
		}
	}
}

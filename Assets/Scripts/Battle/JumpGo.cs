using UnityEngine;
using System.Collections.Generic;

// 게임의 길찾기: 전장을 격자로 나누어 벽과 블록을 돌아가는 길을 찾고, 유닛을 그 길로 움직인다.
namespace EpPathFinding.cs
{
	public class FINDING_CODE
	{
		public enum eGridType
		{
			eStatic	= 0,	// 빈 땅
			eUnit,			// 유닛이 서 있는 칸: 되도록 돌아가지만 지나갈 수 있음
			eWall,			// 벽, 블록: 지나갈 수 없음
		}
	}

	public class JumpGo
	{
		// 격자가 덮는 전장 (x 0~160, z -32~68): 160 x 100 칸이면 한 칸이 1, 블록(3x3 칸)이 3 간격으로 빈틈없이 이어짐
		const float	fFieldX			= 0f;
		const float	fFieldZ			= -32f;
		const float	fFieldSizeX		= 160f;
		const float	fFieldSizeZ		= 100f;

		/// <summary>
		/// Straight and diagonal steps are 1 and about 1.41, scaled by 10 to stay integers.
		/// </summary>
		const int	nCostStraight	= 10;
		const int	nCostDiagonal	= 14;
		/// <summary>
		/// This is added on top of the step cost, so a straight step onto a unit's cell costs 30.
		/// The end cell never pays it.
		/// </summary>
		const int	nCostUnit		= 20;	// 유닛이 서 있는 칸을 지나는 값

		public int arrObjNum;				// 길을 찾는 유닛 번호

		int		_nWidth;
		int		_nHeight;
		float	_fGridSize;
		FINDING_CODE.eGridType[] _eGrid;

		bool	_isStartEnd;
		int		_nStart;
		int		_nEnd;

		List<Vector3>[]	_lPath;				// 유닛마다 찾은 길: 꺾이는 칸의 가운데
		int[]			_nPathState;		// 0: 길 없음, 1: 가는 중, 2: 도착, 99: 막혀서 못 감

		// 탐색용
		int[]		_nCost;
		int[]		_nParent;
		int[]		_nOpenMark;
		int[]		_nCloseMark;
		int			_nSearchMark;
		List<int>	_lOpen;
		List<int>	_lOpenF;

		/// <summary>
		/// The first four entries are straight steps and the last four are diagonal, and the search
		/// treats d &gt;= 4 as diagonal.
		/// </summary>
		static readonly int[] _nDirX = { 1, -1, 0, 0, 1, 1, -1, -1 };
		static readonly int[] _nDirY = { 0, 0, 1, -1, 1, -1, 1, -1 };

		public JumpGo(int nWidth, int nHeight, int nMaxObj)
		{
			_nWidth		= nWidth;
			_nHeight	= nHeight;
			// The larger cell size keeps both sides of the field covered. 160 by 100 cells give
			// size 1; 80 by 100 give max(2, 1) = 2, and the grid then spans 200 in z.
			_fGridSize	= System.Math.Max(fFieldSizeX / nWidth, fFieldSizeZ / nHeight);

			_eGrid		= new FINDING_CODE.eGridType[nWidth * nHeight];
			_nCost		= new int[nWidth * nHeight];
			_nParent	= new int[nWidth * nHeight];
			_nOpenMark	= new int[nWidth * nHeight];
			_nCloseMark	= new int[nWidth * nHeight];
			_lOpen		= new List<int>();
			_lOpenF		= new List<int>();

			_lPath		= new List<Vector3>[nMaxObj];
			_nPathState	= new int[nMaxObj];
			for(int i = 0; i < nMaxObj; i++)
				_lPath[i] = new List<Vector3>();
		}

		//벽과 블록, 유닛의 자리를 격자에 올림. 벽은 격자를 비울 때까지 남음
		public void SetNeviMesh(int nX, int nY, FINDING_CODE.eGridType eType)
		{
			if(nX < 0 || nY < 0 || nX >= _nWidth || nY >= _nHeight)
				return;
			// Only a wall replaces a wall, and a wall leaves only through SetGridTypeClean.
			if(_eGrid[nY * _nWidth + nX] == FINDING_CODE.eGridType.eWall && eType != FINDING_CODE.eGridType.eWall)
				return;

			_eGrid[nY * _nWidth + nX] = eType;
		}

		//격자를 모두 빈 땅으로
		public void SetGridTypeClean()
		{
			for(int i = 0; i < _eGrid.Length; i++)
				_eGrid[i] = FINDING_CODE.eGridType.eStatic;
		}

		//유닛이 가던 길을 지움
		public void ClearGridList(int nIndex)
		{
			_lPath[nIndex].Clear();
			_nPathState[nIndex] = 0;
		}

		//월드 좌표 → 격자 좌표 (반올림은 부르는 쪽에서). 모든 웨이브가 같은 격자를 씀
		public Vector2 MathV3ToGrid(Vector3 vPos, int nWave)
		{
			return new Vector2(Mathf.Clamp((vPos.x - fFieldX) / _fGridSize, 0f, _nWidth - 1),
			                   Mathf.Clamp((vPos.z - fFieldZ) / _fGridSize, 0f, _nHeight - 1));
		}

		Vector3 MathGridToV3(int nCell)
		{
			// This gives the cell's corner, which is the point the callers' rounding maps to. Cell
			// 205 on a 160-wide grid at size 1 is x 45, z -31.
			return new Vector3(fFieldX + (nCell % _nWidth) * _fGridSize, 0f, fFieldZ + (nCell / _nWidth) * _fGridSize);
		}

		//출발, 도착 칸. 격자 밖이거나 도착 칸이 벽이면 0
		public int SetStartEnd(int nStartX, int nStartY, int nEndX, int nEndY)
		{
			_isStartEnd = false;

			if(nStartX < 0 || nStartY < 0 || nStartX >= _nWidth || nStartY >= _nHeight)
				return 0;
			if(nEndX < 0 || nEndY < 0 || nEndX >= _nWidth || nEndY >= _nHeight)
				return 0;

			_nStart	= nStartY * _nWidth + nStartX;
			_nEnd	= nEndY * _nWidth + nEndX;

			// Only the end cell is tested for walls, so a start on a wall is still searched from.
			if(_eGrid[_nEnd] == FINDING_CODE.eGridType.eWall)
				return 0;

			_isStartEnd = true;
			return 1;
		}

		//A* 탐색 (8방향, 벽 모서리는 못 가로지름). 길은 꺾이는 칸(점프 포인트)만 남김
		public void Search_JumpPoint(int nIndex)
		{
			arrObjNum = nIndex;
			_lPath[nIndex].Clear();
			// This is set before the checks, so a failed SetStartEnd or an open list that runs dry
			// leaves the unit at 99.
			_nPathState[nIndex] = 99;

			if(_isStartEnd == false)
				return;

			_nSearchMark++;
			_lOpen.Clear();
			_lOpenF.Clear();

			_nCost[_nStart]		= 0;
			_nParent[_nStart]	= -1;
			_nOpenMark[_nStart]	= _nSearchMark;
			PushOpen(_nStart, MathHeuristic(_nStart));

			while(_lOpen.Count > 0)
			{
				int nNode = PopOpen();

				// A cell can sit in the heap more than once after its cost drops, and the older
				// copy is skipped here.
				if(_nCloseMark[nNode] == _nSearchMark)
					continue;
				_nCloseMark[nNode] = _nSearchMark;

				if(nNode == _nEnd)
				{
					SetPath(nIndex);
					return;
				}

				int nX = nNode % _nWidth;
				int nY = nNode / _nWidth;

				for(int d = 0; d < 8; d++)
				{
					int nNextX = nX + _nDirX[d];
					int nNextY = nY + _nDirY[d];

					if(nNextX < 0 || nNextY < 0 || nNextX >= _nWidth || nNextY >= _nHeight)
						continue;

					int nNext = nNextY * _nWidth + nNextX;

					if(_nCloseMark[nNext] == _nSearchMark)
						continue;
					if(_eGrid[nNext] == FINDING_CODE.eGridType.eWall)
						continue;

					int nCost = _nCost[nNode] + nCostStraight;
					if(d >= 4)
					{
						// No corner cutting: a diagonal is taken only when neither side cell is a
						// wall.
						if(_eGrid[nY * _nWidth + nNextX] == FINDING_CODE.eGridType.eWall || _eGrid[nNextY * _nWidth + nX] == FINDING_CODE.eGridType.eWall)
							continue;
						nCost = _nCost[nNode] + nCostDiagonal;
					}
					if(_eGrid[nNext] == FINDING_CODE.eGridType.eUnit && nNext != _nEnd)
						nCost += nCostUnit;

					if(_nOpenMark[nNext] == _nSearchMark && _nCost[nNext] <= nCost)
						continue;

					_nOpenMark[nNext]	= _nSearchMark;
					_nCost[nNext]		= nCost;
					_nParent[nNext]		= nNode;
					PushOpen(nNext, nCost + MathHeuristic(nNext));
				}
			}
		}

		int MathHeuristic(int nNode)
		{
			// Octile distance: 10 per step on the longer axis plus 4 per step on the shorter one.
			// For example, dx 5 and dy 2 give 58, and this never exceeds the real cost.
			int nDX = System.Math.Abs(nNode % _nWidth - _nEnd % _nWidth);
			int nDY = System.Math.Abs(nNode / _nWidth - _nEnd / _nWidth);

			if(nDX > nDY)
				return nCostStraight * nDX + (nCostDiagonal - nCostStraight) * nDY;
			return nCostStraight * nDY + (nCostDiagonal - nCostStraight) * nDX;
		}

		//도착 칸에서 거슬러 올라가며 방향이 바뀌는 칸만 길에 넣음
		void SetPath(int nIndex)
		{
			List<int> lCell = new List<int>();
			for(int n = _nEnd; n != _nStart; n = _nParent[n])
				lCell.Add(n);
			lCell.Reverse();

			int nPrev = _nStart;
			for(int i = 0; i < lCell.Count; i++)
			{
				if(i < lCell.Count - 1)
				{
					int nNext = lCell[i + 1];
					// Equal index differences mean the same direction, as with cells 0, 1, 2 on
					// one row, so the middle cell is dropped. The last cell is always kept.
					if(lCell[i] - nPrev == nNext - lCell[i])
					{
						nPrev = lCell[i];
						continue;
					}
				}
				_lPath[nIndex].Add(MathGridToV3(lCell[i]));
				nPrev = lCell[i];
			}

			// The list is empty only when start and end are the same cell.
			if(_lPath[nIndex].Count == 0)
				_lPath[nIndex].Add(MathGridToV3(_nEnd));

			_nPathState[nIndex] = 1;
		}

		void PushOpen(int nNode, int nF)
		{
			int i = _lOpen.Count;
			_lOpen.Add(nNode);
			_lOpenF.Add(nF);

			while(i > 0)
			{
				// This is a min-heap on F kept in two parallel lists, where the parent of slot i
				// is (i - 1) / 2.
				int nUp = (i - 1) / 2;
				if(_lOpenF[nUp] <= _lOpenF[i])
					break;
				SwapOpen(i, nUp);
				i = nUp;
			}
		}

		int PopOpen()
		{
			int nNode = _lOpen[0];
			int nLast = _lOpen.Count - 1;

			SwapOpen(0, nLast);
			_lOpen.RemoveAt(nLast);
			_lOpenF.RemoveAt(nLast);

			int i = 0;
			while(true)
			{
				int nL = i * 2 + 1;
				int nR = nL + 1;
				int nMin = i;

				if(nL < _lOpen.Count && _lOpenF[nL] < _lOpenF[nMin]) nMin = nL;
				if(nR < _lOpen.Count && _lOpenF[nR] < _lOpenF[nMin]) nMin = nR;
				if(nMin == i)
					break;
				SwapOpen(i, nMin);
				i = nMin;
			}
			return nNode;
		}

		void SwapOpen(int a, int b)
		{
			int nTemp = _lOpen[a];	_lOpen[a] = _lOpen[b];		_lOpen[b] = nTemp;
			nTemp = _lOpenF[a];		_lOpenF[a] = _lOpenF[b];	_lOpenF[b] = nTemp;
		}

		//찾은 길을 따라 유닛의 속도로 움직임
		//1: 길 없음(찾아야 함), 0: 가는 중, 2: 도착, 99: 막혀서 못 감
		public int ProcJumpMove(ScUnit uUnit, Transform trUnit, int nIndex)
		{
			// Path state 0 reports 1 so the caller starts a search; 2 and 99 pass through
			// unchanged.
			if(_nPathState[nIndex] != 1)
			{
				if(_nPathState[nIndex] == 0)
					return 1;
				return _nPathState[nIndex];
			}

			Vector3 vNext = _lPath[nIndex][0];
			// Only x and z follow the path; the unit keeps its own height.
			vNext.y = trUnit.position.y;

			float fMove = uUnit.GetMoveSpeed() * ScUnitMain.guUnitMain.fBattleDeltaTime;

			// On arrival the unit snaps to the point, and the rest of this call's movement is
			// lost. At speed 6 and delta 0.05, a unit moves 0.3 per call.
			if(Vector3.Distance(trUnit.position, vNext) <= fMove)
			{
				trUnit.position = vNext;
				_lPath[nIndex].RemoveAt(0);

				if(_lPath[nIndex].Count == 0)
				{
					_nPathState[nIndex] = 2;
					return 2;
				}
				return 0;
			}

			trUnit.LookAt(vNext);
			trUnit.position = trUnit.position + (vNext - trUnit.position).normalized * fMove;
			return 0;
		}

		//나는 유닛: 벽을 넘어 곧장 감. 0: 가는 중, 2: 도착
		public int ProcFlyMove(ScUnit uUnit, Transform trUnit, Vector3 vTarget)
		{
			vTarget.y = trUnit.position.y;

			float fMove = uUnit.GetMoveSpeed() * ScUnitMain.guUnitMain.fBattleDeltaTime;

			if(Vector3.Distance(trUnit.position, vTarget) <= fMove)
			{
				trUnit.position = vTarget;
				return 2;
			}

			trUnit.LookAt(vTarget);
			trUnit.position = trUnit.position + (vTarget - trUnit.position).normalized * fMove;
			return 0;
		}
	}
}

using System.Collections.Generic;
using EpPathFinding.cs;
using UnityEngine;
using Xunit;

// The game's own path finder (EpPathFinding.cs.JumpGo) that every battle's movement rests on,
// on the grid the battle makes (ScUnitMain: 160 x 100 cells over the field).
public class PathFindingTests
{
	readonly HashSet<int> _walls = new HashSet<int>();

	static int Cell(JumpGo jumpGo, Vector3 vPos)
	{
		// The 0 passed here is the same slot index used by Search_JumpPoint and ProcJumpMove.
		Vector2 v = jumpGo.MathV3ToGrid(vPos, 0);
		// Packs a cell into one int as row * 1000 + column, for example column 12 of row 7 gives
		// 7012. This stays unique while columns stay below 1000, and the grid is 160 wide.
		return (int)Mathf.Round(v.y) * 1000 + (int)Mathf.Round(v.x);
	}

	static JumpGo MakeGrid(out ScUnit unit, out Transform trUnit, Vector3 vStart)
	{
		Engine.Reset();

		// the battle's ScUnitMain gives the frame step; kept inactive so that its Awake does not look for the battle UI
		GameObject objMain = new GameObject("Battle Mgr");
		objMain.SetActive(false);
		ScUnitMain.guUnitMain = objMain.AddComponent<ScUnitMain>();
		ScUnitMain.guUnitMain.fBattleDeltaTime = 0.05f;

		unit = ScriptableObject.CreateInstance<ScUnit>();
		unit.StartUnit(0);
		unit.SetMoveSpeed(6f);

		trUnit = new GameObject("ff0").transform;
		trUnit.position = vStart;

		// The grid is 160 x 100 cells, the same as the battle's.
		return new JumpGo(160, 100, 350);
	}

	void SetWall(JumpGo jumpGo, float fX, float fZ)
	{
		Vector2 v = jumpGo.MathV3ToGrid(new Vector3(fX, 0f, fZ), 0);
		// The same rounding as in Cell keeps the wall set and the marked grid on the same cells.
		jumpGo.SetNeviMesh((int)Mathf.Round(v.x), (int)Mathf.Round(v.y), FINDING_CODE.eGridType.eWall);
		_walls.Add(Cell(jumpGo, new Vector3(fX, 0f, fZ)));
	}

	static int SetStartEnd(JumpGo jumpGo, Vector3 vStart, Vector3 vEnd)
	{
		Vector2 s = jumpGo.MathV3ToGrid(vStart, 0);
		Vector2 e = jumpGo.MathV3ToGrid(vEnd, 0);
		return jumpGo.SetStartEnd((int)Mathf.Round(s.x), (int)Mathf.Round(s.y), (int)Mathf.Round(e.x), (int)Mathf.Round(e.y));
	}

	[Fact]
	public void UnitWalksAroundAWallToItsTarget()
	{
		Vector3 vStart = new Vector3(30f, 0f, 10f);
		Vector3 vEnd = new Vector3(70f, 0f, 10f);
		JumpGo jumpGo = MakeGrid(out ScUnit unit, out Transform trUnit, vStart);

		// a wall across the straight way at x = 50, open only above z = 40
		for (float z = -32f; z <= 40f; z += 0.25f)
			SetWall(jumpGo, 50f, z);

		// The path can only be searched once both ends are accepted, which is a return of 1.
		Assert.Equal(1, SetStartEnd(jumpGo, vStart, vEnd));
		jumpGo.arrObjNum = 0;
		jumpGo.Search_JumpPoint(0);

		int nResult = 0;
		float fMaxZ = vStart.z;
		// ProcJumpMove returns 0 while the unit is still moving, so the loop stops on the first
		// other result. The loop is capped at 10,000 frames of 0.05 s each.
		for (int i = 0; i < 10000 && nResult == 0; i++)
		{
			nResult = jumpGo.ProcJumpMove(unit, trUnit, 0);

			// never inside the wall's cells
			Assert.False(_walls.Contains(Cell(jumpGo, trUnit.position)), "walked through the wall at " + trUnit.position);
			if (trUnit.position.z > fMaxZ) fMaxZ = trUnit.position.z;
		}

		// A return of 2 is the arrival.
		Assert.Equal(2, nResult);
		Assert.True(Vector3.Distance(trUnit.position, vEnd) < 1f, "stopped at " + trUnit.position);
		// Rising above z = 40 shows that the path went round the wall's open end.
		Assert.True(fMaxZ > 40f, "did not go round the wall's end");
	}

	[Fact]
	public void TargetWalledOffIsNotReachable()
	{
		Vector3 vStart = new Vector3(30f, 0f, 10f);
		Vector3 vEnd = new Vector3(70f, 0f, 10f);
		JumpGo jumpGo = MakeGrid(out ScUnit unit, out Transform trUnit, vStart);

		// a closed ring of walls round the target
		for (float d = -3f; d <= 3f; d += 0.25f)
		{
			SetWall(jumpGo, vEnd.x + d, vEnd.z - 3f);
			SetWall(jumpGo, vEnd.x + d, vEnd.z + 3f);
			SetWall(jumpGo, vEnd.x - 3f, vEnd.z + d);
			SetWall(jumpGo, vEnd.x + 3f, vEnd.z + d);
		}

		Assert.Equal(1, SetStartEnd(jumpGo, vStart, vEnd));
		jumpGo.arrObjNum = 0;
		jumpGo.Search_JumpPoint(0);

		// A return of 99 means no path was found, and the unit has not moved at all.
		Assert.Equal(99, jumpGo.ProcJumpMove(unit, trUnit, 0));
		Assert.Equal(vStart, trUnit.position);
	}
}

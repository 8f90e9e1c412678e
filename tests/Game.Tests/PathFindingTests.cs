using EpPathFinding.cs;
using UnityEngine;
using Xunit;

// The game's own path finder (EpPathFinding.cs.JumpGo) that every battle's movement rests on,
// on the grid size the battle uses (128 x 96 cells over the field).
public class PathFindingTests
{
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

		return new JumpGo(128, 96, 350);
	}

	static void SetWall(JumpGo jumpGo, float fX, float fZ)
	{
		Vector2 v = jumpGo.MathV3ToGrid(new Vector3(fX, 0f, fZ), 0);
		jumpGo.SetNeviMesh((int)Mathf.Round(v.x), (int)Mathf.Round(v.y), FINDING_CODE.eGridType.eWall);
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
		for (int z = -32; z <= 40; z++)
			SetWall(jumpGo, 50f, z);

		Assert.Equal(1, SetStartEnd(jumpGo, vStart, vEnd));
		jumpGo.arrObjNum = 0;
		jumpGo.Search_JumpPoint(0);

		int nResult = 0;
		float fMaxZ = vStart.z;
		for (int i = 0; i < 10000 && nResult == 0; i++)
		{
			nResult = jumpGo.ProcJumpMove(unit, trUnit, 0);

			// never inside the wall's cells
			Assert.False(Mathf.Abs(trUnit.position.x - 50f) < 0.5f && trUnit.position.z < 40.5f, "walked through the wall at " + trUnit.position);
			if (trUnit.position.z > fMaxZ) fMaxZ = trUnit.position.z;
		}

		Assert.Equal(2, nResult);
		Assert.True(Vector3.Distance(trUnit.position, vEnd) < 1f, "stopped at " + trUnit.position);
		Assert.True(fMaxZ > 40f, "did not go round the wall's end");
	}

	[Fact]
	public void TargetWalledOffIsNotReachable()
	{
		Vector3 vStart = new Vector3(30f, 0f, 10f);
		Vector3 vEnd = new Vector3(70f, 0f, 10f);
		JumpGo jumpGo = MakeGrid(out ScUnit unit, out Transform trUnit, vStart);

		// a closed ring of walls round the target
		for (int d = -3; d <= 3; d++)
		{
			SetWall(jumpGo, vEnd.x + d, vEnd.z - 3f);
			SetWall(jumpGo, vEnd.x + d, vEnd.z + 3f);
			SetWall(jumpGo, vEnd.x - 3f, vEnd.z + d);
			SetWall(jumpGo, vEnd.x + 3f, vEnd.z + d);
		}

		Assert.Equal(1, SetStartEnd(jumpGo, vStart, vEnd));
		jumpGo.arrObjNum = 0;
		jumpGo.Search_JumpPoint(0);

		Assert.Equal(99, jumpGo.ProcJumpMove(unit, trUnit, 0));
		Assert.Equal(vStart, trUnit.position);
	}
}

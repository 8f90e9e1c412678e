using UnityEngine;

// 방어맵의 블록(벽) 한 칸 : ScUnitMain.SetBlock 이 만들고 SetMathBlock 이 길찾기 그리드에 올린다
public class ScBlock
{
	public GameObject objBlock;		// 블록 오브젝트
	public Vector3 vPos;			// 월드 위치
	/// <summary>
	/// These are cells of the tactics board, not of the JumpGo grid.
	/// </summary>
	public int nTacticsX;			// 전술판 가로 칸 (0~8)
	public int nTacticsZ;			// 전술판 세로 칸 (0~5)
}

// ScUnit.GetTeamNumber: 적 유닛은 2 로 만듦 (ScUnitMain.SetUnitAll)
public enum ETEAM
{
	/// <summary>
	/// Must stay equal to the team number given to enemy units, since team numbers are compared as
	/// plain values.
	/// </summary>
	ENEMY	= 2,
}

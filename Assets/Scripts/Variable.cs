// 클라이언트 공용 값
public class Variable
{
	/// <summary>
	/// As a const, the value is compiled into each caller, so changing it needs rebuilding them.
	/// </summary>
	public const string Client_Ver = "1.0.3";		// 클라이언트 버전 (ScGData.CheckGameVer 에서 서버 버전과 비교)
}

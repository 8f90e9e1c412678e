// 버프 번호와 유닛 상태 번호 (ScBuffMgr, ScUnit)

// ScUnit._arrBuffTime[40] 의 번호: 홀수 버프, 짝수 디버프 (n, n+1 이 한 쌍)
public enum EBUFF
{
	EBUFF_CANTATTACK	= 16,
	EBUFF_STUN			= 18,	// 저항 17/18 (ScUnit._nResStun)
	EBUFF_STEALTH		= 31,	// 은신 (ScUnit.SetUnitStatus 31: _isHide)
	/// <summary>
	/// Shares the value 31 with EBUFF_STEALTH, so both names compare equal as one buff.
	/// </summary>
	EBUFF_BERSERK		= 31,	// 은신 연출: HideUnitColorEff / ResetUnitColorEff
}

// ScUnit.SetState / GetState 번호 (ScState.ProcAniState 와 같음)
public enum EUnitState
{
	ES_STOP	= 0,
	ES_MOVE	= 1,
	ES_WIN	= 6,
}

public enum BuffList
{
	Hide	= 31,
}

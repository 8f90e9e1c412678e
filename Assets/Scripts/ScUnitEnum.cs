// 전투 상태 번호 (ScUnitMain)

// _nProcWaveState: 100 전투 중, 100 초과 결과 처리
public enum E_PROC_WAVE_STATE
{
	E_RESULT_02	= 102,	// 한쪽이 전멸: 결과로
}

// ScState.ProcAniState 의 case 번호
public enum E_UNITSTATE
{
	E_IDLE		= 0,
	E_DEAD		= 3,
	E_RES_WIN	= 6,
}

// 부대장 수 (전술마다 0~2번)
public enum E_UNITNUMBER
{
	E_MAX	= 3,
}

// _nProcResultState: 0 결과 없음, 이후 차례로 진행
public enum E_RESULT_STATE
{
	E_NON	= 0,
	E_RS_00,
	E_RS_01,
	E_RS_02,
	E_RS_03,
	E_RS_04,	// 승리
	E_RS_05,	// 패배
}

public enum ENUM_SAVE_INFO
{
	eMAX_STAGENUM	= 144,	// 미션 스테이지 수 (ScUserData.nMissionRank)
}

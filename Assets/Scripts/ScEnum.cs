// ScMissionMain, ScTopMenu, ScUnitPowerUp 의 번호

// ScGData.nBattleType
public enum ScBattleType
{
	eNormal			= 0,	// 미션
	eArenaSkirmish	= 1,	// 아레나
	/// <summary>
	/// Values are not contiguous (2 and 4 are unused), so stored numbers map by value, not by
	/// position.
	/// </summary>
	eFriendPlayer	= 3,	// 친구 대전
	eLabyrinth		= 5,	// 미궁
	eTutorial		= 6,	// 튜토리얼
	eBattleField	= 7,	// 전장
}

// ScMissionMain._nMissionState (차례로 진행) 와 ScUserData.nNowScene
public enum ScSceneKinds
{
	eNowAdventureLoad	= 0,
	eBattle				= 1,
	eEnd				= 2,
	eEnter				= 3,
	eWave				= 4,

	/// <summary>
	/// Shares the value 2 with eEnd; the two belong to different fields, so compare only within the
	/// field in use.
	/// </summary>
	eAdventure			= 2,	// nNowScene: 스테이지씬 (ScGData.STAGESCENE)
}

// 전투 시작 통신 번호 (ScNetMgr.SelectUrl)
public enum NetProgram
{
	NET_REQ_DATA_START_LABYRINTH	= 3301,		// 미궁 몹 데이터
	NET_REQ_DATA_START_BATTLEFIELD	= 3401,		// 전장 몹 데이터
	NET_REQ_DATA_START_DUNGEON		= 4002,		// 미션 몹 데이터
	NET_REQ_DATA_START_ARENA		= 5010,		// 아레나
}

// ScLoadScenario.lStageScenario[스테이지] 의 번호 (Stage.xml wave1, wave2, wave3)
public enum ScScenarioKinds
{
	eBeforeBattle	= 0,
	eEncountBoss	= 1,
	eClearBoss		= 2,
}

// ScGData.MenuDepth (ScMainMenu.SetMenuActive 의 case)
public enum ENUM_SCENE_STEP
{
	STEP_MAIN						= 0,
	STEP_MAIN_UNIT					= 1,
	STEP_MAIN_SHOP					= 2,
	STEP_MAIN_BATTLESELECT			= 3,
	STEP_MAIN_UNITINFO				= 4,
	STEP_MAIN_POWERUP				= 5,
	STEP_MAIN_UNITFUSION			= 6,
	STEP_MAIN_UNITAWAKENING			= 7,
	STEP_MAIN_UNITEVOLUTION			= 8,
	STEP_MAIN_ITEM					= 9,
	STEP_MAIN_ITEM_POWERUP			= 10,
	STEP_MAIN_QUEST					= 11,	// 일반 퀘스트
	STEP_MAIN_PERIODQUEST			= 12,	// 기간 퀘스트
	STEP_MAIN_MAIL					= 13,
	STEP_MAIN_FRIEND_LIST			= 14,
	STEP_MAIN_FRIEND_VISIT			= 15,
	STEP_MAIN_OTHERPROFILE			= 16,
	STEP_MAIN_BATTLE				= 17,
	STEP_MAIN_DICTIONARY			= 18,
	STEP_MAIN_ARENA					= 19,
	STEP_MAIN_ARENA_SET				= 20,
	STEP_MAIN_LABYRINTH				= 21,
	STEP_MAIN_BATTLEFIELD			= 22,
}

// ScSound.AudClipEff 번호
public enum CSound_List
{
	ButtonClick		= 5,
	ButtonCancel	= 6,
	PowerUp			= 9,
}

// ScSound.SoundPlay 의 nType
public enum CSound_Type_List
{
	/// <summary>
	/// Takes its value from the ScSound constant and follows it if that constant changes.
	/// </summary>
	Effect_Sound	= ScSound.SOURCE_LOOP,
}

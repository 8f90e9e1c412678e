// ScUnitMenu 의 번호

// 튜토리얼 단계 (ScTutorial.GetTutorialStep)
public enum TutorialStep
{
	clickTacticsBoard	= 14,	// 전술판의 유닛 빼기
	clickTacticsBoard2	= 15,	// 유닛 리스트에서 전술판으로 (ScUnitListMenu: 15, 20, 28 만 받음)
	clickDetail			= 20,	// 유닛 상세
	startTactical		= 22,	// 전술 저장(2201) 후
	clickPowerUp		= 27,	// 강화 버튼 (다음 28: 재료 선택)
}

// WaitNextTutorialStep 의 첫 인자 (다른 호출과 같이 2)
public enum EventKind
{
	exitUnitMenu	= 2,
}

// ScGData.MenuDepth (ScMainMenu.SetMenuActive 의 case)
public enum SceneInformation
{
	exitUnitMenu		= 4,	// 유닛 상세
	exitPowerupMenu		= 5,
	exitFusionMenu		= 6,
	exitAwakeningMenu	= 7,
	exitEvolutionMenu	= 8,
	exitEquipMenu		= 9,
}

// ScUserData.nImgNum (ScTown 과 같은 번호)
public enum CharacterKind
{
	Morgana	= 21,
	Beradin	= 31,
}

// ScSound.SoundPlay 의 nType
public enum SeKind
{
	/// <summary>
	/// The value comes from ScSound.SOURCE_LOOP, so that must stay a compile-time integer constant,
	/// and changing it there silently changes this member too.
	/// </summary>
	templNum	= ScSound.SOURCE_LOOP,
}

// ScClientSaveData.nClientSaveData[2, n]
public enum SaveKind
{
	unitMenu_sort	= 4,	// 유닛 메뉴 정렬 (ScUnitListMenu)
}

// nWhatClick: 2 전술판 유닛, 3 상세 화면
public enum DragKind
{
	/// <summary>
	/// Value 1 sits beside the 2 and 3 listed above, so the three must stay distinct.
	/// </summary>
	unitListCard	= 1,
}

// ScPopUpMenu.SetTradePopUp 번호
public enum ServerKind
{
	sell	= 8,	// 유닛 판매
}

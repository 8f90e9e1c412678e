// ScLabyrinthMenu 의 번호

// 미궁 팀 (팀 1, 팀 2) 과 그 저장 위치 nClientSaveData[2, value]
public enum eLabyrinth_Tactics
{
	one		= 0,
	two		= 1,
	/// <summary>
	/// Column of nClientSaveData row 2 where the team is stored.
	/// </summary>
	value	= 10,
}

public enum eSaveData
{
	SaveData_MenuTrans	= 2,
}

// ScGData.MenuDepth (ScMainMenu.SetMenuActive 의 case)
public enum MainMenu_State
{
	Unit	= 1,
}

// ScPopUpMenu.SetConfirmPopUp 번호
public enum ConfirmPopUp_Menu
{
	Labyrinth_Repeat	= 28,	// 확인 → EventPopupMenu(51)
}

// ScTown 의 번호

// ScGData.MenuDepth (ScMainMenu.SetMenuActive 의 case)
public enum eDepth
{
	UnitMenu	= 1,
	ShopMenu	= 2,
	MailMenu	= 13,
	FriendMenu	= 14,
}

// ScLoadAsset.pfUI 번호
public enum eL_UI_PREFAB
{
	MainBgImg	= 0,
}

public enum eNetCallBack
{
	GetNormalQuestData	= 11,		// ScQuest.SetNetQuestData 가 여는 메뉴 (일반 퀘스트)
	CheckDefenderUpdate	= 10300,	// 추천 코드 (ScNetMgr.SelectUrl)
}

// ScShopMenu.EventShopMenuButton 탭 번호
public enum eShopMenuType
{
	Gem		= 3,	// 샤드
	Free	= 4,
}

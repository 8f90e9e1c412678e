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

// ScShopMenu.EventShopMenuButton 탭 번호
public enum eShopMenuType
{
	Shard	= 3,
	Free	= 4,
}

// 씬 이름 (ToString 으로 씀)
public enum Scenes
{
	/// <summary>
	/// Names are passed through ToString as scene names, so they must match the scenes exactly.
	/// </summary>
	SnEmptyLoading,
	SnBattle,
}

// 장비 승급 방식 (7202 로 보냄)
public enum itemUPeventType
{
	/// <summary>
	/// Sent as int to ResultItempPromotion.
	/// </summary>
	NORMAL	= 0,	// 일반 승급
	REFINE	= 1,	// 정련 승급
}

// 상점 아이템 ID
public enum ePurchaseType
{
	/// <summary>
	/// Used with the 999 medal cap check in ACTION_WATCH_AD.
	/// </summary>
	MEDAL9	= 11003,	// 메달 보상 (보유 999 제한)
}

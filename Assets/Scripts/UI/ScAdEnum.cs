// ScPopUpMenu.SetMessagePopUp 의 nType
public enum POPUP_STATE
{
	/// <summary>
	/// CLOSE takes its value from ScPopUpMenu.POPUP_NONE, so changing that constant changes it too.
	/// </summary>
	CLOSE	= ScPopUpMenu.POPUP_NONE,
}

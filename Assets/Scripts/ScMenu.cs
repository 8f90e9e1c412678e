// 메뉴 공용 값
public class ScMenu
{
	// 퀘스트 그룹 번호 (ScQuest : 10 일일, 11 주간, 12 월간)
	public enum QUEST_GROUP
	{
		/// <summary>
		/// These numbers must stay equal to the group numbers ScQuest uses; changing one breaks
		/// that match.
		/// </summary>
		DAILY = 10,
		WEEKLY = 11,
		MONTH = 12
	}
}

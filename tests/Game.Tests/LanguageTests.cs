using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The language job: the start's persistent objects load English, and texts show their key's string.
public class LanguageTests
{
	[Fact]
	public void StartLoadsEnglishAndTextsShowTheirKeys()
	{
		GameRun.StartScene("SnLoading");
		ScLoadLanguage lang = ScLoadLanguage.gLoadLanguage;
		Assert.Equal("English", lang.strSystemLanguage);
		Assert.Equal("Notice", lang.getString("tx_PopUp_Title_Message"));
		// A key the table lacks gives an empty string, not the key itself.
		Assert.Equal(string.Empty, lang.getString("tx_No_Such_Key"));

		// The label's object name is the key ScLocalizebyName looks up.
		GameObject label = new GameObject("tx_PopUp_Title_Message");
		label.AddComponent<Text>();
		label.AddComponent<ScLocalizebyName>();
		// The text is only set once a frame has run.
		Engine.Frame();
		Assert.Equal("Notice", label.GetComponent<Text>().text);
	}
}

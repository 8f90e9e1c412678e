using UnityEngine;
using Xunit;

// The device's save data (ScClientSaveData): what the game writes is what its next start loads.
public class SaveDataTests
{
	[Fact]
	public void TermsAgreedOnceAreNotAskedAtTheNextStart()
	{
		GameRun.ToLogin();
		GameRun.StartScene("SnLoading");
		// Column 14 of row 2 holds 1 once the terms were agreed in an earlier run.
		Assert.Equal(1, ScClientSaveData.gSaveData.nClientSaveData[2, 14]);
		Assert.True(Engine.RunUntil(() => ScLoading.guLoading.nLoadingState == 4, 60f));
		Assert.Null(GameObject.Find("PopUpMenu/PopUpMenu UI/Agreement_PopUp"));
	}
}

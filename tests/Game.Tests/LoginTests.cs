using UnityEngine;
using Xunit;

// Log in, join, and the base data load, from the start's first scene against the server stand-in.
public class LoginTests
{
	[Fact]
	public void GuestReachesTheTownWithTheServersMoney()
	{
		GameRun.ToTown();
		Assert.Equal("10,000", GameRun.Text("Canvas Mgr/TopMenu/TopMenu UI/GoldData/tx_Num"));
		Assert.Equal("100", GameRun.Text("Canvas Mgr/TopMenu/TopMenu UI/ShardData/tx_Num"));
		Assert.Empty(Engine.Errors);
	}
}

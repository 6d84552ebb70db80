using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest
{
	[Fact]
	public void FirstLaunchTopsCoinsUpTo100()
	{
		Load("MainMenu");
		Assert.Equal(100, Coins);
		Assert.Equal("Your Coins : 100", Text("coinsText"));
		Coins = 250;
		Host.Frame();
		Assert.Equal("\t250", Text("coinsTextMain"));
	}
}

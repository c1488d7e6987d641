using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void StartLoadsDataAndSaveThenMainSceneWithMusic()
	{
		Assert.Contains("no save data", BootLog);
		Assert.Contains("* music music_main", BootLog);
		Assert.Equal("mainScene", Application.loadedLevelName);
		Assert.Equal(6, GameController.magicItemInfo.Count);
		Assert.Equal(100, GameController.inAppPurchaseInfo["0.99"]);
		Assert.Equal(200, Saved().coins);
		// a copy of the controller, as a scene reload would bring, removes itself and keeps the first
		GameController first = GameController.GetGameController();
		Object.Instantiate(first);
		Assert.Same(first, GameController.GetGameController());
	}
}

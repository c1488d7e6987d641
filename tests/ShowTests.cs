/*
 * Tests the show stage. ToStage gives 200 coins, picks Item0 and Item1 on the item page and
 * confirms, which loads showStage, then clears the log. The tests tap the curtain, pause and
 * resume with Option, and return to the main scene. Restore runs in finally: it resets timeScale
 * and the show state, and reloads the main scene when another scene is loaded.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShowTests : PlayTest
{
	static void ToStage()
	{
		SetCoins(200);
		FreshMain();
		// At the end the coin display reads 170, so the two items cost 30 together out of the 200.
		Play("tap ToItemPage", "wait 1", "tap Item0", "tap Item1", "tap Confirm", "wait 1");
		Assert.Equal("showStage", Application.loadedLevelName);
		Host.Log.Clear();
	}

	static void Restore()
	{
		Time.timeScale = 1;
		GameController.resetShow();
		if (Application.loadedLevelName != "mainScene")
			FreshMain();
	}

	[Fact]
	public void CurtainTapsThenTheComboShowThenBackToMain()
	{
		try {
			ToStage();
			Transform left = GameObject.Find("CurtainLeft").transform;
			// Each of the first two taps plays a curtain sound and the tap prompt stays. The third
			// tap opens the curtain and plays no sound, so the count stays at 2.
			Play("tap Curtain", "tap Curtain");
			Assert.True(Saw("* sound curtain_tap1"));
			Assert.True(Saw("* sound curtain_tap0"));
			Assert.True(Shown("TapText"));
			Assert.DoesNotContain(Clips("Pet"), c => c.StartsWith("show"));
			Play("tap Curtain", "wait 1.5");
			Assert.Equal(2, Host.Log.Count(l => l.StartsWith("* sound curtain_tap")));
			Assert.False(Shown("TapText"));
			Assert.Equal("show_hat_wand", Clips("Pet").Last());
			// A curtain y of 10 means open; 0 means closed.
			Assert.Equal(10, left.localPosition.y, 2);
			// closes (150 - 45) / 30 s after opening, over 1.2 s, then 2 s to the main scene
			Play("wait 3.3");
			Assert.Equal(0, left.localPosition.y, 2);
			Assert.Equal("showStage", Application.loadedLevelName);
			Play("wait 1");
			Assert.Equal("mainScene", Application.loadedLevelName);
			Assert.Equal("170", Text("CoinDisplay"));
			Assert.True(Saw("* music music_main"));
			Assert.Empty(GameController.selectedItem);
		} finally {
			Restore();
		}
	}

	[Fact]
	public void OptionPausesTheShowResumeGoesOnAndExitReturnsToMain()
	{
		try {
			ToStage();
			Play("tap Curtain", "tap Curtain", "tap Curtain", "wait 1.5", "tap Option");
			// Option pauses the show by setting timeScale to 0.
			Assert.Equal(0, Time.timeScale);
			Assert.True(Shown("PausePopUp"));
			// Ten seconds of waiting while paused leave the pet animation playing and the curtain
			// still open.
			Play("wait 10", "tap Option");
			Assert.True(GameObject.Find("Pet").animation.IsPlaying("show_hat_wand"));
			Assert.Equal(10, GameObject.Find("CurtainLeft").transform.localPosition.y, 2);
			Play("tap Resume");
			Assert.Equal(1, Time.timeScale);
			Assert.False(Shown("PausePopUp"));
			// Exit loads the main scene, resets timeScale to 1 and clears the selected items.
			Play("wait 1", "tap Option", "tap Exit");
			Assert.Equal("mainScene", Application.loadedLevelName);
			Assert.Equal(1, Time.timeScale);
			Assert.Empty(GameController.selectedItem);
		} finally {
			Restore();
		}
	}
}

/*
 * Tests the daily gift and the rating reward. The Gift helper backdates the install time and the
 * last gift in the shared save, lets 0.2 s of game time pass so the game can notice, and returns
 * how many coins arrived. The rating tests instead run a separate player process on a fresh save
 * folder.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class BonusTests : GameTest
{
	static SaveData S { get { return GameController.currentSaveData; } }

	static int Gift(double days)
	{
		int coins = GameController.ownedCoin;
		S.firstTimeGame = DateTime.Now.AddDays(-days);
		// Twenty-five hours ago is more than a day back, so a gift is always due.
		S.lastGetGiftTime = DateTime.Now.AddHours(-25);
		Play("wait 0.2");
		return GameController.ownedCoin - coins;
	}

	[Fact]
	public void DailyBonusGivesExtraCoinsInTheFirstThreeDays()
	{
		FreshMain();
		int day = S.comeBackDay;
		Assert.Equal(60, Gift(0.5));
		Assert.Equal("Daily Bonus", Text("PopUpTitle"));
		Assert.Equal("60", Text("DailyBonusCoins"));
		Assert.Contains("EXTRA BONUS", Text("DailyBonusTips"));
		Assert.Equal(GameController.ownedCoin.ToString(), Text("CoinDisplay"));
		// The new day count is written to disk at once; the wait below shows that it is counted
		// only once.
		Assert.Equal(day + 1, Saved().comeBackDay);
		Play("wait 1");
		Assert.Equal(day + 1, S.comeBackDay);
	}

	[Fact]
	public void DailyBonusIs30AfterThreeDaysAndNoneInThePaidEdition()
	{
		FreshMain();
		Assert.Equal(30, Gift(4));
		Assert.Contains("for Daily Bonus!", Text("DailyBonusTips"));
		CurrentPlatformSetting.currentAppPricing = AppPricing.PayApp;
		Assert.Equal(0, Gift(4));
		// In the paid edition the gift time stays more than a day old, so no gift was recorded.
		Assert.True(S.lastGetGiftTime < DateTime.Now.AddHours(-24));
	}

	[Fact]
	public void DailyPlayPerActionOnDaysOneToThreeAndDoneOnlyOnDayThree()
	{
		FreshMain();
		S.doneDailyPlayPerAction = false;
		string[] ppa = CurrentPlatformSetting.tapjoyPlayPerActionIDs;
		for (int day = 1; day <= 3; day++) {
			Host.Log.Clear();
			Gift(day + 0.5);
			// Day n completes the action whose id is at index n - 1; only the day-3 action sets
			// the done flag.
			Assert.True(Saw("tapjoy: action complete " + ppa[day - 1]));
			Assert.Equal(day == 3, S.doneDailyPlayPerAction);
		}
		Host.Log.Clear();
		// After the flag is set, returning to day 1.5 completes no action at all.
		Gift(1.5);
		Assert.False(Saw("tapjoy: action complete"));
	}

	[Fact]
	public void RatingOnIosGives60Coins()
	{
		string dir = NewDir();
		string output = RunPlayer(dir, "alert Rate\nscreen\nquit\n", "ios");
		Assert.Contains("* alert Rate My Pet", output);
		Assert.Contains("* url itms-apps://", output);
		// Rating adds 60, so a fresh save ends at 260 on screen and on disk.
		Assert.Contains("text CoinDisplay: 260", output);
		Assert.Equal(260, XMLSerializer.DeserializeObject<SaveData>(Path.Combine(dir, "savedata.xml")).coins);
	}

	[Fact]
	public void RatingInThePaidEditionGivesNothing()
	{
		string dir = NewDir();
		Assert.Contains("* url itms-apps://", RunPlayer(dir, "alert Rate\nquit\n", "ios", "paid"));
		// The paid edition opens the store but leaves the fresh save's 500 coins untouched.
		Assert.Equal(500, XMLSerializer.DeserializeObject<SaveData>(Path.Combine(dir, "savedata.xml")).coins);
	}
}

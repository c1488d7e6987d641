/*
 * Tests the coin store in the purchase dialog. A product tap sends a request to the billing
 * plugin, logged as "billing:" on Android or "storekit:" on iPhone. A failed purchase shows the
 * CantConnect popup and leaves the coins unchanged. The test success hooks add the pack's coins,
 * set isboughtAD and hide the banner, and ad removal gives no coins. The tests also cover offer
 * wall points turning into coins, the offerwall switch hiding the Tapjoy button, and the on-screen
 * Tapjoy test panel. Coin checks compare against saved.coins.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StoreTests : GameTest
{
	/// <summary>
	/// Each button matches a product id by index: Product0 is Ids[0], Product1 is Ids[1], the 4.99
	/// pack is Ids[2] and adRemove is Ids[4].
	/// </summary>
	static string[] Ids = CurrentPlatformSetting.productIds;

	/// <summary>
	/// This counts log lines that contain the text anywhere, not only lines that start with it.
	/// </summary>
	static int Count(string text)
	{
		return Host.Log.Count(l => l.Contains(text));
	}

	[Fact]
	public void BuyingCoinsAsksTheStoreAndShowsCantConnect()
	{
		MainSceneController msc = FreshMain();
		Play("tap AddCoin", "wait 1", "tap Product1", "wait 1");
		Assert.Equal(1, Count("billing: purchase " + Ids[1]));
		Assert.True(Shown("CantConnectText"));
		Assert.Equal(MainSceneState.PopUp, msc.mainSceneState);
		Assert.Equal(saved.coins, GameController.ownedCoin);
		Play("tap OK", "wait 1");
		Assert.False(Shown("CantConnectText"));
		Assert.Equal(MainSceneState.Normal, msc.mainSceneState);
	}

	[Fact]
	public void IosTriesSeveralTimesBeforeThePopupOnEveryPurchase()
	{
		FreshMain();
		// The platform is switched after the scene loads. The log is cleared on each pass, so the
		// count of 4 applies to each purchase and does not add up across the two.
		CurrentPlatformSetting.currentPlatform = Platform.IPhone;
		for (int purchase = 0; purchase < 2; purchase++) {
			Host.Log.Clear();
			Play("tap AddCoin", "wait 1", "tap Product0", "wait 1");
			// one try and three retries
			Assert.Equal(4, Count("storekit: purchase " + Ids[0]));
			Assert.True(Shown("CantConnectText"));
			Play("tap OK", "wait 1");
		}
	}

	[Fact]
	public void SuccessAddsThePackCoinsAndRemovesAds()
	{
		MainSceneController msc = FreshMain();
		Play("tap AddCoin", "wait 1");
		// The success is simulated while the purchase dialog is still open.
		IABAndroidManager.TestPurchaseSucceeded(Ids[2]);
		Play("wait 1");
		// the 4.99 pack gives 600 coins in PurchaseData.xml
		Assert.Equal(saved.coins + 600, GameController.ownedCoin);
		Assert.Equal((saved.coins + 600).ToString(), Text("CoinDisplay"));
		Assert.Equal("You've got", Text("PopUpTitle"));
		Assert.Equal("600", Text("TapjoyPoints"));
		Assert.True(Saved().isboughtAD);
		Assert.True(Saw("* banner hidden"));
		Play("tap OK", "wait 1");
		Assert.Equal(MainSceneState.Normal, msc.mainSceneState);
		// After OK the banner stays hidden, because isboughtAD is now set.
		Assert.False(Saw("* banner shown"));
	}

	[Fact]
	public void AdRemovalProductRemovesAdsWithoutCoins()
	{
		MainSceneController msc = FreshMain();
		CurrentPlatformSetting.currentPlatform = Platform.IPhone;
		Play("tap AddCoin", "wait 1", "tap adRemove", "wait 1");
		// On iPhone the adRemove purchase is also tried 4 times. Its success returns straight to
		// Normal with no coin popup.
		Assert.Equal(4, Count("storekit: purchase " + Ids[4]));
		StoreKitManager.TestPurchaseSucceeded(Ids[4]);
		Play("wait 1");
		Assert.True(GameController.currentSaveData.isboughtAD);
		Assert.Equal(saved.coins, GameController.ownedCoin);
		Assert.Equal(MainSceneState.Normal, msc.mainSceneState);
		Assert.False(Saw("* banner shown"));
	}

	[Fact]
	public void CancelClosesThePurchaseWindow()
	{
		MainSceneController msc = FreshMain();
		Play("tap AddCoin", "wait 1");
		// OnScreen gives null once the object is no longer visible, which is how the closed window
		// is detected.
		Assert.NotNull(Commands.OnScreen(GameObject.Find("Product0")));
		Play("tap Cancel", "wait 1");
		Assert.Null(Commands.OnScreen(GameObject.Find("Product0")));
		Assert.False(Shown("Tapjoy"));
		Assert.Equal(MainSceneState.Normal, msc.mainSceneState);
		Assert.False(Saw("billing: purchase"));
	}

	[Fact]
	public void FreePointsFromTheOfferWallBecomeCoins()
	{
		FreshMain();
		Assert.False(Shown("Tapjoy"));
		Play("tap AddCoin", "wait 1", "tap Tapjoy");
		Assert.True(Saw("* tapjoy offers"));
		// The first 10-second wait lets the game collect the 25 points. The second shows they are
		// not added twice.
		PluginHost.AwardTapPoints(25);
		Play("wait 10");
		Assert.Equal(saved.coins + 25, GameController.ownedCoin);
		Assert.Equal("You've got", Text("PopUpTitle"));
		Assert.Equal("25", Text("TapjoyPoints"));
		Play("wait 10");
		Assert.Equal(saved.coins + 25, GameController.ownedCoin);
	}

	[Fact]
	public void OfferWallButtonOnlyWhileTheSwitchAllows()
	{
		FreshMain();
		bool on = ComponentController.IsOn_OfferWall;
		try {
			ComponentController.IsOn_OfferWall = false;
			Play("tap AddCoin", "wait 1");
			Assert.False(Shown("Tapjoy"));
		} finally {
			ComponentController.IsOn_OfferWall = on;
		}
	}

	[Fact]
	public void TapjoyTestPanelReachesThePlugin()
	{
		FreshMain();
		// Per the existing note, the click at 500 300 awards 20 points, which show up both as
		// coins and in the popup.
		Play("click 10 50", "click 500 300", "wait 0.5");
		Assert.True(Saw("* tapjoy offers"));
		// 500 300: Award 20 Tap Points (right column, eighth row)
		Assert.Equal(saved.coins + 20, GameController.ownedCoin);
		Assert.Equal("20", Text("TapjoyPoints"));
		// The click at 10 220 makes the plugin log a receiveTapPointsFailed warning.
		Play("click 10 220");
		Assert.True(Saw("warning: receiveTapPointsFailed"));
	}
}

/*
 * Drives the main scene with scripted taps and waits, then checks which objects are shown, their
 * text and local positions, the MainSceneState, and lines in the host log. One test walks every
 * main-scene button in turn. Another sets the save-data first-use flags and reloads, so the help
 * pages appear by themselves once and then clear their flags. The last two call
 * PopUpManager.popUpDisplay and PopUpDialog.clickOK directly to check that a new popup replaces
 * the old content and that OK acts once per shown popup.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PopUpTests : PlayTest
{
	/// <summary>
	/// GameObject.Find only returns active objects and gives null otherwise, so this throws if the
	/// named object is hidden.
	/// </summary>
	static Vector3 At(string name)
	{
		return GameObject.Find(name).transform.localPosition;
	}

	[Fact]
	public void MainSceneButtonsOpenTheirPagesAndTheCoinDisplayFollows()
	{
		// The starting coin count sets the expected value after DebugManyCoin (coins + 10000). The
		// PlayerPrefs key is put back in the finally block so later tests see its starting value.
		int coins = GameController.currentSaveData.coins, inited = PlayerPrefs.GetInt("appStatusPanelControllerInited", 0);
		try {
			FreshMain();
			Assert.Equal(coins.ToString(), Text("CoinDisplay"));
			Play("tap GameHelp");
			Assert.True(Shown("GameHelpPageAndroid"));
			Play("tap CloseGameHelpPage", "tap ToItemPage", "wait 1");
			Assert.False(Shown("GameHelpPageAndroid"));
			Assert.Equal(MainSceneState.ItemPage, State());
			// The item page dialog slides to the origin when open; after ToGame it is checked back
			// at y = -12, to two decimal places.
			Assert.Equal(Vector3.zero, At("ItemPageDialog"));
			Assert.False(Shown("ToItemPage"));
			Play("tap ItemPageHelp");
			Assert.True(Shown("ItemHelpPage"));
			Play("tap CloseItemPageHelpPage", "tap ToGame", "wait 1");
			Assert.False(Shown("ItemHelpPage"));
			Assert.Equal(MainSceneState.Normal, State());
			Assert.Equal(-12, At("ItemPageDialog").y, 2);
			Play("tap AddCoin", "wait 1");
			Assert.Equal(MainSceneState.Purchase, State());
			// The purchase dialog sits at z = -2 while open, and after Cancel it moves to x = 12.
			Assert.Equal(new Vector3(0, 0, -2), At("PurchaseDialog"));
			Play("tap Cancel", "wait 1");
			Assert.Equal(12, At("PurchaseDialog").x, 2);
			Play("tap MoreGame", "wait 1");
			Assert.Equal(MainSceneState.MoreGame, State());
			Assert.True(Shown("AppStatusPanel"));
			Play("tap ClosePanel");
			Assert.False(Shown("AppStatusPanel"));
			Assert.Equal(MainSceneState.Normal, State());
			Play("tap BuyFullVer");
			Assert.True(Shown("PopUpBuyFullVer"));
			Play("tap ToBuyFullVerison", "tap OK");
			// OK on the buy-full-version popup records the paid-edition store URL as a log line,
			// then the popup closes.
			Assert.True(Saw("* url https://market.android.com/details?id=com.example.petgame_android_pay"));
			Assert.False(Shown("PopUpDialog"));
			// Both debug buttons change the save data as well as the display: one adds 10000
			// coins, the other sets the coins to 0.
			Play("tap DebugManyCoin");
			Assert.Equal((coins + 10000).ToString(), Text("CoinDisplay"));
			Play("tap DebugNoCoin");
			Assert.Equal("0", Text("CoinDisplay"));
			Assert.Equal(0, GameController.currentSaveData.coins);
		} finally {
			PlayerPrefs.SetInt("appStatusPanelControllerInited", inited);
		}
	}

	[Fact]
	public void HelpPagesShowByThemselvesOnlyOnFirstUse()
	{
		SaveData s = GameController.currentSaveData;
		FreshMain();
		// Both first-use flags are set before the reload, so the scene sees them when it starts;
		// each flag must be cleared once its page has shown.
		s.isFirstGameMode = s.isFirstItemPage = true;
		ReloadMain();
		Assert.True(Shown("GameHelpPageAndroid"));
		Assert.False(s.isFirstGameMode);
		Play("tap CloseGameHelpPage", "tap ToItemPage", "wait 1");
		Assert.True(Shown("ItemHelpPage"));
		Assert.False(s.isFirstItemPage);
		// The second visit to the item page must not show its help again, because the flag is now
		// false.
		Play("tap CloseItemPageHelpPage", "tap ToGame", "wait 1", "tap ToItemPage", "wait 1");
		Assert.False(Shown("ItemHelpPage"));
		ReloadMain();
		Assert.False(Shown("GameHelpPageAndroid"));
	}

	[Fact]
	public void OnePopUpShowsWithItsTitleAndNumberAndOkGoesBack()
	{
		PopUpManager pm = FreshMain().popUpManager;
		Play("tap AddCoin", "wait 1");
		// AddCoin opens the purchase dialog, which is not a popup.
		Assert.False(Shown("PopUpDialog"));
		// Showing a popup over the open purchase dialog moves the dialog out to x = 12.
		pm.popUpDisplay(PopUpDialogType.PopUp, PopUpType.Tapjoy, 25);
		Play("wait 1");
		Assert.Equal(12, At("PurchaseDialog").x, 2);
		// Of the five PopUp* content objects, only the Tapjoy one may be visible.
		Assert.Equal(new[] { "PopUpTapjoy" }, new[] { "Tapjoy", "DailyBonus", "CantConnect", "NotEnoughMoney", "BuyFullVer" }.Select(n => "PopUp" + n).Where(Shown));
		Assert.Equal("You've got", Text("PopUpTitle"));
		Assert.Equal("25", Text("TapjoyPoints"));
		// A second popUpDisplay with no OK in between swaps in the daily bonus content and hides
		// the Tapjoy content.
		pm.popUpDisplay(PopUpDialogType.PopUp, PopUpType.DailyBonus, 60);
		Assert.False(Shown("PopUpTapjoy"));
		Assert.Equal("Daily Bonus", Text("PopUpTitle"));
		Assert.Equal("60", Text("DailyBonusCoins"));
		Assert.StartsWith("*Come Back Tomorrow", Text("DailyBonusTips"));
		pm.popUpDisplay(PopUpDialogType.PopUp, PopUpType.CantConnect);
		// The CantConnect popup has an empty title and shows its own text instead.
		Assert.Equal("", Text("PopUpTitle"));
		Assert.True(Shown("CantConnectText"));
		Play("tap OK");
		Assert.False(Shown("PopUpDialog"));
		Assert.Equal(MainSceneState.Normal, State());
	}

	[Fact]
	public void OkActsOncePerShownPopUp()
	{
		PopUpDialog pd = FreshMain().popUpManager.popUpDialog;
		Play("tap BuyFullVer");
		// Three direct clickOK calls on one shown popup must log "click ok button" only once.
		// Opening the popup again allows a second OK.
		pd.clickOK(PopUpBtnType.OK);
		pd.clickOK(PopUpBtnType.OK);
		pd.clickOK(PopUpBtnType.ToPurchase);
		Assert.Equal(1, Host.Log.Count(l => l == "click ok button"));
		Assert.Equal(MainSceneState.Normal, State());
		Play("tap BuyFullVer", "tap OK");
		Assert.Equal(2, Host.Log.Count(l => l == "click ok button"));
	}
}

/*
 * Tests the item page of the main scene: picking into two slots, prices and totals, paging, the
 * pulsing Confirm button, the not-enough-coins warning, the coin floor, and play-per-action calls
 * after each show. Tests that reach showStage put the show back and reload the main scene in a
 * finally block, because the next test shares the same running game. Item reads a slot's item and
 * also checks that its texture matches it.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ItemPageTests : PlayTest
{
	static string Item(string icon)
	{
		ItemIcon ic = GameObject.Find(icon).GetComponent<ItemIcon>();
		// An empty slot has the item name "" and must show the UI_item_empty texture.
		Assert.Equal("UI_item_" + (ic.itemName == "" ? "empty" : ic.itemName), ic.itemTexture.material.mainTexture.name);
		return ic.itemName;
	}

	static void OpenPage()
	{
		FreshMain();
		Play("tap ToItemPage", "wait 1");
	}

	[Fact]
	public void PickedItemsArePaidCountedAndTheShowStageLoads()
	{
		SaveData s = GameController.currentSaveData;
		int shows = s.playedMagicTimes;
		try {
			SetCoins(100);
			OpenPage();
			Assert.Equal("10", Text("Item0Price"));
			Play("tap Item0", "tap Item1");
			Assert.Equal("hat", Item("Selected0"));
			Assert.Equal("wand", Item("Selected1"));
			Assert.Equal("20", Text("Selected1Price"));
			Assert.Equal("30", Text("TotalCost"));
			Assert.True(Shown("TapToRemove"));
			Play("tap Confirm");
			// The prices 10 and 20 make 30, so 100 coins drop to 70, both in memory and on disk.
			Assert.Equal(70, GameController.ownedCoin);
			Assert.Equal(70, Saved().coins);
			Assert.Equal(shows + 1, s.playedMagicTimes);
			Assert.Equal(new[] { "hat", "wand" }, GameController.selectedItem);
			Assert.Equal("showStage", Application.loadedLevelName);
		} finally {
			// resetShow and FreshMain bring the game back from showStage even when an assert
			// failed.
			GameController.resetShow();
			FreshMain();
		}
	}

	[Fact]
	public void SlotsHoldTwoDifferentItemsAndTheSecondMovesDown()
	{
		OpenPage();
		// Tapping the same item twice fills only one slot.
		Play("tap Item0", "tap Item0");
		Assert.Equal("hat", Item("Selected0"));
		Assert.Equal("", Item("Selected1"));
		Assert.Equal("10", Text("TotalCost"));
		// Both slots are full after wand, so Item2 is ignored and the total stays 10 + 20.
		Play("tap Item1", "tap Item2");
		Assert.Equal("wand", Item("Selected1"));
		Assert.Equal("30", Text("TotalCost"));
		// Removing the first slot moves wand down into it and clears the second slot's price.
		Play("tap Selected0");
		Assert.Equal("wand", Item("Selected0"));
		Assert.Equal("20", Text("Selected0Price"));
		Assert.Equal("", Item("Selected1"));
		Assert.Equal("", Text("Selected1Price"));
		Assert.Equal("20", Text("TotalCost"));
		// Item3 takes the free slot and is removed at once, leaving wand alone at 20.
		Play("tap Item3", "tap Selected1");
		Assert.Equal("wand", Item("Selected0"));
		Assert.Equal("", Item("Selected1"));
		Assert.Equal("20", Text("TotalCost"));
		Play("tap Selected0");
		Assert.Equal("", Item("Selected0"));
		Assert.Equal("0", Text("TotalCost"));
		Assert.False(Shown("TapToRemove"));
	}

	[Fact]
	public void NextAndPreviousShowOnlyWhereAnotherPageIs()
	{
		OpenPage();
		Assert.True(Shown("NextPage"));
		Assert.False(Shown("PreviousPage"));
		Assert.Equal("cards", Item("Item3"));
		Play("tap NextPage");
		Assert.False(Shown("NextPage"));
		Assert.Equal("ball", Item("Item0"));
		Assert.Equal("60", Text("Item1Price"));
		Assert.False(Shown("Item2"));
		Assert.False(Shown("Item3"));
		// The selection outlives the page change: rope, picked on page two, is still in the first
		// slot.
		Play("tap Item1", "tap PreviousPage");
		Assert.False(Shown("PreviousPage"));
		Assert.True(Shown("NextPage"));
		Assert.Equal("hat", Item("Item0"));
		Assert.Equal("cards", Item("Item3"));
		Assert.Equal("rope", Item("Selected0"));
	}

	static float[] Scales()
	{
		Transform b = GameObject.Find("Confirm").transform;
		// Each of the 45 samples advances one frame, so the pulse is seen over a stretch of
		// frames.
		return Enumerable.Range(0, 45).Select(i => { Host.Step(); return b.localScale.x; }).ToArray();
	}

	[Fact]
	public void ConfirmPulsesWhileSomethingIsPicked()
	{
		OpenPage();
		GameObject b = GameObject.Find("Confirm");
		Play("tap Item0");
		float[] x = Scales();
		// While an item is picked, the scale swings between 1 and 1.2 to three places.
		Assert.Equal(1.2f, x.Max(), 3);
		Assert.Equal(1f, x.Min(), 3);
		Assert.Equal("UI_btn_confirm_2", b.renderer.material.mainTexture.name);
		Play("tap Selected0", "wait 1");
		Assert.All(Scales(), v => Assert.Equal(1f, v, 3));
		Assert.Equal("UI_btn_confirm_1", b.renderer.material.mainTexture.name);
	}

	[Fact]
	public void TooFewCoinsWarnsThenOkGoesBackOrOnToPurchase()
	{
		SetCoins(5);
		OpenPage();
		// Five coins can't pay the price of 10, so Confirm raises the warning and takes nothing.
		Play("tap Item0", "tap Confirm");
		Assert.Equal(MainSceneState.Warning, State());
		Assert.True(Shown("PopUpNotEnoughMoney"));
		Assert.Equal("You've not enough\nPet Points", Text("PopUpTitle"));
		Assert.Equal(5, GameController.ownedCoin);
		Play("tap OK");
		Assert.Equal(MainSceneState.ItemPage, State());
		Assert.False(Shown("PopUpDialog"));
		Play("tap Confirm", "tap ToPurchase", "wait 1");
		Assert.Equal(MainSceneState.Purchase, State());
		Assert.Equal(new Vector3(0, 0, -2), GameObject.Find("PurchaseDialog").transform.localPosition);
		Assert.Equal("mainScene", Application.loadedLevelName);
		// Going on to purchase leaves the picked items empty.
		Assert.Empty(GameController.selectedItem);
	}

	[Fact]
	public void CoinsNeverGoBelowZeroAndThePaidEditionNeverChangesThem()
	{
		SetCoins(50);
		// 50 - 51 would be -1, so the call is refused and the coins stay at 50.
		Assert.False(GameController.setCoins(-51));
		Assert.Equal(50, GameController.ownedCoin);
		Assert.True(GameController.setCoins(-50));
		Assert.Equal(0, GameController.currentSaveData.coins);
		Assert.Equal(0, Saved().coins);
		CurrentPlatformSetting.currentAppPricing = AppPricing.PayApp;
		// The paid edition accepts any change but never applies it, so the coins stay 0.
		Assert.True(GameController.setCoins(-10));
		Assert.True(GameController.setCoins(10));
		Assert.Equal(0, GameController.ownedCoin);
	}

	[Fact]
	public void PaidEditionShowsNoPricesAndTakesNoCoins()
	{
		try {
			CurrentPlatformSetting.currentAppPricing = AppPricing.PayApp;
			SetCoins(0);
			OpenPage();
			Assert.Equal("", Text("Item3Price"));
			Play("tap Item3");
			Assert.Equal("", Text("Selected0Price"));
			Assert.Equal("0", Text("TotalCost"));
			Play("tap Confirm");
			Assert.Equal("showStage", Application.loadedLevelName);
			Assert.Equal(0, GameController.ownedCoin);
		} finally {
			CurrentPlatformSetting.currentAppPricing = AppPricing.FreeApp;
			GameController.resetShow();
			FreshMain();
		}
	}

	[Fact]
	public void ShowsCompletePlayPerActionsPastTheirThresholds()
	{
		SaveData s = GameController.currentSaveData;
		// run calls haveMagicShow n times and records the last character of each completed action
		// id, or "-" when none was logged.
		Func<int, string> run = n => string.Join(",", Enumerable.Range(0, n).Select(i => {
			Host.Log.Clear();
			GameController.haveMagicShow();
			string l = Host.Log.FirstOrDefault(x => x.StartsWith("tapjoy: action complete "));
			return l == null ? "-" : l.Substring(l.Length - 1);
		}));
		s.playedMagicTimes = 0;
		s.doneMagicShowPlayPerAction = false;
		// In the free edition only the third show completes an action, and then the done flag
		// stops any more.
		Assert.Equal("-,-,3,-,-", run(5));
		Assert.True(s.doneMagicShowPlayPerAction);
		CurrentPlatformSetting.currentAppPricing = AppPricing.PayApp;
		s.playedMagicTimes = 0;
		// The paid edition completes actions from the third show on, even though the done flag is
		// still set from above.
		Assert.Equal("-,-,0,0,0,1,1,1,2,2", run(10));
	}
}

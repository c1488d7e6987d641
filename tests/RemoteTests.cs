/*
 * Checks that ComponentController takes its feature switches from the test GameServer's status
 * API, and how those switches and the paid state control the banner ad. Fetch points
 * componentAPIURL at an optional URL and subscribes to StatusFetched. It starts FetchStatus, waits
 * 0.2 s, then unsubscribes and puts the URL back. Tests that change the server's switches, the
 * platform or a switch fetch again in finally, so the next test starts from the default switches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RemoteTests : GameTest
{
	/// <summary>
	/// This list is shared by all tests. Each Fetch clears it, so it only holds the callbacks from
	/// the latest fetch.
	/// </summary>
	static readonly List<bool> fetched = new List<bool>();

	static void Fetched(bool ok) { fetched.Add(ok); }

	static void Fetch(string url = null)
	{
		ComponentController c = ComponentController._Instance;
		string old = c.componentAPIURL;
		// A null URL keeps the current address, which fetches from the default server.
		c.componentAPIURL = url ?? old;
		fetched.Clear();
		ComponentController.StatusFetched += Fetched;
		ComponentController.FetchStatus();
		Play("wait 0.2");
		// Unsubscribing keeps fetches started elsewhere from adding to the list.
		ComponentController.StatusFetched -= Fetched;
		c.componentAPIURL = old;
	}

	[Fact]
	public void SwitchesComeFromTheStatusApi()
	{
		FreshMain();
		Play("tap AddCoin", "wait 1");
		Assert.True(Shown("Tapjoy"));
		string old = GameServer.Switches["0"];
		try {
			// The server entry under key "0" is replaced with JSON that turns off offerwall,
			// featuredapp, bannerad and admob.
			GameServer.Switches["0"] = "{\"main\":\"1\",\"offerwall\":\"0\",\"featuredapp\":\"0\",\"bannerad\":\"0\",\"iad\":\"1\",\"admob\":\"0\"}";
			Fetch();
			Assert.Equal(new[] { true }, fetched);
			Assert.False(ComponentController.IsOn_OfferWall || ComponentController.IsOn_BannerAd || ComponentController.IsOn_AdMob);
			Assert.True(ComponentController.IsOn_Main && ComponentController.IsOn_iAd);
			// With offerwall off, the open purchase dialog hides its Tapjoy button.
			Assert.False(Shown("Tapjoy"));
		} finally {
			GameServer.Switches["0"] = old;
			Fetch();
		}
		// After the restore and a fresh fetch, offerwall and admob are back on.
		Assert.True(ComponentController.IsOn_OfferWall && ComponentController.IsOn_AdMob);
	}

	[Fact]
	public void NetworkErrorKeepsTheSwitchesAndTextThatIsNotJsonReportsFalse()
	{
		FreshMain();
		Play("tap AddCoin", "wait 1");
		try {
			ComponentController.IsOn_AdMob = false;
			// Nothing listens on port 1, so the fetch fails. The callback still reports true, a
			// warning is logged, and the AdMob switch set locally stays false.
			Fetch("http://127.0.0.1:1/api");
			Assert.Equal(new[] { true }, fetched);
			Assert.True(Saw("warning: Cannot fetch component status"));
			Assert.False(ComponentController.IsOn_AdMob);
			Assert.True(Shown("Tapjoy"));
			// A page that is not JSON makes the callback report false.
			Fetch(Url + "/apps");
			Assert.Equal(new[] { false }, fetched);
			Assert.False(ComponentController.IsOn_AdMob);
			Assert.True(ComponentController.IsOn_OfferWall);
			Assert.False(Shown("Tapjoy"));
		} finally {
			Fetch();
		}
	}

	[Fact]
	public void EachAppHasItsOwnSwitches()
	{
		try {
			// Switching the platform to iPhone fetches a different set of switches: iAd on, AdMob
			// off.
			Application.platform = RuntimePlatform.IPhonePlayer;
			Fetch();
			Assert.True(ComponentController.IsOn_iAd);
			Assert.False(ComponentController.IsOn_AdMob);
		} finally {
			Application.platform = RuntimePlatform.Android;
			Fetch();
		}
		Assert.True(ComponentController.IsOn_AdMob);
	}

	[Fact]
	public void BannerShownAtStartOnceTheSwitchesArrive()
	{
		// BootLog holds the lines logged while the game started.
		Assert.Contains(BootLog, l => l.StartsWith("status True"));
		Assert.Contains("* banner shown", BootLog);
	}

	[Fact]
	public void BannerShownInTheMainViewAndHiddenOnTheItemPageAndThePanel()
	{
		FreshMain();
		Play("tap ToItemPage", "wait 1");
		Assert.True(Saw("* banner hidden"));
		// The log is cleared so the next Saw only sees lines from the following step.
		Host.Log.Clear();
		Play("tap ToGame", "wait 1");
		Assert.True(Saw("* banner shown"));
		Host.Log.Clear();
		Play("tap MoreGame", "wait 1");
		Assert.True(Saw("* banner hidden"));
		Play("tap ClosePanel", "wait 1");
	}

	[Fact]
	public void NoBannerWhenSwitchedOffRemovedOrInThePaidEdition()
	{
		SaveData s = GameController.currentSaveData;
		bool banner = ComponentController.IsOn_BannerAd, bought = s.isboughtAD;
		// Each case turns the banner off one way. The values are restored before the assertion, so
		// a failing case does not leak into the next one.
		Action[] cases = {
			() => ComponentController.IsOn_BannerAd = false,
			() => s.isboughtAD = true,
			() => CurrentPlatformSetting.currentAppPricing = AppPricing.PayApp,
		};
		foreach (Action c in cases) {
			FreshMain();
			c();
			Play("tap ToItemPage", "wait 1", "tap ToGame", "wait 1");
			ComponentController.IsOn_BannerAd = banner;
			s.isboughtAD = bought;
			CurrentPlatformSetting.currentAppPricing = AppPricing.FreeApp;
			Assert.False(Saw("* banner shown"));
		}
	}
}

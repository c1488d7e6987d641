/*
 * Tests the app as a whole: saving on pause, the wording of the quit alert, quitting from a
 * separate player process, parsing the store lookup reply, the portrait lock, and the JSON and XML
 * helpers. Each test gets a game booted once per process by GameTest, which also restores the save
 * afterwards. Play drives the running game with commands, Saw searches its log, and RunPlayer
 * starts a second process whose printed output is checked.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class AppTests : GameTest
{
	static string Save { get { return Path.Combine(Dir, "savedata.xml"); } }

	[Fact]
	public void SavedOnPause()
	{
		FreshMain();
		// Deleting the save first means the file read below can only have been written by the
		// pause.
		File.Delete(Save);
		Play("pause");
		Assert.Equal(GameController.ownedCoin, XMLSerializer.DeserializeObject<SaveData>(Save).coins);
		Assert.True(Saw("flurry: session end"));
		// Every test shares one running game, so resuming keeps later tests from starting paused.
		Play("resume");
	}

	[Fact]
	public void EscapeShowsTheEditionsQuitAlertAndCancelStays()
	{
		FreshMain();
		// The first Escape comes while the install is fresh, so it gets the extra-points wording;
		// each Cancel keeps the game in mainScene.
		Play("key Escape", "alert Cancel");
		// Moving the install date four days back switches the wording to the daily bonus.
		GameController.currentSaveData.firstTimeGame = DateTime.Now.AddDays(-4);
		Play("key Escape", "alert Cancel");
		// The paid edition gets the plain exit question, whatever the install age.
		CurrentPlatformSetting.currentAppPricing = AppPricing.PayApp;
		Play("key Escape", "alert Cancel", "wait 0.5");
		Assert.Equal(new[] {
			"* alert Quit: Come back tomorrow to get EXTRA free pet points! [Quit|Cancel]",
			"* alert Quit: Come back tomorrow for daily bonus! [Quit|Cancel]",
			"* alert Quit: Do you want to exit the game? [Quit|Cancel]" }, Host.Log.FindAll(l => l.StartsWith("* alert")));
		Assert.False(Saw("session end"));
		Assert.Equal("mainScene", Application.loadedLevelName);
	}

	[Fact]
	public void QuitSavesAndExits()
	{
		string dir = NewDir();
		// The script opens the item page, buys item 0 so that one show is counted, then presses
		// Escape and chooses Quit.
		string output = RunPlayer(dir, "tap ToItemPage\nwait 1\ntap Item0\ntap Confirm\nwait 1\nkey Escape\nalert Quit\nscreen\n");
		Assert.Contains("* alert Quit:", output);
		// The screen command prints text lines only while the game runs, so finding none shows
		// that the process had already exited.
		Assert.DoesNotContain("text ", output);
		// the first show is counted in memory only; the quit writes it
		Assert.Equal(1, XMLSerializer.DeserializeObject<SaveData>(Path.Combine(dir, "savedata.xml")).playedMagicTimes);
	}

	[Fact]
	public void LookupReplyGivesPriceAndIcon()
	{
		// The local GameServer answers this lookup; id 1 is unknown, so asking for its price gives
		// null.
		string reply = new WWW(Url + "/lookup?id=100000002").text;
		Assert.Equal(0.99f, EvalAppStoreJSON.getPrice(reply));
		Assert.Equal(Url + "/art/100000002.png", EvalAppStoreJSON.getIconURL(reply));
		Assert.Equal("Ocean Friends Coloring Book", EvalAppStoreJSON.evalAppStoreJson(reply, "trackName"));
		Assert.Null(EvalAppStoreJSON.evalAppStoreJson(new WWW(Url + "/lookup?id=1").text, "price"));
	}

	[Fact]
	public void FirstSceneLocksPortrait()
	{
		// The Init scene ran once at boot, in the GameTest constructor, so the lock is already set
		// here.
		Assert.True(iPhoneKeyboard.autorotateToPortrait);
		Assert.False(iPhoneKeyboard.autorotateToPortraitUpsideDown || iPhoneKeyboard.autorotateToLandscapeLeft || iPhoneKeyboard.autorotateToLandscapeRight);
	}

	[Fact]
	public void JsonAndXmlRoundTrips()
	{
		Assert.Equal("0", JsonSerializer.ToDictionary(GameServer.DefaultSwitches)["iad"]);
		Assert.Equal("2", JsonSerializer.ToDictionary("{\"a\":2}")["a"]);
		// A JSON array and an XML document are not JSON objects, so each gives null rather than an
		// exception.
		Assert.Null(JsonSerializer.ToDictionary("[1,2]"));
		Assert.Null(JsonSerializer.ToDictionary("<ArrayOfAppData />"));
		string dir = NewDir();
		SaveData s = DefaultSaveData.ResetSaveData();
		s.coins = 321;
		s.firstTimeGame = new DateTime(2020, 2, 3, 4, 5, 6);
		XMLSerializer.SerializeObject(s, Path.Combine(dir, "s.xml"));
		SaveData back = XMLSerializer.DeserializeObject<SaveData>(Path.Combine(dir, "s.xml"));
		Assert.Equal(321, back.coins);
		Assert.Equal(s.firstTimeGame, back.firstTimeGame);
		// isFirstGameMode is true in a reset save, and the round trip keeps it.
		Assert.True(back.isFirstGameMode);
		AppData[] apps = { new AppData { itunesID = "1", name = "A", price = 1.5f, thumbnailData = new byte[] { 1, 2, 3 } } };
		XMLSerializer.SerializeObject(apps, Path.Combine(dir, "a.xml"));
		// DeserializeObject2 takes the XML text itself, not a path, and gives null for input that
		// isn't XML.
		AppData[] again = XMLSerializer.DeserializeObject2<AppData[]>(File.ReadAllText(Path.Combine(dir, "a.xml")));
		Assert.Equal(1.5f, again[0].price);
		Assert.Equal(new byte[] { 1, 2, 3 }, again[0].thumbnailData);
		Assert.Null(XMLSerializer.DeserializeObject2<AppData[]>("not xml"));
	}
}

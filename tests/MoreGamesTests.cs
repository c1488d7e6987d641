/*
 * Tests the "more games" panel. It lists apps fetched from the local GameServer, caches the list
 * with prices and thumbnails in defaultAppData.xml under the data folder, and falls back to that
 * cache or to a bundled template when the fetch fails. Pointing fetchAppDataURL at port 1 on
 * loopback forces the failure. The editor tools move the list between the XML and entries in the
 * scene.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MoreGamesTests : GameTest
{
	static string Cache { get { return Path.Combine(Dir, "defaultAppData.xml"); } }

	static AppStatusButton[] Buttons()
	{
		// FindObjectsOfType returns only components on active objects, so a closed panel gives no
		// buttons.
		return Object.FindObjectsOfType(typeof(AppStatusButton)).Cast<AppStatusButton>().ToArray();
	}

	static AppStatusButton App(string id)
	{
		return Buttons().Single(b => b.itunesID == id);
	}

	static AppStatusPanelController Controller()
	{
		return GameObject.Find("AppStatusPanelController").GetComponent<AppStatusPanelController>();
	}

	[Fact]
	public void PanelShowsTheAppsOpensThemAndClosesBack()
	{
		MainSceneController msc = FreshMain();
		// a second controller wakes and removes itself; the first one still opens the panel
		Object.Instantiate(Controller());
		Play("tap MoreGame", "wait 1");
		Assert.True(Shown("PanelTitle"));
		// Four buttons match the four apps the local server lists.
		Assert.Equal(4, Buttons().Length);
		Assert.Equal("Little Chef\nKitchen\nAdventure", App("100000003").tm_name.text);
		Assert.Equal("freeBadge", App("100000001").renderer.materials[1].mainTexture.name);
		Assert.Equal("priceBadge", App("100000002").renderer.materials[1].mainTexture.name);
		// Finger input is switched off while the panel is open and back on after it closes.
		Assert.False(msc.uiFingerManaer.enabled || msc.screenFingerManager.enabled);
		Play("tap AppButton(Clone)");
		Assert.True(Saw("Select A Not-Yet-Bought App"));
		// On Android, tapping an app only logs the choice and opens no store link.
		Assert.False(Saw("* url"));
		Application.platform = RuntimePlatform.IPhonePlayer;
		Play("tap AppButton(Clone)");
		// Saw matches substrings, so this accepts any id that starts with these digits.
		Assert.True(Saw("* url itms-apps://ax.itunes.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=10000000"));
		Application.platform = RuntimePlatform.Android;
		Play("tap ClosePanel", "wait 1");
		Assert.False(Shown("PanelTitle"));
		Assert.Equal(MainSceneState.Normal, msc.mainSceneState);
		Assert.True(msc.uiFingerManaer.enabled && msc.screenFingerManager.enabled);
	}

	[Fact]
	public void FirstRunListComesFromTheTemplate()
	{
		FreshMain();
		Play("menu AppStatusPanelController Reset App Status Panel Inited");
		// With the cache deleted and the fetch failing, the panel must write the template text as
		// the new cache.
		File.Delete(Cache);
		Controller().fetchAppDataURL = "http://127.0.0.1:1/apps";
		Play("tap MoreGame", "wait 1");
		Assert.Equal(((TextAsset)Resources.Load("XML/defaultAppData")).text, File.ReadAllText(Cache));
		Assert.Equal(new[] { "100000001", "100000002", "100000003" }, Buttons().Select(b => b.itunesID).OrderBy(i => i));
		Play("tap ClosePanel");
	}

	[Fact]
	public void RefreshCachesPricesAndThumbnailsInTheXml()
	{
		FreshMain();
		Play("tap MoreGame", "wait 1", "tap ClosePanel");
		AppData[] apps = XMLSerializer.DeserializeObject<AppData[]>(Cache);
		Assert.Equal(4, apps.Length);
		Assert.Equal(1.99f, apps[3].price);
		// The first three apps carry thumbnail bytes; the fourth app has none, so offline it falls
		// back to DefaultThumbnail.
		Assert.All(apps.Take(3), a => Assert.Equal(0x89, a.thumbnailData[0]));
		Assert.Null(apps[3].thumbnailData);
		FreshMain();
		// The second opening can't fetch, so it must build its buttons from the cache written just
		// before.
		Controller().fetchAppDataURL = "http://127.0.0.1:1/apps";
		Play("tap MoreGame", "wait 1");
		Assert.NotEqual(AppStatusPanelController.DefaultThumbnail, App("100000001").renderer.material.mainTexture);
		Assert.Equal(AppStatusPanelController.DefaultThumbnail, App("100000004").renderer.material.mainTexture);
		Play("tap ClosePanel");
	}

	static float Swipe(int apps)
	{
		object[][] old = GameServer.Apps;
		// Each generated app has a price of 0.0 and false in its last field; old holds the real
		// list and is put back in finally.
		GameServer.Apps = Enumerable.Range(1, apps).Select(i => new object[] { (200000000 + i).ToString(), "com.example.more" + i, "App " + i, 0.0, false }).ToArray();
		try {
			FreshMain();
			Play("tap MoreGame", "wait 1", "drag -400", "wait 2");
			float x = GameObject.Find("AppButtons").transform.localPosition.x;
			Play("tap ClosePanel");
			return x;
		} finally {
			GameServer.Apps = old;
		}
	}

	[Fact]
	public void SwipePagesOnlyWhenMoreThanTwelveApps()
	{
		// One page of scrolling is Screen.width * 10 / Screen.height world units.
		float page = Screen.width * 10f / Screen.height;
		// 14 apps overflow a page, so the drag moves the list one page left; 12 apps fit on one
		// page, so it stays at 0.
		Assert.Equal(-page, Swipe(14), 1);
		Assert.Equal(0, Swipe(12), 1);
	}

	[Fact]
	public void EditorToolsMoveTheListBetweenXmlAndEntries()
	{
		FreshMain();
		DefaultAppDataGenerator gen = GameObject.Find("DefaultAppDataGenerator").GetComponent<DefaultAppDataGenerator>();
		Play("menu AppStatusPanelController Reset App Status Panel Inited");
		Controller().fetchAppDataURL = "http://127.0.0.1:1/apps";
		// The failing fetch leaves the template's three apps, which menu 1 reads into the
		// generator.
		Play("tap MoreGame", "wait 1", "tap ClosePanel", "menu DefaultAppDataGenerator 1. Get app data from XML");
		Assert.Equal("Puzzle Garden", gen.appDataFactor[0].appData.name);
		Assert.Equal(3, gen.appDataFactor.Length);
		Assert.True(gen.appDataFactor[1].thumbnail == null);
		gen.appDataFactor[1].thumbnail = gen.icon;
		// Menu 2 writes entries back in their order, so entry 1 gains the icon's bytes and entry 0
		// stays without.
		Play("menu DefaultAppDataGenerator 2. Generate and REPLACE XML");
		AppData[] apps = XMLSerializer.DeserializeObject<AppData[]>(Cache);
		Assert.Equal(new[] { "Puzzle Garden", "Ocean Friends Coloring Book", "Little Chef Kitchen Adventure" }, apps.Select(a => a.name));
		Assert.Equal(0x89, apps[1].thumbnailData[0]);
		Assert.Null(apps[0].thumbnailData);
		gen.appDataFactor = null;
		// Reading again after the entries are cleared rebuilds the thumbnail from the bytes in the
		// XML.
		Play("menu DefaultAppDataGenerator 1. Get app data from XML");
		Assert.True(gen.appDataFactor[1].thumbnail != null && gen.appDataFactor[0].thumbnail == null);
	}
}

// The three levels built in code, as their scene files would hold them (placeholder art, clips and sounds).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Layers of the main and stage scenes; each camera made by Cam draws and raycasts only the
	/// layer current when it was made, so world, UI and panel touches stay apart.
	/// </summary>
	public const int World = 8, UI = 9, Panel = 10;
	/// <summary>
	/// Layer given to objects made next; Build resets it to 0.
	/// </summary>
	static int L;
	/// <summary>
	/// Objects to wake when the level is complete; ones made inactive are left out.
	/// </summary>
	static readonly List<GameObject> made = new List<GameObject>();

	public static void Register(string serverUrl)
	{
		// As on the device, the native iOS calls come from the program itself (here a stand-in library).
		System.Runtime.InteropServices.NativeLibrary.SetDllImportResolver(typeof(CheckAppInstallController).Assembly, (name, asm, path) =>
			name == "__Internal" ? System.Runtime.InteropServices.NativeLibrary.Load(System.IO.Path.Combine(AppContext.BaseDirectory, "libInternal.so")) : IntPtr.Zero);
		// Each level name maps to a builder run inside Build; the server URL reaches the first and
		// main scenes.
		Host.RegisterLevel("Init", () => Build(() => Init(serverUrl)));
		Host.RegisterLevel("mainScene", () => Build(() => MainScene(serverUrl)));
		Host.RegisterLevel("showStage", () => Build(Stage));
	}

	// Objects wake once the whole level is in place, as a loaded scene does.
	static void Build(Action build)
	{
		made.Clear();
		L = 0;
		build();
		// Walks a copy, so the loop is unaffected if a waking object's code changes made.
		foreach (GameObject g in made.ToArray())
			g.active = true;
		made.Clear();
	}

	/// <summary>
	/// Objects start inactive so none wakes mid-build; active only decides whether Build wakes it
	/// later, e.g. the help pages stay off. Position is local to the parent.
	/// </summary>
	static GameObject Make(string name, GameObject parent, float x = 0, float y = 0, float z = 0, bool active = true)
	{
		GameObject g = new GameObject(name) { active = false, layer = L };
		if (parent != null)
			g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		if (active)
			made.Add(g);
		return g;
	}

	static GameObject Btn(string name, GameObject parent, float x, float y, float w = 0.8f, float h = 0.8f, bool active = true)
	{
		GameObject g = Make(name, parent, x, y, 0, active);
		g.AddComponent<MeshRenderer>();
		// The box collider, w × h and 0.2 deep, is what FingerManager's raycast hits; 0.8 square
		// by default.
		g.AddComponent<BoxCollider>().size = new Vector3(w, h, 0.2f);
		return g;
	}

	static TextMesh Text(string name, GameObject parent, float x, float y, string text, bool active = true)
	{
		TextMesh t = Make(name, parent, x, y, 0, active).AddComponent<TextMesh>();
		t.text = text;
		return t;
	}

	static FingerManager Cam(string name, GameObject parent, bool active = true)
	{
		// Placed at z −10 facing +z, so it sees objects near z 0; its mask is just the current
		// layer, e.g. 1 << 9 for the UI camera, and FingerManager's Start finds this camera on the
		// same object.
		GameObject g = Make(name, parent, 0, 0, -10, active);
		g.AddComponent<Camera>().cullingMask = 1 << L;
		return g.AddComponent<FingerManager>();
	}

	static T Data<T>(string file)
	{
		// Reads Resources/XML/file as text; DeserializeObject2 gives null for text that is not the
		// expected XML.
		return XMLSerializer.DeserializeObject2<T>(((TextAsset)Resources.Load("XML/" + file)).text);
	}

	static void Clip(Animation a, string name, float seconds)
	{
		// An empty clip carrying only its name and length in seconds.
		a.AddClip(new AnimationClip { name = name, length = seconds }, name);
	}

	static ParticleEmitter Emitter(GameObject g)
	{
		ParticleEmitter e = g.AddComponent<ParticleEmitter>();
		e.emit = false;
		return e;
	}

	static Texture2D Tex(string name)
	{
		return new Texture2D(64, 64) { name = name };
	}

	// First scene: services that live on, then Initialization loads the main scene.
	static void Init(string url)
	{
		// Initialization gets the Tapjoy and StoreKit managers it works with.
		Initialization init = Make("Initialization", null).AddComponent<Initialization>();
		init.tapjoyManager = Make("TapjoyManager", null).AddComponent<TapjoyManager>();
		init.storeKitManager = Make("StoreKitManager", null).AddComponent<StoreKitManager>();
		Make("GameController", null).AddComponent<GameController>();
		// ComponentController's API address is the server URL plus "/api".
		Make("ComponentController", null).AddComponent<ComponentController>().componentAPIURL = url + "/api";
		AudioController audio = Make("AudioController", null).AddComponent<AudioController>();
		// One 60-second track, music index 0.
		audio.musicClips = new[] { new AudioClip { name = "music_main", length = 60 } };
		// Sound names: the two curtain taps, then every audio name in the pet and scene-object
		// data, blanks dropped and repeats removed in first-seen order.
		List<string> s = new List<string> { "curtain_tap0", "curtain_tap1" };
		s.AddRange(Data<AnimationData>("animationData").primaryAnimationData.Select(d => d.audioName));
		foreach (EnvObjDataInfo o in Data<EnvObjData>("envAnimationData").envObjDataInfo)
			s.AddRange(o.envObjAnimationInfo.Select(a => a.audioClip));
		s = s.Where(n => !string.IsNullOrEmpty(n)).Distinct().ToList();
		// PlayOneShot(AudioClipRef.btnClick) indexes the array, so the list is padded to 24 names
		// and "button_click" put at index 24: with 10 distinct names, sound10 to sound23 fill the
		// gap; with 30, the names from index 24 on shift up one.
		while (s.Count < AudioClipRef.btnClick)
			s.Add("sound" + s.Count);
		s.Insert(AudioClipRef.btnClick, "button_click");
		audio.soundClips = s.Select(n => new AudioClip { name = n }).ToArray();
		Make("MobileSetting", null).AddComponent<MobileSetting>();
	}

	// The pet with every clip of the data and the objects its bundles name.
	static AnimationController Pet()
	{
		GameObject pet = Make("Pet", null);
		pet.tag = "mainChar";
		Animation anim = pet.AddComponent<Animation>();
		AnimationController ctl = pet.AddComponent<AnimationController>();
		AnimationDataSource src = pet.AddComponent<AnimationDataSource>();
		BundledAnimationsObject bao = pet.AddComponent<BundledAnimationsObject>();
		// The controller and data source point at each other; the source also gets the
		// bundled-animation object.
		src.animationController = ctl;
		ctl.animationDataSource = src;
		src.bundledAnimationObject = bao;
		Dictionary<string, GameObject> objs = new Dictionary<string, GameObject>();
		foreach (PrimaryAnimationData d in Data<AnimationData>("animationData").primaryAnimationData) {
			// Each data entry becomes a clip; animationLength is divided by 30 for seconds, so 90
			// gives 3.
			Clip(anim, d.animationName, d.animationLength / 30f);
			foreach (BundledAnimationDataInfo b in d.bundledAnimationDataInfo) {
				// Every object or particle name, except blank and "none", gets one child at z −0.5
				// with an Animation; one that needs hiding starts inactive and is not woken.
				foreach (string n in new[] { b.ObjectName, b.particlesName })
					if (!string.IsNullOrEmpty(n) && n != "none" && !objs.ContainsKey(n))
						(objs[n] = Make(n, pet, 0, 0, -0.5f, !b.needHideObject)).AddComponent<Animation>();
				// A bundle clip lasts one second and goes on the object named by ObjectName.
				if (!string.IsNullOrEmpty(b.clip))
					Clip(objs[b.ObjectName].animation, b.clip, 1);
				// A particle object gets one emitter however many bundles name it.
				if (b.particlesName != "none" && objs[b.particlesName].GetComponent<ParticleEmitter>() == null)
					Emitter(objs[b.particlesName]);
			}
		}
		// Every object made for the bundles.
		bao.animationObj = objs.Values.ToArray();
		return ctl;
	}

	// Main scene: pet and scene objects (world layer), buttons, dialogs and popups (UI layer), more-games panel (its own layer).
	static void MainScene(string url)
	{
		L = World;
		// The world camera, tagged MainCamera, carries the orbit and QualityTime components.
		FingerManager screenFm = Cam("MainCamera", null);
		GameObject cam = screenFm.gameObject;
		cam.tag = "MainCamera";
		TouchOrbit orbit = cam.AddComponent<TouchOrbit>();
		cam.AddComponent<QualityTime>();
		AnimationController pet = Pet();
		orbit.target = pet.transform;
		// Six groups of x, y, width, height, one per InteractiveType 0 to 5: type 0 is 1.6 × 1.2
		// at (0, 1.8), type 1 is 0.8 × 0.8 at (−1.2, 0.6).
		float[] part = { 0, 1.8f, 1.6f, 1.2f, -1.2f, 0.6f, 0.8f, 0.8f, 1.2f, 0.6f, 0.8f, 0.8f, -0.5f, -0.9f, 0.8f, 0.8f, 0.5f, -0.9f, 0.8f, 0.8f, 0, 0.4f, 1.2f, 1.6f };
		for (int i = 0; i < 6; i++)
			Btn(((InteractiveType)i).ToString(), pet.gameObject, part[i * 4], part[i * 4 + 1], part[i * 4 + 2], part[i * 4 + 3]).AddComponent<InteractiveDetector>().interactiveType = (InteractiveType)i;
		Make("Cube", null, 2.4f, 3.6f).AddComponent<CubeRotator>().gameObject.AddComponent<MeshRenderer>();

		GameObject ctrl = Make("MainSceneController", null);
		ctrl.tag = "mainSceneController";
		MainSceneController msc = ctrl.AddComponent<MainSceneController>();
		ctrl.AddComponent<MainSceneButtonController>().mainSceneController = msc;
		ctrl.AddComponent<InteractiveController>();
		ctrl.AddComponent<AnimationResolver>().animationController = pet;
		EnvAnimationController envAnim = ctrl.AddComponent<EnvAnimationController>();
		EnvInteractiveController envInt = ctrl.AddComponent<EnvInteractiveController>();
		msc.screenFingerManager = screenFm;
		msc.touchOrbit = orbit;
		List<GameObject> envs = new List<GameObject>();
		foreach (EnvObjDataInfo o in Data<EnvObjData>("envAnimationData").envObjDataInfo) {
			// Scene objects line up at y −3, 2.2 apart from x −2.2: the first at −2.2, the second
			// at 0, the third at 2.2.
			GameObject g = Btn(o.envObjName, null, -2.2f + 2.2f * envs.Count, -3, 1.2f, 1);
			Animation a = g.AddComponent<Animation>();
			List<ParticleEmitter> fx = new List<ParticleEmitter>();
			foreach (EnvObjAnimationInfo i in o.envObjAnimationInfo) {
				// A 2-second clip per animation, named by objName.
				Clip(a, i.objName, 2);
				// One emitter child per distinct particle name, shared by the animations naming
				// it.
				foreach (EvnAnimationBundleParticleDataInfo p in i.envAnimationBundleParticleDataInfo)
					if (!fx.Exists(e => e.name == p.particleName))
						fx.Add(Emitter(Make(p.particleName, g)));
			}
			g.AddComponent<EnvObjectAnimationController>().effect = fx.ToArray();
			EnvInteractiveDetector det = g.AddComponent<EnvInteractiveDetector>();
			// The object's name must be an EnvDetectorType member, or Enum.Parse throws.
			det.envDetectorType = (EnvDetectorType)Enum.Parse(typeof(EnvDetectorType), o.envObjName);
			det.envInteractiveController = envInt;
			envs.Add(g);
		}
		envAnim.envObject = envs.ToArray();

		L = UI;
		// Its FingerManager raycasts the UI layer only, separately from the world camera's.
		msc.uiFingerManaer = Cam("UICamera", null);
		msc.coinsDisplay = Text("CoinDisplay", null, -1.5f, 4.4f, "0");
		msc.backgroundEff = Emitter(Make("BackgroundEffect", null, 0, 0, 1));
		MainButton(MainSceneButton.AddCoin, null, -2.6f, 4.4f);
		msc.toItemPageBtn = MainButton(MainSceneButton.ToItemPage, null, 2.6f, -4.4f);
		// Shares ToItemPage's spot but starts inactive, so only ToItemPage shows at first.
		msc.toGamePageBtn = MainButton(MainSceneButton.ToGame, null, 2.6f, -4.4f, false);
		GameObject game = Make("GameDialog", null);
		MainButton(MainSceneButton.BuyFullVer, game, 0, 4.4f);
		MainButton(MainSceneButton.MoreGame, game, 1.3f, 4.4f);
		MainButton(MainSceneButton.GameHelp, game, 2.6f, 4.4f);
		MainButton(MainSceneButton.DebugManyCoin, game, -2.6f, 3.4f);
		MainButton(MainSceneButton.DebugNoCoin, game, -1.3f, 3.4f);
		// Help pages start hidden; each close button sits at the given x, y 3.4.
		msc.gameModeHelpPage = HelpPage("GameHelpPage", MainSceneButton.CloseGameHelpPage, 2.6f);
		msc.gameModeHelpPageAndroid = HelpPage("GameHelpPageAndroid", MainSceneButton.CloseGameHelpPage, 2.6f);
		msc.gameModelHelpPageAndroidPayVer = HelpPage("GameHelpPageAndroidPay", MainSceneButton.CloseGameHelpPage, 2.6f);
		msc.itemPageHelpPage = HelpPage("ItemHelpPage", MainSceneButton.CloseItemPageHelpPage, 1.3f);
		msc.itemPageHelpPagePayVer = HelpPage("ItemHelpPagePay", MainSceneButton.CloseItemPageHelpPage, 1.3f);

		// Starts at y −12, its hide position.
		GameObject page = Make("ItemPageDialog", null, 0, -12);
		msc.uiDialogManager = ctrl.AddComponent<UIDialogManager>();
		// Array order is the DialogType index dialogDisplay shows: 0 the item page, sliding
		// between the centre and y −12, 1 the game dialog, hidden at y 12.
		msc.uiDialogManager.dialogInfo = new[] { Dialog(page, Vector3.zero, page.transform.localPosition), Dialog(game, Vector3.zero, new Vector3(0, 12, 0)) };
		MainButton(MainSceneButton.ItemPageHelp, page, 2.6f, 2.4f);
		ItemPageController ipc = ctrl.AddComponent<ItemPageController>();
		ItemPageBtnController ipb = ctrl.AddComponent<ItemPageBtnController>();
		ipc.mainSceneController = msc;
		// Four item icons across at x −2.4, −0.8, 0.8, 2.4; two selected slots below at −0.8 and
		// 0.8, numbered 0 and 1.
		ipc.itemIcon = Enumerable.Range(0, 4).Select(i => Icon("Item" + i, page, -2.4f + 1.6f * i, 1.2f, false, 0)).ToArray();
		ipc.selectedIcon = Enumerable.Range(0, 2).Select(i => Icon("Selected" + i, page, -0.8f + 1.6f * i, -1.4f, true, i)).ToArray();
		// One icon texture per magic item, "UI_item_" plus its name, then the empty icon and
		// ItemPageController's two numbered textures.
		List<string> tex = Data<MagicItemComponent>("MagicItem").magicItem.Select(m => "UI_item_" + m.itemName).ToList();
		tex.AddRange(new[] { "UI_item_empty", ipc.textureName + 1, ipc.textureName + 2 });
		ipc.iconTexture = tex.Select(Tex).ToArray();
		ipc.confirmBtn = PageButton(ItemPageBtnType.Confirm, "Confirm", page, 0, -3.3f, ipb);
		ipc.prevPageBtn = PageButton(ItemPageBtnType.PerviousPage, "PreviousPage", page, -2.6f, -0.2f, ipb);
		ipc.nextPageBtn = PageButton(ItemPageBtnType.NextPage, "NextPage", page, 2.6f, -0.2f, ipb);
		ipc.totalCostText = Text("TotalCost", page, 1.6f, -3.3f, "0");
		ipc.tapToRemove = Text("TapToRemove", page, 0, -2.4f, "Tap to remove").gameObject;

		// Blockers are inactive 20 × 20 colliders at z −1 and −4, nearer the camera than the
		// UI-layer objects behind them, so once shown they catch the touches meant for those.
		msc.blockPage = Blocker("BlockPage", -1);
		PopUpManager pum = msc.popUpManager = ctrl.AddComponent<PopUpManager>();
		PurchaseManager pm = ctrl.AddComponent<PurchaseManager>();
		pm.mainSceneController = msc;
		pm.popUpManager = pum;
		pm.purchaseBlockPage = Blocker("PurchaseBlockPage", -4);
		// The purchase dialog waits 12 units to the right at z −2.
		GameObject buy = Make("PurchaseDialog", null, 12, 0, -2);
		Text("PurchaseTitle", buy, 0, 3.4f, "Get Pet Points");
		// Seven x, y pairs, one per PurchaseBtn 0 to 6: the first four in a row at y 2.4, then
		// (1.2, −0.2), (0, −4.4) and (−1.2, −0.2).
		float[] bp = { -2.6f, 2.4f, -1.3f, 2.4f, 0, 2.4f, 1.3f, 2.4f, 1.2f, -0.2f, 0, -4.4f, -1.2f, -0.2f };
		for (int i = 0; i < 7; i++) {
			PurchasePageButtonDetector d = Btn(((PurchaseBtn)i).ToString(), buy, bp[i * 2], bp[i * 2 + 1]).AddComponent<PurchasePageButtonDetector>();
			d.purchaseBtn = (PurchaseBtn)i;
			d.purchaseManager = pm;
			// The Tapjoy button is also kept on the scene controller.
			if (d.purchaseBtn == PurchaseBtn.Tapjoy)
				msc.earnFreePetPointBtn = d.gameObject;
		}
		// The popup sits at z −3, in front of the purchase dialog.
		GameObject pop = Make("PopUpDialog", null, 0, 0, -3);
		PopUpDialog pud = ctrl.AddComponent<PopUpDialog>();
		pum.popUpDialog = pud;
		// The purchase dialog slides in from x 12; the popup is switched on and off as a whole, so
		// its positions are unused.
		pum.dialogInfo = new[] { Dialog(buy, new Vector3(0, 0, -2), buy.transform.localPosition), Dialog(pop, Vector3.zero, Vector3.zero, DialogMovementType.Hide) };
		pud.mainSceneController = msc;
		pud.titleText = Text("PopUpTitle", pop, 0, 1.6f, "");
		// Five children named by PopUpType, indexed by its value: 0 Tapjoy points, 1 daily bonus,
		// 2 can't-connect, 3 the one with ToPurchase, 4 full version.
		pud.popUpTypeDialog = Enumerable.Range(0, 5).Select(i => Make("PopUp" + (PopUpType)i, pop)).ToArray();
		pud.tapjoySusscesDisplay = Text("TapjoyPoints", pud.popUpTypeDialog[0], 0, 0.6f, "0");
		pud.dailyBonusDisplay = Text("DailyBonusCoins", pud.popUpTypeDialog[1], 0, 0.6f, "0");
		pud.dailyBonusTips = Text("DailyBonusTips", pud.popUpTypeDialog[1], 0, -0.2f, "");
		Text("CantConnectText", pud.popUpTypeDialog[2], 0, 0.6f, "Can't connect to the store");
		Text("BuyFullVerText", pud.popUpTypeDialog[4], 0, 0.6f, "Get the full version!");
		// OK sits on the popup root, so every popup type shows it.
		PopButton(PopUpBtnType.OK, pop, -1.3f, pud);
		PopButton(PopUpBtnType.ToPurchase, pud.popUpTypeDialog[3], 1.3f, pud);
		PopButton(PopUpBtnType.ToBuyFullVerison, pud.popUpTypeDialog[4], 1.3f, pud);

		L = Panel;
		GameObject panelRoot = Make("AppStatusPanelController", null);
		AppStatusPanelController apc = panelRoot.AddComponent<AppStatusPanelController>();
		apc.fetchAppDataURL = url + "/apps";
		apc.searchItunesDataURL = url + "/lookup?id=";
		apc.defaultAppDataFilePath = "defaultAppData.xml";
		apc.defaultThumbnail = Tex("defaultThumbnail");
		apc.startOnWake = false;
		// The panel's camera starts inactive, so its FingerManager gets no touches until something
		// activates it.
		apc.fingerManager = Cam("PanelCamera", panelRoot, false);
		apc.defaultAppDataGenerator = Make("DefaultAppDataGenerator", null).AddComponent<DefaultAppDataGenerator>();
		apc.defaultAppDataGenerator.defaultAppDataTemplate = Resources.Load("XML/defaultAppData") as TextAsset;
		apc.defaultAppDataGenerator.icon = Tex("appIcon");
		AppStatusPanel asp = apc.appStatusPanel = Make("AppStatusPanel", panelRoot, 0, 0, 0, false).AddComponent<AppStatusPanel>();
		asp.panel = Make("PanelBackground", panelRoot, 0, 0, 1, false).transform;
		// The background fills the view's aspect: 10 tall and 10 × width/height wide, e.g. 15 for
		// 960 × 640.
		asp.panel.localScale = new Vector3(Screen.width * 10f / Screen.height, 10, 1);
		asp.container_btns = Make("AppButtons", asp.gameObject, 0, 0, 0, false).transform;
		// Button grid: first column at x −2.1, then every 2.1; first row at y 3, then every −1.9,
		// so the second row is at 1.1.
		asp.firstColX = -2.1f;
		asp.xOffset = 2.1f;
		asp.firstRowY = 3;
		asp.yOffset = -1.9f;
		Text("PanelTitle", panelRoot, 0, 4.5f, "More Games", false);
		Btn("ClosePanel", panelRoot, 2.9f, 4.6f, 0.6f, 0.6f, false).AddComponent<AppsStatusPanelCloseButton>();
		// The app button is built once on the panel layer with thumbnail and price-badge
		// materials; what Host.AsPrefab returns becomes the panel's button prefab.
		GameObject proto = Btn("AppButton", null, 0, 0, 1.6f, 1.6f);
		proto.renderer.materials = new[] { new Material { mainTexture = apc.defaultThumbnail }, new Material { mainTexture = Tex("priceBadge") } };
		AppStatusButton asb = proto.AddComponent<AppStatusButton>();
		asb.t_defaultFreeTexture = Tex("freeBadge");
		asb.tm_name = Text("AppName", proto, 0, -0.6f, "");
		asp.p_panelButton = Host.AsPrefab(proto).transform;

		L = 0;
		Make("TapjoyTestPanel", null).AddComponent<TapjoyGUIManager>();
	}

	static GameObject MainButton(MainSceneButton b, GameObject parent, float x, float y, bool active = true)
	{
		GameObject g = Btn(b.ToString(), parent, x, y, 0.8f, 0.8f, active);
		g.AddComponent<MainSceneButtonDetector>().mainSceneButton = b;
		return g;
	}

	static GameObject HelpPage(string name, MainSceneButton close, float x)
	{
		// Page, text and close button all start inactive, 0.5 in front of the UI.
		GameObject g = Make(name, null, 0, 0, -0.5f, false);
		Text(name + "Text", g, 0, 0, "How to play", false);
		MainButton(close, g, x, 3.4f, false);
		return g;
	}

	static DialogInfo Dialog(GameObject g, Vector3 show, Vector3 hide, DialogMovementType type = DialogMovementType.MoveTo)
	{
		return new DialogInfo { dialogObj = g, displayPosition = show, hidePosition = hide, dialogMovementType = type };
	}

	static GameObject Icon(string name, GameObject parent, float x, float y, bool selected, int slot)
	{
		GameObject g = Btn(name, parent, x, y, 1.2f, 1.2f);
		ItemIcon ic = g.AddComponent<ItemIcon>();
		// The icon's own renderer shows the item texture; its price text sits 0.5 below.
		ic.itemTexture = g.renderer;
		ic.itemPrice = Text(name + "Price", g, 0, -0.5f, "");
		ic.isSelectIcon = selected;
		ic.SelectBtn = slot;
		return g;
	}

	static GameObject PageButton(ItemPageBtnType type, string name, GameObject parent, float x, float y, ItemPageBtnController ipb)
	{
		GameObject g = Btn(name, parent, x, y, type == ItemPageBtnType.Confirm ? 1.2f : 0.8f);
		ItemPageBtnDetector d = g.AddComponent<ItemPageBtnDetector>();
		d.itemPageBtnType = type;
		d.itemPageBtnController = ipb;
		return g;
	}

	static GameObject Blocker(string name, float z)
	{
		GameObject g = Make(name, null, 0, 0, z, false);
		g.AddComponent<BoxCollider>().size = new Vector3(20, 20, 0.1f);
		return g;
	}

	static void PopButton(PopUpBtnType type, GameObject parent, float x, PopUpDialog pud)
	{
		PopUpBtn b = Btn(type.ToString(), parent, x, -4.4f).AddComponent<PopUpBtn>();
		b.popUpBtnType = type;
		b.popUpDialog = pud;
	}

	// Show stage: the pet behind the curtain, the option button and its pause screen.
	static void Stage()
	{
		L = World;
		// The stage camera takes the MainCamera tag and draws the world layer.
		Cam("StageCamera", null).gameObject.tag = "MainCamera";
		Pet();
		GameObject ctrl = Make("StageController", null);
		StageController sc = ctrl.AddComponent<StageController>();
		CurtainController cc = sc.curtainController = ctrl.AddComponent<CurtainController>();
		sc.timeOfOpenStage = 2;
		// The curtain is one 6.6 × 8 button at z −1, in front of the pet, its collider shifted 0.5
		// down.
		sc.curtainObj = Btn("Curtain", null, 0, 0, 6.6f, 8);
		sc.curtainObj.transform.localPosition = new Vector3(0, 0, -1);
		sc.curtainObj.GetComponent<BoxCollider>().center = new Vector3(0, -0.5f, 0);
		// Two halves at x ±1.7, shown at y 0 and hidden 10 up.
		cc.curtainInfo = new[] { -1.7f, 1.7f }.Select(x => new CurtainInfo {
			curtainObj = Make(x < 0 ? "CurtainLeft" : "CurtainRight", sc.curtainObj, x),
			displayPos = new Vector3(x, 0, 0), hidePos = new Vector3(x, 10, 0) }).ToArray();
		sc.tapText = Text("TapText", null, 0, -4.6f, "Tap the curtain!").gameObject;
		sc.popUpScreen = Make("PausePopUp", null, 0, 0, -2);
		Text("PausedText", sc.popUpScreen, 0, 1, "Paused");
		// A 20 × 20 collider 0.5 behind the pause buttons catches touches elsewhere while the
		// popup is up.
		Make("PauseBlock", sc.popUpScreen, 0, 0, 0.5f).AddComponent<BoxCollider>().size = new Vector3(20, 20, 0.1f);
		// The curtain object itself is the Curtain button.
		StageButton(StageBtn.Curtain, sc.curtainObj, sc);
		StageButton(StageBtn.Option, Btn("Option", null, 2.6f, 4.4f), sc);
		StageButton(StageBtn.Resume, Btn("Resume", sc.popUpScreen, -2.6f, 4.4f), sc);
		StageButton(StageBtn.Exit, Btn("Exit", sc.popUpScreen, -1.3f, 4.4f), sc);
	}

	static void StageButton(StageBtn b, GameObject g, StageController sc)
	{
		StageBtnDetector d = g.AddComponent<StageBtnDetector>();
		d.stageBtn = b;
		d.stageController = sc;
	}
}

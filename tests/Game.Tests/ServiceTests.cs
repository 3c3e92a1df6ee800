using System.IO;
using UnityEngine;
using Xunit;

// save and resume, leaderboards, purchases, ads, scene effects
public class ServiceTests
{
	// the Lagoon as its scene file holds it, with the diver's fins and air tanks on sale
	static void LagoonWithItems()
	{
		Scenes.Lagoon();
		Player p = (Player)Object.FindObjectOfType(typeof(Player));
		Fins fins = Scenes.Set(Scenes.Set(Stage.Add<Fins>(null, p), "player", p), "type", Item.ItemType.Fins);
		AirTanks tanks = Scenes.Set(Scenes.Set(Stage.Add<AirTanks>(null, p), "player", p), "type", Item.ItemType.AirTanks);
		p.itemStore.buyanleItems = new Item[] { fins, tanks };
	}

	// a scene's Constants; with ios, the editor runs the iPhone build (its bundle id names the app type)
	static Constants SceneConstants(bool ios)
	{
		Constants c = Scenes.Constants();
		return ios ? Scenes.Set(c, "defaultBundleIDValue", RuntimeAppInfo.Type.IPhone_Lite.ToString()) : c;
	}

	// the purchase dialog's status line, as the menus that sell hold it
	static PurchaseController Purchases(UIManager ui)
	{
		PurchaseController pc = Stage.Add<PurchaseController>(null, ui);
		pc.uitvStatus = Stage.Text(ui);
		pc.messageWait = "purchase_wait";
		pc.messageSuccess = "purchase_success";
		pc.messageFailed = "purchase_fail";
		return pc;
	}

	// the main menu scene: its buttons, and the loading menu it hands control to after a moment
	static MainMenuController MainMenu(UIManager ui)
	{
		MainMenuController menu = Stage.Add<MainMenuController>(null, ui);
		foreach(string b in new[] { "uibPlay", "uibGameCenter", "uibMoreGames", "uibTutorial", "uibSettings", "uibResume", "uibExchange", "uibAchievements" })
			Scenes.Set(menu, b, Stage.Button(ui, b));
		LoadingController loading = Stage.Add<LoadingController>(null, ui);
		loading.uitvText = Stage.Text(ui);
		loading.uitvLoading = Stage.Text(ui);
		loading.loadingInfo = new[] { "hint" };
		menu.mcLoading = loading;
		menu.postDecorator = Stage.Add<DelayDelegateDecorator>(null, ui);
		return menu;
	}

	[Fact]
	public void LeavingSavesAndResumeReloadsTheLevelAsItWas()
	{
		// The same temp file is used by both runs, so the prefs written when the game quits are
		// the ones the restarted game reads.
		string file = Path.GetTempFileName();
		Stage.Reset();
		Host.prefsFile = file;
		// Set after Reset, which returns every static value field to its default.
		Scenario.tutorialComplete = true;
		Host.RegisterScene(Scenes.LagoonScene, LagoonWithItems);
		Host.LoadScene(Scenes.LagoonScene);
		Host.Run(5);
		Player p = Player.current;
		Task task = ((Scenario)Object.FindObjectOfType(typeof(Scenario))).task;
		Assert.True(task.hasTask);
		// The task starts paused, so it is unpaused to let its progress and the diver's air move
		// before saving.
		task.pauseTask = false;
		Host.Run(2);
		// Both items are bought and then the tanks are deleted, so the resumed store must hold the
		// fins but not the tanks.
		foreach(Item item in p.itemStore.buyanleItems) p.itemStore.BuyItem(item);
		p.itemStore.DeleteItem(Item.ItemType.AirTanks);
		p.transform.position = new Vector3(10, -30, 20);
		p.healthValue = 60;
		Game.current.difficulty = Game.Difficulty.Hard;
		Statistic.current.weight = 12.5f;
		// The same prey is added twice, so the packed statistics carry a repeated catch.
		Statistic.current.addFish(Population.current.preyFishes[0]);
		Statistic.current.addFish(Population.current.preyFishes[0]);
		// Bumping the first progress counter makes the saved task differ from a freshly loaded
		// one.
		task.progress[task.progress.Keys[0]]++;
		// The packed strings are taken before quitting and compared whole after resume.
		string taskState = task.packing(), stats = Statistic.current.packing();
		float air = p.airValue;
		Application.Quit();

		// the app starts again on its main menu: Resume hands control to the loading menu, which loads the saved level
		Stage.Reset();
		Host.prefsFile = file;
		File.Delete(file);
		Host.RegisterScene(Scenes.LagoonScene, LagoonWithItems);
		MainMenuController menu = null;
		Stage.Build(() => {
			Scenes.Constants();
			menu = MainMenu(Stage.Ui());
		});
		menu.GetDelegateControl(null);
		Assert.True(menu.uibResume.show);
		Stage.Tap(menu.uibResume);
		Host.Run(3);
		// After three seconds the loading menu is still showing, so the level has not loaded yet.
		Assert.NotEqual(Scenes.LagoonScene, Application.loadedLevel);
		// Waits at most 30 frames for the level, then one more frame so the resumed scene runs
		// once.
		for(int i = 0; i < 30 && Application.loadedLevel != Scenes.LagoonScene; i++) Host.Step();
		Host.Step();

		// one frame on: the diver has swum a frame's way from where he was and breathed a frame's air
		p = Player.current;
		task = ((Scenario)Object.FindObjectOfType(typeof(Scenario))).task;
		// The 1.5 unit tolerance allows for one frame of swimming.
		Assert.True(Vector3.Distance(new Vector3(10, -30, 20), p.transform.position) < 1.5f);
		Assert.Equal(60f, p.healthValue);
		Assert.Equal(air, p.airValue, 0.1f);
		Assert.Equal(stats, Statistic.current.packing());
		Assert.True(p.itemStore.ContainsItem(Item.ItemType.Fins));
		Assert.False(p.itemStore.ContainsItem(Item.ItemType.AirTanks));
		Assert.Equal(Game.Difficulty.Hard, Game.current.difficulty);
		Assert.Equal(taskState, task.packing());
	}

	// a level's best result and an unlocked achievement are kept by the local leaderboard across scenes; the menu's
	// synchronize and achievement decorators send them to the platform's service: GREE on Android (on carrier data
	// too), Game Center on iOS; a sent result leaves the local list, progress goes as a percentage; offline it stays
	[Fact]
	public void ResultsAndAchievementsGoToThePlatformServiceAndAreKeptLocally()
	{
		// The cases are Android on carrier data, iPhone on carrier data, and Android offline.
		foreach((bool ios, NetworkReachability reachability) in new[] { (false, NetworkReachability.ReachableViaCarrierDataNetwork),
			(true, NetworkReachability.ReachableViaCarrierDataNetwork), (false, NetworkReachability.NotReachable) })
		{
			Stage.Reset();
			// These report lists are cleared for each case, so its asserts see only its own
			// reports.
			Gree.Score.reported.Clear();
			Gree.Achievement.reported.Clear();
			Host.internetReachability = reachability;
			Gree.Achievement.all.Add(new Gree.Achievement("gree-7", "First catch"));
			Gree.Achievement.all.Add(new Gree.Achievement("gree-8", "Big catch"));
			Host.RegisterScene((int)Level.Type.MainMenu, () => {
				SceneConstants(ios);
				MainMenuController menu = MainMenu(Stage.Ui());
				Scenes.Set(Constants.current, "ofAchivementsValue", new[] { new Constants.StringPairString { key = "first_catch", data = "gree-7" }, new Constants.StringPairString { key = "big_catch", data = "gree-8" } });
				menu.preDecorator = Stage.Add<SynchronizeDecorator>();
				menu.preDecorator.decorator = Stage.Add<AchivementDecorator>();
			});
			Stage.Build(() => SceneConstants(ios));
			LocalLeaderboard local = CreatableSingleton.Create<LocalLeaderboard>();
			local.Post(new Statistic.Result(2, 5f, Level.Type.Lagoon));
			// The heaviest result is kept, whatever the order or count: of 5, 12.5 and 7 the local
			// board holds 12.5.
			local.Post(new Statistic.Result(4, 12.5f, Level.Type.Lagoon));
			local.Post(new Statistic.Result(9, 7f, Level.Type.Lagoon));
			local.AchievementUnlock("first_catch");
			// 0.5 is reported as 50 percent.
			local.AchievementUpdate("big_catch", 0.5f);
			Assert.Equal(12.5f, local.GetResult(Level.Type.Lagoon).weight);

			Host.LoadScene((int)Level.Type.MainMenu);
			// One frame wakes the menu scene before it takes control.
			Host.Step();
			((MenuController)Object.FindObjectOfType(typeof(MainMenuController))).GetDelegateControl(null);

			// Offline nothing is sent, so the best result stays in the local list.
			if(reachability == NetworkReachability.NotReachable)
				Assert.Equal(12.5f, CreatableSingleton.Create<LocalLeaderboard>().GetResult(Level.Type.Lagoon).weight);
			else
				Assert.Null(CreatableSingleton.Create<LocalLeaderboard>().GetResult(Level.Type.Lagoon));
			if(ios)
				Assert.Equal(new[] { "Authenticate", "ReportScore lagoon 12", "ReportProgress first_catch 100", "ReportProgress big_catch 50" }, Host.social);
			else if(reachability == NetworkReachability.NotReachable)
				Assert.Empty(Gree.Score.reported);
			else
			{
				Assert.Equal(("1181397", 12L), (Gree.Score.reported[0].leaderboardID, Gree.Score.reported[0].value));
				Assert.Equal(new[] { 100.0, 50.0 }, Gree.Achievement.reported.ConvertAll(a => a.percentCompleted));
			}
			// Emptied so the next case does not register the achievements twice.
			Gree.Achievement.all.Clear();
		}
	}

	// the exchange sells fish bucks: the store's unpaid answer grants nothing and the menu goes on; a paid one pays
	[Fact]
	public void ExchangeGrantsFishBucksOnlyForAPaidPurchase()
	{
		Stage.Reset();
		// Cleared first so no paid mark from another test counts here.
		InAppPurchaseAndroid.ClearPaid();
		MainMenuController menu = null;
		ExchangeController exchange = null;
		OnlyCashItemInfo pack = null;
		Stage.Build(() => {
			// On Android the store item name gets this suffix, so the pack is sold as
			// "fbigpack.free".
			Scenes.Set(Scenes.Constants(), "itemSuffixValues", new[] { new Constants.RuntimeAppInfoPairString { key = RuntimeAppInfo.Type.Android, data = ".free" } });
			UIManager ui = Stage.Ui();
			menu = MainMenu(ui);
			menu.mcExchange = exchange = Stage.Add<ExchangeController>(null, ui);
			exchange.uibBack = Stage.Button(ui);
			pack = Stage.Add<OnlyCashItemInfo>(null, ui);
			pack.uibItem = Stage.Button(ui, "fbigpack");
			pack.itemName = "fbigpack";
			exchange.ociiItems = new[] { pack };
			exchange.uitvFishBucks = Stage.Text(ui);
			exchange.purchaseController = Purchases(ui);
			exchange.postDecorator = Stage.Add<DelayDelegateDecorator>(null, ui);
		});
		menu.GetDelegateControl(null);
		Stage.Tap(menu.uibExchange);
		// Half a second lets the delay decorator hand control to the exchange.
		Host.Run(0.5f);

		// This tap is not marked paid, so no money is granted and the status shows the failure.
		Stage.Tap(pack.uibItem);
		Assert.Equal(0, Burse.current.ShowMoney());
		Assert.Equal("purchase_fail", exchange.purchaseController.uitvStatus.text);
		InAppPurchaseAndroid.MarkPaid("fbigpack.free");
		Stage.Tap(pack.uibItem);
		Assert.Equal(20000, Burse.current.ShowMoney());
		Assert.Equal("purchase_success", exchange.purchaseController.uitvStatus.text);
		Assert.Equal(string.Format(Constants.current.numFormat, 20000), exchange.uitvFishBucks.text);
		// The paid mark stays set, so leaving and coming back buys again and the money adds up:
		// 20000 + 20000 = 40000.
		Stage.Tap(exchange.uibBack);
		Host.Run(0.5f);
		Stage.Tap(menu.uibExchange);
		Host.Run(0.5f);
		Stage.Tap(pack.uibItem);
		Assert.Equal(40000, Burse.current.ShowMoney());
		// Cleared so later tests see unpaid purchases.
		InAppPurchaseAndroid.ClearPaid();
	}

	// no-ads on the waiting screen (iOS store) and restoring bought items (Android store): unpaid grants nothing and
	// the countdown goes on with its banner; only what the store marks paid turns the ads off or restores the item
	[Fact]
	public void OnlyAPaidPurchaseTurnsAdsOffOrRestoresItems()
	{
		Stage.Reset();
		WaitingController waiting = null;
		LoadingController loading = null;
		Stage.Build(() => {
			// The iPhone build makes the ad manager use the AdMob banner.
			SceneConstants(true);
			UIManager ui = Stage.Ui();
			waiting = Stage.Add<WaitingController>(null, ui);
			waiting.uibNoADs = Stage.Button(ui);
			waiting.uitvText = Stage.Text(ui);
			waiting.form = "wait_text";
			waiting.second = "second";
			waiting.seconds = "seconds";
			waiting.item = "noads";
			waiting.purchaseController = Purchases(ui);
			waiting.postDecorator = Stage.Add<DelayDelegateDecorator>(null, ui);
			waiting.mcLoading = loading = MainMenu(ui).mcLoading as LoadingController;
		});
		ADManager.Create();
		AdMobIOS banner = (AdMobIOS)Object.FindObjectOfType(typeof(AdMobIOS));
		waiting.GetDelegateControl(null);
		Assert.True(banner.show);
		Stage.Tap(waiting.uibNoADs);
		Assert.Equal("purchase_fail", waiting.purchaseController.uitvStatus.text);
		Assert.True(ADManager.current.useADs);
		Assert.True(banner.show);
		// Five seconds into the countdown the loading menu has not been reached yet; 6.5 seconds
		// in, it has and the banner is gone.
		Host.Run(5);
		Assert.NotEqual("hint", loading.uitvText.text);
		Host.Run(1.5f);
		Assert.False(banner.show);
		Assert.Equal("hint", loading.uitvText.text);

		// The text is cleared, so "hint" showing again proves the loading menu was reached again.
		loading.uitvText.text = null;
		waiting.GetDelegateControl(null);
		InAppPurchaseIOS.MarkPaid("noads");
		Stage.Tap(waiting.uibNoADs);
		// The mark is cleared right after the tap, so only that one purchase is paid.
		InAppPurchaseIOS.ClearPaid();
		Assert.False(ADManager.current.useADs);
		Assert.False(banner.show);
		Host.Run(0.5f);
		Assert.Equal("hint", loading.uitvText.text);
		// with the ad manager gone, a paid no-ads still ends the wait
		Object.Destroy(Stage.Add<ADManager>());
		loading.uitvText.text = null;
		waiting.GetDelegateControl(null);
		InAppPurchaseIOS.MarkPaid("noads");
		Stage.Tap(waiting.uibNoADs);
		InAppPurchaseIOS.ClearPaid();
		Host.Run(0.5f);
		Assert.Equal("hint", loading.uitvText.text);

		Stage.Reset();
		ItemStore store = null;
		RestoreDecorator restore = null;
		Stage.Build(() => {
			Scenes.Constants();
			store = Stage.Add<ItemStore>();
			restore = Scenes.Set(Scenes.Set(Stage.Add<RestoreDecorator>(), "itemStore", store),
				"items", new[] { new RestoreDecorator.ItemInfo { itemType = Item.ItemType.Fins, itemName = "fins" } });
		});
		restore.Run(null);
		Assert.Empty(store.GetBoughtItems());
		InAppPurchaseAndroid.MarkPaid("fins");
		restore.Run(null);
		InAppPurchaseAndroid.ClearPaid();
		Assert.Equal(new[] { Item.ItemType.Fins }, store.GetBoughtItems());

		// a paid build owns every item
		Stage.Reset();
		Stage.Build(() => {
			Scenes.Set(Scenes.Constants(), "defaultBundleIDValue", RuntimeAppInfo.Type.Android_Pro.ToString());
			// The sale list is empty and every type is still owned, so a paid build's ownership
			// does not come from that list.
			store = Scenes.Set(Stage.Add<ItemStore>(), "buyanleItems", new Item[0]);
		});
		Assert.Equal(Item.types, store.GetBoughtItems());
	}

	// menus ask for the banner (shown where the main menu puts it, hidden on loading); once ads are bought off, never;
	// the iPhone banner turns with the device
	[Fact]
	public void BannersShowWhereMenusAskAndNeverOnceAdsAreBoughtOff()
	{
		foreach(bool ios in new[] { false, true })
		{
			Stage.Reset();
			MainMenuController menu = null;
			Stage.Build(() => {
				SceneConstants(ios);
				menu = MainMenu(Stage.Ui());
				// The same (0, 1) position goes to AdMob unchanged but becomes Inneractive's
				// BOTTOM.
				menu.preDecorator = Scenes.Set(Scenes.Set(Stage.Add<ADDecorator>(), "showAD", true), "position", new Vector2(0, 1));
				// The loading menu's decorator does not set showAD, so reaching it hides the
				// banner.
				menu.mcLoading.preDecorator = Stage.Add<ADDecorator>();
			});
			ADManager.AD ad = ADManager.Create();
			AdMobIOS admob = (AdMobIOS)Object.FindObjectOfType(typeof(AdMobIOS));
			Inneractive inneractive = (Inneractive)Object.FindObjectOfType(typeof(Inneractive));
			System.Func<bool> shown = () => ios ? admob.show : inneractive.show;
			Assert.False(shown());
			menu.GetDelegateControl(null);
			Assert.True(shown());
			if(ios)
			{
				Assert.Equal(new Vector2(0, 1), admob.position);
				Host.Step(2);
				Assert.Equal(AdMobIOS.BannerOrientation.LandscapeRight, admob.orientation);
				// The banner turns opposite to the device: a LandscapeRight device gives a
				// LandscapeLeft banner.
				Host.deviceOrientation = DeviceOrientation.LandscapeRight;
				Host.Step();
				Assert.Equal(AdMobIOS.BannerOrientation.LandscapeLeft, admob.orientation);
			}
			else
				Assert.Equal(Inneractive.AdPosition.BOTTOM, inneractive.position);

			Stage.Tap(menu.uibTutorial);
			Host.Run(0.5f);
			Assert.False(shown());
			// With ads bought off, the menu's request to show the banner is ignored.
			ad.useADs = false;
			menu.GetDelegateControl(null);
			Assert.False(shown());
		}
	}

	// the water's textures drift, the camera letter-boxes a 5:3 screen for its 3:2 picture, the intro movie plays
	// once with the sound muted until it ends, and a text is laid on a circle with the dictionary's glyphs
	[Fact]
	public void SceneEffects()
	{
		Stage.Reset();
		// 800 by 480 is 5:3. A 3:2 picture at full height is 720 wide, so the viewport is 720 /
		// 800 = 0.9 wide and starts at 0.05.
		Host.screenWidth = 800;
		Host.screenHeight = 480;
		Material water = new Material(), under = new Material();
		Camera view = null;
		CircleFormat circle = null;
		Stage.Build(() => {
			Scenes.Constants();
			MeshRenderer surface = Stage.Add<MeshRenderer>("Water");
			surface.sharedMaterial = water;
			surface.gameObject.AddComponent<Water>();
			view = Stage.Add<Camera>("Main Camera");
			view.transform.position = new Vector3(10, -5, 10);
			MeshRenderer below = Stage.Add<MeshRenderer>("UnderWater");
			below.sharedMaterial = under;
			below.bounds = new Bounds(Vector3.zero, new Vector3(100, 0, 100));
			UnderWater u = below.gameObject.AddComponent<UnderWater>();
			u.cam = view.transform;
			u.sun = Stage.Add<Transform>("Sun");
			u.sun.position = new Vector3(30, 100, 20);
			Scenes.Set(Scenes.Set(Stage.Add<FreeCamera>(), "cameras", new[] { view }), "etalonProportion", new Vector2(3, 2));
			// Sound stays muted for the movie's two seconds: still muted after 1 second, unmuted
			// after 2.5.
			Stage.Add<ShowVidioOnLoad>().time = 2;
			circle = Stage.Add<CircleFormat>();
			circle.text = "ab";
			UITextDictionary glyphs = Stage.Add<UITextDictionary>();
			glyphs.defaultKey = "?";
			// "b" has no glyph of its own, so the default key's "?" stands in for it and is still
			// shown.
			foreach(string g in new[] { "A", "?" })
				Stage.Add<MeshRenderer>(g, glyphs).gameObject.AddComponent<UIElement>();
		});

		Assert.Equal(new[] { 0.05f, 0, 0.9f, 1 }, new[] { view.rect.x, view.rect.y, view.rect.width, view.rect.height }, (x, y) => Mathf.Abs(x - y) < 0.001f);
		Assert.Equal(new[] { "Scene_Final.mp4" }, Host.movies);
		Assert.True(Game.current.mute);
		Vector2 a = water.GetTextureScale("_WaterTex"), b = under.GetTextureScale("_WaterTex");
		Host.Run(1);
		Assert.NotEqual(a, water.GetTextureScale("_WaterTex"));
		Assert.NotEqual(b, under.GetTextureScale("_WaterTex"));
		Assert.NotEqual(Vector2.zero, under.GetTextureOffset("_LightTex"));
		Host.Run(1.5f);
		Assert.False(Game.current.mute);
		Assert.Single(Host.movies);

		Assert.Equal(2, circle.transform.childCount);
		foreach(Transform glyph in circle.transform)
		{
			// Each glyph sits on a circle of radius 1.
			Assert.Equal(1, glyph.localPosition.magnitude, 0.001f);
			Assert.True(glyph.gameObject.active);
		}
		// The two glyphs mirror each other across the circle's centre.
		Assert.Equal(-circle.transform.GetChild(0).localPosition.x, circle.transform.GetChild(1).localPosition.x, 0.001f);
	}
}

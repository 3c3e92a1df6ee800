/*
 * Builds menus in code and drives them with taps and host time. Each menu is a MenuController on
 * its own UILayer under a UIManager, and its views are written into its fields by name. A
 * StartMenuController on the UI chooses which menu gets control from Level.current.param. Control
 * then passes between menus through decorator chains: show or hide, delay, fade, pause, move. Each
 * test starts with Stage.Reset, builds the scene in Stage.Build or in a registered scene, and then
 * asserts on which layers are shown and on the game's current statics.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	// a menu on its own layer under the UI, shown when it gets control, hidden and handing on after a delay when it leaves
	static T Menu<T>(Component parent) where T : MenuController
	{
		// The layer is named after the menu type, and the controller sits on the layer's own game
		// object, so GetComponent on the next line finds that layer.
		T mc = Stage.Add<UILayer>(typeof(T).Name, parent).gameObject.AddComponent<T>();
		mc.uilCurrent = mc.GetComponent<UILayer>();
		// preDecorator shows the layer when the menu gets control. postDecorator hides it and then
		// runs the delay decorator, the wait that Tap covers with its half second.
		mc.preDecorator = Show(mc, true);
		mc.postDecorator = Chain(Show(mc, false), D<DelayDelegateDecorator>(mc));
		return mc;
	}

	/// <summary>
	/// Every decorator goes on the menu's own object, so one object can hold several of one type,
	/// as Menu does with two ShowDecorators.
	/// </summary>
	static T D<T>(MenuController mc) where T : Decorator { return mc.gameObject.AddComponent<T>(); }

	static ShowDecorator Show(MenuController mc, bool show)
	{
		ShowDecorator d = D<ShowDecorator>(mc);
		d.show = show;
		return d;
	}

	static GamePauseDecorator Pause(MenuController mc, bool pause)
	{
		GamePauseDecorator d = D<GamePauseDecorator>(mc);
		d.pause = pause;
		return d;
	}

	static Decorator Chain(params Decorator[] ds)
	{
		// Links each decorator to the next and returns the first. For Chain(a, b, c) this sets
		// a.decorator = b and b.decorator = c and leaves c's link as it was. An empty array fails
		// on ds[0].
		for(int i = 0; i + 1 < ds.Length; i++) ds[i].decorator = ds[i + 1];
		return ds[0];
	}

	// the menu's views named as its fields, each in its own spot on the menu's layer
	static void Views<T>(MenuController mc, params string[] fields) where T : UIView
	{
		// Each name must be a field of the controller, since Scenes.Set assigns by that name. The
		// same name goes to Stage.Button as the view's spot.
		foreach(string f in fields) Scenes.Set(mc, f, Stage.Button<T>(mc.uilCurrent, f));
	}

	static void Buttons(MenuController mc, params string[] fields) { Views<UIButton>(mc, fields); }

	static void Texts(MenuController mc, params string[] fields)
	{
		// Same as Views, but each field gets a text view.
		foreach(string f in fields) Scenes.Set(mc, f, Stage.Text(mc.uilCurrent, f));
	}

	static UIIndicator Indicator(Component parent)
	{
		// State k is Rect(0, k, 1, 1), so uv.y is the index of the state shown.
		UIIndicator i = Stage.Button<UIIndicator>(parent);
		i.states = new List<Rect> { new Rect(0, 0, 1, 1), new Rect(0, 1, 1, 1) };
		return i;
	}

	/// <summary>
	/// For example, a uv of Rect(0, 1, 1, 1) gives 1, the second state.
	/// </summary>
	static int State(UIIndicator i) { return (int)i.uv.y; }

	static MainMenuController MainMenu(Component ui)
	{
		MainMenuController m = Menu<MainMenuController>(ui);
		// These are the MainMenuController field names for the buttons that the tests tap or whose
		// show flags they check.
		Buttons(m, "uibPlay", "uibGameCenter", "uibMoreGames", "uibTutorial", "uibSettings", "uibResume", "uibExchange", "uibAchievements");
		return m;
	}

	static LoadingController Loading(Component ui)
	{
		LoadingController l = Menu<LoadingController>(ui);
		Texts(l, "uitvText", "uitvLoading");
		l.uitvLoading.stringID = "loading";
		// Two hint keys with a one-second delay before a hint is shown. The difficulty test reads
		// "hint_2" from uitvText.
		l.loadingInfo = new[] { "hint_1", "hint_2" };
		l.showLoadingInfoDelay = 1;
		return l;
	}

	// the UI's StartMenuController: the first menu gets control, the others are hidden
	static StartMenuController First(UIManager ui, params MenuController[] mcs)
	{
		StartMenuController s = ui.gameObject.AddComponent<StartMenuController>();
		// Starts empty so that Case can append to it.
		s.mcCase = new StartMenuController.Pair[0];
		s.mcs = mcs;
		// Under Level.Param.Level the first menu gets control. Other params are added with Case.
		Case(s, Level.Param.Level, mcs[0]);
		return s;
	}

	static void Case(StartMenuController s, Level.Param param, MenuController mc)
	{
		// Append yields a new sequence, so the array is rebuilt each time. Pairs keep the order
		// they were added in, which is what start.mcCase[2] depends on.
		s.mcCase = s.mcCase.Append(new StartMenuController.Pair { param = param, mc = mc }).ToArray();
	}

	// a tap, then the time the menus take to hand control on
	static void Tap(UIView b)
	{
		Stage.Tap(b);
		// Half a second covers the hide-and-delay chain that Menu gives every menu.
		Host.Run(0.5f);
	}

	/// <summary>
	/// Any log line starting with "Error" fails the test.
	/// </summary>
	static void NoErrors() { Assert.DoesNotContain(Host.log, l => l.StartsWith("Error")); }

	[Fact]
	public void MainMenuOpensItsMenusAndServices()
	{
		Stage.Reset();
		// The dashboard's launch record is cleared, so only this test's taps are counted.
		Gree.Dashboard.launched.Clear();
		// With a developer Android bundle id, the menu shows Exchange, offers a "Reset all" GUI
		// button, and sends More Games to the Android URL.
		Scenes.Set(Scenes.Constants(), "defaultBundleIDValue", "Developer_Android");
		Game.current.difficulty = Game.Difficulty.Hard;
		MainMenuController main = null;
		LocationChooseController choose = null;
		LoadingController loading = null;
		Stage.Build(() => {
			UIManager ui = Stage.Ui();
			main = MainMenu(ui);
			main.mcLocationChoose = choose = Menu<LocationChooseController>(ui);
			Buttons(choose, "uibBack");
			choose.locations = new LocationChooseController.UIPair[0];
			main.mcLoading = loading = Loading(ui);
			First(ui, main, choose, loading);
		});

		// no saved game; a free developer build
		Assert.False(main.uibResume.show);
		Assert.True(main.uibExchange.show);
		Assert.Contains("Reset all", Host.guiButtons);
		// After this click the burse holds 10000.
		Host.Click(new Vector2(220, Host.screenHeight - 15));
		Assert.Equal(10000, Burse.current.ShowMoney());

		Stage.Tap(main.uibMoreGames);
		Stage.Tap(main.uibGameCenter);
		Stage.Tap(main.uibAchievements);
		Assert.Equal(new[] { Constants.current.moreGameANdroidURL }, Host.openedURLs);
		// More Games opens a URL. The other two buttons launch the dashboard with KeyMode "2" and
		// "4".
		Assert.Equal(new[] { "2", "4" }, Gree.Dashboard.launched.Select(p => (string)p["KeyMode"]));

		Tap(main.uibPlay);
		Assert.True(choose.uilCurrent.show && !main.uilCurrent.show);
		// mcParent records the menu that handed control on, which lets Back return there.
		Assert.Same(main, choose.mcParent);
		Tap(choose.uibBack);
		Assert.True(main.uilCurrent.show && !choose.uilCurrent.show);

		// Tutorial forces the Lagoon and Easy, even though Hard was set before the build.
		Tap(main.uibTutorial);
		Assert.True(loading.uilCurrent.show);
		Assert.Equal(Level.Param.Tutorial, Level.current.param);
		Assert.Equal(Level.Type.Lagoon, Level.current.nextLevel);
		Assert.Equal(Game.Difficulty.Easy, Game.current.difficulty);
		NoErrors();
	}

	static LocationChooseController.UIPair Location(MenuController mc, Level.Type type, int cost)
	{
		LocationInfo li = Stage.Add<LocationInfo>(type.ToString(), mc.uilCurrent);
		li.location = type;
		li.cost = cost;
		li.info = "loc_" + type;
		// Each pair gives a location its own button, state indicator and LocationInfo with cost
		// and info key.
		return new LocationChooseController.UIPair { uib = Stage.Button(mc.uilCurrent), uii = Indicator(mc.uilCurrent), li = li };
	}

	[Fact]
	public void LockedLocationIsBoughtWithEnoughFishBucksThenChosen()
	{
		Stage.Reset();
		Scenes.Constants();
		// 250 is half of ShallowWater's 500 and too little for DeepWater's 900.
		Burse.current.AddSomeMoney(250);
		LocationChooseController choose = null;
		BuyDialogController buy = null;
		MenuController difficulty = null;
		UIIndicator[] path = null;
		Stage.Build(() => {
			UIManager ui = Stage.Ui();
			choose = Menu<LocationChooseController>(ui);
			Buttons(choose, "uibBack");
			choose.locations = new[] { Location(choose, Level.Type.Lagoon, 0), Location(choose, Level.Type.ShallowWater, 500), Location(choose, Level.Type.DeepWater, 900) };
			PathToLocation p = Stage.Add<PathToLocation>("Path", choose.uilCurrent);
			p.fromScene = Level.Type.Lagoon;
			p.toScene = Level.Type.ShallowWater;
			// Four indicators along the way from Lagoon to ShallowWater.
			p.uiiPathPoint = path = new[] { Indicator(p), Indicator(p), Indicator(p), Indicator(p) };
			choose.progress = Stage.Add<ProgressController>("Progress", choose.uilCurrent);
			choose.progress.pathToLocation = new[] { p };
			choose.mcBuyDialog = buy = Menu<BuyDialogController>(ui);
			Buttons(buy, "uibBuy", "uibExchange", "uibBack");
			Texts(buy, "uitvText", "uitvPrice", "uitvFishBucks");
			choose.mcDifficulty = difficulty = Menu<DifficultyChooseController>(ui);
			Buttons(difficulty, "uibEasy", "uibNormal", "uibHard", "uibBack");
			First(ui, choose, buy, difficulty);
		});
		// Seven states: three location indicators (0 open, 1 locked), then the four path points.
		System.Func<int[]> states = () => choose.locations.Select(l => State(l.uii)).Concat(path.Select(State)).ToArray();
		// Lagoon open, the others locked; half the price of Shallow Water lights half the way there
		Assert.Equal(new[] { 0, 1, 1, 1, 1, 1, 0 }, states());

		// At 900 with 250 held, the dialog shows neither Buy nor Exchange. At 500 it shows
		// Exchange only, with the price as text.
		Tap(choose.locations[2].uib);
		Assert.True(buy.uilCurrent.show);
		Assert.False(buy.uibBuy.show || buy.uibExchange.show);
		Tap(buy.uibBack);
		Tap(choose.locations[1].uib);
		Assert.False(buy.uibBuy.show);
		Assert.True(buy.uibExchange.show);
		Assert.Equal("500", buy.uitvPrice.text);
		Tap(buy.uibBack);

		// Brings the burse to 550, so buying at 500 leaves 50.
		Burse.current.AddSomeMoney(300);
		List<Level.Type> unlocked = new List<Level.Type>();
		Level.current.Unlock += (l, t) => unlocked.Add(t);
		Tap(choose.locations[1].uib);
		Tap(buy.uibBuy);
		Assert.Equal(50, Burse.current.ShowMoney());
		Assert.True(choose.uilCurrent.show);
		// Once bought, ShallowWater reads 0 and all four path points read 1.
		Assert.Equal(new[] { 0, 0, 1, 1, 1, 1, 1 }, states());
		// a location already bought is not unlocked again
		Level.current.AddBoughtLocation(Level.Type.ShallowWater);
		Assert.Equal(new[] { Level.Type.ShallowWater }, unlocked);

		// A tap on a bought location opens the difficulty menu and sets it as the next level.
		Tap(choose.locations[1].uib);
		Assert.True(difficulty.uilCurrent.show);
		Assert.Equal(Level.Type.ShallowWater, Level.current.nextLevel);
		NoErrors();

		// the burse spends no more than it holds and keeps within its size, also what it reads back
		Assert.False(Burse.current.GetSomeMoney(51));
		// Spending past zero reads back as 0, not -50. A stored 123456 reads back as 99999.
		Burse.current.AddSomeMoney(-100);
		Assert.Equal(0, Burse.current.ShowMoney());
		PlayerPrefs.SetString(Constants.BURSE, "123456");
		Assert.Equal(99999, Burse.current.ShowMoney());
	}

	[Fact]
	public void DifficultyIsStoredLoadingLoadsTheLevelAndAdsAddAWait()
	{
		Stage.Reset();
		Scenes.Constants();
		// With an ADManager present, the ADController routes the level's menus through the waiting
		// screen.
		ADManager.Create();
		bool menuLoaded = false;
		Host.RegisterScene((int)Level.Type.MainMenu, () => menuLoaded = true);
		ChoosingController choosing = null;
		WaitingController waiting = null;
		LoadingController loading = null;
		// the level's menus: ADController sends them through the waiting screen while ads are on
		Host.RegisterScene(Scenes.LagoonScene, () => {
			UIManager ui = Stage.Ui();
			choosing = Menu<ChoosingController>(ui);
			Buttons(choosing, "uibMainMenu", "uibRetry", "uibContinue");
			waiting = Menu<WaitingController>(ui);
			Buttons(waiting, "uibNoADs");
			Texts(waiting, "uitvText");
			waiting.form = "wait_text";
			waiting.second = "second";
			waiting.seconds = "seconds";
			// The 2.5 s run below outlasts these 2 s, so loading follows.
			waiting.waitTime = 2;
			waiting.mcLoading = loading = Loading(ui);
			ADController ad = Stage.Add<ADController>();
			ad.mcChoosing = choosing;
			ad.mcWaiting = waiting;
			ad.mcLoading = loading;
			ad.mcGameMenu = Stage.Add<GameMenuController>();
			First(ui, choosing, waiting, loading);
		});
		DifficultyChooseController difficulty = null;
		LoadingController menuLoading = null;
		Stage.Build(() => {
			UIManager ui = Stage.Ui();
			difficulty = Menu<DifficultyChooseController>(ui);
			Buttons(difficulty, "uibEasy", "uibNormal", "uibHard", "uibBack");
			difficulty.mcLoading = menuLoading = Loading(ui);
			First(ui, difficulty, menuLoading);
		});
		// Set before Hard is tapped, so the menu's loading screen knows which level to load.
		Level.current.nextLevel = Level.Type.Lagoon;

		Tap(difficulty.uibHard);
		Assert.Equal(Game.Difficulty.Hard, Game.current.difficulty);
		Assert.Equal("hint_2", menuLoading.uitvText.text);
		// Together with Tap's half second, 2 s after the tap the Lagoon scene is loaded.
		Host.Run(1.5f);
		Assert.Equal(Scenes.LagoonScene, Application.loadedLevel);

		Tap(choosing.uibMainMenu);
		// Main Menu in the level goes through waiting with an ad showing, not straight to loading.
		// The ad is off once loading shows.
		Assert.True(waiting.uilCurrent.show && ADManager.current.show);
		Assert.StartsWith("The game starts in ", waiting.uitvText.textMesh.text);
		Host.Run(2.5f);
		Assert.True(loading.uilCurrent.show);
		Assert.False(ADManager.current.show);
		Host.Run(1.5f);
		Assert.True(menuLoaded);
		NoErrors();
	}

	[Fact]
	public void SettingsMuteVibrationControlCalibrationAndSensitivity()
	{
		Stage.Reset();
		Scenes.Constants();
		SettingsController settings = null;
		CalibrationController calibration = null;
		SensitivityController sensitivity = null;
		AudioSource music = null;
		Stage.Build(() => {
			music = Stage.Add<AudioSource>("Music");
			UIManager ui = Stage.Ui();
			settings = Menu<SettingsController>(ui);
			Buttons(settings, "uibBack", "uibMute", "uibVibration", "uibControl", "uibCalibration", "uibSensitivity", "uibLanguage");
			// All three start at state 0: sound on, vibration on, touch control.
			settings.uiiMute = Indicator(settings.uilCurrent);
			settings.uiiVibration = Indicator(settings.uilCurrent);
			settings.uiiControl = Indicator(settings.uilCurrent);
			settings.mcCalibration = calibration = Menu<CalibrationController>(ui);
			Buttons(calibration, "uibSet", "uibBack");
			Views<UIView>(calibration, "uivCursor", "uivBorder");
			// The border is one unit wide, and the cursor's 0.12 is measured against it.
			calibration.uivBorder.size = Vector2.one;
			settings.mcSensitivity = sensitivity = Menu<SensitivityController>(ui);
			Buttons(sensitivity, "uibBack");
			Views<UIView>(sensitivity, "uivScrollerPoint", "uivJoysticPoint");
			Views<UITouchPad>(sensitivity, "uitpScroller", "uitpJoystic");
			sensitivity.mainCamera = ui.transform.parent.camera;
			sensitivity.mcSettings = settings;
			First(ui, settings, calibration, sensitivity);
		});
		UIIndicator[] indicators = { settings.uiiMute, settings.uiiVibration, settings.uiiControl };
		Assert.Equal(new[] { 0, 0, 0 }, indicators.Select(State));
		// Under touch control only Sensitivity shows. After switching to tilt only Calibration
		// shows.
		Assert.False(settings.uibCalibration.show);
		Assert.True(settings.uibSensitivity.show);

		Stage.Tap(settings.uibMute);
		Stage.Tap(settings.uibVibration);
		Stage.Tap(settings.uibControl);
		Assert.True(Game.current.mute && !Game.current.vibration);
		// Muting silences the AudioSource already in the scene.
		Assert.Equal(0, music.volume);
		Assert.Equal(Control.Type.Accelerometer, Control.current.type);
		Assert.Equal(new[] { 1, 1, 1 }, indicators.Select(State));
		Assert.True(settings.uibCalibration.show);
		Assert.False(settings.uibSensitivity.show);

		// calibration: the cursor follows the tilt, Set makes it the rest position
		Host.acceleration = new Vector3(-0.5f, -0.3f, -0.8f);
		Tap(settings.uibCalibration);
		Assert.Equal(0.12f, calibration.uivCursor.transform.localPosition.x, 3);
		Tap(calibration.uibSet);
		// Set stores the raw acceleration as the rest position, so the tilt read against it is
		// zero.
		Assert.Equal(Host.acceleration, Control.current.accelerometerPosition);
		Assert.Equal(Vector2.zero, Accelerometer.value);
		Assert.True(settings.uilCurrent.show);

		// sensitivity: a touch three quarters along the scroller
		Stage.Tap(settings.uibControl);
		Tap(settings.uibSensitivity);
		Host.Click(Stage.ScreenPoint(sensitivity.uitpScroller.position + new Vector3(0.05f, 0, 0)));
		Assert.Equal(11.75f, Control.current.sensitivity, 2);
		// dragged and let go past its left end: the least, the point at that end
		Host.mousePosition = Stage.ScreenPoint(sensitivity.uitpScroller.position);
		Host.mouseButton = true;
		Host.Step();
		// Dragged one unit left, past the scroller's end. On release the value stops at its least,
		// 2, and the point stops at the left edge.
		Host.mousePosition = Stage.ScreenPoint(sensitivity.uitpScroller.position - new Vector3(1, 0, 0));
		Host.Step();
		Host.mouseButton = false;
		Host.Step();
		Assert.Equal(2, Control.current.sensitivity, 2);
		Assert.Equal(-sensitivity.uitpScroller.size.x / 2, sensitivity.uivScrollerPoint.transform.localPosition.x, 3);
		Tap(sensitivity.uibBack);
		Assert.True(settings.uilCurrent.show);
		NoErrors();
	}

	[Fact]
	public void ChosenLanguageIsStoredAndTheReloadedMenuSpeaksIt()
	{
		Stage.Reset();
		// German has no dictionary here, only English and Spanish.
		Host.systemLanguage = SystemLanguage.German;
		Scenes.Constants();
		// This param gives control to the DefaultLanguageController through the case added below.
		Level.current.param = Level.Param.Localization;
		DefaultLanguageController first = null;
		LanguageController language = null;
		UITextView text = null;
		GOLocalization flags = null;
		Host.RegisterScene((int)Level.Type.MainMenu, () => {
			UIManager ui = Stage.Ui();
			first = Menu<DefaultLanguageController>(ui);
			Buttons(first, "uibEnglish", "uibSpanish");
			language = Menu<LanguageController>(ui);
			Buttons(language, "uibBack", "uibEnglish", "uibSpanish");
			first.mcMainMenu = language;
			first.mcLoading = language.mcLoading = Loading(ui);
			// The language menu gets Level.Param.Level, and the default-language menu gets
			// Localization.
			Case(First(ui, language, first, first.mcLoading), Level.Param.Localization, first);
			text = Stage.Text(ui);
			text.stringID = "loading";
			// The processor turns the stringID into the current language's text, so the view
			// follows language changes.
			text.textProcessor = text.gameObject.AddComponent<LocalizationProcessor>();
			flags = Stage.Add<GOLocalization>("Flags");
			flags.showOnAwake = true;
			// One object per language. Only the current language's object is left active.
			flags.dictionary = new[] { SystemLanguage.English, SystemLanguage.Spanish }
				.Select(l => new GOLocalization.Pair { language = l, go = Stage.Add<Transform>(l.ToString(), flags).gameObject }).ToArray();
		});
		// a system language without a dictionary falls back to the first one
		Host.LoadScene((int)Level.Type.MainMenu);
		Host.Step();
		Assert.True(first.uilCurrent.show && !language.uilCurrent.show);
		Assert.Equal("Loading...", text.textMesh.text);

		Tap(first.uibSpanish);
		// The choice goes through the loading menu, and the menu is rebuilt in Spanish.
		Host.Run(1.5f);
		Assert.Equal(SystemLanguage.Spanish, Localization.current.language);
		Assert.True(language.uilCurrent.show && !first.uilCurrent.show);
		Assert.Equal("Cargando...", text.textMesh.text);
		Assert.True(flags.dictionary[1].go.active && !flags.dictionary[0].go.active);

		Tap(language.uibEnglish);
		Host.Run(1.5f);
		Assert.Equal("Loading...", text.textMesh.text);
		Assert.True(flags.dictionary[0].go.active && !flags.dictionary[1].go.active);
		NoErrors();

		// with nothing chosen, a supported system language is the default
		PlayerPrefs.DeleteKey(Constants.LANGUAGE);
		Host.systemLanguage = SystemLanguage.Spanish;
		Assert.Equal(SystemLanguage.Spanish, Localization.current.language);
	}

	static ElementPath Point(Component parent, string name, Vector3 at)
	{
		ElementPath p = Stage.Add<ElementPath>(name, parent);
		p.transform.position = at;
		// An empty pathNode gives no nodes to join.
		p.pathNode = new GameObject[0];
		return p;
	}

	[Fact]
	public void FirstMenuFollowsTheLaunchParamAndDecoratorsHandControlOn()
	{
		Stage.Reset();
		// A pro Android build: a first run gives 30000 and no Exchange flow is checked.
		Scenes.Set(Scenes.Constants(), "defaultBundleIDValue", "Android_Pro");
		// The first-run calibration stores this tilt as the rest position.
		Host.acceleration = new Vector3(-0.5f, 0, -0.5f);
		// The fade puts another material on the button and restores this one afterwards.
		Material original = new Material();
		MainMenuController main = null;
		DefaultLanguageController lang = null;
		ElementPath mainPoint = null;
		GODriver driver = null;
		StartMenuController start = null;
		InventoryController inventory = null;
		Host.RegisterScene((int)Level.Type.MainMenu, () => {
			UIManager ui = Stage.Ui();
			main = MainMenu(ui);
			lang = Menu<DefaultLanguageController>(ui);
			Buttons(lang, "uibEnglish", "uibSpanish");
			lang.uibSpanish.renderer.sharedMaterial = original;
			lang.mcMainMenu = main;
			// the camera flies from the language menu's point to the main menu's
			Transform points = Stage.Add<Transform>("Points");
			driver = Stage.Add<GODriver>("Driver");
			driver.node = Point(points, "LanguagePoint", Vector3.zero);
			driver.target = ui.transform.parent;
			mainPoint = Point(points, "MainPoint", new Vector3(10, 0, 0));
			mainPoint.path = new Vector3[3]; // kept from a node since removed
			MoveDecorator move = D<MoveDecorator>(lang);
			move.goDrimer = driver;
			move.pathes = new[] { new MoveDecorator.Data { mc = main, ePath = mainPoint } };
			// Entering: fade in, then pause. Leaving: unpause, fade out, then move the camera
			// toward the next menu's point.
			lang.preDecorator = Chain(D<FadeInDecorator>(lang), Pause(lang, true));
			lang.postDecorator = Chain(Pause(lang, false), D<FadeOutDecorator>(lang), move);
			// One clip per enum value, so any SoundManager.Clip has an AudioClip.
			Stage.Add<SoundManager>().clips = System.Enum.GetValues<SoundManager.Clip>().Select(c => new AudioClip()).ToArray();
			SoundDecorator music = D<SoundDecorator>(main);
			music.clip = SoundManager.Clip.Counter;
			PostLanguageDecorator post = D<PostLanguageDecorator>(main);
			post.parent = lang;
			post.newParent = main;
			// Extends the Menu-built show decorator in this order: localization, first-time setup,
			// looping music, then the post-language step.
			main.preDecorator = Chain(main.preDecorator, D<LocalizationDecorator>(main), D<FirstTimeDecorator>(main), music, post);
			lang.mcLoading = Loading(ui);
			start = First(ui, main, lang, lang.mcLoading);
			Case(start, Level.Param.Localization, lang);
			// Pairs are Level, Localization, Recomendation in that order. RecommendationStartUp
			// fills the third pair's menu with the inventory.
			Case(start, Level.Param.Recomendation, null);
			RecommendationStartUp recommendation = Stage.Add<RecommendationStartUp>();
			recommendation.start = start;
			recommendation.mcInventory = inventory = Stage.Add<InventoryController>();
			recommendation.mcRecommendation = Stage.Add<RecommendationController>();
			recommendation.mcRecommendation.itemPool = new[] { Item.ItemType.Fins };
			recommendation.mcRecommendation.itemStore = Stage.Add<ItemStore>();
			recommendation.mcRecommendation.itemStore.buyanleItems = new Item[0];
		});

		// a fresh pro install: the main menu; no language chosen yet, the first-run calibration and bonus, the music
		Host.LoadScene((int)Level.Type.MainMenu);
		Host.Step();
		Assert.True(main.uilCurrent.show && !lang.uilCurrent.show);
		Assert.Equal(Level.Param.Localization, Level.current.param);
		Assert.Equal(30000, Burse.current.ShowMoney());
		Assert.Equal(Host.acceleration, Control.current.accelerometerPosition);
		Assert.Contains(Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>(), a => a.loop && a.isPlaying);
		Assert.Same(inventory, start.mcCase[2].mc);

		// the next launch asks for the language first, fading in over the paused game
		Host.LoadScene((int)Level.Type.MainMenu);
		Host.Step();
		Assert.True(lang.uilCurrent.show && !main.uilCurrent.show && Game.current.pause);
		// The fade replaces the material with another one that starts at alpha 0 and reaches 1
		// within 0.2 s.
		Material faded = lang.uibSpanish.renderer.sharedMaterial;
		Assert.NotSame(original, faded);
		Assert.Equal(0, faded.color.a);
		Host.Run(0.2f);
		Assert.Equal(1, faded.color.a);

		Tap(lang.uibEnglish);
		Assert.False(Game.current.pause);
		// The move decorator puts the driver on the main menu's point. After the move that point's
		// path holds 2 entries, and the camera has moved more than halfway toward x = 10.
		Assert.Same(mainPoint, driver.node);
		Assert.Equal(2, mainPoint.path.Length);
		Assert.True(driver.target.position.x > 5);
		Assert.True(main.uilCurrent.show && !lang.uilCurrent.show);
		Assert.Same(original, lang.uibSpanish.renderer.sharedMaterial);
		// After the language step the main menu is its own parent.
		Assert.Same(main, main.mcParent);
		Assert.Equal(Level.Param.Level, Level.current.param);
		Assert.Equal(30000, Burse.current.ShowMoney());
		NoErrors();

		// a menu with no path of its own gets control at once
		lang.GetDelegateControl(main);
		Tap(lang.uibSpanish);
		Assert.True(lang.mcLoading.uilCurrent.show && !lang.uilCurrent.show);

		// an element added to the UIManager takes taps on its buttons until it is removed
		UIElement extra = Stage.Add<UIElement>("Extra", UIManager.current);
		UIButton inner = Stage.Button(extra);
		int taps = 0;
		inner.onClicked += b => taps++;
		// Taps reach the element's buttons only while it is added, so one tap out of two counts.
		UIManager.current.AddElement(extra);
		Stage.Tap(inner);
		UIManager.current.RemoveElement(extra);
		Stage.Tap(inner);
		Assert.Equal(1, taps);

		// in a level, the pause menu's decorators save the game: the diver is kept where he is
		GameMenuController pause = null;
		Host.RegisterScene(Scenes.LagoonScene, () => {
			Scenes.Lagoon();
			pause = Menu<GameMenuController>(Stage.Ui());
			Buttons(pause, "uibBack", "uibMainMenu", "uibGallety", "uibSettings");
			// The show decorator had no next link, so saving runs right after the pause menu
			// shows.
			pause.preDecorator.decorator = D<SaveDataDecorator>(pause);
		});
		Host.LoadScene(Scenes.LagoonScene);
		Host.Step();
		Player.current.transform.position = new Vector3(3, -30, 5);
		pause.GetDelegateControl(null);
		// The diver's position is stored first, as x, y and z with "&" after each.
		Assert.StartsWith("3&-30&5&", PlayerPrefs.GetString("Player"));
	}

	[Fact]
	public void EscapeAsksToQuitAndPausesNoResumesYesQuits()
	{
		Stage.Reset();
		Scenes.Constants();
		MainMenuController main = null;
		ApplicationQuitHook dialog = null;
		Stage.Build(() => {
			UIManager ui = Stage.Ui();
			main = MainMenu(ui);
			First(ui, main);
			ApplicationQuitHookController hook = Stage.Add<ApplicationQuitHookController>("QuitHook");
			// The dialog is a menu under the hook, and the hook is what Escape opens.
			hook.appQuitHook = dialog = Menu<ApplicationQuitHook>(hook);
			dialog.controller = hook;
			Views<UIButton>(dialog, "buttonYes", "buttonNo");
			Stage.Add<BackButtonController>();
		});
		Assert.False(dialog.uilCurrent.show);

		Host.PressKey(KeyCode.Escape);
		Host.Step();
		Assert.True(dialog.uilCurrent.show && Game.current.pause);
		// The dialog records the menu in control as its parent. No closes it and unpauses, Yes
		// quits.
		Assert.Same(main, dialog.mcParent);
		Tap(dialog.buttonNo);
		Assert.False(dialog.uilCurrent.show || Game.current.pause);
		Assert.False(Host.quit);

		Host.PressKey(KeyCode.Escape);
		Host.Step();
		Stage.Tap(dialog.buttonYes);
		Assert.True(Host.quit);
		NoErrors();
	}

	[Fact]
	public void AppTypeAndPlatformComeFromTheBundleIdAndTheScreenPicksTextures()
	{
		Stage.Reset();
		Host.isEditor = false;
		Host.platform = RuntimePlatform.IPhonePlayer;
		// This bundle id is read when RuntimeAppInfo.current is first taken.
		AppInfoIOS.bundleIDSetting = "IPhone_HD_Pro";
		Host.screenWidth = 1024;
		Host.screenHeight = 768;
		Material water = new Material();
		Texture retina = new Texture();
		Scenes.Set(Scenes.Constants(), "materialsQualityDataValues", new[] { new Constants.MaterialQualityData { key = water, data = new[] {
			new Constants.MaterialQualityData.QualityPairTexture { key = ScreenInfo.Quality.HD, data = new Texture() },
			new Constants.MaterialQualityData.QualityPairTexture { key = ScreenInfo.Quality.Retirna, data = retina } } } });
		RuntimeAppInfo app = RuntimeAppInfo.current;
		// Cleared after reading, so the asserts check the values the app already holds.
		AppInfoIOS.bundleIDSetting = string.Empty;
		Assert.Equal(RuntimeAppInfo.Type.IPhone_HD_Pro, app.type);
		Assert.Equal(RuntimePlatform.IPhonePlayer, app.platform);
		Assert.False(app.isFree || app.isDeveloper);
		Assert.Equal(ScreenInfo.Proportion.PROP_4x3, ScreenInfo.current.proportion);
		// A 1024 by 768 screen is 4:3 and gives the Retirna quality.
		Assert.Equal(ScreenInfo.Quality.Retirna, ScreenInfo.current.quality);
		// The water material takes the texture paired with the current quality, here the retina
		// one.
		ScreenInfo.current.SetTextures();
		Assert.Same(retina, water.mainTexture);

		// in the editor the default bundle id decides, and the platform follows the app type
		Stage.Reset();
		Host.platform = RuntimePlatform.WindowsEditor;
		// In the editor the default bundle id decides. A developer iPad id gives a free developer
		// app whose platform is IPhonePlayer even on the Windows editor.
		Scenes.Set(Scenes.Constants(), "defaultBundleIDValue", "Developer_iPad");
		app = RuntimeAppInfo.current;
		Assert.True(app.isFree && app.isDeveloper);
		Assert.Equal(RuntimePlatform.IPhonePlayer, app.platform);
		Assert.Equal(ScreenInfo.Quality.Usual, ScreenInfo.current.quality);
	}
}

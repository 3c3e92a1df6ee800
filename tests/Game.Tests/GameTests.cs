using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// the Lagoon: tasks, tutorial, items, pause menu, game over and win, results; the task's and the item store's rules
public class GameTests
{
	/// <summary>
	/// Set on every build of the Lagoon. The recommendation test hands it to RecommendationStartUp
	/// within that same build.
	/// </summary>
	static StartMenuController start;

	// loads the Lagoon as its scene file holds it, with the HUD and menus the job adds; the HUD starts with control
	static void Lagoon(Action more)
	{
		// The callback runs `more` after the start menu exists but before the menus are collected,
		// so menus that `more` adds are in start.mcs.
		Host.RegisterScene(Scenes.LagoonScene, () => {
			Scenes.Lagoon();
			start = Stage.Add<StartMenuController>();
			more();
			MenuController hud = (MenuController)Object.FindObjectOfType(typeof(HUDController));
			// Only controllers built by Menu have a layer. Elements from Element have none and
			// stay out.
			start.mcs = Object.FindObjectsOfType(typeof(MenuController)).Cast<MenuController>().Where(m => m.uilCurrent != null).ToArray();
			// Every start case but Recomendation hands control to the HUD; Recomendation is given
			// no controller here.
			start.mcCase = new[] { Level.Param.Level, Level.Param.Tutorial, Level.Param.Resume, Level.Param.Recomendation }
				.Select(p => new StartMenuController.Pair { param = p, mc = p == Level.Param.Recomendation ? null : hud }).ToArray();
		});
		Host.LoadScene(Scenes.LagoonScene);
		Host.Step();
	}

	/// <summary>
	/// Looked up by reflection because each field's view type is known only at run time.
	/// </summary>
	static readonly MethodInfo button = typeof(Stage).GetMethods().First(m => m.Name == "Button" && m.IsGenericMethod);

	// the views, buttons and texts the scene gives a menu or HUD element, each in its own place under parent
	static T Fill<T>(T c, Component parent, params object[] fields) where T : Component
	{
		Scenes.Set(c, fields);
		// Only fields still null after Scenes.Set, so values passed in are never overwritten.
		foreach(FieldInfo f in typeof(T).GetFields().Where(f => f.GetValue(c) == null))
			if(typeof(UIView).IsAssignableFrom(f.FieldType))
			{
				UIView v = (UIView)button.MakeGenericMethod(f.FieldType).Invoke(null, new object[] { parent, f.Name });
				// The two states differ only in uv y, so a test can tell them apart. The inventory
				// test expects the second for bought fins and the first once they are taken off.
				if(v is UIIndicator i) i.states = new List<Rect> { new Rect(0, 0, 1, 1), new Rect(0, 1, 1, 1) };
				f.SetValue(c, v);
			}
			else if(f.FieldType == typeof(UITextView))
				f.SetValue(c, Stage.Text(parent, f.Name));
		return c;
	}

	static T Element<T>(Component ui, params object[] fields) where T : HUDElementController
	{
		T e = Stage.Add<T>(null, ui);
		return Fill(e, e, fields);
	}

	// a menu of the level: its own layer, shown and the game paused (the HUD's unpaused) while it has control,
	// handing control on after a short delay
	static T Menu<T>(Component ui, params object[] fields) where T : MenuController
	{
		T mc = Stage.Add<T>(null, ui);
		mc.uilCurrent = Stage.Add<UILayer>(null, mc);
		mc.preDecorator = Scenes.Set(Stage.Add<ShowDecorator>(null, mc), "show", true);
		mc.preDecorator.decorator = Scenes.Set(Stage.Add<GamePauseDecorator>(null, mc), "pause", !(mc is HUDController));
		mc.postDecorator = Stage.Add<ShowDecorator>(null, mc);
		mc.postDecorator.decorator = Stage.Add<DelayDelegateDecorator>(null, mc);
		return Fill(mc, mc.uilCurrent, fields);
	}

	static UIDictionary FishIcons(Component parent)
	{
		UIDictionary d = Stage.Add<UIDictionary>(null, parent);
		d.defaultKey = Stage.Add<FishUIInfo>("Fish", d).name;
		return d;
	}

	static T Entry<T>(T item) where T : ObjectivesItem
	{
		return Scenes.Set(item, "uitvCount", Stage.Text(item), "uivBack", Stage.Add<UIView>(null, item), "itemCount", "item_count");
	}

	static GalleryController Gallery(Component ui)
	{
		GalleryController g = Menu<GalleryController>(ui, "positions", new Vector3[4]);
		return Scenes.Set(g, "uidFish", FishIcons(g.uilCurrent), "galleryItemTemp", Entry(Stage.Add<GalleryItem>(null, g.uilCurrent)));
	}

	static void TapAndWait(UIView b)
	{
		Stage.Tap(b);
		// Half a second lets the delayed handover of control finish before the next assert.
		Host.Run(0.5f);
	}

	// the diver spears a fish of that type the way the game does: it swims before his gun with one hit left, he shoots
	static void Catch(Fish.Type type)
	{
		Speargun gun = Player.current.speargun;
		// Dead fish are skipped so the spear cannot go to one already caught.
		Fish fish = Population.current.fishes.First(f => f != null && f.type == type && f.healthValue > 0);
		// One hit left, so a fish that takes more shots, like the grouper (2), still dies from a
		// single shot.
		Scenes.Set(fish, "health", 1f);
		// Half a unit along the spear so the shot cannot miss.
		fish.position = gun.transform.position + gun.spear.forward * 0.5f;
		gun.shot();
		Host.Step(3);
	}

	[Fact]
	public void TaskIsShownCountsTheCatchPaysAndUnlocksThenFailsOnTime()
	{
		Stage.Reset();
		Scenario.tutorialComplete = true;
		TaskElement te = null;
		ObjectiveController objective = null;
		Lagoon(() => {
			Task task = ((Scenario)Object.FindObjectOfType(typeof(Scenario))).task;
			// The test relies on this keeping the two-fish task short enough to run out within
			// Run(5) below.
			task.fishTime = 1;
			UIManager ui = Stage.Ui();
			objective = Menu<ObjectiveController>(ui, "task", task, "positions", new Vector3[3], "taskFormaterObjectives", "task_objectives",
				"taskFormatedReward", "task_reward", "taskFormatedItem", "task_objective_item", "taskFormatedDifficulty", "task_level");
			Scenes.Set(objective, "uidFish", FishIcons(objective.uilCurrent), "objectivesItemTemp", Entry(Stage.Add<ObjectivesItem>(null, objective.uilCurrent)));
			te = Element<TaskElement>(ui, "task", task, "mcObjective", objective, "messageFormatedText", "task_text", "messageFormatedItem", "task_item");
			Menu<HUDController>(ui, "hudElementController", new HUDElementController[] { te });
			Scenes.Set(Stage.Add<UnlockNextLocation>(null, ui), "task", task, "unlockTaskLevel", 1, "nextLocation", Level.Type.ShallowWater,
				"complited", Stage.Text(ui), "failed", Stage.Text(ui), "mcInventory", Stage.Add<InventoryController>(null, ui));
		});
		Task t = te.task;
		// Long enough for the first task to arrive.
		Host.Run(4.5f);

		// a first task: one fish of the Lagoon's, paused until the player has read it; its message
		// blinks on the HUD, back from the objectives too
		Fish.Type type = t.purpose.Keys.Single();
		Assert.Equal(1, t.purpose[type]);
		Assert.Equal(type, Population.current.taskFishes[0]);
		Assert.True(t.pauseTask);
		TapAndWait(te.uibMessage);
		TapAndWait(objective.uibBack);
		// The blink shows as the message icon's uv y changing over a second.
		float uv = te.uiiMessage.uv.y;
		Host.Run(1);
		Assert.NotEqual(uv, te.uiiMessage.uv.y);
		TapAndWait(te.uibMessage);
		Assert.Equal("Task 1 of 5", objective.uitvTaskLevel.text);
		Assert.Contains("Reward: F$ 25", objective.uitvText.text);
		TapAndWait(objective.uibOk);
		Assert.False(t.pauseTask);
		Assert.Contains(Localization.current.Translate(type.ToString()) + ": 1", te.uitvTaskDescriptrion.text);

		// another fish does not count; the one asked for completes it: reward and bonus paid, the next location unlocked
		Catch(LocationConfig.current.preys.First(f => f != type));
		Assert.True(t.hasTask);
		Catch(type);
		Assert.False(t.hasTask);
		int paid = Burse.current.ShowMoney();
		Assert.True(t.bonus > 0);
		// Money starts at zero after Stage.Reset, so the balance is exactly the reward of 25 plus
		// the bonus.
		Assert.Equal(25 + t.bonus, paid);
		// Unlocked because unlockTaskLevel is 1 and task 1 is done.
		Assert.True(Level.current.GetBoughtLocations()[Level.Type.ShallowWater]);
		Host.Run(0.5f);
		Assert.True(objective.uivCompleted.show);
		Assert.False(objective.uibOk.show);
		Assert.Equal(2, t.taskIndexValue);

		// the next task, two kinds of fish, runs out of time
		TapAndWait(objective.uibBack);
		Host.Run(4.5f);
		Assert.Equal(2, t.purpose.Count);
		TapAndWait(te.uibMessage);
		TapAndWait(objective.uibOk);
		Host.Run(5);
		Assert.False(t.hasTask);
		Assert.True(objective.uivFailed.show);
		// A failed task pays nothing.
		Assert.Equal(paid, Burse.current.ShowMoney());

		// a saved fifth task: paused, its clock stands and catches do not count; no more fish than asked count;
		// completing it leaves the index at 5
		TapAndWait(objective.uibBack);
		Host.Run(6);
		// Restores a saved task. The asserts below rely on its time limit being 20 and its HogFish
		// count starting at 0.
		t.unpacking("5;20;0:2:1;8:1:0");
		// The task is still paused, so the limit must stay 20 over this second.
		Host.Run(1);
		Catch(Fish.Type.HogFish);
		Assert.Equal((20, 0), (t.timeLimit, t.progress[Fish.Type.HogFish]));
		t.pauseTask = false;
		Catch(Fish.Type.HogFish);
		Catch(Fish.Type.HogFish);
		Assert.Equal(new[] { 1, 1 }, t.progress.Values);
		Catch(Fish.Type.Grouper);
		Assert.False(t.hasTask);
		Assert.Equal(5, t.taskIndexValue);
	}

	[Fact]
	public void TutorialStepsGoOnByTimeNextBackAndSkipThenTheGameGoesOn()
	{
		Stage.Reset();
		TutorialElement te = null;
		InventoryController inventory = null;
		Lagoon(() => {
			Tutorial tutorial = (Tutorial)Object.FindObjectOfType(typeof(Tutorial));
			// Put ahead of the scene's steps, so the first text is tut_swim, and the control in
			// use is remembered for the skip to restore.
			RememberControl remember = Scenes.Set(Stage.Add<RememberControl>(null, tutorial), "tutorial", tutorial, "useLoad", true, "description", "tut_swim");
			tutorial.task = tutorial.task.Prepend(remember).ToArray();
			UIManager ui = Stage.Ui();
			inventory = Menu<InventoryController>(ui, "items", new Item.ItemType[0]);
			te = Element<TutorialElement>(ui, "tutorial", tutorial, "mcInventory", inventory);
			inventory.mcHUD = Menu<HUDController>(ui, "hudElementController", new HUDElementController[] { te });
		});
		Host.Run(4.5f);

		Assert.Equal(Level.Param.Tutorial, Level.current.param);
		Assert.Equal("tut_swim", te.uitvText.text);
		// The first step has no back button.
		Assert.False(te.uibBack.show);
		TapAndWait(te.uibNext);
		Assert.Equal("tut_welcome", te.uitvText.text);
		Assert.True(te.uibBack.show);
		TapAndWait(te.uibBack);
		Assert.Equal("tut_swim", te.uitvText.text);
		TapAndWait(te.uibNext);

		// the player changes the control mid-way; a step ends by itself; skip ends the tutorial and restores the control
		Control.current.type = Control.Type.Accelerometer;
		// No tap here, so this step must end by its own time.
		Host.Run(3.2f);
		Assert.Equal("tut_air", te.uitvText.text);
		Assert.Equal(Player.current.MAX_AIR, Player.current.airValue);
		TapAndWait(te.uibSkip);
		Assert.True(Scenario.tutorialComplete);
		Assert.Equal(Level.Param.Level, Level.current.param);
		Assert.Equal(Control.Type.Joystick, Control.current.type);
		Assert.False(te.show);
		Assert.True(inventory.uilCurrent.show);

		// back in the game the first task comes
		TapAndWait(inventory.uibBack);
		Host.Run(6.5f);
		Assert.True(((Scenario)Object.FindObjectOfType(typeof(Scenario))).task.hasTask);
	}

	[Fact]
	public void NextItemIsRecommendedAndTheInventoryEquipsBoughtItemsAndMedKitsHeal()
	{
		Stage.Reset();
		Scenario.tutorialComplete = true;
		// Set before the scene is built, so the start hands control to the recommendation menu.
		Level.current.param = Level.Param.Recomendation;
		InventoryController inventory = null;
		RecommendationController offer = null;
		Lagoon(() => {
			Player p = (Player)Object.FindObjectOfType(typeof(Player));
			Item fins = Scenes.Set(Stage.Add<Fins>(null, p), "player", p, "type", Item.ItemType.Fins);
			Item tanks = Scenes.Set(Stage.Add<AirTanks>(null, p), "player", p, "type", Item.ItemType.AirTanks);
			p.itemStore.buyanleItems = new[] { fins, tanks };
			// Bought before the level starts, like a purchase from an earlier game.
			p.itemStore.AddBoughtItem(Item.ItemType.Fins);
			UIManager ui = Stage.Ui();
			UIDictionary infos = Stage.Add<UIDictionary>(null, ui);
			foreach(Item item in p.itemStore.buyanleItems)
			{
				ItemInfo info = Stage.Add<ItemInfo>(item.type.ToString(), infos);
				Fill(info, info, "item", item, "itemName", item.type.ToString());
			}
			// The purchase controller gets views but no settings. The test expects the purchase to
			// stay unpaid.
			object[] store = { "uidItems", infos, "itemStore", p.itemStore, "purchaseController", Fill(Stage.Add<PurchaseController>(null, ui), ui) };
			Item.ItemType[] types = { fins.type, tanks.type };
			inventory = Scenes.Set(Menu<InventoryController>(ui, "items", types, "positions", new Vector3[2], "mcHUD", Menu<HUDController>(ui)), store);
			offer = Scenes.Set(Menu<RecommendationController>(ui, "itemPool", types, "mcInventory", inventory), store);
			Scenes.Set(Stage.Add<RecommendationStartUp>(null, ui), "start", start, "mcRecommendation", offer, "mcInventory", inventory);
			Item kit = null;
			// The med kit needs a renderer in its prefab.
			Host.BuildPrefab(() => { kit = Stage.Add<MedKit>(); kit.gameObject.AddComponent<MeshRenderer>(); return kit.gameObject; });
			// One kit, spawned every 5 s within 5 units of the diver. Run(5.5) below waits past
			// one interval.
			Scenes.Set(Stage.Add<LocationItemController>(), "itemsTemplate", new[] { kit }, "count", new[] { 1 }, "deltaTime", 5f,
				"spawners", new[] { Scenes.Set(Stage.Add<SpawnerController>(null, p), "radius", 5f) });
		});
		Player diver = Player.current;

		// the fins bought in an earlier game are on; the air tanks are offered, but the store answers unpaid
		Assert.Equal(1.6f, diver.defaultSpeed, 3);
		Assert.True(offer.uilCurrent.show);
		Assert.Equal(Item.ItemType.AirTanks, ((ItemInfo)Host.GetField(offer, "itemInfo")).item.type);
		TapAndWait(offer.uibBuy);
		Assert.False(diver.itemStore.ContainsItem(Item.ItemType.AirTanks));
		// Still the base air, since the tanks were not paid for.
		Assert.Equal(360, diver.MAX_AIR);

		// the inventory takes the fins off and puts them on again
		TapAndWait(offer.uibContinue);
		ItemInfo finsInfo = ((Dictionary<string, ItemInfo>)Host.GetField(inventory, "itemInfo"))["Fins"];
		Assert.Equal(new Rect(0, 1, 1, 1), finsInfo.uiiBought.uv);
		TapAndWait(finsInfo.uiButton);
		Assert.Equal(1.1f, diver.defaultSpeed, 3);
		Assert.Equal(new Rect(0, 0, 1, 1), finsInfo.uiiBought.uv);
		TapAndWait(finsInfo.uiButton);
		Assert.Equal(1.6f, diver.defaultSpeed, 3);

		// back in the game a med kit turns up by the diver and heals him
		TapAndWait(inventory.uibBack);
		diver.Hit(null, 50);
		// Long enough for the kit to spawn and be picked up. Health must end at 80 after the 50
		// hit.
		Host.Run(5.5f);
		Assert.Equal(80, diver.healthValue);

		// air tanks bought twice are on once; taken off, twice, they stay bought
		float air = diver.airValue;
		diver.itemStore.BuyItem(diver.itemStore.buyanleItems[1]);
		diver.itemStore.BuyItem(diver.itemStore.buyanleItems[1]);
		// Current air scales with the maximum, e.g. 180 of 360 becomes 210 of 420.
		Assert.Equal((420, air * 420 / 360), (diver.MAX_AIR, diver.airValue));
		diver.itemStore.DeleteItem(Item.ItemType.AirTanks);
		diver.itemStore.DeleteItem(Item.ItemType.AirTanks);
		Assert.Equal(360, diver.MAX_AIR);
		// Taking the tanks off scales the air back, within 3 decimals.
		Assert.Equal(air, diver.airValue, 3);
		// Both stay bought, each listed once, in buying order.
		Assert.Equal(new[] { Item.ItemType.Fins, Item.ItemType.AirTanks }, diver.itemStore.GetBoughtItems());
	}

	[Fact]
	public void PauseMenuLeadsToGalleryAndSettingsBackToTheGameOrSavesForTheMainMenu()
	{
		Stage.Reset();
		Scenario.tutorialComplete = true;
		bool menuBuilt = false;
		GameMenuController menu = null;
		PauseElement pause = null;
		Lagoon(() => {
			// A developer build adds the Die, Loose and Restore buttons checked below.
			Scenes.Set(Constants.current, "defaultBundleIDValue", RuntimeAppInfo.Type.Developer_Android.ToString());
			UIManager ui = Stage.Ui();
			menu = Menu<GameMenuController>(ui, "mcGallery", Gallery(ui), "mcLoading", Menu<LoadingController>(ui, "loadingInfo", new[] { "hint_1" }));
			menu.mcSettings = Menu<SettingsController>(ui, "mcMainMenu", menu);
			pause = Element<PauseElement>(ui, "mcGameMenu", menu);
			Menu<HUDController>(ui, "hudElementController", new HUDElementController[] { pause });
		});
		// Registered after the Lagoon loads. Building the main menu only sets the flag.
		Host.RegisterScene((int)Level.Type.MainMenu, () => menuBuilt = true);

		TapAndWait(pause.uibPause);
		Assert.True(Game.current.pause);
		Assert.True(menu.uilCurrent.show);
		Assert.False(HUDController.current.uilCurrent.show);
		TapAndWait(menu.uibBack);
		Assert.False(Game.current.pause);
		Assert.True(HUDController.current.uilCurrent.show);

		TapAndWait(pause.uibPause);
		TapAndWait(menu.uibGallety);
		Assert.True(menu.mcGallery.uilCurrent.show);
		TapAndWait(((GalleryController)menu.mcGallery).uibBack);
		TapAndWait(menu.uibSettings);
		Assert.True(menu.mcSettings.uilCurrent.show);
		TapAndWait(((SettingsController)menu.mcSettings).uibBack);
		Assert.True(menu.uilCurrent.show);

		// a developer build's buttons: die takes a life, restore gives it back
		Assert.Equal(new[] { "Die", "Loose", "Restore" }, Host.guiButtons);
		// The click at x 120 must hit Die, and the one at 280 Restore.
		Host.Click(new Vector2(120, 15));
		Assert.Equal(2, Player.current.livesValue);
		Host.Click(new Vector2(280, 15));
		Assert.Equal(3, Player.current.livesValue);

		// the main menu: the level is saved for Resume, then loaded
		TapAndWait(menu.uibMainMenu);
		Assert.Equal(Level.Param.Resume, Level.current.param);
		Assert.Equal(Level.Type.Lagoon, Level.current.resumeLevel);
		Assert.True(PlayerPrefs.HasKey("Player") && PlayerPrefs.HasKey("Scenario"));
		// Time for the loading menu to load the main menu scene.
		Host.Run(3);
		Assert.True(menuBuilt);
	}

	[Fact]
	public void LastLifeAndTimeUpEndInGameOverAndCatchingTheDinoRunsTheDiverAway()
	{
		GameOverController over = null;
		// Each case resets and rebuilds the Lagoon with its own HUD elements.
		Action<Action<Player, UIManager>> level = more => {
			Stage.Reset();
			Scenario.tutorialComplete = true;
			Lagoon(() => {
				UIManager ui = Stage.Ui();
				over = Menu<GameOverController>(ui, "mcGallery", Gallery(ui));
				more((Player)Object.FindObjectOfType(typeof(Player)), ui);
			});
		};

		// bitten to the last life the diver may go on; when the air is out only the exit is left, to the gallery without Facebook
		level((p, ui) => {
			// Air for only 5 s, so Run(5) after continuing uses it up.
			p.MAX_AIR = 5;
			Menu<HUDController>(ui, "hudElementController", new HUDElementController[] {
				Element<GameOverElement>(ui, "player", p, "mcGameOver", over, "timeIsUp", "time_is_up", "gameOver", "game_over", "lastLife", "last_life") });
		});
		// The first bite leaves lives, and no game over shows. The second brings the last life.
		Player.current.Hit(null, 100);
		Host.Run(0.5f);
		Assert.False(over.uilCurrent.show);
		Player.current.Hit(null, 100);
		Host.Run(0.5f);
		Assert.True(over.uilCurrent.show);
		Assert.Equal("last_life", over.uitvText.text);
		Assert.True(over.uibContinue.show);
		Assert.False(over.uibExit.show);
		TapAndWait(over.uibContinue);
		Host.Run(5);
		Assert.Equal("time_is_up", over.uitvText.text);
		Assert.False(over.uibContinue.show);
		Assert.True(over.uibExit.show);
		TapAndWait(over.uibExit);
		GalleryController gallery = (GalleryController)over.mcGallery;
		Assert.True(gallery.uilCurrent.show);
		Assert.False(gallery.uibFacebook.show);

		// the Dino (here the Lagoon's grouper) caught: the diver swims off to the exit, the save is dropped and the level ends
		level((p, ui) => {
			Transform exit = Stage.Add<Transform>("Exit");
			exit.position = new Vector3(0, -15, 40);
			// The diver must reach the exit within one second of running.
			PlayerRunAway run = Element<PlayerRunAway>(ui, "player", p, "runTime", 1f, "endPoint", exit, "mcMenu", over);
			Menu<HUDController>(ui, "hudElementController", new HUDElementController[] { run,
				Element<GameWinElement>(ui, "pc", p.GetComponent<PlayerController>(), "mcGameOver", over, "runAway", run, "winText", "level_won", "fishType", Fish.Type.Grouper) });
		});
		Catch(Fish.Type.Grouper);
		// The save object is gone as soon as the Dino is caught.
		Assert.Null(Object.FindObjectOfType(typeof(DataStorage)));
		Assert.True(Player.current.isBoost);
		// Past the run time, so the win menu has taken over.
		Host.Run(5);
		Assert.True(over.uilCurrent.show);
		Assert.Equal("level_won", over.uitvText.text);
		Assert.False(over.uibContinue.show);
		Assert.True(over.uibExit.show);
	}

	[Fact]
	public void ResultsShowTheCatchCountUpPayMoreForAFacebookPostAndRetry()
	{
		Stage.Reset();
		Scenario.tutorialComplete = true;
		FishInfoElement look = null;
		GalleryController gallery = null;
		PlayerStatsController stats = null;
		PlayerFishStatistics fishStats = null;
		PostController post = null;
		ChoosingController choosing = null;
		Lagoon(() => {
			UIManager ui = Stage.Ui();
			PostingController posting = Menu<PostingController>(ui, "wait", "posting_wait", "success", "posting_success", "fail", "posting_fail");
			PostDecorator poster = Stage.Add<PostDecorator>(null, posting);
			poster.decorator = posting.preDecorator;
			posting.preDecorator = poster;
			choosing = Menu<ChoosingController>(ui, "liNextLocation", Scenes.Set(Stage.Add<LocationInfo>(), "location", Level.Type.ShallowWater),
				"mcLoading", Menu<LoadingController>(ui, "loadingInfo", new[] { "hint_1" }));
			post = Menu<PostController>(ui, "facebookText", "post_facebook", "gameCenterTect", "post_score", "postingDecorator", poster, "mcPosting", posting, "mcChoosing", choosing);
			fishStats = Menu<PlayerFishStatistics>(ui, "facebookStringID", "post_facebook", "postingDecorator", poster, "mcPosting", posting, "mcAreYouReady", post);
			stats = Menu<PlayerStatsController>(ui, "mcPost", fishStats);
			gallery = Scenes.Set(Gallery(ui), "showFaceBook", false, "mcPost", stats, "mcPosting", posting, "postingDecorator", poster);
			FishInfoController info = Menu<FishInfoController>(ui, "shootCount", "fish_shots");
			info.uidFish = FishIcons(info.uilCurrent);
			look = Element<FishInfoElement>(ui, "mcFishInfo", info, "mainCamera", ((Player)Object.FindObjectOfType(typeof(Player))).GetComponentsInChildren<Camera>()[0]);
			Menu<HUDController>(ui, "hudElementController", new HUDElementController[] { look });
		});

		// a tap on a fish tells its weight and the shots it takes
		Fish grouper = Population.current.fishes.First(f => f.type == Fish.Type.Grouper);
		// Placed 20 units ahead of the camera, so a tap in the middle hits it.
		grouper.position = look.mainCamera.transform.position + look.mainCamera.transform.forward * 20;
		TapAndWait(look.uitpButton);
		Assert.Equal("19.8", look.mcFishInfo.uitvWeight.text);
		Assert.StartsWith("Shots to catch: 2\nA heavy reef fish", look.mcFishInfo.uitvText.text);
		TapAndWait(look.mcFishInfo.uibBack);

		// the catch, then the level's end hands control to the gallery
		Catch(Fish.Type.Grouper);
		Catch(Fish.Type.RedSnapper);
		// One hit, expected as hitsTaken "1" below.
		Player.current.Hit(null, 10);
		float weight = Statistic.current.weight;
		HUDController.current.DelegateControlTo(gallery);
		Host.Run(0.5f);
		var items = (IDictionary<string, GalleryItem>)Host.GetField(gallery, "galleryItems");
		// Only the two caught fish count. The others show zero.
		Assert.Equal(new[] { "x 1", "x 1", "x 0", "x 0" }, new[] { "Grouper", "RedSnapper", "HogFish", "WhiteShark" }.Select(k => items[k].uitvCount.text));
		Assert.Equal(string.Format(Constants.current.numFormat, weight), gallery.uitvWeight.text);
		TapAndWait(gallery.uibContinue);
		Host.Run(1);

		// the stats and the catch count up to their own numbers; continuing pays the weight, on to the posting:
		// a Facebook post pays 1.2 times the weight; the local leaderboard keeps the result
		Assert.Equal(new[] { "0%", "2", "1" }, new[] { stats.playerAccuracy.text, stats.shotsMade.text, stats.hitsTaken.text });
		TapAndWait(stats.continueButton);
		Host.Run(1);
		// The reward rounds the weight up, e.g. 19.8 gives F$ 20.
		Assert.Equal(new[] { "2", "F$ " + Mathf.CeilToInt(weight) }, new[] { fishStats.playerFishCaught.text, fishStats.playerReward.text });
		TapAndWait(fishStats.continueButton);
		// The post offer rounds down, e.g. 19.8 × 1.2 = 23.76 gives F$ 23.
		Assert.Equal("Post on Facebook and get F$ " + Mathf.FloorToInt(weight * 1.2f), post.uitvFacebookResult.text);
		Assert.Equal(weight, CreatableSingleton.Create<LocalLeaderboard>().GetResult(Level.Type.Lagoon).weight);
		TapAndWait(post.uibFacebook);
		// Money is the paid weight plus the post bonus, both rounded down.
		Assert.Equal(Mathf.FloorToInt(weight) + Mathf.FloorToInt(weight * 1.2f), Burse.current.ShowMoney());
		Assert.Equal("posting_success", post.mcPosting.uitvText.text);
		TapAndWait(post.mcPosting.uibOk);
		TapAndWait(choosing.uibRetry);
		Host.Run(3);
		Assert.Equal(Scenes.LagoonScene, Application.loadedLevel);
		// Retrying reloads the Lagoon with the statistics cleared.
		Assert.Equal(0, Statistic.current.count);
	}
}

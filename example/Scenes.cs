/*
 * Builds in code the objects a Lagoon scene file would hold, and registers that builder with the
 * host under the Lagoon build index. Lagoon makes the shared Constants if none are found, then the
 * location's fish list, the water, the diver with camera, speargun and spear, a chain of zones
 * joined by gates, a safe place, fish prefabs with their behaviour graphs, the spawner and
 * population, the task with its tutorial, and the statistic, storage and sound objects. Every
 * serialized field is filled by name through Set, which passes each name and value pair to
 * Host.SetField.
 */
using System;
using System.Linq;
using UnityEngine;

// what the game's scene files hold, built in code: the Constants every scene carries and the Lagoon level
public static class Scenes
{
	// the Lagoon's build index: scene offset 0 for every screen proportion, so index = (int)Level.Type
	public const int LagoonScene = (int)Level.Type.Lagoon;

	// a scene's Constants with the values the levels and menus read
	public static Constants Constants()
	{
		// global:: picks the Constants type, because inside this class the bare name Constants
		// means this method.
		Constants c = new GameObject("Constants").AddComponent<global::Constants>();
		// ForAll gives every member of an enum an entry, so a lookup by any app type or proportion
		// finds one. By name tests, an Android type gets the FREE proportion, an HD or iPad type
		// gets 4x3 and the rest get 3x2, and the logo label is HD_Pro, HD, Pro or Lite. Quality
		// keys are width times height: 0, 153600 and 614400. The extra bundle entry reads
		// c.defaultBundleID from the component as it was just created.
		Set(c,
			"languageResurceFilesValues", Pairs<global::Constants.SystemLanguagePairString, SystemLanguage, string>((SystemLanguage.English, "en"), (SystemLanguage.Spanish, "es")),
			"sceneOffsetValues", ForAll<global::Constants.ProportionPairInt, ScreenInfo.Proportion, int>(p => 0),
			"defaultLevelUnlockStateValue", Enum.GetValues<Level.Type>().Where(t => t != Level.Type.MainMenu).Select(t =>
				new global::Constants.LevelTypePairBool { key = t, data = t == Level.Type.Lagoon }).ToArray(),
			// the editor's default bundle id is the Android build; each app type also answers to its own name
			"bundleIDValues", Enum.GetValues<RuntimeAppInfo.Type>().Select(t => new global::Constants.StringPairRuntimeAppInfo { key = t.ToString(), data = t })
				.Append(new global::Constants.StringPairRuntimeAppInfo { key = c.defaultBundleID, data = RuntimeAppInfo.Type.Android }).ToArray(),
			"proportionValues", ForAll<global::Constants.RuntimeAppInfoPairProportion, RuntimeAppInfo.Type, ScreenInfo.Proportion>(t =>
				Android(t) ? ScreenInfo.Proportion.FREE : Pad(t) ? ScreenInfo.Proportion.PROP_4x3 : ScreenInfo.Proportion.PROP_3x2),
			"qualityValues", Pairs<global::Constants.RuntimeAppInfoPairQuality, int, ScreenInfo.Quality>((0, ScreenInfo.Quality.Usual),
				(480 * 320, ScreenInfo.Quality.HD), (960 * 640, ScreenInfo.Quality.Retirna)),
			"logoLableStateValues", ForAll<global::Constants.RuntimeAppInfoPairLableState, RuntimeAppInfo.Type, SF2LogoController.LableState>(t =>
				Pad(t) ? (Pro(t) ? SF2LogoController.LableState.HD_Pro : SF2LogoController.LableState.HD) : Pro(t) ? SF2LogoController.LableState.Pro : SF2LogoController.LableState.Lite),
			"lablePositionValue", Pairs<global::Constants.ProportionPairPosition, ScreenInfo.Proportion, Vector3>((ScreenInfo.Proportion.FREE, new Vector3(0.7f, -0.65f, 0)),
				(ScreenInfo.Proportion.PROP_4x3, new Vector3(0.6f, -0.65f, 0)), (ScreenInfo.Proportion.PROP_3x2, new Vector3(0.75f, -0.65f, 0))),
			"inneractiveParamsValue", ForAll<global::Constants.RuntimeAppInfoPairInneraciveParams, RuntimeAppInfo.Type, global::Constants.InneractiveParams>(t =>
				new global::Constants.InneractiveParams { position = Inneractive.AdPosition.BOTTOM, width = 320, height = 50 }),
			"adMobParamsValue", ForAll<global::Constants.RuntimeAppInfoPairAdMobParams, RuntimeAppInfo.Type, global::Constants.AdMobParams>(t =>
				new global::Constants.AdMobParams { id = "admob-" + t, size = AdMobIOS.BannerSize.kGADAdSizeBanner }),
			"facebookParamsValue", Pairs<global::Constants.FacebookMethodsPairStringParams, Facebook.MethodField, string>(
				(Facebook.MethodField.message, "I caught {0} fish, {1} kg in all!"), (Facebook.MethodField.name, "Spearfishing")));
		return c;
	}

	public static void Register()
	{
		// Host.LoadScene for this index runs Lagoon, so Register has to come before the load, as
		// Program does.
		Host.RegisterScene(LagoonScene, Lagoon);
	}

	// the Lagoon level as its scene file holds it
	public static void Lagoon()
	{
		// The shared Constants are built only when Constants.current finds none.
		if(global::Constants.current == null) Constants();
		// Task.GenNextTask draws its purpose kinds from the preys listed here through
		// LocationConfig.current.
		Set(new GameObject("LocationConfig").AddComponent<LocationConfig>(),
			"fishes", new[] { Fish.Type.Grouper, Fish.Type.RedSnapper, Fish.Type.HogFish, Fish.Type.WhiteShark },
			"preys", new[] { Fish.Type.Grouper, Fish.Type.RedSnapper, Fish.Type.HogFish }, "predators", new[] { Fish.Type.WhiteShark },
			"preysCount", 8, "predatorsCount", 1);

		// the water: surface at 0, following the diver over the map
		GameObject water = Go("Water", Vector3.zero);
		// With the surface at 0, Environment.CheckPosition keeps the diver's height between 0 -
		// 120 = -120 and 0 + 5 = 5.
		Add<Environment>(water, "waterLevel", 0f, "aboveWater", 5f, "belowWater", 120f);
		water.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = "Water" };
		water.AddComponent<Water>();

		// the diver with his camera, speargun and spear
		GameObject diver = Go("Diver", new Vector3(0, -15, 0));
		Player player = diver.AddComponent<Player>();
		PlayerController pc = diver.AddComponent<PlayerController>();
		ItemStore items = diver.AddComponent<ItemStore>();
		// The camera is a child of the diver at his origin, and the gun hangs off the camera, so
		// the gun turns with the view.
		GameObject view = Go("Main Camera", Vector3.zero, diver);
		view.tag = "MainCamera";
		view.AddComponent<Camera>().far = 300;
		GameObject gun = Go("Speargun", new Vector3(0.5f, -0.6f, 1), view);
		// gun.animation on the next line reaches the Animation component added here.
		gun.AddComponent<Animation>().AddClip("Shot", 0.3f);
		gun.animation.AddClip("Reload", 1.5f);
		GameObject spearGo = Go("Spear", Vector3.zero, gun);
		Spear spear = spearGo.AddComponent<Spear>();
		spearGo.AddComponent<Camera>();
		Go("SpearModel", Vector3.zero, spearGo).AddComponent<MeshRenderer>();
		// Add<Speargun> creates the Speargun on the gun, fills its spear field and returns it, so
		// it can go straight into Player's speargun field.
		Set(player, "speargun", Add<Speargun>(gun, "spear", spear), "itemStore", items);
		Set(pc, "pCurrent", player);
		Add<Follow>(water, "target", diver.transform);

		// the map: zones in a chain joined by gates
		GameObject mapGo = Go("Map", Vector3.zero);
		// The four centres become tagged Zones of radius 70 under Map, named Zone0 to Zone3 from
		// the Select index.
		Zone[] zones = new[] { new Vector3(0, -40, 60), new Vector3(0, -45, 180), new Vector3(110, -50, 270), new Vector3(220, -45, 340) }
			.Select((p, i) => Tagged(Add<Zone>(Go("Zone" + i, p, mapGo), "radius", 70f, "color", Color.blue), Tags.Zone)).ToArray();
		// A gate sits halfway between each pair of neighbours. With four zones, i runs from 0 to 2
		// and makes three gates; Gate0 lies at (0, -42.5, 120), between Zone0 and Zone1.
		for(int i = 0; i + 1 < zones.Length; i++)
			Tagged(Add<Gate>(Go("Gate" + i, (zones[i].transform.position + zones[i + 1].transform.position) / 2, mapGo),
				"zones", new[] { zones[i], zones[i + 1] }, "radius", 15f, "color", Color.yellow), Tags.Gate);
		mapGo.AddComponent<Map>();
		// SafePlace compares squared distances, so this place covers points closer than 20 to
		// (-30, -50, 40).
		Add<SafePlace>(Go("SafePlace", new Vector3(-30, -50, 40)), "radius", 20f);

		// the fish: their prefabs, the spawner and the population
		GameObject[] templates = new GameObject[Fish.TYPES];
		// The array has Fish.TYPES slots; slots for kinds not built here stay null. The arguments
		// are size, ratio, speed and health.
		templates[(int)Fish.Type.Grouper] = PreyPrefab(Fish.Type.Grouper, 1.3f, 9f, 0.3f, 100);
		templates[(int)Fish.Type.RedSnapper] = PreyPrefab(Fish.Type.RedSnapper, 1f, 6f, 0.45f, 50);
		templates[(int)Fish.Type.HogFish] = PreyPrefab(Fish.Type.HogFish, 0.9f, 5f, 0.35f, 50);
		templates[(int)Fish.Type.WhiteShark] = PredatorPrefab(Fish.Type.WhiteShark, 2f, 25f, 0.5f, 300);
		// The spawner sits at Zone1's centre and places fish at random points within 50 of it.
		GameObject spawner = Go("FishSpawner", new Vector3(0, -45, 180));
		Add<SpawnerController>(spawner, "templates", templates, "radius", 50f);
		// Program's State reads this Population's fishes, and SafePlace scans its predatorFishes.
		Add<Population>(Go("Population", Vector3.zero), "playerOne", player, "fishSpawner", spawner.GetComponent<SpawnerController>());

		// the task and the first run's tutorial
		GameObject scenario = Go("Scenario", Vector3.zero);
		// Task counts catches through pc's CoughtFish event, so it needs the diver's controller.
		Task task = Add<Task>(scenario, "pc", pc);
		GameObject tutorial = Go("Tutorial", Vector3.zero);
		// Three WaitSomeTime steps on one Tutorial object, each finishing when its timer runs out
		// (3 s unless changed); the ids go into their description fields.
		TutorialTask[] steps = new[] { "tut_welcome", "tut_air", "tut_done" }.Select(id => (TutorialTask)Add<WaitSomeTime>(tutorial, "description", id)).ToArray();
		Add<Scenario>(scenario, "task", task, "tutorial", Add<Tutorial>(tutorial, "task", steps));

		new GameObject("Statistic").AddComponent<Statistic>();
		Add<DataStorage>(Go("DataStorage", Vector3.zero), "elements", new[] { diver, scenario });
		// One AudioClip per SoundManager.Clip name, named after it and in the enum's declared
		// order.
		Add<SoundManager>(Go("SoundManager", Vector3.zero), "clips",
			Enum.GetNames<SoundManager.Clip>().Select(n => new AudioClip { name = n }).ToArray());
	}

	// a prey: looks out for predators and the diver, flees when it sees one or is hit, then wanders on
	static GameObject PreyPrefab(Fish.Type type, float size, float ratio, float speed, float health)
	{
		// The whole build is passed to Host.BuildPrefab as a lambda that returns the fish's root
		// object.
		return Host.BuildPrefab(() => {
			// The last argument is the fish's distance field: 30 for prey, against 60 for
			// predators.
			Prey fish = Body<Prey>(type, size, ratio, speed, health, 30);
			GameObject ai = Go("AI", Vector3.zero, fish.gameObject);
			ScarryBehaviorAction scarry = ai.AddComponent<ScarryBehaviorAction>();
			LookingForPredators look = Add<LookingForPredators>(ai, "postAction", scarry);
			WaitForHit hit = Add<WaitForHit>(ai, "postAction", scarry);
			RunAwayBehavior run = Add<RunAwayBehavior>(ai, "postAction", ai.AddComponent<NothingToDoBehaviorAction>());
			// The three behaviours form a loop: look and hit each lead to run and list the other
			// as deactivated, and run leads back to both.
			Set(look, "nextBehaviors", Next(run), "deactiveBihaviors", Next(hit));
			Set(hit, "nextBehaviors", Next(run), "deactiveBihaviors", Next(look));
			Set(run, "nextBehaviors", Next(look, hit));
			// FirstBehavior starts this fish's graph with look and hit together.
			Add<FirstBehavior>(ai, "owner", fish, "behaviors", Next(look, hit));
			return fish.gameObject;
		});
	}

	// a predator: looks for prey (the diver too), chases it, bites when near, rests, and gives up when it loses it
	static GameObject PredatorPrefab(Fish.Type type, float size, float ratio, float speed, float health)
	{
		return Host.BuildPrefab(() => {
			Predator fish = Body<Predator>(type, size, ratio, speed, health, 60);
			fish.anim.AddClip(Predator.AttackClip, 0.8f);
			Collider body = fish.gameObject.AddComponent<Collider>();
			// The collider box grows with size: a shark of size 2 gets a box of 6 by 6 by 16.
			body.bounds = new Bounds(Vector3.zero, new Vector3(3, 3, 8) * size);
			Set(fish, "jaw", Go("Jaw", new Vector3(0, 0, 2), fish.gameObject).transform, "boundCollider", body, "damage", 30f);
			GameObject ai = Go("AI", Vector3.zero, fish.gameObject);
			AttackBehaviorAction attack = ai.AddComponent<AttackBehaviorAction>();
			LookingForPreys look = Add<LookingForPreys>(ai, "postAction", attack);
			// lost is a second LookingForPreys that runs LoseBehaviorAction first. pursue switches
			// to it when it loses the target, while look is where the graph starts.
			LookingForPreys lost = Add<LookingForPreys>(ai, "preAction", ai.AddComponent<LoseBehaviorAction>(), "postAction", attack);
			// After pursue gets near, the fish rests for 3 s and then looks for prey again.
			WaitBehavior rest = Add<WaitBehavior>(ai, "delay", 3f, "nextBehaviors", Next(look));
			PursueBehavior pursue = Add<PursueBehavior>(ai, "postAction", ai.AddComponent<BiteBehaviorAction>(),
				"loseBehaviors", Next(lost), "nearBehaviors", Next(rest));
			Set(look, "nextBehaviors", Next(pursue));
			Set(lost, "nextBehaviors", Next(pursue));
			Add<FirstBehavior>(ai, "owner", fish, "behaviors", Next(look));
			return fish.gameObject;
		});
	}

	// a fish's root with its model: skinned mesh and the animation clips the game plays
	static T Body<T>(Fish.Type type, float size, float ratio, float speed, float health, float distance) where T : Fish
	{
		// fishSize is twice the scale, so a Grouper of size 1.3 gets a scale of 1.3 and a fishSize
		// of 2.6.
		GameObject root = Go(type.ToString(), Vector3.zero);
		root.transform.localScale = Vector3.one * size;
		T fish = Add<T>(root, "type", type, "ratio", ratio, "fishSize", 2f * size, "distance", distance,
			"nominalSpeed", speed, "maxHealth", health, "information", type + "_info");
		GameObject model = Go("Model", Vector3.zero, root);
		model.AddComponent<SkinnedMeshRenderer>();
		model.AddComponent<Animation>().AddClip(Fish.SwimClip, 1);
		model.animation.AddClip(Fish.AgonyClip, 1.5f);
		return fish;
	}

	/// <summary>
	/// The local position is set after parenting, so with a parent it is relative to that parent,
	/// and without one it is in world space.
	/// </summary>
	static GameObject Go(string name, Vector3 localPosition, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if(parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = localPosition;
		return go;
	}

	static T Add<T>(GameObject go, params object[] fields) where T : Component
	{
		return Set(go.AddComponent<T>(), fields);
	}

	// sets scene fields given as name, value, name, value...
	public static T Set<T>(T target, params object[] fields)
	{
		// Needs an even count; a trailing name without a value would read past the array.
		for(int i = 0; i < fields.Length; i += 2) Host.SetField(target, (string)fields[i], fields[i + 1]);
		return target;
	}

	static T Tagged<T>(T c, string tag) where T : Component
	{
		c.tag = tag;
		return c;
	}

	/// <summary>
	/// Lets a list of behaviours be written inline as a FishBehavior array.
	/// </summary>
	static FishBehavior[] Next(params FishBehavior[] behaviors) { return behaviors; }

	/// <summary>
	/// Turns each tuple into a Constants pair object of type P, keeping the given order.
	/// </summary>
	static P[] Pairs<P, K, D>(params (K key, D data)[] items) where P : global::Constants.Pair<K, D>, new()
	{
		return items.Select(i => new P { key = i.key, data = i.data }).ToArray();
	}

	/// <summary>
	/// Makes one pair per member of enum K, in Enum.GetValues order, with the data computed from
	/// that member.
	/// </summary>
	static P[] ForAll<P, K, D>(Func<K, D> data) where P : global::Constants.Pair<K, D>, new() where K : struct, Enum
	{
		return Enum.GetValues<K>().Select(k => new P { key = k, data = data(k) }).ToArray();
	}

	/// <summary>
	/// App types are told apart only by their enum names: Android anywhere in the name, HD or iPad
	/// for pads, and a Pro suffix.
	/// </summary>
	static bool Android(RuntimeAppInfo.Type t) { return t.ToString().Contains("Android"); }
	static bool Pad(RuntimeAppInfo.Type t) { return t.ToString().Contains("HD") || t.ToString().Contains("iPad"); }
	static bool Pro(RuntimeAppInfo.Type t) { return t.ToString().EndsWith("Pro"); }
}

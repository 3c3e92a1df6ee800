using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class LevelTests
{
	// the Lagoon as the game joins it, with the HUD elements hud adds on a layer that gets control at the start;
	// the UI lies on the diver's camera, so no other camera looks at the fish
	static Player Lagoon(Action<Player, UILayer> hud = null)
	{
		Player player = null;
		Stage.Build(() => {
			Scenes.Lagoon();
			player = (Player)Object.FindObjectOfType(typeof(Player));
			if(hud == null) return;
			UILayer layer = Stage.Add<UILayer>("HUD", UIManager.Create());
			HUDController hc = layer.gameObject.AddComponent<HUDController>();
			hc.uilCurrent = layer;
			hc.postDecorator = layer.gameObject.AddComponent<DelayDelegateDecorator>();
			hud(player, layer);
			// read only after hud has added its elements, so this must come after the call above
			hc.hudElementController = layer.GetComponentsInChildren<HUDElementController>();
			// the HUD gets control under the Lagoon's own launch param, so its elements start as
			// in play
			Scenes.Set(Stage.Add<StartMenuController>(), "mcCase", new[] { new StartMenuController.Pair { param = Level.current.param, mc = hc } }).mcs = new MenuController[] { hc };
		});
		return player;
	}

	static UIIndicator Indicator(Component parent)
	{
		UIIndicator i = Stage.Add<UIIndicator>(null, parent);
		// two states: row 0 off, row 1 on
		i.states = new List<Rect> { new Rect(0, 0, 1, 1), new Rect(0, 1, 1, 1) };
		return i;
	}

	// the finger down on a pad at offset (-1..1 of its half size) from its middle, held until Release
	static void Hold(UIView pad, float x, float y)
	{
		// the offset is scaled by half the pad's size: x = 1 puts the finger on the right edge, 0
		// in the middle
		Host.mousePosition = Stage.ScreenPoint(pad.position + new Vector3(x * pad.size.x, y * pad.size.y) / 2);
		Host.mouseButton = true;
		Host.Step();
	}

	static void Release()
	{
		Host.mouseButton = false;
		Host.Step();
	}

	// how many sounds of that clip are playing now
	static int Playing(SoundManager.Clip clip)
	{
		int n = 0;
		foreach(AudioSource a in Object.FindObjectsOfType(typeof(AudioSource)))
			if(a.isPlaying && a.clip.name == clip.ToString()) n++;
		return n;
	}

	[Fact]
	public void DiverTurnsWithTheJoystickOrTiltBoostsBreathesAndStaysInTheWater()
	{
		Stage.Reset();
		UITouchPad stick = null, boost = null;
		Player diver = Lagoon((player, hud) => {
			PlayerController pc = player.GetComponent<PlayerController>();
			JoysticElement joystick = Stage.Add<JoysticElement>("Joystick", hud);
			joystick.pc = pc;
			joystick.uitpJoystic = stick = Stage.Button<UITouchPad>(joystick);
			joystick.uivJoystic = Stage.Add<UIView>("Knob", stick);
			Stage.Add<AccelerometerElement>("Tilt", hud).pc = pc;
			BoostElement b = Stage.Add<BoostElement>("Boost", hud);
			b.pc = pc;
			b.uitpBoost = boost = Stage.Button<UITouchPad>(b);
			b.uiiBoost = Indicator(b);
		});
		float depth = -1;
		diver.DepthChanged += d => depth = d;
		// the water follows him over the map, however it is turned
		Transform water = ((Follow)Object.FindObjectOfType(typeof(Follow))).transform;
		// turned a quarter round so the test shows the follow ignores the water's rotation
		water.Rotate(Vector3.up * 90);

		Vector3 start = diver.position;
		float air = diver.airValue;
		Host.Run(1);
		// at the start he swims 22 along z in a second, uses one unit of air a second, and reports
		// a depth of 4
		Assert.Equal(22, (diver.position - start).z, 0);
		Assert.Equal(1, air - diver.airValue, 1);
		Assert.Equal(4, depth);

		// the stick pushed right turns the diver right, let go he keeps his course
		Hold(stick, 0, 0);
		// the finger lands in the middle first, then slides to the right edge
		Hold(stick, 1, 0);
		Host.Run(0.5f);
		Release();
		float yaw = diver.rotation.eulerAngles.y;
		// half a second of full right stick turns him between 30 and 60 degrees
		Assert.InRange(yaw, 30, 60);
		Host.Run(0.5f);
		Assert.Equal(yaw, diver.rotation.eulerAngles.y, 1);
		Vector3 gap = water.position - diver.position;
		// only the horizontal gap counts: the water follows in x and z, not in depth
		Assert.True(new Vector2(gap.x, gap.z).magnitude < 1);

		// the boost pad held: faster, and the air goes half as fast again
		Hold(boost, 0, 0);
		start = diver.position;
		air = diver.airValue;
		Host.Run(1);
		Assert.True(diver.isBoost);
		// 40 in a second against 22 unboosted, and 1.5 air a second against 1
		Assert.Equal(40, (diver.position - start).magnitude, 0);
		Assert.Equal(1.5f, air - diver.airValue, 1);
		Release();
		Assert.False(diver.isBoost);

		// tilt control chosen: the device tilted back pitches him up; he rises to the surface and no higher
		Control.current.type = Control.Type.Accelerometer;
		// x = -0.9 is the device tilted back
		Host.acceleration = new Vector3(-0.9f, 0, 0.4f);
		Host.Run(3);
		// he is held at the water line plus the least distance, not above it
		Assert.Equal(Environment.water + Environment.minDistance, diver.position.y, 2);
		Assert.True(Environment.isAboveWater);
		Assert.Equal(0, depth);
	}

	[Fact]
	public void GaugesShowHealthLivesAirDepthAndScore()
	{
		Stage.Reset();
		HelthElement health = null;
		OxigenElement oxygen = null;
		InfoElement info = null;
		Player diver = Lagoon((player, hud) => {
			// with 30 as the most air the arrow stands at 90 * air / 30 degrees
			player.MAX_AIR = 30;
			health = Stage.Add<HelthElement>("Health", hud);
			health.player = player;
			health.uivHealth = Stage.Add<UIView>("Dial", health);
			health.uitvLives = Stage.Text(health);
			// 180 degrees is full health; speed sets how fast the dial sweeps
			health.maxAngel = 180;
			health.speed = 0.2f;
			oxygen = Stage.Add<OxigenElement>("Oxygen", hud);
			oxygen.player = player;
			oxygen.arrow = Stage.Add<UIView>("Arrow", oxygen).transform;
			oxygen.text = Stage.Text(oxygen);
			oxygen.maxAngel = 90;
			// the alarm starts below 25 air and repeats every 2 seconds
			oxygen.startAlertLevel = 25;
			oxygen.deltaTimeAlert = 2;
			info = Stage.Add<InfoElement>("Info", hud);
			info.player = player;
			info.uiiInfo = Indicator(info);
			info.uitvText = Stage.Text(info);
			info.scoreIndicator = Stage.Text(info);
			info.stateTime = 1;
			// the format key turns a depth of 4 into "4 m"
			info.ft = "depth_unit";
		});

		// the dial sweeps up to full health; the air arrow and text follow the air; depth and score are shown
		Host.Run(2);
		Assert.Equal(180, health.uivHealth.transform.localEulerAngles.z, 0);
		Assert.Equal(90 * diver.airValue / 30, oxygen.arrow.localEulerAngles.z, 1);
		Assert.Equal(Mathf.FloorToInt(diver.airValue).ToString(), oxygen.text.text);
		Assert.Equal("4 m", info.uitvText.text);
		Assert.Equal("F$ 0", info.scoreIndicator.text);

		// a bite turns the dial down; one that takes the rest of the health takes a life and fills it again
		diver.Hit(null, 30);
		Host.Run(1);
		// 100 health less the 30 bitten leaves 70: 180 * 70 / 100 = 126 degrees
		Assert.Equal(126, health.uivHealth.transform.localEulerAngles.z, 0);
		// 80 is more than the 70 left, so a life is lost and the dial goes back to 180
		diver.Hit(null, 80);
		Host.Run(1);
		Assert.Equal("2", health.uitvLives.text);
		Assert.Equal(180, health.uivHealth.transform.localEulerAngles.z, 0);

		// a catch raises the score
		Statistic.current.addFish(Population.current.preyFishes[0]);
		Host.Run(1);
		// the score is the catch weight cut down to whole units, after "F$ "
		Assert.Equal("F$ " + Mathf.FloorToInt(Statistic.current.weight), info.scoreIndicator.text);

		// low on air the alarm sounds every deltaTimeAlert
		Assert.Equal(0, Playing(SoundManager.Clip.Oxygen));
		// air started at 30 and about 7.5 seconds have passed at one a second, so it is now under
		// 25
		Host.Run(2.5f);
		Assert.True(diver.airValue < 25);
		Assert.Equal(1, Playing(SoundManager.Clip.Oxygen));
		Host.Run(2);
		// two seconds on the count is still one: the alarms do not pile up
		Assert.Equal(1, Playing(SoundManager.Clip.Oxygen));
	}

	[Fact]
	public void TapShootsTheSpearThatMissesOrKillsAVisibleFishAndTheGunReloads()
	{
		Stage.Reset();
		ShootElement shoot = null;
		Player diver = Lagoon((player, hud) => {
			ShootController sc = Stage.Add<ShootController>("Shooting");
			sc.player = player;
			// nothing besides the diver is hidden while the spear flies
			sc.hideOnShoot = new GameObject[0];
			sc.postDecorator = sc.gameObject.AddComponent<DelayDelegateDecorator>();
			shoot = Stage.Add<ShootElement>("Shoot", hud);
			shoot.type = HUDElementController.Type.Shoot;
			shoot.uibShoot = Stage.Button(shoot);
			shoot.mcShoot = sc;
			shoot.speargun = player.speargun;
		});
		Spear spear = diver.speargun.spear;
		Host.Run(1);
		// with no spear shot yet the accuracy is 0
		Assert.Equal(0, Statistic.current.accuracy);

		// nothing in the line of fire: the spear flies its range and misses, the diver swims on and the gun reloads
		Stage.Tap(shoot.uibShoot);
		Host.Run(0.5f);
		// while the spear flies the diver is switched off and the spear's camera shows the flight
		Assert.False(diver.gameObject.active);
		Assert.True(spear.camera.enabled);
		Host.Run(1);
		Assert.True(diver.gameObject.active);
		// -1 while the gun reloads; the shoot element is found again two seconds later
		Assert.Equal(-1, HUDController.current.FindHUDElementOfType(HUDElementController.Type.Shoot));
		Host.Run(2);
		Assert.Equal(1, HUDController.current.FindHUDElementOfType(HUDElementController.Type.Shoot));
		Assert.Equal(1, Statistic.current.spearsShot);
		Assert.Equal(0, Statistic.current.spearsHit);

		// a red snapper in front of the diver as he shoots: hit, killed and counted
		Prey snapper = Population.current.preyFishes.First(p => p.type == Fish.Type.RedSnapper);
		Fish caught = null;
		diver.GetComponent<PlayerController>().CoughtFish += f => caught = f;
		// on firing the snapper is put 40 ahead of the spear, right in its line
		diver.speargun.Shot += () => snapper.position = spear.position + spear.forward * 40;
		Stage.Tap(shoot.uibShoot);
		Host.Run(1);
		Assert.Same(snapper, caught);
		Assert.Equal(1, Statistic.current.count);
		// a red snapper adds 6 to the weight
		Assert.Equal(6, Statistic.current.weight);
		Assert.Equal("1", Statistic.current.fishCount((int)Fish.Type.RedSnapper));
		// one hit of two shots: 50 percent
		Assert.Equal(50, Statistic.current.accuracy);
		// accuracy in whole percents, cut down
		Statistic.current.spearsShot = 3;
		Statistic.current.spearsHit = 2;
		Assert.Equal(66, Statistic.current.accuracy);
	}

	[Fact]
	public void SharksBiteTheDiverHealthThenALifeGoAndTheBloodTurnsHimToTheJaw()
	{
		Stage.Reset();
		BloodEffectElement blood = null;
		Player diver = Lagoon((player, hud) => {
			// two sharks stronger than the Lagoon's and no prey: the diver is all they see
			Scenes.Set(Scenes.Set(Object.FindObjectOfType(typeof(LocationConfig)), "preysCount", 0), "predatorsCount", 2);
			Predator shark = ((SpawnerController)Object.FindObjectOfType(typeof(SpawnerController))).templates[(int)Fish.Type.WhiteShark].GetComponent<Predator>();
			// with the diver's armor of 2 each bite takes 100 / 2 = 50, so two bites empty his 100
			// health
			shark.damage = 100;
			OnBiteSound sound = shark.gameObject.AddComponent<OnBiteSound>();
			sound.predator = shark;
			sound.clip = SoundManager.Clip.HeartBeat;
			blood = Stage.Add<BloodEffectElement>("Blood", hud);
			blood.type = HUDElementController.Type.BloodEffect;
			blood.player = player;
			blood.deltaIn = 1;
			blood.uilBlood = Stage.Add<UILayer>("Splash", blood);
		});
		diver.ArmoreValue = 2;
		List<float> health = new List<float>();
		diver.HealthChanged += h => health.Add(h);
		Predator[] sharks = Population.current.predatorFishes;
		// one shark 25 to either side, so both bite within half a second
		sharks[0].position = diver.position + Vector3.right * 25;
		sharks[1].position = diver.position - Vector3.right * 25;
		Host.Run(0.5f);
		// 100 - 50 = 50, then 0, which costs a life and fills the health to 100 again
		Assert.Equal(new List<float> { 50, 0, 100 }, health);
		Assert.Equal(2, diver.livesValue);
		Assert.Equal(2, Statistic.current.hitsTaken);
		// one heartbeat from each OnBiteSound, and for each bite one hurt cry and one vibration
		Assert.Equal(2, Playing(SoundManager.Clip.HeartBeat));
		Assert.Equal(2, Playing(SoundManager.Clip.MaleHurt));
		Assert.Equal(2, Host.vibrations);
		Assert.Equal(1, HUDController.current.FindHUDElementOfType(HUDElementController.Type.BloodEffect));
		Host.Run(1);
		Assert.Equal(-1, HUDController.current.FindHUDElementOfType(HUDElementController.Type.BloodEffect));
		// the sharks lie along x, so facing a jaw means facing almost straight along x
		Assert.True(Mathf.Abs(diver.forward.x) > 0.95f);
	}

	static int Count(Fish[] fish, Fish.Type type)
	{
		return fish.Count(f => f.type == type);
	}

	[Fact]
	public void FishSpawnFleeAreChasedAndBittenWanderTheZonesAndTheDeadAreReplaced()
	{
		Stage.Reset();
		Player diver = Lagoon();
		Population population = Population.current;
		Zone[] zones = Map.Zones();

		// the location's fish and counts, spawned in the spawner's zone
		Assert.Equal(new[] { 3, 3, 2 }, new[] { Fish.Type.Grouper, Fish.Type.RedSnapper, Fish.Type.HogFish }.Select(t => Count(population.preyFishes, t)));
		Assert.Equal(Fish.Type.WhiteShark, population.predatorFishes.Single().type);
		// zone 1 holds the spawner
		Assert.All(population.fishes, f => Assert.Same(zones[1], Map.GetZone(f.position)));

		// the shark chases a prey and bites it, the bitten one flees, and so do those that only see the shark
		Predator shark = population.predatorFishes[0];
		Prey bitten = null;
		bool fled = false;
		// read inside the event, so the flight is checked at the moment of the bite
		shark.Bited += f => { bitten = (Prey)f; fled = bitten.isBoost && bitten.moveStrategy is RunAwayStrategy; };
		Host.Run(1);
		Assert.True(fled);
		Assert.Equal(bitten.maxHealth - shark.damage, bitten.healthValue);
		// an unbitten fish at full health also boosts away
		Assert.Contains(population.preyFishes, p => p.healthValue == p.maxHealth && p.isBoost && p.moveStrategy is RunAwayStrategy);
		// one the shark goes for runs from the shark, not from the diver
		Prey chased = population.preyFishes.First(p => !p.GetComponentsInChildren<RunAwayBehavior>()[0].isActive);
		RunAwayBehavior run = chased.GetComponentsInChildren<RunAwayBehavior>()[0];
		shark.Attack(chased);
		run.Active(chased);
		// reads the behavior's private field
		Assert.Same(shark, Host.GetField(run, "predator"));
		// and runs on without it once the shark is killed
		Assert.True(shark.Hit(diver, shark.maxHealth));
		Host.Run(1);
		Assert.DoesNotContain(Host.log, l => l.StartsWith("Error"));

		// a killed fish is replaced by a new one of its kind at the spawner
		Prey[] before = population.preyFishes;
		Prey dead = before.First(p => p.type == Fish.Type.RedSnapper);
		Assert.True(dead.Hit(diver, dead.maxHealth));
		// the dead fish is gone and its replacement born within 2.5 seconds
		Host.Run(2.5f);
		// Unity's equality makes a destroyed object compare equal to null
		Assert.True(dead == null);
		Prey born = population.preyFishes.Except(before).Single();
		Assert.Equal(Fish.Type.RedSnapper, born.type);
		Assert.Same(zones[1], Map.GetZone(born.position));
		Assert.Equal(3, Count(population.preyFishes, Fish.Type.RedSnapper));

		// in time they wander over the map's zones
		Host.Run(20);
		// after 20 seconds the fish are spread over at least three zones
		Assert.True(population.fishes.Select(f => Map.GetZone(f.position)).Distinct().Count() >= 3);
	}

	static T Place<T>(string tag, float x, float z, float radius) where T : AObject
	{
		// tag and position in the name keep each object's name apart
		T o = Stage.Add<T>(tag + x + "," + z);
		o.tag = tag;
		o.transform.position = new Vector3(x, 0, z);
		Scenes.Set(o, "radius", radius);
		return o;
	}

	static Gate Join(float x, float z, params Zone[] zones)
	{
		// a gate has radius 0; the zones it joins are set on it
		return Scenes.Set(Place<Gate>(Tags.Gate, x, z, 0), "zones", zones);
	}

	[Fact]
	public void PathsLeadThroughTheShortestChainOfGatesAndNotToAZoneNoGateReaches()
	{
		Stage.Reset();
		Zone[] zone = null;
		Gate[] gate = null;
		Stage.Build(() => {
			// a row of three zones with a detour through a fourth, and an island of two apart
			zone = new[] { (0, 0), (100, 0), (200, 0), (100, 150), (500, 0), (600, 0) }.Select(p => Place<Zone>(Tags.Zone, p.Item1, p.Item2, 40)).ToArray();
			gate = new[] { Join(50, 0, zone[0], zone[1]), Join(150, 0, zone[1], zone[2]), Join(50, 75, zone[0], zone[3]), Join(150, 75, zone[3], zone[2]), Join(550, 0, zone[4], zone[5]) };
			Stage.Add<Map>();
		});
		Vector3 from = new Vector3(-10, 0, 0);
		Func<int, Vector3> at = i => zone[i].position + Vector3.forward * 10;

		// within the start's own zone the path is just the target
		Assert.Equal(new[] { at(0) }, Map.GetPath(from, at(0)));
		// both ways to zone 2 cross two gates; the straight one is shorter, so the detour through
		// zone 3 is not taken
		Assert.Equal(new[] { gate[0].position, gate[1].position, at(2) }, Map.GetPath(from, at(2)));
		Assert.Equal(new[] { gate[2].position, at(3) }, Map.GetPath(from, at(3)));
		// no chain of gates leads to the island: no path at all
		Assert.Null(Map.GetPath(from, at(5)));
		// a point in no zone goes to the nearest one: zone 4 is about 112 away, zone 2 about 269
		Assert.Same(zone[4], Map.GetZone(new Vector3(450, 0, 100)));

		// on a map with no zones a fish has no path to flee by: it stays where it is and the game goes on
		Stage.Reset();
		Stage.Build(() => Stage.Add<Map>());
		RallyPoint rally = RallyPoint.create(Stage.Add<Transform>("Fish"));
		// the strategy must return within five seconds instead of searching for ever
		Assert.True(System.Threading.Tasks.Task.Run(() => new RunAwayStrategy(rally, null, 10)).Wait(5000));
		// the rally point stays at the origin
		Assert.Equal(Vector3.zero, rally.position);
	}

	[Fact]
	public void SharkGivesUpAChaseWhenItsDashIsSpentOrInASafePlaceWhereTheDiverIsNoPrey()
	{
		Stage.Reset();
		// with no prey the diver is the only target
		Player diver = Lagoon((player, hud) => Scenes.Set(Object.FindObjectOfType(typeof(LocationConfig)), "preysCount", 0));
		SafePlace safe = (SafePlace)Object.FindObjectOfType(typeof(SafePlace));
		Predator shark = Population.current.predatorFishes[0];
		List<IDamageable> lost = new List<IDamageable>();
		shark.Lose += (p, t) => lost.Add(t);

		// behind the diver it dashes after him, but gives up once in a safe place
		shark.position = diver.position - diver.forward * 40;
		Host.Run(1);
		Assert.Same(diver, shark.target);
		shark.position = safe.transform.position;
		// two frames
		Host.Step(2);
		Assert.Equal(new IDamageable[] { diver }, lost);
		Assert.Null(shark.target);

		// again behind him: the diver outswims it, and when the dash is spent it gives him up
		shark.position = diver.position - diver.forward * 40;
		Host.Run(1);
		Assert.Same(diver, shark.target);
		// about ten seconds after the dash began it is spent: a second loss
		Host.Run(9.5f);
		Assert.Equal(2, lost.Count);
		Assert.Null(shark.target);

		// in the safe place the diver is no prey
		diver.position = safe.transform.position;
		Host.Step();
		Assert.DoesNotContain(diver, Population.current.preys);
	}

	[Fact]
	public void EelsLightningStrikesAllWithinItsRadiusButItselfAndTheEelFlees()
	{
		Stage.Reset();
		Player diver = Lagoon();
		Predator eel = Population.current.predatorFishes[0];
		Prey[] prey = Population.current.preyFishes;
		List<IDamageable> struck = new List<IDamageable>();
		foreach(Fish f in Population.current.fishes) f.GetHit += (fish, by) => struck.Add(fish);
		diver.GetHit += (d, by) => struck.Add(d);

		// the eel (the shark without its own ways) waits for something to come near, then strikes
		eel.behaviors.Clear();
		eel.position = diver.position + diver.forward * 12;
		// one fish 5 away, inside the radius of 20, one 50 away, outside
		prey[0].position = eel.position + Vector3.up * 5;
		prey[1].position = eel.position + Vector3.up * 50;
		WaitForSmbInCollider wait = eel.gameObject.AddComponent<WaitForSmbInCollider>();
		wait.point = eel.transform;
		wait.radius = 20;
		wait.p = 1;
		// empty: nothing follows the strike
		wait.nextBehaviors = wait.deactiveBihaviors = new FishBehavior[0];
		LightningBehaviorAction lightning = eel.gameObject.AddComponent<LightningBehaviorAction>();
		lightning.radius = 20;
		lightning.nominalDemage = 3;
		lightning.lightning = Host.BuildPrefab(() => new GameObject("Lightning"));
		wait.postAction = lightning;
		wait.Active(eel);
		// prey 0 is 5 away, so it loses 3 * π^(-25/20), about 0.72
		float health = prey[0].healthValue;
		Host.Step();
		Assert.Contains(prey[0], struck);
		// the nominal damage, falling off with the squared distance over the radius
		Assert.Equal(health - 3 * Mathf.Pow(Mathf.PI, -25f / 20), prey[0].healthValue, 3);
		// the diver is 12 away, inside the radius, so he is struck too
		Assert.Contains(diver, struck);
		Assert.DoesNotContain(prey[1], struck);
		Assert.DoesNotContain(eel, struck);
		Assert.True(diver.healthValue < diver.MAX_HEALTH);
		// having struck, the eel flees
		Assert.IsType<RunAwayStrategy>(eel.moveStrategy);
		Assert.Equal(1, Playing(SoundManager.Clip.Lightning));
		Assert.Contains(Object.FindObjectsOfType(typeof(Transform)), t => t.name.StartsWith("Lightning"));
	}
}

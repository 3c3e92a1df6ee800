/*
 * Flies a launched spear forward and reports whether it hit a fish or missed. launch snapshots the
 * visible fish, limits range by a raycast, enables the spear and starts two timers: one moves it,
 * the other checks each tick for a miss or a hit. Either outcome calls Stop, which halts and drops
 * both timers.
 */
using UnityEngine;
using System;

public class Spear : AObject {
	private static readonly float DISTANCE = 400;
	private static readonly float SPEED = 400;

	private float waterLevel;
	private float distance;
	private float maxDistance;

	public event Action SpearMissed;

	public event Action<IDamageable> SpearHit;

	private Fish[] fish;

	private Vector3 defaultPosition;

	private Transform spearTransform;

	private Vector3 spearPoint = new Vector3(0, -2, 17);

	private Timer flyTimer;
	private Timer checkTimer;

	private int layerMask = 256;

	private Renderer getRenderer {
		get {
			Component[]  renderers = gameObject.GetComponentsInChildren(typeof(Renderer));
			return renderers[0] as Renderer;
		}
	}

	// position of the spear tip
	private Vector3 tip {
		get { return position + goTransform.TransformDirection(spearPoint); }
	}

	public bool disable {
		set {
			camera.enabled = !value;
			enabled = !value;
		}
	}

	protected override void onAwake() {
		Renderer renderer = getRenderer;
		spearTransform = renderer.gameObject.transform;
	}

	private void OnFlyTimerTick(Timer t, float deltaTime) {
		// Example: at deltaTime 0.02 the spear advances 8 units, so the 400-unit limit takes 50
		// such ticks.
		float delta = SPEED * deltaTime;
		position += forward * delta;
		distance += delta;
	}

	private void OnCheckTimerTick(Timer t, float deltaTime) {
		// A miss is travelling past maxDistance or rising above the water level taken at launch.
		if(distance > maxDistance || position.y > waterLevel) {
			spearMised();
		} else {
			checkTarget();
		}
	}

	public void spearMised() {
		Stop();
		if(SpearMissed != null) SpearMissed();
	}

	private bool checkTarget() {
		// With no SpearHit subscriber nothing is checked. The first live fish near the spear is
		// snapped to the tip before the event fires.
		if(SpearHit != null) {
			foreach (Fish _fish in fish) {
				if(_fish != null && _fish.isNear(transform.position)) {
					_fish.position = tip;
					Stop();
					SpearHit(_fish);
					return true;
				}
			}
		}
		return false;
	}

	private void Stop() {
		if(checkTimer != null) checkTimer.Stop();
		if(flyTimer != null) flyTimer.Stop();

		flyTimer = null;
		checkTimer = null;
	}

	private bool isNear(AObject arg) {
		return (position - arg.position).sqrMagnitude < arg.bound;
	}

	public void launch() {
		fish = Population.current.visibleFish;

		distance = 0;
		maxDistance = DISTANCE;
		waterLevel = Environment.water;

		RaycastHit hit;
		// A hit on the masked layers shortens the range to the obstacle's distance.
		if(Physics.Raycast(spearTransform.position, spearTransform.forward, out hit, maxDistance, layerMask)) {
			maxDistance = hit.distance;
		}

		defaultPosition = goTransform.localPosition;
		disable = false;

		checkTimer = Timer.Create<FixedTimer>(gameObject);
		checkTimer.OnTick += OnCheckTimerTick;

		flyTimer = Timer.Create<DummyTimer>(gameObject);
		flyTimer.OnTick += OnFlyTimerTick;
	}

	public void resetPosition() {
		goTransform.localPosition = defaultPosition;
	}
}

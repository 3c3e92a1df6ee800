/*
 * A pickup that spins while on screen and, once the current player comes close, plays the health
 * sound, calls ConfimProperties and destroys itself, raising Used first. Register adds
 * HEALTH_RESTORE to the player's health.
 */
using UnityEngine;
using System;

public class MedKit : Item {
	private const string NAME = "MedKit";
	private const float HEALTH_RESTORE = 30;
	private Renderer medKitRenderer;

	public float alpha = 30;

	public event Action<MedKit> Used;

	private bool isVisible {
		get { return medKitRenderer.isVisible; }
	}

	private bool isPlayerNear {
		get {
			Player p = Player.current;
			// Squared distance is compared with bound directly, so bound acts as a squared radius;
			// false when there is no current player.
			return p != null ? (p.position - position).sqrMagnitude < p.bound : false;
		}
	}

	void Start() {
		medKitRenderer = gameObject.renderer;
		FixedTimer timer = Timer.Create<FixedTimer>(this.gameObject);
		timer.OnTick += OnTimerTick;
	}

	void OnTimerTick(Timer t, float deltaTime) {

		if(isVisible) {
			// alpha is degrees per second around the up axis, scaled by the tick time.
			goTransform.Rotate(Vector3.up * alpha * deltaTime);
		}

		if(!isPlayerNear) return;

		SoundManager.playOnce(SoundManager.Clip.Health);
		ConfimProperties();
		destroy();
	}

	public override string description {
		get { return "Add " + HEALTH_RESTORE + " health."; }
	}

	public override int price {
		get { return 200; }
	}

	public override string GetName() {
		return NAME;
	}

	protected override void Register() {
		Player.current.healthValue += HEALTH_RESTORE;
	}

	protected override void Unregister() {

	}

	public void destroy() {
		if(Used != null) Used(this);
		Destroy(gameObject);
	}
}

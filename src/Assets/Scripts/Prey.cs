/*
 * Prey fish whose speed doubles while boosted. Boost sets a boost of 5, and Scarry does nothing.
 */
using UnityEngine;

public class Prey : Fish, IDamageable, IPrey, IWatcher {
	private readonly float PREY_BOOST = 5f;

	public override float speed {
		get {
			return isBoost ? 2f * base.speed : base.speed;
		}
	}

	public void Scarry(IPredator predator) {
	}

	public void Boost() {
		boost = PREY_BOOST;
	}
}

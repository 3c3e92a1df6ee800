/*
 * Radar item priced at 600. Through the guarded Item hooks, equipping it calls ConfimRadar(true)
 * on the assigned RadarElement, and removing it calls ConfimRadar(false).
 */
using UnityEngine;

public class Radar : Item {
	private const string NAME = "Radar";
	public RadarElement radar;

	public override string description {
		get { return "Radar show you all fish around. None can escape."; }
	}

	public override int price {
		get { return 600; }
	}

	void Awake() {
		type = ItemType.Radar;
	}

	public override string GetName() {
		return NAME;
	}

	protected override void Register() {
		radar.ConfimRadar(true);
	}

	protected override void Unregister() {
		radar.ConfimRadar(false);
	}
}

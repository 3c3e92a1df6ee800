/*
 * Equipment item that changes no player stats. It switches the assigned FlashLightElement on when
 * registered and off when unregistered by passing it a flag.
 */
using UnityEngine;

public class FlashLight : Item {
	private const string NAME = "FlashLight";

	public FlashLightElement flashLight;

	public override string description {
		get {
			return "Flash light illuminate way befor you. It like ray in dark world.";
		}
	}
	
	public override int price {
		get {
			return 600;
		}
	}
	
	private void Awake() {
		type = ItemType.FlashLight;
	}
	
	public override string GetName() {
		return NAME;
	}

	protected override void Register() {
		flashLight.ConfimFlashLight(true);
	}
	
	protected override void Unregister() {
		flashLight.ConfimFlashLight(false);
	}
}

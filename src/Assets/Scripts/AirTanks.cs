/*
 * Equipment item that raises the player's maximum air by 60 while registered and rescales current
 * air so the fill ratio is kept when registering or unregistering.
 */
using UnityEngine;

public class AirTanks : Item {
	private const string NAME = "AirTranks";
	private const float AIR_VALUE = 60f;

	public Player player;

	public override string description {
		get {
			return "Use bigger air tranks allows you stay longer underwater.";
		}
	}

	public override int price {
		get {
			return 1000;
		}
	}
	
	private void Awake() {
		type = ItemType.AirTanks;
	}

	public override string GetName() {
		return NAME;
	}

	protected override void Register(){
		player.MAX_AIR += AIR_VALUE;
		if(player.airValue != 0) {
			// Example: MAX_AIR 100 becomes 160, so airValue 50 becomes 50 * 160 / 100 = 80;
			// Unregister divides by the same ratio to get back to 50.
			player.airValue *= player.MAX_AIR / (player.MAX_AIR - AIR_VALUE);
		}
	}

	protected override void Unregister() {
		player.MAX_AIR -= AIR_VALUE;
		player.airValue /= ((player.MAX_AIR + AIR_VALUE) / (player.MAX_AIR));
	}
}

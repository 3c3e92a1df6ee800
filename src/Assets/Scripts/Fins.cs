/*
 * Equipment item that adds fixed amounts to the player's default and boost speeds while
 * registered. Unregister subtracts the same amounts, so the two calls must be paired to restore
 * the base values.
 */
using UnityEngine;

public class Fins : Item {
	private const string NAME = "Fins";
	private const float SPEED = .5f;
	private const float BOOST = .2f;
	
	public Player player;
	
	public override string description {
		get {
			return "Fins make you seem faster. More spead - more impressions.";
		}
	}
	
	public override int price {
		get {
			return 400;
		}
	}
	
	private void Awake() {
		type = ItemType.Fins;
	}
	
	public override string GetName() {
		return NAME;
	}
	
	protected override void Register(){
		player.boostSpeed += BOOST;
		player.defaultSpeed += SPEED;
	}
	
	protected override void Unregister() {
		player.boostSpeed -= BOOST;
		player.defaultSpeed -= SPEED;
	}
}

/*
 * Diving suit item priced at 800. Equipping it switches both mask views to their improved UV
 * rectangles and raises the player's armor by one. Removing it restores the usual rectangles and
 * lowers the armor again, so the two hooks must stay symmetric.
 */
using UnityEngine;

public class Sute : Item {
	private const string NAME = "Sute";
	private const float ARMOR = 1;

	public UIView uivMaskUp;
	public UIView uivMaskDown;
	public Rect uvUsualMaskUp;
	public Rect uvUsualMaskDown;
	public Rect uvImproveMaskUp;
	public Rect uvImproveMaskDown;
	public Player player;

	public override string description {
		get { return "Diving sute give you more armor. Good news, you can endure more hits."; }
	}

	public override int price {
		get { return 800; }
	}

	void Awake() {
		type = ItemType.Sute;
	}

	public override string GetName() {
		return NAME;
	}

	protected override void Register() {
		uivMaskUp.uv = uvImproveMaskUp;
		uivMaskDown.uv = uvImproveMaskDown;
		// Player.Hit divides incoming damage by this value, so armor 1 → 2 halves each hit.
		player.ArmoreValue++;
	}

	protected override void Unregister() {
		uivMaskUp.uv = uvUsualMaskUp;
		uivMaskDown.uv = uvUsualMaskDown;
		player.ArmoreValue--;	
	}
}

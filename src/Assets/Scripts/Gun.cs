/*
 * Equipment item that adds 30 to the player's damage and puts the upgraded texture on the gun
 * material while registered. Unregister removes the damage and restores the usual texture.
 */
using UnityEngine;

public class Gun : Item {
	private const string NAME = "Gun";
	private const float DAMAGE = 30f;

	public Texture usualTexture;
	public Texture upgradeTexture;
	public Material gunMaterial;
	public Player player;

	public override string description {
		get {
			return "New gun wih wore damage. Good think for you - bad for predators.";
		}
	}
	
	public override int price {
		get {
			return 800;
		}
	}
	
	private void Awake() {
		type = ItemType.Gun;
	}
	
	public override string GetName() {
		return NAME;
	}
	
	protected override void Register(){
		player.damageValue += DAMAGE;
		gunMaterial.mainTexture = upgradeTexture;
	}
	
	protected override void Unregister() {
		player.damageValue -= DAMAGE;
		gunMaterial.mainTexture = usualTexture;
	}

	/// <summary>
	/// The usual texture is also restored when this object is destroyed, so the material does not
	/// keep the upgraded texture if Unregister never ran.
	/// </summary>
	private void OnDestroy() {
		gunMaterial.mainTexture = usualTexture;
	}
}

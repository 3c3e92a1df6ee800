/*
 * Base class for buyable equipment. The use flag guards ConfimProperties and DeleteProperties, so
 * a subclass's Register or Unregister runs only when the state actually flips and never twice in a
 * row. Subclasses override description, price and GetName, which default to empty or zero.
 */
using UnityEngine;

public abstract class Item : AObject, IBuyable {
	public ItemType type;

	private bool use;

	public enum ItemType {
		Sute,
		Gun,
		Fins,
		AirTanks,
		FlashLight,
		Radar,
		MedKit
	}

	public static ItemType[] types = new ItemType[] {
		ItemType.Sute,
		ItemType.Gun,
		ItemType.Fins,
		ItemType.AirTanks,
		ItemType.FlashLight,
		ItemType.Radar,
		ItemType.MedKit
	};

	public bool isUsed {
		get { return use; }
	}

	public virtual string description {
		get { return string.Empty; }
	}

	public virtual int price {
		get { return 0; }
	}

	public virtual string GetName() {
		return string.Empty;
	}

	public void ConfimProperties() {
		if (use) return;
		use = true;
		Register();
	}

	public void DeleteProperties() {
		if (!use) return;
		use = false;
		Unregister();
	}

	protected abstract void Register();

	protected abstract void Unregister();
}

/*
 * A tutorial step that applies the item's properties on register and removes them on unregister.
 */
using UnityEngine;

public class AddItem : TutorialTask {
	public Item item;
	public float delay = 0.1f;

	public override void Register () {
		base.Register ();
        item.ConfimProperties();
	}

	public override void UnRegister () {
		base.UnRegister ();
        item.DeleteProperties();
	}

}

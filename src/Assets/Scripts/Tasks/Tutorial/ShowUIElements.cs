/*
 * Clones template UI elements on registration, places each under the tutorial layer and adds it to
 * the current HUD layer if one exists; unregistering removes them from that HUD layer and destroys
 * their objects.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShowUIElements : WaitSomeTime {
	public UIElement[] uiElementsTemp;
	public Vector3[] positions;
	public UILayer uilTutorial;
	private IList<UIElement> elements;

	public override void Register () {
		base.Register ();
		elements = new List<UIElement>(uiElementsTemp.Length);
		for(int i = 0; i < uiElementsTemp.Length; i++){
				elements.Add((UIElement)uiElementsTemp[i].Clone());
				if(HUDController.current != null) HUDController.current.uilCurrent.AddElement(elements[i]);
				elements[i].transform.parent = uilTutorial.transform;
				// positions is indexed in step with uiElementsTemp, so it needs at least as many
				// entries.
				elements[i].transform.localPosition = positions[i];
				elements[i].transform.rotation = uilTutorial.transform.rotation;
		}
	}

	public override void UnRegister () {
		base.UnRegister ();
		if(HUDController.current != null)
			for(int i = 0; i < elements.Count; i ++) HUDController.current.uilCurrent.RemoveElement(elements[i]);
		// Destroys the clones only, never the templates.
		foreach(var elem in elements) Destroy(elem.gameObject);
		if(elements == null)return;
		elements.Clear();
		elements = null;
	}
}

/*
 * Groups UI elements: on Awake it gathers the elements whose nearest element ancestor is the layer
 * itself, and shows or hides them along with itself. An element added later takes the layer's
 * current visibility, and adding or removing raises the matching event.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UILayer : UIElement
{
	public event Action<UIElement> OnElementAdded;
	public event Action<UIElement> OnElementRemoved;
	List<UIElement> elements = new List<UIElement>();

	public override bool show
	{
		get { return base.show; }
		set
		{
			base.show = value;
			foreach(UIElement e in elements)
				e.show = value;
		}
	}

	void Awake()
	{
		// the layer holds the elements nearest to it in its hierarchy, they hold the rest
		foreach(UIElement e in GetComponentsInChildren<UIElement>(true))
		{
			Transform t = e.transform;
			if(t == transform)
				continue;
			// Climbs to the closest ancestor that has a UIElement; the layer itself is such an
			// ancestor, so the climb stops there at the latest.
			do t = t.parent; while(t.GetComponent<UIElement>() == null);
			if(t == transform)
				elements.Add(e);
		}
	}

	public void AddElement(UIElement element)
	{
		if(!elements.Contains(element))
			elements.Add(element);
		element.show = show;
		if(OnElementAdded != null)
			OnElementAdded(element);
	}

	public void RemoveElement(UIElement element)
	{
		elements.Remove(element);
		if(OnElementRemoved != null)
			OnElementRemoved(element);
	}
}

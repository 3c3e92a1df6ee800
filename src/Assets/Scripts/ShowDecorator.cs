/*
 * Shows or hides the menu's current layer according to show.
 */
using UnityEngine;

public class ShowDecorator : Decorator 
{
	public bool show;
	
	
	protected override void Job (MenuController mc)
	{
		mc.uilCurrent.show = show;
	}
}

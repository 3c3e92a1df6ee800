/*
 * Sets every listed object's visibility to show, but only when the menu is handing control to
 * delegated.
 */
using UnityEngine;

public class ShowGODecorator : Decorator 
{
	public bool show;
	public GOLocalization[] goes;
	
	public MenuController delegated;
	
	
	
	protected override void Job (MenuController mc)
	{
		if(mc.delegateController.GetInstanceID() == delegated.GetInstanceID() )
		{
			foreach(GOLocalization go in goes)
			{go.show = show;}
		}
	}
}

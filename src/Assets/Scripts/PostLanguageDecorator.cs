/*
 * Re-parents the menu to newParent when its current parent is the configured parent.
 */
using UnityEngine;

public class PostLanguageDecorator : Decorator 
{
	public MenuController parent;
	public MenuController newParent;
	
	protected override void Job (MenuController mc)
	{
		if( mc.mcParent.GetInstanceID() == parent.GetInstanceID() )
		{
			mc.mcParent = newParent;
		}	
	}
}

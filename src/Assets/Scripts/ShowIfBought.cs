/*
 * Activates root only when the location for scene has been bought.
 */
using UnityEngine;

public class ShowIfBought : Decorator 
{
	public Level.Type scene;
	public GameObject root;
	
	
	protected override void Job (MenuController mc)
	{
		root.SetActiveRecursively(Level.current.GetBoughtLocations()[scene]);
	}
}

/*
 * Saves the persistent game data each time its menu runs.
 */
using UnityEngine;

public class SaveDataDecorator : Decorator 
{	
	protected override void Job (MenuController mc)
	{
		DataStorage.save ();
	}
}

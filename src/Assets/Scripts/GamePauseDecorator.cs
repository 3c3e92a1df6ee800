/*
 * Sets the global game pause flag to this decorator's configured value.
 */
using UnityEngine;

public class GamePauseDecorator : Decorator 
{
	public bool pause;
	
	
	protected override void Job (MenuController mc)
	{
		Game.current.pause = pause;
	}	
}

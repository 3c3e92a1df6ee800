/*
 * Snaps the driven object to the path's point without animating it.
 */
using UnityEngine;

public class PreMoveDecorator : Decorator 
{
	public ElementPath ePath;
	
	public GODriver goDriver;
	
	
	protected override void Job (MenuController mc)
	{
		goDriver.MoveToPointImmediately(ePath);
	}
}

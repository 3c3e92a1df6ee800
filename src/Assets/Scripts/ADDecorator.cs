/*
 * Shows or hides the shared ad banner when its menu runs, moving the banner to position only when
 * showing it.
 */
using UnityEngine;

public class ADDecorator : Decorator
{
	public bool showAD = false;
	public Vector2 position;
	
	
	protected override void Job (MenuController mc)
	{
		if(ADManager.current == null)
		{
			return;
		}
		
		if(showAD)
		{ADManager.current.position = position;}
		
		ADManager.current.show = showAD;
	}
}

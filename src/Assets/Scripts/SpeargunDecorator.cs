using UnityEngine;

/// <summary>
/// Hides the speargun while paused and shows it otherwise.
/// </summary>
public class SpeargunDecorator : GamePauseDecorator 
{
	public Speargun speargun;
	
	
	protected override void Job (MenuController mc)
	{
		speargun.show = !pause;
	}
}

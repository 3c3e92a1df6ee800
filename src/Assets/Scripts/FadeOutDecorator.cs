/*
 * Starts fading the menu's current layer out, passing fadeTime to UIFade.
 */
using UnityEngine;

public class FadeOutDecorator : Decorator 
{
	public float fadeTime = 0.1f;
	
	
	protected override void Job (MenuController mc)
	{
		UIFade.FadeOut(mc.uilCurrent, fadeTime);	
	}
}

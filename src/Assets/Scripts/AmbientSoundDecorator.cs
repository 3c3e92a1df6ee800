/*
 * Pauses or resumes the ambient sound to match the inherited pause flag.
 */
using UnityEngine;

public class AmbientSoundDecorator : GamePauseDecorator 
{
	protected override void Job (MenuController mc)
	{
		AmbientSound.pause = pause;
	}
}

/*
 * Starts or pauses one sound that every instance shares through a static source. A pausing
 * decorator does nothing before the sound exists. Otherwise, the first call creates the sound and
 * later calls resume it if it is stopped.
 */
using UnityEngine;

public class SoundDecorator : Decorator 
{
	public SoundManager.Clip clip;	
	public bool useLoop = true;
	
	public bool usePause = false;
	private static AudioSource audioSource;
	
	
	protected override void Job (MenuController mc)
	{
		
		if(audioSource == null && usePause)
		{return;}
		
		if(audioSource == null)
		{audioSource = CreateSound();}
		
		if(usePause)
		{
			audioSource.Pause();
		}
		else if(! audioSource.isPlaying)
		{audioSource.Play();}
	}
	
	
	private AudioSource CreateSound()
	{
		return	useLoop ? SoundManager.playLoop(clip) : SoundManager.playOnce(clip);
	}
	
	
}

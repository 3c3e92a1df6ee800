/*
 * A speargun that fires its spear and reloads over the length of its reload animation. shot
 * launches the spear and marks the gun as unloaded. reload plays the animation and starts a timer;
 * when the timer ends the spear is reset and shown if the gun is visible. Setting show hides or
 * shows the gun, stops a pending reload when the gun is hidden and starts one when it is shown
 * unloaded.
 */
using UnityEngine;

public class Speargun : MonoBehaviour {
	public Spear spear;
	
	public bool show {
		get { return gameObject.active; }
		set { 
			// The spear is visible only while the gun is shown and loaded.
			spear.show = value && isReloaded; 
			gameObject.SetActiveRecursively(value);
			if(!isReloaded) {
				if(!value) reloadTimer.Stop();
				else reload ();					
			}
		}
	}

	private Timer reloadTimer;
	private readonly string ShotClip 	= "Shot";
	private readonly string ReloadClip 	= "Reload";
	private bool isReloaded = true;
	
	public event System.Action Shot;
	public event System.Action Reloaded;
	
	private void Start () {
		spear.disable = true;
	}
	
	public void shot () {
		// Firing while unloaded first disables the previous spear and resets its position.
		if(!isReloaded) cancel();
		isReloaded = false;
		if(Shot != null) Shot();
		animation.Play(ShotClip);
		spear.launch();
	}
	
	public void reload () {
		spear.disable = true;
		spear.show = false;
		animation.Play(ReloadClip);
		reloadTimer = Timer.Create<DummyTimer>(gameObject);
		// The reload takes exactly the length of the reload clip.
		reloadTimer.SetTime(animation[ReloadClip].length);
		reloadTimer.OnTimeIsUp += OnReloadTimerIsUp;
	}
	
	public void cancel () {
		spear.disable = true;
		spear.resetPosition();
	}
	
	void OnReloadTimerIsUp (Timer t) {
		t.Stop();
		isReloaded = true;
		spear.resetPosition();
		// If the gun was hidden during the reload, the spear stays hidden.
		if(show) spear.show = true;
		if(Reloaded != null) Reloaded();		
	}
}

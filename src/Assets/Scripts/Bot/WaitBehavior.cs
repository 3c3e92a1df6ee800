/*
 * A state that ends after a fixed delay. A timer on the owner's GameObject calls Finish when time
 * is up, and the post action gets no extra arguments.
 */
using UnityEngine;

public class WaitBehavior : FishBehavior
{
	public float delay;
	
	Fish owner;
	Timer timer;
	
	protected override void OnActive (Fish source)
	{
		owner = source;
		this.timer = Timer.Create<FixedTimer> (source.gameObject);
		this.timer.SetTime (delay);
		this.timer.OnTimeIsUp += OnTimerIsUp;
		if (null != preAction)
			preAction.Action (owner);
	}
	
	void OnTimerIsUp (Timer t)
	{
		Finish (owner);
	}

	/// <summary>
	/// The timer is stopped here so that a state ended early by a rival's Finish does not fire
	/// later.
	/// </summary>
	protected override void OnDeactive ()
	{
		timer.Stop ();
		timer = null;
	}
	
	public override void OnPostAction ()
	{
		if (null != postAction) {
			postAction.Action (owner);
		}
	}
}

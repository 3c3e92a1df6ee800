/*
 * Base state of a fish's behavior graph: Active enters a state once, and Finish leaves it,
 * switches off listed rival states, runs the post action, then enters the follow-up states.
 */
using UnityEngine;

public abstract class FishBehavior : MonoBehaviour
{
	public FishBehavior[] nextBehaviors;
	public FishBehavior[] deactiveBihaviors;
	public TransitionBehaviorAction preAction;
	public TransitionBehaviorAction postAction;
	public bool isActive;
	
	public void Active (Fish source)
	{
		if (isActive) {
			return;
		}
		isActive = true;
		OnActive (source);
	}
	
	void Deactive ()
	{
		if (!isActive) {
			return;
		}
		isActive = false;
		OnDeactive ();
	}

	/// <summary>
	/// The state switches itself off before entering the next states, so a state listed in its own
	/// nextBehaviors is entered again instead of being blocked by the isActive guard.
	/// </summary>
	protected void Finish (Fish source)
	{
		if (!isActive) {
			return;
		}
		Deactive ();
		foreach (var behavior in deactiveBihaviors) {
			behavior.Deactive ();
		}
		OnPostAction ();
		foreach (var behavior in nextBehaviors) {
			behavior.Active (source);
		}
	}
	
	protected abstract void OnActive (Fish source);

	protected abstract void OnDeactive ();
	
	public abstract void OnPostAction ();
}

/*
 * Starts a fish's behavior graph on Start by setting wandering movement, then activating each
 * configured starting behavior for the owner.
 */
using UnityEngine;

public class FirstBehavior : MonoBehaviour
{
	public Fish owner;
	public FishBehavior[] behaviors;
	
	void Start ()
	{
		owner.moveStrategy = new WalkAriundStrategy (owner.rallyPointObj);
		foreach (var behavior in behaviors) {
			behavior.Active (owner);
		}
	}
}
